using UnityEngine;

/// <summary>
/// Both callbacks are empty, so this component adds no behaviour.
/// </summary>
public class Move : MonoBehaviour
{
    void Start()
    {
    }
    void Update()
    {
    }
}
