using UnityEngine;

/// <summary>
/// Two fingers pinching zoom the main camera in and out: the change in their spacing changes the
/// orbit distance of the MouseOrbit beside it, within minDistance and maxDistance.
/// </summary>
[System.Serializable]
public class PinchAndDrag : MonoBehaviour
{
    public GameObject target;
    public float zoomSpeed = 0.05f;
    public float minDistance = 5f;
    public float maxDistance = 60f;
    public bool initialized = false;
    private MouseOrbit orbit;

    public virtual void setTarget(GameObject obj)
    {
        target = obj;
        orbit = (MouseOrbit)GetComponent("MouseOrbit");
        initialized = true;
    }

    public virtual void Update()
    {
        if (!initialized || Input.touchCount != 2) return;
        Touch a = Input.GetTouch(0);
        Touch b = Input.GetTouch(1);
        float now = Vector2.Distance(a.position, b.position);
        float before = Vector2.Distance(a.position - a.deltaPosition, b.position - b.deltaPosition);
        orbit.distance = Mathf.Clamp(orbit.distance - (now - before) * zoomSpeed, minDistance, maxDistance);
    }
}
