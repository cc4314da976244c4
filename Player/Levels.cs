// The Player's level and prefab builders: what each of the game's three levels holds (0 menus, 1 loading
// screen, 2 flight) and the prefabs GameLoader loads from Resources. Art is blank placeholder textures named
// after their fields; objects are created in the order their Start needs; menus opened later start inactive.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Levels
{
    /// <summary>
    /// Each of the three level numbers is paired with the method that builds its objects. A builder
    /// runs only when its level is loaded, so nothing is created here.
    /// </summary>
    public static void Register()
    {
        Host.RegisterLevel(0, BuildMenus);
        Host.RegisterLevel(1, BuildLoading);
        Host.RegisterLevel(2, BuildFlight);
    }

    // ---- helpers ----

    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        // Parenting uses worldPositionStays false, so a child's local position and rotation stay
        // at their defaults under its parent. The object is switched active or inactive only after
        // it is placed.
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>Adds a component and fills its unset inspector fields: textures, styles, sounds.</summary>
    public static T Add<T>(GameObject go) where T : Component
    {
        // The component is added first and filled straight after. Any field the caller assigns on
        // the returned value afterwards overrides the placeholder that Fill put there.
        T c = go.AddComponent<T>();
        Fill(c);
        return c;
    }

    public static void Fill(Component c)
    {
        // Only public instance fields of the component's own classes are looked at, and a field
        // that already holds a value is left alone. Field initialisers and earlier assignments
        // therefore survive, and a second Fill changes nothing. Array fields such as Texture[]
        // match none of the three types below and stay null, which is why the builders fill
        // texture arrays themselves with Texs. A Texture field named gaugesTexture, for example,
        // gets a 192x192 placeholder of that name.
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.DeclaringType.Namespace == "UnityEngine" || f.GetValue(c) != null) continue;
            if (f.FieldType == typeof(Texture) || f.FieldType == typeof(Texture2D)) f.SetValue(c, Tex(f.Name));
            else if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle { name = f.Name });
            else if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip(f.Name));
        }
    }

    /// <summary>Sizes for fields the rules by name do not fit, so every layout lies on a 1280x800 screen.</summary>
    static readonly Dictionary<string, int[]> Sizes = new Dictionary<string, int[]>
    {
        { "textureClose", new[] { 192, 192 } },          // dialog and tutorial OK/Close
        { "backWarnTexture", new[] { 1280, 160 } },      // in-flight quality warning
        { "textureArrow", new[] { 192, 192 } },          // the tutorial's pointer
        // the right menu's sliders are laid out from the panel's width: at this size the trim ball starts near neutral
        { "RightMenuBack", new[] { 420, 1380 } }, { "ballTexture", new[] { 128, 128 } },
        { "buttonTexture", new[] { 420, 120 } },         // one row of the right menu's panel
        { "weatherSelector", new[] { 48, 48 } },         // the scenery menu's weather rows
        { "cloudyTexture", new[] { 160, 160 } }, { "sunnyTexture", new[] { 160, 160 } }, { "cloudsTexture", new[] { 176, 176 } },
        { "gaugesTexture", new[] { 192, 192 } }, { "gearTexture", new[] { 192, 192 } }, { "smokeTexture", new[] { 192, 192 } },
    };

    /// <summary>A blank placeholder: backgrounds and masks are screen-sized, dialog panels wide, boxes large, selectors small, the rest button-sized.</summary>
    public static Texture2D Tex(string name)
    {
        int[] size;
        // An exact name in Sizes wins over the substring rules below, which are tried in order on
        // the lower-cased name. weatherSelector is 48x48 from the table, not 64x64 from the
        // selector rule. menuBackground0 falls to the background rule and is 1843x1152, and
        // paintJobWaco0 matches nothing and is 256x256.
        if (Sizes.TryGetValue(name, out size)) return new Texture2D(name, size[0], size[1]);
        string n = name.ToLowerInvariant();
        if (n.Contains("backgrd")) return new Texture2D(name, 1536, 800);
        if (n.Contains("background") || n.Contains("mask") || n.Contains("shade"))
            return new Texture2D(name, 1843, 1152);
        if (n.Contains("box")) return new Texture2D(name, 1400, 1000);
        if (n.Contains("selector") || n.Contains("tick")) return new Texture2D(name, 64, 64);
        return new Texture2D(name, 256, 256);
    }

    public static Texture2D[] Texs(string name, int count)
    {
        var a = new Texture2D[count];
        // Each name is the base with the index appended, so Texs("paintJobWaco", 3) gives
        // paintJobWaco0, paintJobWaco1 and paintJobWaco2. A count of zero gives an empty array.
        for (int i = 0; i < count; i++) a[i] = Tex(name + i);
        return a;
    }

    // ---- level 0: menus ----

    static readonly string[] AircraftNames = { "C185F", "Waco", "C337H", "Pitts" };
    /// <summary>
    /// The number of paint schemes for the aircraft at the same index of AircraftNames: the Pitts
    /// gets two textures of each kind and the others three.
    /// </summary>
    static readonly int[] Liveries = { 3, 3, 3, 2 };
    static readonly string[] SceneryNames = { "SceneryA", "SceneryB", "SceneryC" };

    static void BuildMenus()
    {
        // Settings is added only when no active object is named GameSettings, so building a level
        // while one exists does not add a second.
        if (GameObject.Find("GameSettings") == null) Add<Settings>(Obj("GameSettings"));

        GameObject cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();

        GameObject background = Obj("Background");
        // GUITexture is an engine component, so it is added directly and left unfilled. The menus
        // below reach it through background.guiTexture.
        background.AddComponent<GUITexture>();
        Add<MainMenuBackgroundSize>(background);
        Add<TextureResolution>(background);

        var aircraft = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            aircraft[i] = Obj("Aircraft" + AircraftNames[i]);
            var info = Add<AircraftInfoC>(aircraft[i]);
            // Both arrays are assigned whole because Fill leaves array fields null. For the Waco,
            // Liveries[1] is 3, so it gets paintJobWaco0 to 2 and aircraftWaco0 to 2, each
            // 256x256.
            info.paintJobTextures = Texs("paintJob" + AircraftNames[i], Liveries[i]);
            info.aircraftTextures = Texs("aircraft" + AircraftNames[i], Liveries[i]);
            info.purchased = i == 0;
            // Only the first aircraft starts purchased. Gear is on for indices 0 and 2 (C185F and
            // C337H), and smoke only for index 3, the Pitts.
            info.gauges = true; info.gear = i == 0 || i == 2; info.smoke = i == 3;
            info.text = "The " + AircraftNames[i] + ".";
        }
        var scenery = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            scenery[i] = Obj("Scenery" + SceneryNames[i]);
            var info = Add<SceneryInfo>(scenery[i]);
            // The trailing underscore separates the scenery name from the index, giving names such
            // as scenerySceneryA_0, which match no size rule and are 256x256.
            info.sceneryTextures = Texs("scenery" + SceneryNames[i] + "_", 3);
            info.weatherTextures = Texs("weather" + SceneryNames[i] + "_", 3);
            info.purchased = i == 0;
            info.text = "Flying over " + SceneryNames[i] + ".";
            info.sceneryName = SceneryNames[i];
        }

        // All five menu objects exist before any menu component is added, because each menu is
        // handed references to the menus it switches to. Only MainMenu starts active.
        GameObject main = Obj("MainMenu");
        GameObject settingsMenu = Obj("SettingsMenu", null, false);
        GameObject customize = Obj("CustomizeFlightMenu", null, false);
        GameObject aircraftMenu = Obj("MenuSelectAircraft", null, false);
        GameObject sceneryMenu = Obj("MenuSelectScenery", null, false);

        main.AddComponent<AudioSource>();
        var mm = Add<MainMenu>(main);
        mm.cam = cam.camera; mm.guiTextureBackground = background.guiTexture; mm.backgroundTextures = Texs("menuBackground", 1);
        mm.aircraft = aircraft; mm.scenery = scenery; mm.menuCustomize = customize; mm.menuSettings = settingsMenu;
        mm.alphaValue = 0; mm.sceneStarting = true;

        settingsMenu.AddComponent<AudioSource>();
        var sm = Add<SettingsMenu>(settingsMenu);
        sm.cam = cam.camera; sm.guiTextureBackground = background.guiTexture; sm.backgroundTextures = Texs("settingsBackground", 1);
        sm.menuMain = main;

        customize.AddComponent<AudioSource>();
        var cm = Add<CustomizeFlightMenu>(customize);
        cm.cam = cam.camera; cm.guiTextureBackground = background.guiTexture; cm.backgroundTextures = Texs("customizeBackground", 1);
        cm.menuMain = main; cm.menuAircraft = aircraftMenu; cm.menuScenery = sceneryMenu;

        aircraftMenu.AddComponent<AudioSource>();
        Add<SwipeControl>(aircraftMenu);
        var am = Add<MenuSelectAircraft>(aircraftMenu);
        am.cam = cam.camera; am.guiTextureBackground = background.guiTexture; am.backgroundTextures = Texs("aircraftBackground", 1);
        am.aircraft = aircraft; am.menuCustomize = customize;
        Add<ImageDisplay>(aircraftMenu);

        sceneryMenu.AddComponent<AudioSource>();
        Add<SwipeControl>(sceneryMenu);
        var scm = Add<MenuSelectScenery>(sceneryMenu);
        scm.cam = cam.camera; scm.guiTextureBackground = background.guiTexture; scm.backgroundTextures = Texs("sceneryBackground", 1);
        scm.sceneries = scenery; scm.menuCustomize = customize;
        var ids = Add<ImageDisplayScenery>(sceneryMenu);
        // imgPrev stays an array of three nulls, while img and imgNext both start at the first
        // scenery texture of each scenery. The cast holds because Texs builds only Texture2D.
        ids.img = new Texture2D[3]; ids.imgNext = new Texture2D[3]; ids.imgPrev = new Texture2D[3];
        for (int i = 0; i < 3; i++)
            ids.img[i] = ids.imgNext[i] = (Texture2D)scenery[i].GetComponent<SceneryInfo>().sceneryTextures[0];

        Add<GUIMask>(Obj("GUIMask"));
    }

    // ---- level 1: loading screen ----

    static void BuildLoading()
    {
        if (GameObject.Find("GameSettings") == null) Add<Settings>(Obj("GameSettings"));
        GameObject loading = Obj("LoadingScreen");
        // The loading screen is placed at the middle of the screen, reading the GUITexture's
        // position as viewport coordinates as Unity does.
        loading.transform.position = new Vector3(0.5f, 0.5f, 0);
        var gt = loading.AddComponent<GUITexture>();
        // The texture is set by hand because the GUITexture is added with AddComponent rather than
        // Add. Fill would skip its fields anyway, since they are declared in UnityEngine.
        gt.texture = new Texture2D("loadingBackground", 512, 512);
        var ls = Add<LoadingScreen>(loading);
        // Level 2 is the flight level paired with BuildFlight in Register.
        ls.sceneToLoad = 2;
    }
}
