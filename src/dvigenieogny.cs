/*
 * Each frame the object follows the main camera's x and climbs toward the player, rising faster as
 * the gap and the player's height grow.
 */
using UnityEngine;

public class dvigenieogny : MonoBehaviour
{
    public GameObject igrok;
    public float rastoynie;
    public float visotaIgroka;

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(Camera.main.transform.position.x, transform.position.y, transform.position.z);



        // If the player is gone, the last distance and height stay stored, so the object keeps
        // rising at its last rate.
        if (igrok!=null)
        {
            rastoynie = igrok.transform.position.y - transform.position.y;
            visotaIgroka = igrok.transform.position.y;
        }
     
        // Uses the self-space default of Translate. For example, a gap of 30 and a height of 60
        // give 1 + 0.2 = 1.2 units per second.
        transform.Translate(0, (rastoynie / 30) * Time.deltaTime + visotaIgroka / 300 * Time.deltaTime, 0);

    }
}
