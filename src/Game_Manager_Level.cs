/*
 * Runs one level's win and loss flow. Awake sets the jet mode's time value, Start records the
 * player's starting ammo, and Update watches the enemy count and the player. A dead player or
 * empty ammo shows an ad once and silences the music. An enemy count of zero while the player
 * lives grades the run into one to three stars and a coin bonus, saves stars and progress to
 * PlayerPrefs and advances the current level. It then shows the completion panel and freezes time.
 * Next_Level turns the advanced level number into a scene name and hands it to LoadingScreen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game_Manager_Level : MonoBehaviour {
    public AudioClip audi_MisionComplet;                       //  audio misionComplet
    public AudioSource audi_Game;                              //  audio game

    [HideInInspector]
    public bool GameOver;                                      // Game over when countEnemy = 0
    [HideInInspector]
    public int countEnemy;                                     // count enemy in game
    public GameObject banel_MissonComplet;                     // banel of Mission Complet
    private Player_Shoot player_Shoot;                         // player shoot
    [HideInInspector]
    public float time_JetEnemy;                                // time : fire grem
    private int count;                                         // support for counting enemy
    private bool LeverUp;                                      // if LeverUp is false , LeverUp = 1 
    /// <summary>
    /// Static and reset to false in Awake; while true, the clear block grades no stars and saves
    /// nothing, though it still shows the completion panel.
    /// </summary>
    public static bool outGame;                                // in game or out game
    private int countLevel;                                    // count level now
    private int bulletPlayer_First;                            // number of default bullets
    private float percent_bulletPlayer_last;                   // percent of bullets after shoot
    public GameObject[] star;                                  // star
    [HideInInspector]
    public int Value_Coin;                                     // bonus coin, has value when the game is over
    private int count_Star;
    private string level = "Level";
    [HideInInspector]
    public int timeJet;
    private int timeFirst;
    private int percent_time_last;
    [HideInInspector]
    public bool you_Win;
    private UI_Manager uI_Manager;
    private bool playSound;
    private bool isShowAds;

    private void Awake()
    {
        // Restores normal time, since MissonComplet leaves it at 0 when the panel shows.
        Time.timeScale = 1;   // default : ok

        uI_Manager = FindObjectOfType<UI_Manager>();
        GameOver = false;
        player_Shoot = FindObjectOfType<Player_Shoot>();
        outGame = false;
        LeverUp = false;
        playSound = false;
        audi_Game = GetComponent<AudioSource>();
        // pass time for COnCentration level
        if (!UI_Home.level_Basic_isOpen && UI_Home.level_Jet_isOpen)
        {
            
            switch (UI_Home.currentLever_Jet)
            {
                case 1:
                    timeJet = 50;
                    break;
                case 2:
                    timeJet = 65;
                    break;
                case 3:
                    timeJet = 30;
                    break;
                case 4:
                    timeJet = 55;
                    break;
                case 5:
                    timeJet = 50;
                    break;
                case 6:
                    timeJet = 80;
                    break;
                case 7:
                    timeJet = 25;
                    break;
                case 8:
                    timeJet = 50;
                    break;
                case 9:
                    timeJet = 40;
                    break;
                case 10:
                    timeJet = 80;
                    break;
                // Any other level number leaves timeJet unchanged.
                default:
                    break;
            }
            timeFirst = timeJet;
        }
    }

    // use this to initial
    private void Start() {
        isShowAds = false;
        // get bullet player default
        bulletPlayer_First = player_Shoot.valueBullet;
    }

    // update a frame
    private void Update() {
        //-----------handle music enable-------------------------------
        if (UI_Home.music_On == -1 && !player_Shoot.playerDie) {
            // With music off in settings, the level music is disabled only while the player is
            // alive.
            audi_Game.enabled = false;
        }
        // Once the game is lost (isShowAds) the music stays off, as it does after a win.
        if(UI_Home.music_On == 1 && !you_Win && !isShowAds)
        {
            audi_Game.enabled = true;
        }
        //----------- GAME OVER -----------------------------------
        if (player_Shoot.playerDie || player_Shoot.valueBullet == 0)
        {
            if (!isShowAds)
            {
                isShowAds = true;
                audi_Game.enabled = false;
                AdsControl.Instance.showAds();
            }

        }
        //-------- clear the table ----------
        if (countEnemy == 0 && LeverUp == false && !player_Shoot.playerDie) { 
            // lever up
            if (UI_Home.level_Basic_isOpen)
            {
                // get percent of bullet last
                percent_bulletPlayer_last = (player_Shoot.valueBullet * 100) / bulletPlayer_First;

                // This branch runs when playing the furthest unlocked level (progress_Basic =
                // currentLever_Basic − 1). Its stars are saved under the key progress_Basic + 1, and
                // progress_Basic is then advanced and saved.
                if (UI_Home.progress_Basic <= 10 && UI_Home.currentLever_Basic - 1 == UI_Home.progress_Basic && UI_Home.level_Basic_isOpen && outGame == false)
                {
                    // With no ammo left the percentage is 0, and every later check fails, so this
                    // one star and 10 coins stand.
                    if (player_Shoot.valueBullet == 0)
                    {
                        count_Star = 1;
                        PlayerPrefs.SetInt((UI_Home.progress_Basic + 1).ToString(), count_Star);
                        Value_Coin = 10;
                    }
                    // The percentage is computed in integers before it is stored: 3 of 20 bullets
                    // left gives 300 / 20 = 15, one star and 20 coins; 7 of 20 gives 35, two stars
                    // and 60 coins.
                    if (percent_bulletPlayer_last <= 15f && player_Shoot.valueBullet > 0)
                    {
                        count_Star = 1;
                        PlayerPrefs.SetInt((UI_Home.progress_Basic + 1).ToString(), count_Star);
                        Value_Coin = 20;
                    }
                    if (percent_bulletPlayer_last <= 49f && percent_bulletPlayer_last > 15)
                    {
                        count_Star = 2;
                        PlayerPrefs.SetInt((UI_Home.progress_Basic + 1).ToString(), count_Star);
                        Value_Coin = 60;
                    }
                    // Above 49 percent, such as 12 of 20 bullets (60), gives three stars and 100
                    // coins.
                    if (percent_bulletPlayer_last > 49f)
                    {
                        count_Star = 3;
                        PlayerPrefs.SetInt((UI_Home.progress_Basic + 1).ToString(), count_Star);
                        Value_Coin = 100;
                    }
                    // At level 10 neither progress nor the level number moves, so Next_Level loads
                    // level 10 again.
                    if (UI_Home.currentLever_Basic < 10)
                    {
                        UI_Home.progress_Basic = UI_Home.progress_Basic + 1;
                        // Saved progress rises only on a first clear; the replay branch never
                        // writes it.
                        PlayerPrefs.SetInt("Level_Remember_Bassic1", UI_Home.progress_Basic);
                        UI_Home.currentLever_Basic = UI_Home.currentLever_Basic + 1;
                    }
                }
                else if (UI_Home.level_Basic_isOpen && outGame == false)
                {
                    // Replaying an already cleared level: thresholds rise to 20 and 60 percent,
                    // and stars are saved only when the run improves the record.
                    if (player_Shoot.valueBullet == 0)
                    {
                        count_Star = 1;
                        Value_Coin = 10;
                    }
                    if (percent_bulletPlayer_last <= 20f && player_Shoot.valueBullet > 0)
                    {
                        count_Star = 1;
                        Value_Coin = 20;
                    }
                    if (percent_bulletPlayer_last <= 60f && percent_bulletPlayer_last > 20)
                    {
                        count_Star = 2;
                        // GetInt returns 0 for a key never saved, so two stars are written then;
                        // one star is never saved on a replay, and three stars always are.
                        if (count_Star > PlayerPrefs.GetInt(UI_Home.currentLever_Basic.ToString()))
                            PlayerPrefs.SetInt(UI_Home.currentLever_Basic.ToString(), count_Star);
                        Value_Coin = 60;
                    }
                    if (percent_bulletPlayer_last > 60f)
                    {
                        count_Star = 3;
                        PlayerPrefs.SetInt(UI_Home.currentLever_Basic.ToString(), count_Star);
                        Value_Coin = 100;
                    }
                    // The replay branch moves to the next level, up to level 10.
                    if (UI_Home.currentLever_Basic < 10)
                        UI_Home.currentLever_Basic = UI_Home.currentLever_Basic + 1;
                }
            }

            // Jet mode grades on uI_Manager.timer2 against timeFirst instead of ammo.
            if (UI_Home.level_Jet_isOpen && !UI_Home.level_Basic_isOpen)
            {
                // get percent of bullet last
                percent_time_last = (uI_Manager.timer2 * 100) / timeFirst;
                // First clear of the furthest unlocked jet level; stars are saved under "jet" plus
                // the level number, e.g. "jet3".
                if (UI_Home.progress_Jet <= 10 && UI_Home.currentLever_Jet - 1 == UI_Home.progress_Jet && UI_Home.level_Jet_isOpen && outGame == false)
                {

                    if (player_Shoot.valueBullet == 0)
                    {
                        count_Star = 1;
                        PlayerPrefs.SetInt("jet" + (UI_Home.progress_Jet + 1).ToString(), count_Star);
                        Value_Coin = 10;
                    }
                    if (percent_time_last <= 20 && player_Shoot.valueBullet > 0)
                    {             
                        count_Star = 1;
                        PlayerPrefs.SetInt("jet" + (UI_Home.progress_Jet + 1).ToString(), count_Star);        
                        Value_Coin = 20;
                    }
                    // Integer math again: on jet level 1 (timeFirst 50) a timer2 of 20 gives 2000
                    // / 50 = 40, two stars and 60 coins.
                    if (percent_time_last <= 60 && percent_time_last > 20)
                    {                                  
                        count_Star = 2;
                        PlayerPrefs.SetInt("jet" + (UI_Home.progress_Jet + 1).ToString(), count_Star);
                        Value_Coin = 60;
                    }
                    if (percent_time_last > 60f)
                    {                      
                        count_Star = 3;
                        PlayerPrefs.SetInt("jet" + (UI_Home.progress_Jet + 1).ToString(), count_Star);
                        Value_Coin = 100;
                    }

                    // number lever eq 10 => stop 
                    if (UI_Home.currentLever_Jet < 10)
                    {
                        UI_Home.progress_Jet = UI_Home.progress_Jet + 1;
                        // Jet progress is saved under its own key, separate from the basic
                        // progress.
                        PlayerPrefs.SetInt("Level_Remember_Jet", UI_Home.progress_Jet);
                        UI_Home.currentLever_Jet = UI_Home.currentLever_Jet + 1;                       
                    }
                }
                else if (UI_Home.level_Jet_isOpen && outGame == false)
                {
                    if (player_Shoot.valueBullet == 0)
                    {
                        count_Star = 1;
                        Value_Coin = 10;
                    }
                    if (percent_time_last <= 20 && player_Shoot.valueBullet > 0)
                    {
                        count_Star = 1;
                        Value_Coin = 20;
                    }
                    if (percent_time_last <= 60 && percent_time_last > 20)
                    {
                        count_Star = 2;
                        // As in the basic replay, two stars are written only when they beat the
                        // stored value.
                        if (count_Star > PlayerPrefs.GetInt("jet" + UI_Home.currentLever_Jet.ToString()))
                            PlayerPrefs.SetInt("jet" + UI_Home.currentLever_Jet.ToString(), count_Star);

                        Value_Coin = 60;
                    }
                    if (percent_time_last > 60f)
                    {
                        count_Star = 3;
                        PlayerPrefs.SetInt("jet" + UI_Home.currentLever_Jet.ToString(), count_Star);
                        Value_Coin = 100;
                    }
                    // Moves to the next jet level for Next_Level, stopping at 10.
                    if (UI_Home.currentLever_Jet < 10)
                        UI_Home.currentLever_Jet = UI_Home.currentLever_Jet + 1;
                }
            }

            // you_Win keeps Update from turning the music back on; LeverUp makes this whole block
            // run only once.
            you_Win = true;
            uI_Manager.buttonAnroind_On = false;
            uI_Manager.Off_PauseGameButton();
            // WaitForSeconds uses scaled time, so the 1.5 s delay passes before MissonComplet sets
            // timeScale to 0.
            StartCoroutine(MissonComplet(1.5f));
            LeverUp = true;
        }
    }

    // next levelw
    public void Next_Level()
    {
        //--------- next levels Bassic
        if (UI_Home.level_Basic_isOpen && !UI_Home.level_Jet_isOpen)
        {
            // currentLever_Basic was already advanced on the win, so this loads the next level;
            // numbers below 10 get a leading zero, e.g. 7 gives "Level07", and 10 gives "Level10".
            countLevel = UI_Home.currentLever_Basic;
            if (countLevel < 10)
            {
                LoadingScreen.levelToLoad = level + "0" + countLevel.ToString();
                LoadingScreen.loading = true;
            }
            else if (countLevel == 10)
            {
                LoadingScreen.levelToLoad = level + countLevel.ToString();
                LoadingScreen.loading = true;
            }
        }

        //-------- next levels jet
        if (UI_Home.level_Jet_isOpen && !UI_Home.level_Basic_isOpen)
        {
            // Jet scenes are numbered after the ten basic ones: jet level 3 loads "Level13".
            countLevel = UI_Home.currentLever_Jet + 10;
           
            Debug.Log(countLevel);
            LoadingScreen.levelToLoad = level + countLevel.ToString();
            // LoadingScreen's Update sees the flag on its next frame and starts the async load.
            LoadingScreen.loading = true;
        }
        countEnemy = 0;
        // Undoes the freeze left by MissonComplet.
        Time.timeScale = 1;
    }

    // mision complet
    IEnumerator MissonComplet(float _time)
    {
        yield return new WaitForSeconds(_time);
        banel_MissonComplet.SetActive(true);
        player_Shoot.pauGame = true;
        audi_Game.volume = 0;
        if (UI_Home.music_On == 1)
        {
            AudioSource.PlayClipAtPoint(audi_MisionComplet, Camera.main.transform.position, 0.4f);
        }
        // Turns on one star object per earned star, so star needs at least count_Star entries,
        // three for a top grade.
        for(int i = 0; i < count_Star; i ++)
        {
           star[i].SetActive(true);
        }
        AdsControl.Instance.showAds();
        // Freezes physics and scaled time until Next_Level or a new scene's Awake sets it back to
        // 1.
        Time.timeScale = 0;
    }

}
