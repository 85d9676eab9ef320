/*
 * Runs an ammo crate: a rigidbody that falls until a 0.1-radius probe at checkPlatform overlaps
 * the whatIsPlatform layers, then has its X position frozen; a Player touch adds 5 to both
 * valueBullet and out_bullet on Player_Shoot and destroys the crate.
 */
using UnityEngine;
using UnityEngine.UI;

public class HopDan : MonoBehaviour
{
    Player_Shoot player;
    bool hittingPlatform;
    public Transform checkPlatform;
    public LayerMask whatIsPlatform;
    public GameObject du;
    Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<Player_Shoot>();
        hittingPlatform = false;
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        hittingPlatform = Physics2D.OverlapCircle(checkPlatform.position, .1f, whatIsPlatform);
        if (hittingPlatform == true)
        {
            // Assigning replaces every other constraint flag; only X is frozen, so Y and rotation
            // stay free.
            rb.constraints = RigidbodyConstraints2D.FreezePositionX;
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            player.valueBullet += 5;
            player.out_bullet += 5;
            Destroy(gameObject);
        }
    }
}
