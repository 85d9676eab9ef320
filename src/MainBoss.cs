/*
 * Boss health bar: raises the first Enemy found to 1000 health, then each frame eases holyMon[0]'s
 * width toward health over 1000 and hides holyMon[1] once health reaches 0.
 */
using UnityEngine;


public class MainBoss : MonoBehaviour {
    public GameObject[] holyMon;  // HolyMom
    private Enemy enemy;
    private float healthLost;
    private void Start()
    {
        enemy = FindObjectOfType<Enemy>(); // find enemy
        enemy.currentHealth = 1000;
    }
    private void Update()
    {
        holyMon[1].SetActive(true);
        print(enemy.currentHealth);
        if (enemy.currentHealth <= 0)
            holyMon[1].SetActive(false);
        // fill image Health
        if (enemy.currentHealth / 1000 <= 1 - healthLost)
            healthLost += Time.deltaTime;
        else
            healthLost = 1 - (enemy.currentHealth / 1000);
        // At health 500 the bar settles at half width.
        holyMon[0].transform.localScale = new Vector2(1 - healthLost, 1);
    }
}
