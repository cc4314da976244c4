// The Player's builder for level 2, the flight, and the prefabs GameLoader loads from Resources: the four
// aircraft in their liveries, the four domes, the three scenery settings with their airports, the mission
// sphere and gate and the message prefab.
using System;
using System.Linq;
using UnityEngine;

public static partial class Levels
{
    /// <summary>
    /// Rows are indexed by aircraft index, the same index AircraftFolders and ConfigNames use. Rows
    /// differ in length (three, three, three and two), so the loops read each row's Length rather
    /// than a fixed count.
    /// </summary>
    static readonly string[][] LiveryNames =
    {
        new[] { "NEWC185FYellow", "NEWC185FRed", "NEWC185FGreen" },
        new[] { "NEWWACOBlack", "NEWWACORed", "NEWWACOYellow" },
        new[] { "NEWC337HBlue", "NEWC337HMilitary", "NEWC337HRed" },
        new[] { "NEWPittsRed", "NEWPittsBlue" },
    };
    /// <summary>
    /// Each name is both the folder under Prefab/Aircraft and the name of the model child in
    /// BuildAircraft. All four arrays here must keep the same aircraft order.
    /// </summary>
    static readonly string[] AircraftFolders = { "C185F", "Waco", "C337H", "Pitts" };
    /// <summary>
    /// A dome's name is its Resources file name and also the name of its material in BuildDome.
    /// </summary>
    static readonly string[] DomeNames = { "SunnyDusk", "SunnyNoon", "CloudyDusk", "CloudyNoon" };
    /// <summary>
    /// Copied into AircraftConfig.aircraftName, by the same aircraft index as the folders.
    /// </summary>
    static readonly string[] ConfigNames = { "C185", "WACO", "C337H", "Pitts" };

    /// <summary>Where the second airport lies from the first, in world units (ahead of the parked aircraft).</summary>
    public static readonly Vector3 AirportBOffset = new Vector3(0, 0, -5000);

    /// <summary>
    /// Registers every aircraft-and-livery pair, every dome and every scenery under its Resources
    /// path. With the rows above, that is eleven aircraft prefabs, four domes and three sceneries.
    /// </summary>
    static void BuildFlightPrefabs()
    {
        // The bound of 4 must match the row count of LiveryNames and the lengths of
        // AircraftFolders and ConfigNames. Each pair's path is Prefab/Aircraft/, then the folder,
        // a slash and the livery name.
        for (int a = 0; a < 4; a++)
            for (int l = 0; l < LiveryNames[a].Length; l++)
                Host.RegisterPrefab("Prefab/Aircraft/" + AircraftFolders[a] + "/" + LiveryNames[a][l], BuildAircraft(a, LiveryNames[a][l]));
        // A dome needs no index, because its name alone gives both its path and its material.
        foreach (string dome in DomeNames) Host.RegisterPrefab("Prefab/Domes/" + dome, BuildDome(dome));
        // For s = 0 to 2, the letter appears twice in the path, as folder and as file. For
        // example, s = 1 gives Prefab/Sceneries/SceneryB/ScenarioSettingsB.
        for (int s = 0; s < 3; s++)
        {
            // Substring(s, 1) maps 0, 1 and 2 to A, B and C. For s of 3 or more, Substring throws.
            string letter = "ABC".Substring(s, 1);
            Host.RegisterPrefab("Prefab/Sceneries/Scenery" + letter + "/ScenarioSettings" + letter, BuildScenery(s));
        }
    }

    /// <summary>
    /// Creates the named object under parent through Obj and then sets its local position. All
    /// positions passed to Child below are therefore relative to the parent's origin, not to the
    /// world.
    /// </summary>
    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject go = Obj(name, parent);
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>
    /// The index picks the folder, the config name and which features are on. The livery name names
    /// the root, its repaint texture and its materials.
    /// </summary>
    static GameObject BuildAircraft(int index, string name)
    {
        GameObject root = Obj(name);
        root.tag = "Aircraft";
        // A kinematic body without gravity is not moved by forces or gravity.
        var body = root.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.isKinematic = true;

        // The engine child has its own AudioSource. It is handed to AircraftAnimations as engine
        // further down.
        GameObject engine = Child(root, "Engine", new Vector3(0, 1, 2));
        engine.AddComponent<AudioSource>();
        // The model child, named after the folder, holds the animation, AnimationSlider and the
        // collision parts. AircraftAnimations reaches it as aircraftAnim.
        GameObject model = Child(root, AircraftFolders[index], Vector3.zero);
        var animation = model.AddComponent<Animation>();
        // Each clip's second argument is 2f for Gear and Flaps and 1f for every other clip.
        foreach (string clip in new[] { "Gear", "GearBounce", "Flaps", "Propeller", "WheelLeft", "WheelRight", "WheelBack",
            "AileronsBankLeft", "AileronsBankRight", "ElevatorUp", "ElevatorDown", "RudderLeft", "RudderRight" })
            animation.AddClip(new AnimationClip(clip, clip == "Gear" || clip == "Flaps" ? 2f : 1f), clip);
        Add<AnimationSlider>(model);
        // Only aircraft 0 gets the model's extra AudioSource and a CollisionDetection with the
        // gearButton clip.
        if (index == 0)
        {
            model.AddComponent<AudioSource>();
            Add<CollisionDetection>(model).aircraftSounds = new[] { new AudioClip("gearButton") };
        }

        // wheels and airframe parts that touch the world; the aircraft's own box collects mission objects
        foreach (string wheel in new[] { "rueda_der", "rueda_izq", "ruedita" })
        {
            // The wheel's x is 1.2 for rueda_der, -1.2 for rueda_izq and 0 for ruedita. Its z is
            // -4 for ruedita and 0.5 for the other two, and y is -0.3 for all three.
            GameObject w = Child(model, wheel, new Vector3(wheel == "rueda_der" ? 1.2f : wheel == "rueda_izq" ? -1.2f : 0, -0.3f, wheel == "ruedita" ? -4 : 0.5f));
            var sc = w.AddComponent<SphereCollider>();
            // As triggers, these spheres report overlaps instead of blocking.
            sc.radius = 0.4f; sc.isTrigger = true;
            Add<WheelCollision>(w);
        }
        foreach (string part in new[] { "RightWingOuter", "RightWingOuter(Mirror)", "Rudder", "TailFinRight" })
        {
            // The two RightWing parts sit at x = 5, or -5 for the (Mirror) one, with z = 0. Rudder
            // and TailFinRight sit on the centre line at z = -4.5. All four parts are 1.5 up.
            bool wing = part.StartsWith("RightWing");
            GameObject p = Child(model, part, new Vector3(wing ? (part.EndsWith("(Mirror)") ? -5 : 5) : 0, 1.5f, wing ? 0 : -4.5f));
            var sc = p.AddComponent<SphereCollider>();
            sc.radius = 0.5f; sc.isTrigger = true;
            Add<CollisionTest>(p);
        }
        // the upper wing sits one level deeper: its part forwards to the hierarchy's root
        GameObject upperWing = Child(model, "UpperWing", new Vector3(0, 2.5f, 0));
        GameObject upper = Child(upperWing, "RightWingOuterUpper", new Vector3(5, 0, 0));
        var uc = upper.AddComponent<SphereCollider>();
        uc.radius = 0.5f; uc.isTrigger = true;
        Add<CollisionGreatGrandParent>(upper);
        // Unlike the parts above, this 4 by 1 by 4 trigger box hangs from the root, not from the
        // model.
        GameObject box = Child(root, "CollisionBox", new Vector3(0, 2, 0));
        var bc = box.AddComponent<BoxCollider>();
        bc.size = new Vector3(4, 1, 4); bc.isTrigger = true;
        Add<CollisionTestParent>(box);
        // The inner wing carries only an AudioSource and has no collider.
        GameObject wingInner = Child(model, "RightWingInner", new Vector3(2, 1.5f, 0));
        wingInner.AddComponent<AudioSource>();

        GameObject exterior = Child(root, "Pilot", new Vector3(0, 1.4f, 0));
        GameObject cockpit = Child(root, "Cockpit", new Vector3(0, 1.4f, 0.5f));

        var config = Add<AircraftConfig>(root);
        config.aircraftName = ConfigNames[index];
        // GameLoader turns the aircraft 180 degrees and then by pivotRot: the flight model starts facing north
        config.PtrAirData.pivotRot = new Vector3(0, 180, 0);
        // Positions are paired by index with the rotations on the next line, so both arrays must
        // stay the same length.
        config.aircraftCamerasPos = new[] { new Vector3(0.2f, 1.7f, -0.1f), new Vector3(2.8f, 1f, -1.5f), new Vector3(1.7f, 1.2f, 3.8f), new Vector3(-3f, 3.2f, -4.2f), new Vector3(2.2f, 2.7f, 3.1f) };
        config.aircraftCamerasRot = new[] { new Vector3(351, 215, 0), new Vector3(359, 300, 351), new Vector3(351, 215, 0), new Vector3(22, 36, 0), new Vector3(25, 215, 0) };
        // Gear is on for aircraft 0 and 2, flaps for every aircraft but 3, and smoke only for 3.
        // AircraftAnimations copies gear and flaps from here, so the two stay in step.
        config.gearAvailable = index == 0 || index == 2;
        config.flapsAvailable = index != 3;
        config.smokeAvailable = index == 3;
        config.exteriorObjects = new[] { exterior };
        config.vcObjects = new[] { cockpit };
        config.aircraftSounds = new[] { new AudioClip("engine") };
        config.commonAircraftSounds = new[] { new AudioClip("wind") };
        // The single repaint is the texture named after the livery itself.
        config.aircraftRepaints = new Texture[] { Tex(name) };

        // ChangeCamerasFINAL.setAircraft looks this component up by name on the object it is
        // given. It then calls setVCsound or setRPMsound as the camera changes.
        var anims = Add<AircraftAnimations>(root);
        anims.engine = engine; anims.aircraftAnim = model;
        anims.gearAvailable = config.gearAvailable; anims.flapsAvailable = config.flapsAvailable;
        anims.aircraftSounds = new[] { new AudioClip("gear"), new AudioClip("flaps") };

        var materials = Add<AircraftMaterials>(root);
        // The Body, Wings, Cone and Shadow suffixes are appended to the livery name, so each
        // livery brings its own set.
        materials.aircraftMaterialsList = new[] { new Material(name + "Body"), new Material(name + "Wings") };
        materials.aircraftCone = new[] { new Material(name + "Cone") };
        materials.shadowTexture = Tex(name + "Shadow");

        Add<Avion>(root);
        return root;
    }

    /// <summary>
    /// The dome's renderer uses a material of the dome's own name. Its LensFlare child sits 500 up
    /// and 1000 along z, and LensFlareSUN sits at that child's origin.
    /// </summary>
    static GameObject BuildDome(string name)
    {
        GameObject dome = Obj(name);
        dome.AddComponent<Renderer>().material = new Material(name);
        Add<DomeFollow>(dome);
        GameObject flare = Child(dome, "LensFlare", new Vector3(0, 500, 1000));
        Child(flare, "LensFlareSUN", Vector3.zero);
        return dome;
    }

    /// <summary>An airport whose runway and windsock lie at offset from the airport's origin; the windsock
    /// ("catavientos", tag Airport, EnemyAI) marks where it is.</summary>
    static GameObject BuildAirport(string name, Vector3 offset, bool airportB)
    {
        // airports are instantiated turned 270 degrees about x: local z is world up, local y is world -z
        GameObject airport = Obj(name);
        // Converts a world offset into the turned frame: local x = x, local y = -z, local z = y.
        // For example, AirportBOffset (0, 0, -5000) becomes (0, 5000, 0).
        Vector3 local = new Vector3(offset.x, -offset.z, offset.y);
        // The runway sits half a unit lower along local z, which is world up. Its box is 1500 long
        // along local y, which lies along world z, the axis the second airport is offset on.
        GameObject runway = Child(airport, "pista", local + new Vector3(0, 0, -0.5f));
        var bc = runway.AddComponent<BoxCollider>();
        bc.size = new Vector3(40, 1500, 1);
        // The windsock sits 30 along local x. Its EnemyAI is told whether this airport is the
        // second one.
        GameObject windsock = Child(airport, "catavientos", local + new Vector3(30, 0, 0));
        windsock.tag = "Airport";
        Add<EnemyAI>(windsock).airportB = airportB;
        // Two tree groups sit at local x of -60 and -80, both tagged Hideable.
        for (int i = 0; i < 2; i++)
            Child(airport, "Trees" + i, local + new Vector3(-60 - 20 * i, 0, 0)).tag = "Hideable";
        return airport;
    }

    /// <summary>
    /// TerrainGenerator reads the textures built here in three ways: baseTextures by a positive
    /// cell value, extraTextures by a negative one, and objectTextures by a mountain's texture
    /// number minus one.
    /// </summary>
    static GameObject BuildScenery(int s)
    {
        GameObject scenery = Obj("ScenarioSettings" + "ABC".Substring(s, 1));
        var st = Add<SceneryStructure>(scenery);
        st.sceneryNumber = s;
        st.baseTextures = Texs("ground" + s + "_", 4);
        // In a mountain's shape, texture number 1 is the first rock texture of this scenery.
        st.objectTextures = Texs("rock" + s + "_", 3);
        // a field cell redraws until it differs from all four neighbours: five textures always leave one
        st.extraTextures = Texs("field" + s + "_", 5);
        // TerrainGenerator picks a mountain by the selector in its coordinates from these five
        // shapes. When patternType is 1, it uses the two big ones instead.
        st.smallObjects = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            st.smallObjects[i] = Obj("Mountain" + s + "_" + i);
            st.smallObjects[i].AddComponent<Renderer>().material = new Material("mountain");
        }
        st.bigObjects = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            st.bigObjects[i] = Obj("BigMountain" + s + "_" + i);
            st.bigObjects[i].AddComponent<Renderer>().material = new Material("mountain");
        }
        // The LOD arrays reuse the same objects, so each mountain has a single detail level.
        st.smallObjectsLOD = st.smallObjects; st.bigObjectsLOD = st.bigObjects;
        // Airport A lies at the origin and B at AirportBOffset. Only B's EnemyAI gets airportB
        // set.
        st.airports = new[] { BuildAirport("Airport" + s + "A", Vector3.zero, false), BuildAirport("Airport" + s + "B", AirportBOffset, true) };
        // prefabs only the scenery's fields reach: registered under their own names to keep them out of the scene
        foreach (GameObject g in st.smallObjects) Host.RegisterPrefab("scenery/" + g.name, g);
        foreach (GameObject g in st.bigObjects) Host.RegisterPrefab("scenery/" + g.name, g);
        foreach (GameObject g in st.airports) Host.RegisterPrefab("scenery/" + g.name, g);
        return scenery;
    }

    /// <summary>
    /// The gate's trigger radius is 30 and the sphere's is 20. Each gets one arrow 25 above and one
    /// 25 below, both with ArrowAnimationRot, and the object is registered under mission/ with its
    /// name.
    /// </summary>
    static GameObject BuildMissionObject(string name, bool gate)
    {
        GameObject go = Obj(name);
        var sc = go.AddComponent<SphereCollider>();
        sc.radius = gate ? 30 : 20; sc.isTrigger = true;
        var collector = Add<SphereCollector>(go);
        collector.gate = gate;
        collector.arrowUp = Child(go, "ArrowUp", new Vector3(0, 25, 0));
        collector.arrowDown = Child(go, "ArrowDown", new Vector3(0, -25, 0));
        Add<ArrowAnimationRot>(collector.arrowUp);
        Add<ArrowAnimationRot>(collector.arrowDown);
        Host.RegisterPrefab("mission/" + name, go);
        return go;
    }

    /// <summary>
    /// Builds the flight scene object by object and wires every reference by hand.
    /// </summary>
    static void BuildFlight()
    {
        BuildFlightPrefabs();
        GameObject message = Obj("Message");
        Add<MessageManager>(message);
        Host.RegisterPrefab("hud/Message", message);

        // world
        GameObject lightObject = Obj("Light");
        lightObject.AddComponent<Light>();
        GameObject ground = Obj("PlaneSuelo");
        ground.AddComponent<Renderer>().material = new Material("ground");
        GameObject terrain = Obj("Terrain");
        Add<TerrainGenerator>(terrain);
        var tiles = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            tiles[i] = Obj("TerrainTile" + i);
            // i % 3 gives the column and i / 3 the row, each shifted by 1.5 tiles of 1200. Tile 0
            // sits at (-1800, 0, -1800) and tile 8 at (600, 0, 600), so tile centres run -1200, 0
            // and 1200 around the origin. TerrainShifter is given the same 1200 and 3.
            tiles[i].transform.position = new Vector3((i % 3 - 1.5f) * 1200, 0, (i / 3 - 1.5f) * 1200);
            Add<TerrainGenerator>(tiles[i]);
            // a material a cell, for the 12x12 cell textures
            tiles[i].AddComponent<Renderer>().materials = Enumerable.Range(0, 144).Select(c => new Material("cell")).ToArray();
        }
        GameObject patterns = Obj("PatternSetter");
        Add<PatternSetter>(patterns).terrain = tiles;
        GameObject shifter = Obj("TerrainShifter");
        var ts = Add<TerrainShifter>(shifter);
        ts.terrainTiles = tiles; ts.tileSize = 1200; ts.tilesPerSide = 3;

        GameObject blob = Obj("BlobShadow");
        var projector = blob.AddComponent<Projector>();
        projector.material = new Material("blobShadow");
        Add<FollowShadow>(blob);

        GameObject sounds = Obj("AircraftSounds");
        sounds.AddComponent<AudioSource>();
        Add<AircraftSounds>(sounds).aircraftSounds = new[] { new AudioClip("flaps"), new AudioClip("gear") };

        // cameras: ChangeCamerasFINAL steps through them in this order
        GameObject changer = Obj("CameraChanger");
        // Index 2 is the tail camera and index 3 the cockpit, matching ChangeCamerasFINAL's
        // defaults of tailCamera 2 and vcCamera 3.
        string[] camNames = { "CameraMain", "CameraFirst", "CameraTail", "CameraVC", "CameraWing", "CameraNose", "CameraBeacon", "CameraFlyBy" };
        var cams = new GameObject[camNames.Length];
        for (int i = 0; i < cams.Length; i++)
        {
            cams[i] = Obj(camNames[i]);
            // Only the first camera starts enabled, and every camera gets an AudioSource.
            cams[i].AddComponent<Camera>().enabled = i == 0;
            cams[i].AddComponent<AudioSource>();
        }
        cams[0].tag = "MainCamera";
        cams[0].transform.position = new Vector3(0, 5, 15);
        Add<MouseOrbit>(cams[0]);
        Add<PinchAndDrag>(cams[0]);
        // Cameras 1 to 6 get CameraDrag, but the fly-by camera does not. Camera 3 also gets
        // MouseCameraDrag, and CameraDrag returns early wherever that component is present.
        for (int i = 1; i <= 6; i++) Add<CameraDrag>(cams[i]);
        Add<MouseCameraDrag>(cams[3]);
        var flyBy = Add<CameraFlyBy>(cams[7]);
        flyBy.thisCamera = cams[7].transform;
        flyBy.source = cams[7].audio;
        flyBy.originalCameraPosition = Obj("FlyByStart").transform;
        // The main and cockpit cameras carry GlowEffect and GlobalFog, which are the two fogs
        // changeFogColor recolours.
        GameObject glow1 = cams[0], glow2 = cams[3];
        foreach (GameObject g in new[] { glow1, glow2 }) { Add<GlowEffect>(g); Add<GlobalFog>(g); }

        GameObject mapCam = Obj("CameraMap");
        mapCam.transform.position = new Vector3(0, 2000, 0);
        mapCam.transform.rotation = Quaternion.Euler(90, 0, 0);
        // The map camera starts disabled. toggleMapCam swaps it with the selected camera and
        // toggles its Radar.
        mapCam.AddComponent<Camera>().enabled = false;
        mapCam.AddComponent<AudioSource>().clip = new AudioClip("crash");
        Add<Radar>(mapCam);
        Add<FollowObject>(mapCam);

        var ccf = Add<ChangeCamerasFINAL>(changer);
        // The cameras are kept in cams order, so ChangeCamerasFINAL's indexes equal those in
        // camNames.
        ccf.cameras = Array.ConvertAll(cams, c => c.camera);
        ccf.mapCamera = mapCam.camera;
        ccf.glowObject1 = glow1; ccf.glowObject2 = glow2;

        // joysticks, HUD and menus
        GameObject joyLeft = Obj("ModifiedJoystickLEFT");
        // a knob of no size of its own: externalStart then centres the touch zone on the joystick area
        joyLeft.AddComponent<GUITexture>();
        // CameraDrag checks each ModifiedJoystick's lastFingerId, so a finger held by a stick
        // turns no camera.
        Add<ModifiedJoystick>(joyLeft);
        GameObject joyRight = Obj("ModifiedJoystickRIGHT");
        joyRight.AddComponent<GUITexture>();
        // Only the right stick sets rightJoystick.
        Add<ModifiedJoystick>(joyRight).rightJoystick = true;

        GameObject manager = Obj("GameManager");
        GameObject left = Obj("GameMenuLeft");
        GameObject right = Obj("GameMenuRight");
        // Settings, pause and tutorial are built with false as Obj's third argument, unlike the
        // other menu objects.
        GameObject settingsMenu = Obj("GameSettingsMenu", null, false);
        GameObject pause = Obj("PauseMenu", null, false);
        GameObject tutorial = Obj("Tutorial", null, false);
        GameObject exit = Obj("ExitGame");
        GameObject missions = Obj("Missions");

        var gm = Add<GameManager>(manager);
        gm.camMap = mapCam; gm.leftJoystick = joyLeft; gm.rightJoystick = joyRight; gm.menuPause = pause;
        gm.terrainObjects = tiles; gm.cameraChanger = changer;
        gm.objectCollection = new Transform[17];
        var world = new GameObject[] { terrain, lightObject, ground, patterns, shifter };
        // The first nine entries are the tiles and the next five are the world objects. For
        // example, i = 9 gives terrain and i = 13 gives shifter.
        for (int i = 0; i < 14; i++) gm.objectCollection[i] = i < 9 ? tiles[i] .transform : world[i - 9].transform;

        left.AddComponent<AudioSource>();
        var gl = Add<GameMenuLeft>(left);
        gl.menuJoystick = joyLeft; gl.message = message; gl.changeCameras = changer; gl.mapCamera = mapCam.camera;
        gl.menuPause = pause; gl.menuGameRight = right;
        Add<SmallRadar>(left).enabled = false;   // the map button's first press turns it on

        right.AddComponent<AudioSource>();
        var gr = Add<GameMenuRight>(right);
        gr.menuJoystick = joyRight; gr.joyRight = joyRight;
        // The menu gets three flap position textures and four gear position textures.
        gr.flapPosTextures = Texs("flapPos", 3);
        gr.gearPosTextures = Texs("gearPos", 4);

        var gs = Add<GameSettingsMenu>(settingsMenu);
        gs.menuLeftObject = left; gs.leftJoystick = joyLeft; gs.lightObject = lightObject; gs.cameraChangerObject = changer;
        gs.menuPause = pause; gs.menuGameManager = manager;

        var pm = Add<PauseMenu>(pause);
        pm.exitGame = exit; pm.menuGameLeft = left; pm.menuGameRight = right; pm.menuSettings = settingsMenu; pm.tutorialObj = tutorial;

        var tu = Add<Tutorial>(tutorial);
        tu.menuPause = pause; tu.menuGameLeft = left; tu.menuGameRight = right;

        // The exit object is PauseMenu's exitGame. Its ScreenFadeInOut loads level 0 once the fade
        // completes.
        Add<ScreenFadeInOut>(exit);

        var mm = Add<MissionModule>(missions);
        // The sphere comes first and the gate second, with trigger radii of 20 and 30.
        mm.missionPrefabs = new[] { BuildMissionObject("MissionSphere", false), BuildMissionObject("MissionGate", true) };

        // the loader last: its Start initializes everything above
        var loader = Add<GameLoader>(Obj("GameLoader"));
        loader.cameraChangerObject = changer; loader.lightObject = lightObject;
        loader.subSueloMats = new[] { new Material("groundA"), new Material("groundB"), new Material("groundC") };
        loader.patternSetters = new[] { patterns };
        // Tile i lands at slot 3 + i, so the array holds twelve entries.
        loader.movableObjectsDown = new GameObject[3 + tiles.Length];
        for (int i = 0; i < tiles.Length; i++) loader.movableObjectsDown[3 + i] = tiles[i];
        // The sound object and cameras 1 to 6 go here. The main, fly-by and map cameras are not
        // among them.
        loader.childrenForAircraft = new[] { sounds, cams[1], cams[2], cams[3], cams[4], cams[5], cams[6] };
        loader.flapSounds = new[] { new AudioClip("flaps"), new AudioClip("flapsC337H") };
        loader.blobObject = blob; loader.blobObjectShadowMat = projector.material;
        loader.cameraMainObject = cams[0]; loader.cameraFirstObject = cams[1]; loader.cameraTailObject = cams[2];
        loader.cameraVCObject = cams[3]; loader.vcCam = cams[3]; loader.cameraWingObject = cams[4]; loader.cameraNoseObject = cams[5];
        loader.cameraBeaconObject = cams[6]; loader.cameraFlyByObject = cams[7]; loader.cameraMapObject = mapCam;
        // Listed as cockpit, wing, nose, tail and beacon, which is not camNames order.
        loader.camerasToReset = new[] { cams[3], cams[4], cams[5], cams[2], cams[6] };
        loader.gameManagerObject = manager; loader.menuLeftObject = left; loader.menuRightObject = right;
        loader.menuSettingsObject = settingsMenu; loader.shifterObject = shifter; loader.terrainObject = terrain;
        loader.missionModuleObject = missions;
    }
}
