/*
 * Plays the assigned particle system when goriOgon is called.
 */
using UnityEngine;

public class zapuskOgny : MonoBehaviour
{

    public ParticleSystem ogon;
   
    public void goriOgon()
    {
        ogon.Play();
    }
}
