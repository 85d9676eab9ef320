/*
 * Empty component that only declares a private Enemy field and has no methods.
 */
using UnityEngine;

public class Check_Giat_Enemy : MonoBehaviour {
    private Enemy enemy; 

}
