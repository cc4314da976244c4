/*
 * Runs the main menu. On start it scales fonts, label offsets and button rectangles to the screen
 * height, and it hands over straight to the customize menu when the stored settings ask for that.
 * OnGUI draws the background and three buttons using the alpha in alphaValue. Settings and
 * Customize set screenToLoad and start a fade-out, while Fly picks a random setup and loads the
 * next level at once. Update drives the fades each frame. When endScene reaches zero it sets exit,
 * so the next Update activates the chosen menu and disables this one.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour {
 // VARIABLES
   /*TEXTURES*/
    public AudioClip clickSound;
    /// <summary>
    /// Alpha applied to GUI.color in OnGUI, where 1 is fully shown and 0 is hidden. startScene
    /// drives it up and endScene drives it down.
    /// </summary>
    public float alphaValue = 1.0f;
    public float fadeSpeed = 5;
    public bool sceneStarting = false;
    public bool sceneFinishing = false;
    public bool exit = false;
    public Texture logoTexture;
    public Texture backgroundTexture;
    /// <summary>
    /// 1 opens the settings menu and 2 the customize menu; -1 means none. It is read only when exit
    /// is set, and it is reset to -1 afterwards.
    /// </summary>
    public int screenToLoad = -1;
    public Camera cam;
    public GUITexture guiTextureBackground;
    public Texture[] backgroundTextures;
    private float sizeDifference;
    private float sizeDifferenceBack;
    private float sizeTexture;
    private float screenHeight;
    
  /*OTHERS*/ 
    public GameObject gameSettings;
    public GameObject[] aircraft;
    public GameObject[] scenery;
    public Texture btnFlyNowTexture;
    public Texture btnFlyNowTexturePressed;
    public Texture btnCustomizeTexture;
    public Texture btnSettingsTexture;
    public Texture blankTexture;
    public GameObject menuCustomize;
    public GameObject menuSettings;
    public GUIStyle labelStyle;
    public GUIStyle labelStyleCustomTOP;
    public GUIStyle labelStyleCustomBOTTOM;
    public GUIStyle labelStyleCustomTOPWHITE;
    public GUIStyle labelStyleCustomBOTTOMWHITE;
    public GUIStyle labelStyleWhite;
    public GUIStyle labelStyleTitle;
    public AudioClip MyAudio;
    private Rect rectSettings;
    private Rect rectCustomize;
    private Rect rectCustomizeText;
    private Rect rectFly;
    private Rect rectTitle;
    /// <summary>
    /// Passed to GUI.depth. Lower depth values are drawn on top of higher ones.
    /// </summary>
    int val = 10;

    void Start () {
        System.GC.Collect();
     /*SCREENSIZE*/
        sizeDifference = Screen.height / 1600f;//V
        sizeDifferenceBack = Screen.height / 1152f;//V
        labelStyle.fontSize=(int)(63*sizeDifference);
        labelStyleCustomTOP.fontSize=(int)(63*sizeDifference);
        labelStyleCustomBOTTOM.fontSize=(int)(63*sizeDifference);
        labelStyleCustomTOPWHITE.fontSize=(int)(63*sizeDifference);
        labelStyleCustomBOTTOMWHITE.fontSize=(int)(63*sizeDifference);
        labelStyleWhite.fontSize=(int)(63*sizeDifference);
        labelStyleTitle.fontSize=(int)(84*sizeDifference);
        // Each style's content offset is scaled on x and then on y. Start runs once per component,
        // so the scaling is not repeated when the menu is reactivated.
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
        screenHeight = Screen.height;     
        sizeTexture = btnFlyNowTexture.width * sizeDifference;         

    /* Settings Check */
        gameSettings =GameObject.Find("GameSettings");
        Settings settings = null;
        if (gameSettings!=null)settings = (Settings)gameSettings.GetComponent("Settings");
        // defaultOption 1 skips this menu: it is disabled, and the customize menu is shown with a
        // new background and its fade-in started. Start still runs to its end in this call, so the
        // audio and button rectangles below are set up too.
        if (settings != null && settings.defaultOption==1){
            gameObject.SetActive(false);
            menuCustomize.SetActive(true);
            TextureResolution texRes = (TextureResolution)guiTextureBackground.GetComponent("TextureResolution");
            texRes.NewBackground(backgroundTextures[0]);
            CustomizeFlightMenu customizeFlightMenuCtrl = (CustomizeFlightMenu)menuCustomize.GetComponent("CustomizeFlightMenu");
            customizeFlightMenuCtrl.resetViews();
            customizeFlightMenuCtrl.sceneStarting = true;
        }
    /* Sound off when disabled */
    AudioSource audio = (AudioSource)cam.GetComponent ("AudioSource");
    if (settings != null  && settings.soundEnabled == false) audio.mute = true;
    audio.Play();

    /*ShowPosition Fittings*/
        rectSettings = new Rect(Screen.width/2-screenHeight/32*6-(btnSettingsTexture.height* sizeDifference), Screen.height-btnFlyNowTexture.height * sizeDifference*1.3f, btnSettingsTexture.width * sizeDifference, btnSettingsTexture.height * sizeDifference);                    
        rectCustomize = new Rect(Screen.width/2-btnSettingsTexture.height* sizeDifference/2, Screen.height-btnFlyNowTexture.height * sizeDifference*1.3f, btnSettingsTexture.width * sizeDifference, btnSettingsTexture.height * sizeDifference);                    
        rectFly = new Rect(Screen.width/2+screenHeight/32*6, Screen.height-btnFlyNowTexture.height * sizeDifference*1.3f, btnSettingsTexture.width * sizeDifference, btnSettingsTexture.height * sizeDifference);                    
    } 
    void Update () {
        // Recomputed each frame, unlike the button rectangles set once in Start. Subtracting the
        // negative factor places the title 1.7 scaled button heights right of centre, at 48% of
        // the screen height.
        rectTitle = new Rect(Screen.width/2-(btnSettingsTexture.height* sizeDifference) * -1.7f, Screen.height * 0.48f, btnSettingsTexture.width * sizeDifference, btnSettingsTexture.height * sizeDifference);                       
        rectCustomizeText = new Rect(Screen.width/2-btnSettingsTexture.height* sizeDifference/2, Screen.height-btnFlyNowTexture.height * sizeDifference*1.28f, btnSettingsTexture.width * sizeDifference, btnSettingsTexture.height * sizeDifference);                    

     // FADE IN - OUT
        if (sceneStarting) startScene();
        if (sceneFinishing && !sceneStarting) endScene();

        // SCREEN MENU CHOOSER - Menus-Loader/ optionMenu - In game menu
        if(exit){
            exit = false;
            switch(screenToLoad)
            {                     
                // Unlike case 2, the settings menu also gets resetViews before its fade-in starts.
                case 1:
                menuSettings.SetActive(true);
                SettingsMenu setting = (SettingsMenu)menuSettings.GetComponent("SettingsMenu");
                setting.resetViews();
                setting.sceneStarting = true;
                break;

                case 2:
                menuCustomize.SetActive(true);
                CustomizeFlightMenu customize = (CustomizeFlightMenu)menuCustomize.GetComponent("CustomizeFlightMenu");
                customize.sceneStarting = true;
                break;
            }
            screenToLoad = -1;
            // Disabling stops Update and OnGUI here until another menu reactivates this object.
            gameObject.SetActive(false);
        }
    }
    public void endScene(){
        fadeToClear();
        // Start pre menu or next
        if(alphaValue <= 0.01f){
            alphaValue = 0;
            sceneFinishing = false;
            exit = true;
        }
    }

    
    public void startScene(){
        fadeToBlack();
        // Same snap as endScene, but towards 1; until it happens, Update ignores any pending
        // fade-out.
        if(alphaValue >= 0.99f){
            alphaValue = 1;
            sceneStarting = false;
        }
    }
    
    public void fadeToClear(){
        // Frame-rate dependent easing: alpha moves fadeSpeed*deltaTime of the remaining way. With
        // fadeSpeed 5 and a 0.02 s frame, 0.5 becomes 0.45, and a fade from 1 passes 0.01 after
        // about 44 frames.
        alphaValue = Mathf.Lerp(alphaValue, 0, fadeSpeed * Time.deltaTime);
    }
    
    public void fadeToBlack(){
        alphaValue = Mathf.Lerp(alphaValue, 1, fadeSpeed * Time.deltaTime);
    }
    

    public void OnDestroy(){

    }
    public void OnGUI(){
        GUI.depth = val;
    
        float alpha = alphaValue;
        Color col = GUI.color;
        col.a = alpha;
        GUI.color = col;  
       // The background is scaled by height against 1152 pixels and centred horizontally. Its
       // sides fall off screen when the scaled width exceeds Screen.width.
       GUI.DrawTexture(new Rect(Screen.width/2-backgroundTexture.width *sizeDifferenceBack/2, 0, backgroundTexture.width *sizeDifferenceBack, backgroundTexture.height *sizeDifferenceBack), backgroundTexture);

       
        // SETTINGS BUTTON
        if(GUI.Button(rectSettings, btnSettingsTexture, labelStyle)){
            audio.PlayOneShot(clickSound);
            sceneFinishing = true;
            screenToLoad= 1;
        }
        // CUSTOMIZE BUTTON
        if(GUI.Button(rectCustomize, btnCustomizeTexture, labelStyle)){
            audio.PlayOneShot(clickSound);
            sceneFinishing = true;
            screenToLoad= 2;
        }
        // FLY BUTTON
        if(GUI.Button(rectFly, btnFlyNowTexture, labelStyle)){
            audio.PlayOneShot(clickSound);
            // Settings are updated first, so the random choices are in place before the next level
            // in build order loads. No fade is run.
            randomize(); //In case -> change playerplane so it is random each startup
            Application.LoadLevel(Application.loadedLevel+1);
        }       

        // Labels are drawn after the buttons over the same rectangles, so the text sits on top of
        // the button textures. Customize and Fly draw two words on one rectangle through paired
        // TOP and BOTTOM styles.
        GUI.Label(rectSettings, "Settings", labelStyle);
        GUI.Label(rectCustomizeText, "Customize", labelStyleCustomTOP);
        GUI.Label(rectCustomizeText, "Flight", labelStyleCustomBOTTOM);
        GUI.Label(rectFly, "FLY", labelStyleCustomTOPWHITE);
        GUI.Label(rectFly, "NOW", labelStyleCustomBOTTOMWHITE);   
        GUI.Label(rectTitle, "Main Menu", labelStyleTitle);  
    }


    public void randomize()
    {
        // Without a GameSettings object, as Start allows, there is nothing to randomize.
        if (gameSettings == null) return;
        // Nothing changes unless randomFlight is on. Each while loop keeps drawing indices until
        // it hits a purchased entry.
        Settings settings = (Settings)gameSettings.GetComponent("Settings");
        if (settings.randomFlight){
            bool isFound = false;
            int index;
            AircraftInfoC aircraftToPick = null;
            SceneryInfo sceneryToPick = null;

            while (!isFound){
                // Random.Range with int arguments leaves out the upper bound, so for 3 aircraft
                // the index is 0, 1 or 2.
                index = Random.Range(0, aircraft.Length);
                aircraftToPick = (AircraftInfoC)aircraft[index].GetComponent("AircraftInfoC");
                if (aircraftToPick.purchased){
                    settings.setAircraft(index);
                    isFound=true;
                }
            }
            isFound = false;
                        
            while (!isFound){
                index = Random.Range(0, scenery.Length);
                sceneryToPick = (SceneryInfo)scenery[index].GetComponent("SceneryInfo");
                if (sceneryToPick.purchased){
                    settings.setScenery(index);
                    isFound=true;
                }
            }
            // Weather and livery depend on the picks above. Their indices are drawn within the
            // chosen scenery's texture count and the chosen aircraft's texture count.
            index = Random.Range(0, sceneryToPick.sceneryTextures.Length);
            settings.setWeather(index);

            // Clouds or none, drawn like the picks above: an index of 0 or 1.
            index = Random.Range(0, 2);
            settings.setClouds(index);
            
            index = Random.Range(0, aircraftToPick.aircraftTextures.Length);
            settings.setLivery(index);
        }
    }
}
