/*
 * Draws and drives the right-hand cockpit panel of a flight game with Unity's immediate-mode GUI.
 * The panel holds an airspeed readout, a joystick area and four selectable sections: brakes,
 * landing gear or smoke; flaps; elevator trim; and throttle. initialize must run first: it
 * computes every rectangle from the screen height against a 1600-pixel base and sets initialized,
 * which gates both Update and OnGUI. Each frame Update reads the right joystick and the B, V and E
 * keys to move slider balls measured in screen pixels, converts their positions to brake and trim
 * values and passes them to the joystick script. OnGUI buttons call updatePos, whose iTween
 * callbacks rewrite the shared rectangles before the chosen section is revealed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameMenuRight : MonoBehaviour {
	public GameObject menuJoystick;
	public GameObject aircraft;
	public AircraftAnimations aircraftAnim;
	
	public bool tutorialActive = false;
	public bool gearUp;
	public bool smokeOn;
	
	public bool touchingGround = true;
	public string brakesGearText;
	public bool noGear = false;
	public bool noFlaps = false;
	public bool noSmoke = false;
	
	public Texture openTexture;
	public Texture closeTexture;
	public Texture openCloseButton;
	public Texture blankTexture;
	public Texture RightMenuBack;
	public Texture flapsPosTexture;
	public Texture sliderTexture;
	public Texture sliderTrimTexture;
	public Texture ballTexture;
	public Texture buttonTexture;
	public bool enableRightMenu = true;
	
	private float rightMarginPct = 0.012f;//1.2%
	
	int buttonHeight = 130;
	int buttonMargin;//px
	
	private Vector3 scale;
	private float sizeDifference;//1600px es el alto base
	
	public iTween.EaseType easeType;
	
	private Rect rectOpenCloseButton, rectOpenCloseButtonOpen, rectOpenCloseButtonClosed,
		rectLandingGear, rectRightBackground, rectBrakesGear, 
		rectRightBackgroundOpen, rectBrakesGearOpen, 
		rectRightBackgroundClosed, rectBrakesGearClosed,
		rectFlaps, rectTrim, rectRPM,
		rectFlapsOrig, rectTrimOrig, rectRPMOrig,
		rectFlapsOpen, rectTrimOpen, rectRPMOpen,
		rectFlapsTEMP, rectTrimTEMP, rectRPMTEMP,
		rectFlapsClosed, rectTrimClosed, rectRPMClosed;
	
	private int lastState = 3;
	/// <summary>
	/// One flag per section: 0 brakes, landing gear or smoke; 1 flaps; 2 trim; 3 throttle. At most
	/// one is set after updatePos. With lastState at 3, the throttle section shows at start.
	/// </summary>
	public bool[] buttonStates = {false,false,false,true};
	private Rect rectBrakesSlider = new Rect(0,0,0,0);
	private Rect rectFlapsPos = new Rect(0,0,0,0);
	private Rect rectTrimSlider = new Rect(0,0,0,0);
	
	private float rightMenuStartPct = 0.1375f;
	private float menuButtonsStartPct = 0.246875f;
	private float menuButtonHeightPct = 0.078125f;
	private float rightMenuWidthPct = 0.164f;
	private float gearImagePos = 0.3f;
	public float brakesSliderPos = 0.31f;
	public float flapPosPos = 0.36f;
	private float trimSliderPos = 0.465f;
	private float sliderWidthPosPct = 0.13f;
	private float buttonImageSize = 0.096875f;
	
	/// <summary>
	/// These three hold horizontal screen positions in pixels, not fractions. The start and end
	/// values bound both the brake ball and the trim ball.
	/// </summary>
	public float ballBrakesSliderValue;
	public float ballBrakesSliderStartingValue;
	public float ballBrakesSliderEndValue;
	public float ballTrimSliderValue;
	
	private Rect rectBrakesBall = new Rect(0,0,0,0);
	private Rect rectTrimBall = new Rect(0,0,0,0);
	private float brakesBallHeightPct = 0.33f;
	private float trimBallHeightPct = 0.485f;
	private float ballWidthMinPct = 0.85f;
	private float ballWidthMaxPct = 0.95f;
	
	private int flapPosState;
	public Texture[] flapPosTextures;
	public Texture[] gearPosTextures;
	
	private int rpmNumber;
	private int rpmMax;
	private int rpmMin;
	private string speedKnotsText;
	private int speedKnots;
	
	public Texture areaJoyTexture;
	public Texture areaJoyTextureTEST;
	
	private Rect rectJoystickArea;
	
	private float joystickAreaSizePct = 0.190625f;
	private float joystickAreaHeightPct = 0.665625f;
	
	public GUIStyle labelStyleAirspeedTxt;
	public GUIStyle labelStyle;
	public GUIStyle labelStyleGray;
	public GUIStyle labelStyleNumbers;
	public GUIStyle labelStyleNumbersSmall;
	public GUIStyle labelStyleSmallText;
	public GUIStyle cleanStyle;
	
	public GameObject joyRight;
	private ModifiedJoystick joystickRight;
	
	
	private Rect rectRelease;
	private Rect rectFull;
	private Rect rectUpDown;
	private Rect rectFlapsText;
	private Rect rectTO;
	private Rect rectNoseUp;
	private Rect rectNoseDown;
	
	public Vector2 absJoyRightPos;
	
	public Settings gameSet;
	
	public int tempNumRPM;
	public float tempThrust;
	
	public bool rpmValuesInitialized;
	
	public bool initialized;
	
	public GameMenuLeft menuLeft;
	
	public float brakesValue;
	public float trimValue;
	
	/// <summary>
	/// Nulls every reference-type field when the component is destroyed. Value-type fields such as
	/// the rectangles and slider positions keep their values.
	/// </summary>
	public void OnDestroy() {menuJoystick=null;aircraft=null;aircraftAnim=null;brakesGearText=null;openTexture=null;closeTexture=null;openCloseButton=null;blankTexture=null;RightMenuBack=null;flapsPosTexture=null;sliderTexture=null;sliderTrimTexture=null;ballTexture=null;buttonTexture=null;buttonStates=null;flapPosTextures=null;gearPosTextures=null;speedKnotsText=null;areaJoyTexture=null;areaJoyTextureTEST=null;labelStyleAirspeedTxt=null;labelStyle=null;labelStyleGray=null;labelStyleNumbers=null;labelStyleNumbersSmall=null;labelStyleSmallText=null;cleanStyle=null;joyRight=null;joystickRight=null;gameSet=null;menuLeft=null;
                          }
	
	/// <summary>
	/// Must be called once, with the aircraft object, before anything is drawn. It sets initialized
	/// only at the very end, so a throw part way through, such as from a missing texture or from no
	/// object named GameMenuLeft, leaves Update and OnGUI inactive.
	/// </summary>
	public void initialize(GameObject obj) {
		aircraft = obj;
		aircraftAnim = (AircraftAnimations)aircraft.GetComponent("AircraftAnimations");
		
		GameObject tempObj = GameObject.Find("GameSettings");
		if(tempObj!=null)
			gameSet = (Settings)tempObj.GetComponent("Settings");
		
		// For example, an 800-pixel-high screen gives 0.5, which turns the 52-point fonts into 26
		// and the 104-point one into 52.
		sizeDifference = Screen.height/1600f;
		
		labelStyleAirspeedTxt.fontSize=(int)(52*sizeDifference);
		labelStyle.fontSize=(int)(52*sizeDifference);
		labelStyleGray.fontSize=(int)(52*sizeDifference);
		labelStyleNumbers.fontSize=(int)(104*sizeDifference);
		labelStyleNumbersSmall.fontSize=(int)(52*sizeDifference);
		labelStyleSmallText.fontSize=(int)(40*sizeDifference);
		
		// Each offset is scaled in two assignments, x first and then y, because a Vector2 taken
		// from a style must be replaced as a whole.
		labelStyle.contentOffset = new Vector2(labelStyle.contentOffset.x*sizeDifference, labelStyle.contentOffset.y);
		labelStyle.contentOffset = new Vector2(labelStyle.contentOffset.x, labelStyle.contentOffset.y*sizeDifference);
		
		labelStyleAirspeedTxt.contentOffset = new Vector2(labelStyleAirspeedTxt.contentOffset.x*sizeDifference, labelStyleAirspeedTxt.contentOffset.y);
		labelStyleAirspeedTxt.contentOffset = new Vector2(labelStyleAirspeedTxt.contentOffset.x, labelStyleAirspeedTxt.contentOffset.y*sizeDifference);
		
		labelStyleGray.contentOffset = new Vector2(labelStyleGray.contentOffset.x*sizeDifference, labelStyleGray.contentOffset.y);
		labelStyleGray.contentOffset = new Vector2(labelStyleGray.contentOffset.x, labelStyleGray.contentOffset.y*sizeDifference);

		labelStyleNumbers.contentOffset = new Vector2(labelStyleNumbers.contentOffset.x*sizeDifference, labelStyleNumbers.contentOffset.y);
		labelStyleNumbers.contentOffset = new Vector2(labelStyleNumbers.contentOffset.x, labelStyleNumbers.contentOffset.y*sizeDifference);
		
		labelStyleNumbersSmall.contentOffset = new Vector2(labelStyleNumbersSmall.contentOffset.x*sizeDifference, labelStyleNumbersSmall.contentOffset.y);
		labelStyleNumbersSmall.contentOffset = new Vector2(labelStyleNumbersSmall.contentOffset.x, labelStyleNumbersSmall.contentOffset.y*sizeDifference);
		
		labelStyleSmallText.contentOffset = new Vector2(labelStyleSmallText.contentOffset.x*sizeDifference, labelStyleSmallText.contentOffset.y);
		labelStyleSmallText.contentOffset = new Vector2(labelStyleSmallText.contentOffset.x, labelStyleSmallText.contentOffset.y*sizeDifference);
		
		// The four section buttons sit in rows that start at menuButtonsStartPct of the height,
		// one menuButtonHeightPct apart. At 1600 pixels high that gives rows at y 395, 520, 645
		// and 770, with this button in row 0.
		rectBrakesGear = new Rect(Screen.width - RightMenuBack.width*sizeDifference - Screen.height*rightMarginPct, 
			Screen.height*menuButtonsStartPct+menuButtonHeightPct*Screen.height*0, 
			buttonTexture.width*sizeDifference, 
			buttonTexture.height*sizeDifference);
		
		rectBrakesGearClosed = rectBrakesGear;
		// Setting x to Screen.width places the closed copy just off the right edge, so a tween to
		// it slides the element out of view.
		rectBrakesGearClosed.x = Screen.width;
		
		rectBrakesGearOpen = rectBrakesGear;
		
		rectRightBackground = new Rect(Screen.width - RightMenuBack.width*sizeDifference- Screen.height*rightMarginPct, 
			Screen.height*rightMenuStartPct, 
			RightMenuBack.width*sizeDifference, 
			RightMenuBack.height*sizeDifference);
		
		rectRightBackgroundClosed = rectRightBackground;
		
		rectRightBackgroundClosed.x = Screen.width;
		
		rectRightBackgroundOpen = rectRightBackground;
		
		
		
		rectFlaps = new Rect(Screen.width - RightMenuBack.width*sizeDifference- Screen.height*rightMarginPct, 
			Screen.height*menuButtonsStartPct+menuButtonHeightPct*Screen.height*1, 
			buttonTexture.width*sizeDifference, 
			buttonTexture.height*sizeDifference);
		
		rectTrim = new Rect(Screen.width - RightMenuBack.width*sizeDifference- Screen.height*rightMarginPct, 
			Screen.height*menuButtonsStartPct+menuButtonHeightPct*Screen.height*2, 
			buttonTexture.width*sizeDifference, 
			buttonTexture.height*sizeDifference);
		
		rectRPM = new Rect(Screen.width - RightMenuBack.width*sizeDifference- Screen.height*rightMarginPct, 
			Screen.height*menuButtonsStartPct+menuButtonHeightPct*Screen.height*3, 
			buttonTexture.width*sizeDifference, 
			buttonTexture.height*sizeDifference);
		
		rectFlapsOrig = rectFlaps;
		rectTrimOrig = rectTrim;
		rectRPMOrig = rectRPM;
		
		// The Open variants are each one row lower than the originals. This leaves room under a
		// selected button for its section's controls to be drawn.
		rectFlapsOpen = new Rect(Screen.width - RightMenuBack.width*sizeDifference- Screen.height*rightMarginPct, 
			Screen.height*menuButtonsStartPct+menuButtonHeightPct*Screen.height*2, 
			buttonTexture.width*sizeDifference, 
			buttonTexture.height*sizeDifference);
		
		rectTrimOpen = new Rect(Screen.width - RightMenuBack.width*sizeDifference- Screen.height*rightMarginPct, 
			Screen.height*menuButtonsStartPct+menuButtonHeightPct*Screen.height*3, 
			buttonTexture.width*sizeDifference, 
			buttonTexture.height*sizeDifference);
		
		rectRPMOpen = new Rect(Screen.width - RightMenuBack.width*sizeDifference- Screen.height*rightMarginPct, 
			Screen.height*menuButtonsStartPct+menuButtonHeightPct*Screen.height*4, 
			buttonTexture.width*sizeDifference, 
			buttonTexture.height*sizeDifference);
		
		
		
		
		// The toggle tab is three close-texture widths wide. Open, it sits just left of the panel,
		// vertically centred. Closed, it sits at the right edge of the screen.
		rectOpenCloseButtonOpen = new Rect(Screen.width - RightMenuBack.width*sizeDifference- Screen.height*rightMarginPct-closeTexture.width*sizeDifference*3, 
			Screen.height/2 - closeTexture.height*sizeDifference, 
			closeTexture.width*sizeDifference*3, 
			closeTexture.height*sizeDifference);
		
		rectOpenCloseButton = rectOpenCloseButtonOpen;
		
		rectOpenCloseButtonClosed = new Rect(Screen.width - closeTexture.width*sizeDifference*3- Screen.height*rightMarginPct, 
			Screen.height/2 - closeTexture.height*sizeDifference, 
			closeTexture.width*sizeDifference*3, 
			closeTexture.height*sizeDifference);
		
		// This uses the size of gearPosTextures[0]. OnGUI also reads indices 1 to 3, so the array
		// needs at least four textures.
		rectLandingGear = new Rect(Screen.width - RightMenuBack.width*sizeDifference*0.9f, 
			Screen.height*gearImagePos, 
			gearPosTextures[0].width*sizeDifference*0.8f, 
			gearPosTextures[0].height*sizeDifference*0.8f);
		
		rectBrakesSlider = new Rect(Screen.width - RightMenuBack.width*sizeDifference , 
			Screen.height*brakesSliderPos, 
			sliderTexture.width*sizeDifference, 
			sliderTexture.height*sizeDifference);
		
		rectTrimSlider = new Rect(Screen.width - RightMenuBack.width*sizeDifference , 
			Screen.height*trimSliderPos, 
			sliderTrimTexture.width*sizeDifference, 
			sliderTrimTexture.height*sizeDifference);
		
		
		// The brake ball starts a fraction of the panel width inside its left edge, less an eighth
		// of the menu width fraction, plus half the ball width. The end value is measured back
		// from the right screen edge.
		ballBrakesSliderValue = Screen.width - RightMenuBack.width*sizeDifference + 
			RightMenuBack.width*sizeDifference * sliderWidthPosPct -
			Screen.width*rightMenuWidthPct/8 + 
			ballTexture.width*sizeDifference/2;
		
		ballBrakesSliderStartingValue = ballBrakesSliderValue;
		
		ballBrakesSliderEndValue = Screen.width - RightMenuBack.width*sizeDifference*sliderWidthPosPct - Screen.width*rightMenuWidthPct/8;
		
		// The trim ball starts at 27% of the panel width. It is then clamped with the brake
		// slider's start and end values rather than bounds of its own.
		ballTrimSliderValue = Screen.width - RightMenuBack.width*sizeDifference  + RightMenuBack.width*sizeDifference * 0.27f + ballTexture.width*sizeDifference/2;

		// This is a square whose side is a fraction of the screen height, placed at the right
		// margin in the lower part of the screen. It is passed with the scaled area texture size
		// to the menu joystick's externalStart.
		rectJoystickArea = new Rect(Screen.width - Screen.height*joystickAreaSizePct - Screen.height*rightMarginPct,  
			Screen.height*joystickAreaHeightPct,
			Screen.height*joystickAreaSizePct,
			Screen.height*joystickAreaSizePct);	
			
		ModifiedJoystick scriptJoystickLeft = (ModifiedJoystick) menuJoystick.GetComponent("ModifiedJoystick");	
		scriptJoystickLeft.externalStart(rectJoystickArea, areaJoyTexture.width*sizeDifference, areaJoyTexture.height*sizeDifference);
		
		joystickRight = (ModifiedJoystick) joyRight.GetComponent("ModifiedJoystick");
		
		GameObject gameObjLeft =  GameObject.Find("GameMenuLeft");
		menuLeft = (GameMenuLeft) gameObjLeft.GetComponent("GameMenuLeft");
		
		// These label rectangles use fixed 300 by 200 sizes that are not scaled by sizeDifference.
		// Only their positions follow the screen.
		rectRelease = new Rect(Screen.width - buttonTexture.width*sizeDifference*1, 
								Screen.height*0.355f,
								300,
								200);
		
		rectFull = new Rect(Screen.width - buttonTexture.width*sizeDifference*0.25f, 
								Screen.height*0.355f,
								300,
								200);
		
		rectUpDown = new Rect(Screen.width - buttonTexture.width*sizeDifference*0.4f, 
								Screen.height*0.325f,
								300,
								200);
		
		rectFlapsText = new Rect(Screen.width - buttonTexture.width*sizeDifference*0.5f, 
								Screen.height*0.385f,
								300,
								200);
		
		rectTO = new Rect(Screen.width - buttonTexture.width*sizeDifference*0.65f, 
								Screen.height*0.454f,
								300,
								200);
		
		rectNoseUp = new Rect(Screen.width - buttonTexture.width*sizeDifference*1, 
								Screen.height*0.521f,
								300,
								200);
		
		rectNoseDown = new Rect(Screen.width - buttonTexture.width*sizeDifference*0.5f, 
								Screen.height*0.521f,
								300,
								200);
		
		
		
		initialized = true;
	}
	
	public void Start() {
		
	}
	
	public void Update () {
		if(initialized){
			
			// These rectangles are rebuilt every frame. The ball x values are overwritten again in
			// OnGUI just before drawing.
			rectFlapsPos = new Rect(Screen.width - RightMenuBack.width*sizeDifference , 
				Screen.height*flapPosPos, 
				flapPosTextures[0].width*sizeDifference, 
				flapPosTextures[0].height*sizeDifference);
			
			rectBrakesBall = new Rect(ballBrakesSliderValue, 
				Screen.height*0.325f, 
				ballTexture.width*sizeDifference*0.7f, 
				ballTexture.height*sizeDifference*0.7f);
			
			rectTrimBall = new Rect(ballTrimSliderValue, 
				Screen.height*0.48f, 
				ballTexture.width*sizeDifference*0.7f, 
				ballTexture.height*sizeDifference*0.7f);
			
			// Joystick reading is skipped during the tutorial or when no GameSettings object was
			// found. Keyboard input is still read on the next line in both cases.
			if(!tutorialActive && gameSet!=null)
				Leer_Controls();
			
			Read_Input_Keyboard();
			
			
			// This guard prevents division by zero. When start equals end, brakesValue and
			// trimValue keep their previous values.
			if(ballBrakesSliderEndValue != ballBrakesSliderStartingValue){
				
				// brakesValue maps the ball position to 0 at start and 1 at end. For example, with
				// start 1000, end 1200 and ball at 1050 it is 0.25.
				brakesValue = (ballBrakesSliderValue-ballBrakesSliderStartingValue)/(ballBrakesSliderEndValue-ballBrakesSliderStartingValue);
			
				// Trim uses the same span but rescales it to -1 through 1. With start 1000 and end
				// 1200, a ball at 1100 gives (0.5 - 0.5) * 2 = 0, and a ball at 1200 gives 1.
				trimValue = ((ballTrimSliderValue-ballBrakesSliderStartingValue)/(ballBrakesSliderEndValue-ballBrakesSliderStartingValue)-0.5f)*2;
			
				// This is written as a negated comparison, so NaN is also reset to 0.
				if(!(brakesValue >= 0)) brakesValue=0;
				
			}
			
			joystickRight.brakeValue = brakesValue;
			joystickRight.trimValue = trimValue;
		}
	}
	
	public void toggleJoystick(bool val) {
		menuJoystick.SetActive(val);
	}
	
	/// <summary>
	/// Tutorial steps 10 to 14 select a section only if it is not already showing. Steps 13 and 14
	/// both select section 0, but they force touchingGround so the section shows brakes or landing
	/// gear regardless of altitude.
	/// </summary>
	public void tutorialChange(int val) {
		switch(val){
			case 10://throttle
				if(!buttonStates[3])
					updatePos(3);
				break;
			case 11://trim
				if(!buttonStates[2])
					updatePos(2);
				break;
			case 12://flaps
				if(!buttonStates[1])
					updatePos(1);
				break;
			case 13://brakes
				if(!buttonStates[0])
					updatePos(0);
				touchingGround = true;
				break;
			case 14://landing gear
				if(!buttonStates[0])
					updatePos(0);
				touchingGround = false;
				break;
		}
			
	}
	
	
	public void OnGUI() {
		if(initialized){
			GUI.DrawTexture (rectRightBackground, RightMenuBack, ScaleMode.ScaleToFit, true, 0);
			GUI.Label(rectRightBackground, "AIRSPEED", labelStyleAirspeedTxt);
			GUI.DrawTexture(rectJoystickArea, areaJoyTexture, ScaleMode.ScaleToFit, true);
			
			// Multiplying by 1.94 converts the rigidbody speed in metres per second to knots. In
			// metric mode the truncated knots are then multiplied by 1.852 for km/h; for example
			// 50 m/s becomes 97 knots and then 179 km/h.
			speedKnots = (int) (aircraft.rigidbody.velocity.magnitude * 1.94f);
			// The negated comparison also clamps NaN thrust to zero before the RPM figure is
			// formed.
			if(!(tempThrust >= 0)) tempThrust=0;	
			rpmNumber = (int) (tempThrust*tempNumRPM+rpmMin);
			
			if(gameSet!=null && gameSet.metricUnits)
				speedKnots = (int)(speedKnots * 1.852f);
			
			// This pads the value to three digits, so 7 shows as 007 and 42 as 042. Values of 100
			// and above are shown as they are.
			if(speedKnots<100 && speedKnots>=10){
					 speedKnotsText = "0";
					 speedKnotsText+=speedKnots.ToString();
			}else if(speedKnots<10){
					 speedKnotsText = "00";
					 speedKnotsText+=speedKnots.ToString();
			}else{
					 speedKnotsText=speedKnots.ToString();	
			}
					 
			
			if(gameSet!=null && gameSet.metricUnits)
				GUI.Label(rectRightBackground, speedKnotsText+" Km/h", labelStyleNumbersSmall);
			else
				GUI.Label(rectRightBackground, speedKnotsText+" Knots", labelStyleNumbersSmall);
			
			// The panel can't be toggled during the tutorial or while a slide runs. Reopening
			// waits for the tweens before showing lastState again.
			if (GUI.Button (rectOpenCloseButton, openCloseButton, cleanStyle)&&!tutorialActive&&iTween.Count(gameObject)==0){
				
				// Closing calls updatePos(10), which first clears every section flag. Opening
				// slides everything back and then waits for the tweens before restoring the last
				// selected section.
				if(enableRightMenu){
					enableRightMenu = false;
					openCloseButton = openTexture;
					updatePos(10);
				}else{
					enableRightMenu = true;
					openCloseButton = closeTexture;
					updatePos(20);
					StartCoroutine(checkTweens(lastState));
				}
			}
			
			// Outside the tutorial the aircraft counts as airborne once its height, adjusted by
			// the left menu's values, is more than 10 units above the starting height. Without a
			// left menu it always counts as on the ground.
			if(!tutorialActive)
				if(menuLeft!=null && aircraft.transform.position.y + menuLeft.heightAdjustment - menuLeft.startingHeight > 10){
					touchingGround = false;
				}else{
					touchingGround = true;
				}
			
			// The label and the section drawn for flag 0 follow the same four cases. On the ground
			// it shows brakes. In the air it shows brakes when both noGear and noSmoke are set,
			// smoke when only noGear is set, and landing gear otherwise.
			if(touchingGround == true){
				brakesGearText = "BRAKES";
			}else
				if(touchingGround == false && noGear == true && noSmoke == true){
					brakesGearText = "BRAKES";
				}else
					if(touchingGround == false && noGear == true && noSmoke == false){
						brakesGearText = "SMOKE";
					}else
						brakesGearText = "LANDING GEAR";
			
			// A section button acts only when no tween is running on this object, the tutorial is
			// off and that section is not already showing.
			if (GUI.Button(rectBrakesGear, brakesGearText, labelStyle) && iTween.Count(gameObject)==0 && !tutorialActive && !buttonStates[0]){
				updatePos(0);
			}
			
			if(noFlaps == false){
				if (GUI.Button(rectFlaps, "FLAPS", labelStyle) && iTween.Count(gameObject)==0 && !tutorialActive && !buttonStates[1]){
					updatePos(1);
				}
			}else{
				// With noFlaps set, the flaps button is drawn in gray and never calls updatePos.
				if (GUI.Button(rectFlaps, "FLAPS", labelStyleGray) && iTween.Count(gameObject)==0 && !tutorialActive){
					
				}
			}
			
			if (GUI.Button(rectTrim, "ELEVATOR TRIM", labelStyle) && iTween.Count(gameObject)==0 && !tutorialActive && !buttonStates[2]){
				updatePos(2);
			}
			
			if (GUI.Button(rectRPM, "THROTTLE", labelStyle) && iTween.Count(gameObject)==0 && !tutorialActive && !buttonStates[3]){
				updatePos(3);
			}
			
			if(buttonStates[0]==true){//La primera opcion
				rectBrakesBall.x = ballBrakesSliderValue;
				
				if(touchingGround == true){
					GUI.DrawTexture(rectBrakesSlider, sliderTexture);
					GUI.DrawTexture(rectBrakesBall, ballTexture, ScaleMode.ScaleToFit, true);
				
					GUI.Label(rectRelease, "Release", labelStyleSmallText);
				
					GUI.Label(rectFull, "Full", labelStyleSmallText);
				}else
					if(touchingGround == false && noGear == true && noSmoke == true){
						GUI.DrawTexture(rectBrakesSlider, sliderTexture);
						GUI.DrawTexture(rectBrakesBall, ballTexture, ScaleMode.ScaleToFit, true);
					
						GUI.Label(rectRelease, "Release", labelStyleSmallText);
					
						GUI.Label(rectFull, "Full", labelStyleSmallText);
					}else
						if(touchingGround == false && noGear == true && noSmoke == false){
							
							if(!smokeOn){
								GUI.DrawTexture(rectLandingGear, gearPosTextures[2]);
								GUI.Label(rectUpDown, "OFF", labelStyleSmallText);
							}else{
								GUI.DrawTexture(rectLandingGear, gearPosTextures[3]);
								GUI.Label(rectUpDown, "ON", labelStyleSmallText);
							}
						}else{
							if(!gearUp){
								GUI.DrawTexture(rectLandingGear, gearPosTextures[0]);
								GUI.Label(rectUpDown, "Down", labelStyleSmallText);
							}else{
								GUI.DrawTexture(rectLandingGear, gearPosTextures[1]);
								GUI.Label(rectUpDown, "Up", labelStyleSmallText);
							}
						}
					
			}
			
			if(buttonStates[1]==true){//La segunda opcion
				// joystickRight.flapPosition indexes flapPosTextures directly, so it must stay
				// within the array's bounds.
				GUI.DrawTexture(rectFlapsPos, flapPosTextures[joystickRight.flapPosition]);
				GUI.Label(rectFlapsText, "Up\nApproach\nLanding", labelStyleSmallText);
			}
			
			if(buttonStates[2]==true){//La tercera opcion
				rectTrimBall.x = ballTrimSliderValue;
			
				GUI.DrawTexture(rectTrimSlider, sliderTrimTexture);
				GUI.DrawTexture(rectTrimBall, ballTexture, ScaleMode.ScaleToFit, true);
				
				GUI.Label(rectTO, "T/O", labelStyleSmallText);
				GUI.Label(rectNoseUp, "Nose Up", labelStyleSmallText);
				GUI.Label(rectNoseDown, "Nose Down", labelStyleSmallText);
			}
			
			if(buttonStates[3]==true){//La cuarta opcion
				
				// The throttle readout is drawn over the throttle button itself, using its current
				// rectangle. The line breaks push the RPM line below the percentage.
				GUI.Label(rectRPM, joystickRight.throttleValue.ToString()+"%", labelStyleNumbers);
				GUI.Label(rectRPM, "\n\nRPM: "+joystickRight.rpmValue.ToString(), labelStyle);
			}
		}
	}
	
	/// <summary>
	/// This reopens the panel like the toggle branch in OnGUI, but without checking for running
	/// tweens, the tutorial or whether the panel is already open.
	/// </summary>
	public void openRightMenu() {
		enableRightMenu = true;
		openCloseButton = closeTexture;
		updatePos(20);
		StartCoroutine(checkTweens(lastState));
	}
	
	/// <summary>
	/// flapsRaised and flapsLowered step flapPosState and clamp it to the range 0 to 2.
	/// </summary>
	public void flapsRaised() {
		flapPosState--;
		
		if(flapPosState<0)
			flapPosState=0;
	}
	
	public void flapsLowered() {
		flapPosState++;
		
		if(flapPosState>2)
			flapPosState=2;
	}
	
	public void toggleTutorial() {
		if(!tutorialActive)
			tutorialActive = true;
		else
			tutorialActive = false;
	}
	
	public void hideButtons() {
		for(int i=0;i<buttonStates.Length;i++)
			buttonStates[i]=false;
	}
	
	/// <summary>
	/// This polls every half second until this object has no tweens running, then shows the
	/// section. val must be a boxed int, or the unboxing cast throws InvalidCastException.
	/// </summary>
	public System.Collections.IEnumerator checkTweens(object val) {
		while(iTween.Count(gameObject)>0){
			yield return new WaitForSeconds(0.5f);
		}
		buttonStates[(int)val]=true;
	}
	
	/// <summary>
	/// The static object.Equals compares boxed values, so only a boxed int 0, 1, 2, 3, 10 or 20
	/// matches a branch. Any other value, or another numeric type, only hides the sections.
	/// </summary>
	public void updatePos(object val) {
		hideButtons();
		
		// For sections 0 to 3, each button up to and including the selected one returns to its
		// original row, and those below move down one row. For example, 1 keeps flaps at its
		// original row and pushes trim and throttle down.
		if(Equals(val, 0)){
			iTween.ValueTo(gameObject, iTween.Hash("from", rectFlaps, "to", rectFlapsOpen, "onupdate", "MoveButtonFlaps", "easetype",easeType));
			iTween.ValueTo(gameObject, iTween.Hash("from", rectTrim, "to", rectTrimOpen, "onupdate", "MoveButtonTrim", "easetype",easeType));
			iTween.ValueTo(gameObject, iTween.Hash("from", rectRPM, "to", rectRPMOpen, "onupdate", "MoveButtonRPM", "easetype",easeType));
			StartCoroutine(checkTweens(val));
			// lastState is updated only for sections 0 to 3, so closing and reopening restores the
			// last section chosen.
			lastState=(int)val;
			joystickRight.menuState=(int)val;
		}else if(Equals(val, 1)){
			iTween.ValueTo(gameObject, iTween.Hash("from", rectFlaps, "to", rectFlapsOrig, "onupdate", "MoveButtonFlaps", "easetype",easeType));
			iTween.ValueTo(gameObject, iTween.Hash("from", rectTrim, "to", rectTrimOpen, "onupdate", "MoveButtonTrim", "easetype",easeType));
			iTween.ValueTo(gameObject, iTween.Hash("from", rectRPM, "to", rectRPMOpen, "onupdate", "MoveButtonRPM", "easetype",easeType));
			StartCoroutine(checkTweens(val));
			lastState=(int)val;
			joystickRight.menuState=(int)val;
		}else if(Equals(val, 2)){
			iTween.ValueTo(gameObject, iTween.Hash("from", rectFlaps, "to", rectFlapsOrig, "onupdate", "MoveButtonFlaps", "easetype",easeType));
			iTween.ValueTo(gameObject, iTween.Hash("from", rectTrim, "to", rectTrimOrig, "onupdate", "MoveButtonTrim", "easetype",easeType));
			iTween.ValueTo(gameObject, iTween.Hash("from", rectRPM, "to", rectRPMOpen, "onupdate", "MoveButtonRPM", "easetype",easeType));
			StartCoroutine(checkTweens(val));
			lastState=(int)val;
			joystickRight.menuState=(int)val;
		}else if(Equals(val, 3)){
			iTween.ValueTo(gameObject, iTween.Hash("from", rectFlaps, "to", rectFlapsOrig, "onupdate", "MoveButtonFlaps", "easetype",easeType));
			iTween.ValueTo(gameObject, iTween.Hash("from", rectTrim, "to", rectTrimOrig, "onupdate", "MoveButtonTrim", "easetype",easeType));
			iTween.ValueTo(gameObject, iTween.Hash("from", rectRPM, "to", rectRPMOrig, "onupdate", "MoveButtonRPM", "easetype",easeType));
			StartCoroutine(checkTweens(val));
			lastState=(int)val;
			joystickRight.menuState=(int)val;
		}else if(Equals(val, 10)){//Cerrar
			// The current button rectangles are saved before closing so that reopening (20) slides
			// them back to the same layout, whichever section was open.
			rectFlapsTEMP = rectFlaps;
			rectTrimTEMP = rectTrim;
			rectRPMTEMP = rectRPM;
			
			rectFlapsClosed = rectFlapsTEMP;
			rectTrimClosed = rectTrimTEMP;
			rectRPMClosed = rectRPMTEMP;
			
			rectFlapsClosed.x = Screen.width;
			rectTrimClosed.x = Screen.width;
			rectRPMClosed.x = Screen.width;
			
			iTween.ValueTo(gameObject, iTween.Hash("from", rectOpenCloseButton, "to", rectOpenCloseButtonClosed, "onupdate", "MoveButtonOpenClose", "easetype",easeType));
			iTween.ValueTo(gameObject, iTween.Hash("from", rectRightBackground, "to", rectRightBackgroundClosed, "onupdate", "MoveRightBackground", "easetype",easeType));
			iTween.ValueTo(gameObject, iTween.Hash("from", rectBrakesGear, "to", rectBrakesGearClosed, "onupdate", "MoveButtonBrakesGear", "easetype",easeType));
			iTween.ValueTo(gameObject, iTween.Hash("from", rectFlaps, "to", rectFlapsClosed, "onupdate", "MoveButtonFlaps", "easetype",easeType));
			iTween.ValueTo(gameObject, iTween.Hash("from", rectTrim, "to", rectTrimClosed, "onupdate", "MoveButtonTrim", "easetype",easeType));
			iTween.ValueTo(gameObject, iTween.Hash("from", rectRPM, "to", rectRPMClosed, "onupdate", "MoveButtonRPM", "easetype",easeType));
		}else if(Equals(val, 20)){//Abrir
			iTween.ValueTo(gameObject, iTween.Hash("from", rectOpenCloseButton, "to", rectOpenCloseButtonOpen, "onupdate", "MoveButtonOpenClose", "easetype",easeType));
			iTween.ValueTo(gameObject, iTween.Hash("from", rectRightBackground, "to", rectRightBackgroundOpen, "onupdate", "MoveRightBackground", "easetype",easeType));
			iTween.ValueTo(gameObject, iTween.Hash("from", rectBrakesGear, "to", rectBrakesGearOpen, "onupdate", "MoveButtonBrakesGear", "easetype",easeType));
			iTween.ValueTo(gameObject, iTween.Hash("from", rectFlaps, "to", rectFlapsTEMP, "onupdate", "MoveButtonFlaps", "easetype",easeType));
			iTween.ValueTo(gameObject, iTween.Hash("from", rectTrim, "to", rectTrimTEMP, "onupdate", "MoveButtonTrim", "easetype",easeType));
			iTween.ValueTo(gameObject, iTween.Hash("from", rectRPM, "to", rectRPMTEMP, "onupdate", "MoveButtonRPM", "easetype",easeType));
		}
	}
	
	/// <summary>
	/// The Move methods are iTween onupdate callbacks named by string in updatePos. Each receives
	/// the interpolated Rect every frame, so renaming one silently stops that element from moving.
	/// </summary>
	public void MoveButtonOpenClose(Rect newCoordinates) {
		rectOpenCloseButton = newCoordinates;
	}
	
	public void MoveRightBackground(Rect newCoordinates) {
		rectRightBackground = newCoordinates;
	}
	
	public void MoveButtonBrakesGear(Rect newCoordinates) {
		rectBrakesGear= newCoordinates;
	}
	
	public void MoveButtonFlaps(Rect newCoordinates) {
		rectFlaps = newCoordinates;
	}
	
	public void MoveButtonTrim(Rect newCoordinates) {
		rectTrim = newCoordinates;
	}
	
	public void MoveButtonRPM(Rect newCoordinates) {
		rectRPM = newCoordinates;
	}
	
	/// <summary>
	/// Holding B moves the brake ball 3 pixels a frame when the brakes section shows, on the ground
	/// or in the air with noGear set. The trim ball moves the same way with B and back with V. Both
	/// are clamped between the brake slider's start and end.
	/// </summary>
	public void Read_Input_Keyboard(){
		if (Input.GetKey (KeyCode.B)) {
			if(buttonStates[0]==true && touchingGround == true){
				ballBrakesSliderValue+=3;
				if(!(ballBrakesSliderValue <= ballBrakesSliderEndValue))
					ballBrakesSliderValue=ballBrakesSliderEndValue;
			}
			if(buttonStates[0]==true && touchingGround == false && noGear == true){
				ballBrakesSliderValue+=3;
				if(!(ballBrakesSliderValue <= ballBrakesSliderEndValue))
					ballBrakesSliderValue=ballBrakesSliderEndValue;
			}
			if(buttonStates[2]==true){
				ballTrimSliderValue+=3;
				if(!(ballTrimSliderValue <= ballBrakesSliderEndValue))
					ballTrimSliderValue=ballBrakesSliderEndValue;
			}
		}
		
		if (Input.GetKey (KeyCode.V)) {
			if(buttonStates[2]==true){
				ballTrimSliderValue-=3;
				if(!(ballTrimSliderValue >= ballBrakesSliderStartingValue))
					ballTrimSliderValue=ballBrakesSliderStartingValue;
			}
		}
		
		// When E is not held, the brake ball drifts back in proportion to its absolute x position
		// rather than its distance from start. For example, at x 1100 with a 0.016 second frame it
		// moves back about 0.53 pixels.
		if(!(ballBrakesSliderValue <= ballBrakesSliderStartingValue))
				if(!Input.GetKey(KeyCode.E))
				ballBrakesSliderValue -= ballBrakesSliderValue * Time.deltaTime * 0.03f;
	}
	
	/// <summary>
	/// Axis values at or below 0.9 in magnitude are zeroed, so only near-full joystick deflection
	/// counts. Up moves brakes and trim forward, switches smoke on and raises flaps; down does the
	/// reverse and lowers flaps.
	/// </summary>
	public void Leer_Controls(){
		absJoyRightPos= new Vector2( joystickRight.position.x, joystickRight.position.y );
		
		if(!(absJoyRightPos.x>0.9f) && !(absJoyRightPos.x<-0.9f))
			absJoyRightPos.x=0;	
		if(!(absJoyRightPos.y>0.9f) && !(absJoyRightPos.y<-0.9f))
			absJoyRightPos.y=0;
		
		if(!(absJoyRightPos.y<=0)){
			
			if(buttonStates[0]==true && touchingGround == true){
				ballBrakesSliderValue+=8;
				if(!(ballBrakesSliderValue <= ballBrakesSliderEndValue))
					ballBrakesSliderValue=ballBrakesSliderEndValue;
			}
			if(buttonStates[0]==true && touchingGround == false && noGear == true && noSmoke == false){
				smokeOn = true;
			}
			// In the landing-gear mode up raises the gear.
			if(buttonStates[0]==true && touchingGround == false && noGear == false) joystickRight.gearMovement = 1;
				// In the air with noGear set, this branch moves the brake ball 8 pixels a frame.
				// It runs in smoke mode too, even though the ball is not drawn there.
				if(buttonStates[0]==true && touchingGround == false && noGear == true){
					ballBrakesSliderValue+=8;
					if(!(ballBrakesSliderValue <= ballBrakesSliderEndValue))
						ballBrakesSliderValue=ballBrakesSliderEndValue;
				}
			// Flap commands are sent to both the aircraft animation and the joystick, but only
			// while the animation reports flapsActivated as false. This lets each flap movement
			// finish before the next starts.
			if(buttonStates[1]==true && aircraftAnim.flapsActivated==false){
				
				aircraftAnim.raiseFlaps();
				joystickRight.raiseFlaps();
			}
			
			if(buttonStates[2]==true){
				ballTrimSliderValue+=3;
				if(!(ballTrimSliderValue <= ballBrakesSliderEndValue))
					ballTrimSliderValue=ballBrakesSliderEndValue;
			}
		}
		
		if(!(absJoyRightPos.y>=0)){
			
			if(buttonStates[0]==true && touchingGround == true){
				ballBrakesSliderValue-=8;
				if(!(ballBrakesSliderValue >= ballBrakesSliderStartingValue))
					ballBrakesSliderValue=ballBrakesSliderStartingValue;
			}
			if(buttonStates[0]==true && touchingGround == false && noGear == true && noSmoke == false){
				smokeOn = false;
			}
			if(buttonStates[0]==true && touchingGround == false && noGear == false) joystickRight.gearMovement = -1;
		
			if(buttonStates[1]==true && aircraftAnim.flapsActivated==false){
				aircraftAnim.lowerFlaps();
				joystickRight.lowerFlaps();
			}
		
			if(buttonStates[2]==true){
				ballTrimSliderValue-=3;
				if(!(ballTrimSliderValue >= ballBrakesSliderStartingValue))
					ballTrimSliderValue=ballBrakesSliderStartingValue;
			}
		}
		
		// Unlike the keyboard path, the brake ball here drifts back whenever the vertical axis is
		// neutral, without checking the E key.
		if(!(ballBrakesSliderValue <= ballBrakesSliderStartingValue) && absJoyRightPos.y == 0)
			ballBrakesSliderValue -= ballBrakesSliderValue * Time.deltaTime * 0.03f;
		
	}	
	
	public void Main () {
		
	}
}
