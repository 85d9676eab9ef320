using UnityEngine;

/// <summary>
/// While enabled, moves its object along a parabolic arc from where it is when the move starts:
/// x at a steady speed, y rising to height and back down over distance.
/// </summary>
public class ParabolMove : MonoBehaviour
{
    public float speed = 3;                     // units per second along x (negative : to the left)
    public float distance = 10;                 // x covered by the whole arc, same sign as speed
    public float height = 4;                    // top of the arc above the start
    private Vector3 start;
    private float moved;

    private void OnEnable()
    {
        start = transform.position;
        moved = 0;
    }

    void Update()
    {
        moved += speed * Time.deltaTime;
        float t = moved / distance;
        transform.position = new Vector3(start.x + moved, start.y + 4 * height * t * (1 - t), start.z);
    }
}
