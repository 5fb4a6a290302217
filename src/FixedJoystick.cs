/*
 * A world-space stick that moves a handle child toward the dragged pointer, kept within
 * MoveRadius, and snaps it back when the drag ends. Other code reads the current direction through
 * the static Position, which depends on the instance registered in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FixedJoystick : MonoBehaviour, IDragHandler, IEndDragHandler
{
    public Vector3 inputPosition, offset;

    public float z;

    [SerializeField] GameObject Handle;
    [SerializeField] private float MoveRadius;

    public static Vector2 Position
    {
        // Returns a unit direction from the stick centre to the handle, so distance is dropped. A
        // handle resting at the centre gives a zero vector.
        get { return (instance.Handle.transform.position - instance.gameObject.transform.position).normalized; }
    }

    private static FixedJoystick instance;

    private void Start()
    {
        // Only the last FixedJoystick to run Start is reachable through Position, and Position
        // cannot be read before this assignment.
        instance = this;

    }

    public void OnDrag(PointerEventData eventData)
    {
        this.inputPosition = Camera.main.ScreenToWorldPoint(eventData.position);

        this.offset = new Vector3(inputPosition.x, inputPosition.y, z) - gameObject.transform.position; // получаем vector3 для локального перемещения 

        // Depth is cleared so the clamp below measures only the on-screen x/y distance.
        offset = new Vector3(offset.x, offset.y, 0);

        // ClampMagnitude keeps direction but caps length. An offset of (3,4,0) with MoveRadius 2
        // becomes (1.2,1.6,0).
        this.Handle.gameObject.transform.position = gameObject.transform.position + Vector3.ClampMagnitude(offset, MoveRadius);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Handle.gameObject.transform.localPosition = Vector3.zero;
    }
}
