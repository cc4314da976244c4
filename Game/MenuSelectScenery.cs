/*
 * Draws a scenery-selection menu with Unity's immediate-mode GUI. Arrow buttons page through the
 * scenery objects via SwipeControl, invisible buttons pick one of three weather rows, and two
 * icons toggle clouds on or off. Select stores the choices in the Settings component. Update
 * drives a fade: sceneStarting raises alphaValue toward 1, while Back or Select set
 * sceneFinishing, which lowers it toward 0 and then hands control to CustomizeFlightMenu. Every
 * few seconds Update also steps a shared counter through each scenery's textures for
 * ImageDisplayScenery. tempSettings is only assigned in resetViews, so Select needs that call to
 * have found a GameSettings object first.
 */
using System;
using UnityEngine;


[System.Serializable]
public class MenuSelectScenery : MonoBehaviour
{
	public AudioClip clickSound;
	public bool iapPurchases = false;
	/// <summary>
	/// Alpha written into GUI.color at the start of every OnGUI, so it fades all of the menu at
	/// once: 1 is fully visible, 0 invisible.
	/// </summary>
	public float alphaValue = 0;
	/// <summary>
	/// Used as the Lerp factor times Time.deltaTime; at 5 and 60 fps, t is about 0.083, so each
	/// frame closes roughly 8% of the remaining gap.
	/// </summary>
	public float fadeSpeed = 5f;
	/// <summary>
	/// Fade flags: starting fades in, finishing fades out and then sets exit, which Update consumes
	/// in that same frame to switch menus.
	/// </summary>
	public bool sceneStarting = false;
	public bool sceneFinishing = false;
	public bool exit = false;
	public Texture settingsTexture;
	public Texture sunnyTexture;
	public Texture cloudyTexture;
	public Texture cloudsTexture;
	public Texture backgroundTexture;
	public Camera cam;
	public GUITexture guiTextureBackground;
	public Texture[] backgroundTextures;
	/// <summary>
	/// Screen.height / 1600, scaling textures, fonts and offsets authored for a 1600-pixel-high
	/// screen; a 800-pixel screen gives 0.5.
	/// </summary>
	private float sizeDifference;
	private float sizeTexture;
	private float screenHeight;
	public Texture screenShade;
	public Texture weatherSelector;
	public Texture forSaleBillboard;
	public Texture buyScenery;
	public Texture priceTexture;
	public GameObject gameSettings;
	public GameObject menuCustomize;
	public Texture btnBackSmallTexture;
	public Texture btnSelectTexture;
	public Texture btnArrowLeftTexture;
	public Texture btnArrowRightTexture;
	public Texture blankTexture;
	public GameObject[] sceneries;
	/// <summary>
	/// Index into sceneries; moveLeft and moveRight wrap it, while the OnGUI arrows are hidden at
	/// either end.
	/// </summary>
	public int sceneryIndex = 0;
	/// <summary>
	/// Weather row 0, 1 or 2; resetViews uses it to index a three-entry array, so a saved value
	/// outside 0..2 throws there.
	/// </summary>
	private int weatherIndex = 1;
	/// <summary>
	/// 1 when the cloudy icon was chosen, 0 for sunny; passed to setClouds on Select.
	/// </summary>
	private int cloudy = 0;
	private Settings tempSettings;
	private float difference = 1;
	private float myVar = 0.7f;
	private float myHeight = 0.9f;
	private float placement = 0.5f;
	private float separation;
	private float billX = -2.33f;
	private float billY = -3.57f;
	private float test;
	private float index;
	private float indices;
	public ImageDisplayScenery imageDisp;
	public SwipeControl imageSwipe;
	private float posSelector;
	public SceneryInfo sceneryCompTemp;
	public GUIStyle labelStyle;
	public GUIStyle labelStyleCustomTOP;
	public GUIStyle labelStyleCustomBOTTOM;
	public GUIStyle labelStyleCustomTOPWHITE;
	public GUIStyle labelStyleCustomBOTTOMWHITE;
	public GUIStyle labelStyleWhite;
	public GUIStyle labelStyleTitle;
	public GUIStyle labelStyleSmall;
	private Rect rectBack;
	private Rect rectSelectAircraft;
	private Rect rectTitle;
	private float markTimer;
	private float markTimerPrevious;
	private int counter;
	private Rect rectTexto;
	private Rect rectSceneryTitle;
	private float relHeight = 0.75f;
	private float relHeightTitle = 0.62f;
	private float heightText = 0.285f;
	private float heightWeather = 0.26f;
	private float valX = 12.3f;
	/// <summary>
	/// Relative screen height at which the weather selector marker is drawn; it always holds one of
	/// the three row heights.
	/// </summary>
	private float valY = 0.46f;
	public float valXx = 0.5f;
	public float valYy = 0.5f;
	/// <summary>
	/// Horizontal factor for the clouds marker, 0.895 under the sunny icon and 3.2 under the cloudy
	/// one.
	/// </summary>
	private float valorX = 0.895f;
	private float valorY = 0.257f;
	
	public virtual void Start()
	{
		// GetComponent by type name yields null if the component is missing, and the later calls
		// on imageDisp or imageSwipe would then fail.
		imageDisp = (ImageDisplayScenery)(this.GetComponent("ImageDisplayScenery"));
		imageSwipe = ((SwipeControl)(this.GetComponent("SwipeControl")));
		
		// Float division by 1600f keeps the fraction, so a 1080-pixel screen gives 0.675.
		sizeDifference = ((int)(Screen.height)) / 1600f;
		labelStyle.fontSize = ((int)(63 * sizeDifference));
		labelStyleCustomTOP.fontSize = ((int)(63 * sizeDifference));
		labelStyleCustomBOTTOM.fontSize = ((int)(63 * sizeDifference));
		labelStyleCustomTOPWHITE.fontSize = ((int)(63 * sizeDifference));
		labelStyleCustomBOTTOMWHITE.fontSize = ((int)(63 * sizeDifference));
		labelStyleWhite.fontSize = ((int)(75 * sizeDifference));
		labelStyleTitle.fontSize = ((int)(84 * sizeDifference));
		labelStyleSmall.fontSize = ((int)(41 * sizeDifference));
		// Offsets are scaled in two steps, x then y; since Start runs once, each style is scaled
		// only once.
		labelStyle.contentOffset = new Vector2(labelStyle.contentOffset.x * sizeDifference, labelStyle.contentOffset.y);
		labelStyle.contentOffset = new Vector2(labelStyle.contentOffset.x, labelStyle.contentOffset.y * sizeDifference);
		labelStyleCustomTOP.contentOffset = new Vector2(labelStyleCustomTOP.contentOffset.x * sizeDifference, labelStyleCustomTOP.contentOffset.y);
		labelStyleCustomTOP.contentOffset = new Vector2(labelStyleCustomTOP.contentOffset.x, labelStyleCustomTOP.contentOffset.y * sizeDifference);
		labelStyleCustomBOTTOM.contentOffset = new Vector2(labelStyleCustomBOTTOM.contentOffset.x * sizeDifference, labelStyleCustomBOTTOM.contentOffset.y);
		labelStyleCustomBOTTOM.contentOffset = new Vector2(labelStyleCustomBOTTOM.contentOffset.x, labelStyleCustomBOTTOM.contentOffset.y * sizeDifference);
		labelStyleCustomTOPWHITE.contentOffset = new Vector2(labelStyleCustomTOPWHITE.contentOffset.x * sizeDifference, labelStyleCustomTOPWHITE.contentOffset.y);
		labelStyleCustomTOPWHITE.contentOffset = new Vector2(labelStyleCustomTOPWHITE.contentOffset.x, labelStyleCustomTOPWHITE.contentOffset.y * sizeDifference);
		labelStyleCustomBOTTOMWHITE.contentOffset = new Vector2(labelStyleCustomBOTTOMWHITE.contentOffset.x * sizeDifference, labelStyleCustomBOTTOMWHITE.contentOffset.y);
		labelStyleCustomBOTTOMWHITE.contentOffset = new Vector2(labelStyleCustomBOTTOMWHITE.contentOffset.x, labelStyleCustomBOTTOMWHITE.contentOffset.y * sizeDifference);
		labelStyleWhite.contentOffset = new Vector2(labelStyleWhite.contentOffset.x * sizeDifference, labelStyleWhite.contentOffset.y);
		labelStyleWhite.contentOffset = new Vector2(labelStyleWhite.contentOffset.x, labelStyleWhite.contentOffset.y * sizeDifference);
		labelStyleTitle.contentOffset = new Vector2(labelStyleTitle.contentOffset.x * sizeDifference, labelStyleTitle.contentOffset.y);
		labelStyleTitle.contentOffset = new Vector2(labelStyleTitle.contentOffset.x, labelStyleTitle.contentOffset.y * sizeDifference);
		labelStyleSmall.contentOffset = new Vector2(labelStyleSmall.contentOffset.x * sizeDifference, labelStyleSmall.contentOffset.y);
		labelStyleSmall.contentOffset = new Vector2(labelStyleSmall.contentOffset.x, labelStyleSmall.contentOffset.y * sizeDifference);
		screenHeight = Screen.height;
		sizeTexture = btnBackSmallTexture.width * sizeDifference;
		// Each SceneryInfo gets an initial posSelector of screen centre minus half the scaled
		// sunny width. For example, width 1280, sunny 200, sizeDifference 0.5 gives 640 - 50 =
		// 590. The weather buttons later overwrite it with a row's screen y.
		for (int i = 0; i < sceneries.Length; i++)
		{
			sceneryCompTemp = (SceneryInfo)(sceneries[i].GetComponent("SceneryInfo"));
			sceneryCompTemp.posSelector = (int)(Screen.width / 2 - sunnyTexture.width * sizeDifference * difference / 2);
			sceneryCompTemp.weatherIndex = 1;
		}
		weatherIndex = 1;
		GameObject iapManager = GameObject.Find("IAPManager");
	}
	
	public virtual void Update()
	{
		// Rects are rebuilt every frame so they follow resolution changes; imageDisp.img must hold
		// at least one texture.
		rectTexto = new Rect(Screen.width / 2 - imageDisp.img[0].width * sizeDifference * valXx, Screen.height * relHeight, Screen.width * 0.45f, Screen.height * 0.2f);
		rectSceneryTitle = new Rect(Screen.width / 2 - imageDisp.img[0].width * sizeDifference * valXx, Screen.height * relHeightTitle, Screen.width * 0.45f, Screen.height * 0.2f);
		rectBack = new Rect(btnSelectTexture.width * sizeDifference / 4, Screen.height - (btnSelectTexture.height * sizeDifference * 1.3f), btnSelectTexture.width * sizeDifference, btnSelectTexture.height * sizeDifference);
		rectSelectAircraft = new Rect(Screen.width - (btnSelectTexture.width * sizeDifference * 5 / 4), Screen.height - (btnSelectTexture.height * sizeDifference * 1.3f), btnSelectTexture.width * sizeDifference, btnSelectTexture.height * sizeDifference);
		// The negative factor places the title to the right of centre, by 1.54 scaled button
		// heights.
		rectTitle = new Rect(Screen.width / 2 - btnBackSmallTexture.height * sizeDifference * -1.54f, Screen.height * 0.08f, btnBackSmallTexture.width * sizeDifference, btnBackSmallTexture.height * sizeDifference);
		// Starting has priority: a finishing fade waits until the start fade has completed.
		if(sceneStarting) startScene();
	
		if(sceneFinishing && !sceneStarting) endScene();
	
		// Activates the customize menu and sets its sceneStarting so it fades in, then disables
		// this object, which stops its Update and OnGUI.
		if(exit){
			exit = false;
			menuCustomize.SetActive(true);
			CustomizeFlightMenu menu = (CustomizeFlightMenu)(menuCustomize.GetComponent("CustomizeFlightMenu"));
			menu.sceneStarting = true;
			gameObject.SetActive(false);
		}
		// Slideshow tick, taken once more than 4 seconds have passed since the last one;
		// markTimerPrevious starts at 0, so the first tick follows 4 s of game time.
		markTimer = (Time.time - markTimerPrevious);
		if (!(markTimer <= 4))
		{
			SceneryInfo sceneryComp = ((SceneryInfo)(sceneries[sceneryIndex].GetComponent("SceneryInfo")));
			markTimerPrevious = Time.time;
			counter++;
			// The counter wraps on the current scenery's texture count but indexes every scenery's
			// array, so each scenery needs at least that many textures.
			if (counter >= sceneryComp.sceneryTextures.Length)
			{
				counter = 0;
			}
			Texture2D[] imageTemp = new Texture2D[sceneries.Length];
			for (int i = 0; i < sceneries.Length; i++)
			{
				SceneryInfo scComp = ((SceneryInfo)(sceneries[i].GetComponent("SceneryInfo")));
				imageTemp[i] = (Texture2D)scComp.sceneryTextures[counter];
			}
			imageDisp.NewBackgroundMulti(imageTemp);
		}
	}
	
	/// <summary>
	/// Lerp only approaches 0, so 0.01 is the cut-off. From 1 at t ≈ 0.083, it takes about 53
	/// frames, under a second at 60 fps, then it snaps to 0 and requests exit.
	/// </summary>
	public virtual void endScene()
	{
		fadeToClear();
		if(alphaValue <= 0.01f)
		{
			alphaValue = 0;
			sceneFinishing = false;
			exit = true;
		}
	}
	
	/// <summary>
	/// Mirror of endScene: it stops once alpha reaches 0.99 and snaps it to 1, leaving the menu
	/// fully opaque.
	/// </summary>
	public virtual void startScene()
	{
		fadeToBlack();
		if(alphaValue >= .99f)
		{
			alphaValue = 1;
			sceneStarting = false;
		}
	}
	
	public virtual void fadeToClear()
	{
		alphaValue = Mathf.Lerp(alphaValue, 0, fadeSpeed * Time.deltaTime);
	}
	
	public virtual void fadeToBlack()
	{
		alphaValue = Mathf.Lerp(alphaValue, 1, fadeSpeed * Time.deltaTime);
	}
	
	/// <summary>
	/// Restores the saved scenery, weather and clouds from GameSettings; without that object the
	/// fields keep their current values and tempSettings stays unset.
	/// </summary>
	public virtual void resetViews()
	{
		gameSettings = GameObject.Find("GameSettings");
		if(gameSettings != null)
		{
			tempSettings = (Settings)(gameSettings.GetComponent("Settings"));
			sceneryIndex = tempSettings.selectedScenery;
			weatherIndex = tempSettings.selectedWeather;
			// The markers move to the restored choices, at the rows and icons of the buttons in OnGUI.
			valY = new float[] {0.397f, 0.46f, 0.524f}[weatherIndex];
			cloudy = tempSettings.selectedClouds;
			valorX = cloudy == 1 ? 3.2f : 0.895f;
		}
	}
	
	/// <summary>
	/// Wraps around, so with three sceneries index 0 goes to 2; moveRight wraps 2 back to 0.
	/// </summary>
	public virtual void moveLeft()
	{
		if (sceneryIndex == 0)
		{
			sceneryIndex = sceneries.Length - 1;
		}
		else
		{
			sceneryIndex--;
		}
	}
	
	public virtual void moveRight()
	{
		if (sceneryIndex == sceneries.Length - 1)
		{
			sceneryIndex = 0;
		}
		else
		{
			sceneryIndex++;
		}
	}
	
	/// <summary>
	/// Unity can call OnGUI several times per frame for layout and repaint; GUI.Button returns true
	/// only on the event where the click completes.
	/// </summary>
	public virtual void OnGUI()
	{
		float rel = 0.397f;
		float relClouds = 0.46f;
		float relSun = 0.524f;
		SceneryInfo comp;
		
		float alpha = alphaValue;
		Color myCollor = GUI.color;
		myCollor.a = alpha;
		GUI.color = myCollor;
		// A lower depth draws this GUI above other OnGUI scripts that use a higher depth.
		GUI.depth = -200;
		// Only these four textures are checked; when any is missing, nothing below is drawn and
		// the error is logged on every OnGUI call.
		if ((!btnBackSmallTexture) || (!btnSelectTexture) || (!btnArrowLeftTexture) || (!btnArrowRightTexture))
		{
			Debug.LogError("Please assign a texture on the inspector");
		}
		else
		{
			// This if guards only the left-arrow statement; the right arrow and Back below run
			// whatever the index.
			if(sceneryIndex>0)
				if (GUI.Button(new Rect(0 + btnArrowLeftTexture.width * sizeDifference / 3, Screen.height * 0.4f, btnArrowLeftTexture.width * sizeDifference, btnArrowLeftTexture.height * sizeDifference), btnArrowLeftTexture, labelStyleTitle)){
					if(sceneryIndex>0){
						// The move is delegated to SwipeControl rather than calling this class's
						// moveLeft.
						imageSwipe.moveLeft();
					}
				}

				if (sceneryIndex < sceneries.Length - 1)
				if (GUI.Button(new Rect(Screen.width - btnArrowRightTexture.width*sizeDifference*4/3, Screen.height * 0.4f, btnArrowRightTexture.width * sizeDifference, btnArrowRightTexture.height * sizeDifference), btnArrowRightTexture, labelStyleTitle))
				{
					if(sceneryIndex<sceneries.Length-1){
						imageSwipe.moveRight();
					}
					
				}

				// Back only starts the fade-out; no settings are written.
				if (GUI.Button(rectBack, btnBackSmallTexture, labelStyle))
				{
					audio.PlayOneShot(clickSound);
					sceneFinishing = true;
				}
				
			// Read once per OnGUI for the purchase check and the text labels below.
			comp = (SceneryInfo)(sceneries[sceneryIndex].GetComponent("SceneryInfo"));
			// The three weather buttons are invisible hit areas over rows at 0.397, 0.46 and 0.524
			// of screen height; valY moves the drawn selector to the chosen row, whose screen y the
			// scenery keeps.
			if (GUI.Button(new Rect(Screen.width / 2 + (weatherSelector.width * sizeDifference * valX) - (weatherSelector.width * sizeDifference * 3 / 2), Screen.height * rel - (weatherSelector.height * sizeDifference / 2), weatherSelector.width * sizeDifference * difference * 4, weatherSelector.height * sizeDifference * 2), blankTexture, labelStyleWhite))
				{
					weatherIndex = 0;
					// posSelector stores the chosen row's pixel y, and valY moves the drawn marker
					// to the same row.
					comp.posSelector = (int)(Screen.height * rel);
					valY = 0.397f;
				}
				if (GUI.Button(new Rect(Screen.width / 2 + (weatherSelector.width * sizeDifference * valX) - (weatherSelector.width * sizeDifference * 3 / 2), Screen.height * relClouds - (weatherSelector.height * sizeDifference / 2), weatherSelector.width * sizeDifference * difference * 4, weatherSelector.height * sizeDifference * 2), blankTexture, labelStyleWhite))
				{
					weatherIndex = 1;
					comp.posSelector = (int)(Screen.height * relClouds);
					valY = 0.46f;
				}
				if (GUI.Button(new Rect(Screen.width / 2 + (weatherSelector.width * sizeDifference * valX) - (weatherSelector.width * sizeDifference * 3 / 2), Screen.height * relSun - (weatherSelector.height * sizeDifference / 2), weatherSelector.width * sizeDifference * difference * 4, weatherSelector.height * sizeDifference * 2), blankTexture, labelStyleWhite))
				{
					weatherIndex = 2;
					comp.posSelector = (int)(Screen.height * relSun);
					valY = 0.524f;
				}

				// Cloudy icon: it moves the clouds marker to the right-hand position at valorX
				// 3.2.
				if (GUI.Button(new Rect(Screen.width / 2 + (cloudyTexture.width * sizeDifference * 3.5f), Screen.height * heightWeather, cloudyTexture.width * sizeDifference, cloudyTexture.height * sizeDifference), cloudyTexture, labelStyleWhite))
				{ 
					cloudy = 1; //Si
					valorX = 3.2f;
				}
				if (GUI.Button(new Rect(Screen.width / 2 + (cloudyTexture.width * sizeDifference), Screen.height * heightWeather, sunnyTexture.width * sizeDifference, sunnyTexture.height * sizeDifference), sunnyTexture, labelStyleWhite))
				{
					cloudy = 0;  //No
					valorX = 0.895f;
				}
				// Select is offered only for purchased sceneries, and it writes all three choices
				// through tempSettings before fading out.
				if(comp.purchased){
					if (GUI.Button(rectSelectAircraft, btnSelectTexture, labelStyle))
					{
						audio.PlayOneShot(clickSound);
						tempSettings.setScenery(sceneryIndex);
						tempSettings.setWeather(weatherIndex);
						tempSettings.setClouds(cloudy);
						sceneFinishing = true;
					}
					// The two labels share the Select button's rect; the TOP and BOTTOM styles
					// stack the words on two lines.
					GUI.Label(rectSelectAircraft, "Select", labelStyleCustomTOP);
					GUI.Label(rectSelectAircraft, "Scenery", labelStyleCustomBOTTOM);
				
				}
				if(!comp.purchased){
					// With billX -2.33, x = W/2 + 1.165 × scaled width, which puts the billboard
					// right of centre; billY -3.57 likewise pushes it below the quarter-height
					// line.
					GUI.DrawTexture(new Rect(Screen.width / 2 - (forSaleBillboard.width * sizeDifference / 2) * billX, Screen.height / 4 - (forSaleBillboard.height * sizeDifference / 2) * billY, forSaleBillboard.width * sizeDifference, forSaleBillboard.height * sizeDifference), forSaleBillboard, ScaleMode.ScaleToFit, true, 0);
					GUI.DrawTexture(new Rect(Screen.width - (priceTexture.width * sizeDifference / 2) * 3.75f, Screen.height / 4 - (priceTexture.height * sizeDifference / 2) * -4.6f, priceTexture.width * sizeDifference, priceTexture.height * sizeDifference), priceTexture, ScaleMode.ScaleToFit, true, 0);
				}
			// Selector marker drawn at valY, so it shows whichever weather row was last chosen or
			// restored.
			GUI.DrawTexture(new Rect(Screen.width / 2 + weatherSelector.width * sizeDifference * valX , Screen.height * valY, weatherSelector.width * sizeDifference * difference, weatherSelector.height * sizeDifference), weatherSelector, ScaleMode.ScaleToFit, true, 0);
				
				
				GUI.Label(rectTexto, comp.text, labelStyleSmall);
				GUI.Label(rectSceneryTitle, comp.sceneryName, labelStyleWhite);
				GUI.Label(rectBack, "Back", labelStyle);
				GUI.DrawTexture(new Rect(Screen.width / 2 , Screen.height * heightText, settingsTexture.width * sizeDifference, settingsTexture.height * sizeDifference), settingsTexture, ScaleMode.ScaleToFit, true, 0);
				// Clouds marker, positioned by valorX to sit under the chosen cloudy or sunny
				// icon.
				GUI.DrawTexture(new Rect(Screen.width / 2 + cloudsTexture.width * sizeDifference * valorX, Screen.height * valorY, cloudsTexture.width * sizeDifference, cloudsTexture.height * sizeDifference), cloudsTexture, ScaleMode.ScaleToFit, true, 0);
				GUI.Label(rectTitle, "Scenery menu", labelStyleTitle);
			
			}
	}
	
}
