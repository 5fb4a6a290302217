/*
 * Every second, spawns bochkaprefab at a random x in [-3, 3], 3 units above this object at z -2,
 * with a random rotation.
 */
using UnityEngine;

public class padaytBochkiScript : MonoBehaviour
{
    public GameObject bochkaprefab;
    float timer;

    void Update()
    {
        timer = timer + 1 * Time.deltaTime;
        if (timer > 1)
        {
            GameObject bochkadrugaya = Instantiate(bochkaprefab);
            bochkadrugaya.transform.position = new Vector3(Random.Range(-3f,3f), transform.position.y + 3, -2);
            // The integer ranges give whole angles from 0 to 359.
            bochkadrugaya.transform.localEulerAngles = new  Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));
            timer = 0;

        }

    }
}
