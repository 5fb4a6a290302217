/*
 * Barrel trap: when Igrok enters the trigger, the linked barrel starts falling under physics.
 */
using UnityEngine;

public class lovushkaBochkaScript : MonoBehaviour
{
    public GameObject bochka;
    public void Start()
    {
        // The integer range gives 1 to 9, so values 1 to 4 remove the trap: a 4 in 9 chance.
        if (Random.Range(1,10) < 5)
        {
        Destroy(gameObject);
        }
    }
    public void OnTriggerEnter(Collider kasanietrigera)
    {
        if (kasanietrigera.name == "Igrok"  && bochka != null)
        { 
            bochka.GetComponent<Rigidbody>().useGravity = true;
            bochka.GetComponent<Rigidbody>().isKinematic = false;
        }
    
    }

}
