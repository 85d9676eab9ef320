using UnityEngine;

public class Wood : MonoBehaviour
{
    Animator anim;
    Boom boom;

    // Start is called before the first frame update
    void Start()
    {
        // Takes the first Boom found, so only that crate's blast rotates this wood.
        boom = FindObjectOfType<Boom>();
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Once check is false it stays false, so the trigger is set again every frame.
        if (boom.check == false)
        {
            anim.SetTrigger("Rotate");
        }
    }
}
