using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen stick: a drag gives Horizontal and Vertical, the pointer's offset from the base over
/// the base's radius, cut to length 1; releasing gives 0.
/// </summary>
public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public RectTransform background;
    private Vector2 input = Vector2.zero;

    public float Horizontal { get { return input.x; } }
    public float Vertical { get { return input.y; } }

    protected virtual void Start()
    {
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 radius = background.sizeDelta / 2;
        input = (eventData.position - (Vector2)background.position) / radius;
        HandleInput(input.magnitude, input.normalized, radius, null);
    }

    protected virtual void HandleInput(float magnitude, Vector2 normalised, Vector2 radius, Camera cam)
    {
        if (magnitude > 1)
        {
            input = normalised;
        }
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        input = Vector2.zero;
    }

    /// <summary>
    /// A screen point in this joystick's own coordinates, so a base placed there sits under it.
    /// </summary>
    protected Vector2 ScreenPointToAnchoredPosition(Vector2 screenPosition)
    {
        Vector2 offset = screenPosition - (Vector2)transform.position;
        return new Vector2(offset.x / transform.lossyScale.x, offset.y / transform.lossyScale.y);
    }
}
