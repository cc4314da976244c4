/*
 * Animates the landing gear and the wheel spin for the object named C185F. childCollisionEnter
 * starts a wheel's spin clip at speed 2 when that wheel's named child touches something.
 * childCollisionExit clears the wheel's flag, and from then on Update decays the spin until it
 * stops. The GEAR button flips the gear direction and sets gearActivated. Update then calls
 * moveGear each frame, which moves the gear clip's time by hand until it reaches 3.3 or 0.
 */
using UnityEngine;

public  class CollisionDetection : MonoBehaviour
{
    /// <summary>
    /// Element 0 is played whenever the gear button is pressed.
    /// </summary>
    public AudioClip[] aircraftSounds;
    public UnityEngine.AnimationState myAnimationGear;
    public UnityEngine.AnimationState myAnimationRightWheel;
    public UnityEngine.AnimationState myAnimationLeftWheel;
    public UnityEngine.AnimationState myAnimationBackWheel;
    public float temp;
    /// <summary>
    /// A copy of the gear clip time, refreshed every frame.
    /// </summary>
    public float animationTime;
    /// <summary>
    /// When false, Update decays that wheel's spin speed each frame; reaching a near-zero speed
    /// sets it back to true.
    /// </summary>
    public bool slowedDownRightWheel = true;
    public bool slowedDownLeftWheel = true;
    public bool slowedDownBackWheel = true;
    public bool firstTime = true;
    public bool gearActivated;
    /// <summary>
    /// True means the gear clip time is moving up toward 3.3; false means it is moving down toward
    /// 0.
    /// </summary>
    public bool upDown;
	void  Start (){
        // Clip lookups only happen on that object; on any other, the states stay null and the gear
        // button is not drawn.
        if (gameObject.name == "C185F")
        {
            myAnimationGear = animation["Gear"];
            myAnimationRightWheel = animation["WheelRight"];
            myAnimationLeftWheel = animation["WheelLeft"];
            myAnimationBackWheel = animation["WheelBack"];
        }
    }
    /// <summary>
    /// The name check keeps these lines from running on objects whose states were never looked up
    /// in Start.
    /// </summary>
    void  Update (){
        if (gameObject.name == "C185F")
        {
            animationTime = myAnimationGear.time;
            if (!slowedDownRightWheel)
                slowAnimationDownRightWheel();
            if (!slowedDownLeftWheel)
                slowAnimationDownLeftWheel();
            if (!slowedDownBackWheel)
                slowAnimationDownBackWheel();
            if (gearActivated)
                moveGear();
        }
    }
    /// <summary>
    /// Matches the wheel children by their names. Contact sets the flag to true, so any decay in
    /// progress stops while the wheel spins at speed 2.
    /// </summary>
    void  childCollisionEnter ( GameObject child  ){
        Debug.Log(("COLLISION ENTER RECIBIDA DE: " + child.name));
        if (child.name == "rueda_der")
        {
            animation.Blend("WheelRight");
            slowedDownRightWheel = true;
            myAnimationRightWheel.speed = 2;
        } //if (child.name=="rueda_der")
        if (child.name == "rueda_izq")
        {
            animation.Blend("WheelLeft");
            slowedDownLeftWheel = true;
            myAnimationLeftWheel.speed = 2;
        } //if (child.name=="rueda_izq")
        if (child.name == "ruedita")
        {
            animation.Blend("WheelBack");
            slowedDownBackWheel = true;
            myAnimationBackWheel.speed = 2f;
        } //if (child.name=="ruedita")

    } //CollisionEnter

    /// <summary>
    /// The else-if chain clears at most one wheel's flag per call.
    /// </summary>
    void  childCollisionExit ( GameObject child  ){
        Debug.Log(("Collision exit de: " + child.name));
        if (child.name == "rueda_der")
            slowedDownRightWheel = false;
        else            if (child.name == "rueda_izq")
            slowedDownLeftWheel = false;
        else        if (child.name == "ruedita")
            slowedDownBackWheel = false;
    }

	void  slowAnimationDownRightWheel (){
        // The speed shrinks by half of its value per second. For example, 2 at a deltaTime of 0.02
        // becomes 1.98. Starting from 2, it falls below 0.01 after about ln(200)/0.5 ≈ 10.6
        // seconds, is clamped to 0, and the flag ends further calls.
        myAnimationRightWheel.speed = myAnimationRightWheel.speed - myAnimationRightWheel.speed * Time.deltaTime * 0.5f;
        if (myAnimationRightWheel.speed < 0.01f)
        {
            myAnimationRightWheel.speed = 0;
            slowedDownRightWheel = true;
        }
    }
	void  slowAnimationDownLeftWheel (){
        myAnimationLeftWheel.speed = myAnimationLeftWheel.speed - myAnimationLeftWheel.speed * Time.deltaTime * 0.5f;
        if (myAnimationLeftWheel.speed < 0.01f)
        {
            myAnimationLeftWheel.speed = 0;
            slowedDownLeftWheel = true;
        }
    }
	void  slowAnimationDownBackWheel (){
        myAnimationBackWheel.speed = myAnimationBackWheel.speed - myAnimationBackWheel.speed * Time.deltaTime * 0.5f;
        if (myAnimationBackWheel.speed < 0.01f)
        {
            myAnimationBackWheel.speed = 0;
            slowedDownBackWheel = true;
        }
    }

	/// <summary>
	/// Time changes in proportion to its own value. At a deltaTime of 0.02, 1.0 becomes 1.02 when
	/// going up and 0.98 when going down.
	/// </summary>
	void  moveGear (){
        if(upDown)
        if (myAnimationGear.time < 3.3f)
        {
            myAnimationGear.time = myAnimationGear.time + myAnimationGear.time * Time.deltaTime * 1f;
            temp = myAnimationGear.time;
        } //if (myAnimationGear.time<3.3f)
        else
        {
            gearActivated = false;
            // Pinning the time at 3.3 and setting speed to 0 holds the clip on its end pose, so
            // only this method moves it.
            myAnimationGear.time = 3.3f;
            myAnimationGear.speed = 0;
        }
        if(!upDown)
        if (myAnimationGear.time > 0)
        {
            myAnimationGear.time = myAnimationGear.time - myAnimationGear.time * Time.deltaTime * 1;
            temp = myAnimationGear.time;
        } //if (myAnimationGear.time>0)
        else
        {
            gearActivated = false;
            myAnimationGear.speed = 0;
        }
    }
    /// <summary>
    /// A fixed 100×100 button at screen position (700, 10), drawn only for C185F.
    /// </summary>
    void  OnGUI (){
        if (gameObject.name == "C185F" && GUI.Button(new Rect(700, 10, 100, 100), "GEAR"))
        {
            if (firstTime)
                animation.Blend("Gear");
            if (!upDown)
            {
                // The clip resumes from temp, the last time moveGear wrote. Speed ±1 only records
                // the direction of travel.
                myAnimationGear.time = temp;
                myAnimationGear.speed = 1;
                upDown = true;
            } //if (!upDown)
            else
            {
                animation.Blend("Gear");
                myAnimationGear.time = temp;
                myAnimationGear.speed = -1;
                upDown = false;
				
            }
            // From here Update calls moveGear each frame until an endpoint clears this flag.
            gearActivated = true;
            // This needs an AudioSource on the object and at least one clip in aircraftSounds.
            audio.clip = aircraftSounds[0];
            audio.Play();
        }
    }
}
