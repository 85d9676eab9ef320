using UnityEngine;

/// <summary>
/// The home screen. Its static fields carry the chosen mode and level, the progress and the sound
/// settings into every level; Awake reads the saved progress back.
/// </summary>
public class UI_Home : MonoBehaviour
{
    public static bool level_Basic_isOpen;      // basic levels : graded by bullets left
    public static bool level_Jet_isOpen;        // timed levels : graded by time left
    public static int currentLever_Basic;       // level being played (1 - 10)
    public static int currentLever_Jet;
    public static int progress_Basic;           // levels passed : the furthest open level is one more
    public static int progress_Jet;
    public static int music_On = 1;             // 1 on, -1 off
    public static int sound_On = 1;

    private void Awake()
    {
        progress_Basic = PlayerPrefs.GetInt("Level_Remember_Bassic1");
        progress_Jet = PlayerPrefs.GetInt("Level_Remember_Jet");
    }
}
