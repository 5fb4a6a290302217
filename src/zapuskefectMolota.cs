using UnityEngine;

public class zapuskefectMolota : MonoBehaviour
{
    public ParticleSystem molotefect; // ссылка на систему частиц

    public void UdarMolota()
    {
        // Plays the hammer effect only while grounded, read from upravlenieIgrokom on the same
        // object.
        if (GetComponent<upravlenieIgrokom>().groundedPlayer == true)
        {
                molotefect.Play(); // воспроизводим систему частиц
               
        }
    }
}
