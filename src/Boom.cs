/*
 * Runs a timed explosion for a destructible prop: a trigger touch from an object tagged Bullet or
 * Petrol fires the "explosive" animation and starts the timer, Update swaps wood for boom at 0.9
 * s, and the object deactivates itself at 1 s; Wood reads check to start its rotation.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boom : MonoBehaviour
{
    public GameObject boom, wood;
    public bool check;
    Animator anim;
    float timer;
    bool start;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        timer = 0;
        start = true;
        check = true;
    }

    // Update is called once per frame
    void Update()
    {
        // start stays true until the first hit, so the timer stays at 0 until then.
        if (!start)
        {
            timer += Time.deltaTime;
        }
        // Between 0.9 s and 1 s these steps repeat every frame; deactivation at 1 s ends Update.
        if (timer >= 0.9f)
        {
            boom.SetActive(true);
            wood.SetActive(false);
            check = false;
        }
        if (timer >= 1)
        {
            print("ok");
            gameObject.SetActive(false);
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Bullet")
        {
            anim.SetTrigger("explosive");
            start = false;
        }
        if (col.gameObject.tag == "Petrol")
        {
            anim.SetTrigger("explosive");
            start = false;
        }

    }
}
