// Test helper: a flight started from the menus' Settings, as Fly Now would.
using UnityEngine;

public static class Flight
{
    public static World Start(int aircraft = 0, int livery = 0, int scenery = 0, int weather = 1, int clouds = 0,
        int startingPoint = 0, int quality = 2, bool firstRun = false, bool accelerometer = false, string prefsFile = null)
    {
        var w = new World(prefsFile: prefsFile);
        w.Frames(1);
        var s = World.Get<Settings>("GameSettings");
        s.selectedAircraft = aircraft; s.selectedLivery = livery; s.selectedScenery = scenery;
        s.selectedWeather = weather; s.selectedClouds = clouds; s.startingPoint = startingPoint; s.quality = quality;
        s.acceleratorEnabled = accelerometer;
        if (!firstRun) s.initialControler = 1;
        Application.LoadLevel(2);
        w.Frames(2);
        return w;
    }

    public static GameObject Aircraft() { return GameObject.FindGameObjectsWithTag("Aircraft")[0]; }
    public static GameManager Manager() { return World.Get<GameManager>("GameManager"); }
}
