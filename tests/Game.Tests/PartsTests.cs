// Rules of the game's small parts, run through the stand-in engine's frame loop.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test opens a World on level 99, adds one component to a new GameObject and either steps
/// frames or calls the component directly, then checks the transform or enabled state it leaves.
/// </summary>
public class PartsTests
{
    [Fact]
    public void ArrowTurnsNinetyDegreesASecond()
    {
        using (var w = new World(level: 99))
        {
            var arrow = new GameObject("arrow").AddComponent<ArrowAnimationRot>();
            w.Seconds(0.5f);
            // Half a second at ninety degrees a second gives 45, checked to two decimals.
            Assert.Equal(45f, arrow.transform.eulerAngles.y, 2);
        }
    }

    [Fact]
    public void DomeFollowsInXAndZOnly()
    {
        using (var w = new World(level: 99))
        {
            var target = new GameObject("plane");
            var dome = new GameObject("dome").AddComponent<DomeFollow>();
            dome.transform.position = new Vector3(10, 50, -5);
            w.Frames(1);
            // Initialize runs while the target is still at the origin and the dome is at (10, 50,
            // -5).
            dome.initialize(target);
            target.transform.position = new Vector3(100, 300, 200);
            w.Frames(1);
            // The target's move of (100, 300, 200) shifts the dome only in x and z, giving (110,
            // 50, 195); the dome keeps its own height of 50.
            Assert.Equal(new Vector3(110, 50, 195), dome.transform.position);
        }
    }

    [Fact]
    public void SwitchCamerasEnablesOnePairAtATimeAndWraps()
    {
        using (var w = new World(level: 99))
        {
            var switcher = new GameObject("switcher").AddComponent<SwitchCameras>();
            switcher.cameras = new Camera[3];
            for (int i = 0; i < 3; i++) switcher.cameras[i] = new GameObject("cam" + i).AddComponent<Camera>();
            switcher.pilotHead = new GameObject("head"); switcher.pilotBody = new GameObject("body");
            switcher.seatBeltFastened = new GameObject("fastened"); switcher.seatBelt = new GameObject("belt");
            switcher.switchCamera();
            // The first switch enables only the last camera and hides the pilot head.
            Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(switcher.cameras, c => c.enabled));
            Assert.False(switcher.pilotHead.activeSelf);
            switcher.switchCamera();
            // The next switch wraps around to cameras 0 and 1 together and shows the fastened seat
            // belt.
            Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(switcher.cameras, c => c.enabled));
            Assert.True(switcher.seatBeltFastened.activeSelf);
        }
    }
}
