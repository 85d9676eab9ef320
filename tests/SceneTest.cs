// Each test starts from an empty scene, with PlayerPrefs and the game's static fields reset; the
// engine is one static world, so the tests run one at a time.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
        UI_Home.level_Basic_isOpen = UI_Home.level_Jet_isOpen = false;
        UI_Home.currentLever_Basic = UI_Home.currentLever_Jet = UI_Home.progress_Basic = UI_Home.progress_Jet = 0;
        UI_Home.music_On = UI_Home.sound_On = 1;
        Game_Manager_Level.outGame = false;
        LoadingScreen.levelToLoad = null;
        LoadingScreen.loading = false;
        Enemy.damaged = 0;
        CFX_Demo_RotateCamera.rotating = true;
        AdsControl.Instance = new AdsControl();
        Counted.made = 0;
    }

    protected static Level Basic(int number, int shells)
    {
        UI_Home.level_Basic_isOpen = true;
        UI_Home.currentLever_Basic = number;
        return Level.Build(shells);
    }

    protected static Level Jet(int number, int shells)
    {
        UI_Home.level_Jet_isOpen = true;
        UI_Home.currentLever_Jet = number;
        return Level.Build(shells);
    }

    // Aims at the tank and fires, then plays until the shell is back at the gun.
    protected static void Fire(Level level, Enemy target)
    {
        level.Aim(target.transform.position);
        level.player.Shoot();
        for (int n = 0; n < 250 && !level.player.startShoot_Check; n++) level.Frame();
    }

    protected static int Stars(Level level) => System.Array.FindAll(level.manager.star, s => s.activeSelf).Length;
}

// Counts the copies made of a prefab that carries it.
public class Counted : MonoBehaviour
{
    public static int made;
    void Awake() { made++; }
}
