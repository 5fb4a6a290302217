using UnityEngine;

public class strelaScript : MonoBehaviour
{
    public float napravleniePoletastreli;
    public float vremyGizni;
    public void OnTriggerEnter(Collider kasanieVraga)
    {
        if (kasanieVraga.name == "lyguh")
        {
            kasanieVraga.gameObject.GetComponent<Animator>().Play("uronLyguh");
           
            // Each hit plays the break animation on the first remaining heart; the arrow is
            // destroyed on every hit.
            for (int i=0; i<3;i++)
            {
                if(kasanieVraga.GetComponent<lyguhscript>().gizn[i])
                {
                    kasanieVraga.GetComponent<lyguhscript>().gizn[i].GetComponent<Animator>().Play("razrushenieSerdca");
                    break;
                }
            }
            Destroy(gameObject);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Direction is forced to plus or minus one so speed is always 10; zero leaves the arrow
        // still until its 5 s life ends.
        if (napravleniePoletastreli > 0)
        {
            napravleniePoletastreli = 1;
        }
        if (napravleniePoletastreli < 0)
        {
            napravleniePoletastreli = -1;
        }

        transform.Translate(0, 0, napravleniePoletastreli * 10 * Time.deltaTime);
        vremyGizni += 1 * Time.deltaTime;
        if(vremyGizni>5)
        {
            Destroy(gameObject);
        }
    }
}
