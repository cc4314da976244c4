/*
 * Animates the aircraft model's legacy Animation states from input, physics and collisions:
 * landing gear, flaps, wheel spin and propeller, plus the engine sound. Update turns keys and
 * right-joystick gear requests into pressGearButton, lowerFlaps and raiseFlaps calls. It then
 * advances running moves through moveGear and moveFlaps until each reaches its end and clears its
 * busy flag. Wheel spin follows rigidbody speed while childCollisionEnter reports contact, and
 * decays after childCollisionExit. LateUpdate maps joystick RPM onto propeller speed, and flap and
 * gear state is mirrored into GameMenuRight.
 */
using System;
using UnityEngine;

[Serializable]
public class AircraftAnimations : MonoBehaviour
{
    public float animationSpeed;
    public AudioClip gearSound;
    public GameObject engine;
    public GameObject aircraftAnim;
    public bool soundEnabled = true;
    public Vector3 calibration = Vector3.zero;
    public Vector3 dir = Vector3.zero;
    public bool accelerometerEnabled;
    public GameObject menuRight;
    public GameMenuRight rightMenuScript;
    public GameObject gameManager;
    public AudioClip[] aircraftSounds;
    public AudioSource audioPropeller;
    public AudioClip clipExterior;
    public AudioClip clipVC;
    public bool gearAvailable;
    public bool flapsAvailable = true;
    /// <summary>
    /// flapPosition runs from 0 to this count, and step n stops the Flaps clip at n/flapPositions
    /// of its length: on a 1.5 s clip the stops are 0, 0.75 and 1.5 s.
    /// </summary>
    private int flapPositions = 2;
    public int flapPosition;
    public float aileronSliderValue;
    public float bounceSliderValue = 0.5f;
    public float neutralBounceValue = 0.5f;
    public float val;
    /// <summary>
    /// LateUpdate keeps this between minPropSliderVal and maxPropSliderVal and sets propeller speed
    /// to this minus 0.3, so the speed ranges from 0.4 to 1.0.
    /// </summary>
    public float propellerSliderValue = 0.7f;
    private float minPropSliderVal = 0.7f;
    private float maxPropSliderVal = 1.3f;
    public AnimationState myAnimationGear;
    public AnimationState myAnimationRightWheel;
    public AnimationState myAnimationLeftWheel;
    public AnimationState myAnimationBackWheel;
    public AnimationState myAnimationBounce;
    public AnimationState flapAnimation;
    public AnimationState propAnimation;
    public AnimationState wheelAnimation;
    public bool firstTime = true;
    /// <summary>
    /// gearActivated is true while a Gear move runs and blocks new presses. upDown is the direction
    /// of the last move started, and is true after the forward play from pressGearButton(false).
    /// </summary>
    public bool gearActivated;
    public bool upDown;
    /// <summary>
    /// True while the wheel is in contact, as set by childCollisionEnter and cleared by
    /// childCollisionExit; while true its spin tracks animationSpeed, otherwise Update decays it.
    /// </summary>
    public bool slowedDownRightWheel;
    public bool slowedDownLeftWheel;
    public bool slowedDownBackWheel;
    /// <summary>
    /// Each is true only while its wheel touches a collider named pista.
    /// </summary>
    public bool ruedaDerPista;
    public bool ruedaIzqPista;
    public bool ruedaCenPista;
    /// <summary>
    /// flapsActivated is true while a flap move runs; flapsUp or flapsDown, never both, picks
    /// whether moveFlapsUp or moveFlapsDown advances it.
    /// </summary>
    public bool flapsActivated;
    public bool flapsUp;
    public bool flapsDown;
    /// <summary>
    /// Flaps clip time where the last move stopped; each new move restarts from it.
    /// </summary>
    public float tempFlapsAnimationTime;
    public GameObject joyLeft;
    public GameObject joyRight;
    public ModifiedJoystick joystickLeft;
    public ModifiedJoystick joystickRight;
    public Vector2 absJoyLeftPos = default(Vector2);
    public Vector2 absJoyRightPos = default(Vector2);
    private GameManager gameManagerScript;
    private GameObject changer;
    private ChangeCamerasFINAL camChanger;

    public virtual void toggleAccelerator(bool val)
    {
        accelerometerEnabled = val;
    }

    public virtual void setVCsound()
    {
        // Does nothing until audioPropeller is set, which Update does from engine while it is
        // null; Play restarts the source with the cockpit clip.
        if (soundEnabled && audioPropeller != null)
        {
            audioPropeller.clip = clipVC;
            audioPropeller.Play();
        }
    }

    public virtual void setRPMsound()
    {
        if (soundEnabled && audioPropeller != null)
        {
            audioPropeller.mute = false;
            audioPropeller.clip = clipExterior;
            audioPropeller.Play();
        }
    }

    public virtual void Start()
    {
        menuRight = GameObject.Find("GameMenuRight");
        rightMenuScript = (GameMenuRight)menuRight.GetComponent(typeof(GameMenuRight));
        gameManager = GameObject.Find("GameManager");
        gameManagerScript = (GameManager)gameManager.GetComponent(typeof(GameManager));
        joyLeft = GameObject.Find("ModifiedJoystickLEFT");
        joyRight = GameObject.Find("ModifiedJoystickRIGHT");
        flapAnimation = aircraftAnim.animation["Flaps"];
        propAnimation = aircraftAnim.animation["Propeller"];
        aircraftAnim.animation.Blend("Propeller");
        aircraftAnim.animation.Blend("Flaps");
        flapAnimation.speed = 0f;
        wheelAnimation = aircraftAnim.animation["WheelLeft"];
        myAnimationGear = aircraftAnim.animation["Gear"];
        myAnimationRightWheel = aircraftAnim.animation["WheelRight"];
        myAnimationLeftWheel = aircraftAnim.animation["WheelLeft"];
        myAnimationBackWheel = aircraftAnim.animation["WheelBack"];

        if (joyLeft != null)
            joystickLeft = (ModifiedJoystick)joyLeft.GetComponent(typeof(ModifiedJoystick));
        if (joyRight != null)
            joystickRight = (ModifiedJoystick)joyRight.GetComponent(typeof(ModifiedJoystick));

        changer = GameObject.Find("CameraChanger");
        // Start requires GameMenuRight, GameManager and CameraChanger to exist in the scene; the
        // joysticks may be missing, and Update and LateUpdate then skip what joystickRight feeds.
        camChanger = (ChangeCamerasFINAL)changer.GetComponent(typeof(ChangeCamerasFINAL));
    }

    public virtual void raiseFlaps()
    {
        // Acts only with no flap move running and a lower step left. The step is decremented
        // first, so moveFlapsUp stops at the new target, and speed -1 plays back from the saved
        // time. An object named AircraftSounds must exist, and sound 0 is played from it.
        if (!flapsActivated && !flapsUp && !flapsDown && flapPosition > 0)
        {
            aircraftAnim.animation.Blend("Flaps");
            flapPosition--;
            flapsUp = true;
            flapsActivated = true;
            flapAnimation.time = tempFlapsAnimationTime;
            flapAnimation.speed = -1f;
            GameObject soundsObject = GameObject.Find("AircraftSounds");
            AircraftSounds sounds = (AircraftSounds)soundsObject.GetComponent(typeof(AircraftSounds));

            if (flapsAvailable && soundEnabled)
                sounds.playSound(0);
        }
    }

    public virtual void lowerFlaps()
    {
        // Mirror of raiseFlaps: needs flapPosition below flapPositions and plays the clip forward.
        if (!flapsActivated && !flapsUp && !flapsDown && flapPosition < flapPositions)
        {
            aircraftAnim.animation.Blend("Flaps");
            flapPosition++;
            flapsDown = true;
            flapsActivated = true;
            flapAnimation.time = tempFlapsAnimationTime;
            flapAnimation.speed = 1f;
            GameObject soundsObject = GameObject.Find("AircraftSounds");
            AircraftSounds sounds = (AircraftSounds)soundsObject.GetComponent(typeof(AircraftSounds));

            if (flapsAvailable && soundEnabled)
                sounds.playSound(0);
        }
    }

    public virtual void OnGUI()
    {
    }

    public virtual void Update()
    {
        // GetKey fires every frame while the key is held; the flags checked inside
        // pressGearButton, raiseFlaps and lowerFlaps keep repeats from restarting a move. As in the
        // right menu, the flap keys act only when no flap move runs, so the joystick steps with it.
        if (Input.GetKey(KeyCode.G))
            pressGearButton(false);
        if (Input.GetKey(KeyCode.T))
            pressGearButton(true);
        if (Input.GetKey(KeyCode.L) && !flapsActivated)
        {
            lowerFlaps();
            if (joystickRight != null)
                joystickRight.lowerFlaps();
        }
        if (Input.GetKey(KeyCode.O) && !flapsActivated)
        {
            raiseFlaps();
            if (joystickRight != null)
                joystickRight.raiseFlaps();
        }

        if (audioPropeller == null)
            audioPropeller = (AudioSource)engine.GetComponent(typeof(AudioSource));

        // Gear requests from the joystick: 1 acts like the G key and -1 like T, and resetting the
        // field to 0 makes each request act once.
        if (joystickRight != null && joystickRight.gearMovement != 0)
        {
            if (joystickRight.gearMovement == 1)
            {
                pressGearButton(false);
                joystickRight.gearMovement = 0;
            }
            else if (joystickRight.gearMovement == -1)
            {
                pressGearButton(true);
                joystickRight.gearMovement = 0;
            }
        }

        // Spin speed is half the rigidbody speed, zeroed below 0.1 and capped at 4: a speed of 5
        // gives 2.5, 0.15 gives 0.075 and then 0, and 12 gives 6 and then 4. The negated
        // comparisons also turn NaN into 0.
        animationSpeed = gameObject.rigidbody.velocity.magnitude / 2f;
        if (!(animationSpeed >= 0.1f))
            animationSpeed = 0f;
        if (!(animationSpeed >= 0f))
            animationSpeed = 0f;
        if (!(animationSpeed <= 4f))
            animationSpeed = 4f;
        if (slowedDownRightWheel && myAnimationRightWheel != null)
            myAnimationRightWheel.speed = animationSpeed;
        if (slowedDownLeftWheel && myAnimationLeftWheel != null)
            myAnimationLeftWheel.speed = animationSpeed;
        if (slowedDownBackWheel && myAnimationBackWheel != null)
            myAnimationBackWheel.speed = animationSpeed;
        if (flapsActivated)
            moveFlaps();

        if (!slowedDownRightWheel)
            slowAnimationDownRightWheel();
        if (!slowedDownLeftWheel)
            slowAnimationDownLeftWheel();
        if (!slowedDownBackWheel)
            slowAnimationDownBackWheel();
        if (gearActivated)
            moveGear();
    }

    public virtual void LateUpdate()
    {
        // Linear map of RPM onto 0.7 to 1.3: rpmValue 1500 between 500 and 2500 is 0.5 of the
        // range, giving 1.0 here and a propeller speed of 0.7. The 1f keeps the division floating
        // point; with no right joystick the value is left as it was.
        if (joystickRight != null)
            propellerSliderValue = minPropSliderVal + 0.6f * ((joystickRight.rpmValue
            - joystickRight.minRPM) * 1f / (joystickRight.maxRPM - joystickRight.minRPM));
        // If maxRPM equals minRPM the division gives NaN or an infinity; these clamps send NaN and
        // negative infinity to 0.7 and positive infinity to 1.3.
        if (!(propellerSliderValue >= minPropSliderVal))
            propellerSliderValue = minPropSliderVal;
        if (!(propellerSliderValue <= maxPropSliderVal))
            propellerSliderValue = maxPropSliderVal;
        if (propAnimation != null)
            propAnimation.speed = propellerSliderValue - 0.3f;
    }

    public virtual void playBounce()
    {
        aircraftAnim.animation.Blend("GearBounce");
    }

    public virtual void pressGearButton(bool upDownDirection)
    {
        // This lookup runs on each call, even the repeats while G or T is held, and needs an
        // AircraftSounds object in the scene.
        GameObject soundsObject = GameObject.Find("AircraftSounds");
        AircraftSounds sounds = (AircraftSounds)soundsObject.GetComponent(typeof(AircraftSounds));
        // Forward move: needs no gear move running and upDown false, as at start. Gear plays from
        // 0 at speed 0.33, so a 1 s clip takes about 3 s; the right menu gets gearUp true and
        // sound 1 plays.
        if (myAnimationGear != null && !upDownDirection && !gearActivated && !upDown)
        {
            aircraftAnim.animation.Blend("Gear");
            myAnimationGear.time = 0f;
            myAnimationGear.speed = 0.33f;
            upDown = true;
            gearActivated = true;
            rightMenuScript.gearUp = true;

            if (gearAvailable && soundEnabled)
                sounds.playSound(1);
        }
        else if (myAnimationGear != null)
        {
            // Reverse move: needs upDown true, so successful presses alternate; it plays from the
            // clip's end at -0.33.
            if (upDownDirection && !gearActivated && upDown)
            {
                aircraftAnim.animation.Blend("Gear");
                myAnimationGear.time = myAnimationGear.length;

                myAnimationGear.speed = -0.33f;
                upDown = false;
                gearActivated = true;
                rightMenuScript.gearUp = false;

                if (gearAvailable && soundEnabled)
                    sounds.playSound(1);
            }
        }
    }

    public virtual void childCollisionEnter(GameObject child, Collider theCollision)
    {
        // A wheel contact blends that wheel's spin in, marks it in contact and starts it at
        // animationSpeed; during a mission with aircraftSelected 1 it also calls setTailCam.
        if (child.name == "rueda_der" && myAnimationRightWheel != null)
        {
            aircraftAnim.animation.Blend("WheelRight");
            slowedDownRightWheel = true;
            myAnimationRightWheel.speed = animationSpeed;
            if (gameManagerScript.missionEnabled && gameManagerScript.aircraftSelected == 1)
                camChanger.setTailCam();

            if (theCollision.name == "pista")
                ruedaDerPista = true;
        }

        if (child.name == "rueda_izq" && myAnimationLeftWheel != null)
        {
            aircraftAnim.animation.Blend("WheelLeft");
            slowedDownLeftWheel = true;
            myAnimationLeftWheel.speed = animationSpeed;
            if (gameManagerScript.missionEnabled && gameManagerScript.aircraftSelected == 1)
                camChanger.setTailCam();

            if (theCollision.name == "pista")
                ruedaIzqPista = true;
        }

        if (child.name == "ruedita" && myAnimationBackWheel != null)
        {
            aircraftAnim.animation.Blend("WheelBack");
            slowedDownBackWheel = true;
            myAnimationBackWheel.speed = animationSpeed;
            if (gameManagerScript.missionEnabled && gameManagerScript.aircraftSelected == 1)
                camChanger.setTailCam();

            if (theCollision.name == "pista")
                ruedaCenPista = true;
        }

        // A hit on a listed airframe part is a crash unless the other collider has no parent or
        // its parent is tagged Points; startCrashSequence runs only on the first such hit.
        if (child.name == "CollisionBox" || child.name == "Rudder" || child.name == "TailFinRight"
            || child.name == "TailFinRight(Mirror)" || child.name == "RightWingOuterLower" || child.name == "RightWingOuterLower(Mirror)"
            || child.name == "RightWingOuterUpper" || child.name == "RightWingOuterUpper(Mirror)" || child.name == "RightWingOuter"
            || child.name == "RightWingOuter(Mirror)" || child.name == "RudderRight" || child.name == "RudderLeft")
            if (theCollision.transform.parent != null && !theCollision.transform.parent.gameObject.CompareTag("Points"))
            {
                if (!gameManagerScript.crashed)
                    gameManagerScript.startCrashSequence();
                gameManagerScript.crashed = true;
            }
    }

    public virtual void childCollisionExit(GameObject child, Collider theCollision)
    {
        // Clearing the contact flag lets Update start decaying that wheel's spin; the pista flag
        // is cleared only when the collider left is named pista.
        if (child.name == "rueda_der")
        {
            slowedDownRightWheel = false;

            if (theCollision.name == "pista")
                ruedaDerPista = false;
        }
        else
        {
            if (child.name == "rueda_izq")
            {
                slowedDownLeftWheel = false;

                if (theCollision.name == "pista")
                    ruedaIzqPista = false;
            }
            else
            {
                if (child.name == "ruedita")
                {
                    slowedDownBackWheel = false;

                    if (theCollision.name == "pista")
                        ruedaCenPista = false;
                }
            }
        }
    }

    public virtual void slowAnimationDownRightWheel()
    {
        if (myAnimationRightWheel != null)
        {
            // Loses half its speed per second, scaled by frame time, so 2.0 with a 0.02 s frame
            // becomes 1.98. Since this never reaches 0 by itself, values under 0.01 snap to 0.
            myAnimationRightWheel.speed = myAnimationRightWheel.speed - myAnimationRightWheel.speed * Time.deltaTime * 0.5f;
            if (!(myAnimationRightWheel.speed >= 0.01f))
                myAnimationRightWheel.speed = 0f;
        }
    }

    public virtual void slowAnimationDownLeftWheel()
    {
        if (myAnimationLeftWheel != null)
        {
            myAnimationLeftWheel.speed = myAnimationLeftWheel.speed - myAnimationLeftWheel.speed * Time.deltaTime * 0.5f;
            if (!(myAnimationLeftWheel.speed >= 0.01f))
                myAnimationLeftWheel.speed = 0f;
        }
    }

    public virtual void slowAnimationDownBackWheel()
    {
        if (myAnimationBackWheel != null)
        {
            myAnimationBackWheel.speed = myAnimationBackWheel.speed - myAnimationBackWheel.speed * Time.deltaTime * 0.5f;
            if (!(myAnimationBackWheel.speed >= 0.01f))
                myAnimationBackWheel.speed = 0f;
        }
    }

    public virtual void moveGear()
    {
        // A forward move ends when normalizedTime passes 1, a reverse one when it falls below 0;
        // clearing gearActivated allows the next press.
        if (upDown && !(aircraftAnim.animation["Gear"].normalizedTime <= 1f))
            gearActivated = false;
        if (!upDown && !(aircraftAnim.animation["Gear"].normalizedTime >= 0))
            gearActivated = false;
    }

    public virtual void moveFlaps()
    {
        if (flapsUp) moveFlapsUp();
        else if (flapsDown) moveFlapsDown();
    }

    public virtual void moveFlapsUp()
    {
        // Steps back 0.01 s a frame, clamped at 0, and stops at or below
        // flapPosition/flapPositions of the clip length, which is 0.75 s for step 1 of a 1.5 s
        // clip. The stop time is saved in tempFlapsAnimationTime and reported through flapsRaised.
        flapAnimation.time = flapAnimation.time - 0.01f;
        if (!(flapAnimation.time >= 0))
            flapAnimation.time = 0f;
        tempFlapsAnimationTime = flapAnimation.time;
        if (!(flapAnimation.time > flapPosition * 1f / flapPositions * flapAnimation.length))
        {
            flapAnimation.speed = 0f;
            flapsActivated = false;
            flapsUp = false;
            flapAnimation.time = tempFlapsAnimationTime;
            rightMenuScript.flapsRaised();
        }
    }

    public virtual void moveFlapsDown()
    {
        // Steps forward 0.01 s a frame, rounding to two decimals to keep the time on that grid
        // despite float error. It stops once the time reaches the step target, such as 1.5 s for
        // step 2 of a 1.5 s clip.
        flapAnimation.time = flapAnimation.time + 0.01f;
        flapAnimation.time = Mathf.Round(flapAnimation.time * 100f) / 100f;
        tempFlapsAnimationTime = flapAnimation.time;
        if (!(flapAnimation.time < flapPosition * 1f / flapPositions * flapAnimation.length))
        {
            flapAnimation.speed = 0f;
            flapsActivated = false;
            flapsDown = false;
            flapAnimation.time = tempFlapsAnimationTime;
            rightMenuScript.flapsLowered();
        }
    }
}
