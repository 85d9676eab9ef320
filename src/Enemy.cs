/*
 * Drives one enemy tank. Awake records which side of the player it sits on and adds it to the
 * level's enemy count. Update aims the barrel once, then fires on a fixed interval while the
 * player is alive, and collisions subtract health until the tank becomes a wreck. Firing is a
 * handshake with the bullet script: clearing checkBullet and activating the bullet object makes
 * that bullet launch itself on its next physics step. On death the tank plays a sound, swaps to
 * the wreck sprite, lowers the level's enemy count once and disables itself four seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour {
    public AudioClip deadClip;
    public float currentHealth;             // current health
    public GameObject boom;
    public GameObject nong_sung;
    public GameObject bullet;               // bullet game object
    public GameObject[] tankDestoy;         // array bullet dead

    [HideInInspector]
    public static float damaged;            // damage be bullet
    public float damage;
    [HideInInspector]
    public float speedBullet;               // speed bullet bullet
    public Transform posShoot;              // xac dinh vi tri ban E , nong sung quay Z
    public Transform posShootE_Dir;         // x dinh vi tri ban E , nong sung quay Z
    public GameObject efec_E_Shoot, efec_E_Move;
    public GameObject[] holyMon;            // array HoLy
    public Sprite deadBody;                 // body die
    /// <summary>
    /// -1 when the player is to the right of this tank, 1 otherwise; the bullet reads it to pick
    /// which trigger zones change its speed, and the recoil uses it to push the tank away from the
    /// player.
    /// </summary>
    public int enemy_in_Dir_Player;         // player in Left, right
    public AudioSource audiShoot;           // shoot sound

    private float anguler;                  // set goc quay
    private Player_Shoot player_Shoot;      // find player
    /// <summary>
    /// Seconds between shots; Awake raises it to 9 on jet level 5.
    /// </summary>
    float timeSpace = 4.5f;                 // time between bullets
    private UI_Manager uiManager;
    /// <summary>
    /// Cleared when this tank fires; the bullet sees it false in FixedUpdate, launches, and sets it
    /// back to true, so each shot launches once.
    /// </summary>
    public bool checkBullet = true;
    private bool setAngle, shoot;           // ban hay k
    private float timer;                    // set time shoot bullet
    private Game_Manager_Level gameManagerLevel; 
    private bool down_CountEnemy;
    private float healthLost;
    /// <summary>
    /// 0 while alive, 1 once the death sequence has run, 2 after the jet level 10 counter was
    /// lowered; the guards keep each step to a single run.
    /// </summary>
    private int dem = 0;
    private Player_Shoot player;
    // Use this for initialization
    private void Awake()
    {
        // find player
        player_Shoot = FindObjectOfType<Player_Shoot>();
        gameManagerLevel = FindObjectOfType<Game_Manager_Level>();
        // An equal x counts as the player being on the left, giving 1.
        if (player_Shoot.transform.position.x > this.gameObject.transform.position.x)
        {
            enemy_in_Dir_Player = -1;
        }
        else
        {
            enemy_in_Dir_Player = 1;
        }
        // Every enemy registers here; Game_Manager_Level treats a count of zero as the level being
        // cleared.
        gameManagerLevel.countEnemy += 1;

        if (UI_Home.currentLever_Jet == 5)
        {
            timeSpace = 9f;
        }
    }
    void Start () {
       
        // Later changes: the steepest aim band sets 300, and the bullet's trigger zones add to or
        // subtract from this value.
        speedBullet = 70;               // speed mac dinh la : 70
        currentHealth = 100f;           // blood
        uiManager = FindObjectOfType<UI_Manager>();

        setAngle = false;
        shoot = false;
        audiShoot = GetComponent<AudioSource>();
        damaged = 20;
    }
	
	// Update is called once per frame
	void Update () {


        // Enemies stay idle until the player's fistShoot is 1 and stop firing once the player
        // dies.
        if (player_Shoot.fistShoot == 1 && !player_Shoot.playerDie)
        {
            Enemy_Shoot();

        }

        

        // destoy , exploducontr enemy 
        if (currentHealth <= 0 && dem == 0)
        {
            if (UI_Home.sound_On == 1) {
                AudioSource.PlayClipAtPoint(deadClip, Camera.main.transform.position, 0.8f);
            }
            // exploducntr ennemy
            gameObject.GetComponent<SpriteRenderer>().sprite = deadBody;
            nong_sung.GetComponent<SpriteRenderer>().enabled = false;
            boom.SetActive(true);
            // down_CountEnemy stops the level count from dropping twice for one tank.
            if (!down_CountEnemy)
            {
                gameManagerLevel.countEnemy -= 1;
                down_CountEnemy = true;
            }
            holyMon[1].SetActive(false);
            StartCoroutine(WaitTimeBoom());
            // Invoked by name, so renaming Disable_BodyEnemy stops the wreck from being disabled
            // after four seconds without any compile error.
            Invoke("Disable_BodyEnemy", 4.0f);
            dem++;
        }

        // Only on jet level 10: the frame after death, the UI manager's demEnemy is lowered once.
        if ((UI_Home.currentLever_Jet == 10) && currentHealth <= 0 && dem == 1)
        {
            dem++;
            uiManager.demEnemy -= 1;
        }
    }

    /// <summary>
    /// Collider2D col: Các đối tượng trong sences
    /// 
    /// OnTriggerEnter2D :
    ///     Đây là Method có tác dụng lắng nghe sự va đối tượng trong sences
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Petrol")
        {
            // A Petrol trigger takes 100 health, enough to destroy a full-health regular tank at
            // once.
            currentHealth -= 100;
        }
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag == "Bullet")
        {
            // Uses the shared static damaged, not the instance field damage.
            Damage(damaged);
        }
    }
    // fill image health
    void FixedUpdate()
    {
        // fill image Health
        if (currentHealth / 100 <= 1 - healthLost)
            healthLost += Time.deltaTime;
        else
            healthLost = 1 - (currentHealth / 100);
           // The bar width is 1 - healthLost, set on every step. healthLost rises 1 per second while
           // the bar shows more than the real health, then snaps to it. At health 60 the bar eases from
           // 1 to 0.6 over about 0.4 s.
           holyMon[0].transform.localScale = new Vector2(1 - healthLost, 1);
    }

    private void Damage(float damage)
    {
        currentHealth -= damage;
    }

    void Enemy_Shoot() {

        if (!setAngle)
        {
            // rotation.z is the quaternion's z component, not degrees: a tank tilted 30° about Z
            // has z = sin(15°) ≈ 0.26 and falls in this first band. anguler is in radians and is
            // converted when the barrel is rotated.
            if (gameObject.transform.rotation.z >= 0.2f && gameObject.transform.rotation.z < 0.5f || gameObject.transform.rotation.z <= -0.1f && gameObject.transform.rotation.z >= -0.3f)
            {
                anguler = 0.1f;
                Debug.Log("Change Angel: " + anguler);
                if (transform.localScale.x == 1)
                {
                    // A tank in this band with scale x of 1 aims at 1.4 rad, about 80°.
                    anguler = 1.4f;
                }
            }
            else
            if (gameObject.transform.rotation.z >= 0.5f && gameObject.transform.rotation.z < 0.7f)
            {
                anguler = -1;
                Debug.Log("Change Angel: " + anguler);
            }
            else
            if (gameObject.transform.rotation.z >= 0.7f)
            {
                anguler = -2;
                // Tanks tilted past z 0.7 (about 89°) fire at speed 300 instead of 70.
                speedBullet = 300;
                Debug.Log("Change Angel: " + anguler);
            }
            else
            if (gameObject.transform.rotation.z < -0.3f && gameObject.transform.rotation.z > -0.5f)
            {
                anguler = -0.2f;
                Debug.Log("Change Angel: " + anguler);
            }
            else
            if (gameObject.transform.rotation.z < -0.5f)
            {
                anguler = -1.2f;
                Debug.Log("Change Angel: " + anguler);
            } else
            if (gameObject.transform.rotation.z < 0.2 && gameObject.transform.rotation.z > 0)
            {
                anguler = 1.2f;
                Debug.Log("Change Angel: " + anguler);
            }
            else
            {
                // Any tilt that no band matches, such as a level tank with z of 0, aims at 0.3
                // rad, about 17°.
                anguler = 0.30f;
                Debug.Log("Change Angel: " + anguler);
            }
            setAngle = true;
        }

        if (!shoot)
        {
            nong_sung.transform.rotation = Quaternion.Euler(0, 0, anguler * Mathf.Rad2Deg);
            shoot = true;
            // shoot stays true, so the barrel keeps this angle; timer starts at 2.5, so the first
            // shot comes about 2 s in with the 4.5 s interval, or 6.5 s in on jet level 5.
            timer = 2.5f;
        }

        timer += Time.deltaTime;
        // dem == 0 stops a destroyed tank from firing.
        if(shoot && timer > timeSpace && dem == 0)
        {
            checkBullet = false;
            // The bullet object is reused: it deactivates itself after exploding or leaving the
            // limit, and this turns it back on.
            bullet.SetActive(true);
            if(!audiShoot.isPlaying && UI_Home.sound_On == 1)
            {
                audiShoot.Play();
            }
            
            if (enemy_in_Dir_Player == 1)
            {
                // Recoil: Lerp with t = 3·deltaTime covers only a fraction of the 0.5 offset,
                // about 0.025 units at 60 fps, moving away from the player.
                transform.position = new Vector2(Mathf.Lerp(transform.position.x, transform.position.x + 0.5f , 3 * Time.deltaTime), transform.position.y);
            }

            if (enemy_in_Dir_Player == -1)
            {
                transform.position = new Vector2(Mathf.Lerp(transform.position.x, transform.position.x - 0.5f, 3 * Time.deltaTime), transform.position.y);
            }

            efec_E_Shoot.SetActive(true);
            efec_E_Move.SetActive(true);
            // The shoot and move effects show for 0.25 s before WaitTime turns them off.
            StartCoroutine(WaitTime());
            timer = 0;
        }
    }

    private IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(0.25f);
        efec_E_Shoot.SetActive(false);
        efec_E_Move.SetActive(false);
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // Applied on every physics step while inside the zone, nudging the tank right inside
        // Check_giat_Left and left inside Check_giat_Right.
        if (other.gameObject.tag == "Check_giat_Left")
        {
            transform.position = new Vector2(Mathf.Lerp(transform.position.x, transform.position.x + 0.5f, 3 * Time.deltaTime), transform.position.y);
        }

        if (other.gameObject.tag == "Check_giat_Right")
        {
            transform.position = new Vector2(Mathf.Lerp(transform.position.x, transform.position.x - 0.5f, 3 * Time.deltaTime), transform.position.y);
        }
    }

    void Disable_BodyEnemy()
    {
        gameObject.SetActive(false);
    }

    private IEnumerator WaitTimeBoom()
    {
        yield return new WaitForSeconds(0.5f);
        boom.SetActive(false);
    }

}
