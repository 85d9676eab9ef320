/*
 * Sets the main camera's orthographic size once in Awake: 200/30 ≈ 6.67 for screens at least 1.6
 * wide, multiplied by 1.6 over the screen ratio for narrower ones, so a 4:3 screen gets 1.2 × 6.67
 * = 8.
 */
using UnityEngine;

public class ScaleCamera : MonoBehaviour
{
    void Awake()
    {
        float desiredWidth = 30;
        float screen_ratio = (float)Screen.width / Screen.height;
        float target_ratio = 1280f / 800;

        if (screen_ratio >= target_ratio)
        {
            Camera.main.orthographicSize = 800 / 4 / desiredWidth;

        }
        else
        {
            float differenceInSize = target_ratio / screen_ratio;
            Camera.main.orthographicSize = 800 / 4 / desiredWidth * differenceInSize;
        }
    }
}
