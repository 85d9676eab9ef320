/*
 * Runs a falling crate that freezes its X position once a 0.1-radius probe at checkPlatform
 * touches the whatIsPlatform layers, and destroys itself when a Bullet-tagged object enters its
 * trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class HopMau : MonoBehaviour
{
    bool hittingPlatform;
    public Transform checkPlatform;
    public LayerMask whatIsPlatform;
    public GameObject du;
    Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        hittingPlatform = false;
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        hittingPlatform = Physics2D.OverlapCircle(checkPlatform.position, .1f, whatIsPlatform);
        if (hittingPlatform == true)
        {
            // Nothing here clears this constraint, so X stays frozen after leaving the platform.
            rb.constraints = RigidbodyConstraints2D.FreezePositionX;
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Bullet")
        {
            Destroy(gameObject);
        }
    }
}
