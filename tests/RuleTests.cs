// The rules that play rests on: grading, scene names, the enemy tanks' aim and their shells' speed
// zones, and the branches of losing, blasts and wrecks.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds a level through the base-class helpers, plays it by single frames or by seconds
/// of game time, and then reads the static fields, PlayerPrefs keys and scene objects that the game
/// code changed.
/// </summary>
public class RuleTests : SceneTest
{
    // The game's own Update wrecks the tanks and grades the win.
    static Level Win(Level level)
    {
        // Zero health on every enemy is the only change made here; the wrecks and the win itself
        // come out of the 0.1 s run that follows.
        foreach (Enemy enemy in level.enemies) enemy.currentHealth = 0;
        level.Run(0.1f);
        return level;
    }

    static Level WinWithShellsLeft(Level level, int left)
    {
        // The shell count is written after a first frame, so the grade sees exactly the number
        // passed in, whatever that frame set up.
        level.Frame();
        level.player.valueBullet = left;
        return Win(level);
    }

    /// <summary>
    /// With 100 shells, the rows pin the bounds: 15 left is still one star, 16 starts two stars,
    /// and 50 starts three. A win with no shells left still pays 10 coins instead of 20, and the
    /// first win of level 1 raises progress_Basic to 1.
    /// </summary>
    [Theory]
    [InlineData(0, 1, 10)]
    [InlineData(15, 1, 20)]
    [InlineData(16, 2, 60)]
    [InlineData(49, 2, 60)]
    [InlineData(50, 3, 100)]
    public void BasicFirstWinGradesByShellsLeft(int left, int stars, int coins)
    {
        Level level = WinWithShellsLeft(Basic(1, 100), left);
        Assert.Equal(stars, PlayerPrefs.GetInt("1"));
        Assert.Equal(coins, level.manager.Value_Coin);
        Assert.Equal(1, UI_Home.progress_Basic);
    }

    /// <summary>
    /// Replay bounds differ from first-win ones: with 100 shells, 20 left is one star, 21 to 60 is
    /// two, and 61 is three. Coins follow the new grade even where the saved stars are kept.
    /// </summary>
    [Theory]
    [InlineData(20, 0, 0, 20)]     // 1 star saves nothing
    [InlineData(21, 0, 2, 60)]
    [InlineData(60, 3, 3, 60)]     // 2 stars keep a better result
    [InlineData(61, 2, 3, 100)]
    public void BasicReplayGradesByItsOwnRules(int left, int saved, int stars, int coins)
    {
        // Progress above the level number makes level 3 a replay. Progress must stay 5 while the
        // current level moves on to 4.
        UI_Home.progress_Basic = 5;
        PlayerPrefs.SetInt("3", saved);
        Level level = WinWithShellsLeft(Basic(3, 100), left);
        Assert.Equal(stars, PlayerPrefs.GetInt("3"));
        Assert.Equal(coins, level.manager.Value_Coin);
        Assert.Equal(4, UI_Home.currentLever_Basic);
        Assert.Equal(5, UI_Home.progress_Basic);
        // On a replay the remember key is never written, so GetInt returns its default 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Level_Remember_Bassic1"));
    }

    /// <summary>
    /// Level 1 gives 50 s, so each played second is 2 % of the clock. The star steps fall between
    /// 20 and 22 % and between 60 and 62 % of the time left.
    /// </summary>
    [Theory]
    [InlineData(40, 1, 20)]        // 10 of 50 s left: 20 %
    [InlineData(39, 2, 60)]        // 22 %
    [InlineData(20, 2, 60)]        // 60 %
    [InlineData(19, 3, 100)]       // 62 %
    public void TimedFirstWinGradesByTimeLeft(float played, int stars, int coins)
    {
        Level level = Jet(1, 25);
        level.Run(played);
        Win(level);
        Assert.Equal(stars, PlayerPrefs.GetInt("jet1"));
        Assert.Equal(coins, level.manager.Value_Coin);
    }

    [Fact]
    public void TimedReplayKeepsABetterResult()
    {
        UI_Home.progress_Jet = 5;
        PlayerPrefs.SetInt("jet2", 3);
        Level level = Jet(2, 25);
        // 35 of 65 s is about 54 %, inside the two-star band, so the 60 coins follow the new grade
        // while the saved 3 stars stay.
        level.Run(30);               // 35 of 65 s left: 2 stars
        Win(level);
        Assert.Equal(60, level.manager.Value_Coin);
        Assert.Equal(3, PlayerPrefs.GetInt("jet2"));
        Assert.Equal(3, UI_Home.currentLever_Jet);
        Assert.Equal(5, UI_Home.progress_Jet);
    }

    /// <summary>
    /// Basic levels map to Level plus the two-digit number, and timed levels to the number plus 10,
    /// so timed 3 gives Level13. Winning level 10 in either mode still names level 10's own scene.
    /// </summary>
    [Theory]
    [InlineData(true, 2, false, "Level02")]
    [InlineData(true, 10, false, "Level10")]
    [InlineData(false, 3, false, "Level13")]
    [InlineData(true, 10, true, "Level10")]      // a replay of the last level stays on it
    [InlineData(false, 10, true, "Level20")]
    public void NextLevelNamesItsScene(bool basic, int current, bool won, string scene)
    {
        Level level = basic ? Basic(current, 25) : Jet(current, 25);
        level.Frame();
        if (won) Win(level);
        level.manager.Next_Level();
        Assert.Equal(scene, LoadingScreen.levelToLoad);
        Assert.True(LoadingScreen.loading);
    }

    /// <summary>
    /// Rows give the tilt in degrees, the scale x that flips the tank, the expected barrel angle in
    /// radians and the shell speed. Only the 100-degree tilt moves the speed off 70, to 300.
    /// </summary>
    [Theory]
    [InlineData(0, -1, 0.3, 70)]
    [InlineData(10, -1, 1.2, 70)]
    [InlineData(30, -1, 0.1, 70)]
    [InlineData(30, 1, 1.4, 70)]
    [InlineData(-20, -1, 0.1, 70)]
    [InlineData(70, -1, -1, 70)]
    [InlineData(100, -1, -2, 300)]
    [InlineData(-45, -1, -0.2, 70)]
    [InlineData(-70, -1, -1.2, 70)]
    public void EnemySetsItsBarrelByItsTilt(float tilt, float facing, double radians, float speed)
    {
        Level level = Basic(1, 25);
        Enemy enemy = level.enemies[0];
        enemy.transform.eulerAngles = new Vector3(0, 0, tilt);
        enemy.transform.localScale = new Vector3(facing, 1, 1);
        level.Frame();
        level.player.Shoot();
        level.Frame();
        // Radians become degrees wrapped into 0..360 to match eulerAngles. For example, -1 rad is
        // -57.3°, plus 360 gives 302.7, checked to one decimal place.
        Assert.Equal((radians * 180 / Math.PI + 360) % 360, enemy.nong_sung.transform.rotation.eulerAngles.z, 1);
        Assert.Equal(speed, enemy.speedBullet);
    }

    [Fact]
    public void EnemyShellZonesRetuneItsTankOnItsSide()
    {
        Level level = Basic(1, 25);
        // Moving enemy 1 to x = -10 puts the player on its right, which flips which zone tag gives
        // which speed.
        level.enemies[1].transform.position = new Vector3(-10, 0.5f, 0);   // the player on its right
        level.Frame();
        foreach (Bullet_Enemy shot in level.enemyShells) shot.gameObject.SetActive(true);
        Engine.Frame();
        float Zone(int slot, string tag)
        {
            // Each call builds a fresh tagged part with a 2D box collider and raises
            // OnTriggerEnter2D on shell slot n. It then reads the speed of enemy n, the test's
            // pairing of shell to tank.
            Level.Meet(level.enemyShells[slot].gameObject, Level.Part(tag, null, 0, 0, tag).AddComponent<BoxCollider2D>().gameObject, "OnTriggerEnter2D");
            return level.enemies[slot].speedBullet;
        }
        // Enemy 0 gets 70, 65 and 66.5 from the far-left, plain and near zones; enemy 1 gets the
        // same speeds from the mirrored tags.
        Assert.Equal(70, Zone(0, "Check_Shoot_Enemy_Far_Left"));
        Assert.Equal(65, Zone(0, "Check_Shoot_Enemy"));
        Assert.Equal(66.5f, Zone(0, "Check_Shoot_Enemy_Near"));
        Assert.Equal(70, Zone(1, "Check_Shoot_Enemy"));
        Assert.Equal(65, Zone(1, "Check_Shoot_Enemy_Far_Left"));
        Assert.Equal(66.5f, Zone(1, "Check_Shoot_Enemy_Near_Left"));
    }

    [Fact]
    public void DestroyedTankLosesTheLevel()
    {
        Level level = Basic(1, 25);
        level.Frame();
        level.player.Shoot();
        // One enemy shell meeting the player is the only damage dealt; the 6 s run gives the
        // losing sequence time to finish before the checks.
        Level.Meet(level.player.gameObject, level.enemyShells[0].gameObject, "OnTriggerEnter2D");
        level.Run(6);
        Assert.True(level.player.playerDie);
        Assert.True(level.ui.check);
        Assert.False(level.manager.audi_Game.enabled);
        // The count is read from the new AdsControl the base class installs, so exactly one ad
        // request came from this loss.
        Assert.Equal(1, AdsControl.Instance.asked);
        Assert.False(level.enemies[0].bullet.activeSelf || level.enemies[1].bullet.activeSelf);
    }

    [Fact]
    public void ShellOnTheGroundBlastsFor08Seconds()
    {
        Level level = Basic(1, 25);
        level.Frame();
        level.gun.rotation = Quaternion.Euler(0, 0, 80);
        level.player.Shoot();
        var met = new List<string>();
        // Frame returns the names of the contacts it raised. The loop stops at the first ground
        // hit and gives up after 200 frames.
        for (int n = 0; n < 200 && !met.Contains("Bullet hit Ground"); n++) met.AddRange(level.Frame());
        level.Frame();
        Assert.True(level.shell.boom.activeSelf);
        Assert.Equal(8, Enemy.damaged);
        Vector3 held = level.shell.transform.position;
        // The 0.7 s and 0.2 s runs bracket the 0.8 s blast: the shell holds still inside it, is
        // gone after it, and the player may fire again.
        level.Run(0.7f);
        Assert.Equal(held, level.shell.transform.position);
        level.Run(0.2f);
        Assert.False(level.shell.gameObject.activeSelf);
        Assert.Equal(20, Enemy.damaged);
        Assert.True(level.player.startShoot_Check);
    }

    [Fact]
    public void HitEnemyEasesItsBarThenWrecks()
    {
        Level level = Basic(1, 25);
        level.Frame();
        Enemy enemy = level.enemies[0];
        // A sprite of its own lets Assert.Same tell the wreck swap apart from the tank's starting
        // sprite.
        enemy.deadBody = new Sprite();
        Level.Meet(enemy.gameObject, level.shell.gameObject, "OnCollisionEnter2D");
        level.Frame();
        // One frame after the hit the bar is shrinking but has not reached the value for the new
        // health.
        Assert.InRange(enemy.holyMon[0].transform.localScale.x, 0.81f, 0.99f);
        level.Run(0.3f);
        Assert.InRange(enemy.holyMon[0].transform.localScale.x, 0.78f, 0.8f);   // eased to 80 health

        // A Petrol-tagged part touching the tank's trigger is what wrecks it here.
        Level.Meet(enemy.gameObject, Level.Part("Barrel", null, 14, 0, "Petrol").AddComponent<BoxCollider2D>().gameObject, "OnTriggerEnter2D");
        level.Frame();
        Assert.Equal(1, level.manager.countEnemy);
        Assert.Same(enemy.deadBody, enemy.GetComponent<SpriteRenderer>().sprite);
        Assert.False(enemy.nong_sung.GetComponent<SpriteRenderer>().enabled || enemy.holyMon[1].activeSelf);
        Assert.True(enemy.boom.activeSelf);
        level.Run(0.6f);
        Assert.False(enemy.boom.activeSelf);
        Assert.True(enemy.gameObject.activeSelf);
        level.Run(3.5f);
        Assert.False(enemy.gameObject.activeSelf);
        // The tank switching itself off later does not count the wreck a second time.
        Assert.Equal(1, level.manager.countEnemy);
    }

    [Fact]
    public void TimedLevel5EnemiesFireAtHalfTheRate()
    {
        Level level = Jet(5, 25);
        level.Frame();
        level.player.Shoot();
        for (int n = 0; n < 320; n++)   // 6.4 s: the first shot comes at 9 s - 2.5 s
        {
            level.Frame();
            Assert.False(level.enemies[0].bullet.activeSelf);
        }
        // 0.2 s more passes the 6.5 s mark, so the first enemy shell is out by 6.6 s.
        level.Run(0.2f);
        Assert.True(level.enemies[0].bullet.activeSelf);
    }

    [Fact]
    public void WrecksCountTowardsTheBossOnlyOnItsLevel()
    {
        Level level = Jet(3, 25);
        // A nonzero demEnemy shows whether level 3's wrecks change it: they do not, while the win
        // still goes through.
        level.ui.demEnemy = 2;
        level.Frame();
        Win(level);
        level.Run(1);
        Assert.True(level.manager.you_Win);
        Assert.Equal(2, level.ui.demEnemy);
    }
}
