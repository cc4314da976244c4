using UnityEngine;

/// <summary>
/// The flight's camera changer, on the object named "CameraChanger". cameras holds the flight
/// cameras in the order nextCam steps through them; only the selected one is enabled. On the
/// virtual-cockpit camera the vc objects show and the cockpit engine sound plays, on every other
/// the exterior objects and the exterior sound. Glow and fog switching come from SwitchCameras.
/// </summary>
[System.Serializable]
public class ChangeCamerasFINAL : SwitchCameras
{
    public int selectedCamera = 0;
    public int vcCamera = 3;
    public int tailCamera = 2;
    public Camera mapCamera;
    public bool mapCameraActive = false;
    public bool camScriptsEnabled = true;
    public GameObject[] exteriorObjects;
    public GameObject[] vcObjects;
    public GameObject aircraft;
    private AircraftAnimations aircraftAnimations;

    public virtual void setAircraft(GameObject obj)
    {
        aircraft = obj;
        aircraftAnimations = (AircraftAnimations)obj.GetComponent("AircraftAnimations");
        selectCamera(selectedCamera);
    }

    public virtual void nextCam()
    {
        selectCamera((selectedCamera + 1) % cameras.Length);
    }

    public virtual void setTailCam()
    {
        selectCamera(tailCamera);
    }

    public virtual void selectCamera(int index)
    {
        selectedCamera = index;
        for (int i = 0; i < cameras.Length; i++)
            cameras[i].enabled = (i == selectedCamera && !mapCameraActive);
        bool inCockpit = selectedCamera == vcCamera;
        setActive(exteriorObjects, !inCockpit);
        setActive(vcObjects, inCockpit);
        if (aircraftAnimations != null)
        {
            if (inCockpit)
                aircraftAnimations.setVCsound();
            else
                aircraftAnimations.setRPMsound();
        }
    }

    private void setActive(GameObject[] objects, bool value)
    {
        if (objects == null) return;
        for (int i = 0; i < objects.Length; i++)
            if (objects[i] != null) objects[i].SetActive(value);
    }

    /// <summary>
    /// The map camera takes the place of the selected camera, and gives it back on the next call.
    /// The radar drawn over the map comes and goes with it.
    /// </summary>
    public virtual void toggleMapCam()
    {
        mapCameraActive = !mapCameraActive;
        mapCamera.enabled = mapCameraActive;
        cameras[selectedCamera].enabled = !mapCameraActive;
        Radar radar = (Radar)mapCamera.GetComponent("Radar");
        if (radar != null)
            radar.toggleRadar();
    }

    /// <summary>
    /// Turns the camera-control scripts off (while paused) and on again.
    /// </summary>
    public virtual void toggleCamScripts()
    {
        camScriptsEnabled = !camScriptsEnabled;
        for (int i = 0; i < cameras.Length; i++)
        {
            foreach (Component c in cameras[i].gameObject.GetComponentsInChildren(typeof(MonoBehaviour), true))
            {
                if (c is CameraDrag || c is MouseOrbit || c is PinchAndDrag || c is MouseCameraDrag || c is CameraFlyBy)
                    ((MonoBehaviour)c).enabled = camScriptsEnabled;
            }
        }
    }

    /// <summary>
    /// The image-effect fog of both cameras takes the fog colour just set for this weather.
    /// </summary>
    public virtual void changeFogColor(int weather)
    {
        GlobalFog fog1 = glowObject1.GetComponent("GlobalFog") as GlobalFog;
        fog1.globalFogColor = RenderSettings.fogColor;
        GlobalFog fog2 = glowObject2.GetComponent("GlobalFog") as GlobalFog;
        fog2.globalFogColor = RenderSettings.fogColor;
    }
}
