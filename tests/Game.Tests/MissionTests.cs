// The missions of aircraft 0-3, through the flight level; aircraft 1-3 are set in Settings by the test.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Exercises the mission rules of aircraft 0 to 3 by opening a World through Flight.Fly with an
/// aircraft index and the mission flag, then moving the aircraft directly instead of flying it.
/// FlyThrough places it on a mission object for one step, and LandBeside parks it next to an
/// airport's windsock and waits until it stops. The asserts then read the game manager's score,
/// timer, object counter and message text. The helpers reach the game through static lookups, so
/// they only work while a test's World is open.
/// </summary>
public class MissionTests
{
    /// <summary>
    /// Skips null entries in the manager's collection; the tests index the result by position, so
    /// they depend on the order it is stored in.
    /// </summary>
    static GameObject[] MissionObjects()
    {
        return Flight.Manager().missionObjectCollection.Cast<GameObject>().Where(g => g != null).ToArray();
    }

    /// <summary>Moves the aircraft onto a point for one physics step.</summary>
    static void FlyThrough(World w, Vector3 point)
    {
        // The position is set rather than flown to, so the one frame that follows is what lets the
        // game respond before the caller checks anything.
        Flight.Aircraft().transform.position = point;
        w.Frames(1);
    }

    /// <summary>Parks the aircraft on the runway beside a windsock and lets it come to rest.</summary>
    static void LandBeside(World w, GameObject windsock)
    {
        // Puts the aircraft thirty units along negative x from the windsock.
        Flight.Aircraft().transform.position = windsock.transform.position + new Vector3(-30, 0, 0);
        w.Frames(3);
        // Waits for the speed to fall below 1, capped at 30 * 50 = 1500 frames so a plane that
        // never settles cannot stall the test.
        for (int i = 0; i < 30 * 50 && Flight.Aircraft().rigidbody.velocity.magnitude >= 1; i++) w.Frames(1);
        // Two more frames after the plane comes to rest, before the caller checks for the mission
        // end.
        w.Frames(2);
    }

    static GameObject Windsock(bool airportB)
    {
        // First throws when no tagged airport has the requested airportB flag, so this fails in
        // missions where the windsocks are absent.
        return GameObject.FindGameObjectsWithTag("Airport").First(g => g.GetComponent<EnemyAI>().airportB == airportB);
    }

    [Fact]
    public void FourSpheresAndBackScoresTimesAndSavesTheBest()
    {
        using (var w = Flight.Fly(aircraft: 2, mission: true))
        {
            GameManager gm = Flight.Manager();
            Vector3 start = Flight.Aircraft().transform.position;
            GameObject[] spheres = MissionObjects();
            Assert.Equal(4, spheres.Length);
            // around the aircraft where the mission began, 600 above it
            Assert.Equal(start.y + 600, spheres[0].transform.position.y, 0);
            // The first two spheres stand 6000 apart.
            Assert.Equal(6000, Vector3.Distance(spheres[0].transform.position, spheres[1].transform.position), 0);
            Assert.False(gm.timerActive);
            // The timer is off before the spheres and on after all four are collected in stored
            // order.
            foreach (GameObject sphere in spheres) FlyThrough(w, sphere.transform.position);
            Assert.True(gm.timerActive);
            // 4000 is 1000 for each of the four spheres.
            Assert.Equal(4000, gm.score);
            // The object counter is back to 0 once every sphere is taken.
            Assert.Equal(0, gm.currentObjectCounter);
            w.Seconds(2);
            // This mission ends at the airport whose airportB flag is false.
            LandBeside(w, Windsock(false));
            Assert.True(World.Get<MissionModule>("Missions").endMission);
            Assert.StartsWith("Congratulations!\nYou have completed your mission.\n\nYour score: ", gm.managerText);
            Assert.Contains("NEW HIGH SCORE!", gm.managerText);
            Assert.Contains("Completion time: 00:0", gm.managerText);
            Assert.Contains("NEW BEST TIME!", gm.managerText);
            Assert.True(w.Shows(gm.managerText));
            // The score is stored at index 2, the selected aircraft.
            Assert.Equal(gm.score, World.Get<Settings>("GameSettings").highScores[2]);
            // The prefs file holds highScores typed as a string, so the whole array goes into one
            // string entry.
            Assert.Contains("highScores\tstring", File.ReadAllText(w.PrefsFile));
            w.NoExceptions();
        }
    }

    [Fact]
    public void GatesPayForTheRollTheyAskFor()
    {
        using (var w = Flight.Fly(aircraft: 3, mission: true))
        {
            GameManager gm = Flight.Manager();
            GameObject[] gates = MissionObjects();
            Assert.Equal(4, gates.Length);
            // The first gate asks for a 90 degree roll.
            Assert.Equal(90f, gates[0].GetComponent<SphereCollector>().gateRotation);
            // the windsocks leave the airport searches in this mission
            Assert.Empty(GameObject.FindGameObjectsWithTag("Airport"));
            Flight.Aircraft().transform.rotation = Quaternion.identity;
            FlyThrough(w, gates[3].transform.position);
            // 1000 for the gate plus a roll bonus of 4900 to 5000, close to the full amount for a
            // level pass.
            Assert.InRange(gm.score, 1000 + 4900, 1000 + 5000);
            Assert.True(gm.timerActive);
            // the upside-down gate pays nothing for a level pass
            int before = gm.score;
            Flight.Aircraft().transform.rotation = Quaternion.identity;
            FlyThrough(w, gates[1].transform.position);
            Assert.Equal(before + 1000, gm.score);
            // The gates need not be taken in stored order: 3, 1, 0, 2 completes the mission.
            FlyThrough(w, gates[0].transform.position);
            FlyThrough(w, gates[2].transform.position);
            // With no windsocks here, the mission ends after the last gate without a landing; one
            // more frame lets the end register.
            w.Frames(1);
            Assert.True(World.Get<MissionModule>("Missions").endMission);
            Assert.Contains("Your score: ", gm.managerText);
            w.NoExceptions();
        }
    }

    [Fact]
    public void TheFirstMissionEndsOnlyWhenStoppedOnTheOtherAirport()
    {
        using (var w = Flight.Fly(aircraft: 0, mission: true))
        {
            var missions = World.Get<MissionModule>("Missions");
            // Here the timer runs from the start, with no object to collect first.
            Assert.True(Flight.Manager().timerActive);
            w.Seconds(3);
            // Three seconds in the air do not finish the mission.
            Assert.False(missions.missionFinished);
            // Aircraft 0 must stop at the airport whose airportB flag is true.
            LandBeside(w, Windsock(true));
            Assert.True(missions.endMission);
            // Nothing was collected, so the score reads 0.
            Assert.Contains("Your score: 0", Flight.Manager().managerText);
        }
    }

    [Fact]
    public void TheLandingMissionFliesOnTheTailCameraOnly()
    {
        using (var w = Flight.Fly(aircraft: 1, mission: true))
        {
            var cameras = World.Get<ChangeCamerasFINAL>("CameraChanger");
            // The tail camera is selected and enabled from the start, and camera changes are
            // disabled in the menu.
            Assert.Equal(cameras.tailCamera, cameras.selectedCamera);
            Assert.True(World.Get<Camera>("CameraTail").enabled);
            Assert.True(World.Get<GameMenuLeft>("GameMenuLeft").cameraChangeDisabled);
            // The landing mission starts above 700.
            Assert.True(Flight.Aircraft().transform.position.y > 700);
            // Clicking the single camera icon button leaves the selection on the tail camera.
            w.ClickRecord(w.ButtonsOf<GameMenuLeft>("[cameraIcon]").Single());
            Assert.Equal(cameras.tailCamera, cameras.selectedCamera);
            w.NoExceptions();
        }
    }

    [Fact]
    public void TimeCostsTenPointsASecondAndTheScoreNeverGoesBelowZero()
    {
        using (var w = Flight.Fly())
        {
            GameManager gm = Flight.Manager();
            // calculateTimeScore is called directly on fields set by hand, with no mission flown.
            gm.aircraftSelected = 1; gm.score = 1234; gm.finalMissionTime = 120;
            gm.calculateTimeScore();
            // 120 s at ten points a second is 1200; the expected 3800 is 1200 below 5000, not
            // below the 1234 set before.
            Assert.Equal(3800, gm.score);
            gm.aircraftSelected = 2; gm.score = 500; gm.finalMissionTime = 60;
            gm.calculateTimeScore();
            // 60 s cost 600, more than the 500 held, and the result stops at 0 rather than -100.
            Assert.Equal(0, gm.score);
        }
    }

    [Fact]
    public void TheSphereMissionDoesNotEndWithASphereLeft()
    {
        using (var w = Flight.Fly(aircraft: 2, mission: true))
        {
            GameObject[] spheres = MissionObjects();
            // Only spheres 0 to 2 of the four are collected before landing at the right airport.
            for (int i = 0; i < 3; i++) FlyThrough(w, spheres[i].transform.position);
            LandBeside(w, Windsock(false));
            Assert.False(World.Get<MissionModule>("Missions").endMission);
        }
    }
}
