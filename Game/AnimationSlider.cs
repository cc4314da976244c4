/*
 * Lets the keyboard drive three control-surface animations: ailerons, elevator and rudder. Each
 * has a value held in the range -1 to 1. OnGUI moves the values with the keys and blends in the
 * clip that matches each sign. Update eases every value back toward zero. LateUpdate stops the
 * clip for the opposite sign and sets the active clip's time to the value's magnitude, so the
 * clips are scrubbed by hand rather than played.
 */
using UnityEngine;

public  class AnimationSlider : MonoBehaviour
{
	/// <summary>
	/// The sign picks the clip (positive is the Right, Down or RudderRight clip) and the magnitude
	/// is used as the clip time in seconds.
	/// </summary>
	public  float heSliderValue;
	public  float vertSliderValue;
	public  float rudderSliderValue;
	/// <summary>
	/// Holds whichever aileron state was scrubbed last.
	/// </summary>
	public  UnityEngine.AnimationState myAnimation;
	public  UnityEngine.AnimationState myAnimationElev;
	public  UnityEngine.AnimationState myAnimationRudder;
    public int vPosicionX = 20;
    public int vPosicionY = 20;
    public int vAlto = 40;
    public int vAncho = 200;
    public float vMaxSpeed = 1f;
    public float vMinSpeed;
    public Vector2 absJoyPos;

	void  Start (){
	}
	
	/// <summary>
	/// Unity runs this after Update's decay, so each frame the scrubbed pose matches the value
	/// after easing. When a value is exactly 0, neither branch runs and the last clip keeps its
	/// time.
	/// </summary>
	void  LateUpdate (){
        if (heSliderValue > 0)
        {
            // Stopping the opposite clip keeps both bank directions from playing together when the
            // sign flips.
            animation.Stop("AileronsBankLeft");
            myAnimation = animation["AileronsBankRight"];
            // For example, a value of 0.4 places the clip 0.4 seconds in; the negative branches
            // flip the sign, so -0.4 gives the same time on the mirror clip.
            myAnimation.time = heSliderValue;
        } //if (heSliderValue > 0)
        else  if (heSliderValue < 0)
        {
            animation.Stop("AileronsBankRight");
            myAnimation = animation["AileronsBankLeft"];
            myAnimation.time = -heSliderValue;
        }// else  if (heSliderValue < 0)
        if (vertSliderValue > 0)
        {
            animation.Stop("ElevatorUp");
            myAnimationElev = animation["ElevatorDown"];
            myAnimationElev.time = vertSliderValue;
        } //if (vertSliderValue > 0)
        else  if (vertSliderValue < 0)
        {
            animation.Stop("ElevatorDown");
            myAnimationElev = animation["ElevatorUp"];
            myAnimationElev.time = -vertSliderValue;
        }
        if (rudderSliderValue > 0)
        {
            animation.Stop("RudderLeft");
            myAnimationRudder = animation["RudderRight"];
            myAnimationRudder.time = rudderSliderValue;
        } //if (rudderSliderValue > 0)
        else  if (rudderSliderValue < 0)
        {
            animation.Stop("RudderRight");
            myAnimationRudder = animation["RudderLeft"];
            myAnimationRudder.time = -rudderSliderValue;
        }// else  if (rudderSliderValue < 0)
    }
    /// <summary>
    /// A key steps its value by 0.01 on each OnGUI call, which Unity can make more than once a
    /// frame, so a held key's rate depends on GUI events as well as on the frame rate.
    /// </summary>
    void OnGUI()
    {
        if (Input.GetKey(KeyCode.K))
        {
            heSliderValue = heSliderValue - 0.01f;
            // The clamp keeps the clip time within 0 to 1 seconds.
            if (heSliderValue < -1f)
                heSliderValue = -1f;
        }
        if (Input.GetKey(KeyCode.J))
        {
            heSliderValue = heSliderValue + 0.01f;
            if (heSliderValue > 1f)
                heSliderValue = 1f;
        }
        if (Input.GetKey(KeyCode.M))
        {
            vertSliderValue = vertSliderValue - 0.01f;
            if (vertSliderValue < -1f)
                vertSliderValue = -1f;
        }
        if (Input.GetKey(KeyCode.I))
        {
            vertSliderValue = vertSliderValue + 0.01f;
            if (vertSliderValue > 1f)
                vertSliderValue = 1f;
        }
        if (Input.GetKey(KeyCode.U))
        {
            rudderSliderValue = rudderSliderValue - 0.01f;
            if (rudderSliderValue < -1f)
                rudderSliderValue = -1f;
        }
        if (Input.GetKey(KeyCode.O))
        {
            rudderSliderValue = rudderSliderValue + 0.01f;
            if (rudderSliderValue > 1f)
                rudderSliderValue = 1f;
        }
        // Blend only weights the clip in; LateUpdate then sets where it sits.
        if (heSliderValue > 0)
        {
            animation.Blend("AileronsBankRight");
        }
        if (heSliderValue < 0)
        {
            animation.Blend("AileronsBankLeft");
        }
        if (vertSliderValue > 0)
        {
            animation.Blend("ElevatorDown");
        }
        if (vertSliderValue < 0)
        {
            animation.Blend("ElevatorUp");
        }
        if (rudderSliderValue > 0)
        {
            animation.Blend("RudderRight");
        } //if (rudderSliderValue > 0)
        if (rudderSliderValue < 0)
        {
            animation.Blend("RudderLeft");
        }
    }




/// <summary>
/// Each nonzero value loses value*deltaTime*3 per frame, which is exponential easing. At 60 fps the
/// factor is about 0.05, so 1.0 becomes 0.95 after one frame.
/// </summary>
void  Update (){

        if (heSliderValue != 0)
            heSliderValue -= heSliderValue * Time.deltaTime * 3;

        if (vertSliderValue != 0)
            vertSliderValue -= vertSliderValue * Time.deltaTime * 3;

        if (rudderSliderValue != 0)
            rudderSliderValue -= rudderSliderValue * Time.deltaTime * 3;

    

}
}
