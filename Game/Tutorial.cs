/*
 * Runs a 17-step on-screen tutorial over the flight controls, with one title and body per step and
 * a blinking arrow pointing at the control being explained. Start scales the styles and margin to
 * the screen height, fills the text table, computes the fixed rects and looks up Settings. Update
 * recomputes the arrow positions from the current screen size and drives the blink timer, and
 * OnGUI reads both to draw the current step. Prev and Next move tutorialCounter and notify the
 * right menu from step 11 on. Close resets the step, hands control back to the pause menu and
 * restores the accelerometer from Settings.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Tutorial : MonoBehaviour
{
	public GameObject menuPause;
	public GameObject menuGameLeft;
	public GameObject menuGameRight;
	public Settings gameSet;
	public GameMenuRight rightMenu;
	public GameMenuLeft leftMenu;
	/// <summary>
	/// The row is the step number 0–16; column 0 holds the title and column 1 the body text.
	/// </summary>
	public string[,] tutorialTexts = new string[17,2];
	/// <summary>
	/// Column 0 is x and column 1 is y, in screen pixels; row 0 is never filled, and arrows are
	/// drawn only for steps above 0.
	/// </summary>
	public float[,] arrowPositions = new float[17,2];
	public Vector2 arrowPos;
	/// <summary>
	/// The current step; the Prev button exists only above 0 and Next only below 16, so the step
	/// stays within the 17 rows of both tables.
	/// </summary>
	public int tutorialCounter = 0;
	
	public Texture textureNext;
	public Texture textureClose;
	public Texture blankTexture;
	public Texture texturePrevious;
	public Texture backgrdTexture;
	public Texture textureArrow;
		
	//rectangles guis
	private Rect rectBackground;//Background texture
	private Rect rectText;//Text area
	private Rect rectTutorialButtons;
	private Rect rectTutorialButtonsZONE;
	private Rect rectPrevButton;
	private Rect rectNextButton;
	
	public float sizeDifference = 0;
	
	public float upperCornerX;
	public float upperCornerY;
	
	public GUIStyle labelStyle; //Button Style
	public GUIStyle labelStyleTitulo; //Label Style
	public GUIStyle labelStyleText; //Label Style
	/// <summary>
	/// Base inset for a 1600-pixel-high screen; Start scales it in place once, since Start runs
	/// once per component, so 40 becomes 20 on an 800-pixel screen.
	/// </summary>
	public int margin = 40;
	
	private Rect rectTextOK;
	
	/// <summary>
	/// blinkerTimer is the time since the current blink cycle began, blinkerTimerPrevious is when
	/// it began, and variab is the length in seconds of the hidden phase.
	/// </summary>
	public float blinkerTimer;
	public float blinkerTimerPrevious;
	public bool blinker = true;
	public float variab = .5f;
	
	void OnDestroy()
	{
		menuPause = null;
		menuGameLeft = null;
		menuGameRight = null;
		rightMenu = null;
		leftMenu = null;
		tutorialTexts = null;
		arrowPositions = null;
		textureClose = null;
		texturePrevious = null;
		textureNext = null;
		backgrdTexture = null;
		textureArrow = null;
		gameSet = null;
		labelStyle = null;
		labelStyleTitulo = null;
		labelStyleText = null;
	}
	
	// Use this for initialization
	void Start ()
	{
		sizeDifference = Screen.height/1600f;
		
		// Base sizes 52, 75 and 52 are for a 1600-pixel-high screen; at 1200 pixels the factor
		// 0.75 gives 39, 56 and 39.
		labelStyle.fontSize = (int)(52 * sizeDifference);
		
		labelStyleTitulo.fontSize = (int)(75 * sizeDifference);
		
		labelStyleText.fontSize = (int)(52 * sizeDifference);
		
		labelStyle.contentOffset = new Vector2(labelStyle.contentOffset.x * sizeDifference, labelStyle.contentOffset.y);
		labelStyle.contentOffset = new Vector2(labelStyle.contentOffset.x, labelStyle.contentOffset.y * sizeDifference);
		
		labelStyleTitulo.contentOffset = new Vector2(labelStyleTitulo.contentOffset.x * sizeDifference, labelStyleTitulo.contentOffset.y);
		labelStyleTitulo.contentOffset = new Vector2(labelStyleTitulo.contentOffset.x, labelStyleTitulo.contentOffset.y * sizeDifference);
		
		labelStyleText.contentOffset = new Vector2(labelStyleText.contentOffset.x * sizeDifference, labelStyleText.contentOffset.y);
		labelStyleText.contentOffset = new Vector2(labelStyleText.contentOffset.x, labelStyleText.contentOffset.y * sizeDifference);
		
		margin = (int)(margin * sizeDifference);
		// OnGUI dereferences leftMenu and rightMenu without checks, so both objects must carry
		// these components.
		leftMenu = (GameMenuLeft)menuGameLeft.GetComponent("GameMenuLeft");
		rightMenu = (GameMenuRight)menuGameRight.GetComponent("GameMenuRight");
		
		// Fills tutorialTexts before the first OnGUI call reads it.
		initializeTexts();
		
		upperCornerX = Screen.width/2 - backgrdTexture.width*sizeDifference;
		upperCornerY = Screen.height/2 - backgrdTexture.height*sizeDifference;
		
		// Rect is a struct, so rectText is an independent copy of the background rect, shrunk by
		// margin on every side. At scale 0.5 with margin 20, a 600x400 texture gives a 300x200
		// background and a 260x160 text area.
		rectBackground = new Rect(Screen.width/2 - backgrdTexture.width*sizeDifference/2,Screen.height * .38f,backgrdTexture.width*sizeDifference,backgrdTexture.height*sizeDifference);
		rectText = rectBackground;
		rectText.Set(rectText.x + margin, rectText.y + margin, rectText.width - (margin * 2), rectText.height - (margin * 2));
		
		// The Close texture is centered horizontally, with its top at half the screen height plus
		// half the scaled background height.
		rectTutorialButtons = new Rect(Screen.width/2 - (textureClose.width*sizeDifference)/2,Screen.height/2 + (backgrdTexture.height*sizeDifference)/2,(textureClose.width*sizeDifference),(textureClose.height*sizeDifference));
		// The added and subtracted half widths cancel, so Prev's left edge lines up with the
		// background's left edge. Prev and Next are both vertically centered on the line where the
		// Close texture's top sits.
		rectPrevButton = new Rect(Screen.width/2 - (backgrdTexture.width*sizeDifference)/2 + (texturePrevious.width*sizeDifference)/2 - (texturePrevious.width*sizeDifference)/2,Screen.height/2 + (backgrdTexture.height*sizeDifference)/2 - (texturePrevious.height*sizeDifference)/2,(texturePrevious.width*sizeDifference),(texturePrevious.height*sizeDifference));
		// Next's x is the background's right edge minus its full scaled width, so its right edge
		// lines up with the background's right edge.
		rectNextButton = new Rect(Screen.width/2 + (backgrdTexture.width*sizeDifference)/2 - (textureNext.width*sizeDifference)/2 - (textureNext.width*sizeDifference)/2,Screen.height/2 + (backgrdTexture.height*sizeDifference)/2 - (textureNext.height*sizeDifference)/2,(textureNext.width*sizeDifference),(textureNext.height*sizeDifference));		
		
		// A square whose side is the Close texture's scaled height, placed 10% of the background
		// width left of center, minus half the Close width.
		rectTextOK = new Rect(Screen.width/2 - (backgrdTexture.width*sizeDifference)*.1f - (textureClose.width*sizeDifference)/2,Screen.height/2 + (backgrdTexture.height*sizeDifference)/2,(textureClose.height*sizeDifference),(textureClose.height*sizeDifference));
		
		// The clickable Close area is twice the Close texture's size in each direction and
		// centered horizontally, so taps near the icon still count.
		rectTutorialButtonsZONE = new Rect(Screen.width/2 - (textureClose.width*sizeDifference),Screen.height/2 + (backgrdTexture.height*sizeDifference)/2 - (textureClose.width*sizeDifference)/2, (textureClose.width*sizeDifference*2),(textureClose.height*sizeDifference*2));
		
		// With no GameSettings object, gameSet stays null, and Close then leaves the accelerometer
		// as the step logic last set it.
		GameObject go = GameObject.Find("GameSettings");
		
		if(go != null)
			gameSet = (Settings)go.GetComponent("Settings");
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Recomputed every frame, so the arrows follow the current screen size.
		initializeArrowPositions();
		
		//controls the arrow blinking effect
		blinkerTimer = Time.time - blinkerTimerPrevious;
		
		// With variab at .5, the arrow shows for the first half second and hides until one second
		// has passed; the cycle then restarts on the next frame.
		if(blinkerTimer <= .5f)
			blinker = true;
		else
			blinker = false;
		
		if(blinkerTimer > .5f + variab)
		{
			blinkerTimerPrevious = Time.time;
			blinker = true;
		}
	}
	void OnGUI()
	{
		GUI.DrawTexture(rectBackground,backgrdTexture, ScaleMode.ScaleToFit, true, 0);
		// Title and body share one rect, and their styles decide where each sits inside it.
		GUI.Label(rectText,tutorialTexts[tutorialCounter,0],labelStyleTitulo);
		GUI.Label(rectText,tutorialTexts[tutorialCounter,1],labelStyleText);
		GUI.Label(rectTextOK,"Close",labelStyle);
		GUI.DrawTexture(rectTutorialButtons,textureClose, ScaleMode.ScaleToFit, true, 0);
		
		// The blank button covers the enlarged Close zone; the visible icon is the texture drawn
		// just above.
		if(GUI.Button(rectTutorialButtonsZONE,blankTexture,labelStyle))
		{
			// Resetting to 0 makes the next opening start at the welcome step. Then
			// instrumentation is hidden if shown, both menus' tutorial and the joysticks are
			// toggled, and control returns to the pause menu.
			tutorialCounter = 0;
			
			if(leftMenu.instrumentationEnabled)
				leftMenu.toggleInstrumentation();
			
			leftMenu.toggleTutorial();
			rightMenu.toggleTutorial();
			leftMenu.toggleJoysticks();
			menuGameLeft.SetActive(false);
			menuGameRight.SetActive(false);
			menuPause.SetActive(true);
			
			//restore accel setting to what player define already
			gameObject.SetActive(false);
			// The accelerometer follows the player's Settings value here, replacing the per-step
			// setting applied while the tutorial ran.
			if(gameSet != null && gameSet.acceleratorEnabled)
			{
				leftMenu.accelEnabled = true;
				leftMenu.joy.toggleAccel(true);
			}
			
			else if(gameSet != null && !gameSet.acceleratorEnabled)
			{
				leftMenu.accelEnabled = false;
				leftMenu.joy.toggleAccel(false);
			} 
	
		}
		
		// Step 0 gets no arrow and leaves instrumentation and the accelerometer untouched.
		if(tutorialCounter > 0)
		{
			// Steps 4–6 point at the instrument gauges, so instrumentation is forced on and the
			// arrow turns 90 degrees about its own center.
			if(tutorialCounter == 4 ||  tutorialCounter == 5 || tutorialCounter == 6)
			{
				if(!leftMenu.instrumentationEnabled)
					leftMenu.toggleInstrumentation();
				//rotate matrix
				float rotateAngle = 90;
				// The matrix is saved and restored so the rotation does not carry over to the Prev
				// and Next buttons drawn afterwards.
				Matrix4x4 mat = GUI.matrix;
				Vector2 pivot = new Vector2(arrowPositions[tutorialCounter,0] + textureArrow.width * sizeDifference/2, 
					arrowPositions[tutorialCounter,1] + textureArrow.height * sizeDifference/2) ;
				
				GUIUtility.RotateAroundPivot(rotateAngle, pivot);
				
				//Draws arrow
				if(blinker)
					GUI.DrawTexture(new Rect(arrowPositions[tutorialCounter,0],
					                         arrowPositions[tutorialCounter,1],
					                         textureArrow.width * sizeDifference,
					                         textureArrow.height * sizeDifference),textureArrow);
				GUI.matrix = mat;
			}
			
			else if(tutorialCounter < 10 && tutorialCounter != 4 && tutorialCounter != 5 && tutorialCounter != 6)
			{
				// Steps 1–3 and 7–9 hide instrumentation and draw the arrow unrotated.
				if(leftMenu.instrumentationEnabled)
					leftMenu.toggleInstrumentation();
				//Draws arrow
				if(blinker)
					GUI.DrawTexture(new Rect(arrowPositions[tutorialCounter,0],
					                         arrowPositions[tutorialCounter,1],
					                         textureArrow.width * sizeDifference,
					                         textureArrow.height * sizeDifference),textureArrow);
			}
			
			else if(tutorialCounter >= 10)
			{
				//rotate matrix
				float rotateAngle = 180;
				// Steps 10–16 turn the arrow 180 degrees about its center and leave
				// instrumentation as it is.
				Matrix4x4 mat = GUI.matrix;
				Vector2 pivot = new Vector2(arrowPositions[tutorialCounter,0] + textureArrow.width * sizeDifference/2, 
					arrowPositions[tutorialCounter,1] + textureArrow.height * sizeDifference/2) ;
				
				GUIUtility.RotateAroundPivot(rotateAngle, pivot);
				
				//Draws arrow
				if(blinker)
					GUI.DrawTexture(new Rect(arrowPositions[tutorialCounter,0],
					                         arrowPositions[tutorialCounter,1],
					                         textureArrow.width * sizeDifference,
					                         textureArrow.height * sizeDifference),textureArrow);
				GUI.matrix = mat;			
			}

			// Applied on every OnGUI call: the accelerometer is on only at step 9, the
			// tilt-controls step, and off at every other step above 0.
			if(tutorialCounter == 9)
			{
					leftMenu.accelEnabled = true;
					leftMenu.joy.toggleAccel(true);
			}
			
			else
			{
				leftMenu.accelEnabled = false;
				leftMenu.joy.toggleAccel(false);
			}
			
			// The nested check ignores the click while any iTween animation runs on the right
			// menu's object, so steps cannot change mid-animation.
			if(GUI.Button(rectPrevButton,texturePrevious,labelStyle) )
			if(iTween.Count(rightMenu.gameObject) == 0)
			{
				// Stepping back to 10 or below sends nothing to the right menu.
				tutorialCounter--;
				// The right menu gets step minus 1 for steps 11 and up, going back or forward. For
				// example, Next from 13 passes 13, and Prev from 14 passes 12.
				if(tutorialCounter >= 11)
					rightMenu.tutorialChange(tutorialCounter - 1);
			}
		}
		
		// Next is not drawn at step 16, so the counter never passes the last row.
		if(tutorialCounter < 16)
		{
			if(GUI.Button(rectNextButton,textureNext,labelStyle))
			if(iTween.Count(rightMenu.gameObject) == 0)
			{
				tutorialCounter++;
				if(tutorialCounter >= 11)
					rightMenu.tutorialChange(tutorialCounter - 1);
			}
		}
	}	
	
	/// <summary>
	/// Fills the title and body of all 17 rows; the row order must match arrowPositions and the
	/// step ranges that OnGUI checks.
	/// </summary>
	public virtual void initializeTexts()
	{
		tutorialTexts[0,0] = "Tutorial";
		tutorialTexts[0,1] = "Welcome to TheFlight.\nPress the 'Next' arrow button on the lower-right corner of this window to start the tutorial.";
		
		tutorialTexts[1,0] = "Pause";
		tutorialTexts[1,1] = "Pauses the game and enables the game menu.";
		
		tutorialTexts[2,0] = "Camera";
		tutorialTexts[2,1] = "Changes the camera view of the aircraft. On the last external and Virtual Cockpit cameras you can pinch with 2 fingers to zoom in/out. On most cameras you can swipe with your finger to rotate the camera.";
		
		tutorialTexts[3,0] = "Instruments";
		tutorialTexts[3,1] = "Shows/Hides the aircraft instruments. This will bring out or hide the altimeter, fuel gauge and angle of attack instruments.";

		tutorialTexts[4,0] = "Altimeter";
		tutorialTexts[4,1] = "Displays the aircraft altitude in meters or feet, depending on which units you selected on the main menu settings.";

		tutorialTexts[5,0] = "Fuel";
		tutorialTexts[5,1] = "Displays how much fuel there is left in the aircraft tanks. If you run out of fuel the engine will be cut off. You can fuel up by making a full stop on an airport runway.";

		tutorialTexts[6,0] = "Stall Warning";
		tutorialTexts[6,1] = "Displays the aircraft propensity to plummet. Make sure this reading doesn't go too low into the black area while flying or you may lose control of the plane!";
		
		tutorialTexts[7,0] = "Map";
		tutorialTexts[7,1] = "Tapping once toggles the small map of the flying area. Tap again to see the overall map cam. You can see your current location, where the airports are located and how far away they are from your position.";
		
		tutorialTexts[8,0] = "Yoke";
		tutorialTexts[8,1] = "Up/Down and Left/Right to maneuver the aircraft. Moving the joystick left/right will help you bank left/right respectively. Up/Down allow you to control the elevator. If you prefer, you can invert the pitch (up/down movement) of the aircraft on the main menu settings.";
		
		tutorialTexts[9,0] = "Tilt controls";
		tutorialTexts[9,1] ="If you have enabled the accelerometer you can tilt the device forward/backwards to control the elevator. Tilting the device left/right will allow you to bank the aircraft in those directions. You can re-calibrate the accelerometer by tapping the 'Calibrate' button once.";
		
		tutorialTexts[10,0] ="UP/DOWN ARROWS";
		tutorialTexts[10,1] ="Increase/decrease or activate/deactivate any functions shown above. Drag the joystick up or down to increase/decrease throttle, raise/lower flaps, apply brakes, etc.\nDrag it right/left to use the rudder/steering wheel.";
		
		tutorialTexts[11,0] = "RPM";
		tutorialTexts[11,1] = "Tap for full display. Increase/decrease aircraft throttle (speed).";

		tutorialTexts[12,0] = "Elevator Trim";
		tutorialTexts[12,1] = "Tap to enable. The trim stabilizes the aircraft. This can help you keep the aircraft balanced while ascending/descending. Drag the lower right joystick up/down to operate the slider.";
		
		tutorialTexts[13,0] = "Flaps";
		tutorialTexts[13,1] = "Tap to enable. Flaps allow you to slow down the aircraft when you are airborne so that you may have an easier time landing. Drag the lower right joystick up/down to change flap positions.\n\n(Only available on The Bush and Scout aircraft)";
		
		tutorialTexts[14,0] = "Brakes";
		tutorialTexts[14,1] = "Tap to enable. While the aircraft is on the ground, brakes help you to slow down the aircraft. Use the lower right joystick up/down to operate the slider.";
		
		tutorialTexts[15,0] = "Landing Gear";
		tutorialTexts[15,1] ="Tap to enable. While the aircraft is airborne, dragging the right joystick up/down rises/lowers the landing gear if the aircraft is equipped with retractable gears.\n\n(Only available on The Scout aircraft).";
		
		tutorialTexts[16,0] = "Smoke";
		tutorialTexts[16,1] ="Tap to enable. Dragging the right joystick up/down enables/disables the smoke effect when you fly if the aircraft is equipped with a smoke system.\n\n(Only available on The Classic Biplane and Acrobatic aircraft).";
	}
	
	/// <summary>
	/// Positions are fractions of the screen, so step 1 on a 1280x800 screen lands at (192, 224);
	/// steps 14 to 16 share one spot.
	/// </summary>
	public virtual void initializeArrowPositions()
	{
		arrowPositions[1,0] = Screen.width * .15f;
		arrowPositions[1,1] = Screen.height * .28f;
		
		arrowPositions[2,0] = Screen.width * .15f;
		arrowPositions[2,1] = Screen.height * .36f;
		
		arrowPositions[3,0] = Screen.width * .15f;
		arrowPositions[3,1] = Screen.height * .45f;
		
		arrowPositions[4,0] = Screen.width * .353f;
		arrowPositions[4,1] = Screen.height * .3f;
		
		arrowPositions[5,0] = Screen.width * .49f;
		arrowPositions[5,1] = Screen.height * .23f;
		
		arrowPositions[6,0] = Screen.width * .627f;
		arrowPositions[6,1] = Screen.height * .30f;
		
		arrowPositions[7,0] = Screen.width * .15f;
		arrowPositions[7,1] = Screen.height * .55f;
		
		arrowPositions[8,0] = Screen.width * .16f;
		arrowPositions[8,1] = Screen.height * .715f;
		
		arrowPositions[9,0] = Screen.width * .16f;
		arrowPositions[9,1] = Screen.height * .87f;
		
		arrowPositions[10,0] = Screen.width * .81f;
		arrowPositions[10,1] = Screen.height * .715f;
		
		arrowPositions[11,0] = Screen.width * .75f;
		arrowPositions[11,1] = Screen.height * .51f;
		
		arrowPositions[12,0] = Screen.width * .75f;
		arrowPositions[12,1] = Screen.height * .45f;
		
		arrowPositions[13,0] = Screen.width * .75f;
		arrowPositions[13,1] = Screen.height * .37f;
		
		arrowPositions[14,0] = Screen.width * .75f;
		arrowPositions[14,1] = Screen.height * .28f;
		
		arrowPositions[15,0] = Screen.width * .75f;
		arrowPositions[15,1] = Screen.height * .28f;
		
		arrowPositions[16,0] = Screen.width * .75f;
		arrowPositions[16,1] = Screen.height * .28f;
	}
}
