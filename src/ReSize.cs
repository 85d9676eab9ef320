/*
 * Scales this object to the main camera. The listed levels get a 0.19 height factor and 0.55 of
 * the width; all others get 0.13 and 0.75.
 */
using UnityEngine;


public class ReSize : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Checks both the basic and the jet level numbers, whichever mode is open.
        if(UI_Home.currentLever_Basic == 4 || UI_Home.currentLever_Basic == 6 || UI_Home.currentLever_Basic == 8 ||
            UI_Home.currentLever_Jet == 1 || UI_Home.currentLever_Jet == 3 || UI_Home.currentLever_Jet == 4 ||
            UI_Home.currentLever_Jet == 7 || UI_Home.currentLever_Jet == 8 || UI_Home.currentLever_Jet == 9 ||
            UI_Home.currentLever_Jet == 10)
        {
            // With orthographicSize 5 on a 1920×1080 screen: height 0.95, width 0.95 × 1.78 × 0.55
            // ≈ 0.93.
            float cameraHeight = Camera.main.orthographicSize * 0.19f;
            float cameraWidth = cameraHeight * Screen.width / Screen.height;
            transform.localScale = new Vector3(cameraWidth * 0.55f, cameraHeight, transform.localScale.z);
        } else
        {
            float cameraHeight = Camera.main.orthographicSize * 0.13f;
            float cameraWidth = cameraHeight * Screen.width / Screen.height;
            transform.localScale = new Vector3(cameraWidth * 0.75f, cameraHeight, transform.localScale.z); 
        }
	}
}
