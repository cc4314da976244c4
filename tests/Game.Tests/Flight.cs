// Test helper: a flight started from the menus' Settings, as Fly Now would, and the HUD's controls.
using System.Linq;
using UnityEngine;

public static class Flight
{
    public static World Start(int aircraft = 0, int livery = 0, int scenery = 0, int weather = 1, int clouds = 0,
        int startingPoint = 0, int quality = 2, bool firstRun = false, bool accelerometer = false, string prefsFile = null,
        bool invertedPitch = false, int sensitivity = 2)
    {
        var w = new World(prefsFile: prefsFile);
        w.Frames(1);
        var s = World.Get<Settings>("GameSettings");
        s.selectedAircraft = aircraft; s.selectedLivery = livery; s.selectedScenery = scenery;
        s.selectedWeather = weather; s.selectedClouds = clouds; s.startingPoint = startingPoint; s.quality = quality;
        s.acceleratorEnabled = accelerometer; s.invertedPitch = invertedPitch; s.controlerSensitivity = sensitivity;
        if (!firstRun) s.initialControler = 1;
        Application.LoadLevel(2);
        w.Frames(2);
        return w;
    }

    /// <summary>Starts a flight and closes the welcome dialog with Free Flight (or Mission).</summary>
    public static World Fly(int aircraft = 0, bool mission = false, int startingPoint = 0, bool accelerometer = false,
        bool invertedPitch = false, int sensitivity = 2, int scenery = 0)
    {
        World w = Start(aircraft: aircraft, startingPoint: startingPoint, accelerometer: accelerometer,
            invertedPitch: invertedPitch, sensitivity: sensitivity, scenery: scenery);
        w.Frames(3);
        w.ClickRecord(w.ButtonsOf<GameManager>()[mission ? 0 : 1]);
        w.Frames(3);
        if (mission) { w.Click("OK"); w.Frames(2); }
        return w;
    }

    public static GameObject Aircraft() { return GameObject.FindGameObjectsWithTag("Aircraft")[0]; }
    public static Avion Model() { return Aircraft().GetComponent<Avion>(); }
    public static GameManager Manager() { return World.Get<GameManager>("GameManager"); }
    public static ModifiedJoystick Joystick(bool right) { return World.Get<ModifiedJoystick>(right ? "ModifiedJoystickRIGHT" : "ModifiedJoystickLEFT"); }

    /// <summary>Puts finger id on the middle of a joystick area and pushes it by (dx, dy) screen pixels.</summary>
    public static void Push<T>(World w, int id, float dx, float dy)
    {
        GuiRecord area = Host.LastGui.Last(g => g.Owner is T && g.Text == "[areaJoyTexture]");
        float x = area.Rect.x + area.Rect.width / 2, y = Screen.height - (area.Rect.y + area.Rect.height / 2);
        Input.HostTouch(id, x, y, TouchPhase.Began);
        w.Frames(1);
        Input.HostTouch(id, x + dx, y + dy, TouchPhase.Moved);
        w.Frames(1);
    }

    /// <summary>Leaves the left menu this much fuel and lets the next 12-second burn happen.</summary>
    public static void Burn(World w, float fuelLeft)
    {
        var menu = World.Get<GameMenuLeft>("GameMenuLeft");
        var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
        typeof(GameMenuLeft).GetField("fuelQuantity", flags).SetValue(menu, fuelLeft);
        menu.markTimerPrevious = Time.time - 12.5f;
        w.Frames(1);
    }

    public static void Release(World w, int id)
    {
        Input.HostTouch(id, 0, 0, TouchPhase.Ended);
        w.Frames(1);
    }
}
