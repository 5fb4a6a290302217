/*
 * Destroys its own object when minusGizn is called.
 */
using UnityEngine;

public class minusgiznserdca : MonoBehaviour
{
    public void minusGizn()
    {
        Destroy(gameObject);
    }
}
