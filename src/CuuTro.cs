/*
 * Activates the support planes from shared state each frame: mayBay while the player's valueBullet
 * is at most 15 and b is 0, phanLuc once when UI_Manager's timer reaches timeJet while its check
 * is false, and jetEnemy whenever this timer reaches 2 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class CuuTro : MonoBehaviour
{
    public GameObject mayBay, phanLuc, jetEnemy;
    public Transform point1;
    public float a;
    [HideInInspector]
    public float timer;
    Player_Shoot player;
    Game_Manager_Level game_Manager_Level;
    UI_Manager uiManager;
    int b;
    /// <summary>
    /// Cleared after the first activation, so phanLuc is activated only once.
    /// </summary>
    bool check = true;


    void Start()
    {
        player = FindObjectOfType<Player_Shoot>();
        game_Manager_Level = FindObjectOfType<Game_Manager_Level>();
        uiManager = FindObjectOfType<UI_Manager>();
        a = 5f;
        b = 0;
        timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if (player.valueBullet <= 15 && b == 0)
        {
            mayBay.SetActive(true);
            a = 0;
        }
        if (uiManager.timer >= game_Manager_Level.timeJet && check && uiManager.check == false)
        {
            phanLuc.SetActive(true);
            check = false;
        }
        if (timer >= 2)
        {
            jetEnemy.SetActive(true);
        }
    }
}
