/*
 * Draws a radar overlay while `activated` is on: an aircraft image at screen centre and, for each
 * object tagged "Airport", an arrow on a ring around the centre that points toward it, with a
 * distance badge and label. `Start` sets `sizeDifference`, the label size and `mapCenter`, and
 * `setAircraft` must supply `centerObject` before the overlay is shown. Distances are shown in
 * nautical miles or kilometres, following `Settings.metricUnits`.
 */
using UnityEngine;
using System;

[Serializable]
[ExecuteInEditMode()]
public class Radar : MonoBehaviour
{
    public Texture blipEn;

    public Texture arrow;

    public Texture aircraftText;

    public Texture distanceTexture;

    public Transform centerObject;

    public float mapScale;

    public Vector2 mapCenter;

    public float tempAngle;

    public GameObject[] gosEn;

    public float dist;

    public int centerDistance;

    public bool activated;

    /// <summary>
    /// Ratio of screen height to 1600 pixels, set in Start and used to scale drawn sizes; for
    /// example it is 0.5 on an 800-pixel-high screen, and 0 until Start runs.
    /// </summary>
    private float sizeDifference;

    public GUIStyle labelStyle;

    public GameObject gameSettings;

    public Settings tempSettings;

    /// <summary>
    /// With these defaults the arrows sit 400 * 0.25 = 100 pixels from mapCenter.
    /// </summary>
    public Radar()
    {
        mapScale = 0.25f;
        centerDistance = 400;
    }

    public virtual void OnDestroy()
    {
        blipEn = null;
        arrow = null;
        aircraftText = null;
        distanceTexture = null;
        centerObject = null;
        gosEn = null;
        labelStyle = null;
        gameSettings = null;
        tempSettings = null;
    }

    public virtual void Start()
    {
        // Dividing by a float literal avoids integer truncation, which would give 0 on screens
        // shorter than 1600 pixels.
        sizeDifference = Screen.height / 1600.0f;
        labelStyle.fontSize = (int)(41 * sizeDifference);
        Vector2 offset = labelStyle.contentOffset;
        offset.x = offset.x * sizeDifference;
        labelStyle.contentOffset = offset;
        offset = labelStyle.contentOffset;
        offset.y = offset.y * sizeDifference;
        labelStyle.contentOffset = offset;
        mapCenter.x = Screen.width / 2;
        mapCenter.y = Screen.height / 2;
        gameSettings = GameObject.Find("GameSettings");
        // If no GameSettings object exists, tempSettings stays null and drawArrow labels distances
        // in kilometres.
        if (gameSettings != null) tempSettings = (Settings)gameSettings.GetComponent("Settings");
    }

    public virtual void toggleRadar()
    {
        if (activated) activated = false; else activated = true;
    }

    public virtual void OnGUI()
    {
        if (activated)
        {
            GUI.DrawTexture(new Rect((Screen.width / 2) - (aircraftText.width * sizeDifference * 0.6f) / 2, Screen.height / 2 - (aircraftText.height * sizeDifference * 0.6f) / 2, aircraftText.width * sizeDifference * 0.6f, aircraftText.height * sizeDifference * 0.6f), aircraftText);
            DrawBlipsForEnemies();
        }
    }

    public virtual void drawArrow(GameObject go, Texture aTexture)
    {
        var centerObjectPos = centerObject.position;
        var goPos = go.transform.position;
        // Distance is measured on the horizontal XZ plane, so height differences are ignored.
        dist = Vector2.Distance(new Vector2(centerObjectPos.x, centerObjectPos.z), new Vector2(goPos.x, goPos.z));
        // Airports within 500 units get no arrow.
        if (dist <= 500) return;
        float a = centerObjectPos.x - goPos.x;
        float b = centerObjectPos.z - goPos.z;
        // Bearing in degrees, shifted by -270 and the aircraft's yaw so that the direction is
        // relative to its heading.
        float angle_a = Mathf.Atan2(a, b) * 180 / Mathf.PI - 270 - centerObject.eulerAngles.y;
        // The arrow is placed at the fixed ring radius, not at the real distance.
        float x = centerDistance * Mathf.Cos(angle_a * Mathf.PI / 180);
        float y = centerDistance * Mathf.Sin(angle_a * Mathf.PI / 180);
        x *= mapScale;
        y *= mapScale;
        var transformMatrix = GUI.matrix;
        // Rotates the GUI matrix so the arrow texture points along the bearing; the matrix saved
        // just above is restored before the badge and label, so those are drawn upright.
        GUIUtility.RotateAroundPivot(angle_a, new Vector2(mapCenter.x + x + 10, mapCenter.y + y + 10));
        tempAngle = Mathf.Atan2(b, a) * 180 / Mathf.PI - centerObject.eulerAngles.y;
        tempAngle = (tempAngle - 180) * Mathf.PI / 180;
        Rect r = new Rect(mapCenter.x + x, mapCenter.y + y, aTexture.width * sizeDifference * 0.7f, aTexture.height * sizeDifference * 0.7f);
        GUIUtility.RotateAroundPivot(0, new Vector2(mapCenter.x, mapCenter.y));
        GUI.DrawTexture(r, aTexture);
        GUI.matrix = transformMatrix;
        // The badge sits 2.3 times farther out than the arrow.
        GUI.DrawTexture(new Rect(mapCenter.x + (x * 2.3f) - (Screen.height * 0.02f), mapCenter.y + (y * 2.3f) - (Screen.height * 0.024f), Screen.height * 0.14f, Screen.height * 0.07f), distanceTexture);
        // 1852 metres per nautical mile; a distance of 3704 shows as "2.00 NMi", or as "3.70 Kms"
        // when metric.
        if (tempSettings != null && !tempSettings.metricUnits) GUI.Label(new Rect(mapCenter.x + (x * 2.3f), mapCenter.y + (y * 2.3f), 40, 20), (dist / 1852).ToString("F2") + " NMi", labelStyle); else GUI.Label(new Rect(mapCenter.x + (x * 2.3f), mapCenter.y + (y * 2.3f), 40, 20), (dist / 1000).ToString("F2") + " Kms", labelStyle);
    }

    public virtual void drawBlip(GameObject go, Texture aTexture)
    {
        // Uses local positions and places the blip at its scaled true distance, up to 2000 units,
        // by subtracting the offset from mapCenter.
        var centerObjectPos = centerObject.localPosition;
        var goPos = go.transform.localPosition;
        dist = Vector2.Distance(new Vector2(centerObjectPos.x, centerObjectPos.z), new Vector2(goPos.x, goPos.z));
        if (dist > 2000) return;
        float a = centerObjectPos.x - goPos.x;
        float b = centerObjectPos.z - goPos.z;
        float angle_a = Mathf.Atan2(a, b) * 180 / Mathf.PI - 270 - centerObject.eulerAngles.y;
        float x = dist * Mathf.Cos(angle_a * Mathf.PI / 180);
        float y = dist * Mathf.Sin(angle_a * Mathf.PI / 180);
        x *= mapScale;
        y *= mapScale;
        GUI.DrawTexture(new Rect(mapCenter.x - (x * sizeDifference), mapCenter.y - (y * sizeDifference), aTexture.width * sizeDifference, aTexture.height * sizeDifference), aTexture);
    }

    public virtual void DrawBlipsForEnemies()
    {
        // The tagged objects are looked up again on every OnGUI call.
        gosEn = GameObject.FindGameObjectsWithTag("Airport");
        foreach (GameObject go in gosEn)
            drawArrow(go, arrow);
    }

    public virtual void setAircraft(GameObject go)
    {
        centerObject = go.transform;
    }

    public virtual void Main()
    {
    }
}
