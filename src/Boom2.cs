using UnityEngine;

public class Boom2 : MonoBehaviour
{
    CircleCollider2D cir;
    float timer;

    // Start is called before the first frame update
    void Start()
    {
        cir = GetComponent<CircleCollider2D>();
        // Starts at 5 so the 0.9–1 s window is already past until petrol resets the timer.
        timer = 5;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // Widens the trigger only during this window, so nearby objects inside radius 5 get hit.
        if (timer <= 1 && timer >= 0.9f)
        {
            cir.radius = 5;
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Petrol")
        {
            timer = 0;
        }
    }
}
