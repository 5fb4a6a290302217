/*
 * Gives each object a random near-white tint and nudges it slightly back along local z when it
 * starts.
 */
using UnityEngine;

public class cvetMhaScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Reading .material gives this renderer its own material copy, so the tint does not spread
        // to other objects.
        GetComponent<Renderer>().material.color =  new Color(Random.Range (0.9f, 1.0f),  Random.Range (0.9f, 1.0f),  Random.Range (0.9f, 1.0f));
        // Small random depth offsets keep overlapping copies from sitting at exactly the same
        // depth.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - Random.Range(0.0001f, 0.0014f));
    }



}
