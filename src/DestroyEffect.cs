/*
 * Removes its own GameObject on the first frame that Z, X or C is pressed.
 */
using UnityEngine;

public class DestroyEffect : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.X) || Input.GetKeyDown(KeyCode.C))
        {
            Destroy(transform.gameObject);

        }
    }
}
