/*
 * Jump made by moving the transform: Space starts a rise, then prigoksovershon makes Update sink
 * 0.03 per frame. Any 3D collision, 2D collision or 2D trigger clears the flag and stops the
 * sinking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class prigokScript : MonoBehaviour
{

    public bool prigoksovershon;
    public IEnumerator startprigok()
    {
        for (int i = 0; i < 11; i++) {


            // Steps are 0.3, 0.15, 0.1 and so on over 11 steps 0.05 s apart, about 0.91 units in
            // total.
            transform.Translate(0, 0.3f / (i + 1), 0);
            yield return new WaitForSeconds(0.05f);
        }

        prigoksovershon = true;
        StopCoroutine(startprigok());
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        prigoksovershon = false;
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        prigoksovershon = false;
    }
    public void OnCollisionEnter(Collision collision)
    {
        prigoksovershon = false;
    }
    void Update()
    {
        // A new press starts another coroutine even if one is still rising.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            StartCoroutine(startprigok());
        }
        
        if (prigoksovershon)
        {
            transform.Translate(0, -0.03f, 0);
        }

    }
}
