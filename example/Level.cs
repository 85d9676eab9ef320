// The engine's part for one level, as a scene would hold it: builds the level in code as the editor
// would lay it out (blank placeholders for art and sound), and delivers the contacts that the
// physics engine would. The example plays it; the tests build their levels with it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level
{
    public Player_Shoot player;
    public Transform gun;                       // the player's barrel, turned by the aim buttons
    public Bullet shell;
    public Enemy[] enemies;
    public Bullet_Enemy[] enemyShells;
    public Game_Manager_Level manager;
    public UI_Manager ui;
    public LoadingScreen loadingScreen;
    public GameObject ground, limit;

    public const int PlatformLayer = 8;

    // The scene of basic level n is "Level0n" ("Level10"), of timed level n "Level" + (n + 10).
    public static string SceneName(bool basic, int level) => "Level" + (basic ? level.ToString("00") : (level + 10).ToString());

    // A placeholder object: a name, a tag, a place (local to its parent).
    public static GameObject Part(string name, GameObject parent, float x, float y, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    // The player's tank at x 0 facing right, its shell waiting at the barrel's mouth, two enemy tanks
    // (Enemy1 at x 14, Enemy2 at x 20) facing left, all on the ground, whose top is y 0.
    public static Level Build(int shells)
    {
        var level = new Level();
        Part("Main Camera", null, 0, 2, "MainCamera").AddComponent<Camera>();

        GameObject tank = Part("Player", null, 0, 0.5f, "Player");
        tank.AddComponent<BoxCollider2D>();
        GameObject gun = Part("Gun", tank, 0, 0.3f);
        level.gun = gun.transform;
        GameObject shell = Part("Bullet", null, 0, 0.8f, "Bullet", false);
        shell.AddComponent<RectTransform>();
        shell.AddComponent<Rigidbody2D>();
        shell.AddComponent<CircleCollider2D>().radius = 0.2f;
        shell.AddComponent<SpriteRenderer>();
        shell.AddComponent<AudioSource>();
        level.shell = shell.AddComponent<Bullet>();
        level.shell.boom = Part("Boom", shell, 0, 0, "Boom", false);
        level.player = tank.AddComponent<Player_Shoot>();
        level.player.valueBullet = shells;
        level.player.speedBullet = 150;
        level.player.posShoot = Part("posShoot", gun, 0, 0).transform;
        level.player.posShootE_Dir = Part("posShootE_Dir", gun, 0.1f, 0).transform;
        level.player.bullet = shell;

        level.enemies = new Enemy[2];
        level.enemyShells = new Bullet_Enemy[2];
        var pool = new GameObject[5];
        for (int k = 0; k < 2; k++)
        {
            string tag = "Enemy" + (k + 1);
            GameObject body = Part(tag, null, 14 + 6 * k, 0.5f, tag);
            body.transform.localScale = new Vector3(-1, 1, 1);
            body.AddComponent<BoxCollider2D>();
            body.AddComponent<SpriteRenderer>();
            body.AddComponent<AudioSource>();
            GameObject barrel = Part("nong_sung", body, 0, 0.3f);
            barrel.AddComponent<SpriteRenderer>();
            Enemy enemy = body.AddComponent<Enemy>();
            enemy.nong_sung = barrel;
            enemy.posShoot = Part("posShoot", barrel, 0, 0).transform;
            enemy.posShootE_Dir = Part("posShootE_Dir", barrel, 0.1f, 0).transform;
            enemy.boom = Part("Boom", body, 0, 0, "Boom", false);
            enemy.efec_E_Shoot = Part("Shoot", barrel, 0, 0, "Untagged", false);
            enemy.efec_E_Move = Part("Move", body, 0, 0, "Untagged", false);
            GameObject bar = Part("HealthBar", body, 0, 1);
            enemy.holyMon = new[] { Part("Fill", bar, 0, 0), bar };

            GameObject bullet = Part("Bullet_" + tag, null, 14 + 6 * k, 0.8f, "Untagged", false);
            bullet.AddComponent<Rigidbody2D>();
            bullet.AddComponent<CircleCollider2D>().radius = 0.2f;
            bullet.AddComponent<SpriteRenderer>();
            bullet.AddComponent<AudioSource>();
            Bullet_Enemy shot = bullet.AddComponent<Bullet_Enemy>();
            shot.boomHit = Part("Boom", bullet, 0, 0, "Boom", false);
            shot.pos = enemy.posShoot;
            shot.bulletE = pool;
            pool[k] = bullet;
            enemy.bullet = bullet;
            level.enemies[k] = enemy;
            level.enemyShells[k] = shot;
        }

        level.ground = Part("Ground", null, 20, -5, "Platform");
        level.ground.layer = PlatformLayer;
        level.ground.AddComponent<BoxCollider2D>().size = new Vector2(100, 10);
        level.limit = Part("Limit", null, 20, 10, "Limit");
        level.limit.AddComponent<BoxCollider2D>().size = new Vector2(80, 40);

        GameObject manager = Part("Game_Manager_Level", null, 0, 0);
        manager.AddComponent<AudioSource>();
        level.manager = manager.AddComponent<Game_Manager_Level>();
        GameObject panel = Part("MissionComplete", null, 0, 0, "Untagged", false);
        level.manager.banel_MissonComplet = panel;
        level.manager.star = new[] { Part("Star1", panel, -1, 0, "Untagged", false), Part("Star2", panel, 0, 0, "Untagged", false), Part("Star3", panel, 1, 0, "Untagged", false) };

        level.ui = Part("UI_Manager", null, 0, 0).AddComponent<UI_Manager>();
        level.ui.buttonAnroind = Part("ControlButtons", null, 0, 0);
        level.ui.pauseGameButton = Part("PauseButton", null, 0, 0);

        level.loadingScreen = Part("LoadingScreen", null, 0, 0).AddComponent<LoadingScreen>();
        level.loadingScreen.backGround = Part("BackGround", null, 0, 0);
        level.loadingScreen.progressBar = Part("ProgressBar", null, 0, 0);
        level.loadingScreen.progressBar.AddComponent<Image>();
        level.loadingScreen.numberLoad_text = Part("NumberLoad", null, 0, 0).AddComponent<Text>();
        return level;
    }

    // Turns the player's barrel so that a shell reaches target (the low arc), as the aim buttons do.
    public void Aim(Vector3 target)
    {
        Vector3 from = player.posShoot.position;
        double v = Vector2.Distance(player.posShoot.position, player.posShootE_Dir.position) * player.speedBullet, g = 9.81;
        double dx = target.x - from.x, dy = target.y - from.y;
        double angle = Math.Atan((v * v - Math.Sqrt(v * v * v * v - g * (g * dx * dx + 2 * dy * v * v))) / (g * dx));
        gun.rotation = Quaternion.Euler(0, 0, (float)(angle * 180 / Math.PI));
    }

    // One frame, then the contacts the physics engine would report: a flying shell meets a tank
    // (within 0.8) or the ground, or leaves the limit. Returns what met.
    public List<string> Frame()
    {
        Engine.Frame();
        var met = new List<string>();
        if (Flying(shell.gameObject))
        {
            GameObject tank = Array.Find(enemies, e => e.gameObject.activeSelf && Near(shell.gameObject, e.gameObject))?.gameObject;
            met.Add(Touch(shell.gameObject, tank, "OnCollisionEnter2D"));
        }
        foreach (Bullet_Enemy shot in enemyShells)
            if (Flying(shot.gameObject))
                met.Add(Touch(shot.gameObject, Near(shot.gameObject, player.gameObject) ? player.gameObject : null, "OnTriggerEnter2D"));
        met.RemoveAll(m => m == null);
        return met;
    }

    public void Run(float seconds)
    {
        for (int n = 0; n < Math.Round(seconds / 0.02); n++) Frame();
    }

    static bool Flying(GameObject go) => go.activeInHierarchy && !go.GetComponent<Rigidbody2D>().isKinematic;
    static bool Near(GameObject a, GameObject b) => Vector2.Distance(a.transform.position, b.transform.position) <= 0.8f;

    // The shell meets tank if there is one, else the ground under it, else the edge past it.
    string Touch(GameObject shot, GameObject tank, string message)
    {
        Vector3 p = shot.transform.position;
        GameObject other = tank ?? (p.y <= 0 ? ground : null);
        if (other != null)
        {
            Meet(shot, other, message);
            return shot.name + " hit " + other.name;
        }
        if (p.x >= -20 && p.x <= 60 && p.y <= 30) return null;
        shot.SendMessage("OnTriggerExit2D", limit.GetComponent<Collider2D>());
        return shot.name + " left the limit";
    }

    // Two objects meet: each gets the message with the other (its Collision2D or its collider).
    public static void Meet(GameObject a, GameObject b, string message)
    {
        bool collision = message.StartsWith("OnCollision");
        a.SendMessage(message, collision ? new Collision2D(b) : (object)b.GetComponent<Collider2D>());
        b.SendMessage(message, collision ? new Collision2D(a) : (object)a.GetComponent<Collider2D>());
    }
}
