/*
 * Each frame sets local z to -0.13 when the main camera is perspective and to +0.13 when it is
 * orthographic.
 */
using UnityEngine;

public class odinKirpich : MonoBehaviour
{
    void Update()
    {
        if (Camera.main.orthographic == false)
        {
            transform.localPosition = new Vector3(0, 0, -0.13f);
        }
        if (Camera.main.orthographic == true)
        {
            transform.localPosition = new Vector3(0, 0, 0.13f);
        }
    }
}
