/*
 * Destroys this object as soon as a collider tagged prostayPlatform enters its trigger.
 */
using UnityEngine;

public class kasaniePlatformTochkaPosicionirovanie : MonoBehaviour
{
    private void OnTriggerEnter(Collider kasanieplatformi)
    {
        if(kasanieplatformi.tag == "prostayPlatform")
        {
            Destroy(gameObject);
        }
    }
}
