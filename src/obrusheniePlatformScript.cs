/*
 * Collapsing platform: once Igrok enters the trigger, it releases one stone from kamni every 0.3 s
 * as a falling solid body. After 20 stones it destroys itself, about 6 s in.
 */
using UnityEngine;

public class obrusheniePlatformScript : MonoBehaviour
{
    public GameObject[] kamni;
    public bool kamnipadayt;
    public int nomerKamny;
    public float timerPadeniy;
    public void OnTriggerEnter(Collider collision)
    {
        if(collision.gameObject.name == "Igrok")
        {
            kamnipadayt = true;
        }
    }

    void Update()
    {
        // The flag is never cleared, so the collapse runs to the end once started.
        if(kamnipadayt == true)
        {
            timerPadeniy = timerPadeniy + 1 * Time.deltaTime;
            if (timerPadeniy > 0.3f)
            {
                kamni[nomerKamny].GetComponent<Rigidbody>().useGravity = true;
                kamni[nomerKamny].GetComponent<Rigidbody>().isKinematic = false;
                kamni[nomerKamny].GetComponent<BoxCollider>().isTrigger = false;
                nomerKamny = nomerKamny + 1;
                timerPadeniy = 0;
            }
            // The count of 20 is fixed, so kamni must hold at least 20 stones.
            if (nomerKamny >= 20)
            {
                Destroy(gameObject);
            }
        }
    }
}
