/*
 * Runs an aircraft and livery picker drawn with Unity's immediate-mode GUI. Start scales the font
 * sizes and content offsets of every label style to screen height. Update rebuilds the button
 * rectangles each frame and advances a fade driven by the sceneStarting, sceneFinishing and exit
 * flags. OnGUI draws arrows, livery swatches, the select or for-sale panels and feature badges,
 * all tinted by alphaValue. Selection lives in aircraftIndex and paintJobIndex, and the selector
 * frame position is stored on each aircraft's AircraftInfoC.posSelector. resetViews must run with
 * a GameSettings object present before Select is pressed, because it is the only place
 * tempSettings is assigned.
 */
using UnityEngine;

public class MenuSelectAircraft : MonoBehaviour
{
	public AudioClip clickSound;
	
	public bool iapPurchases = false;
	
	/// <summary>
	/// GUI alpha applied to everything OnGUI draws: 0 is invisible and 1 is fully opaque.
	/// </summary>
	public float alphaValue = 0;
	
	/// <summary>
	/// Multiplied by Time.deltaTime to give the Lerp fraction used by both fades, so higher values
	/// fade faster.
	/// </summary>
	public float fadeSpeed = 5;
	public bool sceneStarting = false;
	public bool sceneFinishing = false;
	public bool exit = false;
	
	public Texture logoTexture;
	
	public Texture backgroundTexture;
	
	public Camera cam;
	
	public GUITexture guiTextureBackground;
	
	public Texture[] backgroundTextures;
	
	/// <summary>
	/// Scale factor equal to screen height divided by 1600, applied to every texture size, font
	/// size and offset.
	/// </summary>
	private float sizeDifference;
	private float sizeTexture;
	private float screenHeight;
	public Texture screenShade;
	public Texture liverySelector;
	public Texture forSaleBillboard;
	public Texture buyAircraft;
	public Texture gaugesTexture;
	public Texture gearTexture;
	public Texture smokeTexture;
	public Texture priceTexture;
	
	public GameObject gameSettings;
	public GameObject menuCustomize;
	public Texture btnBackSmallTexture;
	
	public Texture btnSelectTexture;
	public Texture btnArrowLeftTexture;
	public Texture btnArrowRightTexture;
	public Texture blankTexture;
	
	public GameObject[] aircraft;
	float difference = 1f;
	float myVar = 0.7f;
	float myHeight = 0.9f;
	float placement = 0.5f;
	float billX = -0.21f, billY = -1.83f;
	/// <summary>
	/// At 0 the gap term in every swatch x formula vanishes, so swatches touch edge to edge.
	/// </summary>
	float separation = 0;
	public float valX = -0.21f, valY = -1.83f;
	
	public int aircraftIndex = 0;
	
	public int paintJobIndex = 0;
	
	/// <summary>
	/// Assigned only in resetViews, and used by the Select button to save the choice.
	/// </summary>
	private Settings tempSettings;
	
	private float test;
	private float index, indices;
	
	private ImageDisplay imageDisp;
	private SwipeControl imageSwipe;
	private float posSelector = 0;
	
	public AircraftInfoC aircraftCompTemp;
	
	public GUIStyle labelStyle;
	public GUIStyle labelStyleCustomTOP;
	public GUIStyle labelStyleCustomBOTTOM;
	public GUIStyle labelStyleCustomTOPWHITE;
	public GUIStyle labelStyleCustomBOTTOMWHITE;
	public GUIStyle labelStyleWhite;
	public GUIStyle labelStyleTitle;
	public GUIStyle labelStyleSmall;
	float relHeight = 0.75f;
	private Rect rectBack;
	private Rect rectSelectAircraft;
	private Rect rectTitle;
	private Rect rectTexto;
	
	void Start()
	{
		imageDisp = (ImageDisplay)GetComponent("ImageDisplay");
		imageSwipe = (SwipeControl)GetComponent("SwipeControl");
		
		// With a 1080 pixel screen this is 0.675, so 63 becomes font size 42, 84 becomes 56 and 41
		// becomes 27 after truncation.
		sizeDifference = Screen.height/1600f;
		labelStyle.fontSize = (int)(63*sizeDifference);
		labelStyleCustomTOP.fontSize=(int)(63*sizeDifference);
		labelStyleCustomBOTTOM.fontSize=(int)(63*sizeDifference);
		labelStyleCustomTOPWHITE.fontSize=(int)(63*sizeDifference);
		labelStyleCustomBOTTOMWHITE.fontSize=(int)(63*sizeDifference);
		labelStyleWhite.fontSize = (int)(63*sizeDifference);
		labelStyleTitle.fontSize = (int)(84*sizeDifference);
		labelStyleSmall.fontSize = (int)(41*sizeDifference);
		
		// The offsets are multiplied in place on the styles, so this scaling relies on Start
		// running once per component.
		float offsetX = labelStyle.contentOffset.x*sizeDifference;
		var offset = labelStyle.contentOffset;
		offset.x = offsetX;
		labelStyle.contentOffset = offset;
		
		float offsetY = labelStyle.contentOffset.y*sizeDifference;
		var offset2 = labelStyle.contentOffset;
		offset2.y = offsetY;
		labelStyle.contentOffset = offset2;
		
		
		float offsetXTOP = labelStyleCustomTOP.contentOffset.x*sizeDifference;
		var offsetCustomTOP = labelStyleCustomTOP.contentOffset;
		offsetCustomTOP.x = offsetXTOP;
		labelStyleCustomTOP.contentOffset = offsetCustomTOP;
		
		float offsetYTOP = labelStyleCustomTOP.contentOffset.y*sizeDifference;
		var offsetCustomTOP2 = labelStyleCustomTOP.contentOffset;
		offsetCustomTOP2.y = offsetYTOP;
		labelStyleCustomTOP.contentOffset = offsetCustomTOP2;
		
		
		float offsetXBOTTOM = labelStyleCustomBOTTOM.contentOffset.x*sizeDifference;
		var offsetCustomBOTTOM = labelStyleCustomBOTTOM.contentOffset;
		offsetCustomBOTTOM.x = offsetXBOTTOM;
		labelStyleCustomBOTTOM.contentOffset = offsetCustomBOTTOM;
		
		float offsetYBOTTOM = labelStyleCustomBOTTOM.contentOffset.y*sizeDifference;
		var offsetCustomBOTTOM2 = labelStyleCustomBOTTOM.contentOffset;
		offsetCustomBOTTOM2.y = offsetYBOTTOM;
		labelStyleCustomBOTTOM.contentOffset = offsetCustomBOTTOM2;
		
		
		
		float offsetXTOPWHITE = labelStyleCustomTOPWHITE.contentOffset.x*sizeDifference;
		var offsetCustomTOPWHITE = labelStyleCustomTOPWHITE.contentOffset;
		offsetCustomTOPWHITE.x = offsetXTOPWHITE;
		labelStyleCustomTOPWHITE.contentOffset = offsetCustomTOPWHITE;
		
		float offsetYTOPWHITE = labelStyleCustomTOPWHITE.contentOffset.y*sizeDifference;
		var offsetCustomTOPWHITE2 = labelStyleCustomTOPWHITE.contentOffset;
		offsetCustomTOPWHITE2.y = offsetYTOPWHITE;
		labelStyleCustomTOPWHITE.contentOffset = offsetCustomTOPWHITE2;
		
		
		float offsetXBOTTOMWHITE = labelStyleCustomBOTTOMWHITE.contentOffset.x*sizeDifference;
		var offsetCustomBOTTOMWHITE = labelStyleCustomBOTTOMWHITE.contentOffset;
		offsetCustomBOTTOMWHITE.x = offsetXBOTTOMWHITE;
		labelStyleCustomBOTTOMWHITE.contentOffset = offsetCustomBOTTOMWHITE;
		
		float offsetYBOTTOMWHITE = labelStyleCustomBOTTOMWHITE.contentOffset.y*sizeDifference;
		var offsetCustomBOTTOM2WHITE = labelStyleCustomBOTTOMWHITE.contentOffset;
		offsetCustomBOTTOM2WHITE.y = offsetYBOTTOMWHITE;
		labelStyleCustomBOTTOMWHITE.contentOffset = offsetCustomBOTTOM2WHITE;
		
		
		
		float offsetXWHITE = labelStyleWhite.contentOffset.x*sizeDifference;
		var offsetWHITE = labelStyleWhite.contentOffset;
		offsetWHITE.x = offsetXWHITE;
		labelStyleWhite.contentOffset = offsetWHITE;
		
		float offsetYWHITE = labelStyleWhite.contentOffset.y*sizeDifference;
		var offsetWHITE2 = labelStyleWhite.contentOffset;
		offsetWHITE2.y = offsetYWHITE;
		labelStyleWhite.contentOffset = offsetWHITE2;
		
		
		
		
		float offsetX2 = labelStyleTitle.contentOffset.x*sizeDifference;
		var offset3 = labelStyleTitle.contentOffset;
		offset3.x = offsetX2;
		labelStyleTitle.contentOffset = offset3;
		
		float offsetY2 = labelStyleTitle.contentOffset.y*sizeDifference;
		var offset4 = labelStyleTitle.contentOffset;
		offset4.y = offsetY2;
		labelStyleTitle.contentOffset = offset4;
		
		float offsetXSmall = labelStyleSmall.contentOffset.x*sizeDifference;
		var label3 = labelStyleSmall.contentOffset;
		label3.x = offsetXSmall;
		labelStyleSmall.contentOffset = label3;
		
		float offsetYSmall = labelStyleSmall.contentOffset.y*sizeDifference;
		var label4 = labelStyleSmall.contentOffset;
		label4.y = offsetYSmall;
		labelStyleSmall.contentOffset = label4;
		
		
		
		
        screenHeight =Screen.height;
		sizeTexture=btnBackSmallTexture.width*sizeDifference;
		paintJobIndex=0;
		
		// Starts each aircraft's selector over its first swatch. With width 1920, factor 1, four
		// swatches 100 wide and separation 0, x is 960 + 100 × (−2) = 760.
		for(int i=0;i<aircraft.Length;i++)
		{
			aircraftCompTemp = (AircraftInfoC)aircraft[i].GetComponent("AircraftInfoC");
			aircraftCompTemp.posSelector = (int)(Screen.width/2  +  aircraftCompTemp.paintJobTextures[paintJobIndex].width*sizeDifference*difference*(-aircraftCompTemp.paintJobTextures.Length/2f) + (-aircraftCompTemp.paintJobTextures.Length/2f+0.5f)*separation*10);
			
		}	
		
		GameObject iap = GameObject.Find("IAPManager");
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The description box is half the screen wide and centred, starting at relHeight of the
		// height and 20% tall.
		rectTexto = new Rect(Screen.width/2 - Screen.width*0.25f, Screen.height*relHeight, Screen.width*0.5f, Screen.height*0.2f);
		// The Back button sits a quarter of its own width from the left edge, and its top sits 1.3
		// button heights above the bottom.
		rectBack = new Rect(btnSelectTexture.width * sizeDifference / 4, Screen.height - btnSelectTexture.height * sizeDifference * 1.3f, btnSelectTexture.width * sizeDifference, btnSelectTexture.height * sizeDifference);
		// The x value of width minus 5/4 button widths leaves the same quarter-width margin on the
		// right as Back has on the left.
		rectSelectAircraft = new Rect(Screen.width - btnSelectTexture.width * sizeDifference * 5 / 4, Screen.height - btnSelectTexture.height * sizeDifference * 1.3f, btnSelectTexture.width * sizeDifference, btnSelectTexture.height * sizeDifference);
		rectTitle = new Rect(Screen.width / 2 - btnBackSmallTexture.height * sizeDifference * -1.54f, Screen.height * 0.08f, btnBackSmallTexture.width * sizeDifference, btnBackSmallTexture.height * sizeDifference);
        
		if(sceneStarting)
			startScene();
		// While the fade-in runs, a requested fade-out waits until sceneStarting clears.
		if(sceneFinishing && !sceneStarting)
			endScene();
		
		// The flag is cleared first, then the customize menu is activated and told to fade in, and
		// this object is deactivated so its Update and OnGUI stop.
		if(exit)
		{
			exit = false;
			
			menuCustomize.SetActive(true);
			CustomizeFlightMenu cscript = (CustomizeFlightMenu)menuCustomize.GetComponent("CustomizeFlightMenu");
			cscript.sceneStarting = true;
			this.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Once alpha drops to 0.01 or less, it snaps to 0 and raises exit so that the next Update
	/// hands off to the customize menu.
	/// </summary>
	public void endScene()
	{
		fadeToClear();
		if(alphaValue <= 0.01f)
		{
			alphaValue = 0;
			sceneFinishing = false;	
			exit=true;
		}
	}
	
	/// <summary>
	/// Raises alpha towards 1, so the menu becomes visible, and clears sceneStarting once it
	/// reaches 0.99.
	/// </summary>
	public void startScene()
	{
		fadeToBlack();
		if(alphaValue >= 0.99f)
		{
			alphaValue = 1;
			sceneStarting = false;
		}
	}
	
	public void fadeToClear()
	{
		// This approach is exponential. With fadeSpeed 5 and deltaTime 0.02, each frame covers 10%
		// of the remaining distance, so going from 1 to 0.01 takes about 44 frames. Lerp clamps
		// its fraction at 1, so a long frame finishes the fade at once.
		alphaValue = Mathf.Lerp(alphaValue, 0, fadeSpeed * Time.deltaTime);
	}
	
	public void fadeToBlack()
	{
		alphaValue = Mathf.Lerp(alphaValue, 1, fadeSpeed * Time.deltaTime);
	}
	
	/// <summary>
	/// Nothing changes if no GameSettings object exists, and tempSettings then stays unassigned.
	/// </summary>
	public void resetViews()
	{	
		gameSettings = GameObject.Find("GameSettings");
		if(gameSettings != null)
		{
			tempSettings = (Settings)gameSettings.GetComponent("Settings");
			
			aircraftIndex = tempSettings.selectedAircraft;
			paintJobIndex = tempSettings.selectedLivery;
			// The swipe strip goes to the restored aircraft, so the picture follows it.
			SwipeControl swipe = (SwipeControl)GetComponent("SwipeControl");
			swipe.currentValue = aircraftIndex;
			swipe.smoothValue = aircraftIndex;
			placeSelector();
		}
	}	
	
	/// <summary>
	/// Puts the selector frame over the swatch of paintJobIndex, by the x formula of the swatch
	/// buttons in OnGUI.
	/// </summary>
	public void placeSelector()
	{
		// Example: four swatches 100 wide, paintJobIndex 1, factor 1 and width 1920 give at = −1
		// and x = 960 − 100 = 860. Every swatch is sized by the texture at paintJobIndex.
		AircraftInfoC comp = (AircraftInfoC)aircraft[aircraftIndex].GetComponent("AircraftInfoC");
		float at = paintJobIndex - comp.paintJobTextures.Length/2f;
		comp.posSelector = (int)(Screen.width/2  +  comp.paintJobTextures[paintJobIndex].width*sizeDifference*difference*at + (at+0.5f)*separation*10);
	}
	
		
	public void moveLeft()
	{
		// Wraps from the first aircraft to the last.
		if(aircraftIndex==0)
		  aircraftIndex=aircraft.Length-1;
		else
		  aircraftIndex--;			
		  // Runs after either branch, despite the indentation, so changing aircraft always returns
		  // to the first livery.
		  paintJobIndex=0;
		placeSelector();
	}
	
	public void moveRight()
	{
		// Wraps from the last aircraft to the first.
		if(aircraftIndex==aircraft.Length-1)
		  aircraftIndex=0;
		else
		  aircraftIndex++;
		  paintJobIndex=0;
		placeSelector();
	}
	
	public void OnGUI () 
	{
		AircraftInfoC aircraftComp;
		
		// Setting GUI.color alpha here tints every button, label and texture drawn below by the
		// current fade level.
		float a = alphaValue;
		var col = GUI.color;
		col.a = a;
		GUI.color = col;
		
		
		// A lower GUI.depth draws this menu above OnGUI output from scripts with higher depth
		// values.
		GUI.depth = -200;
        
		// If any of the four button textures is unassigned, only the error is logged and nothing
		// is drawn.
		if(!(btnBackSmallTexture && btnSelectTexture && btnArrowLeftTexture && btnArrowRightTexture))
			Debug.LogError ("Please assign a texture on the inspector");
		else
		{			
            // The arrow is shown only when a previous aircraft exists, so arrows never wrap. The
            // press goes to SwipeControl's moveLeft, not this class's method.
            if (aircraftIndex > 0 && GUI.Button(new Rect(btnArrowLeftTexture.width*sizeDifference/3, Screen.height*0.40f, btnArrowLeftTexture.width*sizeDifference, btnArrowLeftTexture.height*sizeDifference), btnArrowLeftTexture, labelStyleTitle))
			{				
				              
        		if(aircraftIndex>0){
			
				imageSwipe.moveLeft();
				
				}
		
				
			}
	        
	        // Mirrors the left arrow, placed 4/3 of its width in from the right edge and shown
	        // only when a next aircraft exists.
	        if (aircraftIndex < aircraft.Length - 1 && GUI.Button(new Rect((Screen.width - btnArrowRightTexture.width * sizeDifference * 4 / 3), Screen.height * 0.40f, btnArrowRightTexture.width * sizeDifference, btnArrowRightTexture.height * sizeDifference), btnArrowRightTexture, labelStyleTitle))
	        {	        	
	            if (aircraftIndex < aircraft.Length - 1) {
					
					imageSwipe.moveRight();
					
				}
			}

			// Back only starts the fade-out; the switch of menus happens later through endScene
			// and exit.
			if(GUI.Button(rectBack, btnBackSmallTexture, labelStyle))
			{

				audio.PlayOneShot(clickSound);
				sceneFinishing = true;
			}
			aircraftComp = (AircraftInfoC)aircraft[aircraftIndex].GetComponent("AircraftInfoC");
			
			// The row is centred on the screen. For n swatches, swatch i is offset by i − n/2
			// swatch widths, so four swatches use offsets −2, −1, 0 and 1.
			index = aircraftComp.paintJobTextures.Length/2f;
			
				for(int i = 0; i < aircraftComp.paintJobTextures.Length; i++)
				{
					test = aircraftComp.paintJobTextures.Length/2f;
					indices = i - index;
					// Keeps paintJobIndex inside aircraftTextures before it indexes the textures
					// below.
					if(paintJobIndex>=aircraftComp.aircraftTextures.Length)
					{
						paintJobIndex = aircraftComp.aircraftTextures.Length-1;
					}					
					
					// Screen.height/4 is integer division, so a height of 1082 gives 270, and the
					// row top is 270 × placement.
					if (GUI.Button (new Rect (Screen.width/2  +  aircraftComp.paintJobTextures[paintJobIndex].width*sizeDifference*difference*(indices) + (indices+0.5f)*separation*10, Screen.height/4*placement ,
						aircraftComp.paintJobTextures[paintJobIndex].width*sizeDifference*difference,aircraftComp.paintJobTextures[paintJobIndex].height*sizeDifference*difference), 
						aircraftComp.paintJobTextures[i], labelStyleWhite))
						{
						    // The current picture is stored as oldText before paintJobIndex
						    // changes, so ImageDisplay receives both the old and the new texture.
						    imageDisp.oldText = (Texture2D)aircraftComp.aircraftTextures[paintJobIndex];
							paintJobIndex = i;
							aircraftComp.posSelector = (int)(Screen.width/2  +  aircraftComp.paintJobTextures[paintJobIndex].width*sizeDifference*difference*(indices) + (indices+0.5f)*separation*10);
							
							imageDisp.NewBackground((object)aircraftComp.aircraftTextures[paintJobIndex]);
						
						}
						
					
				}
				
				// Only a purchased aircraft can be selected; otherwise the for-sale billboard and
				// price are drawn in place of the Select button.
				if(aircraftComp.purchased)
				{	
		        	if (GUI.Button(rectSelectAircraft, btnSelectTexture, labelStyle))
					{
						audio.PlayOneShot(clickSound);
						
					    // Stores both indices in Settings before the fade-out begins.
					    tempSettings.setAircraft(aircraftIndex);
						tempSettings.setLivery(paintJobIndex);						
						sceneFinishing = true;

					}
					// The two labels share the button's rectangle and use the top and bottom
					// styles to split the caption onto two lines.
					GUI.Label(rectSelectAircraft,"Select", labelStyleCustomTOP);
					GUI.Label(rectSelectAircraft,"Aircraft", labelStyleCustomBOTTOM);
				}
				else
				{
					GUI.DrawTexture(new Rect (Screen.width/2 - forSaleBillboard.width*sizeDifference/2*billX , Screen.height/4 - forSaleBillboard.height*sizeDifference/2*billY, forSaleBillboard.width*sizeDifference, forSaleBillboard.height*sizeDifference), forSaleBillboard,ScaleMode.ScaleToFit, true, 0);
					GUI.DrawTexture(new Rect (Screen.width - priceTexture.width*sizeDifference/2*3.75f, Screen.height/4 - priceTexture.height*sizeDifference/2*-4.6f, priceTexture.width*sizeDifference, priceTexture.height*sizeDifference), priceTexture,ScaleMode.ScaleToFit, true, 0);
				}
				
				// Each badge is drawn only when its flag on the aircraft is set. All three share
				// one vertical offset and differ only in their horizontal multiplier.
				if(aircraftComp.gauges)
				GUI.DrawTexture(new Rect (Screen.width/2 - gaugesTexture.width*sizeDifference/2*-6.27f , Screen.height/4 - gaugesTexture.height*sizeDifference/2*-2.15f, gaugesTexture.width*sizeDifference, gaugesTexture.height*sizeDifference), gaugesTexture,ScaleMode.ScaleToFit, true, 0);
				if(aircraftComp.gear)
				GUI.DrawTexture(new Rect (Screen.width/2 - gearTexture.width*sizeDifference/2*-3.77f , Screen.height/4 - gearTexture.height*sizeDifference/2*-2.15f, gearTexture.width*sizeDifference, gearTexture.height*sizeDifference), gearTexture,ScaleMode.ScaleToFit, true, 0);
				if(aircraftComp.smoke)
				GUI.DrawTexture(new Rect (Screen.width/2 - smokeTexture.width*sizeDifference/2*-8.77f , Screen.height/4 - smokeTexture.height*sizeDifference/2*-2.15f, smokeTexture.width*sizeDifference, smokeTexture.height*sizeDifference), smokeTexture,ScaleMode.ScaleToFit, true, 0);
				
				
				GUI.Label(rectTexto, aircraftComp.text, labelStyleSmall);
				
				 // The frame is drawn after the swatches so that it appears on top of them, at the
				 // stored posSelector and with the same size as a swatch.
				 GUI.DrawTexture(new Rect ((float)aircraftComp.posSelector, Screen.height/4*placement, 
						aircraftComp.paintJobTextures[paintJobIndex].width*sizeDifference*difference,aircraftComp.paintJobTextures[paintJobIndex].height*sizeDifference*difference), 
						liverySelector,ScaleMode.ScaleToFit, true, 0);
				  
		    // The caption is drawn over the Back button after the button itself, so the text sits
		    // on top of its texture.
		    GUI.Label(rectBack,"Back", labelStyle);
			
			GUI.Label(rectTitle,"Aircraft menu", labelStyleTitle);

		}
	}
		
}
