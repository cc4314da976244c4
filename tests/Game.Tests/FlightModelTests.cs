// The flight model driven by the joysticks, tilt and the right menu, through the flight level.
using UnityEngine;
using Xunit;

public class FlightModelTests
{
    [Fact]
    public void ThrottleTakesOffAndTheStickClimbsAndTurns()
    {
        using (var w = Flight.Fly())
        {
            Avion model = Flight.Model();
            Flight.Push<GameMenuRight>(w, 1, 0, 120);
            w.Seconds(1);
            // One second with the right stick pushed 120 px up brings the throttle to 100. The
            // aircraft rolls toward -z.
            Assert.Equal(100, Flight.Joystick(true).throttleValue);
            Assert.True(model.transform.position.z < -0.1f, "rolls forward");
            // Ten more seconds at full throttle are enough to lift off.
            w.Seconds(10);
            Assert.True(model.isFly(), "lifted off at " + model.transform.position);
            float height = model.transform.position.y;
            // pulling the stick back (down) raises the nose
            Flight.Push<GameMenuLeft>(w, 2, 0, -120);
            w.Seconds(1);
            // Pulling back gives a negative elevator and a positive pitch. One second after
            // release the aircraft is higher.
            Assert.True(model.fElevador < -0.1);
            Assert.True(model.PtrAirVeh.ptch > 0);
            Flight.Release(w, 2);
            w.Seconds(1);
            Assert.True(model.transform.position.y > height);
            // the vertical speed is this step's drop in height
            height = model.transform.position.y;
            w.Frames(1);
            Assert.Equal(height - model.transform.position.y, (float)model.VSI, 3);
            // Pushing the left stick 120 px right for 2 s gives a negative aileron and a roll
            // above 2.
            Flight.Push<GameMenuLeft>(w, 2, 120, 0);
            w.Seconds(2);
            Assert.True(model.fAleron < -0.01);
            Assert.True(model.PtrAirVeh.roll > 2);
            // auto-rudder opposes the roll once airborne
            Assert.True(model.fRudder < 0);
            w.NoExceptions();
        }
        using (var w = Flight.Fly())
        {
            // turned a quarter on the runway, its nose along +x, the throttle rolls it that way
            Avion model = Flight.Model();
            // A -90° yaw turns the nose from -z to +x, so the throttle should move x beyond 1
            // within 2 s.
            model.transform.rotation = Quaternion.Euler(0, -90, 0);
            model.init = 0;
            Flight.Push<GameMenuRight>(w, 1, 0, 120);
            w.Seconds(2);
            Assert.True(model.transform.position.x > 1f, "rolls to " + model.transform.position);
        }
    }

    [Fact]
    public void BrakesTrimFlapsAndGearReachTheModel()
    {
        using (var w = Flight.Fly())
        {
            Avion model = Flight.Model();
            ModifiedJoystick right = Flight.Joystick(true);
            // With the BRAKES section open, the stick push leaves the throttle at 0.
            w.Click("BRAKES");
            w.Seconds(2);
            // outside the throttle section the stick leaves the throttle alone
            Flight.Push<GameMenuRight>(w, 1, 0, 120);
            w.Frames(5);
            Flight.Release(w, 1);
            Assert.Equal(0, right.throttleValue);
            // Holding B for a second, with E also held, raises the right joystick's brakeValue
            // above 0.5. One frame later the model's value matches it within 0.05.
            Input.HostSetKey(KeyCode.B, true);
            Input.HostSetKey(KeyCode.E, true);
            w.Seconds(1);
            Input.HostSetKey(KeyCode.B, false);
            w.Frames(1);
            Assert.True(right.brakeValue > 0.5f);
            Assert.True(System.Math.Abs(right.brakeValue - model.brakeValue) < 0.05f, right.brakeValue + " vs " + model.brakeValue + " " + model.joystickRight.brakeValue);
            // Tapping L for one frame sets flap position 1, and after 2 s the model's positionFlap
            // has reached 1.
            Input.HostSetKey(KeyCode.L, true);
            w.Frames(1);
            Input.HostSetKey(KeyCode.L, false);
            w.Seconds(2);
            Assert.Equal(1, right.flapPosition);
            Assert.Equal(1f, model.positionFlap);
            w.Click("ELEVATOR TRIM");
            w.Seconds(2);
            // In the ELEVATOR TRIM section, holding V for a second drives the trim to about -1,
            // and the model follows within 0.05.
            Input.HostSetKey(KeyCode.V, true);
            w.Seconds(1);
            Input.HostSetKey(KeyCode.V, false);
            w.Frames(1);
            Assert.True(right.trimValue < -0.99f, "trim " + right.trimValue);
            Assert.True(System.Math.Abs(right.trimValue - model.trimValue) < 0.05f, right.trimValue + " vs " + model.trimValue);
            // G held for two frames raises the gear on the model.
            Input.HostSetKey(KeyCode.G, true);
            w.Frames(2);
            Input.HostSetKey(KeyCode.G, false);
            Assert.True(model.gearUp);
            w.NoExceptions();
        }
    }

    [Fact]
    public void TiltIsReadAgainstTheCalibratedPose()
    {
        using (var w = Flight.Fly(accelerometer: true))
        {
            Avion model = Flight.Model();
            // Calibrating at z = -0.6 makes that pose neutral, so the elevator stays at 0. Tilting
            // 0.2 further, to -0.8, then pushes the elevator above 0.1.
            Input.HostTilt(new Vector3(0, 0, -0.6f));
            w.Click("Calibrate");
            w.Seconds(1);
            Assert.Equal(0, model.fElevador, 3);
            Input.HostTilt(new Vector3(0, 0, -0.8f));
            w.Seconds(1);
            Assert.True(model.fElevador > 0.1);
        }
    }

    [Fact]
    public void InvertedPitchAndSensitivityChangeTheStick()
    {
        using (var w = Flight.Fly(invertedPitch: true, sensitivity: 4))
        {
            Avion model = Flight.Model();
            // Sensitivity 4 sets a multiplicador of 2. With inverted pitch, an upward push must
            // leave the elevator between -0.09 and -0.1 after ten frames.
            Assert.Equal(2f, Flight.Joystick(false).multiplicador);
            Flight.Push<GameMenuLeft>(w, 2, 0, 120);
            w.Frames(10);
            // pushed up, the elevator goes down, twice as fast as at the middle sensitivity
            Assert.InRange(model.fElevador, -0.1 - 1e-6, -0.01 * 9);
        }
    }

    [Fact]
    public void NoFuelCutsTheEngineAndACrashStopsTheModel()
    {
        using (var w = Flight.Fly())
        {
            Avion model = Flight.Model();
            Flight.Push<GameMenuRight>(w, 1, 0, 120);
            w.Seconds(2);
            // Burn from 1 empties the tank within its own frame, and the next frame cuts the
            // throttle to 0.
            Flight.Burn(w, 1);
            Assert.Equal(0, Flight.Joystick(false).fuelQuantity);
            w.Frames(1);
            Assert.Equal(0, Flight.Joystick(true).throttleValue);
            // With crashed set on the right joystick, the model's position stays the same for a
            // full second.
            Flight.Joystick(true).crashed = true;
            Vector3 stopped = model.transform.position;
            w.Seconds(1);
            Assert.Equal(stopped, model.transform.position);
        }
    }
}
