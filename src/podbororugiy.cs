/*
 * Pickup: when Igrok enters, an object named mech or molot sets the matching flag on the player's
 * mobilUpravlenie and removes itself. Any other name does nothing.
 */
using UnityEngine;

public class podbororugiy : MonoBehaviour
{
    public void OnTriggerEnter(Collider kasanie)
    {
        if(kasanie.name == "Igrok")
        {
            if(name == "mech")
            {
            kasanie.GetComponent<mobilUpravlenie>().imeetsyMech = true;
                Destroy(gameObject);
            }
            if(name == "molot")
            {
                kasanie.GetComponent<mobilUpravlenie>().imeetsyMolot = true;
                Destroy(gameObject);
            }
        }
    }
}
