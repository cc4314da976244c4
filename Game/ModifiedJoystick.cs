/*
 * Runs a touch joystick for Unity. externalStart places its GUITexture in a rectangle given by the
 * caller. Each frame, Update latches one finger per joystick, moves the thumb inset with that
 * finger inside a square boundary, and turns the inset's offset into position. externalStart must
 * run before Update and OnGUI, because it assigns gui, defaultRect and the touch zone, and Update
 * reads gui on every path. All joysticks share a static array, filled once by FindObjectsOfType,
 * which lets one joystick take a finger from another through LatchedFinger. When
 * accelerationEnabled is set, touch handling is skipped and dir becomes the device acceleration
 * minus the reading stored by calibrate.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(GUITexture))]
public class ModifiedJoystick : MonoBehaviour
    {
    public bool rightJoystick;
    public float multiplicador = 1;
    public int menuState = 3;
    public int throttleValue;
    public int rpmValue;
    public int minRPM;
    public int maxRPM;
    public float brakeValue;
    public int flapPosition;
    public float trimValue;
    public int gearMovement;
    public int fuelQuantity = 100;
    public float heightAdjustment;
    public float startingHeight;
    public bool crashed;
    // A static collection of all joysticks
    [NonSerialized]
    public static ModifiedJoystick[] joysticks;
    /// <summary>
    /// Set once the shared array is filled. Disable and OnDestroy clear it, so the next Update
    /// gathers the joysticks again.
    /// </summary>
    [NonSerialized] static bool enumeratedJoysticks;
    [NonSerialized] private static float tapTimeDelta = 0.3f;

    // Handle to the texture
    public Texture joyTexture;

    // Screen Touch zone
    private Rect touchZone;
    /// <summary>
    /// Joystick output per axis, where 0 is the rest position and ±1 is the edge of the boundary.
    /// It is rewritten at the end of every touch-mode Update.
    /// </summary>
    public Vector2 position;
    /// <summary>
    /// Because this stays zero, the dead-zone tests in Update never zero an axis.
    /// </summary>
    private Vector2 deadZone = Vector2.zero;

    // Should the output be normalized?
    private bool normalize;

    // The id of the last detected finger to be latched on
    public int lastFingerId = -1;
    private Vector2 fingerDownPos;
    private float fingerDownTime;
    private float firstDeltaTime = 0.5f;

    // GUI
    GUITexture gui;
    // The default rectangle of the joysticks
    public Rect defaultRect;
    private ModifiedBoundary guiBoundary = new ModifiedBoundary();
    private Vector2 guiTouchOffset;
    private Vector2 guiCenter;
    /// <summary>
    /// Touch point where the latched finger began. Drag offsets in Update are measured from it.
    /// </summary>
    private Vector2 startPosition;

    /// <summary>
    /// Screen area, with y measured from the bottom as touch positions are, in which a touch may
    /// latch to this joystick.
    /// </summary>
    private Rect joystickTouchZone;
    bool initialized;

    private float deltaX;
    private float deltaY;
    /// <summary>
    /// Half the boundary width, which equals defaultRect.width. Drags longer than this are pinned
    /// to a circle of this radius.
    /// </summary>
    private float radius;
    private float angle;
    private float hipo;

    // Accelerometer
    public Vector3 calibration = Vector3.zero;
    public Vector3 dir = Vector3.zero;
    public bool accelerationEnabled;
    public Rect rectJoystick;
    public bool tocado;
    
    
    /// <summary>
    /// Resets the shared statics. Any joystick still alive finds enumeratedJoysticks false and
    /// refills the array on its next Update.
    /// </summary>
    public virtual void OnDestroy()
    {
        guiBoundary = null;
        gui = null;
        joyTexture = null;
        joysticks = null;
        enumeratedJoysticks = false;
        tapTimeDelta = 0.3f;
    }

    // Use this for initialization
    public virtual void Start()
    {

    }

    /// <summary>
    /// Example: tempRect (100,200,200,200) with Screen.height 1000 gives defaultRect
    /// (170,670,60,60), guiTouchOffset (60,60), guiCenter (230,730), boundary x 110..230 and y
    /// 610..730, and radius 60.
    /// </summary>
    public virtual void externalStart(Rect tempRect, float width, float height)
    {
        gui = GetComponent(typeof(GUITexture)) as GUITexture;
        // Centres the texture's inset on tempRect's middle, flipping y from a top-left origin to
        // the screen's bottom-left origin.
        gui.pixelInset = new Rect(tempRect.x + width / 2 - gui.pixelInset.width / 2, Screen.height - (tempRect.y) - height / 2 - gui.pixelInset.height / 2, gui.pixelInset.width, gui.pixelInset.height); 
        defaultRect = gui.pixelInset;
        // The thumb square is 30% of tempRect's width on both sides and is centred in tempRect.
        defaultRect.width =tempRect.width*0.3f;
        defaultRect.height = tempRect.width * 0.3f;
        defaultRect.x = tempRect.x+tempRect.width/2-defaultRect.width/2;
        defaultRect.y = Screen.height - (tempRect.y + tempRect.height / 2 + defaultRect.height / 2);

        // Zeroing the object's x and y leaves pixelInset as the only offset of the texture on
        // screen.
        Vector3 objectPosition = transform.position;
        objectPosition.x = 0;
        objectPosition.y = 0;
        transform.position = objectPosition;

        // The offset is the size of the default rectangle
        guiTouchOffset.x = defaultRect.width;
        guiTouchOffset.y = defaultRect.height;

        // Calculate the center
        guiCenter.x = defaultRect.x + guiTouchOffset.x;
        guiCenter.y = defaultRect.y + guiTouchOffset.y;

        // Calculate the bounds
        guiBoundary.min.x = defaultRect.x - guiTouchOffset.x ;
        guiBoundary.max.x = defaultRect.x + guiTouchOffset.x ;
        guiBoundary.min.y = defaultRect.y - guiTouchOffset.y ;
        guiBoundary.max.y = defaultRect.y + guiTouchOffset.y ;

        // The zone spans width pixels around the inset's left edge and runs from the bottom of the
        // screen up to tempRect's top edge.
        joystickTouchZone.xMin = ((gui.pixelInset.x)-(width/2));
        joystickTouchZone.yMin = 0;
        joystickTouchZone.xMax = ((gui.pixelInset.x)+(width/2));
        joystickTouchZone.yMax = Screen.height-tempRect.y;
        radius = (guiBoundary.max.x - guiBoundary.min.x) / 2;
        initialized = true;
    }

    public virtual void Disable()
    {
        gameObject.SetActive(false);
        enumeratedJoysticks = false;

    }

    /// <summary>
    /// Flap position stays within 0..2 in both directions.
    /// </summary>
    public virtual void lowerFlaps()
    {
        flapPosition++;
        if (flapPosition > 2)
            flapPosition = 2;
    }

    public virtual void raiseFlaps()
    {
        flapPosition--;
        if (flapPosition < 0)
            flapPosition = 0;
    }

    /// <summary>
    /// Restoring defaultRect makes Update compute position as (0,0).
    /// </summary>
    public virtual void ResetJoystick()
    {
        // Release the finger control and set the joystick back to the default position
        gui.pixelInset = defaultRect;
        lastFingerId = -1;
        position=Vector2.zero;
        fingerDownPos = Vector2.zero;
    }
    public virtual bool IsFingerDown()
    {
        return (lastFingerId != -1);
    }

    /// <summary>
    /// Called on every other joystick when one latches a finger, so a finger drives at most one
    /// joystick.
    /// </summary>
    public virtual void LatchedFinger(int fingerId)
        {
        // If another joystick has latched this finger, then we must release it
        if (lastFingerId == fingerId)
            {   
            ResetJoystick();
        }
    }

    /// <summary>
    /// Draws at rectJoystick, which Update recomputes each frame, and only after externalStart has
    /// run.
    /// </summary>
    public virtual void OnGUI()
    {
        GUI.depth = -10;

        if (initialized && !accelerationEnabled)
        {
            GUI.DrawTexture(rectJoystick, joyTexture);
        }
    }

    // Update is called once per frame
    public virtual void Update()
    {

        if (accelerationEnabled)
        {
            dir = Input.acceleration-calibration;
            if (Input.acceleration.x < calibration.x)
                print("Left");
            if (Input.acceleration.x > calibration.x)
                print("Right");
            if (Input.acceleration.z > calibration.z)
                print("Go UP");
            if (Input.acceleration.z < calibration.z)
                print("Go DOWN");
        }
        else
        {
            if (!enumeratedJoysticks)
            {
                // Collect all joysticks in the game, so we can relay finger latching messages
                joysticks = FindObjectsOfType(typeof(ModifiedJoystick)) as ModifiedJoystick[];
                enumeratedJoysticks = true;
            }

            // With no touches the joystick snaps back every frame.
            int count = Input.touchCount;

            // Latch fingers
            if (count == 0)
                ResetJoystick(); // otherwise, when all touches are released, the first joystick is not stopped from the JoyStick End Position
            else
            {
                for (int i = 0; i < count; i++)
                {
                    Touch touch = Input.GetTouch(i);

                    bool insideZone = false;
                    // Each touch overwrites tocado, so after the loop it reflects only the last
                    // touch.
                    if (joystickTouchZone.Contains(touch.position))
                    {
                        insideZone = true;
                        tocado = true;
                    }
                    else tocado = false;

                    if (insideZone)
                        // Check if this joystick is not yet latched onto this finger
                        if (lastFingerId == -1 || lastFingerId !=touch.fingerId)
                        {
                            // Check if the finger is latched to another joystick
                            bool latched = false;      // Whether the finger is latched to another joystick
                            // Scans the shared array for another joystick that already holds this
                            // finger.
                            foreach (ModifiedJoystick j in joysticks)
                            {
                                if (j != this && j.lastFingerId ==touch.fingerId)
                                    latched = true;
                            }

                            // Only latch to the finger if another joystick is not latched to it
                            if (!latched)
                            {
                                // Latching replaces any finger this joystick held. startPosition
                                // is only refreshed when the touch has just begun, so a finger
                                // sliding in from outside keeps the previous start point.
                                lastFingerId = touch.fingerId;
                                foreach (ModifiedJoystick j in joysticks)
                                {
                                    if (j != this)        // For other joysticks that were latched to this finger, release them
                                        j.LatchedFinger(touch.fingerId);
                                }
           
                                // If the finger was just touched, save the start position of the touch
                                    if (touch.phase == TouchPhase.Began)
                                        {
                                        startPosition = touch.position;
                                    }
                            }
                        }

                    // Move the joystick with the latched finger
                    if (lastFingerId == touch.fingerId)
                    {
                        // Example: start (200,300) and touch (290,300) give hipo 90, which is more
                        // than radius 60, and angle 0. The inset then goes to x 170+60=230, the
                        // boundary maximum, and y 670. A right joystick keeps x at defaultRect.x,
                        // so it moves only vertically.
                        deltaX = touch.position.x - startPosition.x;
                        deltaY = touch.position.y - startPosition.y;
                        angle = Mathf.Atan2(deltaY, deltaX);
                        hipo = Mathf.Sqrt(deltaX * deltaX + deltaY * deltaY);
                        Rect inset = gui.pixelInset;
                        if (hipo > radius)
                        {
                            if (rightJoystick)
                                inset.x = defaultRect.x;
                            else
                                inset.x = defaultRect.x + radius * Mathf.Cos(angle);

                            inset.y = defaultRect.y + radius * Mathf.Sin(angle);
                        }
                        else
                        {
                            // Inside the radius, the raw drag offset is added to the rest position
                            // and clamped to the boundary box.
                            if (rightJoystick)
                                inset.x = Mathf.Clamp(defaultRect.x, guiBoundary.min.x, guiBoundary.max.x);
                            else
                                inset.x = Mathf.Clamp(defaultRect.x + (touch.position.x - startPosition.x), guiBoundary.min.x, guiBoundary.max.x);

                            inset.y = Mathf.Clamp(defaultRect.y + (touch.position.y - startPosition.y), guiBoundary.min.y, guiBoundary.max.y);
                        }
                        gui.pixelInset = inset;
                        // The inset is written before the reset, but the reset restores
                        // defaultRect before position is computed.
                        if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                            ResetJoystick();
                    }


                }

            }
            // Using the externalStart example, this reduces to (inset.x-170)/60: 0 at rest, and -1
            // or 1 at the boundary edges.
            position.x = (gui.pixelInset.x + guiTouchOffset.x - guiCenter.x) / guiTouchOffset.x;
            position.y = (gui.pixelInset.y + guiTouchOffset.y - guiCenter.y) / guiTouchOffset.y;
            var absJoyPos = new Vector2(Mathf.Abs(position.x), Mathf.Abs(position.y));
            // With normalize on, the value is rescaled past the dead zone, for example dead 0.2
            // and magnitude 0.6 give (0.6-0.2)/0.8=0.5, keeping its sign.
            if (absJoyPos.x < deadZone.x) position.x = 0;
            else if (normalize) position.x = Mathf.Sign(position.x) * (absJoyPos.x - deadZone.x) / (1 - deadZone.x);

            if (absJoyPos.y < deadZone.y) position.y = 0;
            else if (normalize) position.y = Mathf.Sign(position.y) * (absJoyPos.y - deadZone.y) / (1 - deadZone.y);
        }
        // Converts the inset back to GUI coordinates with y from the top, Screen.height - y -
        // height, for OnGUI. For example, y 670 and height 60 on a 1000-pixel screen give 270.
        rectJoystick = new Rect(gui.pixelInset.x, Screen.height - gui.pixelInset.y - gui.pixelInset.height / 2 - gui.pixelInset.height / 2, gui.pixelInset.width, gui.pixelInset.height);
    }

    public virtual void toggleAccel(bool val)
    {
        accelerationEnabled = val;
    }

    /// <summary>
    /// Stores the current reading as neutral. Update measures dir and the tilt messages against it.
    /// </summary>
    public virtual void calibrate()
    {
        calibration = Input.acceleration;
    }

    public virtual void Main () {}
}

/// <summary>The box the joystick's thumb may be dragged within, in screen pixels.</summary>
[Serializable]
public class ModifiedBoundary
{
    /// <summary>
    /// Filled by externalStart. Update clamps the inset's x and y to these limits.
    /// </summary>
    public Vector2 min = Vector2.zero;
    public Vector2 max = Vector2.zero;
}
