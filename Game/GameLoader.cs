/*
 * Builds the flight scene at startup. Start caches components from objects assigned in the
 * inspector, spawns a sky dome, sets the lighting, spawns the chosen aircraft prefab from
 * Resources and hands it to each camera, menu, terrain and mission component. It then loads the
 * scenery settings and airports and applies the quality level and starting height. Choices come
 * from a Settings component on an object named GameSettings when the scene has one, otherwise from
 * the public fields lightSetting, avion, livery and escenario. The weather index given to
 * loadDome, setLight and the aircraft materials is selectedWeather plus three times
 * selectedClouds. Steps pass data through fields such as cieloObject, domeMat, lensFlare,
 * tempConfig and movableObjectsDown, so the order of calls in Start matters.
 */
using System;
using UnityEngine;

[Serializable]
public class GameLoader : MonoBehaviour
{
    /// <summary>
    /// Combined weather index, read only when no GameSettings object exists. It drives loadDome,
    /// setLight and the aircraft material settings, and the values 2 and 5 also add the dusk cone.
    /// </summary>
    public int lightSetting;

    /// <summary>
    /// Aircraft index passed to instantiateAircraft when no GameSettings object exists. Start also
    /// compares it to 2 to swap the first aircraft sound.
    /// </summary>
    public int avion;

    /// <summary>
    /// Livery index paired with avion in the fallback path. instantiateAircraft has cases 0–2 for
    /// aircraft 0–2 and 0–1 for aircraft 3.
    /// </summary>
    public int livery;

    /// <summary>
    /// Scenery index for the fallback path. It picks the ground material, the scenery settings
    /// prefab, the aircraft offset and the starting height.
    /// </summary>
    public int escenario;

    /// <summary>
    /// Set by loadScenerySettings. Its SceneryStructure supplies both airport prefabs, and the
    /// object is passed to each PatternSetter and to the TerrainGenerator on movableObjectsDown
    /// entries from index 3 on.
    /// </summary>
    public GameObject scenerySettingsObject;

    /// <summary>
    /// Filled from SceneryStructure.airports[0] and [1] in applyScenerySettings, so setAirports can
    /// only run after that.
    /// </summary>
    private GameObject airport1prefab;

    private GameObject airport2prefab;

    private GameObject airportA;

    private GameObject airportB;

    private AircraftMaterials applyMaterials;

    private GameObject gameSettings;

    /// <summary>
    /// Non-null only when the GameSettings object was found. Later checks treat tempSettings !=
    /// null and gameSettings != null as the same condition.
    /// </summary>
    private Settings tempSettings;

    /// <summary>
    /// The same ChangeCamerasFINAL component on cameraChangerObject that Start uses for camera
    /// selection. setLight and applySettings send fog and glow changes through it.
    /// </summary>
    private ChangeCamerasFINAL qualitySettings;

    public GameObject cameraChangerObject;

    public GameObject lightObject;

    public Light lightComponent;

    /// <summary>
    /// Replaced by the dome that loadDome spawns. Start stores it in movableObjectsDown[2] and
    /// GameManager's objectCollection[16], and setLight turns it for weather 0 and 3.
    /// </summary>
    public GameObject cieloObject;

    /// <summary>
    /// Start sets this to the dome child named LensFlare. If no child has that name, the inspector
    /// value stays. setLight moves it in the weather cases that show the sun flare.
    /// </summary>
    public GameObject lensFlare;

    /// <summary>
    /// Child of lensFlare named LensFlareSUN. setLight turns it on for weather 0, 2, 3 and 5 and
    /// off for 1 and 4.
    /// </summary>
    public GameObject sunLensFlare;

    /// <summary>
    /// Ground materials indexed by scenery number. loadDome assigns one to the object named
    /// PlaneSuelo, so the array needs an entry for each scenery index in use.
    /// </summary>
    public Material[] subSueloMats;

    public GameObject aircraft;

    public GameObject vcCam;

    /// <summary>
    /// Each element must carry a PatternSetter. Start calls externalStart on each one only after
    /// the scenery settings and airports exist.
    /// </summary>
    public GameObject[] patternSetters;

    /// <summary>
    /// Quality level read by applySettings, which handles 1–4. Start replaces the constructor's 3
    /// with Settings.quality, or with 2 when there is no GameSettings object.
    /// </summary>
    private int qualitySetting;

    /// <summary>
    /// Objects lowered by 1000 units for starting point 1. setAirports puts the airports in slots 0
    /// and 1, Start puts the dome in slot 2, and slots 3 onward must each hold a TerrainGenerator.
    /// </summary>
    public GameObject[] movableObjectsDown;

    /// <summary>
    /// Start parents these under the spawned aircraft. Element 0 must carry AircraftSounds, whose
    /// first sound is swapped for aircraft 2.
    /// </summary>
    public GameObject[] childrenForAircraft;

    /// <summary>
    /// Index 1 becomes the first aircraft sound for aircraft 2, so the array needs at least two
    /// clips.
    /// </summary>
    public AudioClip[] flapSounds;

    public GameObject blobObject;

    public GameObject cameraFirstObject;

    public GameObject cameraFlyByObject;

    public GameObject cameraMainObject;

    public GameObject cameraMapObject;

    public GameObject cameraTailObject;

    public GameObject cameraVCObject;

    public GameObject cameraWingObject;

    public GameObject cameraNoseObject;

    public GameObject cameraBeaconObject;

    public GameObject gameManagerObject;

    public GameObject menuLeftObject;

    public GameObject menuRightObject;

    public GameObject menuSettingsObject;

    public GameObject shifterObject;

    public GameObject terrainObject;

    public GameObject missionModuleObject;

    private FollowShadow blobFollowShadow;

    private CameraDrag cameraFirstDrag;

    private CameraFlyBy cameraFlyBy;

    private MouseOrbit cameraMainOrbit;

    private PinchAndDrag cameraMainPinch;

    private Radar cameraMapRadar;

    private FollowObject cameraMapFollow;

    private CameraDrag cameraTailDrag;

    private CameraDrag cameraVCDrag;

    private MouseCameraDrag cameraVCMouseDrag;

    private CameraDrag cameraWingDrag;

    private CameraDrag cameraNoseDrag;

    private CameraDrag cameraBeaconDrag;

    private DomeFollow domeFollow;

    private GameManager gameManager;

    private GameMenuLeft menuLeft;

    private GameMenuRight menuRight;

    private GameSettingsMenu menuSettings;

    private TerrainShifter terrainShifter;

    private TerrainGenerator terrainGenerator;

    private MissionModule missionModule;

    private AircraftConfig tempConfig;

    private SmallRadar smallRadar;

    /// <summary>
    /// Each camera is placed from tempConfig.aircraftCamerasPos and aircraftCamerasRot at the same
    /// index, so both config arrays need at least as many entries as this one.
    /// </summary>
    public GameObject[] camerasToReset;

    /// <summary>
    /// Start sets its _ShadowTex to the shadow texture of the spawned aircraft's AircraftMaterials.
    /// </summary>
    public Material blobObjectShadowMat;

    /// <summary>
    /// Material of the spawned dome's renderer, taken in loadDome. setLight tints its _Color, so
    /// loadDome must run before setLight.
    /// </summary>
    public Material domeMat;

    /// <summary>
    /// Default quality only. Start sets qualitySetting on both of its branches before it calls
    /// applySettings.
    /// </summary>
    public GameLoader()
    {
        qualitySetting = 3;
    }

    /// <summary>
    /// Drops the references this component holds when Unity destroys it. The objects they point to
    /// are not destroyed here.
    /// </summary>
    public virtual void OnDestroy()
    {
        scenerySettingsObject = null;
        airport1prefab = null;
        airport2prefab = null;
        airportA = null;
        airportB = null;
        applyMaterials = null;
        gameSettings = null;
        tempSettings = null;
        qualitySettings = null;
        cameraChangerObject = null;
        lightObject = null;
        lightComponent = null;
        cieloObject = null;
        lensFlare = null;
        sunLensFlare = null;
        subSueloMats = null;
        aircraft = null;
        vcCam = null;
        patternSetters = null;
        movableObjectsDown = null;
        childrenForAircraft = null;
        flapSounds = null;
        blobObject = null;
        cameraFirstObject = null;
        cameraFlyByObject = null;
        cameraMainObject = null;
        cameraMapObject = null;
        cameraTailObject = null;
        cameraVCObject = null;
        cameraWingObject = null;
        cameraNoseObject = null;
        cameraBeaconObject = null;
        gameManagerObject = null;
        menuLeftObject = null;
        menuRightObject = null;
        menuSettingsObject = null;
        shifterObject = null;
        terrainObject = null;
        missionModuleObject = null;
        blobFollowShadow = null;
        cameraFlyBy = null;
        cameraMainOrbit = null;
        cameraMainPinch = null;
        cameraMapRadar = null;
        cameraMapFollow = null;
        cameraTailDrag = null;
        cameraVCDrag = null;
        cameraVCMouseDrag = null;
        cameraWingDrag = null;
        cameraNoseDrag = null;
        cameraBeaconDrag = null;
        domeFollow = null;
        gameManager = null;
        menuLeft = null;
        menuRight = null;
        menuSettings = null;
        terrainShifter = null;
        terrainGenerator = null;
        missionModule = null;
        tempConfig = null;
        smallRadar = null;
        camerasToReset = null;
        blobObjectShadowMat = null;
        domeMat = null;
    }

    /// <summary>
    /// Spawns the prefab for one aircraft and livery pair from Resources at the origin and stores
    /// it in aircraft. A pair with no case, for example (3, 2), spawns nothing and leaves aircraft
    /// as it was, yet Start goes on to read components from aircraft.
    /// </summary>
    public virtual void instantiateAircraft(int aircraftNo, int liveryNo)
    {
        switch (aircraftNo)
        {
        case 0:
            switch (liveryNo)
            {
            case 0:
                aircraft = (GameObject)Instantiate(Resources.Load("Prefab/Aircraft/C185F/NEWC185FYellow", typeof(GameObject)), new Vector3(0, 0, 0), new Quaternion(0, 180, 0, 0));
                break;
            case 1:
                aircraft = (GameObject)Instantiate(Resources.Load("Prefab/Aircraft/C185F/NEWC185FRed", typeof(GameObject)), new Vector3(0, 0, 0), new Quaternion(0, 180, 0, 0));
                break;
            case 2:
                aircraft = (GameObject)Instantiate(Resources.Load("Prefab/Aircraft/C185F/NEWC185FGreen", typeof(GameObject)), new Vector3(0, 0, 0), new Quaternion(0, 180, 0, 0));
                break;
            }

            //end switch
            break;
        case 1:
            switch (liveryNo)
            {
            case 0:
                aircraft = (GameObject)Instantiate(Resources.Load("Prefab/Aircraft/Waco/NEWWACOBlack", typeof(GameObject)), new Vector3(0, 0, 0), new Quaternion(0, 180, 0, 0));
                break;
            case 1:
                aircraft = (GameObject)Instantiate(Resources.Load("Prefab/Aircraft/Waco/NEWWACORed", typeof(GameObject)), new Vector3(0, 0, 0), new Quaternion(0, 180, 0, 0));
                break;
            case 2:
                aircraft = (GameObject)Instantiate(Resources.Load("Prefab/Aircraft/Waco/NEWWACOYellow", typeof(GameObject)), new Vector3(0, 0, 0), new Quaternion(0, 180, 0, 0));
                break;
            }

            //end switch
            break;
        case 2:
            switch (liveryNo)
            {
            case 0:
                aircraft = (GameObject)Instantiate(Resources.Load("Prefab/Aircraft/C337H/NEWC337HBlue", typeof(GameObject)), new Vector3(0, 0, 0), new Quaternion(0, 180, 0, 0));
                break;
            case 1:
                // The military livery of aircraft 2. Start gives this pair the military rim and
                // the no-Fresnel cone.
                aircraft = (GameObject)Instantiate(Resources.Load("Prefab/Aircraft/C337H/NEWC337HMilitary", typeof(GameObject)), new Vector3(0, 0, 0), new Quaternion(0, 180, 0, 0));
                break;
            case 2:
                aircraft = (GameObject)Instantiate(Resources.Load("Prefab/Aircraft/C337H/NEWC337HRed", typeof(GameObject)), new Vector3(0, 0, 0), new Quaternion(0, 180, 0, 0));
                break;
            }

            //end switch
            break;
        case 3:
            switch (liveryNo)
            {
            case 0:
                // Start also gives this pair, aircraft 3 with livery 0, the no-Fresnel cone.
                aircraft = (GameObject)Instantiate(Resources.Load("Prefab/Aircraft/Pitts/NEWPittsRed", typeof(GameObject)), new Vector3(0, 0, 0), new Quaternion(0, 180, 0, 0));
                break;
            case 1:
                aircraft = (GameObject)Instantiate(Resources.Load("Prefab/Aircraft/Pitts/NEWPittsBlue", typeof(GameObject)), new Vector3(0, 0, 0), new Quaternion(0, 180, 0, 0));
                break;
            }

            //end switch
            break;
        }
    }

    //FIM SWITCH
    public virtual void loadDome(int dome, Vector3 pos, Quaternion rotDome, int escenarioInd)
    {
        // Indexes 0–2 use sunny domes and 3–5 cloudy ones, with 1 and 4 the noon domes. For
        // example, weather 1 with clouds 1 gives 1 + 3 = 4, which loads CloudyNoon. A value
        // outside 0–5 spawns nothing and leaves cieloObject as it was.
        switch (dome)
        {
        case 0:
            cieloObject = (GameObject)Instantiate(Resources.Load("Prefab/Domes/SunnyDusk", typeof(GameObject)), pos, rotDome);
            break;
        case 1:
            cieloObject = (GameObject)Instantiate(Resources.Load("Prefab/Domes/SunnyNoon", typeof(GameObject)), pos, rotDome);
            break;
        case 2:
            cieloObject = (GameObject)Instantiate(Resources.Load("Prefab/Domes/SunnyDusk", typeof(GameObject)), pos, rotDome);
            break;
        case 3:
            cieloObject = (GameObject)Instantiate(Resources.Load("Prefab/Domes/CloudyDusk", typeof(GameObject)), pos, rotDome);
            break;
        case 4:
            cieloObject = (GameObject)Instantiate(Resources.Load("Prefab/Domes/CloudyNoon", typeof(GameObject)), pos, rotDome);
            break;
        case 5:
            cieloObject = (GameObject)Instantiate(Resources.Load("Prefab/Domes/CloudyDusk", typeof(GameObject)), pos, rotDome);
            break;
        }

        //FIM SWITCH
        domeMat = cieloObject.renderer.material;
        // The ground plane is looked up by name. If it is missing the ground material stays as it
        // is; if it exists, escenarioInd must be a valid index into subSueloMats.
        GameObject terrain = GameObject.Find("PlaneSuelo");
        if (terrain != null)
        {
            terrain.renderer.material = subSueloMats[escenarioInd];
        }

        //FIM IF
    }

    /// <summary>
    /// Runs the scene setup once. The dome and light component must exist before setLight, the
    /// aircraft before setAircraft and the material setup, tempConfig before setAircraftCameras,
    /// and the scenery settings before setAirports and the pattern setters.
    /// </summary>
    public virtual void Start()
    {
        // This must run first. Nearly every step below goes through the component references it
        // caches, including menuLeft in the next few lines.
        loadScripts();
        Vector3 aircraftStartingPos = new Vector3(0, 0, 0);
        // With no object named GameSettings in the scene, every choice below falls back to the
        // public fields.
        gameSettings = GameObject.Find("GameSettings");
        if (gameSettings != null)
        {
            tempSettings = (Settings)gameSettings.GetComponent("Settings");
            if (tempSettings.acceleratorEnabled)
            {
                menuLeft.accelEnabled = true;
            }
        }

        //FIM IF
        Quaternion rotDome = new Quaternion(0, 0, 0, 0);
        if (gameSettings != null)
        {
            // For example, selectedWeather 2 with selectedClouds 1 gives index 5, which loads
            // CloudyDusk, and scenery picks the ground material.
            loadDome(tempSettings.selectedWeather + (3 * tempSettings.selectedClouds), aircraftStartingPos, rotDome, tempSettings.selectedScenery);
        }
        else
        {
            loadDome(lightSetting, aircraftStartingPos, rotDome, escenario);
        }

        //FIM IF
        cieloObject.transform.rotation = Quaternion.LookRotation(new Vector3(0, 270, 0));
        // Holding the dome in slot 2 lets the starting-point shift lower it together with the
        // airports and terrain.
        movableObjectsDown[2] = cieloObject;
        // If several children match, the last one found wins.
        foreach (Transform objetoFilho in cieloObject.transform)
        {
            if (objetoFilho.gameObject.name == "LensFlare")
            {
                lensFlare = objetoFilho.gameObject;
            }
        }

        // Needs lensFlare to be non-null, so the dome must have a LensFlare child or the field
        // must be set in the inspector.
        foreach (Transform objetoFilho in lensFlare.transform)
        {
            if (objetoFilho.gameObject.name == "LensFlareSUN")
            {
                sunLensFlare = objetoFilho.gameObject;
            }
        }

        // Cached here because setAircraft calls domeFollow.initialize.
        domeFollow = (DomeFollow)cieloObject.GetComponent("DomeFollow");
        gameManager.objectCollection[16] = cieloObject.transform;
        terrainGenerator.dome = cieloObject;
        // Fetched before setLight, which sets its colour and intensity, and before applySettings,
        // which sets its shadows.
        lightComponent = (Light)lightObject.GetComponent("Light");
        if (gameSettings != null)
        {
            setLight(tempSettings.selectedWeather + (3 * tempSettings.selectedClouds));
        }
        else
        {
            setLight(lightSetting);
        }

        //FIM IF
        if (gameSettings != null)
        {
            tempSettings = (Settings)gameSettings.GetComponent("Settings");
            // The selected aircraft index also goes to the mission module and the game manager.
            instantiateAircraft(tempSettings.selectedAircraft, tempSettings.selectedLivery);
            missionModule.aircraftSelected = tempSettings.selectedAircraft;
            gameManager.aircraftSelected = tempSettings.selectedAircraft;
        }
        else
        {
            // An aircraft already assigned in the inspector is kept. In that case the selection is
            // not sent to the mission module or the game manager.
            if (aircraft == null)
            {
                instantiateAircraft(avion, livery);
                missionModule.aircraftSelected = avion;
                gameManager.aircraftSelected = avion;
            }
        }

        //FIM IF
        setAircraft();
        // The aircraft prefab must carry AircraftMaterials. Its shadowTexture is used again near
        // the end of Start.
        applyMaterials = (AircraftMaterials)aircraft.GetComponent("AircraftMaterials");
        if (gameSettings != null)
        {
            applyMaterials.changeMatSettings(tempSettings.selectedWeather + (3 * tempSettings.selectedClouds));
            // Weather 2 and 5 get the dusk cone; every other value gets the default cone.
            if ((tempSettings.selectedWeather == 2 || tempSettings.selectedWeather == 5))
            {
                applyMaterials.applyDuskCone();
            }
            else
            {
                applyMaterials.applyDefaultCone();
            }

            //FIM IF
            if (tempSettings.selectedAircraft == 2 && tempSettings.selectedLivery == 1)
            {
                applyMaterials.applyMilitaryRim();
                applyMaterials.setNoFresnelCone();
            }

            //FIM IF
            if (tempSettings.selectedAircraft == 3 && tempSettings.selectedLivery == 0)
            {
                applyMaterials.setNoFresnelCone();
            }

            //FIM IF
            if (tempSettings.selectedAircraft == 2)
            {
                // Aircraft 2 takes flapSounds[1] as the first sound on the AircraftSounds of
                // childrenForAircraft[0].
                AircraftSounds aircraftScript = (AircraftSounds)childrenForAircraft[0].GetComponent("AircraftSounds");
                aircraftScript.aircraftSounds[0] = flapSounds[1];
            }
        }
        else
        {
            // Here the default cone goes on first, and the dusk cone is applied over it for
            // lightSetting 2 or 5.
            applyMaterials.changeMatSettings(lightSetting);
            applyMaterials.applyDefaultCone();
            if ((lightSetting == 2 || lightSetting == 5))
            {
                applyMaterials.applyDuskCone();
            }

            //FIM IF
            if (avion == 2)
            {
                AircraftSounds aircraftScript = (AircraftSounds)childrenForAircraft[0].GetComponent("AircraftSounds");
                aircraftScript.aircraftSounds[0] = flapSounds[1];
            }

            //FIM IF
        }

        //FIM IF
        tempConfig = (AircraftConfig)aircraft.GetComponent("AircraftConfig");
        aircraft.transform.position = tempConfig.PtrAirData.pivotPos;
        // The pivot rotation is combined with the rotation from instantiation instead of replacing
        // it.
        aircraft.transform.rotation = aircraft.transform.rotation * Quaternion.Euler(tempConfig.PtrAirData.pivotRot);
        GameMenuRight menuRightScript = (GameMenuRight)menuRightObject.GetComponent("GameMenuRight");
        // Each flag is the inverse of the matching availability in AircraftConfig.
        menuRightScript.noGear = !tempConfig.gearAvailable;
        menuRightScript.noFlaps = !tempConfig.flapsAvailable;
        menuRightScript.noSmoke = !tempConfig.smokeAvailable;
        // The same component that loadScripts cached as qualitySettings.
        ChangeCamerasFINAL cameraChangerScript = (ChangeCamerasFINAL)cameraChangerObject.GetComponent("ChangeCamerasFINAL");
        cameraChangerScript.exteriorObjects = tempConfig.exteriorObjects;
        cameraChangerScript.vcObjects = tempConfig.vcObjects;
        // setAircraft selected the first camera before these were known; it now shows its own.
        cameraChangerScript.selectCamera(cameraChangerScript.selectedCamera);
        // Uses tempConfig, which is assigned just above.
        setAircraftCameras();
        int j;
        // Parenting happens after the cameras are placed. From here on these children move with
        // the aircraft.
        for (j = 0; j < childrenForAircraft.Length; j++)
        {
            childrenForAircraft[j].transform.parent = aircraft.transform;
        }

        //FIM FOR
        AircraftAnimations aircraftAnimations;
        // Sound is set only when Settings exist. Otherwise AircraftAnimations keeps its own value.
        if (tempSettings != null)
        {
            aircraftAnimations = (AircraftAnimations)aircraft.GetComponent("AircraftAnimations");
            aircraftAnimations.soundEnabled = tempSettings.soundEnabled;
        }

        //FIM IF
        applyScenerySettings();
        setAirports();
        PatternSetter patternSetterScript = null;
        int i = 0;
        for (i = 0; i < patternSetters.Length; i++)
        {
            patternSetterScript = (PatternSetter)patternSetters[i].GetComponent("PatternSetter");
            patternSetterScript.externalStart(scenerySettingsObject);
        }

        //FIM FOR
        if (gameSettings != null)
        {
            tempSettings = (Settings)gameSettings.GetComponent("Settings");
            qualitySetting = tempSettings.quality;
            applySettings();
            // Starting point 1 lowers the airports, dome and terrain by 1000 units instead of
            // raising the aircraft, and adds 1000 to heightAdjustment to match. The aircraft then
            // gets an initial velocity and spin with VelocityChange, which ignores mass.
            if (tempSettings.startingPoint == 1)
            {
                for (i = 0; i < movableObjectsDown.Length; i++)
                {
                    // Only the y coordinate changes; x and z stay the same.
                    float newZ = movableObjectsDown[i].transform.position.y - 1000;
                    Vector3 newv = movableObjectsDown[i].transform.position;
                    newv.y = newZ;
                    movableObjectsDown[i].transform.position = newv;
                }

                menuLeft.heightAdjustment = menuLeft.heightAdjustment + 1000;
                Rigidbody tempPlaneScript = (Rigidbody)aircraft.GetComponent("Rigidbody");
                Vector3 v3direction;
                Vector3 v3rotation;
                v3direction = new Vector3(-19.80049f, 10.18642f, -28.26993f);
                v3rotation = new Vector3(0.02838948f, 0, -0.01988464f);
                tempPlaneScript.AddForce(v3direction, ForceMode.VelocityChange);
                tempPlaneScript.AddTorque(v3rotation, ForceMode.VelocityChange);
            }

            //FIM IF
            Projector tempProjector = (Projector)blobObject.GetComponent("Projector");
            switch (tempSettings.selectedAircraft)
            {
            case 0:
                tempProjector.orthographicSize = 5;
                break;
            case 1:
                tempProjector.orthographicSize = 5;
                break;
            case 2:
                tempProjector.orthographicSize = 6.5f;
                break;
            case 3:
                tempProjector.orthographicSize = 3.7f;
                break;
            }
        }
        else
        {
            // Without Settings the quality is fixed at 2, which means fog on and glow and shadows
            // off.
            qualitySetting = 2;
            applySettings();
        }

        //FIM IF
        blobObjectShadowMat.SetTexture("_ShadowTex", applyMaterials.shadowTexture);
        // Scenery 1 and 2 move the aircraft away from its pivot position and turn it slightly
        // about Y, and scenery 0 leaves it in place. For example, scenery 1 adds (247, 0, 110) and
        // 14 degrees.
        if ((tempSettings != null && tempSettings.selectedScenery == 2))
        {
            aircraft.transform.position = aircraft.transform.position + new Vector3(70, 0, -70);
            aircraft.transform.rotation = aircraft.transform.rotation * Quaternion.Euler(new Vector3(0, 13.5f, 0));
        }
        else
        {
            if ((tempSettings != null && tempSettings.selectedScenery == 1))
            {
                aircraft.transform.position = aircraft.transform.position + new Vector3(247, 0, 110);
                aircraft.transform.rotation = aircraft.transform.rotation * Quaternion.Euler(new Vector3(0, 14.0f, 0));
            }
            else
            {
                if ((tempSettings == null && escenario == 1))
                {
                    aircraft.transform.position = aircraft.transform.position + new Vector3(247, 0, 110);
                    aircraft.transform.rotation = aircraft.transform.rotation * Quaternion.Euler(new Vector3(0, 14.0f, 0));
                }
                else
                {
                    if ((tempSettings == null && escenario == 2))
                    {
                        aircraft.transform.position = aircraft.transform.position + new Vector3(70, 0, -70);
                        aircraft.transform.rotation = aircraft.transform.rotation * Quaternion.Euler(new Vector3(0, 13.5f, 0));
                    }
                }
            }
        }

        // The joystick object is found by name and must exist in the scene.
        GameObject joystick = GameObject.Find("ModifiedJoystickLEFT");
        ModifiedJoystick joyScript = (ModifiedJoystick)joystick.GetComponent("ModifiedJoystick");
        // Scenery 0, 1 and 2 give starting heights of 500, 800 and 1300, and the same amount is
        // added to heightAdjustment. With starting point 1, scenery 1 adds 1000 + 800 = 1800 in
        // all, while startingHeight stays 800.
        if (tempSettings != null)
        {
            switch (tempSettings.selectedScenery)
            {
            case 0:
                menuLeft.heightAdjustment = menuLeft.heightAdjustment + 500;
                menuLeft.startingHeight = 500;
                joyScript.startingHeight = 500;
                break;
            case 1:
                menuLeft.heightAdjustment = menuLeft.heightAdjustment + 800;
                menuLeft.startingHeight = 800;
                joyScript.startingHeight = 800;
                break;
            case 2:
                menuLeft.heightAdjustment = menuLeft.heightAdjustment + 1300;
                menuLeft.startingHeight = 1300;
                joyScript.startingHeight = 1300;
                break;
            }
        }
        else
        {
            // Same table for the fallback scenery index. An index outside 0–2 changes no heights.
            switch (escenario)
            {
            case 0:
                menuLeft.heightAdjustment = menuLeft.heightAdjustment + 500;
                menuLeft.startingHeight = 500;
                joyScript.startingHeight = 500;
                break;
            case 1:
                menuLeft.heightAdjustment = menuLeft.heightAdjustment + 800;
                menuLeft.startingHeight = 800;
                joyScript.startingHeight = 800;
                break;
            case 2:
                menuLeft.heightAdjustment = menuLeft.heightAdjustment + 1300;
                menuLeft.startingHeight = 1300;
                joyScript.startingHeight = 1300;
                break;
            }
        }
    }

    //FIM IF
    //FIM VOID START
    public virtual void setAircraft()
    {
        // Passes the aircraft to every component cached by loadScripts, plus domeFollow. Each one
        // must have been found, and the aircraft must already exist.
        blobFollowShadow.initialize(aircraft);
        cameraFirstDrag.setTarget(aircraft);
        cameraFlyBy.initialize(aircraft);
        cameraMainOrbit.initialize(aircraft);
        cameraMainPinch.setTarget(aircraft);
        cameraMapRadar.setAircraft(aircraft);
        cameraMapFollow.initialize(aircraft);
        cameraTailDrag.setTarget(aircraft);
        cameraVCDrag.setTarget(aircraft);
        cameraVCMouseDrag.initialize(aircraft);
        cameraWingDrag.setTarget(aircraft);
        cameraNoseDrag.setTarget(aircraft);
        cameraBeaconDrag.setTarget(aircraft);
        domeFollow.initialize(aircraft);
        gameManager.initialize(aircraft);
        menuLeft.initialize(aircraft);
        menuRight.initialize(aircraft);
        menuSettings.initialize(aircraft);
        terrainShifter.setAircraft(aircraft);
        terrainGenerator.initialize(aircraft);
        qualitySettings.setAircraft(aircraft);
        missionModule.setAircraft(aircraft);
        smallRadar.setAircraft(aircraft);
    }

    //FIM VOID SETAIRCRAFT
    public virtual void setAirports()
    {
        // Both airports spawn at the origin, turned 270 degrees about X. Both prefabs must already
        // be set by applyScenerySettings.
        Vector3 pos;
        Quaternion rot;
        pos = new Vector3(0, 0, 0);
        rot = Quaternion.Euler(270, 0, 0);
        airportA = (GameObject)Instantiate(airport1prefab, pos, rot);
        airportB = (GameObject)Instantiate(airport2prefab, pos, rot);
        // Putting the airports in slots 0 and 1 lets the starting-point shift in Start lower them.
        movableObjectsDown[0] = airportA;
        movableObjectsDown[1] = airportB;
        // The game manager, terrain shifter, terrain generator and mission module all get the same
        // two airport instances.
        gameManager.setAirports(airportA, airportB);
        terrainShifter.setAirports(airportA, airportB);
        terrainGenerator.setAirports(airportA, airportB);
        missionModule.setAirports(airportA, airportB);
        int i;
        // Starts at 3 because slots 0–1 hold the airports and slot 2 the dome.
        for (i = 3; i < movableObjectsDown.Length; i++)
        {
            TerrainGenerator terrainScript = (TerrainGenerator)movableObjectsDown[i].GetComponent("TerrainGenerator");
            terrainScript.setTerrainObjects(scenerySettingsObject);
        }

        //FIM FOR
    }

    //FIM VOID SETAIRPORTS
    public virtual void setAircraftCameras()
    {
        // Places each camera from the aircraft's config by matching index. Rotations are stored as
        // Euler angles.
        int i;
        for (i = 0; i < camerasToReset.Length; i++)
        {
            camerasToReset[i].transform.position = tempConfig.aircraftCamerasPos[i];
            camerasToReset[i].transform.rotation = Quaternion.Euler(tempConfig.aircraftCamerasRot[i]);
        }
    }

    //LOAD SCRIPTSSSSSSSSS
    public virtual void loadScripts()
    {
        // Looks up each component by type name on its inspector-assigned object. A missing
        // component leaves its field null, and the later calls through that field in setAircraft
        // and elsewhere then throw.
        blobFollowShadow = (FollowShadow)blobObject.GetComponent("FollowShadow");
        cameraFirstDrag = (CameraDrag)cameraFirstObject.GetComponent("CameraDrag");
        cameraFlyBy = (CameraFlyBy)cameraFlyByObject.GetComponent("CameraFlyBy");
        cameraMainOrbit = (MouseOrbit)cameraMainObject.GetComponent("MouseOrbit");
        // The main camera object carries two components, one for orbiting and one for pinch input.
        cameraMainPinch = (PinchAndDrag)cameraMainObject.GetComponent("PinchAndDrag");
        cameraMapRadar = (Radar)cameraMapObject.GetComponent("Radar");
        cameraMapFollow = (FollowObject)cameraMapObject.GetComponent("FollowObject");
        cameraTailDrag = (CameraDrag)cameraTailObject.GetComponent("CameraDrag");
        cameraVCDrag = (CameraDrag)cameraVCObject.GetComponent("CameraDrag");
        cameraVCMouseDrag = (MouseCameraDrag)cameraVCObject.GetComponent("MouseCameraDrag");
        cameraWingDrag = (CameraDrag)cameraWingObject.GetComponent("CameraDrag");
        cameraNoseDrag = (CameraDrag)cameraNoseObject.GetComponent("CameraDrag");
        cameraBeaconDrag = (CameraDrag)cameraBeaconObject.GetComponent("CameraDrag");
        gameManager = (GameManager)gameManagerObject.GetComponent("GameManager");
        menuLeft = (GameMenuLeft)menuLeftObject.GetComponent("GameMenuLeft");
        menuRight = (GameMenuRight)menuRightObject.GetComponent("GameMenuRight");
        menuSettings = (GameSettingsMenu)menuSettingsObject.GetComponent("GameSettingsMenu");
        terrainShifter = (TerrainShifter)shifterObject.GetComponent("TerrainShifter");
        terrainGenerator = (TerrainGenerator)terrainObject.GetComponent("TerrainGenerator");
        missionModule = (MissionModule)missionModuleObject.GetComponent("MissionModule");
        qualitySettings = (ChangeCamerasFINAL)cameraChangerObject.GetComponent("ChangeCamerasFINAL");
        // SmallRadar is read from the left menu object, not from a camera.
        smallRadar = (SmallRadar)menuLeftObject.GetComponent("SmallRadar");
    }

    //SCENERY LOAD SETTINGS
    public virtual void loadScenerySettings(int counter)
    {
        // Spawns the settings prefab for scenery 0–2 at the origin. Any other counter spawns
        // nothing and leaves scenerySettingsObject unchanged.
        switch (counter)
        {
        case 0:
            scenerySettingsObject = (GameObject)Instantiate(Resources.Load("Prefab/Sceneries/SceneryA/ScenarioSettingsA", typeof(GameObject)), new Vector3(0, 0, 0), new Quaternion(0, 0, 0, 0));
            break;
        case 1:
            scenerySettingsObject = (GameObject)Instantiate(Resources.Load("Prefab/Sceneries/SceneryB/ScenarioSettingsB", typeof(GameObject)), new Vector3(0, 0, 0), new Quaternion(0, 0, 0, 0));
            break;
        case 2:
            scenerySettingsObject = (GameObject)Instantiate(Resources.Load("Prefab/Sceneries/SceneryC/ScenarioSettingsC", typeof(GameObject)), new Vector3(0, 0, 0), new Quaternion(0, 0, 0, 0));
            break;
        }
    }

    //FIM SWITCH
    //FIM VOID LOADSCENERYSETTINGS
    //APPLY SCENERY SETTINGS
    public virtual void applyScenerySettings()
    {
        // The two branches differ only in where the scenery index comes from.
        // SceneryStructure.airports must hold at least two entries.
        if (gameSettings != null)
        {
            loadScenerySettings(tempSettings.selectedScenery);
            SceneryStructure SceneryStructureScript = (SceneryStructure)scenerySettingsObject.GetComponent("SceneryStructure");
            airport1prefab = SceneryStructureScript.airports[0];
            airport2prefab = SceneryStructureScript.airports[1];
        }
        else
        {
            loadScenerySettings(escenario);
            SceneryStructure SceneryStructureScript = (SceneryStructure)scenerySettingsObject.GetComponent("SceneryStructure");
            airport1prefab = SceneryStructureScript.airports[0];
            airport2prefab = SceneryStructureScript.airports[1];
        }

        //FIM IF
    }

    //FIM VOID APPLYSCENERYSETTINGS
    public virtual void setLight(int selectedWeather)
    {
        // Cases 0, 2, 3 and 5 put the light at the same low position and show the sun flare. Cases
        // 1 and 4 put it higher, hide the flare and leave lensFlare where it is. domeMat,
        // lensFlare, sunLensFlare and lightComponent must already be set.
        switch (selectedWeather)
        {
        case 0:
            lightObject.transform.position = new Vector3(16461.85f, 3078.904f, 16889.93f);
            lightObject.transform.rotation = Quaternion.Euler(15.73243f, 234.3081f, 181.1934f);
            lightComponent.color = new Color(0.698f, 0.698f, 0.698f, 0.5f);
            lightComponent.intensity = 1;
            RenderSettings.fogColor = new Color(0.6117f, 0.6274f, 1, 1);
            RenderSettings.ambientLight = new Color(0.349f, 0.4901f, 0.7647f, 1);
            lensFlare.transform.position = new Vector3(18084.65f, 2663.401f, 11781.08f);
            sunLensFlare.active = true;
            domeMat.SetColor("_Color", new Color(0.9411f, 0.9411f, 0.9411f, 1));
            // Weather 0 and 3 turn the dome and the light 180 degrees about the world Y axis
            // through the origin. Each call adds to the current rotation.
            cieloObject.transform.RotateAround(Vector3.zero, Vector3.up, 180);
            lightObject.transform.RotateAround(Vector3.zero, Vector3.up, 180);
            break;
        case 1:
            lightObject.transform.position = new Vector3(11305.35f, 9299.563f, 8471.171f);
            lightObject.transform.rotation = Quaternion.Euler(53.17337f, 235.7906f, 181.9834f);
            lightComponent.color = new Color(0.898f, 0.898f, 0.898f, 1);
            lightComponent.intensity = 1.09f;
            RenderSettings.fogColor = new Color(0.5921f, 0.7098f, 0.949f, 1);
            RenderSettings.ambientLight = new Color(0.196f, 0.2313f, 0.3372f, 1);
            sunLensFlare.active = false;
            domeMat.SetColor("_Color", new Color(1, 1, 1, 1));
            break;
        case 2:
            lightObject.transform.position = new Vector3(16461.85f, 3078.904f, 16889.93f);
            lightObject.transform.rotation = Quaternion.Euler(15.73243f, 234.3081f, 181.1934f);
            lightComponent.color = new Color(0.698f, 0.698f, 0.698f, 0.5f);
            lightComponent.intensity = 1;
            RenderSettings.fogColor = new Color(0.7294f, 0.7215f, 0.5176f, 1);
            RenderSettings.ambientLight = new Color(0.2666f, 0.2549f, 0.2117f, 1);
            lensFlare.transform.position = new Vector3(18084.65f, 2663.401f, 11781.08f);
            sunLensFlare.active = true;
            domeMat.SetColor("_Color", new Color(0.9411f, 0.9411f, 0.9411f, 1));
            break;
        case 3:
            lightObject.transform.position = new Vector3(16461.85f, 3078.904f, 16889.93f);
            lightObject.transform.rotation = Quaternion.Euler(15.73243f, 234.5376f, 181.235f);
            lightComponent.color = new Color(0.7725f, 0.447f, 0.709f, 0.5f);
            lightComponent.intensity = 1;
            RenderSettings.fogColor = new Color(0.6117f, 0.6274f, 1, 1);
            RenderSettings.ambientLight = new Color(0.349f, 0.4901f, 0.7647f, 1);
            lensFlare.transform.position = new Vector3(18084.65f, 2663.401f, 11781.08f);
            sunLensFlare.active = true;
            domeMat.SetColor("_Color", new Color(1, 1, 1, 1));
            cieloObject.transform.RotateAround(Vector3.zero, Vector3.up, 180);
            lightObject.transform.RotateAround(Vector3.zero, Vector3.up, 180);
            break;
        case 4:
            lightObject.transform.position = new Vector3(11305.35f, 9299.563f, 8471.171f);
            lightObject.transform.rotation = Quaternion.Euler(53.17337f, 235.7906f, 181.9834f);
            lightComponent.color = new Color(0.7294f, 0.7294f, 0.7294f, 1);
            lightComponent.intensity = 1.09f;
            RenderSettings.fogColor = new Color(0.5921f, 0.7098f, 0.949f, 1);
            RenderSettings.ambientLight = new Color(0.2745f, 0.2784f, 0.2941f, 1);
            sunLensFlare.active = false;
            domeMat.SetColor("_Color", new Color(0.7058f, 0.7529f, 0.7725f, 1));
            break;
        case 5:
            lightObject.transform.position = new Vector3(16461.85f, 3078.904f, 16889.93f);
            lightObject.transform.rotation = Quaternion.Euler(25, 234.3081f, 181.1934f);
            lightComponent.color = new Color(0.5137f, 0.4784f, 0.4274f, 0.5f);
            lightComponent.intensity = 1;
            RenderSettings.fogColor = new Color(0.7294f, 0.7215f, 0.5176f, 1);
            RenderSettings.ambientLight = new Color(0.2666f, 0.2549f, 0.2117f, 1);
            lensFlare.transform.position = new Vector3(18084.65f, 2663.401f, 11781.08f);
            sunLensFlare.active = true;
            domeMat.SetColor("_Color", new Color(0.9411f, 0.9411f, 0.9411f, 1));
            // Scenery 2 at index 5 gets a darker light colour. That index comes from weather 2
            // with clouds 1, since 2 + 3 = 5.
            if ((tempSettings != null && tempSettings.selectedScenery == 2 && tempSettings.selectedWeather == 2 && tempSettings.selectedClouds == 1))
            {
                lightComponent.color = new Color(0.3372f, 0.2941f, 0.1451f, 0.5f);
            }

            //FIM IF
            if ((tempSettings == null && lightSetting == 5 && escenario == 2))
            {
                lightComponent.color = new Color(0.3372f, 0.2941f, 0.1451f, 0.5f);
            }

            //FIM IF
            break;
        }

        //FIM SWITCH
        qualitySettings.changeFogColor(selectedWeather);
    }

    //FIM VOID SET LIGHT
    public virtual void setFoliageLight(int val)
    {
        Color light = default(Color);
        Material foliageMat = null;
        Color foliageNoon = new Color(0, 0, 0, 0);
        Color matSunny = new Color(1, 1, 1, 1);
        Color matCloudy = new Color(0.2705f, 0.2705f, 0.2705f, 0);
        Color foliageDawn = new Color(0, 0, 0, 0);
        Color matSunnyDawn = new Color(1, 1, 1, 1);
        Color matCloudyDawn = new Color(0.2705f, 0.2705f, 0.2705f, 0);
        switch (val)
        {
        case 0:
            light = foliageNoon;
            break;
        case 1:
            light = matSunny;
            break;
        case 2:
            light = matCloudy;
            break;
        case 3:
            light = foliageDawn;
            break;
        case 4:
            light = matSunnyDawn;
            break;
        case 5:
            light = matCloudyDawn;
            break;
        }
    }

    //FIM SWITCH
    //FIM VOID SETFOLIAGELIGHT
    public virtual void Update()
    {
    }

    public virtual void applySettings()
    {
        // Quality 1 turns fog off. Level 2 adds fog, 3 adds glow, and 4 adds hard shadows on the
        // main light. Any other value changes nothing.
        switch (qualitySetting)
        {
        case 1:
            RenderSettings.fog = false;
            qualitySettings.glowOff();
            qualitySettings.fogOff();
            disableShadows();
            break;
        case 2:
            RenderSettings.fog = true;
            qualitySettings.glowOff();
            qualitySettings.fogOn();
            disableShadows();
            break;
        case 3:
            RenderSettings.fog = true;
            qualitySettings.glowOn();
            qualitySettings.fogOn();
            disableShadows();
            break;
        case 4:
            RenderSettings.fog = true;
            qualitySettings.glowOn();
            qualitySettings.fogOn();
            enableShadows();
            break;
        }
    }

    //FIM SWITCH
    //FIM VOID APPLYSETTINGS
    public virtual void disableShadows()
    {
        // Shadows change only on lightComponent, so Start must fetch it first.
        lightComponent.shadows = LightShadows.None;
    }

    public virtual void enableShadows()
    {
        lightComponent.shadows = LightShadows.Hard;
    }

    //FIM VOID ENABLESHADOWS
    public virtual void Main()
    {
    }
}
