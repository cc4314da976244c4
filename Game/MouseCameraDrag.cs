using UnityEngine;

/// <summary>
/// The virtual-cockpit view: a one-finger swipe or a mouse drag turns the head inside the cockpit,
/// from the pose the camera was given, within the yaw and pitch limits.
/// </summary>
[System.Serializable]
public class MouseCameraDrag : MonoBehaviour
{
    public GameObject target;
    public float xSpeed = 0.3f;
    public float ySpeed = 0.3f;
    public float yawLimit = 120f;
    public float pitchLimit = 60f;
    public float yaw = 0f;
    public float pitch = 0f;
    public bool initialized = false;
    private Quaternion baseRotation;
    private bool baseTaken = false;

    public virtual void initialize(GameObject obj)
    {
        target = obj;
        initialized = true;
    }

    public virtual void LateUpdate()
    {
        Vector2 delta = CameraDrag.dragDelta();
        if (!initialized || !camera.enabled || delta == Vector2.zero) return;
        if (!baseTaken) { baseRotation = transform.localRotation; baseTaken = true; }
        yaw = Mathf.Clamp(yaw + delta.x * xSpeed, -yawLimit, yawLimit);
        pitch = Mathf.Clamp(pitch - delta.y * ySpeed, -pitchLimit, pitchLimit);
        transform.localRotation = baseRotation * Quaternion.Euler(pitch, yaw, 0);
    }
}
