/*
 * Sets roTank on the Player_Shoot found in Start whenever this trigger touches a collider tagged
 * Check_Rotation_Tank.
 */
using UnityEngine;

public class Check_Limit_Rotation_gun : MonoBehaviour
{

    [HideInInspector]
    public bool rotationTank;

    Player_Shoot player_Shoot;

    void Start()
    {
        player_Shoot = FindObjectOfType<Player_Shoot>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Check_Rotation_Tank")
        {
            player_Shoot.roTank = true;
        }
    }
}
