/*
 * When the object named "Igrok" enters a trigger named "koluchki", the heart-loss animation plays
 * on the first remaining heart.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class giznscript : MonoBehaviour
{
    public GameObject[] gizn;


    public void OnTriggerEnter(Collider kasanielovushki)
    {
     
            if (kasanielovushki.name == "koluchki" && name == "Igrok")
            {
                // Checks the first three hearts in order and animates only the first non-null one.
                // An entry is skipped only once it becomes null, and the array needs three slots
                // if earlier entries are null.
                for (int x = 0; x < 3; x++)
                {
                    if (gizn[x] != null)
                    {
                        gizn[x].GetComponent<Animator>().Play("razrushenieSerdca");
                        break;
                    }
                }
            }
        }
    
}
