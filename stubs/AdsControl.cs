// Stand-in for the game's ad service: shows no ad; it logs each request and counts them.
using UnityEngine;

public class AdsControl
{
    public static AdsControl Instance = new AdsControl();
    public int asked;   // ads asked for

    public void showAds()
    {
        asked++;
        Debug.Log("AdsControl: ad asked for (" + asked + ")");
    }
}
