/*
 * On enable, turns off emission on this object's particle systems and those in its children. One
 * frame later it turns emission back on and plays each system along with its children.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CFX_ShurikenThreadFix : MonoBehaviour {

    ParticleSystem[] systems;

    void OnEnable()
    {
        systems = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem ps in systems)
        {
            ps.enableEmission = false;
        }
        StartCoroutine("WaitFrame");
    }
    IEnumerator WaitFrame()
    {
        // Yielding null waits exactly one frame before the systems restart.
        yield return null;
        foreach (ParticleSystem ps in systems)
        {
            ps.enableEmission = true;
            ps.Play(true);
        }           
    }
}
