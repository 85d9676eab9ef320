using UnityEngine;

/// <summary>
/// Pooled enemy shell. Start binds it to the enemy whose tag matches its slot in bulletE: slot 0
/// goes to "Enemy1", slot 4 to "Enemy5". ResetBullet deactivates the object rather than destroying
/// it, so the same shell can be fired again.
/// </summary>
public class Bullet_Enemy : MonoBehaviour {
    public GameObject boomHit;                         // bullet hitted the ground
    public AudioSource boomClip;
    public AudioClip boomGround;
    private float speed;                               // speed bullet
    private Rigidbody2D rb;                            // rigitbody 2D component
    private GameObject _enemy;                         // find enemy
    private Enemy enemy;
    private float enemyScaleX;
    enum Direction {Left,Right};
    private int enemy_in_Dir_player;
    private float timer;                              // time to bullet active boom 
    private SpriteRenderer bodyBullet;                // Body Bullet
    public Transform pos;                             // (position of Shoot) find position mouth of Enemy 
    public GameObject[] bulletE = new GameObject[5];  // array bullet game object
    private Vector3 target;                           // target to bullet need go
    private bool checkTimer = true;
    private bool soundEfectIsOn = true;

    // Use this for initialization
    void Start () {
        enemyScaleX = 1.0f;
        // find component and object
        boomClip = GetComponent<AudioSource>();
        bodyBullet = GetComponent<SpriteRenderer>();
        rb = GetComponent<Rigidbody2D>();
        // find enemy tag enemy1 and get speed bullet , enemy being shot
        if (gameObject == bulletE[0])
        {
            // Requires an object tagged "Enemy1" that carries an Enemy component; the same holds
            // for each tag below.
            _enemy = GameObject.FindGameObjectWithTag("Enemy1");
            enemy = _enemy.GetComponent<Enemy>();
            speed = enemy.speedBullet;
            enemyScaleX = enemy.transform.localScale.x;
            // Ghi nho huong enemy
            if (enemy.enemy_in_Dir_Player == (int)Direction.Right)
                enemy_in_Dir_player = (int)Direction.Right;
            // Enemy stores 1 when the player's x is not greater than its own and -1 when it is.
            // Only these two values are copied; Direction.Right equals 1.
            if (enemy.enemy_in_Dir_Player == -1)
                enemy_in_Dir_player = -1;
        }
        // find enemy tag enemy2 and get speed bullet , enemy being shot
        if (gameObject == bulletE[1])
        {
            _enemy = GameObject.FindGameObjectWithTag("Enemy2");
            enemy = _enemy.GetComponent<Enemy>();
            speed = enemy.speedBullet;
            enemyScaleX = enemy.transform.localScale.x;
            // Ghi nho huong enemy
            if (enemy.enemy_in_Dir_Player == (int)Direction.Right)
                enemy_in_Dir_player = (int)Direction.Right;
            if (enemy.enemy_in_Dir_Player == -1)
                enemy_in_Dir_player = -1;
        }
        // find enemy tag enemy3 and get speed bullet , enemy being shot
        if (gameObject == bulletE[2])
        {
            _enemy = GameObject.FindGameObjectWithTag("Enemy3");
            enemy = _enemy.GetComponent<Enemy>();
            speed = enemy.speedBullet;
            enemyScaleX = enemy.transform.localScale.x;

            // Ghi nho huong enemy
            if (enemy.enemy_in_Dir_Player == (int)Direction.Right)
                enemy_in_Dir_player = (int)Direction.Right;
            if (enemy.enemy_in_Dir_Player == -1)
                enemy_in_Dir_player = -1;
        }
        // find enemy tag enemy4 and get speed bullet , enemy being shot
        if (gameObject == bulletE[3])
        {
            _enemy = GameObject.FindGameObjectWithTag("Enemy4");
            enemy = _enemy.GetComponent<Enemy>();
            speed = enemy.speedBullet;
            enemyScaleX = enemy.transform.localScale.x;

            // Ghi nho huong enemy
            if (enemy.enemy_in_Dir_Player == (int)Direction.Right)
                enemy_in_Dir_player = (int)Direction.Right;
            if (enemy.enemy_in_Dir_Player == -1)
                enemy_in_Dir_player = -1;
        }
        // find enemy tag enemy5 and get speed bullet , enemy being shot
        if (gameObject == bulletE[4])
        {
            _enemy = GameObject.FindGameObjectWithTag("Enemy5");
            enemy = _enemy.GetComponent<Enemy>();
            speed = enemy.speedBullet;
            enemyScaleX = enemy.transform.localScale.x;

            // Ghi nho huong enemy
            if (enemy.enemy_in_Dir_Player == (int)Direction.Right)
                enemy_in_Dir_player = (int)Direction.Right;
            if (enemy.enemy_in_Dir_Player == -1)
                enemy_in_Dir_player = -1;
        }
        // Bullet default in positon enemymouth
        transform.position = pos.transform.position;
        timer = 0.0f;
    }

    // hit bullet enemy player
    private void OnTriggerEnter2D(Collider2D other)
    {
        // The trigger zones change the enemy's shared speedBullet, not just this shot, so the
        // change carries into later shots. Far zone: 70 becomes 65. Near zone: 70 becomes 71.5.
        if (enemy_in_Dir_player == (int)Direction.Right)
        {
            if (other.gameObject.tag == "Check_Shoot_Enemy")
            {

                enemy.speedBullet = enemy.speedBullet - 5;
                speed = enemy.speedBullet;
            }

            if (other.gameObject.tag == "Check_Shoot_Enemy_Near")
            {
                enemy.speedBullet = enemy.speedBullet + 1.5f;
                speed = enemy.speedBullet;
            }

        }
        if (enemy_in_Dir_player == -1)
        {

            // player in Trai enemy
            if (other.gameObject.tag == "Check_Shoot_Enemy_Far_Left")
            {

                enemy.speedBullet = enemy.speedBullet - 5;
                speed = enemy.speedBullet;
            }

            // player vua em em
            if (other.gameObject.tag == "Check_Shoot_Enemy_Near_Left")
            {

                enemy.speedBullet = enemy.speedBullet + 1.5f;
                speed = enemy.speedBullet;
            }
        }

        // va cham vao mat dat
        if (other.gameObject.tag == "Platform")
        {
            // On a ground hit, hide the sprite, show the blast and freeze physics. Setting
            // checkTimer false starts the 0.9 s countdown that ends in ResetBullet.
            bodyBullet.enabled = false;
            boomHit.SetActive(true);
            if(UI_Home.sound_On == 1 && soundEfectIsOn)
            {
                AudioSource.PlayClipAtPoint(boomGround, Camera.main.transform.position);
                // soundEfectIsOn keeps the blast sound to once per shot when several triggers fire
                // before the reset. ResetBullet turns it back on.
                soundEfectIsOn = false;
            }
            boomHit.SetActive(true);
            rb.isKinematic = true;
            rb.velocity = Vector2.zero;
            checkTimer = false;
        }

        // Same as a ground hit, but plays this object's own AudioSource and skips it while it is
        // already playing.
        if(other.gameObject.tag == "Petrol" || other.gameObject.tag == "Player" || other.gameObject.tag == "Bullet")
        {
            bodyBullet.enabled = false;
            boomHit.SetActive(true);
            rb.isKinematic = true;
            rb.velocity = Vector2.zero;
            if(!boomClip.isPlaying && UI_Home.sound_On == 1 && soundEfectIsOn)
            {
                boomClip.Play();
                soundEfectIsOn = false;
            }
            checkTimer = false;
        }


    }

    // check bullet is exit limit
    private void OnTriggerExit2D(Collider2D other)
    {
        // Leaving the "Limit" area resets the shell at once, without waiting for the timer.
        if (other.gameObject.tag == "Limit")
            ResetBullet();
    }

    // rotate bullet
    void Update () {

        //rotate for bullet
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, Rotation() );
        // The timer counts only after an impact, while the blast is showing.
        if (!checkTimer)
            timer += Time.deltaTime;

	}

    // FIXED UPDATE
    void FixedUpdate()
    {
        // Enemy sets checkBullet false when it fires. The shell launches once and sets the flag
        // back, so the impulse is not added on every physics step.
        if (!enemy.checkBullet) {
            Launch();
            enemy.checkBullet = true;
        }

        if (timer >= 0.9f)
        {
            ResetBullet();
        }


    }

    // bullet shoot
    void Launch() {
        transform.position = pos.transform.position;
        // Impulse along the posShoot→posShootE_Dir offset, scaled by speed. An offset of (1, 0.5)
        // at speed 70 gives (70, 35).
        rb.AddForce(new Vector2(- enemy.posShoot.transform.position.x + enemy.posShootE_Dir.transform.position.x, - enemy.posShoot.transform.position.y + enemy.posShootE_Dir.transform.position.y) * speed, ForceMode2D.Impulse);
    }

    // set default bullet enemy in player
    void ResetBullet()
    {
        // Restores every flag changed on impact so the pooled object can be fired again.
        bodyBullet.enabled = true;
        boomHit.SetActive(false);
        checkTimer = true;
        transform.position = pos.transform.position;
        rb.isKinematic = false;
        timer = 0;
        soundEfectIsOn = true;
        gameObject.SetActive(false);
    }


    // Rotates the bullet and sets the position of the bullet center
    float Rotation()
    {
        // Straight up returns 90 and straight down -90; a shell at rest also returns -90.
        // Otherwise the result is in degrees: velocity (1, 1) gives 45.
        if (rb.velocity.x == 0)
        {
            if (rb.velocity.y > 0)
            {
                return 90f;
            } else
            {
                return -90f;
            }
        }
        else
        {
            return Mathf.Atan2(rb.velocity.y, rb.velocity.x) * 180 / Mathf.PI;
        }
    }
}
