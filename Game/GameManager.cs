/*
 * Runs a flight scene: it scales a message-window layout to the screen height, hooks up the
 * aircraft, menus and joysticks, and draws immediate-mode GUI windows for choosing controls,
 * choosing mission or free flight, crashing and calibrating. initialize reads sizeDifference and
 * margin, which Start computes, so the background and text rects are only sized right when Start
 * has already run. setAirports must give both airport flags before Update runs, because once
 * initialized is set Update measures the aircraft's horizontal distance to each flag and shows or
 * hides that airport's objects tagged Hideable. After resetWorldObjects sets moved, LateUpdate
 * recenters the world on any axis where the aircraft has gone past distanceThreshold.
 * reduceMissionObjects starts the mission timer, and completedMission turns the elapsed time into
 * a score and best records that are saved through PlayerPrefsX.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Transforms that checkAircraftPos shifts with the world; setAirports writes into slots 14 and
    /// 15, so the array needs at least 16 entries.
    /// </summary>
    public Transform[] objectCollection;
	public bool initialCallibration;
	public GameObject camMap;
	/// <summary>
	/// Mission GameObjects shifted along with the world, with null entries skipped;
	/// reduceMissionObjects also compares its length against currentObjectCounter to detect the
	/// first pickup.
	/// </summary>
	public UnityScript.Lang.Array missionObjectCollection = new UnityScript.Lang.Array();
	public bool missionEnabled;
	public bool scoreEnabled;
	public int currentObjectCounter;
	public bool timerActive;
	/// <summary>
	/// Whole seconds of Time.time when the timer started; the shown time is Time.time minus this,
	/// truncated.
	/// </summary>
	public int startTime;
	public int finalMissionTime;
	public MissionModule missions;
	/// <summary>
	/// Used as a mission type from 0 to 3 in initializeMissionText and calculateTimeScore, and as
	/// the index into the highScores and bestTimes arrays.
	/// </summary>
	public int aircraftSelected;
	public int score;
	/// <summary>
	/// Absolute coordinate on any axis past which checkAircraftPos recenters; for example, x =
	/// 1000.5 triggers a shift and x = 1000 does not.
	/// </summary>
	public int distanceThreshold=1000;
    public GameMenuLeft menuLeft;
	/// <summary>
	/// Set only by resetWorldObjects; once true, LateUpdate checks for recentering every frame.
	/// </summary>
	private bool moved;
	public TerrainGenerator terrainGen;
	public GameObject gameSettings;
	public Settings tempSettings;
	public GameObject leftJoystick;
	public ModifiedJoystick joystickConfig;
	public GameObject rightJoystick;
	public ModifiedJoystick rightJoy;
	public bool calibrationMessage;
	
	//GUI LABELS
	public GameObject aircraft;
	public GameObject airportAflag;
	public GameObject airportBflag;
	
	//GUI TEXTURES
	public Texture textureClose;
	public Texture backgrdTexture;
	public Texture blankTexture;
	
	//Resize control variables for GUI related elements
	float sizeDifference;
	Rect rectBackground;
	Rect rectText;
	Rect rectTutorialButtons;
	Rect rectFreeFlightButtons;
	Rect rectMissionButtons;
	/// <summary>
	/// Inset of the text inside the background on every side, scaled once in Start; 40 on an 800
	/// pixel tall screen becomes 20.
	/// </summary>
	public int margin = 40;
	public GUIStyle labelStyle;
	public GUIStyle labelStyleTitulo;
	public GUIStyle labelStyleText;
	
	//Texts for GUI
	string welcomeText;
	string firstTimeText;
	string configurationText;
	string missionText;
	string crashText;
	string calibrationText;
	string loadingText;
	/// <summary>
	/// Set by the Mission and Free Flight buttons; the next OnGUI pass with the window open does
	/// the world reset and clears it.
	/// </summary>
	public bool loading;
	public string managerText;
	private bool firstTime = true;
	public bool selectMission;
	
	//Variables for world boundaries and displacements
	public bool crashed;
	private bool arrived;
	
	//Flag to make sure everything is loaded properly
	private bool initialized;
	
	//Game state conditionals
	public bool messagesEnabled = true;
	public bool closedMessageWindow = true;
	
	//Folliage enabler
	float distance;
	float minDistance = 1000;
	/// <summary>
	/// Horizontal distance to an airport flag under which its Hideable objects are shown and over
	/// which they are hidden; at exactly 2000 neither branch in Update runs and the state stays as
	/// it is.
	/// </summary>
	float showDistance = 2000;
	/// <summary>
	/// Airport A's objects start out counted as shown and B's as hidden; setAirports applies B's
	/// flag once, and Update handles both after that.
	/// </summary>
	public bool folliageAenabled = true;
	public bool folliageBenabled;
	public UnityScript.Lang.Array folliageA = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array folliageB = new UnityScript.Lang.Array();
	
	//Position and size for Touch Screen/Accelerometer buttons 
	Rect rectTextOK;
	Rect rectTextMission;
	Rect rectTextFreeFlight;
	
	/// <summary>
	/// Hit areas for the buttons: each is the drawn button rect grown by half its size on every
	/// side, so it is twice as wide and tall with the button in its middle.
	/// </summary>
	Rect rectTextMissionZONE;
	Rect rectTextFreeFlightZONE;
	Rect rectTutorialButtonsZONE;
	
	//Game References
	public GameObject menuPause;
	public GameObject[] terrainObjects;
	
	//Temp animation controller
	AircraftAnimations tempAircAnim;
	
	//Factor to increase the spacing between the FreeFlight and Mission buttons
	float buttonHeight = 0.515f;
	
	public GameObject cameraChanger;
	public ChangeCamerasFINAL cameraControl;
	public float valX = 0.5f;
	public float valY = 0.5f;
	
	/// <summary>
	/// Clears most of the references this component holds when it is destroyed; rightJoystick,
	/// rightJoy, camMap, cameraChanger, cameraControl and blankTexture keep theirs.
	/// </summary>
	public void OnDestroy()
	{
		objectCollection = null;			
		missionObjectCollection = null;	
		missions = null;					
		menuLeft = null;			
		terrainGen = null;		
		gameSettings = null;			
		tempSettings = null;	
		leftJoystick = null;
		joystickConfig = null;
		aircraft = null;
		airportAflag = null;
		airportBflag = null;
		textureClose = null;
		backgrdTexture = null;
		labelStyle = null;
		labelStyleTitulo = null;
		labelStyleText = null;
		
		welcomeText = null;
		firstTimeText = null;
		configurationText = null;
		missionText = null;
		crashText = null;
		calibrationText = null;
		loadingText = null;
		managerText = null;
		folliageA = null;
		folliageB = null;
		
		menuPause = null;
		terrainObjects = null;
		tempAircAnim = null;
	}
	
	
	/// <summary>
	/// Resets the terrain textures by deactivating and reactivating each terrain object.
	/// </summary>
	public void resetTerrainTextures()
	{
		// Each terrain object is switched off and straight back on within the same call; this runs
		// while OnGUI handles loading.
		for(int i=0; i<terrainObjects.Length; i++)
		{
			terrainObjects[i].SetActive(false);
			terrainObjects[i].SetActive(true);
		}
	}
	
	
	/// <summary>
	/// Arms the recentering check in LateUpdate and unmutes the stall sound; OnGUI calls this while
	/// it handles loading.
	/// </summary>
	public void resetWorldObjects()
	{
		moved = true;
		enableStallSound();
	}
	
	public void enableStallSound()
	{
		// The wing object is looked up by name on every call, so if it is missing GetComponent is
		// called on null and throws a NullReferenceException.
		GameObject tempDetector = GameObject.Find("RightWingInner");
		AudioSource temp = (AudioSource) tempDetector.GetComponent("AudioSource");
		temp.mute = false;
	}
	
	/// <summary>
	/// Stores the aircraft and finds the menu and settings objects by name; menuLeft and
	/// tempSettings stay unset when those objects are not found. The joystick and aircraft
	/// components are fetched without null checks, and the method sets initialized last so that
	/// Update and LateUpdate start only after everything is wired.
	/// </summary>
	public void initialize(GameObject obj)
	{
		aircraft = obj;
		tempAircAnim = (AircraftAnimations) aircraft.GetComponent("AircraftAnimations");
		
		GameObject tempMenu = GameObject.Find("GameMenuLeft");
		
		if(tempMenu != null)
			menuLeft = (GameMenuLeft) tempMenu.GetComponent("GameMenuLeft");
		
		gameSettings = GameObject.Find("GameSettings");
		if(gameSettings != null)
			tempSettings = (Settings) gameSettings.GetComponent("Settings");
		
		joystickConfig = (ModifiedJoystick) leftJoystick.GetComponent("ModifiedJoystick");
		rightJoy = (ModifiedJoystick) rightJoystick.GetComponent("ModifiedJoystick");
		
		// Centered horizontally and centered vertically at 5/8 of the screen height; on a 1200x800
		// screen with sizeDifference 0.5 and a 1000x600 texture it is 500x300 at x = 600 - 250 =
		// 350 and y = 800/8*5 - 150 = 350, using integer division on the screen sizes.
		rectBackground = new Rect(Screen.width/2 - (backgrdTexture.width*sizeDifference)/2, Screen.height/8 * 5 - (backgrdTexture.height*sizeDifference)/2, backgrdTexture.width*sizeDifference, backgrdTexture.height*sizeDifference);
		
		rectText = rectBackground;
		// Insets the text by margin on each side; with margin 20 the example above becomes (370,
		// 370, 460, 260).
		rectText.Set(rectText.x + margin, rectText.y + margin, rectText.width - (margin*2), rectText.height - (margin*2));
		
		welcomeText = "Congratulations!\nYou have completed your mission.\n";
		crashText = "You have crashed your aircraft.\nPress OK to restart your flight.";
		calibrationText= "You selected the device's accelerator as a control mechanism. Hold your device in a comfortable position and press OK to calibrate your device.";
		loadingText = "Reticulating splines.\nPlease Wait...";
		
		// An initialControler of 0 marks a first run: the configuration text is shown,
		// initialCallibration makes OnGUI offer the control choice, and 1 is written to settings
		// and PlayerPrefs so that later runs skip this branch.
		if(tempSettings != null && tempSettings.initialControler == 0)
		{
			configurationText = "Welcome to TheFlight!\nSince it is the first time you run the game, please make sure you select your preferred control system below. You can always change it from the Pause/Settings Menu and adjust the control sensitivity. A tutorial is also available so feel free to check it out!";
			
			managerText = configurationText;
			
			initialCallibration = true;
			
			tempSettings.initialControler = 1;
			PlayerPrefs.SetInt("initialControler", 1);
			
			if(tempSettings != null && tempSettings.acceleratorEnabled)
			{
				firstTimeText = "You can try to fly to the next airport on 'Free Flight' mode (check the map to find its location) or you can attempt to complete a mission. Your device's accelerator will be calibrated when you select 'Mission' or 'Free Flight' below, so hold it in a comfortable positon.";
				// An accelerometer preference switches the joystick, the aircraft animation and
				// the menu to accelerometer input together, so the three stay in agreement.
				joystickConfig.accelerationEnabled = true;
				joystickConfig.toggleAccel(true);
				tempAircAnim.toggleAccelerator(true);
				menuLeft.accelEnabled = true;
			}
			else
			{
				firstTimeText = "You can try to fly to the next airport on 'Free Flight' mode (check the map to find its location) or you can attempt to complete a mission.\nSelect 'Mission' or 'Free Flight' below.";	
			}
		}
		else
		{
			if(tempSettings != null && tempSettings.acceleratorEnabled)
			{
				firstTimeText = "You can try to fly to the next airport on 'Free Flight' mode (check the map to find its location) or you can attempt to complete a mission. Your device's accelerator will be calibrated when you select 'Mission' or 'Free Flight' below, so hold it in a comfortable positon.";
				joystickConfig.accelerationEnabled = true;
				joystickConfig.toggleAccel(true);
				tempAircAnim.toggleAccelerator(true);
				menuLeft.accelEnabled = true;
			}
			else
			{
				firstTimeText = "You can try to fly to the next airport on 'Free Flight' mode (check the map to find its location) or you can attempt to complete a mission.\nSelect 'Mission' or 'Free Flight' below.";	
			}
			
			// Returning players skip the control choice and go straight to the Mission or Free
			// Flight buttons.
			managerText = firstTimeText;
			selectMission = true;			
		}

		initialized = true;
	}
	
	public void initializeMissionText()
	{
		// Any value outside 0 to 3 leaves missionText as it was; case 1 reads the landing strip
		// height from menuLeft at the moment this is called.
		switch(aircraftSelected)
		{
			case 0:
				missionText = "Your goal is to land on the other airport as fast as possible. Collecting Spheres along the way will help you increase your score.\nHave fun!";
			break;
			
			case 1:
				missionText = "Your goal is to land the aircraft using only the provided camera. You may use the instruments and/or map but you can't use a different camera. Make a full stop as close to the wind indicator as possible. The landing strip is at an altitude of " + menuLeft.returnHeight() + ". Good luck!";
			break;
			
			case 2:
				missionText = "Your goal is to collect all 4 spheres around the airport and return to the landing strip. Stop as close to the wind direction indicator as possible. The timer will begin the moment you collect the first sphere. Hurry Up!";
			break;
			
			case 3:
				missionText = "Your goal is to go through the different gates performing each indicated maneuver. Your score will be measured on accuracy and time. The timer will begin the moment you pass through the first gate. Enjoy!";
			break;
			
		}
	}
	
	public void setAirports(GameObject objA, GameObject objB)
	{
		// Putting the airports into objectCollection makes them shift along with the world during
		// recentering.
		objectCollection[14] = objA.transform;
		objectCollection[15] = objB.transform;

		Component[] wind;
		// GetComponentsInChildren also returns the object's own Transform, so the whole airport
		// hierarchy is scanned; if several children match the name, the last one wins.
		wind = objA.GetComponentsInChildren(typeof(Transform));
		
		Transform ta, tb;
		
		for(int i = 0; i < wind.Length; i++)
		{
			ta = (Transform) wind[i];
			if(ta.name == "catavientos")
				airportAflag = ta.gameObject;
			
			// Tagged objects are appended to the airport's list, which showHideFolliage and Update
			// later switch on and off as a group.
			if(ta.tag == "Hideable")
				folliageA.Push(ta.gameObject);

		}
		
		wind = objB.GetComponentsInChildren(typeof(Transform));

		for(int i = 0; i < wind.Length; i++)
		{
			tb = (Transform) wind[i];
			if(tb.name == "catavientos")
				airportBflag = tb.gameObject;
			
			if(tb.tag == "Hideable")
				folliageB.Push(tb.gameObject);
		}
		
		// folliageBenabled is false unless set elsewhere, so B's objects start hidden until Update
		// finds the aircraft within showDistance.
		showHideFolliage(folliageB,folliageBenabled);
	}
	
	public void increaseScore(int val)
	{
		score += val;
	}
	
	public void Start()
    {
		// A value of -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen from dimming
		// during flight.
		Screen.sleepTimeout = -1;
		sizeDifference = Screen.height/1600f;
		
		// With sizeDifference 0.5 the fonts go from 52 to 26.
		labelStyle.fontSize = (int) (52 * sizeDifference);
		labelStyleTitulo.fontSize = (int) (52 * sizeDifference);
		labelStyleText.fontSize = (int) (52 * sizeDifference);
		
		// Both offset components are scaled, one per line, and rebuilt as a new Vector2 because
		// contentOffset is a struct property.
		labelStyle.contentOffset = new Vector2(labelStyle.contentOffset.x * sizeDifference, labelStyle.contentOffset.y);
		labelStyle.contentOffset = new Vector2(labelStyle.contentOffset.x, labelStyle.contentOffset.y * sizeDifference);
		labelStyleTitulo.contentOffset = new Vector2(labelStyleTitulo.contentOffset.x * sizeDifference, labelStyleTitulo.contentOffset.y);
		labelStyleTitulo.contentOffset = new Vector2(labelStyleTitulo.contentOffset.x, labelStyleTitulo.contentOffset.y * sizeDifference);
		labelStyleText.contentOffset = new Vector2(labelStyleText.contentOffset.x * sizeDifference, labelStyleText.contentOffset.y);
		labelStyleText.contentOffset = new Vector2(labelStyleText.contentOffset.x, labelStyleText.contentOffset.y * sizeDifference);
		
		margin = (int) (margin*sizeDifference);
		
		GameObject tempMissions = GameObject.Find("Missions");
		// Missions is looked up by name, so Start throws if that object or its MissionModule is
		// missing.
		missions = (MissionModule) tempMissions.GetComponent("MissionModule");
		
		cameraControl = (ChangeCamerasFINAL) cameraChanger.GetComponent("ChangeCamerasFINAL");
		
		// The Free Flight button sits right of center and the Mission button left of it, both just
		// below the background's lower half measured from the screen's middle.
		rectFreeFlightButtons = new Rect(Screen.width/2 + (backgrdTexture.width*sizeDifference*0.25f) + (textureClose.width*sizeDifference)/2, Screen.height/2 + (backgrdTexture.height*sizeDifference)/2 + (textureClose.height*sizeDifference)/2, textureClose.width*sizeDifference,textureClose.height*sizeDifference);
		rectMissionButtons = new Rect(Screen.width/2 - (backgrdTexture.width*sizeDifference*0.1f) - (textureClose.width*sizeDifference)/2, Screen.height/2 + (backgrdTexture.height*sizeDifference)/2 + (textureClose.height*sizeDifference)/2, textureClose.width*sizeDifference,textureClose.height*sizeDifference);
		
		rectTextMission = new Rect(Screen.width/2 - (backgrdTexture.width*sizeDifference*0.4f),Screen.height/2 + (backgrdTexture.height*sizeDifference*buttonHeight) + (textureClose.height*sizeDifference)/2,backgrdTexture.width*sizeDifference*0.25f,textureClose.height*sizeDifference);		
		rectTextFreeFlight = new Rect(Screen.width/2 ,Screen.height/2 + (backgrdTexture.height*sizeDifference*buttonHeight) + (textureClose.height*sizeDifference)/2,backgrdTexture.width*sizeDifference*0.25f,textureClose.height*sizeDifference);
		
		rectTutorialButtons = new Rect(Screen.width/2  - (textureClose.width*sizeDifference)/2, Screen.height/2 + (backgrdTexture.height*sizeDifference)/2 + (textureClose.height*sizeDifference)/2, textureClose.width*sizeDifference,textureClose.height*sizeDifference);
		rectTextOK = new Rect(Screen.width/2 - (backgrdTexture.width*sizeDifference*0.1f) - (textureClose.width*sizeDifference)/2,Screen.height/2 + (backgrdTexture.height*sizeDifference)/2 + (textureClose.height*sizeDifference)/2,textureClose.width*sizeDifference,textureClose.height*sizeDifference);
		
		// Zone x starts half a button width before the drawn button and y half a button height
		// above it, which centers the button inside its doubled hit area.
		rectTextMissionZONE = new Rect(Screen.width/2 - (backgrdTexture.width*sizeDifference*0.1f) - (textureClose.width*sizeDifference),Screen.height/2 + (backgrdTexture.height*sizeDifference)/2,textureClose.width*sizeDifference*2,textureClose.height*sizeDifference*2);
		rectTextFreeFlightZONE = new Rect(Screen.width/2 + (backgrdTexture.width*sizeDifference*0.25f),Screen.height/2 + (backgrdTexture.height*sizeDifference)/2,textureClose.width*sizeDifference*2,textureClose.height*sizeDifference*2);
		
		rectTutorialButtonsZONE = new Rect(Screen.width/2  - (textureClose.width*sizeDifference), Screen.height/2 + (backgrdTexture.height*sizeDifference)/2 ,textureClose.width*sizeDifference*2,textureClose.height*sizeDifference*2);
	}
	
	public void showHideFolliage(UnityScript.Lang.Array listOfObjects, bool boolValue)
	{
		GameObject go = null;
		// Entries are cast to GameObject; an empty list does nothing.
		for(int i=0; i<listOfObjects.length; i++)
		{
			go = (GameObject) listOfObjects[i];
			go.SetActive(boolValue);
		}
	}
	
	public void calculateTimeScore()
	{
		// Each second of flight costs 10 points; for example, score 1200 after 95 seconds becomes
		// 1200 - 950 = 250.
		switch(aircraftSelected)
		{
			case 0:
				score -= finalMissionTime * 10;
			break;
			
			case 1:
				// Mode 1 replaces the collected score instead of subtracting from it: 5000 - 10
				// per second, so 600 seconds gives -1000, which the clamp below turns into 0.
				score = 5000 - (finalMissionTime * 10);
			break;
			
			case 2:
				score -= finalMissionTime * 10;
			break;
			
			case 3:
				score -= finalMissionTime * 10;
			break;
			
		}
		
		if (score < 0)
			score = 0;
	}
	
	
	public void completedMission()
	{
		// Has no effect after a crash, so a crashed flight cannot record a score or time.
		if(!crashed)
		{
			arrived = true;
			messagesEnabled = true;
			closedMessageWindow = true;
			
			// The time is truncated to whole seconds; 125.7 seconds after startTime gives 125,
			// shown below as "02:05".
			finalMissionTime = (int) (Time.time - startTime);
			
			calculateTimeScore();
			
			welcomeText = welcomeText + "\nYour score: " + score;
			managerText = welcomeText;
			
			// A new high score must be strictly greater than the stored one, and the text builds
			// up as score, high score note, time and best time note.
			if(tempSettings != null && tempSettings.highScores[aircraftSelected] < score)
			{
				tempSettings.highScores[aircraftSelected] = score;
				welcomeText = welcomeText + " NEW HIGH SCORE!";
				managerText = welcomeText;
			}
			timerActive = false;
			
			int minutes = finalMissionTime / 60;
			int seconds = finalMissionTime % 60;
			string text = string.Format("{0:00}:{1:00}", minutes, seconds);

			welcomeText = welcomeText + "\nCompletion time: " + text;
			managerText = welcomeText;
			
			// A stored best time of 0 counts as no record yet, so the first completion always sets
			// one.
			if(tempSettings != null && (tempSettings.bestTimes[aircraftSelected] > finalMissionTime || tempSettings.bestTimes[aircraftSelected] == 0))
			{
				tempSettings.bestTimes[aircraftSelected] = finalMissionTime;
				welcomeText = welcomeText + " NEW BEST TIME!";
				managerText = welcomeText;
			}			
			
			if(tempSettings != null)
				savePlayerPrefs();
		}
	}
	
	public void savePlayerPrefs()
	{
		// Stores both record arrays under the keys highScores and bestTimes.
		PlayerPrefsX.SetIntArray("highScores", tempSettings.highScores);
		PlayerPrefsX.SetFloatArray("bestTimes", tempSettings.bestTimes);		
	}
	
	public void Update()
	{
		if(initialized)
		{
			// Distance is measured in the x-z plane only, so altitude does not affect it.
			distance = Vector2.Distance(new Vector2(aircraft.transform.position.x,aircraft.transform.position.z), new Vector2(airportBflag.transform.position.x, airportBflag.transform.position.z));
			
			// The paired checks call SetActive only when the state changes; at 1999 the objects
			// appear and at 2001 they are hidden again.
			if(distance < showDistance && !folliageBenabled)
			{
				folliageBenabled = true;
				showHideFolliage(folliageB, folliageBenabled);
			}
			
			if(distance > showDistance && folliageBenabled)
			{
				folliageBenabled = false;
				showHideFolliage(folliageB, folliageBenabled);
			}
			
			distance = Vector2.Distance(new Vector2(aircraft.transform.position.x,aircraft.transform.position.z), new Vector2(airportAflag.transform.position.x, airportAflag.transform.position.z));
			
			if(distance < showDistance && !folliageAenabled)
			{
				folliageAenabled = true;
				showHideFolliage(folliageA, folliageAenabled);
			}
			
			if(distance > showDistance && folliageAenabled)
			{
				folliageAenabled = false;
				showHideFolliage(folliageA, folliageAenabled);
			}
		}
	}
	
	public void OnGUI()
	{
		if(scoreEnabled)
		{
			string tempText= "Score: " + score;
			// The score and timer labels sit at the top right and are sized by the screen height,
			// so they keep the same proportions on any aspect ratio.
			GUI.Label(new Rect(Screen.width - (Screen.height * 0.2f),Screen.height * 0.07f,Screen.height * 0.17f,Screen.height * 0.08f), tempText, labelStyleText);
		}
		
		if(timerActive)
		{
			int seconds = (int) (Time.time - startTime);
			int minutes = seconds / 60;
			int sec = seconds % 60;
			string text = string.Format("{0:00}:{1:00}", minutes, sec);
			
			GUI.Label(new Rect(Screen.width - (Screen.height * 0.2f),Screen.height * 0.033f,Screen.height * 0.17f,Screen.height * 0.08f), "Time: " + text, labelStyleText);
		}
		
		// OnGUI can run several times per frame, so per-frame work inside this block, such as the
		// loading reset, is guarded by a flag that it clears.
		if(messagesEnabled && closedMessageWindow)
		{
			GUI.DrawTexture(rectBackground, backgrdTexture, ScaleMode.ScaleToFit,true);				
			GUI.Label(rectText, managerText, labelStyleText);
			
			// In mission mode the window stays open with missionText and loadMission runs; in free
			// flight it closes. Because selectMission has already been cleared, later passes show
			// only the OK button.
			if(loading)
			{
				resetWorldObjects();
				resetTerrainTextures();
				
				if(missionEnabled)
				{
					firstTime = true;
					managerText = missionText;
					messagesEnabled = true;

					
					missions.loadMission();
				}
				else
				{
					firstTime = false;
					messagesEnabled = false;
				}
				// The RPM sound is restarted only when sound is enabled on the aircraft animation.
				if(tempAircAnim.soundEnabled)
					tempAircAnim.setRPMsound();
				loading = false;
			}
			
			// Control choice screen: the right zone, labelled Accelerometer, turns the
			// accelerometer on and the left zone, labelled Touch Screen, turns it off, and both
			// then move on to mission selection. The label rects named for Mission and Free Flight
			// are reused for these labels.
			if(initialCallibration)
			{
				GUI.DrawTexture(rectMissionButtons,textureClose, ScaleMode.StretchToFill);
				GUI.DrawTexture(rectFreeFlightButtons,textureClose, ScaleMode.StretchToFill);
				
				if(GUI.Button(rectTextFreeFlightZONE, blankTexture, labelStyle))
				{
					if(tempSettings!= null)
					{
						tempSettings.acceleratorEnabled = true;
						PlayerPrefs.SetInt("acceleratorEnabled", 0);
					}
					
					firstTimeText = "You can try to fly to the next airport on 'Free Flight' mode (check the map to find its location) or you can attempt to complete a mission. Your device's accelerator will be calibrated when you select 'Mission' or 'Free Flight' below, so hold it in a comfortable positon.";
					managerText = firstTimeText;
					
					joystickConfig.toggleAccel(true);
					tempAircAnim.toggleAccelerator(true);
					menuLeft.accelEnabled = true;
					
					
					initialCallibration = false;
					selectMission = true;
				}
				
				if(GUI.Button(rectTextMissionZONE, blankTexture, labelStyle))
				{
					if(tempSettings!= null)
					{
						tempSettings.acceleratorEnabled = false;
						PlayerPrefs.SetInt("acceleratorEnabled", 1);
					}
					
					firstTimeText = "You can try to fly to the next airport on 'Free Flight' mode (check the map to find its location) or you can attempt to complete a mission.\nSelect 'Mission' or 'Free Flight' below.";
					managerText = firstTimeText;
					
					joystickConfig.toggleAccel(false);
					tempAircAnim.toggleAccelerator(false);
					menuLeft.accelEnabled = false;
					
					
					initialCallibration = false;
					selectMission = true;
				}
				
					
				GUI.Label(rectTextMission,"Touch Screen", labelStyleTitulo);
				GUI.Label(rectTextFreeFlight,"Accelerometer", labelStyleTitulo);
			}
			else if(selectMission && !loading)
			{
				GUI.DrawTexture(rectMissionButtons,textureClose, ScaleMode.StretchToFill);
				GUI.DrawTexture(rectFreeFlightButtons,textureClose, ScaleMode.StretchToFill);
				
				// Both choices show the loading text and set loading for the next pass, and they
				// recalibrate first if the accelerometer is in use, so that the device's current
				// position becomes neutral.
				if(GUI.Button(rectTextMissionZONE, blankTexture, labelStyle))
				{
					closedMessageWindow = true;
					selectMission = false;
					missionEnabled = true;
					initializeMissionText();
					managerText = loadingText;
					loading = true;
					if(menuLeft.accelEnabled)
						joystickConfig.calibrate();
				}
				
				if(GUI.Button(rectTextFreeFlightZONE, blankTexture, labelStyle))
				{
					closedMessageWindow = true;
					selectMission = false;
					missionEnabled = false;
					managerText = loadingText;
					loading = true;
					if(menuLeft.accelEnabled)
						joystickConfig.calibrate();
				}
				
				GUI.Label(rectTextMission,"Mission", labelStyleTitulo);
				GUI.Label(rectTextFreeFlight,"Free Flight", labelStyleTitulo);
				
			}
			else
			{
				// Any other message gets a single OK button that closes the window.
				GUI.DrawTexture(rectTutorialButtons,textureClose, ScaleMode.StretchToFill);
				
				if(GUI.Button(rectTutorialButtonsZONE, blankTexture, labelStyle))
				{
					messagesEnabled = false;
					closedMessageWindow = true;
				}
			
				GUI.Label(rectTextOK,"OK", labelStyleTitulo);
			}
		}
		
		
		// The crash window is drawn on top of whatever else is shown; its OK button loads the
		// level whose build index is one less than the current one.
		if(crashed)
		{
			GUI.DrawTexture(rectBackground, backgrdTexture, ScaleMode.ScaleToFit,true);				
			GUI.Label(rectText, crashText, labelStyleText);		
			
			GUI.DrawTexture(rectTutorialButtons,textureClose, ScaleMode.StretchToFill);
			
			if(GUI.Button(rectTutorialButtonsZONE, blankTexture, labelStyle))
			{
				Application.LoadLevel(Application.loadedLevel - 1);
			}
		
			GUI.Label(rectTextOK,"OK", labelStyleTitulo);
		}
		
		if(calibrationMessage)
		{
			GUI.DrawTexture(rectBackground, backgrdTexture, ScaleMode.ScaleToFit,true);				
			GUI.Label(rectText, calibrationText, labelStyleText);		
			
			GUI.DrawTexture(rectTutorialButtons,textureClose, ScaleMode.StretchToFill);
			
			if(GUI.Button(rectTutorialButtonsZONE, blankTexture, labelStyle))
			{
				// The joystick is turned on only long enough to calibrate, then off again, and
				// control passes back to the pause menu; this manager stays active, only the message closes.
				leftJoystick.SetActive(true);
				joystickConfig.toggleAccel(true);
				joystickConfig.calibrate();
				leftJoystick.SetActive(false);
				calibrationMessage = false;
				menuPause.SetActive(true);
			}
		
			GUI.Label(rectTextOK,"OK", labelStyleTitulo);
		}		
	}
	
	public void disableSound()
	{
		// Only for camera 13, the propeller's Doppler level is zeroed so that the jump in position
		// during recentering is not heard as a sudden change of speed.
		if(cameraControl.selectedCamera == 13)
			tempAircAnim.audioPropeller.dopplerLevel = 0;
	}
	
	/// <summary>
	/// Restores the Doppler level 0.03 seconds later; the camera is checked again when the
	/// coroutine starts.
	/// </summary>
	public IEnumerator enableSound()
	{
		if(cameraControl.selectedCamera == 13)
		{
			yield return new WaitForSeconds(.03f);
			tempAircAnim.audioPropeller.dopplerLevel = 1;			
		}
	}
	
	public void LateUpdate()
	{
		// LateUpdate runs after every Update, so recentering happens after the frame's movement
		// has been applied.
		if(moved && initialized)
			checkAircraftPos();
	}
	
	public void startCrashSequence()
	{
		// Freezes the aircraft by making its rigidbody kinematic, plays the map camera's audio,
		// and brings the CameraMap camera to the front with depth 100; the crashed field is not
		// set here.
		menuLeft.crashProtocol();
			
		AudioSource temp = (AudioSource) camMap.GetComponent("AudioSource");
		temp.Play();
			
		Rigidbody tempRB = (Rigidbody) aircraft.GetComponent("Rigidbody");
		tempRB.isKinematic = true;
			
		GameObject go = GameObject.Find("CameraMap");
		Camera cam = (Camera) go.GetComponent("Camera");
		cam.enabled = true;
		cam.depth = 100;
		rightJoy.crashed = true;
	}
	
	
	public void checkAircraftPos()
    {
		GameObject go = null;
		Vector3 pos;
		
		// Each axis is checked on its own, against the position left by any earlier axis shift, so
		// one call can recenter up to three axes and start enableSound up to three times.
		if(Mathf.Abs(aircraft.transform.position.x) > distanceThreshold)
        {
			disableSound();
			
			for(int i=0; i<objectCollection.Length; i++)
			{
				pos = objectCollection[i].position;
				// Subtracting the aircraft's coordinate keeps every relative position; an aircraft
				// at x = 1050 and an object at x = 1200 end at 0 and 150. The aircraft must not be
				// in these lists, because it would be zeroed first and later entries would then
				// subtract 0.
				pos.x = objectCollection[i].position.x - aircraft.transform.position.x;
				objectCollection[i].position = pos;
			}
			
			for(int i=0; i<missionObjectCollection.length; i++)
			{
				go = (GameObject) missionObjectCollection[i];
				
				if(go != null)
				{
					pos = go.transform.position;
					pos.x = go.transform.position.x - aircraft.transform.position.x;
					go.transform.position = pos;
				}
			}

            pos = aircraft.transform.position;
            // This sets x to zero and keeps y and z unchanged.
            pos.x = aircraft.transform.position.x - aircraft.transform.position.x;
            aircraft.transform.position = pos;
			
			StartCoroutine(enableSound());
        }
		
		if(Mathf.Abs(aircraft.transform.position.y) > distanceThreshold)
        {
			disableSound();
			
			// Keeps the total height removed so far; recentering at y = 1100 adds 1100 to
			// heightAdjustment.
			menuLeft.heightAdjustment += aircraft.transform.position.y;
			// The flight model's ground height moves down with the world.
			((Avion)aircraft.GetComponent("Avion")).GroundInit -= aircraft.transform.position.y;
			
			for(int i=0; i<objectCollection.Length; i++)
			{
				pos = objectCollection[i].position;
				pos.y = objectCollection[i].position.y - aircraft.transform.position.y;
				objectCollection[i].position = pos;
			}
			
			for(int i=0; i<missionObjectCollection.length; i++)
			{
				go = (GameObject) missionObjectCollection[i];
				
				if(go != null)
				{
					pos = go.transform.position;
					pos.y = go.transform.position.y - aircraft.transform.position.y;
					go.transform.position = pos;
				}
			}

            pos = aircraft.transform.position;
            pos.y = aircraft.transform.position.y - aircraft.transform.position.y;
            aircraft.transform.position = pos;
			
			StartCoroutine(enableSound());
        }
		
		if(Mathf.Abs(aircraft.transform.position.z) > distanceThreshold)
        {
			disableSound();
			
			for(int i=0; i<objectCollection.Length; i++)
			{
				pos = objectCollection[i].position;
				pos.z = objectCollection[i].position.z - aircraft.transform.position.z;
				objectCollection[i].position = pos;
			}
			
			for(int i=0; i<missionObjectCollection.length; i++)
			{
				go = (GameObject) missionObjectCollection[i];
				
				if(go != null)
				{
					pos = go.transform.position;
					pos.z = go.transform.position.z - aircraft.transform.position.z;
					go.transform.position = pos;
				}
			}

            pos = aircraft.transform.position;
            pos.z = aircraft.transform.position.z - aircraft.transform.position.z;
            aircraft.transform.position = pos;
			
			StartCoroutine(enableSound());
        }
    }
	
	public void reduceMissionObjects()
	{
		// In modes 2 and 3 the timer starts when the counter reaches one below the mission list
		// length; for example, with 4 objects and a counter starting at 4, the first pickup gives
		// 3 and starts the timer, and later pickups leave it running.
		currentObjectCounter--;
		if(aircraftSelected == 2 || aircraftSelected == 3)
			if(currentObjectCounter == missionObjectCollection.length - 1)
			{
				timerActive = true;
				startTime = (int) Time.time;
			}
	}
}
