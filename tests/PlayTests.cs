// One short test for each thing the game offers a player, through the game's scripts wired as a
// level wires them.
using System;
using Object = UnityEngine.Object;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test builds its scene by hand, through Level and the helpers below, and drives it with
/// level.Frame, level.Run or Engine.Frame; the stub's Time.deltaTime makes one frame 0.02 s at time
/// scale 1, so the frame counts below convert at 50 to a second.
/// </summary>
public class PlayTests : SceneTest
{
    [Fact]
    public void WinABasicLevel()
    {
        Level level = Basic(1, 25);
        level.Frame();
        // Twenty health per enemy, against the 20 a hit takes off (FireAShell sees 100 fall to
        // 80), lets each single Fire finish its enemy.
        foreach (Enemy enemy in level.enemies) enemy.currentHealth = 20;
        Fire(level, level.enemies[0]);
        Fire(level, level.enemies[1]);

        // With both enemies gone the win is recorded at once: three stars under the key "1", 100
        // coins, the progress flag and next basic level 2, with the in-game buttons hidden and the
        // complete panel not yet shown.
        Assert.True(level.manager.you_Win);
        Assert.Equal(3, PlayerPrefs.GetInt("1"));
        Assert.Equal(100, level.manager.Value_Coin);
        Assert.Equal(1, PlayerPrefs.GetInt("Level_Remember_Bassic1"));
        Assert.Equal(2, UI_Home.currentLever_Basic);
        Assert.False(level.ui.buttonAnroind.activeSelf);
        Assert.False(level.ui.pauseGameButton.activeSelf);
        Assert.False(level.manager.banel_MissonComplet.activeSelf);
        // The panel appears only after a wait; by then timeScale is 0, which in the stub makes
        // deltaTime 0 for every later frame, and one ad has been asked for.
        level.Run(0.8f);
        Assert.True(level.manager.banel_MissonComplet.activeSelf);
        Assert.Equal(3, Stars(level));
        Assert.Equal(1, AdsControl.Instance.asked);
        Assert.Equal(0, Time.timeScale);

        // Clearing the static progress first shows that the new home screen restores it from the
        // saved flag.
        UI_Home.progress_Basic = 0;
        new GameObject("UI_Home").AddComponent<UI_Home>();   // the home screen reads the progress back
        level.Frame();
        Assert.Equal(1, UI_Home.progress_Basic);
    }

    [Fact]
    public void WinATimedLevel()
    {
        Level level = Jet(1, 25);
        // After 10 s the countdown reads 40; the win comes after another 10 s and records 2 stars
        // and 60 coins, against 3 and 100 for the untimed win.
        level.Run(10);
        Assert.Equal(40, level.ui.timer2);
        level.Run(10);
        foreach (Enemy enemy in level.enemies) enemy.currentHealth = 20;
        Fire(level, level.enemies[0]);
        Fire(level, level.enemies[1]);

        // Once check is set the countdown stops: a further second leaves timer2 as it was.
        Assert.True(level.ui.check);
        int left = level.ui.timer2;
        level.Run(1);
        Assert.Equal(left, level.ui.timer2);
        Assert.Equal(2, PlayerPrefs.GetInt("jet1"));
        Assert.Equal(60, level.manager.Value_Coin);
        Assert.Equal(1, PlayerPrefs.GetInt("Level_Remember_Jet"));
        Assert.Equal(2, UI_Home.currentLever_Jet);
    }

    [Fact]
    public void Lose()
    {
        // A single shell: the one hit leaves the 100-health enemy alive, so 2 s later the player
        // has no shells, has not won, the music source is disabled and one ad has been asked for.
        Level level = Basic(1, 1);
        level.Frame();
        Assert.True(level.manager.audi_Game.enabled);
        Fire(level, level.enemies[0]);
        level.Run(2);

        Assert.Equal(0, level.player.valueBullet);
        Assert.False(level.manager.you_Win);
        Assert.False(level.manager.audi_Game.enabled);
        Assert.Equal(1, AdsControl.Instance.asked);
    }

    [Fact]
    public void GoToTheNextLevel()
    {
        // Next_Level starts loading Level02; each of at most 10 frames records the loading text
        // with the bar's fill, so "90 % 0.9" shows 90 percent written beside a bar nine tenths
        // full.
        Level level = Basic(2, 25);
        level.Frame();
        level.manager.Next_Level();
        var shown = new List<string>();
        for (int n = 0; n < 10 && Engine.scene != "Level02"; n++)
        {
            level.Frame();
            shown.Add(level.loadingScreen.numberLoad_text.text + " " + level.loadingScreen.progressBar.GetComponent<UnityEngine.UI.Image>().fillAmount.ToString("0.0"));
        }

        Assert.True(level.loadingScreen.backGround.activeSelf);
        Assert.Contains("90 % 0.9", shown);
        Assert.Equal("Level02", Engine.scene);
        // The old scene's player compares equal to null through the stub's rule that a destroyed
        // object equals null.
        Assert.True(level.player == null);
    }

    [Fact]
    public void EnemyTanksFightBack()
    {
        Level level = Basic(1, 25);
        Enemy enemy = level.enemies[0];
        // Five quiet seconds with the enemy's bullet never active show it does not fire before it
        // is shot at.
        level.Run(5);
        Assert.False(enemy.bullet.activeSelf);
        float x = enemy.transform.position.x;

        level.Aim(enemy.transform.position);
        level.player.Shoot();
        var fired = new List<float>();
        // Frame n ends n × 0.02 s after the shot, and each rise of the enemy bullet's activeSelf
        // marks one shot: the first is expected at frame 100, 2.0 s, and the next 4.45 to 4.6 s
        // later.
        for (int n = 1; n <= 500; n++)
        {
            bool was = enemy.bullet.activeSelf;
            level.Frame();
            if (enemy.bullet.activeSelf && !was) fired.Add(n * 0.02f);
        }
        Assert.Equal(2.0, fired[0], 1);
        Assert.InRange(fired[1] - fired[0], 4.45, 4.6);
        // The enemy's gun ends turned 0.3 rad, about 17.2 degrees, the tank has moved right, and
        // the player's hit has taken 20 of its 100 health.
        Assert.Equal(0.3 * Mathf.Rad2Deg, enemy.nong_sung.transform.rotation.eulerAngles.z, 1);
        Assert.True(enemy.transform.position.x > x);
        Assert.Equal(80, enemy.currentHealth);
    }

    [Fact]
    public void EnemyShells()
    {
        Level level = Basic(1, 25);
        level.enemies[0].transform.position = new Vector3(4.2f, 0.5f, 0);
        level.Frame();
        Fire(level, level.enemies[0]);
        var met = new List<string>();
        // Each level.Frame returns that frame's contacts as "name hit name" strings; the loop
        // stops at the player's death or after 250 frames, 5 s.
        for (int n = 0; n < 250 && !level.player.playerDie; n++) met.AddRange(level.Frame());

        Assert.True(level.player.playerDie);
        Assert.Contains("Bullet_Enemy1 hit Player", met);
        Vector3 hit = level.enemyShells[0].transform.position;
        // The second shell is followed to the ground for at most 50 more frames; both blasts must
        // then hold their place through 0.5 s.
        for (int n = 0; n < 50 && !met.Contains("Bullet_Enemy2 hit Ground"); n++) met.AddRange(level.Frame());
        Vector3 ground = level.enemyShells[1].transform.position;
        level.Run(0.5f);
        Assert.Equal(hit, level.enemyShells[0].transform.position);   // each blast stays where its shell hit
        Assert.Equal(ground, level.enemyShells[1].transform.position);
        // A dead player's shot is refused, leaving the shell count unchanged, and a second later
        // the first shell's object is switched off.
        int left = level.player.valueBullet;
        level.player.Shoot();
        Assert.Equal(left, level.player.valueBullet);
        level.Run(1);
        Assert.False(level.enemyShells[0].gameObject.activeSelf);
    }

    // A rescue object (CuuTro) with its jet, supply plane and bomber, and an edge of the sky.
    static CuuTro Sky(GameObject jet = null, GameObject mayBay = null, GameObject phanLuc = null)
    {
        // Any plane not passed in gets a bare placeholder part, so the rescue object always has
        // all three fields set.
        CuuTro cuuTro = Level.Part("CuuTro", null, 0, 0).AddComponent<CuuTro>();
        cuuTro.jetEnemy = jet ?? Level.Part("JetEnemy", null, 0, 0, "Untagged", false);
        cuuTro.mayBay = mayBay ?? Level.Part("MayBay", null, 0, 0, "Untagged", false);
        cuuTro.phanLuc = phanLuc ?? Level.Part("PhanLuc", null, 0, 0, "Untagged", false);
        return cuuTro;
    }

    static GameObject Plane(string name, float x, float y)
    {
        // Being kinematic, the plane is not pulled down by the stub's gravity in Rigidbody2D.Step
        // and keeps the speed its script gives it.
        GameObject plane = Level.Part(name, null, x, y, "Untagged", false);
        plane.AddComponent<Rigidbody2D>().isKinematic = true;
        plane.AddComponent<CircleCollider2D>();
        plane.AddComponent<SpriteRenderer>();
        plane.AddComponent<AudioSource>();
        return plane;
    }

    /// <summary>
    /// An edge at y 6 with a box collider and the given tag; SupplyPlaneAndCrates puts a
    /// DestroyPlane edge at x -5 and a ZenPlane edge at x 5.
    /// </summary>
    static GameObject Edge(string tag = "DestroyPlane", float x = -30) => Level.Part("Edge", null, x, 6, tag).AddComponent<BoxCollider2D>().gameObject;

    [Fact]
    public void EnemyJet()
    {
        Level level = Basic(1, 25);
        GameObject jet = Plane("JetEnemy", 10, 8);
        JetEnemy pilot = jet.AddComponent<JetEnemy>();
        pilot.smoke = Level.Part("Smoke", jet, 0, 0, "Untagged", false);
        pilot.boom = Level.Part("Boom", jet, 0, 0, "Boom", false);
        pilot.jetEnemyDie = new Sprite();
        pilot.jetEnemyInvisibility = new Sprite();
        pilot.jetEnemyRevival = new Sprite();
        pilot.point1 = Level.Part("JetStart", null, 10, 8).transform;
        jet.GetComponent<CircleCollider2D>().enabled = false;
        Sky(jet);
        // Hidden at 1.9 s and shown by 2.1 s, the jet enters about 2 s in; the next frame moves it
        // 0.1 left, 5 units a second.
        level.Run(1.9f);
        Assert.False(jet.activeSelf);
        level.Run(0.2f);
        Assert.True(jet.activeSelf);
        float x = jet.transform.position.x;
        level.Frame();
        Assert.Equal(x - 0.1f, jet.transform.position.x, 3);

        // The stub detects no contacts, so Meet hands them over: a shell contact gives the dying
        // sprite and smoke, and the jet then falls until y 0 or for at most 250 frames.
        Level.Meet(jet, level.shell.gameObject, "OnTriggerStay2D");
        Assert.Same(pilot.jetEnemyDie, jet.GetComponent<SpriteRenderer>().sprite);
        Assert.True(pilot.smoke.activeSelf);
        for (int n = 0; n < 250 && jet.transform.position.y > 0; n++) level.Frame();
        // Hitting the ground shows the blast, enables the collider again and makes the sprite
        // invisible; 0.24 s later the jet is back at its start, x 10, effects off, with the
        // revival sprite.
        Level.Meet(jet, level.ground, "OnTriggerEnter2D");
        Assert.True(pilot.boom.activeSelf);
        Assert.True(jet.GetComponent<CircleCollider2D>().enabled);
        Assert.Same(pilot.jetEnemyInvisibility, jet.GetComponent<SpriteRenderer>().sprite);
        level.Run(0.24f);
        Assert.Equal(10, jet.transform.position.x, 0);
        Assert.False(pilot.boom.activeSelf || pilot.smoke.activeSelf);
        Assert.Same(pilot.jetEnemyRevival, jet.GetComponent<SpriteRenderer>().sprite);

        // A DestroyPlane edge removes the jet at once, and it returns about 2 s later as at the
        // start.
        Level.Meet(jet, Edge(), "OnTriggerStay2D");
        Assert.False(jet.activeSelf);
        level.Run(1.9f);
        Assert.False(jet.activeSelf);
        level.Run(0.2f);
        Assert.True(jet.activeSelf);

        Level.Meet(jet, level.shell.gameObject, "OnTriggerStay2D");
        Level.Meet(jet, level.ground, "OnTriggerEnter2D");
        // After 0.18 s the reset due 0.2 s after the crash is still pending; the long frame
        // overshoots that point, and the jet must still be back at x 10 with the blast off.
        level.Run(0.18f);
        Time.timeScale = 7;   // one long frame, 0.14 s, past 0.2 s after the crash
        level.Frame();
        Time.timeScale = 1;
        Assert.Equal(10, jet.transform.position.x, 0);
        Assert.False(pilot.boom.activeSelf);
    }

    [Fact]
    public void Bomber()
    {
        // In jet level 3 the bomber stays away for 29.9 s and appears by 30.1 s.
        Level level = Jet(3, 25);
        GameObject bomber = Plane("PhanLuc", 15, 8);
        PhanLuc phanLuc = bomber.AddComponent<PhanLuc>();
        phanLuc.zenBom = Level.Part("ZenBom", bomber, 0, -0.5f).transform;
        phanLuc.bom = Level.Part("Bomb", null, 0, 0, "Untagged", false);
        phanLuc.bom.AddComponent<Rigidbody2D>();
        phanLuc.bom.AddComponent<Counted>();
        Sky(phanLuc: bomber);
        level.Run(29.9f);
        Assert.False(bomber.activeSelf);
        level.Run(0.2f);
        Assert.True(bomber.activeSelf);
        // Another 1.5 s takes it past the player's x with Counted.made at 1 and its own sound
        // playing, while the level's jet sound flag stays off; a DestroyPlane edge removes it
        // within a second.
        level.Run(1.5f);

        Assert.True(bomber.transform.position.x < level.player.transform.position.x);
        Assert.Equal(1, Counted.made);
        Assert.True(bomber.GetComponent<AudioSource>().isPlaying);
        Assert.False(level.ui.play_Sound_Jet);
        Level.Meet(bomber, Edge(), "OnTriggerEnter2D");
        level.Run(1);
        Assert.False(bomber.activeSelf);
    }

    /// <summary>
    /// A crate for a plane to drop, with a body that falls under the stub's gravity, a box collider
    /// and a CheckPlatform probe 0.3 below its centre; HopDan and HopMau both get the probe and a
    /// mask holding only the platform layer.
    /// </summary>
    static GameObject Crate<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject crate = Level.Part(name, null, 0, 0, "Untagged", false);
        crate.AddComponent<Rigidbody2D>();
        crate.AddComponent<BoxCollider2D>();
        Transform probe = Level.Part("CheckPlatform", crate, 0, -0.3f).transform;
        T script = crate.AddComponent<T>();
        if (script is HopDan ammo) { ammo.checkPlatform = probe; ammo.whatIsPlatform = 1 << Level.PlatformLayer; }
        if (script is HopMau other) { other.checkPlatform = probe; other.whatIsPlatform = 1 << Level.PlatformLayer; }
        return crate;
    }

    [Fact]
    public void SupplyPlaneAndCrates()
    {
        // Fifteen shells at the start, so picking up the ammunition crate shows as the rise to 20.
        Level level = Basic(1, 15);
        GameObject plane = Plane("MayBay", 3, 6);
        MayBay mayBay = plane.AddComponent<MayBay>();
        mayBay.thaHang = Level.Part("ThaHang", plane, 0, -0.5f).transform;
        mayBay.list = new[] { Crate<HopMau>("HopMau"), Crate<HopDan>("HopDan") };
        Sky(mayBay: plane);
        GameObject other = Crate<HopMau>("OtherCrate");
        other.SetActive(true);
        GameObject left = Edge("DestroyPlane", -5), right = Edge("ZenPlane", 5);
        // Up to 5000 frames, 100 s; FindObjectOfType sees only components on active objects, so
        // the crate in the plane's list is skipped and the loop ends when an active HopDan exists.
        for (int n = 0; n < 5000 && Object.FindObjectOfType<HopDan>() == null; n++)
        {
            float was = plane.transform.position.x;
            level.Frame();   // the plane crosses over and over, turned back at each edge
            float x = plane.transform.position.x;
            // Without contacts from the stub, whenever the active plane has moved outward past x
            // ±5 the test hands it the edge on that side.
            if (plane.activeSelf && Math.Abs(x) > 5 && Math.Abs(x) > Math.Abs(was))
                Level.Meet(plane, x < 0 ? left : right, "OnTriggerEnter2D");
        }

        HopDan ammo = Object.FindObjectOfType<HopDan>();
        // The ammunition crate is dropped within half a unit of x 0.
        Assert.InRange(ammo.transform.position.x, -0.5f, 0.5f);
        Rigidbody2D body = ammo.GetComponent<Rigidbody2D>();
        level.Frame();
        // Pushed right at 1 unit a second after one frame, the crate must land past its drop point
        // and then keep exactly that x for 0.5 s.
        body.velocity = new Vector2(1, body.velocity.y);
        float dropped = ammo.transform.position.x;
        for (int n = 0; n < 150; n++)
        {
            level.Frame();
            if (ammo.transform.position.y < 0.3f)   // the ground holds it up
            {
                ammo.transform.position = new Vector3(ammo.transform.position.x, 0.3f, 0);
                body.velocity = new Vector2(body.velocity.x, 0);
            }
        }
        float landed = ammo.transform.position.x;
        level.Run(0.5f);
        Assert.True(landed > dropped);
        Assert.Equal(landed, ammo.transform.position.x);

        // The player meeting the ammunition crate raises both shell counts from 15 to 20, and a
        // shell hitting the other crate removes it; after the frame both equal null, as the stub
        // destroys at frame end.
        Level.Meet(ammo.gameObject, level.player.gameObject, "OnTriggerEnter2D");
        Level.Meet(other, level.shell.gameObject, "OnTriggerEnter2D");
        level.Frame();
        Assert.Equal(20, level.player.valueBullet);
        Assert.Equal(20, level.player.out_bullet);
        Assert.True(ammo == null);
        Assert.True(other == null);
    }

    [Fact]
    public void Boss()
    {
        // Built first, so that MainBoss finds the boss's Enemy before the level's.
        GameObject boss = Level.Part("Boss", null, 30, 0.5f, "Untagged", false);
        boss.AddComponent<SpriteRenderer>();
        GameObject bar = Level.Part("HealthBar", boss, 0, 1);
        boss.AddComponent<Enemy>().holyMon = new[] { Level.Part("Fill", bar, 0, 0), bar };
        GameObject bossBar = Level.Part("BossBar", null, 0, 5, "Untagged", false);
        boss.AddComponent<MainBoss>().holyMon = new[] { Level.Part("Fill", bossBar, 0, 0), bossBar };
        // The boss tally starts at 1; the carrier waits at (40, 5) with its arc disabled until the
        // tally reaches 0.
        Level level = Jet(10, 25);
        level.ui.demEnemy = 1;
        GameObject carrier = Level.Part("Carrier", null, 40, 5);
        carrier.AddComponent<CircleCollider2D>();
        ParabolMove arc = carrier.AddComponent<ParabolMove>();
        arc.speed = -2;
        arc.distance = -10;
        arc.height = 3;
        arc.enabled = false;
        carrier.AddComponent<Boss>().boss = boss;
        level.Run(1);
        Assert.Equal(new Vector3(40, 5, 0), carrier.transform.position);

        level.enemies[0].currentHealth = 0;
        level.Frame();
        Assert.Equal(0, level.ui.demEnemy);
        // The arc has speed -2, distance -10 and height 3: after 2.5 s the carrier is at x 40 − 5
        // = 35 at its top, y 5 + 3 = 8, and after 5 s at x 30 back at y 5.
        level.Run(2.5f);
        Assert.Equal(35, carrier.transform.position.x, 1);
        Assert.Equal(8, carrier.transform.position.y, 1);
        level.Run(2.5f);
        Assert.Equal(30, carrier.transform.position.x, 1);
        Assert.Equal(5, carrier.transform.position.y, 1);

        // Reaching the limit hides the carrier and shows the boss with its bar, the boss's Enemy
        // at 1000 health.
        Level.Meet(carrier, level.limit, "OnTriggerEnter2D");
        level.Frame();
        Assert.False(carrier.activeSelf);
        Assert.True(boss.activeSelf && bossBar.activeSelf);
        Assert.Equal(1000, boss.GetComponent<Enemy>().currentHealth);
    }

    [Fact]
    public void BarrelsAndCrates()
    {
        // Built without Level: a Bullet-tagged shell, two Petrol barrels a unit apart with
        // disabled colliders, a crate holding a blast and wood, a neighbouring piece of wood and a
        // Boom2 blast, all driven by Engine.Frame.
        GameObject shell = Level.Part("Bullet", null, 0, 0, "Bullet");
        shell.AddComponent<CircleCollider2D>();
        var barrels = new GameObject[2];
        for (int k = 0; k < 2; k++)
        {
            barrels[k] = Level.Part("Barrel", null, k, 0, "Petrol");
            barrels[k].AddComponent<CircleCollider2D>().enabled = false;
            barrels[k].AddComponent<SpriteRenderer>();
            barrels[k].AddComponent<Petrol>().boom = Level.Part("Boom", barrels[k], 0, 0, "Boom", false);
        }
        GameObject crate = Level.Part("Crate", null, 5, 0);
        crate.AddComponent<Animator>();
        Boom boom = crate.AddComponent<Boom>();
        boom.boom = Level.Part("Boom", crate, 0, 0, "Boom", false);
        boom.wood = Level.Part("Wood", crate, 0, 0);
        Animator wood = Level.Part("WoodBeside", null, 6, 0).AddComponent<Animator>();
        wood.gameObject.AddComponent<Wood>();
        GameObject blast = Level.Part("Blast", null, 1, 0);
        Boom2 widens = blast.AddComponent<Boom2>();
        blast.AddComponent<CircleCollider2D>();
        Engine.Frame();

        // A shell sets barrel 0 off: blast shown, collider enabled, sprite hidden; its contacts
        // then set barrel 1 off and reach the Boom2 blast.
        Level.Meet(shell, barrels[0], "OnTriggerEnter2D");
        Assert.True(barrels[0].GetComponent<Petrol>().boom.activeSelf);
        Assert.True(barrels[0].GetComponent<CircleCollider2D>().enabled);
        Assert.False(barrels[0].GetComponent<SpriteRenderer>().enabled);
        Level.Meet(barrels[0], barrels[1], "OnTriggerEnter2D");
        Level.Meet(barrels[0], blast, "OnTriggerEnter2D");
        Assert.True(barrels[1].GetComponent<Petrol>().boom.activeSelf);
        Level.Meet(shell, crate, "OnTriggerEnter2D");
        Assert.Equal("explosive", crate.GetComponent<Animator>().lastTrigger);

        // After 40 frames, 0.8 s, both barrels are off but the crate has not blown; 8 frames more
        // show its blast, remove the wood, send "Rotate" to the neighbour and widen the Boom2
        // collider to radius 5; 5 frames later the crate is off and the radius back to 0.5.
        for (int n = 0; n < 40; n++) Engine.Frame();
        Assert.False(barrels[0].activeSelf || barrels[1].activeSelf);
        Assert.False(boom.boom.activeSelf);
        for (int n = 0; n < 8; n++) Engine.Frame();
        Assert.True(boom.boom.activeSelf);
        Assert.False(boom.wood.activeSelf);
        Assert.Equal("Rotate", wood.lastTrigger);
        Assert.Equal(5, blast.GetComponent<CircleCollider2D>().radius);
        for (int n = 0; n < 5; n++) Engine.Frame();
        Assert.False(crate.activeSelf);
        Assert.Equal(0.5f, blast.GetComponent<CircleCollider2D>().radius);
    }

    /// <summary>
    /// For 1280 × 800 the size is 800 / 4 / 30 ≈ 6.667, so the graphic's y scale is 6.667 × 0.13 ≈
    /// 0.867 and its x scale 0.867 × 1.6 × 0.75 = 1.04; on either screen the lowered object goes
    /// from y 3 to 1.3.
    /// </summary>
    [Theory]
    [InlineData(1024, 768, 4, 8, 0.19f, 0.55f)]         // narrower than 16:10; a level with the larger graphic
    [InlineData(1280, 800, 2, 800 / 4 / 30f, 0.13f, 0.75f)]
    public void ScreenFit(int width, int height, int number, float size, float tall, float wide)
    {
        Engine.SetScreen(width, height);
        GameObject camera = Level.Part("Main Camera", null, 0, 0, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<ScaleCamera>();
        UI_Home.currentLever_Basic = number;
        Transform graphic = Level.Part("Graphic", null, 0, 0).transform;
        graphic.gameObject.AddComponent<ReSize>();
        Transform lowered = Level.Part("Lowered", null, 2, 3).transform;
        lowered.gameObject.AddComponent<SetPositonObject>();
        Engine.Frame();

        Assert.Equal(size, camera.GetComponent<Camera>().orthographicSize, 3);
        Assert.Equal(size * tall, graphic.localScale.y, 3);
        Assert.Equal(size * tall * width / height * wide, graphic.localScale.x, 3);
        Assert.Equal(1.3f, lowered.position.y, 3);
    }

    [Fact]
    public void FaceTheWayItMoves()
    {
        Level.Part("Player", null, 0, 0, "Player");
        Transform rocket = Level.Part("Rocket", null, 2, 0).transform;
        rocket.gameObject.AddComponent<RotateDirection1>();
        Engine.Frame();
        // Each frame moves the rocket 0.1 right and by rise up, and its z angle must be atan2 in
        // degrees wrapped to 0..360: a rise of 0.1 gives 45, a rise of -0.05 gives -26.57 + 360 =
        // 333.43.
        foreach (float rise in new[] { 0.1f, 0.05f, 0, -0.05f })
        {
            rocket.position = rocket.position + new Vector3(0.1f, rise, 0);
            Engine.Frame();
            Assert.Equal((Math.Atan2(rise, 0.1) * 180 / Math.PI + 360) % 360, rocket.eulerAngles.z, 1);
        }
    }

    [Fact]
    public void FirstRunHintAndGunLimit()
    {
        Level level = Basic(1, 25);
        GameObject hint = Level.Part("Hint", null, 0, 0);
        hint.AddComponent<ControllerRefrence>();
        GameObject limit = Level.Part("GunLimit", level.gun.gameObject, 0, 0);
        limit.AddComponent<CircleCollider2D>();
        limit.AddComponent<Check_Limit_Rotation_gun>();
        level.Run(0.5f);
        Assert.False(hint == null);
        Level.Meet(limit, Level.Part("Tank", null, 0, 0, "Check_Rotation_Tank").AddComponent<BoxCollider2D>().gameObject, "OnTriggerEnter2D");
        Assert.True(level.player.roTank);

        level.player.Shoot();
        level.Frame();
        Assert.True(hint == null);
        Assert.Equal(1, PlayerPrefs.GetInt("refrenceFirst"));

        SceneManager.LoadSceneAsync("Level01");
        while (Engine.scene != "Level01") Engine.Frame();
        Basic(1, 25);
        hint = Level.Part("Hint", null, 0, 0);
        hint.AddComponent<ControllerRefrence>();
        Engine.Frame();
        Assert.True(hint == null);
    }

    [Fact]
    public void Effects()
    {
        Transform spinner = Level.Part("Spin", null, 0, 0).transform;
        spinner.gameObject.AddComponent<CFX2_AutoRotate>();
        GameObject burst = Level.Part("Burst", null, 0, 0);
        burst.AddComponent<ParticleSystem>();
        burst.AddComponent<CFX_AutoDestructShuriken>();
        GameObject kept = Level.Part("Kept", null, 0, 0);
        kept.AddComponent<ParticleSystem>();
        kept.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
        GameObject group = Level.Part("Group", null, 0, 0);
        GameObject child = Level.Part("Child", group, 0, 0);
        group.AddComponent<CFX_AutodestructWhenNoChildren>();
        Transform[] randoms = { Level.Part("Random", null, 0, 0).transform, Level.Part("Random", null, 0, 0).transform };
        foreach (Transform random in randoms) random.gameObject.AddComponent<CFX_Demo_RandomDir>();
        GameObject fix = Level.Part("Fix", null, 0, 0, "Untagged", false);
        ParticleSystem[] systems = { fix.AddComponent<ParticleSystem>(), Level.Part("Sparks", fix, 0, 0).AddComponent<ParticleSystem>() };
        fix.AddComponent<CFX_ShurikenThreadFix>();
        CFX_Demo_RotateCamera orbit = Level.Part("DemoCamera", null, 10, 0).AddComponent<CFX_Demo_RotateCamera>();
        orbit.rotationCenter = Level.Part("Center", null, 0, 0).transform;
        CFX_InspectorHelp help = Level.Part("Help", null, 0, 0).AddComponent<CFX_InspectorHelp>();
        help.Locked = true;
        Engine.Frame();

        // The two random directions must differ and lie in 0..360.
        Assert.NotEqual(randoms[0].eulerAngles.y, randoms[1].eulerAngles.y);
        Assert.InRange(randoms[0].eulerAngles.y, 0, 360);
        // Activating the object with two particle systems turns both emissions off for one frame
        // and back on at the next.
        fix.SetActive(true);
        Engine.Frame();
        Assert.False(systems[0].enableEmission || systems[1].enableEmission);
        Engine.Frame();
        Assert.True(systems[0].enableEmission && systems[1].enableEmission);
        // Destroy acts at frame end, so the child goes in the first frame and the group, left with
        // no children, by the second.
        Object.Destroy(child);
        Engine.Frame();
        Engine.Frame();
        Assert.True(group == null);

        // With the 5 earlier frames these make 50, 1 s: the spinner has turned 40 degrees about y,
        // and the demo camera has swung 30 degrees round the centre at distance 10, so x is 10 ×
        // cos 30° ≈ 8.66.
        for (int n = 0; n < 45; n++) Engine.Frame();
        Assert.Equal(40, spinner.eulerAngles.y, 0);
        Assert.Equal(10 * Math.Cos(Math.PI / 6), orbit.transform.position.x, 1);
        Assert.Equal(10, Vector2.Distance(new Vector2(orbit.transform.position.x, orbit.transform.position.z), Vector2.zero), 3);
        Assert.False(burst == null);
        // The burst outlives 1 s and is destroyed within 40 more frames; the one with
        // OnlyDeactivate is only switched off.
        for (int n = 0; n < 40; n++) Engine.Frame();
        Assert.True(burst == null);
        Assert.False(kept == null || kept.activeSelf);

        foreach (var method in typeof(CFX_InspectorHelp).GetMethods(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance))
            if ((method.GetCustomAttributes(typeof(ContextMenu), false) is ContextMenu[] menu) && menu.Length > 0 && menu[0].menuItem == "Unlock editing")
                method.Invoke(help, null);   // the editor's menu entry
        Assert.False(help.Locked);
    }

    [Fact]
    public void MusicAndSoundSettings()
    {
        // At -1 both settings are off, so the music source is disabled and a shell's boom does not
        // play; at 1 both come back on the next frame.
        UI_Home.music_On = UI_Home.sound_On = -1;
        Level level = Basic(1, 25);
        level.Frame();
        Assert.False(level.manager.audi_Game.enabled);
        Fire(level, level.enemies[0]);
        Assert.False(level.shell.boomClip.isPlaying);

        UI_Home.music_On = UI_Home.sound_On = 1;
        level.Frame();
        Assert.True(level.manager.audi_Game.enabled);
        Fire(level, level.enemies[0]);
        Assert.True(level.shell.boomClip.isPlaying);
    }

    [Fact]
    public void FireAShell()
    {
        Level level = Basic(1, 25);
        Enemy enemy = level.enemies[0];
        Follow camera = Level.Part("Camera", null, 5, 3).AddComponent<Follow>();
        camera.bullet = level.shell.gameObject;
        camera.pos1 = level.player.transform;
        camera.pos2 = Level.Part("FollowTarget", null, 0, 0, "Follow").transform;   // nearer pos2: the shell turns once
        level.Frame();
        level.Aim(enemy.transform.position);
        level.player.Shoot();
        // One frame after the shot: 24 shells left, the shell within 0.5 of the muzzle, moving
        // along the barrel from posShoot toward posShootE_Dir, turned to its velocity angle in
        // degrees and mirrored with x scale -1.
        level.Frame();

        Transform shell = level.shell.transform;
        Vector2 velocity = shell.GetComponent<Rigidbody2D>().velocity;
        Vector3 barrel = level.player.posShootE_Dir.position - level.player.posShoot.position;
        Assert.Equal(24, level.player.valueBullet);
        Assert.True(Vector2.Distance(shell.position, level.player.posShoot.position) < 0.5f);
        Assert.Equal(Math.Atan2(barrel.y, barrel.x), Math.Atan2(velocity.y, velocity.x), 1);
        Assert.Equal(Math.Atan2(velocity.y, velocity.x) * 180 / Math.PI, shell.eulerAngles.z, 1);
        Assert.Equal(-1, shell.localScale.x);
        // Up to 150 frames, 3 s, until the enemy is hit: the shell is still mirrored, the camera
        // has followed its y but kept x 5, and the hit took 20 of 100 health.
        for (int n = 0; n < 150 && enemy.currentHealth == 100; n++) level.Frame();
        Assert.Equal(-1, shell.localScale.x);
        Assert.Equal(shell.position.y, camera.transform.position.y, 3);
        Assert.Equal(5, camera.transform.position.x);
        Assert.Equal(80, enemy.currentHealth);

        // A second later the shell is inactive at the muzzle's x with out_bullet at 24, and the
        // next shot leaves 23.
        level.Run(1);
        Assert.False(shell.gameObject.activeSelf);
        Assert.Equal(level.player.posShoot.position.x, shell.position.x, 3);
        Assert.Equal(24, level.player.out_bullet);
        level.player.Shoot();
        Assert.Equal(23, level.player.valueBullet);
    }
}
