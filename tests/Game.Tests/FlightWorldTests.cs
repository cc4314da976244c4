// The tutorial, radars, cameras, crash, aircraft animations and sounds, floating origin and foliage.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each fact takes a flight from Flight.Fly and drives it with clicks, key presses, touches and
/// stepped frames. It then checks the scene objects by name.
/// </summary>
public class FlightWorldTests
{
    [Fact]
    public void TutorialWalksSeventeenStepsAndClosesBackToThePauseMenu()
    {
        using (var w = Flight.Fly())
        {
            var left = World.Get<GameMenuLeft>("GameMenuLeft");
            w.Click("FLAPS");
            w.Seconds(1.6f);
            // ClickRecord clicks the exact GUI record found among GameMenuLeft's buttons. Single
            // fails if the pause icon is drawn more or fewer than once.
            w.ClickRecord(w.ButtonsOf<GameMenuLeft>("[pauseIcon]").Single());
            w.Frames(1);
            w.Click("Tutorial");
            w.Frames(2);
            var tutorial = World.Get<Tutorial>("Tutorial");
            Assert.True(w.Shows("Welcome to TheFlight.\nPress the 'Next' arrow button on the lower-right corner of this window to start the tutorial."));
            Assert.NotNull(GameObject.Find("GameMenuLeft"));
            // The welcome text is step 0, so sixteen clicks on Next walk steps 1 to 16, seventeen
            // steps in all. After each 1.6 seconds the counter must equal the number of clicks so
            // far.
            for (int step = 1; step <= 16; step++)
            {
                w.ClickRecord(w.ButtonsOf<Tutorial>("[textureNext]").Single());
                w.Seconds(1.6f);
                Assert.Equal(step, tutorial.tutorialCounter);
                // The tutorial switches HUD parts as it goes. Instruments come on by step 5 with
                // the fuel readout and are off again by step 7, and the accelerator control is on
                // by step 9.
                if (step == 5) Assert.True(left.instrumentationEnabled && w.Shows("Fuel"));
                if (step == 7) Assert.False(left.instrumentationEnabled);
                if (step == 9) Assert.True(left.accelEnabled);
                // Steps 11 and 12 are checked against what the right menu drew in the last GUI
                // pass: an RPM readout, then the "Nose Up" label.
                if (step == 11) Assert.Contains(Host.LastGui, g => g.Owner is GameMenuRight && g.Text.StartsWith("\n\nRPM: "));
                if (step == 12) Assert.Contains(Host.LastGui, g => g.Owner is GameMenuRight && g.Text == "Nose Up");
            }
            Assert.True(w.Shows("Landing Gear") || w.Shows(tutorial.tutorialTexts[16, 0]));
            // On the last step no Next button is drawn, so the walk cannot go past step 16.
            Assert.Empty(w.ButtonsOf<Tutorial>("[textureNext]"));
            // Previous goes back exactly one step, from 16 to 15.
            w.ClickRecord(w.ButtonsOf<Tutorial>("[texturePrevious]").Single());
            w.Seconds(1.2f);
            Assert.Equal(15, tutorial.tutorialCounter);
            // The blank texture closes the tutorial. The pause menu returns, the Tutorial object
            // is gone, and the accelerator control turned on at step 9 is off again.
            w.ClickRecord(w.ButtonsOf<Tutorial>("[blankTexture]").Single());
            w.Frames(1);
            Assert.NotNull(GameObject.Find("PauseMenu"));
            Assert.Null(GameObject.Find("Tutorial"));
            Assert.False(left.accelEnabled);
            w.NoExceptions();
        }
    }

    [Fact]
    public void RadarPointsAtTheAirportsWithDistancesAndTheSmallRadarMarksTheDestination()
    {
        using (var w = Flight.Fly())
        {
            // the small radar, off at first: blip for the destination, blipChasing for the other airport
            Assert.False(w.Shows("[blip]"));
            // The map icon cycles three states. The first click shows the small radar, the second
            // the full Radar with its arrow, and the third hides the arrow.
            w.ClickRecord(w.ButtonsOf<GameMenuLeft>("[mapIcon]").Single());
            w.Frames(1);
            Assert.True(w.Shows("[blip]") && w.Shows("[blipChasing]"));
            w.ClickRecord(w.ButtonsOf<GameMenuLeft>("[mapIcon]").Single());
            w.Frames(1);
            Assert.True(World.Get<Radar>("CameraMap").activated);
            Assert.True(w.Shows("[arrow]"));
            // Without metric units the distance is in nautical miles: 5000 / 1852 is 2.6998,
            // printed as "2.70 NMi".
            Assert.Contains(Host.LastGui, g => g.Owner is Radar && g.Text == (5000 / 1852f).ToString("F2") + " NMi");
            w.ClickRecord(w.ButtonsOf<GameMenuLeft>("[mapIcon]").Single());
            w.Frames(1);
            Assert.False(w.Shows("[arrow]"));
        }
        using (var w = Flight.Fly())
        {
            // Switching to metric before opening the radar makes the same 5000 show as 5000 /
            // 1000, that is "5.00 Kms".
            World.Get<Settings>("GameSettings").metricUnits = true;
            w.ClickRecord(w.ButtonsOf<GameMenuLeft>("[mapIcon]").Single());
            // Two clicks in a row reach the full radar, which is drawn on the next frame.
            w.ClickRecord(w.ButtonsOf<GameMenuLeft>("[mapIcon]").Single());
            w.Frames(1);
            Assert.Contains(Host.LastGui, g => g.Owner is Radar && g.Text == "5.00 Kms");
        }
    }

    [Fact]
    public void CamerasCycleWithTheCockpitViewAndSoundAndFollowTheAircraft()
    {
        using (var w = Flight.Fly())
        {
            var changer = World.Get<ChangeCamerasFINAL>("CameraChanger");
            GameObject plane = Flight.Aircraft();
            var anims = plane.GetComponent<AircraftAnimations>();
            Assert.True(plane.transform.Find("Pilot").gameObject.activeSelf);
            Assert.False(plane.transform.Find("Cockpit").gameObject.activeSelf);
            // Three nextCam calls from the starting camera reach the cockpit camera.
            for (int i = 0; i < 3; i++) changer.nextCam();
            Assert.Equal(changer.vcCamera, changer.selectedCamera);
            Assert.True(World.Get<Camera>("CameraVC").enabled);
            Assert.False(World.Get<Camera>("CameraMain").enabled);
            // In the cockpit view the pilot model is hidden, the cockpit model is shown and the
            // propeller sound switches to the interior clip. One more nextCam reverses the pilot
            // and the sound.
            Assert.False(plane.transform.Find("Pilot").gameObject.activeSelf);
            Assert.True(plane.transform.Find("Cockpit").gameObject.activeSelf);
            Assert.Equal("clipVC", anims.audioPropeller.clip.name);
            changer.nextCam();
            Assert.True(plane.transform.Find("Pilot").gameObject.activeSelf);
            Assert.Equal("clipExterior", anims.audioPropeller.clip.name);
            changer.setTailCam();
            Assert.True(World.Get<Camera>("CameraTail").enabled);
            Assert.False(World.Get<Camera>("CameraWing").enabled);

            // followers: map camera, dome and blob shadow keep their offsets
            Vector3 map = World.Get<Camera>("CameraMap").transform.position - plane.transform.position;
            Vector3 shadow = World.Get<Projector>("BlobShadow").transform.position - plane.transform.position;
            // Holding touch 1 on the right menu at (0, 120) for three seconds moves the aircraft.
            // The followers checked below must have moved with it.
            Flight.Push<GameMenuRight>(w, 1, 0, 120);
            w.Seconds(3);
            // Unity's Vector3 equality allows only a tiny tolerance, so the map camera and shadow
            // offsets must be kept almost exactly.
            Assert.Equal(map, World.Get<Camera>("CameraMap").transform.position - plane.transform.position);
            Assert.Equal(shadow, World.Get<Projector>("BlobShadow").transform.position - plane.transform.position);
            GameObject dome = GameObject.Find("SunnyNoon(Clone)");
            // The dome follows the aircraft's z, checked here only to the nearest unit.
            Assert.Equal(plane.transform.position.z, dome.transform.position.z, 0);
            // the fly-by camera looks at the aircraft
            Transform flyBy = World.Get<Camera>("CameraFlyBy").transform;
            // Both vectors have length 1, so a gap under 0.05 means the fly-by camera points
            // within about 2.9 degrees of the aircraft.
            Assert.True(Vector3.Distance(flyBy.forward, (plane.transform.position - flyBy.position).normalized) < 0.05f);
            w.NoExceptions();
        }
    }

    [Fact]
    public void DraggingTurnsTheCamerasAndPinchingZooms()
    {
        using (var w = Flight.Fly())
        {
            var orbit = World.Get<MouseOrbit>("CameraMain");
            float x = orbit.x, y = orbit.y;
            // a finger on a joystick turns no camera
            Flight.Push<GameMenuRight>(w, 1, 0, 120);
            Flight.Release(w, 1);
            Assert.Equal(y, orbit.y);
            // A 100 pixel drag to the right on open screen must turn the main camera's orbit angle
            // by more than 10.
            Program.Drag(640, 300, 740, 300);
            Assert.True(orbit.x > x + 10);
            float distance = orbit.distance;
            // Two fingers start 200 pixels apart and move to 400 apart. Spreading them must
            // shorten the orbit distance, that is, zoom in.
            Input.HostTouch(3, 500, 600, TouchPhase.Began);
            Input.HostTouch(4, 700, 600, TouchPhase.Began);
            w.Frames(1);
            Input.HostTouch(3, 400, 600, TouchPhase.Moved);
            Input.HostTouch(4, 800, 600, TouchPhase.Moved);
            w.Frames(1);
            Assert.True(orbit.distance < distance);
            Flight.Release(w, 3); Flight.Release(w, 4);
            var changer = World.Get<ChangeCamerasFINAL>("CameraChanger");
            changer.setTailCam();
            Transform tail = World.Get<Camera>("CameraTail").transform;
            Vector3 before = tail.position;
            Program.Drag(640, 300, 740, 300);
            // Unlike the cockpit view below, the tail camera changes its position when dragged.
            Assert.True(Vector3.Distance(before, tail.position) > 0.5f);
            // in the cockpit the view turns in place
            changer.selectCamera(changer.vcCamera);
            Transform vc = World.Get<Camera>("CameraVC").transform;
            Vector3 seat = vc.localPosition;
            Program.Drag(640, 300, 740, 300);
            // The drag changes the cockpit camera's yaw while its local position stays at the
            // seat.
            Assert.True(World.Get<MouseCameraDrag>("CameraVC").yaw > 10);
            Assert.Equal(seat, vc.localPosition);
            w.NoExceptions();
        }
    }

    [Fact]
    public void AWingTouchingTheGroundCrashesAndOKRestartsTheFlight()
    {
        using (var w = Flight.Fly())
        {
            // A 20 degree roll puts a wing on the ground, and two frames are enough for the crash
            // to register.
            Flight.Aircraft().transform.rotation = Quaternion.Euler(0, 0, 20);
            w.Frames(2);
            Assert.True(Flight.Manager().crashed);
            // On a crash the left menu object is gone, the map camera comes on, and the right
            // joystick is marked crashed as well.
            Assert.Null(GameObject.Find("GameMenuLeft"));
            Assert.True(World.Get<Camera>("CameraMap").enabled);
            Assert.True(Flight.Manager().rightJoy.crashed);
            Assert.True(w.Shows("You have crashed your aircraft.\nPress OK to restart your flight."));
            // OK reloads through level 1, the loading screen, which moves on to level 2 within a
            // second.
            w.Click("OK");
            w.Frames(1);
            Assert.Equal(1, Application.loadedLevel);
            w.Seconds(1);
            Assert.Equal(2, Application.loadedLevel);
            w.NoExceptions();
        }
    }

    [Fact]
    public void GearFlapsWheelsPropellerAndControlSurfacesAnimateWithTheirSounds()
    {
        using (var w = Flight.Fly())
        {
            GameObject plane = Flight.Aircraft();
            var anims = plane.GetComponent<AircraftAnimations>();
            Animation clips = anims.aircraftAnim.animation;
            AudioSource sounds = World.Get<AudioSource>("AircraftSounds");
            // The key is held for a single frame and then released, so it acts as one press.
            Input.HostSetKey(KeyCode.G, true); w.Frames(1); Input.HostSetKey(KeyCode.G, false);
            w.Seconds(1);
            // One second later the gear clip must be enabled and past 0.3 seconds, and the gear
            // sound must be the last one-shot played.
            Assert.True(clips["Gear"].enabled && clips["Gear"].time > 0.3f);
            Assert.Equal("gear", sounds.lastOneShot.name);
            w.Seconds(6);
            // Six seconds later the gear movement has ended and gearActivated is cleared.
            Assert.False(anims.gearActivated);
            Input.HostSetKey(KeyCode.T, true); w.Frames(1); Input.HostSetKey(KeyCode.T, false);
            Assert.False(anims.upDown);
            // T sets upDown to false and plays the gear clip backward, shown by its negative
            // speed.
            Assert.True(clips["Gear"].speed < 0);

            // Although L is held for five frames, the flap position moves only to 1.
            Input.HostSetKey(KeyCode.L, true); w.Frames(5); Input.HostSetKey(KeyCode.L, false);
            Assert.Equal("flaps", sounds.lastOneShot.name);
            Assert.Equal(1, Flight.Joystick(true).flapPosition);
            w.Seconds(2);
            // With precision 2, the flaps clip sits at time 1.00 after two seconds, and O runs it
            // back to 0.00.
            Assert.Equal(1f, clips["Flaps"].time, 2);
            Input.HostSetKey(KeyCode.O, true); w.Frames(1); Input.HostSetKey(KeyCode.O, false);
            w.Seconds(2);
            Assert.Equal(0f, clips["Flaps"].time, 2);

            float idle = clips["Propeller"].speed;
            Flight.Push<GameMenuRight>(w, 1, 0, 120);
            w.Seconds(4);
            // With power applied, the propeller clip runs faster than at idle and the right wheel
            // clip turns forward.
            Assert.True(clips["Propeller"].speed > idle);
            Assert.True(clips["WheelRight"].speed > 0);

            Input.HostSetKey(KeyCode.J, true); w.Frames(10); Input.HostSetKey(KeyCode.J, false);
            // Either aileron clip may run, so this check does not depend on which way J banks.
            Assert.True(clips["AileronsBankLeft"].time > 0 || clips["AileronsBankRight"].time > 0);

            // the C185F's own gear button
            var detection = plane.GetComponentsInChildren<CollisionDetection>().Single();
            w.Click("GEAR");
            w.Seconds(1);
            // Clicking GEAR sets upDown on the collision detection component.
            Assert.True(detection.upDown);
            // on any other model the gear button is not there
            detection.gameObject.name = "Waco";
            w.Frames(1);
            Assert.False(w.Shows("GEAR"));
            w.NoExceptions();

            // without a right joystick, which Start allows, the gear and propeller still run
            anims.joystickRight = null;
            Input.HostSetKey(KeyCode.G, true); w.Frames(1); Input.HostSetKey(KeyCode.G, false);
            // Seven seconds covers the whole gear run started by G, after which upDown is set and
            // gearActivated is cleared.
            w.Seconds(7);
            Assert.True(anims.upDown && !anims.gearActivated);
            w.NoExceptions();
        }
    }

    [Fact]
    public void TheWorldShiftsBackPastAThousandUnitsAndAirportFoliageShowsWithinTwoThousand()
    {
        using (var w = Flight.Fly(aircraft: 2, mission: true))
        {
            GameManager gm = Flight.Manager();
            // A mission object is taken so the shift can be checked on objects other than the
            // scenery.
            GameObject sphere = gm.missionObjectCollection.Cast<GameObject>().First();
            GameObject airport = GameObject.Find("Airport0A(Clone)");
            GameObject treesB = GameObject.Find("Airport0B(Clone)").transform.Find("Trees0").gameObject;
            Assert.False(treesB.activeSelf);
            Vector3 sphereFromAirport = sphere.transform.position - airport.transform.position;
            // z = -1200 lies more than 1000 from the origin. After one frame the aircraft is back
            // near z = 0, the airport stands at z = 1200, and the mission object keeps its offset
            // to the airport.
            Flight.Aircraft().transform.position = new Vector3(0, 300, -1200);
            w.Frames(1);
            Assert.Equal(0f, Flight.Aircraft().transform.position.z, 1);
            Assert.Equal(1200f, airport.transform.position.z, 0);
            Assert.Equal(sphereFromAirport, sphere.transform.position - airport.transform.position);
            // 3800 from airport B: its trees stay hidden until within 2000
            Flight.Aircraft().transform.position = new Vector3(0, 300, -900);
            w.Frames(1);
            Assert.False(treesB.activeSelf);
            // The target works out to -2200 + 1200 - 900 = -1900 along z. Two frames are run
            // before the trees must be showing.
            Flight.Aircraft().transform.position = new Vector3(0, 300, -2200 + 1200 - 900);
            w.Frames(2);
            Assert.True(treesB.activeSelf);
            // a vertical shift takes the flight model's ground with the world
            double ground = Flight.Model().GroundInit - airport.transform.position.y;
            // y = 1200 is more than 1000 above the origin, so this frame shifts the world
            // vertically.
            Flight.Aircraft().transform.position = new Vector3(0, 1200, 0);
            w.Frames(1);
            Assert.Equal(ground, Flight.Model().GroundInit - airport.transform.position.y, 1);
            w.NoExceptions();
        }
    }
}
