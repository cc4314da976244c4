/*
 * Holds one aircraft's flight data and per-aircraft assets. FLIGHTSPECSCONFIG is a plain
 * serializable bundle of aerodynamic coefficients, limits and ground-handling values.
 * AircraftConfig keeps one instance in PtrAirData, which initializeVel fills with fixed values
 * when Start runs. initializeCameraPosRot writes five fixed camera placements for two aircraft
 * names. Sound clip arrays, repaint textures, the gear, flap and smoke flags and the exterior and
 * cockpit object lists are Inspector data held alongside.
 */
using System;
using UnityEngine;

[Serializable]
public class FLIGHTSPECSCONFIG
{
    public int type;
    public string sName;
    public int iclass;
    public double b;
    public double S;
    public double c;
    public double mass;
    public double Ix;
    public double Iy;
    public double Iz;
    public double Ixz;
    public double stall;
    public double horsepwr;
    public double max;
    public double mil;
    public double CDo;
    public double CDa;
    public double CDa_min;
    public double CLo;
    public double CLdalpha;
    public double CLq;
    public double CLa;
    public double CLa_max;
    public double CLde;
    public double CMo;
    public double CMq;
    public double CMa;
    public double CMda;
    public double CMde;
    public double CYb;
    public double CYdx;
    public double CYdr;
    public double CLr;
    public double CLp;
    public double CLda;
    public double CLb;
    public double CLdr;
    public double CNda;
    public double CNb;
    public double CNp;
    public double CNr;
    public double CNdr;
    public double CD_df;
    public double CD_dg;
    public double CM_df;
    public double CM_dg;
    public double CL_df;
    public double def_rud;
    public double def_ail;
    public double def_elev;
    public double def_elevtrim;
    public double trim_elev;
    public double factor_def_r;
    public double factor_def_a;
    public double factor_def_e;
    public float Vs;
    public float Vmo;
    public float Vso;
    public float Vw;
    public int maxRPM;
    public int minRPM;
    public Vector3 pivotPos;
    public Vector3 pivotRot;
    public float AngleGround;
    public float DeltaThrust;
    public double CM_dth;
    public float SpeedVSI;
    public float FactorBrake;
    public float FxGround;
    public float GroundReactionForce;
}

[Serializable]
public class AircraftConfig : MonoBehaviour
{
    /// <summary>
    /// Static, so shared by every AircraftConfig; initializeVel multiplies both into FxGround.
    /// </summary>
    [NonSerialized]
    public static float PROP_EFFIC = 0.8f;
    [NonSerialized]
    public static float HPR2THRUST = 550f;
    public AudioClip[] aircraftSounds;
    public AudioClip[] commonAircraftSounds;
    public Vector3[] aircraftCamerasPos;
    public Vector3[] aircraftCamerasRot;
    public int repaintsNumber;
    public Texture[] aircraftRepaints;
    public bool gearAvailable;
    public bool flapsAvailable = true;
    public bool smokeAvailable;
    public GameObject[] exteriorObjects;
    public GameObject[] vcObjects;
    public string aircraftName;
    /// <summary>
    /// Created inline so it is never null before initializeVel runs; fields that initializeVel
    /// skips keep their serialized values.
    /// </summary>
    public FLIGHTSPECSCONFIG PtrAirData = new FLIGHTSPECSCONFIG();

    public virtual void Start()
    {
        initializeVel();
    }

    /// <summary>
    /// When the name matches, both camera arrays need at least five entries or the writes throw;
    /// any other name leaves them unchanged. print logs the name on every call.
    /// </summary>
    public virtual void initializeCameraPosRot()
    {
        Vector3 position = default(Vector3);
        Vector3 rotation = default(Vector3);
        print(aircraftName);
        // The two name checks are independent ifs, so only the matching block writes. Each slot
        // gets a local position and Euler angles, where 368.5399 below is the same angle as
        // 8.5399.
        if (aircraftName == "C185")
        {
            position = new Vector3(0.2167514f, 1.700512f, -0.1196567f);
            rotation = new Vector3(351.38f, 215f, 0f);
            aircraftCamerasPos[0] = position;
            aircraftCamerasRot[0] = rotation;
            position = new Vector3(2.809496f, 0.9518648f, -1.535767f);
            rotation = new Vector3(358.9365f, 300f, 351.3715f);
            aircraftCamerasPos[1] = position;
            aircraftCamerasRot[1] = rotation;
            position = new Vector3(1.734353f, 1.18673f, 3.765377f);
            rotation = new Vector3(351.382f, 215f, 0f);
            aircraftCamerasPos[2] = position;
            aircraftCamerasRot[2] = rotation;
            position = new Vector3(-2.964916f, 3.219356f, -4.245846f);
            rotation = new Vector3(22f, 36f, 0f);
            aircraftCamerasPos[3] = position;
            aircraftCamerasRot[3] = rotation;
            position = new Vector3(2.177561f, 2.679264f, 3.115677f);
            rotation = new Vector3(25f, 215f, 0f);
            aircraftCamerasPos[4] = position;
            aircraftCamerasRot[4] = rotation;
        }
        if (aircraftName == "WACO")
        {
            position = new Vector3(0.4414656f, 1.6719f, 0.5949827f);
            rotation = new Vector3(347.5f, 215f, 0f);
            aircraftCamerasPos[0] = position;
            aircraftCamerasRot[0] = rotation;
            position = new Vector3(3.594849f, 1.460651f, -2.348033f);
            rotation = new Vector3(0f, 305f, 347.5f);
            aircraftCamerasPos[1] = position;
            aircraftCamerasRot[1] = rotation;
            position = new Vector3(1.350491f, 1.18673f, 4.03416f);
            rotation = new Vector3(347.5f, 215f, 0f);
            aircraftCamerasPos[2] = position;
            aircraftCamerasRot[2] = rotation;
            position = new Vector3(-1.558587f, 1.916493f, -2.218835f);
            rotation = new Vector3(368.5399f, 35f, 0f);
            aircraftCamerasPos[3] = position;
            aircraftCamerasRot[3] = rotation;
            position = new Vector3(2.756154f, 2.679264f, 3.929613f);
            rotation = new Vector3(25f, 215f, 0f);
            aircraftCamerasPos[4] = position;
            aircraftCamerasRot[4] = rotation;
        }
    }

    /// <summary>
    /// Writes one fixed set of values regardless of aircraftName, so Inspector edits to these
    /// fields are replaced at Start.
    /// </summary>
    public virtual void initializeVel()
    {
        PtrAirData.type = 5;
        PtrAirData.iclass = 0;
        PtrAirData.b = 36.0;
        PtrAirData.S = 174.0f;
        PtrAirData.c = 5.7f;
        PtrAirData.mass = 104.0;
        PtrAirData.Ix = 1250f;
        PtrAirData.Iy = 1385f;
        PtrAirData.Iz = 1950f;
        PtrAirData.Ixz = 0f;
        PtrAirData.horsepwr = 180.0f;
        PtrAirData.max = 0f;
        PtrAirData.mil = 8000f;
        PtrAirData.CDo = 0.027f;
        PtrAirData.CDa = 0.121f;
        PtrAirData.CLo = 0.307f;
        PtrAirData.CLdalpha = 0.01f;
        PtrAirData.CLq = 3.9f;
        PtrAirData.CLa = 4.41f;
        PtrAirData.CLa_max = 0.7854f;
        PtrAirData.CLde = 0.43f;
        PtrAirData.CMo = -0.04f;
        PtrAirData.CMq = -12.4f;
        PtrAirData.CMa = -0.613f;
        PtrAirData.CMda = 2f;
        PtrAirData.CMde = -1.122f;
        PtrAirData.CYb = -0.393f;
        PtrAirData.CYdx = 0.214f;
        PtrAirData.CLr = 0.0798f;
        PtrAirData.CLp = -0.484f;
        PtrAirData.CLb = -0.0923f;
        PtrAirData.CLdr = 0.0147f;
        PtrAirData.CLda = 4.41f;
        PtrAirData.CNda = 0.0216f;
        PtrAirData.CNb = 0.0587f;
        PtrAirData.CNp = 0.0278f;
        PtrAirData.CNr = -0.0937f;
        PtrAirData.CNdr = -0.0645f;
        PtrAirData.CD_df = 0.0035f;
        PtrAirData.CD_dg = 0.0035f;
        PtrAirData.CM_df = 0.0035f;
        PtrAirData.CM_dg = -0.0035f;
        PtrAirData.CL_df = 0.0307f;
        PtrAirData.def_rud = 0.2618f;
        // def_ail is the only deflection limit set negative.
        PtrAirData.def_ail = (-0.5236f);
        PtrAirData.def_elev = 0.5236f;
        // Derived from def_elev: 0.5236 × 0.015 = 0.007854.
        PtrAirData.def_elevtrim = PtrAirData.def_elev * 0.015f;
        PtrAirData.trim_elev = 0.0;
        PtrAirData.factor_def_e = 0.5f;
        PtrAirData.factor_def_r = 0.5f;
        PtrAirData.factor_def_a = 0.1f;
        PtrAirData.Vs = 49f;
        PtrAirData.Vmo = 136f;
        PtrAirData.Vso = 49f;
        PtrAirData.AngleGround = 8.62f;
        PtrAirData.DeltaThrust = 0.2f;
        PtrAirData.CM_dth = 0.0;
        // An RPM range of 500 to 2500, a span of 2000.
        PtrAirData.maxRPM = 2500;
        PtrAirData.minRPM = 500;
        PtrAirData.SpeedVSI = 1f;
        PtrAirData.FactorBrake = 0.5f;
        // 0.8 × 180 × 550 × 0.05 = 3960; horsepwr is double, so the product is double and is cast
        // for the float field.
        PtrAirData.FxGround = (float)(PROP_EFFIC * PtrAirData.horsepwr * HPR2THRUST * 0.05f);
    }
}
