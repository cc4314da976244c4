using UnityEngine;

/// <summary>
/// A camera that rides with the aircraft. While it is the active camera, a one-finger swipe or a
/// mouse drag turns it around the aircraft.
/// </summary>
[System.Serializable]
public class CameraDrag : MonoBehaviour
{
    public GameObject target;
    public float xSpeed = 0.3f;
    public float ySpeed = 0.3f;
    public bool initialized = false;
    private static Vector3 lastMouse;
    private static float lastMouseTime = -1;
    private static Vector2 mouseDelta;

    public virtual void setTarget(GameObject obj)
    {
        target = obj;
        initialized = true;
    }

    /// <summary>
    /// How far one finger that no joystick holds, or the held mouse, moved this frame in screen pixels.
    /// </summary>
    public static Vector2 dragDelta()
    {
        if (lastMouseTime != Time.time)
        {
            mouseDelta = Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0) ? (Vector2)(Input.mousePosition - lastMouse) : Vector2.zero;
            lastMouse = Input.mousePosition;
            lastMouseTime = Time.time;
        }
        if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
            return latched(Input.GetTouch(0).fingerId) ? Vector2.zero : Input.GetTouch(0).deltaPosition;
        return mouseDelta;
    }

    /// <summary>
    /// Whether a joystick holds this finger; such a finger turns no camera.
    /// </summary>
    private static bool latched(int fingerId)
    {
        if (ModifiedJoystick.joysticks != null)
            foreach (ModifiedJoystick joystick in ModifiedJoystick.joysticks)
                if (joystick != null && joystick.lastFingerId == fingerId) return true;
        return false;
    }

    public virtual void LateUpdate()
    {
        Vector2 delta = dragDelta();
        // In the cockpit MouseCameraDrag turns the view instead.
        if (!initialized || !camera.enabled || delta == Vector2.zero || GetComponent("MouseCameraDrag")) return;
        transform.RotateAround(target.transform.position, target.transform.up, delta.x * xSpeed);
        transform.RotateAround(target.transform.position, transform.right, -delta.y * ySpeed);
    }
}
