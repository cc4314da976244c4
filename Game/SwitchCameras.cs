/*
 * Enables cameras in pairs and switches scene objects and image effects on and off. switchCamera
 * steps IdCamera by two, enables only cameras IdCamera and IdCamera+1, and shows the pilot objects
 * and fastened belt only for the first pair. Glow and fog methods set components on the glow
 * objects, and glowToggle and fogToggle record the last state so the toggles can invert it.
 */
using UnityEngine;

[System.Serializable]
public class SwitchCameras : MonoBehaviour
{
    public Camera[] cameras;
    public int IdCamera = 0;
    public GameObject pilotHead;
    public GameObject pilotBody;
    public GameObject seatBeltFastened;
    public GameObject seatBelt;
    public GameObject glowObject1;
    public GameObject glowObject2;
    public GameObject glowObject3;
    public GameObject glowObject4;
    public bool glowToggle = true;
    public bool glowToggleVC = true;
    public bool fogToggle = true;
    public bool fogToggleVC = true;


    void Start()
    {

    }

    public virtual void reenableCamera()
    {
        // Only the camera at IdCamera changes; its partner at IdCamera+1 keeps the state
        // switchCamera gave it.
        cameras[IdCamera].enabled = true;
    }

    public virtual void disableCamera()
    {
        cameras[IdCamera].enabled = false;
    }

    public virtual void switchCamera()
    {
        // With four cameras, 0 becomes 2 (cameras 2 and 3 on), then 4 exceeds 3 and wraps to 0;
        // with five, index 4 is reached and only camera 4 is on, since the loop stops before 5.
        IdCamera += 2;
        if (IdCamera > (cameras.Length - 1))
            IdCamera = 0;
        for (int i = 0; i < cameras.Length; i++)
        {
            if (i == IdCamera || i == (IdCamera + 1))
            {
                cameras[i].enabled = true;
            }
            else
            {
                cameras[i].enabled = false;
            }
        }
        if (IdCamera == 0)
        {
            pilotHead.SetActive(true);
            pilotBody.SetActive(true);
            seatBeltFastened.SetActive(true);
            seatBelt.SetActive(false);
        }
        else
        {
            pilotHead.SetActive(false);
            pilotBody.SetActive(false);
            seatBeltFastened.SetActive(false);
            seatBelt.SetActive(true);
        }

    }


    //glow plane

    public virtual void toggleGlow()
    {
        // GetComponent by string gives null when no GlowEffect is attached, so the enabled
        // assignments below would then throw a NullReferenceException.
        GlowEffect glow1 = glowObject1.GetComponent("GlowEffect") as GlowEffect;
        GlowEffect glow2 = glowObject2.GetComponent("GlowEffect") as GlowEffect;
        if (glowToggle)
        {
            glow1.enabled = false;
            glow2.enabled = false;
            glowToggle = false;
        }
        else
        {
            glow1.enabled = true;
            glow2.enabled = true;
            glowToggle = true;
        }

    }

    public virtual void glowOn()
    {
        GlowEffect glow1 = glowObject1.GetComponent("GlowEffect") as GlowEffect;
        GlowEffect glow2 = glowObject2.GetComponent("GlowEffect") as GlowEffect;

        glow1.enabled = true;
        glow2.enabled = true;
        glowToggle = true;

    }

    public virtual void glowOff()
    {
        GlowEffect glow1 = glowObject1.GetComponent("GlowEffect") as GlowEffect;
        GlowEffect glow2 = glowObject2.GetComponent("GlowEffect") as GlowEffect;

        glow1.enabled = false;
        glow2.enabled = false;
        glowToggle = false;
    }
    //Glow plane


    //fog cockpit

    public virtual void toggleFog()
    {
        // Fog is looked up on glowObject1, the same object toggleGlow reads a GlowEffect from.
        GlobalFog fog1 = glowObject1.GetComponent("GlobalFog") as GlobalFog;
        if (fogToggle)
        {
            fog1.enabled = false;
            fogToggle = false;
        }
        else
        {
            fog1.enabled = true;
            fogToggle = true;
        }

    }
    public virtual void fogOff()
    {
        GlobalFog fog1 = glowObject1.GetComponent("GlobalFog") as GlobalFog;

        fog1.enabled = false;
        fogToggle = false;
    }
    public virtual void fogOn()
    {
        GlobalFog fog1 = glowObject1.GetComponent("GlobalFog") as GlobalFog;

        fog1.enabled = true;
        fogToggle = true;
    }
    // Fog Cockpit

    void OnGUI()
    {
    }

    void Main()
    {
    }
}
