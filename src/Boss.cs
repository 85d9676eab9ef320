/*
 * Turns on ParabolMove once UI_Manager's demEnemy count reaches zero. When the object enters a
 * trigger tagged Limit, it stops that movement, activates the boss object and deactivates itself.
 */
using UnityEngine;

public class Boss : MonoBehaviour
{
    public GameObject boss;
    private UI_Manager uiManager;
    ParabolMove parabol;
    Enemy enemy;

    bool check = true;
    // Use this for initialization
    void Start()
    {
        parabol = GetComponent<ParabolMove>();
        uiManager = FindObjectOfType<UI_Manager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (uiManager.demEnemy == 0 && check)
        {
            parabol.enabled = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Limit")
        {
            // Clearing check stops Update from turning ParabolMove back on.
            check = false;
            parabol.enabled =false;
            boss.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
