/*
 * Follows the povodok target in LateUpdate, after other objects have moved this frame. y and z
 * follow the target plus the offsets, while x goes to one of seven fixed column centres chosen
 * from the target's x. Each Lerp covers a fraction Time.deltaTime times skorost of the remaining
 * gap, so the camera eases in; with skorost 2 at 60 fps it closes about 3.3% per frame.
 */
using UnityEngine;

public class kamera : MonoBehaviour
{
    public GameObject povodok;
    public int smechenY;
    public float smechenZ;
    public float skorost;



    void LateUpdate()
    {
        // When povodok is null the camera stays where it is.
        if(povodok != null)
        {
            // pravayaChast
            if (povodok.transform.position.x > 23)
            {
                // Example: target x 25 gives column 31, and target x 10 gives column 14.5.
                transform.position = Vector3.Lerp(transform.position, new Vector3(31, povodok.transform.position.y + smechenY, povodok.transform.position.z + smechenZ), Time.deltaTime * skorost);
            }
            if (povodok.transform.position.x > 14.5f && povodok.transform.position.x <= 23)
            {
                transform.position = Vector3.Lerp(transform.position, new Vector3(22, povodok.transform.position.y + smechenY, povodok.transform.position.z + smechenZ), Time.deltaTime * skorost);
            }
            if (povodok.transform.position.x >= 7.4f && povodok.transform.position.x <= 14.5f)
            {
                transform.position = Vector3.Lerp(transform.position, new Vector3(14.5f, povodok.transform.position.y + smechenY, povodok.transform.position.z + smechenZ), Time.deltaTime * skorost);
            }
            // At exactly x 7.4 both this block and the previous one run, and this later Lerp
            // toward 0 applies last.
            if (povodok.transform.position.x <= 7.4f && povodok.transform.position.x >= -7.4f)
            {
                transform.position = Vector3.Lerp(transform.position, new Vector3(0, povodok.transform.position.y + smechenY, povodok.transform.position.z + smechenZ), Time.deltaTime * skorost);
            }

            if (povodok.transform.position.x < -7.4f && povodok.transform.position.x >= -14.5f)
            {
                transform.position = Vector3.Lerp(transform.position, new Vector3(-14.5f, povodok.transform.position.y + smechenY, povodok.transform.position.z + smechenZ), Time.deltaTime * skorost);
            }
            if (povodok.transform.position.x < -14.5f && povodok.transform.position.x >= -23)
            {
                transform.position = Vector3.Lerp(transform.position, new Vector3(-22, povodok.transform.position.y + smechenY, povodok.transform.position.z + smechenZ), Time.deltaTime * skorost);
            }
            //levayaChast

            if (povodok.transform.position.x < -23)
            {
                transform.position = Vector3.Lerp(transform.position, new Vector3(-31, povodok.transform.position.y + smechenY, povodok.transform.position.z + smechenZ), Time.deltaTime * skorost);
            }
        }
  

        
    }
}
