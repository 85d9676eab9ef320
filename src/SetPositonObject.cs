/*
 * Moves this object 1.7 units down once, on Awake, keeping x and z.
 */
using UnityEngine;

public class SetPositonObject : MonoBehaviour
{
    void Awake()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y - 1.7f, transform.position.z);
    }
}
