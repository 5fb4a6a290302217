/*
 * At start, keeps the object with a random stretched scale and yaw, or destroys it.
 */
using UnityEngine;

public class scriptkoluchka : MonoBehaviour
{
    void Start()
    {
       // Values above 0.6 out of 0.1 to 0.9 occur 0.3/0.8 of the time, so about 37.5% of these
       // objects are kept.
       if(Random.Range(0.1f,0.9f) > 0.6f)
        {
            transform.localScale = new Vector3 (Random.Range(0.5f,1.5f), Random.Range(1.5f,2.5f), Random.Range(0.5f, 1.5f));
            transform.localEulerAngles = new Vector3(0, Random.Range(0, 360), 0);
        }
        else
        {
            Destroy(gameObject);
        }
    }
   
}
