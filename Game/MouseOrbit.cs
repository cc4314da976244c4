using UnityEngine;

/// <summary>
/// The main camera: orbits the aircraft at distance, looking at it, turned by a one-finger swipe
/// or a mouse drag. PinchAndDrag changes the distance.
/// </summary>
[System.Serializable]
public class MouseOrbit : MonoBehaviour
{
    public GameObject target;
    public float distance = 15.0f;
    public float xSpeed = 0.5f;
    public float ySpeed = 0.3f;
    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;
    public float x = 0.0f;
    public float y = 0.0f;
    public bool initialized = false;

    public virtual void initialize(GameObject obj)
    {
        target = obj;
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x > 180 ? angles.x - 360 : angles.x;
        initialized = true;
    }

    public virtual void LateUpdate()
    {
        if (!initialized) return;
        Vector2 delta = CameraDrag.dragDelta();
        x += delta.x * xSpeed;
        y = Mathf.Clamp(y - delta.y * ySpeed, yMinLimit, yMaxLimit);
        Quaternion rotation = Quaternion.Euler(y, x, 0);
        transform.rotation = rotation;
        transform.position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.transform.position;
    }
}
