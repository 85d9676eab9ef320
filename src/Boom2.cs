using UnityEngine;

public class Boom2 : MonoBehaviour
{
    CircleCollider2D cir;
    float timer, radius;

    // Start is called before the first frame update
    void Start()
    {
        cir = GetComponent<CircleCollider2D>();
        radius = cir.radius;
        // Starts at 5 so the 0.9–1 s window is already past until petrol resets the timer.
        timer = 5;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // Widens the trigger only during this window, so nearby objects inside radius 5 get hit;
        // outside it the trigger has its own radius.
        if (timer <= 1 && timer >= 0.9f)
        {
            cir.radius = 5;
        }
        else cir.radius = radius;
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Petrol")
        {
            timer = 0;
        }
    }
}
