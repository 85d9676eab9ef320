/*
 * Keeps this object only on the first run. A nonzero refrenceFirst in PlayerPrefs destroys it in
 * Awake. Once Player_Shoot.youHere turns false, the count is raised and saved, and the object is
 * destroyed.
 */
using UnityEngine;

public class ControllerRefrence : MonoBehaviour
{
    Player_Shoot player_Shoot;
    private int refrenceFirst;

    private void Awake()
    {
        refrenceFirst = PlayerPrefs.GetInt("refrenceFirst");

        if(refrenceFirst !=0)
        {
            Destroy(gameObject);
        }

        player_Shoot = FindObjectOfType<Player_Shoot>();
    }
    void Update()
    {
        if(!player_Shoot.youHere)
        {
            refrenceFirst++;
            PlayerPrefs.SetInt("refrenceFirst", refrenceFirst);
            Destroy(gameObject);
        }
    }
}
