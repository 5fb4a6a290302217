/*
 * Once at start, sizes the UI rect to half the screen width and full height, and shifts it a
 * quarter width right.
 */
using UnityEngine;

public class imageScript : MonoBehaviour
{
    void Start()
    {
        GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width/2,Screen.height);
        GetComponent<RectTransform>().localPosition = new Vector3(Screen.width / 4, 0, 0);
    }
    

    
}
