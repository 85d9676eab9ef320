/*
 * Fires a shell from Player_Shoot's posShoot toward posShootE_Dir and turns it each frame to face
 * its velocity. It explodes on platforms, on enemy or Player colliders, and on Petrol triggers.
 * FixedUpdate launches it when Player_Shoot.checkBullet is false and check is true. ResetBullet
 * writes back to Player_Shoot through out_bullet, startShoot_Check and checkBullet, then returns
 * the shell to posShoot. A ground hit runs the blast in Update for 0.8 s with Enemy.damaged at 8.
 * Other hits show boom and start timer2 instead.
 */
using UnityEngine;

/// <summary>
/// Pooled shell: Launch fires it, and ResetBullet resets its state and deactivates it for reuse.
/// </summary>
public class Bullet : MonoBehaviour
{
    public GameObject boom;
    public AudioSource boomClip;

    public AudioClip boomGround;

    private float speed;
    private bool reductionBullet = true;

    private Player_Shoot player_Shoot;
    private Rigidbody2D rb;
    public CircleCollider2D cir;

    private float timer2;
    private bool bom;
    private bool checkTimer = true;
    private bool check = true;
    private float timer;
    private bool soundBoom = false;
    private bool bullet_hit_Ground = false;

    private SpriteRenderer bodyBullet;
    private RectTransform recTranform_Bullet;
    private void Start()
    {
        // Logs -45, the angle in degrees of the vector (1, -1); the bullet itself is unaffected.
        print(Mathf.Atan2(-1, 1) * 180 / Mathf.PI);
        recTranform_Bullet = GetComponent<RectTransform>();
        bodyBullet = GetComponent<SpriteRenderer>();

        boomClip = GetComponent<AudioSource>();

        cir = GetComponent<CircleCollider2D>();
        rb = GetComponent<Rigidbody2D>();
        player_Shoot = FindObjectOfType<Player_Shoot>();
        transform.position = player_Shoot.posShoot.transform.position;
    }
    private void Update()
    {
        // Keeps the x and y angles and takes z from Rotation, so the sprite points along its
        // flight path.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, Rotation());

        // timer2 counts only after an enemy or Petrol hit has cleared checkTimer; ResetBullet sets
        // checkTimer back to true.
        if (!checkTimer)
        {
            timer2 += Time.deltaTime;
        }

        if (bom)
        {
            timer += Time.deltaTime;

            // While timer is in (0, 0.8], boom and the circle collider stay on, and soundBoom
            // makes the clip play only once.
            if (timer > 0 && timer <= 0.8f)
            {
                boom.SetActive(true);
                cir.enabled = true;

                if (!soundBoom)
                {
                    if (UI_Home.sound_On == 1)
                    {
                        AudioSource.PlayClipAtPoint(boomGround, Camera.main.transform.position);
                    }
                    soundBoom = true;
                }
                Enemy.damaged = 8;
            }
            if (timer > 0.8f)
            {
                boom.SetActive(false);
                Enemy.damaged = 20;
                soundBoom = false;

                check = true;
                timer = 0;
                ResetBullet();
                bom = false;

            }
        }
    }
    private void FixedUpdate()
    {
        // Clearing check after Launch applies the impulse once, until a hit or ResetBullet sets
        // check true again.
        if (!player_Shoot.checkBullet && check == true)
        {
            Launch();
            check = false;
        }

        // Only non-ground hits time out here; a ground hit finishes through the bom timer in
        // Update.
        if(!bullet_hit_Ground)
        {
            if (timer2 >= 0.8f)
            {
                ResetBullet();
            }
        }
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Platform")
        {
            bullet_hit_Ground= true;
            bodyBullet.enabled = false;
            // A kinematic body with zero velocity freezes the shell where it landed while the
            // blast plays.
            rb.isKinematic = true;
            rb.velocity = Vector2.zero;

            bom = true;
        }

        if (other.gameObject.tag == "Enemy1" || other.gameObject.tag == "Enemy2" || other.gameObject.tag == "Enemy3" || other.gameObject.tag == "Enemy4" || other.gameObject.tag == "Enemy5" || other.gameObject.tag == "Player")
        {
            // Clearing bom keeps the ground-blast timer from running; the timer2 path resets this
            // shell instead.
            bom = false;

            boom.SetActive(true);
            rb.isKinematic = true;
            rb.velocity = Vector2.zero;
            bodyBullet.enabled = false;

            check = true;
            checkTimer = false;

            bullet_hit_Ground = false;

            if (!boomClip.isPlaying)
            {
                if(UI_Home.sound_On == 1)
                {
                    boomClip.Play();
                }
            }
        }
    }
    /// <summary>
    /// Leaving the Limit trigger returns the shell to the pool at once.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.tag == "Limit")
        {
            ResetBullet();
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Petrol")
        {
            if(reductionBullet== true)
            {
                reductionBullet = false;
            }
            bom = false;
            boom.SetActive(true);
            rb.isKinematic = true;
            rb.velocity = Vector2.zero;

            bodyBullet.enabled = false;

            check = true;
            checkTimer = false;

            bullet_hit_Ground = false;

            if (!boomClip.isPlaying)
            {
                if (UI_Home.sound_On == 1)
                {
                    boomClip.Play();
                }
            }
        }
    }
    private void Launch()
    {
        // Impulse is (posShootE_Dir − posShoot) × speedBullet; for example, an offset of (2, 1)
        // with speed 5 gives (10, 5).
        speed = player_Shoot.speedBullet;
        rb.AddForce(new Vector2(-player_Shoot.posShoot.transform.position.x + player_Shoot.posShootE_Dir.transform.position.x, -player_Shoot.posShoot.transform.position.y + player_Shoot.posShootE_Dir.transform.position.y) * speed, ForceMode2D.Impulse);
    }
    private void ResetBullet()
    {
        player_Shoot.out_bullet--;
        player_Shoot.startShoot_Check = true;
        timer = 0;
        boom.SetActive(false);
        checkTimer = true;

        transform.position = player_Shoot.posShoot.transform.position;
        check = true;
        player_Shoot.checkBullet = true;
        timer2 = 0;

        // Clears the leftover flight angle so the shell starts level on its next launch.
        recTranform_Bullet.rotation = Quaternion.Euler(0, 0, 0);
        if(bodyBullet.enabled==false) { 
            bodyBullet.enabled = true;
        }

        if(rb.isKinematic==true)
        {
            rb.isKinematic = false;
        }


        // Deactivating the object stops its Update and FixedUpdate until it is activated again.
        gameObject.SetActive(false);
    }
    float Rotation()
    {
        // A vertical flight returns 90 going up and -90 otherwise. Any other velocity uses atan2
        // in degrees, so (1, 1) gives 45.
        if (rb.velocity.x == 0)
        {
            if (rb.velocity.y > 0)
            {
                return 90;
            }
            else
            {
                return -90;
            }
        }
        return Mathf.Atan2(rb.velocity.y, rb.velocity.x) * 180 / Mathf.PI;
    }
}
