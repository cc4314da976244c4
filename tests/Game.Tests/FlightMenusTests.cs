// The first-run dialog, the two HUD menus, the pause menu and the in-flight settings.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FlightMenusTests
{
    /// <summary>
    /// The test runs two worlds: the first goes through the first-run dialog, and the second loads
    /// level 2 with a copy of the prefs the first one saved, so the controls question must not come
    /// back. Flight.Start with firstRun true leaves initialControler untouched, which is what
    /// brings the dialog up.
    /// </summary>
    [Fact]
    public void FirstRunAsksForTheControlsOnceThenOffersMissionOrFreeFlight()
    {
        string kept;
        using (var w = Flight.Start(firstRun: true))
        {
            w.Frames(2);
            Assert.True(w.Shows("Touch Screen") && w.Shows("Accelerometer"));
            // The prefs file holds tab-separated name, type and value lines, and initialControler
            // is already stored as 1 while the dialog is still showing.
            Assert.Contains("initialControler\tint\t1", File.ReadAllText(w.PrefsFile));
            // On the welcome dialogs GameManager's buttons are indexed the way Flight.Fly uses
            // them: after the controls question, index 1 is Free Flight and index 0 is Mission.
            w.ClickRecord(w.ButtonsOf<GameManager>()[0]);    // accelerometer
            Assert.True(World.Get<Settings>("GameSettings").acceleratorEnabled);
            // Settings holds acceleratorEnabled true at once, while the prefs file still stores it
            // as 0 at this point; the left joystick already has acceleration on.
            Assert.Contains("acceleratorEnabled\tint\t0", File.ReadAllText(w.PrefsFile));
            Assert.True(Flight.Joystick(false).accelerationEnabled);
            w.Frames(1);
            Assert.True(w.Shows("Mission") && w.Shows("Free Flight"));
            w.ClickRecord(w.ButtonsOf<GameManager>()[1]);    // free flight
            w.Frames(1);
            Assert.True(w.Shows("Reticulating splines.\nPlease Wait..."));
            w.Frames(2);
            Assert.False(Flight.Manager().messagesEnabled);
            // The copy is made inside the using block, so the second world starts from exactly
            // what the first one had written.
            kept = w.PrefsFile + ".kept";
            File.Copy(w.PrefsFile, kept);
        }
        using (var w = new World(prefsFile: kept))
        {
            // As in Flight.Start, one frame passes before level 2 is loaded, and four more give
            // the level time to draw its first dialog.
            w.Frames(1);
            Application.LoadLevel(2);
            w.Frames(4);
            Assert.False(w.Shows("Touch Screen"));
            Assert.True(w.Shows("Mission") && w.Shows("Free Flight"));
        }
    }

    [Fact]
    public void LeftMenuSlidesPausesAndCyclesCamerasInstrumentsAndMap()
    {
        using (var w = Flight.Fly())
        {
            var left = World.Get<GameMenuLeft>("GameMenuLeft");
            // The pause icon's x is the reference. Opening slides it left, and closing brings it
            // back to exactly this value. The 1.5 s waits outlast a one-second iTween.
            float x = w.Drawn<GameMenuLeft>("[pauseIcon]").Rect.x;
            // The menu opens through [openCloseButton] and closes through a different button,
            // [openTexture].
            w.ClickRecord(w.ButtonsOf<GameMenuLeft>("[openCloseButton]").Single());
            w.Seconds(1.5f);
            Assert.True(w.Drawn<GameMenuLeft>("[pauseIcon]").Rect.x < x);
            w.ClickRecord(w.ButtonsOf<GameMenuLeft>("[openTexture]").Single());
            w.Seconds(1.5f);
            Assert.Equal(x, w.Drawn<GameMenuLeft>("[pauseIcon]").Rect.x);

            w.ClickRecord(w.ButtonsOf<GameMenuLeft>("[cameraIcon]").Single());
            Assert.True(World.Get<Camera>("CameraFirst").enabled);
            w.ClickRecord(w.ButtonsOf<GameMenuLeft>("[instrumentIcon]").Single());
            // The instrument panel needs one frame before its height label and needles show up in
            // the recorded GUI.
            w.Frames(1);
            Assert.True(w.Shows("FEET") && w.Shows("[fuelNeedle]") && w.Shows("[stallNeedleTexture]"));
            // Each map press moves one step: first the SmallRadar component, then the full map
            // with its camera, which also turns instrumentation off, and then nothing.
            w.ClickRecord(w.ButtonsOf<GameMenuLeft>("[mapIcon]").Single());
            Assert.True(left.GetComponent<SmallRadar>().enabled);
            w.ClickRecord(w.ButtonsOf<GameMenuLeft>("[mapIcon]").Single());
            Assert.True(left.mapEnabled && World.Get<Camera>("CameraMap").enabled);
            Assert.False(left.instrumentationEnabled);
            w.ClickRecord(w.ButtonsOf<GameMenuLeft>("[mapIcon]").Single());
            Assert.False(left.mapEnabled || World.Get<Camera>("CameraMap").enabled);

            // Pausing swaps the left menu for the PauseMenu object, so GameObject.Find no longer
            // finds GameMenuLeft.
            w.ClickRecord(w.ButtonsOf<GameMenuLeft>("[pauseIcon]").Single());
            Assert.NotNull(GameObject.Find("PauseMenu"));
            Assert.Null(GameObject.Find("GameMenuLeft"));
            w.NoExceptions();
        }
    }

    [Fact]
    public void StallMeterBandsAndHeightUnits()
    {
        using (var w = Flight.Fly())
        {
            var left = World.Get<GameMenuLeft>("GameMenuLeft");
            // The stall needle angle is checked at four speeds to two decimals: 31 gives exactly
            // half of the 37.8 for 62, then 110 gives 103.3 and 300 gives 237.
            Assert.Equal(37.8f / 2, left.calculateStallRot(31), 2);
            Assert.Equal(37.8f, left.calculateStallRot(62), 2);
            Assert.Equal(103.3f, left.calculateStallRot(110), 2);
            Assert.Equal(237f, left.calculateStallRot(300), 2);
            // At y = 10 on scenery A the height is 500 + 10 = 510 meters, and 510 × 3.28084 ≈
            // 1673.2 gives the 1673 feet. The switch to metric takes effect without a new frame.
            Flight.Aircraft().transform.position = new Vector3(0, 10, 0);
            // scenery A on the ground starts 500 up
            Assert.Equal("1673 feet", left.returnHeight());
            World.Get<Settings>("GameSettings").metricUnits = true;
            Assert.Equal("510 meters", left.returnHeight());
        }
    }

    [Fact]
    public void FuelBurnsWithWarningsAndRefillsWhenStoppedOnARunway()
    {
        using (var w = Flight.Fly())
        {
            // Finger 1 on the right menu's joystick, pushed 120 px up, opens the throttle so fuel
            // is burning.
            Flight.Push<GameMenuRight>(w, 1, 0, 120);
            w.Seconds(2);
            // Burn sets fuel to 21 and backdates the burn timer. One burn takes it to 20, which
            // the left joystick reports and which raises LOW FUEL through an active
            // MessageManager.
            Flight.Burn(w, 21);
            w.Frames(1);
            Assert.Equal(20, Flight.Joystick(false).fuelQuantity);
            Assert.Contains(GameObject.FindObjectsOfType(typeof(MessageManager)).Cast<MessageManager>(), m => m.gameObject.activeSelf);
            Assert.True(w.Shows("LOW FUEL."));
            // From 1, the next burn empties the tank and the warning changes to OUT OF FUEL!.
            Flight.Burn(w, 1);
            w.Frames(1);
            Assert.True(w.Shows("OUT OF FUEL!"));
            Flight.Release(w, 1);
            w.Seconds(4);
            Assert.False(w.Shows("LOW FUEL."));
            // coast to a stop on the runway: the tank fills again
            for (int i = 0; i < 60 * 50 && !w.Shows("FUEL REFILLED."); i++) w.Frames(1);
            Assert.True(Flight.Aircraft().rigidbody.velocity.magnitude < 1);
            Assert.Equal(100, Flight.Joystick(false).fuelQuantity);
            w.NoExceptions();
        }
    }

    [Fact]
    public void RightMenuShowsAirspeedAndThrottleAndSlides()
    {
        using (var w = Flight.Fly())
        {
            Flight.Push<GameMenuRight>(w, 1, 0, 120);
            w.Seconds(3);
            // After 3 s at full throttle the airspeed label has moved off "000 Knots", the
            // throttle reads 100%, and the RPM line no longer reads 500.
            Assert.Contains(Host.LastGui, g => g.Owner is GameMenuRight && g.Text.EndsWith(" Knots") && g.Text != "000 Knots");
            Assert.True(w.Shows("100%"));
            Assert.Contains(Host.LastGui, g => g.Text.StartsWith("\n\nRPM: ") && g.Text != "\n\nRPM: 500");
            // This is the x of the right menu's second button while the panel is open. After
            // closing, the same button must sit further right.
            float x = w.ButtonsOf<GameMenuRight>()[1].Rect.x;
            // closing while a section slides open is ignored, so no section shows on a closed panel
            var menu = World.Get<GameMenuRight>("GameMenuRight");
            // FLAPS starts a section sliding open, and the close click lands during that slide.
            // Two seconds later the panel is still enabled, with section flag 1 set.
            w.Click("FLAPS");
            w.ClickRecord(w.ButtonsOf<GameMenuRight>("[openCloseButton]").Single());
            w.Seconds(2);
            Assert.True(menu.enableRightMenu && menu.buttonStates[1]);
            w.ClickRecord(w.ButtonsOf<GameMenuRight>("[openCloseButton]").Single());
            w.Seconds(1.5f);
            Assert.True(w.ButtonsOf<GameMenuRight>()[1].Rect.x > x);
            w.NoExceptions();
        }
        // This world only calls Start, with the welcome dialog still up. Two frames after
        // switching to metric, the right menu already draws its speed in Km/h.
        using (var w = Flight.Start())
        {
            World.Get<Settings>("GameSettings").metricUnits = true;
            w.Frames(2);
            Assert.Contains(Host.LastGui, g => g.Text.EndsWith(" Km/h"));
        }
    }

    [Fact]
    public void InTheAirTheFirstSectionRaisesAndLowersTheGearFromTheStick()
    {
        // Starting point 1 is airborne, so the first right-menu section is LANDING GEAR. Clicking
        // it opens the section, which reads Down.
        using (var w = Flight.Fly(startingPoint: 1))
        {
            w.Frames(5);
            Assert.True(w.Shows("LANDING GEAR"));
            w.Click("LANDING GEAR");
            w.Seconds(2);
            Assert.True(w.Shows("Down"));
            // In this section, pushing the stick up 120 px for two frames sets the aircraft's
            // upDown flag. After 7 s the label reads Up, and pushing down clears the flag again.
            Flight.Push<GameMenuRight>(w, 1, 0, 120);
            w.Frames(2);
            Flight.Release(w, 1);
            var anims = Flight.Aircraft().GetComponent<AircraftAnimations>();
            Assert.True(anims.upDown);
            w.Seconds(7);
            Assert.True(w.Shows("Up"));
            Flight.Push<GameMenuRight>(w, 1, 0, -120);
            w.Frames(2);
            Flight.Release(w, 1);
            Assert.False(anims.upDown);
        }
    }

    [Fact]
    public void PauseMenuResumesRestartsAndExitsToTheMenus()
    {
        using (var w = Flight.Fly())
        {
            Flight.Push<GameMenuRight>(w, 1, 0, 120);
            w.Seconds(3);
            Flight.Release(w, 1);
            // The distance flown over 10 frames before pausing is the yardstick. After resuming,
            // the same 10 frames must cover 0.8 to 1.3 times it, and speed must stay above half
            // the speed before the pause.
            Vector3 velocity = Flight.Aircraft().rigidbody.velocity;
            Transform plane = Flight.Aircraft().transform;
            Vector3 at = plane.position;
            w.Frames(10);
            float flown = Vector3.Distance(at, plane.position);
            w.ClickRecord(w.ButtonsOf<GameMenuLeft>("[pauseIcon]").Single());
            w.Frames(1);
            // Pausing makes the rigidbody kinematic and disables camera dragging, so the position
            // stays the same over 50 frames.
            Assert.True(Flight.Aircraft().rigidbody.isKinematic);
            Assert.False(World.Get<CameraDrag>("CameraFirst").enabled);
            at = plane.position;
            w.Frames(50);
            Assert.Equal(at, plane.position);
            w.Click("Resume");
            w.Frames(1);
            at = plane.position;
            w.Frames(10);
            Assert.InRange(Vector3.Distance(at, plane.position), 0.8f * flown, 1.3f * flown);
            Assert.NotNull(GameObject.Find("GameMenuLeft"));
            Assert.NotNull(GameObject.Find("ModifiedJoystickRIGHT"));
            Assert.True(World.Get<CameraDrag>("CameraFirst").enabled);
            Assert.True(Flight.Aircraft().rigidbody.velocity.magnitude > 0.5f * velocity.magnitude);

            w.ClickRecord(w.ButtonsOf<GameMenuLeft>("[pauseIcon]").Single());
            w.Frames(1);
            // Restart goes through level 1 and reaches level 2 again after about a second. The new
            // flight shows the welcome dialog, where index 1 is Free Flight.
            w.Click("Restart");
            w.Frames(1);
            Assert.Equal(1, Application.loadedLevel);
            w.Seconds(1);
            Assert.Equal(2, Application.loadedLevel);

            w.Frames(2);
            w.ClickRecord(w.ButtonsOf<GameManager>()[1]);
            w.Frames(2);
            w.ClickRecord(w.ButtonsOf<GameMenuLeft>("[pauseIcon]").Single());
            w.Frames(1);
            // EXIT starts the ExitGame fade, with alpha above 0, while level 2 is still loaded.
            // Two seconds later level 0, the menus, is loaded.
            w.Click("EXIT");
            w.Frames(5);
            Assert.True(World.Get<ScreenFadeInOut>("ExitGame").alphaValue > 0);
            Assert.Equal(2, Application.loadedLevel);
            w.Seconds(2);
            Assert.Equal(0, Application.loadedLevel);
            w.NoExceptions();
        }
    }

    [Fact]
    public void InFlightSettingsSwitchQualityAtOnceAndAskForCalibration()
    {
        using (var w = Flight.Fly())
        {
            w.ClickRecord(w.ButtonsOf<GameMenuLeft>("[pauseIcon]").Single());
            w.Frames(1);
            w.Click("Settings");
            w.Frames(2);
            Assert.NotNull(GameObject.Find("GameSettingsMenu"));
            var buttons = w.ButtonsOf<GameSettingsMenu>("[blankTexture]");
            // Quality applies before OK: soft shadows, glow and fog are on at once, and a WARNING
            // line is drawn on the next frame.
            w.ClickRecord(buttons[3]);              // excellent
            Assert.Equal(LightShadows.Soft, World.Get<Light>("Light").shadows);
            Assert.True(World.Get<GlowEffect>("CameraMain").enabled && World.Get<GlobalFog>("CameraMain").enabled);
            w.Frames(1);
            Assert.Contains(Host.LastGui, g => g.Text.StartsWith("WARNING: "));
            w.ClickRecord(buttons[9]);              // tight
            ModifiedJoystick joystick = Flight.Manager().joystickConfig;   // inactive while paused
            // Tight sensitivity gives a multiplicador of 2, the same as sensitivity 4 at flight
            // start.
            Assert.Equal(2f, joystick.multiplicador);
            w.ClickRecord(buttons[5]);              // accelerometer
            w.ClickRecord(buttons[10]);             // OK
            // OK saves quality as 4 for excellent and asks for calibration because the
            // accelerometer was picked.
            Assert.Contains("quality\tint\t4", File.ReadAllText(w.PrefsFile));
            Assert.True(World.Get<Settings>("GameSettings").acceleratorEnabled);
            w.Frames(1);
            Assert.True(w.Shows("You selected the device's accelerator as a control mechanism. Hold your device in a comfortable position and press OK to calibrate your device."));
            // The tilt is set before OK, so the calibration stores exactly this vector and
            // acceleration turns on.
            Input.HostTilt(new Vector3(0.1f, 0, -0.5f));
            w.Click("OK");
            w.Frames(1);
            Assert.Equal(new Vector3(0.1f, 0, -0.5f), joystick.calibration);
            Assert.True(joystick.accelerationEnabled);
            Assert.NotNull(GameObject.Find("PauseMenu"));
            Assert.NotNull(GameObject.Find("GameManager"));
            w.NoExceptions();
        }
    }
}
