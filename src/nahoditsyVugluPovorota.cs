/*
 * Makes the UI image blink while the referenced upravlenieIgrokom has a corner object, and keeps
 * it opaque otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class nahoditsyVugluPovorota : MonoBehaviour
{
    public upravlenieIgrokom uprav;
    void Update()
    {
        if(uprav.ugolpovorota != null)
        {
            // Alpha moves between 0.1 and 1.0, with a full rise and fall taking 0.18 s.
            transform.GetComponent<Image>().color = new Color(1, 1, 1, Mathf.PingPong(Time.time * 10, 0.9f) + 0.1f);
        }
        else
        {
            transform.GetComponent<Image>().color = new Color(1,1,1,1);
        }
    }
}
