// Stand-in for SwipeControl, the outside swipe-strip script the picture menus use: a whole value from 0 to
// maxValue that moveLeft/moveRight or a horizontal mouse drag inside mouseRect (given in the space of matrix)
// step, and smoothValue, which eases toward it each frame.
using UnityEngine;

public class SwipeControl : MonoBehaviour
{
    public float partWidth;
    public int maxValue;
    public int currentValue;
    public float smoothValue;
    public float smoothSpeed = 10f;
    public Matrix4x4 matrix = Matrix4x4.identity;
    public Rect mouseRect, leftEdgeRectForClickSwitch, rightEdgeRectForClickSwitch;
    bool dragging;
    float dragStartX;

    public void SetMouseRect(Rect r) { mouseRect = r; }

    /// <summary>The outer quarters of the rect, where a click switches one step.</summary>
    public void CalculateEdgeRectsFromMouseRect(Rect r)
    {
        leftEdgeRectForClickSwitch = new Rect(r.x, r.y, r.width * 0.25f, r.height);
        rightEdgeRectForClickSwitch = new Rect(r.xMax - r.width * 0.25f, r.y, r.width * 0.25f, r.height);
    }

    public void Setup()
    {
        currentValue = Mathf.Clamp(currentValue, 0, maxValue);
        smoothValue = currentValue;
    }

    public void moveLeft() { if (currentValue > 0) currentValue--; }
    public void moveRight() { if (currentValue < maxValue) currentValue++; }

    void Update()
    {
        Vector2 gui = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        Vector2 local = new Vector2(gui.x - matrix.m03, gui.y - matrix.m13);
        if (Input.GetMouseButtonDown(0) && mouseRect.Contains(local)) { dragging = true; dragStartX = gui.x; }
        if (dragging && !Input.GetMouseButton(0))
        {
            dragging = false;
            float dx = gui.x - dragStartX;
            if (dx <= -partWidth * 0.2f) moveRight();
            else if (dx >= partWidth * 0.2f) moveLeft();
        }
        smoothValue = Mathf.Lerp(smoothValue, currentValue, Time.deltaTime * smoothSpeed);
        if (Mathf.Abs(smoothValue - currentValue) < 0.01f) smoothValue = currentValue;
    }
}
