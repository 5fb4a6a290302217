/*
 * A barrel that reacts when an object named "Igrok" enters its trigger. It optionally plays an
 * explosion at its own spot, and it always destroys the entering object.
 */
using UnityEngine;

public class bochkaScript : MonoBehaviour
{

    public ParticleSystem vzriv;

    public void OnTriggerEnter(Collider kasanie)
    {
         if (kasanie.name == "Igrok")
        {
              if (vzriv != null)
                  {
                     // Zero scale hides the barrel without destroying it, so this component and
                     // the explosion reference stay valid while the effect plays.
                     transform.localScale = new Vector3(0, 0, 0);
                    vzriv.transform.position = transform.position;
                    GetComponent<Rigidbody>().useGravity = false;
                    // Making the body kinematic without gravity stops the hidden barrel from
                    // falling or being pushed.
                    GetComponent<Rigidbody>().isKinematic = true;
                    vzriv.Play();
                }
            // Runs whether or not an explosion is assigned.
            Destroy(kasanie.gameObject);
        }

    }
}
