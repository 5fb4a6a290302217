/*
 * Destroys whatever enters the trigger, except objects named bashnyKub or ogon or tagged ugol.
 */
using UnityEngine;

public class unichtogenieVLave : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        if(other.name != "bashnyKub" && other.tag != "ugol" && other.name != "ogon")
        {
            Destroy(other.gameObject);
        }
    }
}
