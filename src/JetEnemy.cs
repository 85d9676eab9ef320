using UnityEngine;
using UnityEngine.UI;

public class JetEnemy : MonoBehaviour
{
    public GameObject smoke, boom;
    public Sprite jetEnemyDie, jetEnemyInvisibility, jetEnemyRevival;
    public Transform point1;
    Vector3 offset;
    Rigidbody2D rb;
    float speed, timer, a;
    int directionX = -1, directionY;
    bool check = true;
    CuuTro cuuTro;
    CircleCollider2D circleCol;


    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        circleCol = GetComponent<CircleCollider2D>();
        cuuTro = FindObjectOfType<CuuTro>();
        speed = 5;
    }

    // Update is called once per frame
    void Update()
    {
        // Normalizing keeps speed at 5 even while diving with directionY = -5.
        offset.Set(directionX, directionY, 0);
        offset = offset.normalized * speed * Time.deltaTime;
        rb.MovePosition(transform.position + offset);
        if (!check)
        {
            timer += Time.deltaTime;
        }
        // Reset runs once, 0.2 s after the crash; check stops the timer until the next crash.
        if (!check && timer >= 0.2f)
        {
            check = true;
            // Returns to the spawn point flying left, kinematic again and untouchable until the
            // next crash.
            transform.position = point1.position;
            directionX = -1;
            directionY = 0;
            rb.isKinematic = true;
            boom.SetActive(false);
            cuuTro.timer = 0;
            circleCol.enabled = false;
            smoke.SetActive(false);
            gameObject.GetComponent<SpriteRenderer>().sprite = jetEnemyRevival;
        }
        // Flips the sprite to face the travel direction given by directionX.
        transform.localScale = new Vector2(directionX * -1, 1);
    }
    void OnTriggerStay2D(Collider2D col)
    {
        // Reaching either edge hides the jet, reverses directionX for the next pass and restarts
        // CuuTro's 2 s respawn timer.
        if (col.gameObject.tag == "DestroyPlane")
        {
            gameObject.SetActive(false);
            directionX = 1;
            cuuTro.timer = 0;
        }
        if (col.gameObject.tag == "ZenPlane")
        {
            gameObject.SetActive(false);
            directionX = -1;
            cuuTro.timer = 0;
        }
        // While a bullet overlaps, the jet turns dynamic and dives at directionY = -5 with smoke.
        if (col.gameObject.tag == "Bullet")
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = jetEnemyDie;
            rb.isKinematic = false;
            directionY = -5;
            smoke.SetActive(true);
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Platform")
        {
            // Hitting ground stops the dive, shows the blast with its collider on, and starts the
            // reset timer.
            directionY = 0;
            boom.SetActive(true);
            circleCol.enabled = true;
            check = false;
            gameObject.GetComponent<SpriteRenderer>().sprite = jetEnemyInvisibility;
            timer = 0;
        }

    }
}
