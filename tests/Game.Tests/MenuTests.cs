// The menus and the loading screen, through level 0 and level 1 as the Player builds them.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    static Settings Settings() { return World.Get<Settings>("GameSettings"); }

    /// <summary>
    /// Open waits three seconds so the main menu has faded in before the click. It then waits three
    /// more so the main menu has faded out and the named menu exists; Single fails unless the
    /// button is drawn once.
    /// </summary>
    static void Open(World w, string button, string menu)
    {
        w.Seconds(3);
        w.ClickRecord(w.ButtonsOf<MainMenu>(button).Single());
        w.Seconds(3);
        Assert.NotNull(GameObject.Find(menu));
    }

    [Fact]
    public void MainMenuFadesInAndOpensSettingsOnlyAfterFadingOut()
    {
        using (var w = new World())
        {
            w.Frames(2);
            var main = World.Get<MainMenu>("MainMenu");
            // Two frames in, the main menu is partway through its fade-in, above 0.01 but not past
            // 0.5. Three seconds later it is fully opaque.
            Assert.InRange(main.alphaValue, 0.01f, 0.5f);
            w.Seconds(3);
            Assert.Equal(1f, main.alphaValue);
            w.ClickRecord(w.ButtonsOf<MainMenu>("[btnSettingsTexture]").Single());
            // The settings menu is not created on the click itself. Five frames later the main
            // menu is still fading out and no SettingsMenu exists.
            w.Frames(5);
            Assert.Null(GameObject.Find("SettingsMenu"));
            Assert.InRange(main.alphaValue, 0.01f, 0.99f);
            w.Seconds(3);
            Assert.Null(GameObject.Find("MainMenu"));
            Assert.True(World.Get<SettingsMenu>("SettingsMenu").alphaValue > 0.5f);
        }
    }

    [Fact]
    public void FlyNowLoadsTheLoadingScreenWhichSpinsAndLoadsTheFlight()
    {
        using (var w = new World())
        {
            w.Seconds(3);
            w.ClickRecord(w.ButtonsOf<MainMenu>("[btnFlyNowTexture]").Single());
            w.Frames(2);
            Assert.Equal(1, Application.loadedLevel);
            Assert.True(w.Shows("Loading....."));
            Assert.True(w.Shows("[spinnerTexture]"));
            var spinner = World.Get<LoadingScreen>("LoadingScreen");
            float turned = spinner.rotationPoint;
            w.Frames(5);
            // The spinner turns 200 per second, so five frames add 5 * 200 * deltaTime, for
            // example 20 with a deltaTime of 0.02. The expected value takes all five frames to
            // share the last frame's deltaTime.
            Assert.Equal(turned + 5 * 200 * Time.deltaTime, spinner.rotationPoint, 2);
            w.Seconds(1);
            Assert.Equal(2, Application.loadedLevel);
            w.NoExceptions();
        }
        // without a GameSettings object Fly Now still loads the flight
        using (var w = new World())
        {
            // GameSettings is destroyed before the menu is used, so Fly Now must reach level 1
            // without it.
            Object.Destroy(GameObject.Find("GameSettings"));
            w.Seconds(3);
            w.ClickRecord(w.ButtonsOf<MainMenu>("[btnFlyNowTexture]").Single());
            w.Frames(2);
            Assert.Equal(1, Application.loadedLevel);
            w.NoExceptions();
        }
        // started on its own, as --level 1 does
        using (var w = new World(level: 1))
        {
            w.Seconds(1);
            Assert.Equal(2, Application.loadedLevel);
            w.NoExceptions();
        }
    }

    [Fact]
    public void SettingsMenuMutesAtOnceAndBackSavesTheChoices()
    {
        using (var w = new World())
        {
            Open(w, "[btnSettingsTexture]", "SettingsMenu");
            var buttons = w.ButtonsOf<SettingsMenu>("[blankTexture]");
            var audio = World.Get<AudioSource>("Main Camera");
            w.ClickRecord(buttons[8]);            // sound
            // Muting takes effect on the click, before Back saves anything.
            Assert.True(audio.mute);
            w.ClickRecord(buttons[4]);            // metric
            w.ClickRecord(buttons[9]);            // on air
            w.ClickRecord(buttons[0]);            // quality 1
            var marker = w.Drawn<SettingsMenu>("[selectorRedSmall]");
            // The selection marker is drawn a quarter of the button's width in from its left edge.
            // For example, it sits at 220 for a button at x = 200 that is 80 wide.
            Assert.Equal(buttons[0].Rect.x + buttons[0].Rect.width / 4, marker.Rect.x, 0);
            // Back copies the choices into Settings and writes them to the prefs file.
            w.ClickRecord(w.ButtonsOf<SettingsMenu>("[btnBackSmallTexture]").Single());
            Assert.False(Settings().soundEnabled);
            Assert.True(Settings().metricUnits);
            Assert.Equal(1, Settings().startingPoint);
            Assert.Equal(1, Settings().quality);
            // The prefs file holds one entry per line, as name, type and value separated by tabs.
            string prefs = File.ReadAllText(w.PrefsFile);
            Assert.Contains("soundEnabled\tint\t1", prefs);
            Assert.Contains("metricUnits\tint\t1", prefs);
            w.Seconds(3);
            Assert.NotNull(GameObject.Find("MainMenu"));
            Assert.Null(GameObject.Find("SettingsMenu"));
        }
    }

    [Fact]
    public void ASecondStartShowsTheSavedChoices()
    {
        string prefs;
        using (var w = new World())
        {
            prefs = w.PrefsFile;
            Open(w, "[btnSettingsTexture]", "SettingsMenu");
            var buttons = w.ButtonsOf<SettingsMenu>("[blankTexture]");
            w.ClickRecord(buttons[8]);            // sound off
            w.ClickRecord(buttons[16]);           // tight sensitivity
            w.ClickRecord(w.ButtonsOf<SettingsMenu>("[btnBackSmallTexture]").Single());
            // The saved prefs are copied under a new name and handed to the second World. The
            // second start therefore reads what the first one saved.
            File.Copy(prefs, prefs + ".kept");
        }
        using (var w = new World(prefsFile: prefs + ".kept"))
        {
            w.Frames(1);
            Assert.False(Settings().soundEnabled);
            // The tight sensitivity button stores 4, while the default with nothing saved is 2.
            Assert.Equal(4, Settings().controlerSensitivity);
            // The saved sound choice is applied at start-up, before any menu is opened.
            Assert.True(World.Get<AudioSource>("Main Camera").mute);
            Open(w, "[btnSettingsTexture]", "SettingsMenu");
            var buttons = w.ButtonsOf<SettingsMenu>("[blankTexture]");
            // no tick on sound
            Assert.DoesNotContain(Host.LastGui, g => g.Text == "[selectorRedBig]" && g.Rect.y == buttons[8].Rect.y);
        }
    }

    [Fact]
    public void SettingsStartDefaultsWhenNothingIsSaved()
    {
        using (var w = new World())
        {
            w.Frames(1);
            Assert.Equal(2, Settings().controlerSensitivity);
            Assert.Equal(2, Settings().quality);
            Assert.True(Settings().soundEnabled);
            Assert.True(Settings().acceleratorEnabled);
            // With nothing saved, high scores are four zeros.
            Assert.Equal(new int[4], Settings().highScores);
        }
    }

    [Fact]
    public void CustomizeMenuLeadsToEachMenuAndBack()
    {
        using (var w = new World())
        {
            OpenAircraftMenu(w);
            Assert.NotNull(GameObject.Find("MenuSelectAircraft"));
            w.ClickRecord(w.ButtonsOf<MenuSelectAircraft>("[btnBackSmallTexture]").Single());
            w.Seconds(3);
            w.ClickRecord(w.ButtonsOf<CustomizeFlightMenu>("[btnScenerySelectTexture]").Single());
            w.Seconds(3);
            Assert.NotNull(GameObject.Find("MenuSelectScenery"));
            w.ClickRecord(w.ButtonsOf<MenuSelectScenery>("[btnBackSmallTexture]").Single());
            w.Seconds(3);
            // The large Back button on the customize menu returns to the main menu.
            w.ClickRecord(w.ButtonsOf<CustomizeFlightMenu>("[btnBackTexture]").Single());
            w.Seconds(3);
            Assert.NotNull(GameObject.Find("MainMenu"));
            Open(w, "[btnCustomizeTexture]", "CustomizeFlightMenu");
            // Fly on the customize menu loads level 1, the loading screen.
            w.ClickRecord(w.ButtonsOf<CustomizeFlightMenu>("[btnFlyTexture]").Single());
            w.Frames(1);
            Assert.Equal(1, Application.loadedLevel);
            w.NoExceptions();
        }
    }

    static void OpenAircraftMenu(World w)
    {
        Open(w, "[btnCustomizeTexture]", "CustomizeFlightMenu");
        w.ClickRecord(w.ButtonsOf<CustomizeFlightMenu>("[btnAircraftSelectTexture]").Single());
        w.Seconds(3);
    }

    [Fact]
    public void AircraftMenuBrowsesLiveriesAndSelectsOnlyPurchasedAircraft()
    {
        using (var w = new World())
        {
            OpenAircraftMenu(w);
            var menu = World.Get<MenuSelectAircraft>("MenuSelectAircraft");
            Assert.True(w.Shows("[aircraftC185F0]"));
            // Choosing livery 2 swaps the picture and shows this aircraft's description, gauges
            // and gear pictures.
            w.ClickRecord(w.ButtonsOf<MenuSelectAircraft>("[paintJobC185F2]").Single());
            w.Seconds(1);
            Assert.True(w.Shows("[aircraftC185F2]"));
            Assert.True(w.Shows("The C185F.") && w.Shows("[gaugesTexture]") && w.Shows("[gearTexture]"));
            // The right arrow moves to aircraftIndex 1, the Waco. It is shown for sale and has no
            // Select button.
            w.ClickRecord(w.ButtonsOf<MenuSelectAircraft>("[btnArrowRightTexture]").Single());
            w.Seconds(1);
            Assert.Equal(1, menu.aircraftIndex);
            Assert.True(w.Shows("[aircraftWaco0]"));
            Assert.True(w.Shows("[forSaleBillboard]"));
            Assert.Empty(w.ButtonsOf<MenuSelectAircraft>("[btnSelectTexture]"));
            // Going back left shows livery 0 again, not the livery 2 chosen earlier.
            w.ClickRecord(w.ButtonsOf<MenuSelectAircraft>("[btnArrowLeftTexture]").Single());
            w.Seconds(1);
            ShowsLivery(w, "C185F0");
            w.ClickRecord(w.ButtonsOf<MenuSelectAircraft>("[paintJobC185F1]").Single());
            // Select stores the aircraft and the livery together.
            w.ClickRecord(w.ButtonsOf<MenuSelectAircraft>("[btnSelectTexture]").Single());
            Assert.Equal(0, Settings().selectedAircraft);
            Assert.Equal(1, Settings().selectedLivery);
            w.Seconds(3);
            Assert.NotNull(GameObject.Find("CustomizeFlightMenu"));
            // a livery left with Back is not kept: the menu reopens on the saved one
            w.ClickRecord(w.ButtonsOf<CustomizeFlightMenu>("[btnAircraftSelectTexture]").Single());
            w.Seconds(3);
            w.ClickRecord(w.ButtonsOf<MenuSelectAircraft>("[paintJobC185F2]").Single());
            w.ClickRecord(w.ButtonsOf<MenuSelectAircraft>("[btnBackSmallTexture]").Single());
            w.Seconds(3);
            w.ClickRecord(w.ButtonsOf<CustomizeFlightMenu>("[btnAircraftSelectTexture]").Single());
            w.Seconds(3);
            ShowsLivery(w, "C185F1");
            w.ClickRecord(w.ButtonsOf<MenuSelectAircraft>("[btnSelectTexture]").Single());
            Assert.Equal(1, Settings().selectedLivery);
            w.NoExceptions();
        }
    }

    /// <summary>The selector frame lies on this livery's swatch, and the picture is that livery.</summary>
    static void ShowsLivery(World w, string livery)
    {
        // With precision 0, the selector's x must match the swatch button's x to the nearest
        // pixel. The picture checked is the last one drawn by ImageDisplay.
        Assert.Equal(w.ButtonsOf<MenuSelectAircraft>("[paintJob" + livery + "]").Single().Rect.x, w.Drawn<MenuSelectAircraft>("[liverySelector]").Rect.x, 0);
        Assert.Equal("[aircraft" + livery + "]", Host.LastGui.Last(g => g.Owner is ImageDisplay).Text);
    }

    [Fact]
    public void SceneryMenuChoosesWeatherAndCloudsAndCyclesPreviews()
    {
        using (var w = new World())
        {
            Open(w, "[btnCustomizeTexture]", "CustomizeFlightMenu");
            w.ClickRecord(w.ButtonsOf<CustomizeFlightMenu>("[btnScenerySelectTexture]").Single());
            w.Seconds(3);
            Assert.True(w.Shows("SceneryA"));
            var rows = w.ButtonsOf<MenuSelectScenery>("[blankTexture]");
            // Row 2 and the cloudy button give weather 2 and clouds 1, as the saved values below
            // show.
            w.ClickRecord(rows[2]);
            w.ClickRecord(w.ButtonsOf<MenuSelectScenery>("[cloudyTexture]").Single());
            // The preview at full alpha is noted. After 4.1 seconds a different preview must be at
            // full alpha, so the previews change within that time.
            string preview = Host.LastGui.Last(g => g.Owner is ImageDisplayScenery && g.Alpha == 1).Text;
            w.Seconds(4.1f);
            Assert.NotEqual(preview, Host.LastGui.Last(g => g.Owner is ImageDisplayScenery && g.Alpha == 1).Text);
            // Select stores scenery, weather and clouds together.
            w.ClickRecord(w.ButtonsOf<MenuSelectScenery>("[btnSelectTexture]").Single());
            Assert.Equal(0, Settings().selectedScenery);
            Assert.Equal(2, Settings().selectedWeather);
            Assert.Equal(1, Settings().selectedClouds);
            w.Seconds(3);
            // choices left with Back are not kept: the markers reopen on the saved ones
            w.ClickRecord(w.ButtonsOf<CustomizeFlightMenu>("[btnScenerySelectTexture]").Single());
            w.Seconds(3);
            // The markers' drawn positions are kept for comparison after the choices below are
            // dropped with Back.
            GuiRecord weather = w.Drawn<MenuSelectScenery>("[weatherSelector]"), clouds = w.Drawn<MenuSelectScenery>("[cloudsTexture]");
            w.ClickRecord(w.ButtonsOf<MenuSelectScenery>("[blankTexture]")[0]);
            w.ClickRecord(w.ButtonsOf<MenuSelectScenery>("[sunnyTexture]").Single());
            w.ClickRecord(w.ButtonsOf<MenuSelectScenery>("[btnBackSmallTexture]").Single());
            w.Seconds(3);
            w.ClickRecord(w.ButtonsOf<CustomizeFlightMenu>("[btnScenerySelectTexture]").Single());
            w.Seconds(3);
            Assert.Equal(weather.Rect, w.Drawn<MenuSelectScenery>("[weatherSelector]").Rect);
            Assert.Equal(clouds.Rect, w.Drawn<MenuSelectScenery>("[cloudsTexture]").Rect);
            w.ClickRecord(w.ButtonsOf<MenuSelectScenery>("[btnArrowRightTexture]").Single());
            w.Seconds(1);
            Assert.True(w.Shows("SceneryB"));
            Assert.True(w.Shows("[forSaleBillboard]"));
            Assert.Empty(w.ButtonsOf<MenuSelectScenery>("[btnSelectTexture]"));
            w.NoExceptions();
        }
    }

    [Fact]
    public void RandomFlightPicksOnlyPurchasedChoices()
    {
        using (var w = new World())
        {
            w.Seconds(3);
            Settings().randomFlight = true;
            // The out-of-range weather of 9 must be replaced by the random pick.
            Settings().selectedWeather = 9;
            w.ClickRecord(w.ButtonsOf<MainMenu>("[btnFlyNowTexture]").Single());
            // The random pick lands on aircraft 0 and scenery 0, and weather and livery stay
            // between 0 and 2.
            Assert.Equal(0, Settings().selectedAircraft);
            Assert.Equal(0, Settings().selectedScenery);
            Assert.InRange(Settings().selectedWeather, 0, 2);
            Assert.InRange(Settings().selectedLivery, 0, 2);
            int clouds = Settings().selectedClouds;
            // Clouds are picked at random, so the menu is reloaded and Fly Now pressed again up to
            // 20 more times until a 1 turns up. A 0 every time fails the assert below.
            for (int i = 0; i < 20 && clouds == 0; i++)
            {
                // Loading level 0 directly returns to the main menu without a flight.
                Application.LoadLevel(0);
                w.Seconds(3);
                w.ClickRecord(w.ButtonsOf<MainMenu>("[btnFlyNowTexture]").Single());
                clouds = Settings().selectedClouds;
            }
            Assert.Equal(1, clouds);
        }
    }

    [Fact]
    public void AfterAFlightTheMenusOpenAtTheCustomizeMenuOnItsBackground()
    {
        using (var w = Flight.Fly())
        {
            w.ClickRecord(w.ButtonsOf<GameMenuLeft>("[pauseIcon]").Single());
            w.Frames(1);
            // EXIT on the pause menu returns to level 0 within two seconds.
            w.Click("EXIT");
            w.Seconds(2);
            Assert.Equal(0, Application.loadedLevel);
            w.Seconds(3);
            // After a flight the menus open at the customize menu instead of the main menu. They
            // sit over menuBackground0, which fills the 1280 by 800 screen.
            Assert.Null(GameObject.Find("MainMenu"));
            Assert.NotNull(GameObject.Find("CustomizeFlightMenu"));
            var background = World.Get<GUITexture>("Background");
            Assert.Equal("menuBackground0", background.texture.name);
            Assert.Equal(new Rect(0, 0, 1280, 800), background.pixelInset);
            Assert.True(w.Shows("Flight Menu"));
            // The "Flight Menu" title must be fully faded in after three seconds.
            Assert.Equal(1f, w.Find("Flight Menu").Alpha);
        }
    }
}
