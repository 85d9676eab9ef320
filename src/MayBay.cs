/*
 * Flies a supply plane across the screen at speed 3, dropping list[1] at thaHang while it passes
 * over the player. Its engine sound plays once per play_Sound_MayBay request from UI_Manager and
 * follows the pause, death and global sound flags. Touching either edge trigger deactivates it,
 * reverses its direction for the next pass, zeroes the drop timer and requests the sound again.
 */
using UnityEngine;
using UnityEngine.UI;

public class MayBay : MonoBehaviour
{
    public Transform thaHang;
    public GameObject[] list;
    public int dem;
    Vector3 offset;
    float speed = 3, timer;
    Rigidbody2D rb;
    float dropTime;
    int direction;
    GameObject player;
    Player_Shoot player1;
    public AudioSource audi;
    UI_Manager uI_manager;


    // Start is called before the first frame update
    void Start()
    {
        audi = GetComponent<AudioSource>();
        rb = GetComponent<Rigidbody2D>();
        timer = 0;
        dem = 0;
        direction = -1;
        player = GameObject.FindGameObjectWithTag("Player");
        player1 = FindObjectOfType<Player_Shoot>();
        uI_manager = FindObjectOfType<UI_Manager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Clearing the flag after Play makes each request start the clip once instead of
        // restarting it every frame.
        if (UI_Home.sound_On == 1 && uI_manager.play_Sound_MayBay == true && player1.pauGame == false && player1.playerDie == false)
        {
            if (!audi.enabled)
            {
                audi.enabled = true;
            }
            audi.Play();
            uI_manager.play_Sound_MayBay = false;
        }
        if (player1.pauGame || player1.playerDie)
        {
            audi.Pause();
        }
        // A disabled source is re-enabled by the branch above before the next Play.
        if (UI_Home.sound_On == -1 || player1.pauGame)
        {
            audi.enabled = false;
        }

        offset.Set(direction, 0, 0);
        offset = offset.normalized * speed * Time.deltaTime;
        rb.MovePosition(transform.position + offset);
        timer += Time.deltaTime;
        // Gives x = direction × -0.25 and y = 0.25, so direction -1 gives +0.25 and direction 1
        // mirrors the sprite.
        transform.localScale = Vector2.Scale(new Vector2((direction * -1) * 0.5f, 0.5f), new Vector2(0.5f, 0.5f));
        timer += Time.deltaTime;
        // A fresh random dropTime each frame, so a drop happens when the timer falls within 0.1 of it
        // while above the player.
        dropTime = Random.Range(0f, 1f);
        // The plane must be within 0.4 of the player's x and the timer within 0.1 of dropTime;
        // with dropTime 0.5 that is 0.4 to 0.6, and past 1.1 nothing can match.
        if (transform.position.x > player.transform.position.x - 0.4f)
        {
            if (transform.position.x < player.transform.position.x + 0.4f && timer >= dropTime - 0.1f && timer <= dropTime + 0.1f)
            {
                // Every matching frame spawns one, so one pass can drop several.
                Instantiate(list[1], thaHang.position, thaHang.rotation);
            }
        }
        // Holding the timer at 0 while ammo is low keeps it below 1.1, so the drop check can still
        // pass.
        if (player1.valueBullet <= 15)
        {
            timer = 0;
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "DestroyPlane")
        {
            gameObject.SetActive(false);
            direction = 1;
            timer = 0;
            uI_manager.play_Sound_MayBay = true;
        }
        if (col.gameObject.tag == "ZenPlane")
        {
            gameObject.SetActive(false);
            direction = -1;
            timer = 0;
            uI_manager.play_Sound_MayBay = true;
        }
    }
}
