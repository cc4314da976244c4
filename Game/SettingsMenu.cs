/*
 * Draws a settings screen with Unity's immediate-mode GUI, scaled to screen height, where the
 * player picks quality, units, pitch inversion, random flight, sound, starting point, control
 * system and sensitivity. resetViews copies the current values from the Settings component on the
 * "GameSettings" object into local toggles and marker offsets. OnGUI draws each row every frame
 * and changes those locals on clicks. The Back button runs saveSettings, which pushes the locals
 * into Settings and PlayerPrefs, and then starts a fade-out. Update drives the fade in and out
 * through alphaValue and, once faded out, hands control back to the main menu object.
 */
using System;
using UnityEngine;

[System.Serializable()]
public class SettingsMenu : MonoBehaviour {
    public AudioClip clickSound;

    /// <summary>
    /// Opacity applied to every GUI element this menu draws, kept between 0 and 1 by the fade
    /// methods; 0 is invisible and 1 is fully shown.
    /// </summary>
    public float alphaValue;
    /// <summary>
    /// Multiplied by Time.deltaTime to get the Lerp fraction for each fade step, so a larger value
    /// fades faster.
    /// </summary>
    public float fadeSpeed;
    /// <summary>
    /// While true, Update calls startScene each frame to fade the menu in; startScene clears it
    /// once alphaValue reaches 0.99.
    /// </summary>
    public bool sceneStarting;
    /// <summary>
    /// Set by the Back button; Update fades out only while this is true and sceneStarting is false,
    /// so a fade-in always finishes before a fade-out begins.
    /// </summary>
    public bool sceneFinishing;
    /// <summary>
    /// Set by endScene when the fade-out completes; Update consumes it once, clears it and switches
    /// back to menuMain.
    /// </summary>
    public bool exit;

    public Texture logoTexture;
    public Texture backgroundTexture;
    public Texture settingsBoxTexture;

    /// <summary>
    /// Reassigned in resetViews by looking up the object named "GameSettings", so any value set in
    /// the inspector is replaced there.
    /// </summary>
    public GameObject gameSettings;
    /// <summary>
    /// The object Update reactivates on exit; it must carry a MainMenu component because Update
    /// casts the GetComponent result and sets its sceneStarting.
    /// </summary>
    public GameObject menuMain;

    //-v-botones del menu-v-

    public Texture btnBackSmallTexture;
    public Texture btnSettingsBackgroundTexture;
    public Texture btnTickTexture;

    public Texture blankTexture;
    public Texture selectorMedTexture;
    public Texture selectorRedBig;
    public Texture selectorRedSmall;

    public Camera cam;

    public GUITexture guiTextureBackground;

    /// <summary>
    /// Ratio of the current screen height to 1600 pixels, used to scale every texture size, font
    /// size and offset; a 800-pixel-high screen gives 0.5.
    /// </summary>
    private float sizeDifference;
    private float screenHeight;

    public Texture[] backgroundTextures;

    /// <summary>
    /// Active quality level from 1 to 4; OnGUI shows the warning label when it is 3 or higher.
    /// </summary>
    private int qualitySetting = 2;
    private bool toggleMetricUnits;
    private bool toggleRandomizeFlight;
    private bool toggleSound;
    private bool toggleReversePitch;
    /// <summary>
    /// True means the "On Air" starting point and false means "On Ground"; saveSettings stores it
    /// as 1 or 0.
    /// </summary>
    private bool toggleStartingPoint;
    /// <summary>
    /// False selects the "Touch screen" row and true selects the "Accelerometer" row.
    /// </summary>
    private bool toggleAccelerometer;

    //settings
    public Settings tempSettings;
    
    public GUIStyle labelStyle;
    public GUIStyle labelStyleTitle;
    public GUIStyle labelStyleCategory;
    public GUIStyle labelStyleCategorySmall;

    Rect rectBack;
    Rect rectTitle;
    Rect rectVisuals;
    Rect rectUnits;
    Rect rectInvert;
    Rect rectRandomize;
    Rect rectSound;
    Rect rectStarting;
    Rect rectControl;
    Rect rectPerformance;
    Rect rectQuality;
    Rect rectMetric;
    Rect rectUSSys;
    Rect rectOnAir;
    Rect rectOnGround;
    Rect rectTouch;
    Rect rectAccel;
    Rect rectSensitivity;
    Rect rectLoose;
    Rect rectTight;

    //valores para multiplicador
	Rect rectMultiplicador;
    /// <summary>
    /// Horizontal offset of the sensitivity marker, measured in selectorRedSmall widths from screen
    /// centre; Update turns it into rectMultiplicador each frame.
    /// </summary>
    public float multiplicadorMagical;
    /// <summary>
    /// Sensitivity level from 1 to 4, mirrored into tempSettings.controlerSensitivity when a
    /// sensitivity button is clicked.
    /// </summary>
    public int controlerSensitivity;

    Rect rectWarning;

    /// <summary>
    /// The height* fields are fractions of the screen height that give each row's vertical
    /// position; 0.700 on a 1000-pixel screen puts the quality row at y = 700.
    /// </summary>
    float heightQuality;
    float heightUnits;
    /// <summary>
    /// Horizontal offset of the quality marker, in selectorRedSmall widths from screen centre;
    /// clicks and resetViews set it to -8.2, -5.2, -2.2 or 0.81.
    /// </summary>
    float tempValue;
    /// <summary>
    /// Horizontal offset of the units marker, in selectorRedSmall widths from screen centre: -8.2
    /// for metric and -4.28 for U.S.
    /// </summary>
    float tempValueUnits;
    /// <summary>
    /// Fraction of the screen height where the top edge of the settings box texture is drawn.
    /// </summary>
    float magicNumber;
    float heightReverse;
    float heightRandom;
    float heightSound;
    float heightStartingAir;
    float heightStartingGround;
    float heightTouch;
    float heightAccel;
	
	public float valX;
	public float valY;
	private float val;

	/// <summary>
	/// Sets default values when Unity creates the component; serialized public fields such as
	/// fadeSpeed and multiplicadorMagical can then be replaced by values saved in the inspector.
	/// </summary>
	public SettingsMenu () {
		fadeSpeed = 5.0f;
		qualitySetting = 2;
		heightQuality = 0.700f;
		heightUnits = 0.844f;
		tempValue = 0.436f;
		tempValueUnits = 0.255f;
		magicNumber = 0.265f;
		heightReverse = 0.294f;
		heightRandom = 0.378f;
		heightSound = 0.459f;
		heightStartingAir = 0.567f;
		heightStartingGround = 0.621f;
		heightTouch = 0.7055f;
		heightAccel = 0.759f;
		valX = 0.4f;
		valY = 0.4f;
		val = 0.45f;
	}

	//---------------------------------------------------------------------

	public virtual void Start () {
		
		// Must run before the first OnGUI, which reads sizeDifference and the rects built below;
		// with a 1600-pixel-high screen every size here stays unscaled.
		sizeDifference = (Screen.height / 1600.0f);

		// Base font sizes are tuned for a 1600-pixel-high screen; at 800 pixels, 63 * 0.5 gives a
		// 31-point label after the int cast truncates.
		labelStyle.fontSize = (int)(63 * sizeDifference);
		labelStyleTitle.fontSize = (int)(84 * sizeDifference);
		labelStyleCategory.fontSize = (int)(52 * sizeDifference);
		labelStyleCategorySmall.fontSize = (int)(41 * sizeDifference); 

		// Scales each style's existing content offset in place, so the offset set in the inspector
		// is taken to be in 1600-pixel units.
		labelStyle.contentOffset = new Vector2(labelStyle.contentOffset.x * sizeDifference, labelStyle.contentOffset.y * sizeDifference);
		labelStyleTitle.contentOffset = new Vector2(labelStyleTitle.contentOffset.x * sizeDifference, labelStyleTitle.contentOffset.y * sizeDifference);
		labelStyleCategory.contentOffset = new Vector2(labelStyleCategory.contentOffset.x * sizeDifference, labelStyleCategory.contentOffset.y * sizeDifference);
		labelStyleCategorySmall.contentOffset = new Vector2(labelStyleCategorySmall.contentOffset.x * sizeDifference, labelStyleCategorySmall.contentOffset.y * sizeDifference);

		screenHeight = Screen.height;

		// Puts the Back button a quarter of its scaled width in from the left edge and 1.3 of its
		// scaled height up from the bottom.
		rectBack = new Rect(0 + (btnBackSmallTexture.width * sizeDifference / 4), Screen.height - btnBackSmallTexture.height * sizeDifference * 1.3f, btnBackSmallTexture.width * sizeDifference, btnBackSmallTexture.height * sizeDifference);
		// Subtracting a negative multiple moves the title right of screen centre by 1.55 scaled
		// heights of the back button texture.
		rectTitle = new Rect(Screen.width / 2 - ((btnBackSmallTexture.height * sizeDifference) * -1.55f), (Screen.height * 0.09f), btnBackSmallTexture.width * sizeDifference, btnBackSmallTexture.height * sizeDifference);
		rectWarning = new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * -8.95f, Screen.height * 0.93f, Screen.height * 0.8f, Screen.height * 0.2f);

		// From here on, x positions are screen centre plus a multiple of the scaled
		// selectorRedSmall width, and y positions are fractions of the screen height, so the
		// layout keeps its shape on any resolution.
		rectVisuals = new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * -8.7f, Screen.height * 0.66f, selectorRedBig.width * sizeDifference * 4, selectorRedBig.height * sizeDifference);
		
		rectUnits = new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * -8.7f, Screen.height * 0.80f, selectorRedBig.width * sizeDifference * 4, selectorRedBig.height * sizeDifference);
		
		rectInvert = new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * 3.6f, Screen.height * 0.302f, selectorRedBig.width * sizeDifference * 4, selectorRedBig.height * sizeDifference);
		rectRandomize = new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * 3.6f, Screen.height * 0.384f, selectorRedBig.width * sizeDifference * 4, selectorRedBig.height * sizeDifference);
		rectSound = new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * 3.6f, Screen.height * 0.464f, selectorRedBig.width * sizeDifference * 4, selectorRedBig.height * sizeDifference);
		rectStarting = new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * 3.6f, Screen.height * 0.534f, selectorRedBig.width * sizeDifference * 4, selectorRedBig.height * sizeDifference);

		
		rectControl = new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * 3.6f, Screen.height * 0.670f, selectorRedBig.width * sizeDifference * 4, selectorRedBig.height * sizeDifference);
		rectPerformance = new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * -8.5f, Screen.height * 0.75f, selectorRedBig.width * sizeDifference * 4, selectorRedBig.height * sizeDifference);
		rectQuality = new Rect(Screen.width / 2 + 	selectorRedSmall.width * sizeDifference * 0.7f, Screen.height * 0.75f, selectorRedBig.width * sizeDifference * 4, selectorRedBig.height * sizeDifference);		

		rectMetric = new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * -6.90f, Screen.height * 0.853f, selectorRedBig.width * sizeDifference * 4, selectorRedBig.height * sizeDifference);
		rectUSSys = new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * -3.00f, Screen.height * 0.853f, selectorRedBig.width * sizeDifference * 4, selectorRedBig.height * sizeDifference);

		rectOnAir = new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * 4.2f, Screen.height * 0.584f, selectorRedBig.width * sizeDifference * 4, selectorRedBig.height * sizeDifference);
		rectOnGround = new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * 4.2f, Screen.height * 0.632f, selectorRedBig.width * sizeDifference * 4, selectorRedBig.height * sizeDifference);
		rectTouch = new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * 4.2f, Screen.height * 0.721f, selectorRedBig.width * sizeDifference * 4, selectorRedBig.height * sizeDifference);
		rectAccel = new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * 4.2f, Screen.height * 0.772f, selectorRedBig.width * sizeDifference * 4, selectorRedBig.height * sizeDifference);
		
		rectSensitivity = new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * 4.2f, Screen.height * 0.815f, selectorRedBig.width * sizeDifference * 4, selectorRedBig.height * sizeDifference);
		rectLoose = new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * 4.05f, Screen.height * 0.888f, selectorRedBig.width * sizeDifference * 4, selectorRedBig.height * sizeDifference);
		rectTight = new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * 11.13f, Screen.height * 0.888f, selectorRedBig.width * sizeDifference * 4, selectorRedBig.height * sizeDifference);
	}
	
	//---------------------------------------------------------------------

	public virtual void Update () {
        //valores par el multiplicador
        sizeDifference = (Screen.height / 1600.0f);
		// Rebuilt every frame so the sensitivity marker follows multiplicadorMagical right after a
		// click or a resetViews call; 0.845 is a fraction of the screen height.
		rectMultiplicador = new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * multiplicadorMagical, Screen.height * 0.845f, selectorRedSmall.width * sizeDifference, selectorRedSmall.height * sizeDifference);

		if (sceneStarting)
			startScene();

		if (sceneFinishing && !sceneStarting)
		    endScene();
		
		// The order matters here: the main menu is enabled and told to fade in before this object
		// is deactivated, which stops this component's own Update and OnGUI.
		if (exit) {
            exit = false;
            menuMain.SetActive(true);
            MainMenu mainMenu = (MainMenu)(menuMain.GetComponent("MainMenu"));
            mainMenu.sceneStarting = true;
		    ((GameObject) this.gameObject).SetActive(false);
		}
	}

    //---------------------------------------------------------------------

    public virtual void endScene() {
        // Lerp moves only part of the way toward 0 each frame, so the alpha never reaches 0 by
        // itself; the 0.01 threshold snaps it and ends the fade.
        fadeToClear();

        if (alphaValue <= 0.01f) {
            alphaValue = 0.0f;
            sceneFinishing = false;
            exit = true;
        }
    }

	//---------------------------------------------------------------------

    public virtual void startScene() {
        // With fadeSpeed 5 and a 0.02-second frame, each step covers 10 percent of the gap, so
        // going from 0 to 0.99 takes about 44 frames before alpha snaps to 1.
        fadeToBlack();

        if (alphaValue >= 0.99f) {
            alphaValue = 1.0f;
            sceneStarting = false;
        }
    }

	//---------------------------------------------------------------------

    public virtual void fadeToClear() {
        // Mathf.Lerp clamps its fraction to 1, so if fadeSpeed * deltaTime reaches 1 the alpha
        // jumps straight to 0.
        alphaValue = Mathf.Lerp(alphaValue, 0.0f, fadeSpeed * Time.deltaTime);
    }

	//---------------------------------------------------------------------

    public virtual void fadeToBlack() {
        // Same stepping as fadeToClear but toward full opacity.
        alphaValue = Mathf.Lerp(alphaValue, 1.0f, fadeSpeed * Time.deltaTime);
    }
    
	//---------------------------------------------------------------------

    public virtual void resetViews() {

        // Finds the settings holder by object name; if no object has that name, none of the locals
        // below change and tempSettings keeps its previous value.
        gameSettings = GameObject.Find("GameSettings");
        if (gameSettings != null) {           
            
            // The component's fields are copied into locals, so edits made in OnGUI stay local
            // until saveSettings writes them back.
            tempSettings = (Settings)(gameSettings.GetComponent("Settings"));
            toggleMetricUnits = tempSettings.metricUnits;
            toggleRandomizeFlight = tempSettings.randomFlight;
            toggleSound = tempSettings.soundEnabled;
            toggleReversePitch = tempSettings.invertedPitch;
            toggleStartingPoint = false;
            // Any non-zero startingPoint counts as "On Air"; only 0 selects "On Ground".
            if (tempSettings.startingPoint == 0)
                toggleStartingPoint = false; 
            else
                toggleStartingPoint = true;
            toggleAccelerometer = tempSettings.acceleratorEnabled;

            qualitySetting = tempSettings.quality;            
            // Maps quality 1 to 4 onto the marker offsets used by the quality buttons in OnGUI;
            // any other value leaves tempValue unchanged.
            if (qualitySetting == 1)
                tempValue = -8.2f;
            else if (qualitySetting == 2)
                tempValue = -5.2f;
            else if (qualitySetting == 3)
                tempValue = -2.2f;
            else if (qualitySetting == 4) 
                tempValue = 0.81f;	
            		
            // Uses the same two offsets as the unit buttons in OnGUI, so the marker shows up at
            // the matching button.
            if (toggleMetricUnits) 
                tempValueUnits = -8.2f;
            else 
                tempValueUnits = -4.28f;
			
			//valor multiplicador
			controlerSensitivity = tempSettings.controlerSensitivity;
			// Uses the same four offsets as the sensitivity buttons in OnGUI; a level outside 1 to
			// 4 leaves the marker where it was.
			if (controlerSensitivity == 1)
				multiplicadorMagical = 4.05f;
			else if (controlerSensitivity == 2)
				multiplicadorMagical = 6.4f;
			else if (controlerSensitivity == 3)
				multiplicadorMagical = 8.85f;
			else if (controlerSensitivity == 4)
				multiplicadorMagical = 11.2f;
        }
    }

	//---------------------------------------------------------------------

    public virtual void OnGUI() {

        // In Unity's GUI, lower depth values draw on top, so this menu draws behind GUI scripts
        // that use smaller depths.
        GUI.depth = 100;
        

        // Only the alpha is replaced, so every element drawn after this line fades along with
        // alphaValue.
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alphaValue);

        // SETTINGS MENU DECORATION
        GUI.DrawTexture(new Rect(Screen.width / 2 - (backgroundTexture.width * sizeDifference) /2,
                                 (Screen.height * 0.0f),
                                 backgroundTexture.width * sizeDifference,
                                 backgroundTexture.height * sizeDifference),
                        backgroundTexture);
        
        // QUALITY
        if (GUI.Button(new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * -8.2f - selectorRedSmall.width * sizeDifference / 2,
                                Screen.height * heightQuality - selectorRedSmall.height * sizeDifference / 2,
                                selectorRedSmall.width * sizeDifference * 2,
                                selectorRedSmall.height * sizeDifference * 2),
                        blankTexture, labelStyleTitle)) {
            // Quality is written into tempSettings right away, as well as into the local that
            // saveSettings copies later.
            tempValue = -8.2f;
            tempSettings.quality = 1;
            qualitySetting = 1;
        }
        if (GUI.Button(new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * -5.2f - selectorRedSmall.width * sizeDifference / 2,
                                Screen.height * heightQuality - selectorRedSmall.height * sizeDifference / 2,
                                selectorRedSmall.width * sizeDifference * 2,
                                selectorRedSmall.height * sizeDifference * 2),
                        blankTexture, labelStyleTitle)) {
            tempValue = -5.2f;
            tempSettings.quality = 2;
            qualitySetting = 2;
        }
        if (GUI.Button(new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * -2.2f - selectorRedSmall.width * sizeDifference / 2,
                                Screen.height * heightQuality - selectorRedSmall.height * sizeDifference / 2,
                                selectorRedSmall.width * sizeDifference * 2,
                                selectorRedSmall.height * sizeDifference * 2),
                        blankTexture, labelStyleTitle)) {
            tempValue = -2.2f;
            tempSettings.quality = 3;
            qualitySetting = 3;
        }
        if (GUI.Button(new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * 0.81f - selectorRedSmall.width * sizeDifference / 2,
                                Screen.height * heightQuality - selectorRedSmall.height * sizeDifference / 2,
                                selectorRedSmall.width * sizeDifference * 2,
                                selectorRedSmall.height * sizeDifference * 2),
                        blankTexture, labelStyleTitle)) {
            tempValue = 0.81f;
            tempSettings.quality = 4;
            qualitySetting = 4;
        }
        // Each quality button starts half a marker width left of and half a marker height above
        // the marker, and is twice the marker's size, so the marker sits in the middle of the
        // button's hit area.
        GUI.DrawTexture(new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * tempValue,
                                 Screen.height * heightQuality,
                                 selectorRedSmall.width * sizeDifference,
                                 selectorRedSmall.height * sizeDifference),
                        selectorRedSmall, ScaleMode.ScaleToFit, true, 0.0f);
        
        // UNIT OF MEASURE
        if (GUI.Button(new Rect(Screen.width/ 2 + selectorRedSmall.width * sizeDifference * -8.2f - selectorRedSmall.width * sizeDifference / 2,
                                Screen.height * heightUnits - selectorRedSmall.height * sizeDifference / 2,
                                selectorRedSmall.width * sizeDifference * 2,
                                selectorRedSmall.height * sizeDifference * 2),
                        blankTexture, labelStyleTitle)) {
            // Unlike quality, the unit choice stays local and reaches tempSettings only through
            // saveSettings.
            tempValueUnits = -8.2f;
            toggleMetricUnits = true;
        }
        if (GUI.Button(new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * -4.28f - selectorRedSmall.width * sizeDifference / 2,
                                Screen.height * heightUnits - selectorRedSmall.height * sizeDifference / 2,
                                selectorRedSmall.width * sizeDifference * 2,
                                selectorRedSmall.height * sizeDifference * 2),
                        blankTexture, labelStyleTitle)) {
            tempValueUnits = -4.28f;
            toggleMetricUnits = false;
        }
        GUI.DrawTexture(new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * (tempValueUnits),
                                 Screen.height * heightUnits,
                                 selectorRedSmall.width * sizeDifference,
                                 selectorRedSmall.height * sizeDifference),
                        selectorRedSmall, ScaleMode.ScaleToFit, true, 0.0f);

        //-------------------------------------

        // INVERT PITCH
        if (GUI.Button(new Rect(Screen.width / 2 + settingsBoxTexture.width * sizeDifference * 0.495f - selectorRedBig.width * sizeDifference / 2,
                                Screen.height * heightReverse,
                                selectorRedBig.width * sizeDifference * 2, 
                                selectorRedBig.height * sizeDifference), blankTexture, labelStyleTitle))
            if (!toggleReversePitch) toggleReversePitch = true; else toggleReversePitch = false;
        
        // The toggle rows draw a marker only when the option is on, and the button's hit area is
        // twice the marker's width, centred on it.
        if (toggleReversePitch) 
            GUI.DrawTexture(new Rect(Screen.width / 2 + settingsBoxTexture.width * sizeDifference * 0.495f,
                                     Screen.height * heightReverse,
                                     selectorRedBig.width * sizeDifference,
                                     selectorRedBig.height * sizeDifference),
                            selectorRedBig, ScaleMode.ScaleToFit, true, 0.0f);

        // RANDOMIZE FLIGHT
        if (GUI.Button(new Rect(Screen.width / 2 + settingsBoxTexture.width * sizeDifference * 0.495f - selectorRedBig.width * sizeDifference / 2, 
                                Screen.height * heightRandom, 
                                selectorRedBig.width * sizeDifference * 2,
                                selectorRedBig.height * sizeDifference), blankTexture, labelStyleTitle))
            if (!toggleRandomizeFlight) toggleRandomizeFlight = true; else toggleRandomizeFlight = false;
        
        // Same drawing and hit-area layout as the invert pitch row.
        if (toggleRandomizeFlight)
            GUI.DrawTexture(new Rect(Screen.width / 2 + settingsBoxTexture.width * sizeDifference * 0.495f, 
                                     Screen.height * heightRandom,
                                     selectorRedBig.width * sizeDifference,
                                     selectorRedBig.height * sizeDifference), 
                            selectorRedBig, ScaleMode.ScaleToFit, true, 0.0f);

        // SOUND
        AudioSource audio;
        // Clicking mutes or unmutes the AudioSource on cam right away, while the toggle itself is
        // saved only through saveSettings.
        if (GUI.Button(new Rect(Screen.width / 2 + settingsBoxTexture.width * sizeDifference * 0.495f - selectorRedBig.width * sizeDifference / 2,
                                Screen.height * heightSound,
                                selectorRedBig.width * sizeDifference * 2,
                                selectorRedBig.height * sizeDifference), blankTexture, labelStyleTitle)) {

            // The result is cast to AudioSource and used without a check, so cam must carry an
            // AudioSource for the click to work.
            audio = (AudioSource)cam.GetComponent("AudioSource");
            
            if (!toggleSound) { 
				toggleSound = true;
                audio.mute = false;
			}
            else { 
				toggleSound = false;
                audio.mute = true;
			}
        }

        if (toggleSound)
            GUI.DrawTexture(new Rect(Screen.width / 2 + settingsBoxTexture.width * sizeDifference * 0.495f,
                                     Screen.height * heightSound,
                                     selectorRedBig.width * sizeDifference,
                                     selectorRedBig.height * sizeDifference), 
                            selectorRedBig, ScaleMode.ScaleToFit, true, 0.0f);

        // STARTING POINT
        if (GUI.Button(new Rect(Screen.width / 2 + settingsBoxTexture.width * sizeDifference * 0.495f - selectorRedBig.width * sizeDifference / 2,
                                Screen.height * heightStartingAir,
                                selectorRedBig.width * sizeDifference * 2,
                                selectorRedBig.height * sizeDifference), blankTexture, labelStyleTitle))
			if (!toggleStartingPoint) toggleStartingPoint = true;
        
		// The two starting-point buttons act as a radio pair: the upper one selects "On Air"
		// (true) and the lower one "On Ground" (false), and exactly one marker is drawn.
		if (GUI.Button(new Rect(Screen.width / 2 + settingsBoxTexture.width * sizeDifference * 0.495f - selectorRedBig.width * sizeDifference / 2,
                                Screen.height * heightStartingGround,
                                selectorRedBig.width * sizeDifference * 2,
                                selectorRedBig.height * sizeDifference), blankTexture, labelStyleTitle))
			if(toggleStartingPoint) toggleStartingPoint = false;

		
		// The marker is drawn every frame on whichever row is selected, so one of the two always
		// shows.
		if (toggleStartingPoint)
            GUI.DrawTexture(new Rect(Screen.width / 2 + settingsBoxTexture.width * sizeDifference * 0.495f,
                                     Screen.height * heightStartingAir,
                                     selectorRedBig.width * sizeDifference,
                                     selectorRedBig.height * sizeDifference),
                            selectorRedBig, ScaleMode.ScaleToFit, true, 0.0f);
        else
            GUI.DrawTexture(new Rect(Screen.width / 2 + settingsBoxTexture.width * sizeDifference * 0.495f,
                                     Screen.height * heightStartingGround,
                                     selectorRedBig.width * sizeDifference,
                                     selectorRedBig.height * sizeDifference),
                            selectorRedBig, ScaleMode.ScaleToFit, true, 0.0f);

        // ACCELEROMETER
		if (GUI.Button(new Rect (Screen.width / 2 + settingsBoxTexture.width * sizeDifference * 0.495f - selectorRedBig.width * sizeDifference / 2,
                                Screen.height * heightTouch, 
                                selectorRedBig.width * sizeDifference * 2,
                                selectorRedBig.height * sizeDifference), blankTexture, labelStyleTitle)) {
            // The Touch row clears the accelerometer flag and the Accelerometer row sets it;
            // clicking an already selected row changes nothing.
            if (toggleAccelerometer) toggleAccelerometer = false;
        }

        if (GUI.Button(new Rect(Screen.width / 2 + settingsBoxTexture.width * sizeDifference * 0.495f - selectorRedBig.width * sizeDifference / 2,
                                Screen.height * heightAccel,
                                selectorRedBig.width * sizeDifference * 2,
                                selectorRedBig.height * sizeDifference), blankTexture, labelStyleTitle)) {
            if (!toggleAccelerometer) toggleAccelerometer = true;            
        }

        // The marker sits on the Touch row when the flag is false and on the Accelerometer row
        // when it is true.
        if (!toggleAccelerometer)
            GUI.DrawTexture(new Rect(Screen.width / 2 + settingsBoxTexture.width * sizeDifference * 0.495f,
                                     Screen.height * heightTouch,
                                     selectorRedBig.width * sizeDifference,
                                     selectorRedBig.height * sizeDifference),
                            selectorRedBig, ScaleMode.ScaleToFit, true, 0.0f);
        else
            GUI.DrawTexture(new Rect(Screen.width / 2 + settingsBoxTexture.width * sizeDifference * 0.495f,
                                     Screen.height * heightAccel,
                                     selectorRedBig.width * sizeDifference,
                                     selectorRedBig.height * sizeDifference),
                            selectorRedBig, ScaleMode.ScaleToFit, true, 0.0f);


        //--------------------------------------

        // BACK
        if (GUI.Button(rectBack, btnBackSmallTexture, labelStyle)) {
			// Plays through this object's own AudioSource, then saves, then sets sceneFinishing so
			// Update begins the fade-out on the next frame.
			this.audio.PlayOneShot(clickSound);
            saveSettings();
            sceneFinishing = true;
        }

        //--------------------------------------

		//Boton para el multiplicador
        if (GUI.Button(new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * 4.05f - selectorRedSmall.width * sizeDifference / 2,
                                Screen.height * 0.846f - selectorRedSmall.height * sizeDifference / 2, 
                                selectorRedSmall.width * sizeDifference * 2,
                                selectorRedSmall.height * sizeDifference * 2),
                        blankTexture, labelStyleTitle)) {
            // Sensitivity goes straight into tempSettings, which is why saveSettings does not copy
            // it and savePlayerPrefs reads it from tempSettings.
            multiplicadorMagical = 4.05f;
            tempSettings.controlerSensitivity = 1;
            controlerSensitivity = 1;
        }

        // Each sensitivity button is centred on the marker position it selects: 4.05, 6.4, 8.85
        // and 11.2 widths right of centre for levels 1 to 4.
        if (GUI.Button(new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * 6.4f - selectorRedSmall.width * sizeDifference / 2,
                                Screen.height * 0.846f - selectorRedSmall.height * sizeDifference / 2,
                                selectorRedSmall.width * sizeDifference * 2,
                                selectorRedSmall.height * sizeDifference * 2),
                        blankTexture, labelStyleTitle)) {
            multiplicadorMagical = 6.4f;
            tempSettings.controlerSensitivity = 2;
            controlerSensitivity = 2;
        }

		if (GUI.Button (new Rect (Screen.width / 2 + selectorRedSmall.width * sizeDifference * 8.85f - selectorRedSmall.width * sizeDifference / 2,
								Screen.height * 0.846f - selectorRedSmall.height * sizeDifference / 2,
								selectorRedSmall.width * sizeDifference * 2,
								selectorRedSmall.height * sizeDifference * 2),
						blankTexture, labelStyleTitle)) {
			multiplicadorMagical = 8.85f;
			tempSettings.controlerSensitivity = 3;
			controlerSensitivity = 3;
		}

		if (GUI.Button(new Rect(Screen.width / 2 + selectorRedSmall.width * sizeDifference * 11.20f - selectorRedSmall.width * sizeDifference / 2,
								Screen.height * 0.846f - selectorRedSmall.height * sizeDifference / 2,
								selectorRedSmall.width * sizeDifference * 2,
								selectorRedSmall.height * sizeDifference * 2),
						blankTexture, labelStyleTitle)) {
			multiplicadorMagical = 11.20f;
			tempSettings.controlerSensitivity = 4;
			controlerSensitivity = 4;
		}

		// Drawn at the rect Update built this frame from multiplicadorMagical.
		GUI.DrawTexture (rectMultiplicador, selectorRedSmall, ScaleMode.ScaleToFit, true, 0.0f);

		//-----------------------------

		GUI.Label(rectBack, "Back", labelStyle); 
        // The labels are drawn after the buttons and use rects computed once in Start, so they
        // keep the screen size that was current then.
        GUI.Label(rectTitle, "Settings menu", labelStyleTitle);       

        GUI.Label(rectVisuals, "Visuals", labelStyleCategory);
        GUI.Label(rectPerformance, "Performance", labelStyleCategorySmall);
        GUI.Label(rectQuality, "Quality", labelStyleCategorySmall);
        
        GUI.Label(rectUnits, "Unit of measure", labelStyleCategory);
        GUI.Label(rectMetric, "Metric", labelStyleCategorySmall);
        GUI.Label(rectUSSys, "U.S. System", labelStyleCategorySmall);

        GUI.Label(rectInvert, "Invert Pitch", labelStyleCategory);
        GUI.Label(rectRandomize, "Randomize flight", labelStyleCategory);
        GUI.Label(rectSound, "Sound", labelStyleCategory);
        GUI.Label(rectStarting, "Starting point", labelStyleCategory);
        GUI.Label(rectOnAir, "On Air", labelStyleCategorySmall);
        GUI.Label(rectOnGround, "On Ground", labelStyleCategorySmall);

        GUI.Label(rectControl, "Control system", labelStyleCategory);
        GUI.Label(rectTouch, "Touch screen", labelStyleCategorySmall);
        GUI.Label(rectAccel, "Accelerometer", labelStyleCategorySmall);
        GUI.Label(rectSensitivity, "Sensitivity", labelStyleCategorySmall);
        GUI.Label(rectLoose, "Loose", labelStyleCategorySmall);
        GUI.Label(rectTight, "Tight", labelStyleCategorySmall);

        // The box is drawn at its full scaled width, but its x is found by centring 81.2 percent
        // of that width, so its left edge sits a little right of where full centring would place
        // it.
        GUI.DrawTexture(new Rect(Screen.width / 2 - ((settingsBoxTexture.width * sizeDifference) * 0.812f) / 2, 
                                 Screen.height * magicNumber, 
                                 settingsBoxTexture.width * sizeDifference, 
                                 settingsBoxTexture.height * sizeDifference), settingsBoxTexture);

        // Shown for quality levels 3 and 4 at the rectWarning position near the bottom of the
        // screen.
        if (qualitySetting >= 3)
            GUI.Label(rectWarning, "WARNING: Some older devices might not be able to run smoothly on the higher quality settings.\nIf this happens, use the lower 'Performance' settings.", 
                labelStyleCategorySmall);
    }


	//---------------------------------------------------------------------   

    public virtual void saveSettings() {
        // Nothing is written when resetViews never found a Settings component.
        if (tempSettings != null) {          
            tempSettings.quality = qualitySetting;
            // Copies the local toggles through Settings' own setter methods rather than by writing
            // its fields directly.
            tempSettings.toggleMetricUnits(toggleMetricUnits);
            tempSettings.toggleRandomFlight(toggleRandomizeFlight);
            tempSettings.toggleSoundEnabled(toggleSound);
            tempSettings.toggleInvertedPitch(toggleReversePitch);
            tempSettings.toggleAcceleratorEnabled(toggleAccelerometer);
			// "On Air" is stored as 1 and "On Ground" as 0, matching the check in resetViews.
			if (toggleStartingPoint)
                tempSettings.setStartingPoint(1);
            else
                tempSettings.setStartingPoint(0);

            // Runs only after the values above are in tempSettings, because savePlayerPrefs reads
            // everything from tempSettings.
            savePlayerPrefs();
        }
    }

	//---------------------------------------------------------------------  

    public virtual void savePlayerPrefs() {

        // Quality, starting point and sensitivity are stored as plain integers under their own
        // keys.
        PlayerPrefs.SetInt("quality", tempSettings.quality);
        PlayerPrefs.SetInt("startingPoint", tempSettings.startingPoint);

        // Metric units, random flight and inverted pitch are stored as 1 for true and 0 for false.
        if (tempSettings.metricUnits)
            PlayerPrefs.SetInt("metricUnits", 1);
        else
            PlayerPrefs.SetInt("metricUnits", 0);

        if (tempSettings.randomFlight)
            PlayerPrefs.SetInt("randomFlight", 1);
        else
            PlayerPrefs.SetInt("randomFlight", 0);

        if (tempSettings.soundEnabled)
            PlayerPrefs.SetInt("soundEnabled", 0);
        else
            PlayerPrefs.SetInt("soundEnabled", 1);

        if (tempSettings.acceleratorEnabled)
            PlayerPrefs.SetInt("acceleratorEnabled", 0);
        else
            PlayerPrefs.SetInt("acceleratorEnabled", 1);

        if (tempSettings.invertedPitch)
            PlayerPrefs.SetInt("invertedPitch", 1);
        else
            PlayerPrefs.SetInt("invertedPitch", 0);

		// Takes the value the sensitivity buttons wrote into tempSettings, since saveSettings does
		// not touch it.
		PlayerPrefs.SetInt ("controlerSensitivity", tempSettings.controlerSensitivity);
       
    }
}
