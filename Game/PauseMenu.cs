/*
 * Draws the in-game pause panel and handles its five buttons: Resume, Settings, Restart, Tutorial
 * and Exit. Start scales the three styles to the screen height, fetches the left and right menu
 * components and computes every rect once, so the layout does not follow later resolution changes.
 * Each OnGUI call draws the background, frame and title, then draws the buttons as blank textures
 * and paints their text labels afterwards on the same rects. Resume and Tutorial bring back the
 * in-game menus and deactivate this object, Settings hands over to the settings menu, and Exit
 * only flags the fade-out component.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PauseMenu : MonoBehaviour
{
	public GameObject exitGame;
	public Texture backgrdTexture;//Background texture
	public Texture frameTexture;//Frame texture
	public Texture blankTexture;//Button texture
	/// <summary>
	/// Screen height divided by 1600, set in Start; it multiplies every texture and font size.
	/// </summary>
	private float sizeDifference = 0;
	
	public GameObject menuGameLeft;
	public GameObject menuGameRight;
	public GameObject menuSettings;
	public GameMenuRight rightMenu;
	public GameMenuLeft leftMenu;

	public GameObject tutorialObj;
	
	//rectangles guis
	private Rect rectBackground;//Background
	private Rect rectPauseFrame;//Frame
	private Rect rectResume;//Resume button
	private Rect rectSettings;//Settings button
	private Rect rectRestart;//Restart button
	private Rect rectTutorial;//load tutorial button
	private Rect rectExit;//exit game button
	
	/// <summary>
	/// Top edge of each button as a fraction of screen height; the buttons sit about .06 apart and
	/// each is .059 high, so they stack with a thin gap.
	/// </summary>
	private float rectRes = .485f;//.485
	private float rectSet = .546f;//.546
	private float rectRest = .607f;//.607
	private float rectTut = .667f;//.667
	private float rectExi = .727f;//.727
	
	/// <summary>
	/// Button height is a fraction of screen height, and button width is a fraction of the frame's
	/// scaled width.
	/// </summary>
	public float pauseButtonHeightPct = .059f;
	public float pauseButtonWidthPct = .8f;
	private float pauseButtonRelativeWidthPct = .337f;
	
	public GUIStyle labelStyle;		//Button Style
	public GUIStyle labelStyleText;		//Label style
	public GUIStyle labelStyleTitle;	//Label style

	void OnDestroy()
	{
		exitGame = null;
		backgrdTexture = null;
		frameTexture = null;
		blankTexture = null;
		
		menuGameLeft = null;
		menuGameRight = null;
		menuSettings = null;
		rightMenu = null;
		leftMenu = null;
		
		tutorialObj = null;
	}
		
	// Use this for initialization
	void Start ()
	{
		sizeDifference = Screen.height/1600f;
		
		// Base sizes 75, 94 and 58 are for a 1600-pixel-high screen and truncate to int; at 800
		// pixels they become 37, 47 and 29.
		labelStyle.fontSize = (int)(75 * sizeDifference);
		
		labelStyleTitle.fontSize = (int)(94 * sizeDifference);
		
		labelStyleText.fontSize = (int)(58 * sizeDifference);
		
		labelStyle.contentOffset = new Vector2(labelStyle.contentOffset.x * sizeDifference, labelStyle.contentOffset.y);
		labelStyle.contentOffset = new Vector2(labelStyle.contentOffset.x, labelStyle.contentOffset.y * sizeDifference);
		
		labelStyleTitle.contentOffset = new Vector2(labelStyleTitle.contentOffset.x * sizeDifference, labelStyleTitle.contentOffset.y);
		labelStyleTitle.contentOffset = new Vector2(labelStyleTitle.contentOffset.x, labelStyleTitle.contentOffset.y * sizeDifference);
		
		labelStyleText.contentOffset = new Vector2(labelStyleText.contentOffset.x * sizeDifference, labelStyleText.contentOffset.y);
		labelStyleText.contentOffset = new Vector2(labelStyleText.contentOffset.x, labelStyleText.contentOffset.y * sizeDifference);
		
		// OnGUI uses leftMenu and rightMenu without null checks, so these objects must carry the
		// named components.
		leftMenu = (GameMenuLeft)menuGameLeft.GetComponent("GameMenuLeft");
		rightMenu = (GameMenuRight)menuGameRight.GetComponent("GameMenuRight");
		
		// Background and frame are centered horizontally, with their top at 38% of screen height;
		// on a 1280x800 screen a 600-pixel-wide frame is drawn 300 wide, starting at x = 490.
		rectBackground = new Rect(Screen.width/2 - backgrdTexture.width*sizeDifference/2,Screen.height * .38f,backgrdTexture.width*sizeDifference,backgrdTexture.height*sizeDifference);
		rectPauseFrame = new Rect(Screen.width/2 - frameTexture.width*sizeDifference/2,Screen.height * .38f,frameTexture.width*sizeDifference,frameTexture.height*sizeDifference);
		
		// Every button is centered like the frame; on an 800-pixel-high screen, Resume starts at y
		// = 388 and is 47.2 high.
		rectResume = new Rect(Screen.width/2 - frameTexture.width*sizeDifference*pauseButtonWidthPct/2,Screen.height * rectRes,
							frameTexture.width*sizeDifference*pauseButtonWidthPct,Screen.height * pauseButtonHeightPct);//rectRes .485
		rectSettings = new Rect(Screen.width/2 - frameTexture.width*sizeDifference*pauseButtonWidthPct/2,Screen.height * rectSet,
							frameTexture.width*sizeDifference*pauseButtonWidthPct,Screen.height * pauseButtonHeightPct);//rectSet .546
		rectRestart = new Rect(Screen.width/2 - frameTexture.width*sizeDifference*pauseButtonWidthPct/2,Screen.height * rectRest,
							frameTexture.width*sizeDifference*pauseButtonWidthPct,Screen.height * pauseButtonHeightPct);//rectRest .607
		rectTutorial = new Rect(Screen.width/2 - frameTexture.width*sizeDifference*pauseButtonWidthPct/2,Screen.height * rectTut,
							frameTexture.width*sizeDifference*pauseButtonWidthPct,Screen.height * pauseButtonHeightPct);//rectTut .667
		rectExit = new Rect(Screen.width/2 - frameTexture.width*sizeDifference*pauseButtonWidthPct/2,Screen.height * rectExi,
							frameTexture.width*sizeDifference*pauseButtonWidthPct,Screen.height * pauseButtonHeightPct);//rectExi .727
	}

	// Update is called once per frame
	void Update ()
	{

	}
	
	void OnGUI()
	{
		// Immediate-mode GUI paints in call order, so the frame draws over the background and the
		// title draws over both.
		GUI.DrawTexture(rectBackground,backgrdTexture, ScaleMode.ScaleToFit, true, 0);
		GUI.DrawTexture(rectPauseFrame,frameTexture, ScaleMode.ScaleToFit, true, 0);
		
		GUI.Label(rectBackground,"Pause Menu",labelStyleTitle);
		
		if(GUI.Button(rectResume,blankTexture,labelStyle))
		{
			// Resume shows both game menus and calls the radar toggle only while the map is
			// enabled. It then calls the joystick, audio, camera-script and dynamics toggles, and
			// deactivates the pause menu last.
			menuGameLeft.SetActive(true);
			menuGameRight.SetActive(true);
			
			if(leftMenu.mapEnabled)
				leftMenu.radarCamera.toggleRadar();
			leftMenu.toggleJoysticks();
			leftMenu.toggleAudio();
			leftMenu.toggleCameraScripts();
			leftMenu.toggleDynamics();
			
			gameObject.SetActive(false);
		}
		
		if(GUI.Button(rectSettings,blankTexture,labelStyle))
		{
			// resetViews runs before the settings menu is shown, and the pause menu hides itself
			// in the same click.
			GameSettingsMenu scriptSettings = (GameSettingsMenu)menuSettings.GetComponent("GameSettingsMenu");
			scriptSettings.resetViews();
			menuSettings.SetActive(true);
			gameObject.SetActive(false);
		}
		
		if(GUI.Button(rectRestart,blankTexture,labelStyle))
		{
			// Loads the scene whose build index is one below the current scene's.
			Application.LoadLevel(Application.loadedLevel - 1);
		}
		
		if(GUI.Button(rectTutorial,blankTexture,labelStyle))
		{
			// Tutorial shows the tutorial and both game menus and switches the map camera only
			// while the map is enabled. It hides instrumentation only if it is shown, and opens
			// the right menu only if it is closed.
			tutorialObj.SetActive(true);
			menuGameLeft.SetActive(true);
			menuGameRight.SetActive(true);
			
			if(leftMenu.mapEnabled)
				leftMenu.toggleMapCam();
			
			leftMenu.toggleTutorial();
			rightMenu.toggleTutorial();
			leftMenu.toggleJoysticks();
			if(leftMenu.instrumentationEnabled)
				leftMenu.toggleInstrumentation();
			if(!rightMenu.enableRightMenu)
				rightMenu.openRightMenu();
			gameObject.SetActive(false);
		}
		
		if(GUI.Button(rectExit,blankTexture,labelStyle))
		{
			// Exit loads nothing here; it only sets sceneFinishing on the ScreenFadeInOut
			// component of exitGame.
			ScreenFadeInOut scriptSceneTransitioner = (ScreenFadeInOut)exitGame.GetComponent("ScreenFadeInOut");
			scriptSceneTransitioner.sceneFinishing = true;
			// The menus then open at the customize menu rather than the main menu.
			GameObject gameSettings = GameObject.Find("GameSettings");
			// Without a GameSettings object, the default-option call is skipped and the exit still
			// proceeds.
			if(gameSettings != null)
				((Settings)gameSettings.GetComponent("Settings")).setDefaultOption(1);
		}
		
		// The labels come after the buttons, so the text is painted over the blank button
		// textures.
		GUI.Label(rectResume,"Resume",labelStyleText);
		GUI.Label(rectSettings,"Settings",labelStyleText);
		GUI.Label(rectRestart,"Restart",labelStyleText);
		GUI.Label(rectTutorial,"Tutorial",labelStyleText);
		GUI.Label(rectExit,"EXIT",labelStyleText);
	}
}
