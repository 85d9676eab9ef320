using UnityEngine;

/// <summary>
/// The player's tank. Fire launches the pooled shell (Bullet does the flight and the return) and
/// holds the counts and flags that the other scripts share.
/// </summary>
public class Player_Shoot : MonoBehaviour
{
    public int valueBullet;                     // bullets left
    [HideInInspector]
    public int out_bullet;                      // bullets not yet spent
    public float speedBullet;                   // launch speed
    public Transform posShoot;                  // mouth of the barrel
    public Transform posShootE_Dir;             // a point further along the barrel
    public GameObject bullet;                   // pooled bullet, inactive until fired
    [HideInInspector]
    public bool checkBullet = true;             // false : Bullet launches the shell
    [HideInInspector]
    public bool startShoot_Check = true;        // true : ready to fire
    [HideInInspector]
    public int fistShoot;                       // 1 once the player has fired
    [HideInInspector]
    public bool playerDie;                      // tank destroyed
    [HideInInspector]
    public bool pauGame;                        // game paused
    [HideInInspector]
    public bool youHere = true;                 // first-run hint stays while true
    [HideInInspector]
    public bool roTank;                         // gun reached its rotation limit

    void Start()
    {
        out_bullet = valueBullet;
    }

    // fire button
    public void Shoot()
    {
        if (!startShoot_Check || valueBullet <= 0 || pauGame || playerDie)
            return;
        valueBullet--;
        fistShoot = 1;
        youHere = false;
        startShoot_Check = false;
        bullet.SetActive(true);
        checkBullet = false;
    }

    // hit by an enemy bullet
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.GetComponent<Bullet_Enemy>() != null)
        {
            playerDie = true;
        }
    }
}
