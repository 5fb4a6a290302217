/*
 * Pointer handler whose isDown is true between a press and its release on this UI element; it logs
 * each change.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class proverkaNagatiy : MonoBehaviour, IPointerDownHandler,IPointerUpHandler
{
    public bool isDown { get;  private set; }
    
    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.Log("nagata");
        isDown = true;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        Debug.Log("nenagata");
        isDown = false;
    }
}
