/*
 * Loads a scene asynchronously behind a progress screen once another script sets the static
 * levelToLoad and loading. Update starts the load once and clears the flag. The coroutine then
 * shows the background and copies the load progress into the text and the fill bar each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour {
    public static string levelToLoad = null;

    public GameObject backGround;
    public GameObject progressBar;
    private Image image_progressBar;
    public Text numberLoad_text;
    public static bool loading;

    private int progressLoad;
    private float load_percent;
	
    private void Awake()
    {
    }
	// Use this for initialization
	void Start () {
        backGround.SetActive(false);
        image_progressBar = progressBar.GetComponent<Image>();        // get image

        image_progressBar.fillAmount = 0;
	}
	
	// Update is called once per frame
	void Update () {
        if (loading)
        {
            StartCoroutine(DisplayLoadingScreen(levelToLoad));
            loading = false;
        }
    }

    IEnumerator DisplayLoadingScreen(string level)
    {
        backGround.SetActive(true);
        AsyncOperation async = SceneManager.LoadSceneAsync(level);
        while (!async.isDone)
        {
            // progress runs from 0 to 1: 0.45 shows "45 %" and fills the bar to 0.45.
            progressLoad = (int)(async.progress * 100);
            numberLoad_text.text = progressLoad.ToString() + " %";
            load_percent = async.progress;
            image_progressBar.fillAmount = load_percent;
            yield return null;
        }
        
    }
}
