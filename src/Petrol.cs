/*
 * Turns a petrol barrel into an explosion when an object tagged Bullet, Petrol or Boom enters its
 * trigger: it enables its circle collider, shows boom, hides its sprite, and WaitTime hides boom
 * and the barrel 0.6 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Petrol : MonoBehaviour
{
    public GameObject boom;
    CircleCollider2D cir;

    void Start()
    {
        cir = GetComponent<CircleCollider2D>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Bullet" || other.gameObject.tag == "Petrol" || other.gameObject.tag == "Boom")
        {
            // The enabled collider lets the blast reach nearby Petrol objects, whose own trigger
            // reacts to the Petrol tag.
            cir.enabled = true;
            boom.SetActive(true);
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
            StartCoroutine(WaitTime());
        }
    }
    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(0.6f);
        boom.SetActive(false);
        gameObject.SetActive(false);
    }
}
