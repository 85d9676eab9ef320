// The start. Stands for the home screen's choice (mode, level and the shells the level hands the
// player), builds that level and plays it as a player would: aim at the nearest enemy tank, fire,
// until the level is won or lost; then the panel's button loads the next level.
//   dotnet run --project example -- [basic|jet] [level 1-10] [shells]
using System;
using UnityEngine;

static class Program
{
    static int Main(string[] args)
    {
        bool basic = args.Length < 1 || args[0] != "jet";
        int number = args.Length > 1 ? int.Parse(args[1]) : 1;
        int shells = args.Length > 2 ? int.Parse(args[2]) : 25;

        Engine.Reset();
        new GameObject("UI_Home").AddComponent<UI_Home>();
        Engine.Frame();
        UI_Home.level_Basic_isOpen = basic;
        UI_Home.level_Jet_isOpen = !basic;
        if (basic) UI_Home.currentLever_Basic = number;
        else UI_Home.currentLever_Jet = number;

        Engine.scene = Level.SceneName(basic, number);
        Level level = Level.Build(shells);
        Player_Shoot player = level.player;
        Console.WriteLine("scene " + Engine.scene + " (" + (basic ? "basic" : "timed") + " level " + number + "): " + shells + " shells, " + level.enemies.Length + " enemy tanks");

        bool won = false, lost = false;
        for (int frame = 0; frame < 50 * 300 && !won && !lost; frame++)
        {
            Enemy target = Array.Find(level.enemies, e => e.currentHealth > 0);
            if (target != null && player.startShoot_Check && player.valueBullet > 0 && frame > 0)
            {
                level.Aim(target.transform.position);
                player.Shoot();
                Console.WriteLine("fired at " + target.name + ": " + player.valueBullet + " shells left");
            }
            foreach (string met in level.Frame())
                Console.WriteLine("hit: " + met + (met.EndsWith(target?.name ?? "-") ? ", its health " + target.currentHealth : ""));
            won = level.manager.banel_MissonComplet.activeSelf;
            lost = player.playerDie || (player.valueBullet == 0 && player.startShoot_Check && level.manager.countEnemy > 0);
        }

        if (lost)
        {
            level.Run(2);
            Console.WriteLine("lost: " + (player.playerDie ? "the tank was destroyed" : "out of shells") + ", " + level.manager.countEnemy + " enemy tanks left; music " + (level.manager.audi_Game.enabled ? "on" : "off") + ", ads asked for: " + AdsControl.Instance.asked);
            return 0;
        }
        int stars = Array.FindAll(level.manager.star, s => s.activeSelf).Length;
        Console.WriteLine("won: enemies destroyed, " + stars + " stars, " + level.manager.Value_Coin + " coins, " + player.valueBullet + " shells left" + (basic ? "" : ", " + level.ui.timer2 + " s of " + level.manager.timeJet + " left") + "; ads asked for: " + AdsControl.Instance.asked + "; game paused: " + (Time.timeScale == 0));
        string key = basic ? number.ToString() : "jet" + number, progress = basic ? "Level_Remember_Bassic1" : "Level_Remember_Jet";
        Console.WriteLine("saved: \"" + key + "\" = " + PlayerPrefs.GetInt(key) + ", \"" + progress + "\" = " + PlayerPrefs.GetInt(progress));

        Console.WriteLine("next level: the panel's button");
        level.manager.Next_Level();
        // The load is done when the level's objects are gone (a replay of the last level reloads it).
        for (int frame = 0; frame < 50 && level.player != null; frame++)
        {
            level.Frame();
            if (level.loadingScreen.backGround.activeSelf)
                Console.WriteLine("loading " + LoadingScreen.levelToLoad + ": " + level.loadingScreen.numberLoad_text.text + ", bar " + level.loadingScreen.progressBar.GetComponent<UnityEngine.UI.Image>().fillAmount.ToString("0.0"));
        }
        Console.WriteLine(level.player == null ? "scene loaded: " + Engine.scene : "no scene loaded");
        return 0;
    }
}
