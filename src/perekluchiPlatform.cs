/*
 * Holds only the public flag comp and adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class perekluchiPlatform : MonoBehaviour
{
    public bool comp;
}
