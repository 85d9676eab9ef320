using UnityEngine;

/// <summary>
/// The level's HUD: its clock, the control and pause buttons, and the planes' sound flags.
/// </summary>
public class UI_Manager : MonoBehaviour
{
    [HideInInspector]
    public float timer;                         // seconds since the level started
    [HideInInspector]
    public int timer2;                          // whole seconds left on a timed level
    [HideInInspector]
    public bool check;                          // true once the level is won or lost : the clock stops
    public int demEnemy;                        // enemies to destroy before the boss comes
    [HideInInspector]
    public bool buttonAnroind_On = true;        // control buttons show while true
    public GameObject buttonAnroind;            // on-screen control buttons
    public GameObject pauseGameButton;
    [HideInInspector]
    public bool play_Sound_MayBay = true;
    [HideInInspector]
    public bool play_Sound_Jet = true;
    private Game_Manager_Level game_Manager_Level;
    private Player_Shoot player_Shoot;

    void Start()
    {
        game_Manager_Level = FindObjectOfType<Game_Manager_Level>();
        player_Shoot = FindObjectOfType<Player_Shoot>();
    }

    void Update()
    {
        if (game_Manager_Level.you_Win || player_Shoot.playerDie)
        {
            check = true;
        }
        if (!check)
        {
            timer += Time.deltaTime;
            timer2 = game_Manager_Level.timeJet - (int)timer;
            if (timer2 < 0)
                timer2 = 0;
        }
        buttonAnroind.SetActive(buttonAnroind_On);
    }

    public void Off_PauseGameButton()
    {
        pauseGameButton.SetActive(false);
    }
}
