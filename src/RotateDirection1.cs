/*
 * Turns this object to face its direction of motion by comparing its position each FixedUpdate
 * with the previous one stored in currentPos. Awake finds the Player-tagged object and calls
 * CheckDirection. CheckDirection records the start position and sets a z angle of -90 or 90
 * depending on which side of target's x the object lies.
 */
using UnityEngine;

public class RotateDirection1 : MonoBehaviour
{
	private GameObject player;
    private float playerScaleX;

    private enum Direction { Left, Right };
    private Vector3 target;
    private Direction direct;

    private Vector2 currentPos;
	
	void Awake ()
	{
		player = GameObject.FindGameObjectWithTag("Player");
        playerScaleX = player.transform.localScale.x;
        CheckDirection();
    }
	
    void FixedUpdate()
    {
        Vector2 dir = (Vector2)transform.position - currentPos;

        if (direct == Direction.Left)
        {
            Quaternion q = Quaternion.LookRotation(new Vector2(Mathf.Abs(dir.x), dir.y), transform.TransformDirection(Vector3.up));

            // In the Left case, the rotation changes only while the player's x scale is exactly 1.
            if (player.transform.localScale.x == 1)
            {
                transform.eulerAngles = new Vector3(0, 0, q.eulerAngles.x + 180);
            }
            
        }
        else
        {
            // Looking along -dir and keeping only the z and w parts of that rotation leaves a turn
            // about the z axis.
            Quaternion q = Quaternion.LookRotation(-dir, transform.TransformDirection(Vector3.up));
            transform.rotation = new Quaternion(0, 0, q.z, q.w);
        }

        // Saving the position here makes the next step's dir the movement over one physics step.
        currentPos = transform.position;
    }

    public void  CheckDirection()
    {
        currentPos = transform.position;

        if (transform.position.x - target.x < 0)
        {
            direct = Direction.Right;
            transform.eulerAngles = new Vector3(0, 0, -90);
        }
        else
        {
            direct = Direction.Right;
            transform.eulerAngles = new Vector3(0, 0, 90);
        }

    }
}
