/*
 * Defines only an empty Start and adds no behaviour.
 */
using UnityEngine;

public class razbrosPlatform : MonoBehaviour
{
    void Start()
    {
       
    }
}
