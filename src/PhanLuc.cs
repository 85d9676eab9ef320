/*
 * Flies a jet left at 18 units per second and drops one bom at zenBom as it passes over the
 * player. Its sound plays once per play_Sound_Jet request from UI_Manager and follows the pause
 * and sound flags. The jet deactivates at a DestroyPlane trigger.
 */
using UnityEngine;

public class PhanLuc : MonoBehaviour
{
    public Transform zenBom;
    public GameObject bom;
    GameObject player;
    Player_Shoot player1;
    Rigidbody2D rb;
    Vector3 offset;
    float speed = 18;
    int dem;
    UI_Manager uI_manager;
    AudioSource audi;


    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player");
        audi = GetComponent<AudioSource>();
        player1 = FindObjectOfType<Player_Shoot>();
        uI_manager = FindObjectOfType<UI_Manager>();

    }

    // Update is called once per frame
    void Update()
    {


        // Clearing play_Sound_Jet makes Play run once per request rather than every frame.
        if (UI_Home.sound_On == 1 && uI_manager.play_Sound_Jet == true && player1.pauGame == false)
        {
            if (!audi.enabled)
            {
                audi.enabled = true;
            }
            audi.Play();
            uI_manager.play_Sound_Jet = false;
        }
        if (player1.pauGame)
        {
            audi.Pause();
        }
        // Pausing or turning the sound off disables the source; the branch above re-enables it
        // before playing.
        if (UI_Home.sound_On == -1 || player1.pauGame)
        {
            audi.enabled = false;
        }
        offset.Set(-1, 0, 0);
        offset = offset.normalized * speed * Time.deltaTime;
        rb.MovePosition(transform.position + offset);
        // At 18 units per second and 60 frames per second the jet moves 0.3 per frame, so the
        // 0.8-wide window spans about three frames; dem keeps it to one bomb.
        if (transform.position.x > player.transform.position.x - 0.4f)
        {
            if (transform.position.x < player.transform.position.x + 0.4f && dem == 0)
            {
                // dem is never reset here, so this object drops at most one bomb, even if it is
                // reactivated.
                dem = 1;
                Instantiate(bom, zenBom.position, zenBom.rotation);
            }
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "DestroyPlane")
        {
            gameObject.SetActive(false);
        }
    }

}
