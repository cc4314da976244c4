/*
 * A Unity menu screen, drawn with immediate-mode GUI, that fades its contents and offers four
 * buttons: return to the main menu, open aircraft selection, open scenery selection, or load the
 * next scene to fly. Update drives a small state machine. While sceneStarting is set, alpha eases
 * toward 1. After that, a set sceneFinishing eases it back toward 0 and raises exit. On exit, the
 * menu object picked by screenToLoad is activated and this one is deactivated. OnGUI applies
 * alphaValue to GUI.color, so everything it draws fades together.
 */
using UnityEngine;

public class CustomizeFlightMenu : MonoBehaviour {

	
	public AudioClip clickSound;
	/// <summary>
	/// GUI opacity from 0 to 1, which startScene and endScene snap to exactly 1 or 0 once it is
	/// within 0.01.
	/// </summary>
	public float alphaValue = 0f;
	public float fadeSpeed = 5f;
	public bool sceneStarting = false;
	public bool sceneFinishing = false;
	public bool exit= false;
	
	public Texture logoTexture;
	public Texture backgroundTexture;
	
	/// <summary>
	/// 1 means main menu, 2 aircraft menu and 3 scenery menu; -1 means none is chosen. Any other
	/// value on exit only deactivates this object.
	/// </summary>
	public int screenToLoad  = -1;
	
	public Camera cam;	
	public GUITexture guiTextureBackground;
	public Texture[] backgroundTextures;
	
	float sizeDifference;
	float sizeDifferenceBack;
	float sizeTexture;
	float screenHeight;
	
	public GameObject menuMain;	
	public GameObject menuAircraft;
	public GameObject menuScenery;
	
	public Texture btnFlyTexture;
	public Texture btnAircraftSelectTexture;
	public Texture btnScenerySelectTexture;
	public Texture btnTimeSelectTexture;
	public Texture btnBackTexture;
	public Texture blankTexture;
	
	public Texture settingsBoxTexture;
	
	public GUIStyle labelStyle;
	public GUIStyle labelStyleCustomTOP;
	public GUIStyle labelStyleCustomBOTTOM;
	public GUIStyle labelStyleCustomTOPWHITE;
	public GUIStyle labelStyleCustomBOTTOMWHITE;
	public GUIStyle labelStyleWhite;
	public GUIStyle labelStyleTitle;
	
	Rect rectBack;
	Rect rectAircraft;
	Rect rectScenery;
	Rect rectFly;
	Rect rectTitle;

		
	public virtual void Start() {
		// Scale factors relative to reference heights of 1600 and 1152 pixels; at 800 pixels high,
		// sizeDifference is 0.5, so the 63-point fonts become 31.
		sizeDifference = Screen.height/1600.0f;
		sizeDifferenceBack = Screen.height/1152.0f;
		
		labelStyle.fontSize = (int)(63*sizeDifference);
		labelStyleCustomTOP.fontSize = (int)(63*sizeDifference);
		labelStyleCustomBOTTOM.fontSize = (int)(63*sizeDifference);
		labelStyleCustomTOPWHITE.fontSize = (int)(63*sizeDifference);
		labelStyleCustomBOTTOMWHITE.fontSize = (int)(63*sizeDifference);
		labelStyleWhite.fontSize = (int)(63*sizeDifference);
		
		labelStyle.contentOffset = new Vector2(labelStyle.contentOffset.x * sizeDifference, labelStyle.contentOffset.y*sizeDifference);
		labelStyleCustomTOP.contentOffset = new Vector2(labelStyleCustomTOP.contentOffset.x *sizeDifference, labelStyleCustomTOP.contentOffset.y*sizeDifference);
		labelStyleCustomBOTTOM.contentOffset = new Vector2(labelStyleCustomBOTTOM.contentOffset.x *sizeDifference, labelStyleCustomBOTTOM.contentOffset.y*sizeDifference);
		labelStyleCustomTOPWHITE.contentOffset = new Vector2(labelStyleCustomTOPWHITE.contentOffset.x *sizeDifference, labelStyleCustomTOPWHITE.contentOffset.y*sizeDifference);
		labelStyleCustomBOTTOMWHITE.contentOffset = new Vector2(labelStyleCustomBOTTOMWHITE.contentOffset.x *sizeDifference, labelStyleCustomBOTTOMWHITE.contentOffset.y*sizeDifference);
		labelStyleWhite.contentOffset = new Vector2(labelStyleWhite.contentOffset.x *sizeDifference, labelStyleWhite.contentOffset.y*sizeDifference);
		
		screenHeight = Screen.height;
		
		sizeTexture = btnFlyTexture.width*sizeDifference;
		
			// Left column, all sized from btnBackTexture: Back, Aircraft and Scenery sit 1.3, 2.4
			// and 3.5 button heights above the bottom, so rows are 1.1 heights apart. Fly mirrors
			// Back at the right edge with the same quarter-width margin.
			rectBack = new Rect(btnBackTexture.width*sizeDifference/4, Screen.height - btnBackTexture.height*sizeDifference*1.3f, btnBackTexture.width*sizeDifference, btnBackTexture.height*sizeDifference);
			rectAircraft  = new Rect(btnBackTexture.width*sizeDifference/4, Screen.height - btnBackTexture.height*sizeDifference*2.4f, btnBackTexture.width*sizeDifference, btnBackTexture.height*sizeDifference);
			rectScenery  = new Rect(btnBackTexture.width*sizeDifference/4, Screen.height- btnBackTexture.height*sizeDifference*3.5f, btnBackTexture.width*sizeDifference, btnBackTexture.height*sizeDifference);
			rectFly = new Rect(Screen.width - btnBackTexture.width*sizeDifference*5/4, Screen.height- btnBackTexture.height*sizeDifference*1.3f, btnBackTexture.width*sizeDifference, btnBackTexture.height*sizeDifference);
		
	}
	
	public virtual void Update () {
		
		// Rebuilt every frame so it follows the current Screen.width; subtracting a negative term
		// places x at 1.58 button heights right of the centre.
		rectTitle = new Rect(Screen.width /2 - btnBackTexture.height*sizeDifference*-1.58f, Screen.height*0.5f, btnBackTexture.width*sizeDifference, btnBackTexture.height*sizeDifference);

 			
		
 			if (sceneStarting)
				startScene();
			
			// The fade-out waits until any fade-in has finished.
			if (sceneFinishing && sceneStarting==false)
				endScene();
			
			if (exit)
			{
				// Cleared before the switch so the hand-off runs only once.
				exit = false;
				switch (screenToLoad)
				{
				case 1:
						menuMain.SetActive(true);
						// The target menu's own fade-in starts because its sceneStarting is set
						// here.
						MainMenu mainmenu = (MainMenu)menuMain.GetComponent("MainMenu");
						mainmenu.sceneStarting = true;
					break;
				case 2:
						menuAircraft.SetActive(true);
						MenuSelectAircraft aircraftmenu = (MenuSelectAircraft)menuAircraft.GetComponent("MenuSelectAircraft");
						aircraftmenu.resetViews();
						aircraftmenu.sceneStarting = true;
					break;
				case 3:
						menuScenery.SetActive(true);
						MenuSelectScenery scenerymenu = (MenuSelectScenery)menuScenery.GetComponent("MenuSelectScenery");
						scenerymenu.resetViews();
						scenerymenu.sceneStarting = true;
					break;
				}
				screenToLoad = -1;
				// Deactivating this object stops its Update and OnGUI until another menu
				// reactivates it.
				gameObject.SetActive(false);
			}
	}
	
	public virtual void endScene () {
		fadeToClear();
		// Lerp only approaches its target, so without this threshold alpha would never reach 0.
		// With fadeSpeed 5 at 60 fps, t is about 0.083, so each frame removes about 8% of the
		// remaining alpha.
		if (alphaValue > 0.01f)
			return;
		alphaValue = 0;
		sceneFinishing = false;
		exit = true;
	}
	
	public virtual void startScene () {
		fadeToBlack();
		if (alphaValue < 0.99f)
			return;
		alphaValue = 1;
		sceneStarting = false;
	}
	
	public virtual void fadeToClear () {
		// If fadeSpeed times deltaTime is 1 or more, Lerp clamps t to 1 and the alpha jumps
		// straight to the target.
		alphaValue = Mathf.Lerp(alphaValue,0,fadeSpeed*Time.deltaTime);
	}
	
	public virtual void fadeToBlack () {
		alphaValue = Mathf.Lerp(alphaValue,1,fadeSpeed*Time.deltaTime);
	}
	
	/// <summary>
	/// Forwards the reset to both selection menus.
	/// </summary>
	public virtual void resetViews () {
		MenuSelectAircraft aircraftmenu = (MenuSelectAircraft)menuAircraft.GetComponent("MenuSelectAircraft");
		aircraftmenu.resetViews();
		MenuSelectScenery scenerymenu = (MenuSelectScenery)menuScenery.GetComponent("MenuSelectScenery");
		scenerymenu.resetViews();
	}
	
	public virtual void OnGUI () {
		// GUI.color is copied, given the fade alpha, and written back, so everything drawn
		// afterwards uses that opacity.
		float tempAlphaValue = alphaValue;
		Color tempColor = GUI.color;
		tempColor.a = tempAlphaValue;
	
		GUI.color = tempColor;
		
		// The background is centred horizontally, anchored to the top, and scaled by
		// sizeDifferenceBack.
		GUI.DrawTexture (new Rect(Screen.width/2 - (backgroundTexture.width*sizeDifferenceBack/2), 0, backgroundTexture.width*sizeDifferenceBack, backgroundTexture.height*sizeDifferenceBack),backgroundTexture);
		
		// Clicking only starts the fade-out; Update performs the switch later. A second click
		// during the fade replaces screenToLoad.
		if (GUI.Button(rectBack,btnBackTexture,labelStyle)) {
			sceneFinishing = true;
			screenToLoad = 1;
			audio.PlayOneShot(clickSound);
		}
		
		if (GUI.Button(rectAircraft,btnAircraftSelectTexture,labelStyle)) {
			audio.PlayOneShot(clickSound);
			sceneFinishing = true;
			screenToLoad = 2;
		}		
		if (GUI.Button(rectScenery,btnScenerySelectTexture,labelStyle)) {
			audio.PlayOneShot(clickSound);
			sceneFinishing = true;
			screenToLoad = 3;
		}
		if (GUI.Button(rectFly,btnFlyTexture,labelStyle)) {
			audio.PlayOneShot(clickSound);
			// Loads the following build index immediately, with no fade.
			Application.LoadLevel(Application.loadedLevel+1);
		}
		
		
		// Labels are drawn over the button rects after the buttons; the TOP and BOTTOM styles
		// split each caption into two lines within one rect.
		GUI.Label(rectBack, "Back", labelStyle);
		GUI.Label(rectAircraft, "Select", labelStyleCustomTOP);
		GUI.Label(rectAircraft, "Aircraft", labelStyleCustomBOTTOM);
		GUI.Label(rectScenery, "Select", labelStyleCustomTOP);
		GUI.Label(rectScenery, "Scenery", labelStyleCustomBOTTOM);
		GUI.Label(rectFly, "FLY", labelStyleCustomTOPWHITE);
		GUI.Label(rectFly, "NOW!", labelStyleCustomBOTTOMWHITE);
				
		GUI.Label(rectTitle, "Flight Menu", labelStyleTitle);
	}
	
	public virtual void Main () {
	}
}
