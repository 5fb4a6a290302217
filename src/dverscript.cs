/*
 * Coroutine that turns the door handle object once. Later starts are ignored because of the
 * otcrita flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class dverscript : MonoBehaviour
{

    public string komnata1;
    public GameObject dversruchkoi;
    bool otcrita;

    public IEnumerator otcritieDveri()
    {
        // 15 steps of −0.4° every 0.02 s turn the door 6° over about 0.3 s, once.
        if (otcrita) yield break;
        // The flag is set before the first yield, so a second start during the turn exits at once.
        otcrita = true;
        for (int x = 0; x < 15; x++)
            {
                dversruchkoi.transform.Rotate(0, -0.4f, 0);
            yield return new WaitForSeconds(0.02f);
            }
          StopCoroutine(otcritieDveri());
        }

}
