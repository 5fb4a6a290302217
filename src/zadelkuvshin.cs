/*
 * Swings an object about its y axis when something named "Igrok" enters its trigger. The swing
 * speed drops by 3 per second. Each time it falls below the limit, it resets to the negated limit
 * and the limit rises by 0.1. Past a limit of 1, the swing stops and the start angles are
 * restored. A hit during a dash (brosokvpered) enlarges the collider's y size for 0.3 seconds.
 */
using UnityEngine;

public class zadelkuvshin : MonoBehaviour
{
    bool kachaetsy;

    public float silakachaniy;

    public float otklonenie;

    Vector3 nachalposit;

    bool viros;

    float timer;

    void Start()
    {
        nachalposit = transform.localEulerAngles;
        // About half of the instances delete themselves at startup.
        if (Random.Range(0.1f,0.9f) < 0.5f)
        {
            
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider igrokzadel)
    {
        if(igrokzadel.name == "Igrok")
        {
            if(kachaetsy == false)
            {

                kachaetsy = true;
                silakachaniy = 0.2f;
                otklonenie = -0.4f;
                if (igrokzadel.GetComponent<Animator>().GetBool("brosokvpered"))
                {
                    GetComponent<BoxCollider>().size = new Vector3(0.028f, 0.04f, 0.012f);
                    viros = true;
                }
            }
        }
    }
    private void Update()
    {

        if (viros)
        {

            timer = timer + 1f * Time.deltaTime;
        }
        if (timer > 0.3f)
        {
            viros = false;
            timer = 0f;
            GetComponent<BoxCollider>().size = new Vector3(0.028f, 0.012f, 0.012f);
        }
        if (kachaetsy == true)
        {
           
            transform.Rotate(0, silakachaniy, 0);
            silakachaniy = silakachaniy - 3f * Time.deltaTime;
           

            if (silakachaniy < otklonenie)
            {
                silakachaniy = -otklonenie;
                otklonenie = otklonenie + 0.1f;
            }
            if (otklonenie > 1){

                kachaetsy = false;
                transform.localEulerAngles = nachalposit;
            }
        }
    }
}
