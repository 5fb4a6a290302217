/*
 * A joystick whose background appears where the pointer goes down, hides on release, and is
 * dragged along once the pointer pulls past a threshold. Press and release only toggle and place
 * the background before passing the event to the base Joystick, and HandleInput shifts the
 * background before the base class handles the same input.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DynamicJoystick : Joystick
{
    [SerializeField] private float moveThreshold = 1;

    public float MoveThreshold { get { return moveThreshold; } set { moveThreshold = Mathf.Abs(value); } }

    protected override void Start()
    {
        // Runs the stored inspector value through the setter so a negative serialized threshold
        // becomes positive before base.Start runs.
        MoveThreshold = moveThreshold;
        base.Start();
        background.gameObject.SetActive(false);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        background.anchoredPosition = ScreenPointToAnchoredPosition(eventData.position);
        background.gameObject.SetActive(true);
        base.OnPointerDown(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        background.gameObject.SetActive(false);
        base.OnPointerUp(eventData);
    }

    protected override void HandleInput(float magnitude, Vector2 normalised, Vector2 radius, Camera cam)
    {
        if (magnitude > moveThreshold)
        {
            // The background moves by the overshoot only. For example, magnitude 1.5, threshold 1,
            // normalised (1,0) and radius (100,100) give (50,0), so the background travels 50
            // units toward the pointer.
            Vector2 difference = normalised * (magnitude - moveThreshold) * radius;
            background.anchoredPosition += difference;
        }
        base.HandleInput(magnitude, normalised, radius, cam);
    }
}
