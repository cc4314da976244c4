/*
 * Draws an in-flight settings panel with Unity's immediate-mode GUI and pushes the player's
 * choices into the scene and into saved preferences. initialize must run first: it scales fonts
 * and lays out rectangles from the screen height, and OnGUI draws nothing until it has. resetViews
 * copies the stored quality, input mode and sensitivity from the Settings component into this
 * menu's fields and selector offsets. Update turns those offsets into selector rectangles each
 * frame, and OnGUI's buttons change them. Quality is applied to lights, fog and glow at once and
 * sensitivity to the joystick at once, but the input mode only takes effect when OK calls
 * saveSettings, which also writes PlayerPrefs and swaps this menu for the pause or GameManager
 * menu.
 */
using UnityEngine;

[System.Serializable]
public class GameSettingsMenu : MonoBehaviour {

	public GameObject aircraft;
	public float valueX = 0.3f;
	public float valueY = 0.3f;

	public GameObject menuLeftObject;
	
	public GameObject gameSettings; //objeto
	public Settings tempSettings; //script
		
	public GameObject leftJoystick;
	/// <summary>
	/// Found on leftJoystick by initialize; the sensitivity buttons write its multiplier directly.
	/// </summary>
	public ModifiedJoystick joystickConfig; //script
	
	public GameObject lightObject;
	public GameObject cameraChangerObject;
	/// <summary>
	/// Found on cameraChangerObject by initialize; applySettings switches glow and fog through it.
	/// </summary>
	public ChangeCamerasFINAL qualitySettings; //script
	
	public Texture backgrdTexture;
	public Texture backWarnTexture;
	public Texture frameTexture;
	public Texture blankTexture;
	public Texture selectorTexture;
	
	/// <summary>
	/// Ratio of Screen.height to a 1600-pixel design height; it is 0 until initialize runs, and
	/// nearly every size and offset is multiplied by it. Example: an 800-pixel-high screen gives
	/// 0.5, so the 74-point title font becomes 37.
	/// </summary>
	private float sizeDifference;

	public GameObject menuPause;
	public GameObject menuGameManager;
	
	private GameMenuLeft menuLeft; //script
	
	private Rect rectBackground;
	private Rect rectSettingsFrame;
	private Rect rectMultiplicador;
	private Rect rectQuality;
	/// <summary>
	/// Horizontal offset of the quality selector as a fraction of the scaled background width from
	/// the screen centre; quality levels 1 to 4 map to -0.376, -0.17, 0.0355 and 0.2415.
	/// </summary>
	private float magicalValueQuality;
	
	/// <summary>
	/// Vertical offset of the sensitivity row below the screen centre, counted in scaled selector
	/// widths.
	/// </summary>
	private float atura = 5.83f;
	
	/// <summary>
	/// Same kind of offset as magicalValueQuality but for the sensitivity selector; levels 1 to 4
	/// map to -0.376, -0.1695, 0.0355 and 0.2415.
	/// </summary>
	public float multiplicadorMagical;
	/// <summary>
	/// Sensitivity level 1 to 4 picked in this menu; it reaches Settings only through saveSettings.
	/// </summary>
	public int controlerSensitivity;
	
	private Rect rectTouchScreen;
	
	private Rect rectAccel;
	private Rect rectAccelEnabled;
	/// <summary>
	/// Offset of the input-mode selector: 0.242 when the accelerometer is chosen, -0.1695 for
	/// touch.
	/// </summary>
	private float magicalValue;
	
	private float pauseButtonHeightPct = 0.0775f;
	private float pauseButtonWidthPct = 0.3242f;
	private float pauseButtonRelativeWidthPct = 0.337f;
	
	private Rect rectVisuals;
	private Rect rectPerformance;
	private Rect rectQualityText;
	private Rect rectControl;
	private Rect rectTouch;
	private Rect rectAccelText;
	private Rect rectSensitivity;
	private Rect rectLoose;
	private Rect rectTight;
	private Rect rectButtonOK;
	private Rect rectTextOK;
	
	private Rect rectWarning;
	private Rect rectWarningText;
	
	/// <summary>
	/// Pending input choice; it can differ from the stored setting until OK, and the OK handler
	/// compares the two.
	/// </summary>
	public bool accelerometerEnabled;
	/// <summary>
	/// Quality level 1 to 4; the quality buttons set and apply it at once, but it is written to
	/// Settings only on OK.
	/// </summary>
	public int qualitySetting;
	
	public GUIStyle labelStyle;
	public GUIStyle labelStyleText;
	public GUIStyle labelStyleOptions;
	public GUIStyle labelStyleTitle;
	
	/// <summary>
	/// Gate for OnGUI, set at the end of initialize once every rectangle exists.
	/// </summary>
	public bool initialized = false;
	
	public float valX = 0.5f;
	public float valY = 0.5f;

	/// <summary>
	/// Font sizes are set from fixed design sizes, but content offsets are multiplied by their
	/// current values, so each further call scales the offsets again.
	/// </summary>
	public void initialize (GameObject obj) {
		aircraft = obj;
		// Get the ratio of the real screen height against our design height.
		sizeDifference = Screen.height/1600f;
		
		//change font sizes
		labelStyle.fontSize = (int)(41*sizeDifference);
		labelStyleText.fontSize = (int)(52*sizeDifference);
		labelStyleOptions.fontSize = (int)(41*sizeDifference);
		labelStyleTitle.fontSize = (int)(74*sizeDifference);
		
		//change ratios of contentoffsets
		labelStyle.contentOffset = new Vector2(labelStyle.contentOffset.x * sizeDifference, labelStyle.contentOffset.y);
		// Offsets are scaled in two passes, x then y; the second pass keeps the x already scaled
		// by the first.
		labelStyle.contentOffset = new Vector2(labelStyle.contentOffset.x, labelStyle.contentOffset.y * sizeDifference);
		labelStyleText.contentOffset = new Vector2(labelStyleText.contentOffset.x * sizeDifference, labelStyleText.contentOffset.y);
		labelStyleText.contentOffset = new Vector2(labelStyleText.contentOffset.x, labelStyleText.contentOffset.y * sizeDifference);
		labelStyleOptions.contentOffset = new Vector2(labelStyleOptions.contentOffset.x * sizeDifference, labelStyleOptions.contentOffset.y);
		labelStyleOptions.contentOffset = new Vector2(labelStyleOptions.contentOffset.x, labelStyleOptions.contentOffset.y * sizeDifference);
		labelStyleTitle.contentOffset = new Vector2(labelStyleTitle.contentOffset.x * sizeDifference, labelStyleTitle.contentOffset.y);
		labelStyleTitle.contentOffset = new Vector2(labelStyleTitle.contentOffset.x, labelStyleTitle.contentOffset.y * sizeDifference);
		
		//get quality script
		qualitySettings = (ChangeCamerasFINAL)cameraChangerObject.GetComponent("ChangeCamerasFINAL");

		//background
		rectBackground = new Rect((Screen.width/2) - (backgrdTexture.width*sizeDifference)/2,Screen.height*0.38f, backgrdTexture.width*sizeDifference, backgrdTexture.height*sizeDifference);
		rectSettingsFrame = new Rect((Screen.width/2) - (frameTexture.width*sizeDifference)/2, Screen.height*0.38f, frameTexture.width*sizeDifference, frameTexture.height*sizeDifference);
		
		//control
		joystickConfig = (ModifiedJoystick)leftJoystick.GetComponent("ModifiedJoystick");
		
		//touch selector
		
		
		rectTouchScreen = new Rect((Screen.width/2)+ (backgrdTexture.width*sizeDifference)*-0.169f - (selectorTexture.width*sizeDifference)/2, (Screen.height/2)+ (selectorTexture.width*sizeDifference)*3.54f - (selectorTexture.height*sizeDifference)/2,(selectorTexture.width*sizeDifference)*2, (selectorTexture.height*sizeDifference)*2);
		
		//accel selector
		
		rectAccel = new Rect((Screen.width/2)+ (backgrdTexture.width*sizeDifference)*0.2415f - (selectorTexture.width*sizeDifference)/2, (Screen.height/2)+ (selectorTexture.width*sizeDifference)*3.54f - (selectorTexture.height*sizeDifference)/2,(selectorTexture.width*sizeDifference)*2, (selectorTexture.height*sizeDifference)*2);

		//START OF THE MENU's SIZE RANGE
		
		//rect's size & pointer's position
		
		//graficas
		
		rectVisuals = new Rect((Screen.width/2) - ((backgrdTexture.width*sizeDifference)*0.78f)/2,Screen.height*0.455f,Screen.height*0.1f, Screen.height*0.1f);
		
		rectPerformance = new Rect((Screen.width/2) - ((backgrdTexture.width*sizeDifference)*0.78f)/2,Screen.height*0.506f,Screen.height*0.1f, Screen.height*0.1f);
		
		rectQualityText = new Rect((Screen.width/2) - ((backgrdTexture.width*sizeDifference)*-0.37f)/2,Screen.height*0.506f,Screen.height*0.1f, Screen.height*0.1f);
		
		//controles / touch / accelerometro
		
		rectControl = new Rect((Screen.width/2) -  ((backgrdTexture.width*sizeDifference)*0.78f)/2,Screen.height*0.585f,Screen.height*0.1f, Screen.height*0.1f);
		
		rectTouch = new Rect((Screen.width/2) - ((backgrdTexture.width*sizeDifference)*0.78f)/2,Screen.height*0.6f,Screen.height*0.1f, Screen.height*0.1f);
		
		rectAccelText = new Rect((Screen.width/2) - ((backgrdTexture.width*sizeDifference)*-0.03f)/2,Screen.height*0.6f,Screen.height*0.1f, Screen.height*0.1f);
		
		//ok
		
		rectTextOK = new Rect((Screen.width/2) - ((backgrdTexture.width*sizeDifference)*-0.67f)/2,Screen.height*0.70f,Screen.height*0.1f, Screen.height*0.1f);
		
		rectButtonOK = new Rect((Screen.width/2) - ((backgrdTexture.width*sizeDifference)*-0.79f)/2 - (selectorTexture.width*sizeDifference)/2, Screen.height*0.77f - (selectorTexture.height*sizeDifference)/2,(selectorTexture.width*sizeDifference)*2, (selectorTexture.height*sizeDifference)*2);
		
		//sensibilidad
		
		rectSensitivity = new Rect((Screen.width/2) - (backgrdTexture.width*sizeDifference*0.89f)/2,Screen.height*0.676f,(selectorTexture.width*sizeDifference)*4, selectorTexture.height*sizeDifference);
		
		rectLoose = new Rect((Screen.width/2) - (backgrdTexture.width*sizeDifference*0.93f)/2,Screen.height*0.765f,(selectorTexture.width*sizeDifference)*4, selectorTexture.height*sizeDifference);
		
		
		rectTight = new Rect((Screen.width/2) - (backgrdTexture.width*sizeDifference*-0.285f)/2,Screen.height*0.765f,(selectorTexture.width*sizeDifference)*4, selectorTexture.height*sizeDifference);

		initialized = true;
	}

	// Use this for initialization
	public void Start () 
	{
		// The warning rectangles use sizeDifference as it is when Start runs, so they get their
		// scaled size only if initialize was called before this.
		menuLeft = (GameMenuLeft)menuLeftObject.GetComponent("GameMenuLeft");
		
		//warning
		
		rectWarning = new Rect((Screen.width/2) - (backWarnTexture.width*sizeDifference)/2,Screen.height*0.86f, backWarnTexture.width*sizeDifference, backWarnTexture.height*sizeDifference);
		
		rectWarningText = new Rect((Screen.width/2) - (backWarnTexture.width*sizeDifference)/2,Screen.height*0.86f, backWarnTexture.width*sizeDifference, backWarnTexture.height*sizeDifference);
		
	}
	
	/// <summary>
	/// Call before showing the menu so the selectors match what is stored. Only fields are set
	/// here; applySettings is not called, so the scene is left unchanged. A quality or sensitivity
	/// outside 1 to 4 matches no case and keeps the previous offset.
	/// </summary>
	public void resetViews(){
			
			//get settings values
		gameSettings = GameObject.Find("GameSettings");
		// tempSettings is kept for the OK handler and saveSettings, which both read and write it,
		// so they depend on this method having run.
		tempSettings = (Settings)gameSettings.GetComponent("Settings");
		accelerometerEnabled = tempSettings.acceleratorEnabled;
		qualitySetting = tempSettings.quality;
		
		switch(qualitySetting){
			case 1:
				magicalValueQuality = -0.376f;
				break;
			case 2:
				magicalValueQuality = -0.1700f;
				break;
			case 3:
				magicalValueQuality = 0.035500f;
				break;
			case 4:
				magicalValueQuality = 0.241500f;
				break;
		}
		
		if(accelerometerEnabled)
			magicalValue = 0.2420f;
		else
			magicalValue = -0.1695f;
		
		controlerSensitivity = tempSettings.controlerSensitivity;
			
		// Only the selector position is restored here. joystickConfig.multiplicador takes the saved
		// sensitivity when the flight starts, and changes when a sensitivity button is pressed.
		switch(controlerSensitivity){
			case 1:
				multiplicadorMagical = -0.376f;
				break;
			case 2:
				multiplicadorMagical = -0.1695f;
				break;
			case 3:
				multiplicadorMagical = 0.0355f;
				break;
			case 4 :
				multiplicadorMagical = 0.2415f;
				break;
		}
	}
	
	// Update is called once per frame
	public void Update () {		
		// Selector rectangles are rebuilt every frame from the current offsets, so changing an
		// offset field is enough to move a selector. Example: on a 1000×1600 screen with a
		// 1000-pixel-wide background, quality 4 puts the selector's left edge at 500 + 241.5 =
		// 741.5. Screen.width/2 is integer division, so an odd width rounds the centre down.
		rectMultiplicador = new Rect((Screen.width/2)+ (backgrdTexture.width*sizeDifference)*multiplicadorMagical, (Screen.height/2)+ (selectorTexture.width*sizeDifference)*atura , selectorTexture.width*sizeDifference, selectorTexture.height*sizeDifference);
		
		rectQuality = new Rect((Screen.width/2)+ (backgrdTexture.width*sizeDifference)*magicalValueQuality, (Screen.height/2)+ (selectorTexture.width*sizeDifference)*(-0.24f) , selectorTexture.width*sizeDifference, selectorTexture.height*sizeDifference);
		
		rectAccelEnabled = new Rect((Screen.width/2)+ (backgrdTexture.width*sizeDifference)*magicalValue , (Screen.height/2)+ (selectorTexture.width*sizeDifference)*3.54f, selectorTexture.width*sizeDifference, selectorTexture.height*sizeDifference);
	}
	
	/// <summary>
	/// Later GUI calls paint over earlier ones, and each GUI.Button returns true on the pass in
	/// which it is clicked.
	/// </summary>
	public void OnGUI () {
		
		// Button hit areas are twice the selector's size and shifted back by half of it, so they
		// centre on the selector: a 40-pixel selector at x = 500 has its centre at 520, and its
		// button spans 480 to 560, also centred on 520.
		if(initialized){
			//draw background
			GUI.DrawTexture(rectBackground, backgrdTexture, ScaleMode.ScaleToFit);
		
			//title
			GUI.Label(rectBackground,"Settings Menu",labelStyleTitle);
			
			//visuals
			GUI.Label(rectVisuals,"Visuals",labelStyleText);
			
			//performace
			GUI.Label(rectPerformance, "Performance", labelStyleOptions);
			
			//quality
			GUI.Label(rectQualityText, "Quality", labelStyleOptions);			
			
			//control
			GUI.Label(rectControl, "Control system", labelStyleText);
			
			//touch screen
			GUI.Label(rectTouch, "Touch screen", labelStyleOptions);
			
			//accelerometer
			GUI.Label(rectAccelText, "Accelerometer", labelStyleOptions);
			
			//sensitivity
			GUI.Label(rectSensitivity, "Sensitivity", labelStyleOptions);
			
			//loose
			GUI.Label(rectLoose, "Loose", labelStyleOptions);
			
			//tight
			GUI.Label(rectTight, "Tight", labelStyleOptions);
			
			//ok
			GUI.Label(rectTextOK, "OK", labelStyleOptions);
		
		//button Graphics Poor
			if(GUI.Button( 
	            	new Rect((Screen.width/2) + (backgrdTexture.width*sizeDifference)*-0.376f - (selectorTexture.width*sizeDifference)/2, (Screen.height/2)+ (selectorTexture.height*sizeDifference)*-0.24f - (selectorTexture.height*sizeDifference)/2,(selectorTexture.width*sizeDifference)*2, (selectorTexture.height*sizeDifference)*2),blankTexture,labelStyle
	        	))
	        	{
	        		// Each quality button moves the selector, records the level and calls
	        		// applySettings right away, so the scene changes before OK is pressed.
	        		magicalValueQuality = -0.376f;
	        		qualitySetting = 1;
					applySettings();
	        	}
		
		//button Graphics Fair
			if(GUI.Button( 
	            	new Rect((Screen.width/2)+ (backgrdTexture.width*sizeDifference)*-0.17f - (selectorTexture.width*sizeDifference)/2, (Screen.height/2)+ (selectorTexture.height*sizeDifference)*-0.24f - (selectorTexture.height*sizeDifference)/2,(selectorTexture.width*sizeDifference)*2, (selectorTexture.height*sizeDifference)*2),blankTexture,labelStyle
	        	))
	        	{
	        		magicalValueQuality = -0.1700f;
	        		qualitySetting = 2;
					applySettings();
	        	}
		//button Graphics Good
			if(GUI.Button( 
	            	new Rect((Screen.width/2)+ (backgrdTexture.width*sizeDifference)*0.0355f - (selectorTexture.width*sizeDifference)/2, (Screen.height/2)+ (selectorTexture.height*sizeDifference)*-0.24f - (selectorTexture.height*sizeDifference)/2,(selectorTexture.width*sizeDifference)*2, (selectorTexture.height*sizeDifference)*2),blankTexture,labelStyle
	        	))
	        	{
	        		magicalValueQuality = 0.035500f;
	        		qualitySetting = 3;
					applySettings();
	        	}
		//button Graphics Excellent
			if(GUI.Button( 
	            	new Rect((Screen.width/2)+ (backgrdTexture.width*sizeDifference)*0.2415f - (selectorTexture.width*sizeDifference)/2, (Screen.height/2)+ (selectorTexture.height*sizeDifference)*-0.24f - (selectorTexture.height*sizeDifference)/2,(selectorTexture.width*sizeDifference)*2, (selectorTexture.height*sizeDifference)*2),blankTexture,labelStyle
	        	))
	        	{
	        		magicalValueQuality = 0.241500f;
	        		qualitySetting = 4;
					applySettings();
	        	}


		//quality selector
			GUI.DrawTexture(rectQuality, selectorTexture,ScaleMode.ScaleToFit);	
			
		//touch selector
			if( GUI.Button( 
	            	rectTouchScreen,blankTexture,labelStyle
	        	))
	        	{
					// The touch and accelerometer buttons only change the pending choice and its
					// selector; nothing is applied until OK.
					accelerometerEnabled = false;
					magicalValue = -0.1695f;
	        	}
		//accel selector
			if( GUI.Button( 
	            	rectAccel,blankTexture,labelStyle
	        	))
	        	{
	        		accelerometerEnabled = true;
	        		magicalValue = 0.242f;
	        	}
			
			GUI.DrawTexture(rectAccelEnabled, selectorTexture, ScaleMode.ScaleToFit);

			
		//sensitivity buttons

			if(GUI.Button( 
	            	new Rect((Screen.width/2)+ (backgrdTexture.width*sizeDifference)*-0.376f - (selectorTexture.width*sizeDifference)/2, (Screen.height/2)+ (selectorTexture.width*sizeDifference)*atura - (selectorTexture.height*sizeDifference)/2,(selectorTexture.width*sizeDifference)*2, (selectorTexture.height*sizeDifference)*2),blankTexture,labelStyle
	        	))
	        	{
	        		multiplicadorMagical = -0.376f;
					// Sensitivity buttons set the joystick multiplier immediately, 0.5, 1, 1.5 or
					// 2 for levels 1 to 4, while the level itself is saved only on OK.
					joystickConfig.multiplicador = 0.5f;
					controlerSensitivity = 1;
	        		
	        	}
			
			if(GUI.Button( 
	            	new Rect((Screen.width/2)+ (backgrdTexture.width*sizeDifference)*-0.1695f - (selectorTexture.width*sizeDifference)/2, (Screen.height/2)+ (selectorTexture.width*sizeDifference)*atura - (selectorTexture.height*sizeDifference)/2,(selectorTexture.width*sizeDifference)*2, (selectorTexture.height*sizeDifference)*2),blankTexture,labelStyle
	        	))
	        	{
	        		multiplicadorMagical = -0.1695f;
					joystickConfig.multiplicador = 1f;
					controlerSensitivity = 2;
	        	}
			
			if(GUI.Button( 
	            	new Rect((Screen.width/2)+ (backgrdTexture.width*sizeDifference)*0.0355f - (selectorTexture.width*sizeDifference)/2, (Screen.height/2)+ (selectorTexture.width*sizeDifference)*atura - (selectorTexture.height*sizeDifference)/2,(selectorTexture.width*sizeDifference)*2, (selectorTexture.height*sizeDifference)*2),blankTexture,labelStyle
	        	))
	        	{
	        		multiplicadorMagical = 0.0355f;
					joystickConfig.multiplicador = 1.5f;
					controlerSensitivity = 3;
	        	}
			
			if(GUI.Button( 
	            	new Rect((Screen.width/2)+ (backgrdTexture.width*sizeDifference)*0.2415f - (selectorTexture.width*sizeDifference)/2, (Screen.height/2)+ (selectorTexture.width*sizeDifference)*atura - (selectorTexture.height*sizeDifference)/2,(selectorTexture.width*sizeDifference)*2, (selectorTexture.height*sizeDifference)*2),blankTexture,labelStyle
	        	))
	        	{
	        		multiplicadorMagical = 0.2415f;
					joystickConfig.multiplicador = 2f;
					controlerSensitivity = 4;
	        	}
			
			GUI.DrawTexture(rectMultiplicador, selectorTexture,ScaleMode.ScaleToFit);
			
		//click OK button
			if(GUI.Button( 
	            	rectButtonOK,blankTexture,labelStyle
	        	))
	        	{
					// The check reads tempSettings before saveSettings runs, so it holds only when
					// the accelerometer is being switched on from a stored off; then the
					// GameManager menu opens with calibrationMessage set, otherwise the pause menu
					// returns.
					if(accelerometerEnabled && accelerometerEnabled != tempSettings.acceleratorEnabled){
						//se guarda la configuracion nueva
							saveSettings();
							
							//se abre el menu de GameManager
							menuGameManager.SetActive(true);
							((GameManager)menuGameManager.GetComponent("GameManager")).calibrationMessage = true;
							
					}else{
						saveSettings();
						//se vuelve al menu de pausa
						menuPause.SetActive(true);
					}
					
					// Deactivating this object hides the menu, since Unity stops calling OnGUI on
					// inactive objects.
					this.gameObject.SetActive(false);
	    	}
		
		//Dibuja la superposición del menu de configuración
			GUI.DrawTexture(rectSettingsFrame, frameTexture, ScaleMode.ScaleToFit);

		//Mensaje de advertencia

			if(qualitySetting >= 3){
				// The frame drawn just before comes after every button and selector, so it
				// overlays them. The warning shows while quality 3 or 4 is selected, saved or not.
				GUI.DrawTexture(rectWarning,backWarnTexture,ScaleMode.StretchToFill);
				GUI.Label(rectWarningText, "WARNING: Some older devices might not be able to run smoothly on the higher\nquality settings. If this happens, use the lower 'Performance' settings.",labelStyleOptions);
			}
		}
    }
    
    //shadows off
    public void disableShadows(){
    	// Both shadow helpers fetch the Light on lightObject at each call; this one turns shadows
    	// off, enableShadows sets them to soft.
    	Light luz = (Light)lightObject.GetComponent("Light");
		luz.shadows = LightShadows.None;
    }
    public void enableShadows(){
    	Light luz = (Light)lightObject.GetComponent("Light");
		luz.shadows = LightShadows.Soft;
    }
    
    //apply new settings
    public void applySettings(){
    	
    	// Levels build on each other: 1 turns fog, glow and shadows off, 2 adds fog, 3 adds glow,
    	// 4 adds soft shadows. RenderSettings.fog and the camera script's fog switch are set
    	// together. A level outside 1 to 4 changes nothing.
    	switch(qualitySetting){
			case 1:
				//No glow
				RenderSettings.fog = false;
				qualitySettings.glowOff();
				qualitySettings.fogOff();
				disableShadows();
				break;
			case 2:
				//No glow
				RenderSettings.fog = true;
				qualitySettings.glowOff();
				qualitySettings.fogOn();
				disableShadows();
				break;
				
			case 3:
				//yes glow
				RenderSettings.fog = true;
				qualitySettings.glowOn();
				qualitySettings.fogOn();
				disableShadows();
				break;
				
			case 4:
				//yes glow
				RenderSettings.fog = true;
				qualitySettings.glowOn();
				qualitySettings.fogOn();
				enableShadows();
				break;
		}
    }
    
    //save settings
    public void saveSettings(){
			//QUALITY SETTINGS
			
			
//			values = 1 - low; 2 - fair; 3 - good; 4 - excellent
			tempSettings.quality = qualitySetting;
			
			
			//MENU LEFT CASE 'ACCELEROMETER'
			
			tempSettings.toggleAcceleratorEnabled(accelerometerEnabled);
			
			//POR SI EN EL ACCEL SE PONE JOYSTICK Y NO SE APAGABA 
				if(!accelerometerEnabled)
					joystickConfig.toggleAccel(false);
				
				
			
			//TEMPORAL SETTINGS ACTUALIZATION            	
			menuLeft.accelEnabled = accelerometerEnabled;
			
			//aircraft animations script
			AircraftAnimations aircraftAnimations = (AircraftAnimations)aircraft.GetComponent("AircraftAnimations");
			// aircraft is the object passed to initialize; its AircraftAnimations receives the
			// same input mode already given to Settings and GameMenuLeft, before savePlayerPrefs
			// writes the values.
			aircraftAnimations.toggleAccelerator(accelerometerEnabled);
			
			//sensitivity
			tempSettings.controlerSensitivity = controlerSensitivity;
			
			//guardar settings en PlayerPrefs
        	savePlayerPrefs();
    }
	
	/// <summary>
	/// Writes what Settings now holds rather than this menu's fields, so it must run after
	/// saveSettings has copied them over.
	/// </summary>
	public void savePlayerPrefs(){
			//quality settings
			PlayerPrefs.SetInt("quality",tempSettings.quality);
			
			//ACCELEROMETER CASE
			
			int booleanTemp;
			// The accelerometer flag is stored inverted, 0 for enabled and 1 for touch, so code
			// reading this key must use the same mapping.
			if(tempSettings.acceleratorEnabled)
				booleanTemp = 0;
			else
				booleanTemp = 1;
				
			PlayerPrefs.SetInt("acceleratorEnabled",booleanTemp);
        	
			//sensitivity
			PlayerPrefs.SetInt("controlerSensitivity",tempSettings.controlerSensitivity);
			
			
	}
}
