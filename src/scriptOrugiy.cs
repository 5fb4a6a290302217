/*
 * Weapon hit handling: UdarMecha plays the slash particles. On touching lyguh it plays the enemy's
 * damage animation and particles, and starts the break animation on its first remaining heart,
 * while touched koluchki are destroyed.
 */
using UnityEngine;

public class scriptOrugiy : MonoBehaviour
{
    public ParticleSystem mechefect;
    public void UdarMecha()
    {
        mechefect.Play();

    }
    public void OnTriggerEnter(Collider kasanieOrugiy)
    {
        if(kasanieOrugiy.name == "lyguh")
        {
            kasanieOrugiy.gameObject.GetComponent<Animator>().Play("uronLyguh");
            mechefect.Play();
            // Only the first three hearts are checked, and the loop returns at the first non-null
            // one, so each contact breaks at most one heart.
            for(int i = 0; i<3; i++)
            {
                if(kasanieOrugiy.GetComponent<lyguhscript>().gizn[i] != null)
                {
                    kasanieOrugiy.GetComponent<lyguhscript>().gizn[i].GetComponent<Animator>().Play("razrushenieSerdca");
                    return;

                }
            }
        }
        if(kasanieOrugiy.name == "koluchki")
        {
            Destroy(kasanieOrugiy.gameObject);
        }

    }
}
