/*
 * Draws the in-flight left-side overlay with Unity's immediate-mode GUI, handles its buttons, and
 * runs the fuel gauge. initialize() must run after Start(), because Start() computes
 * sizeDifference and initialize() uses it to size the button, fuel and joystick rectangles. Each
 * frame, Update() refills the tank when the aircraft is stopped on a wheel contact, and OnGUI()
 * burns fuel and handles the pause, camera, instrument and map buttons. OnGUI() also draws the
 * altimeter, fuel and stall needles. Pausing stops the aircraft, mutes the propeller, disables the
 * joysticks and camera scripts, and hands control to the pause menu by deactivating this object.
 * Hiding or showing the menu tweens the button rectangles through the MoveButton* callbacks.
 */
using System;
using UnityEngine;

[Serializable]
public class GameMenuLeft : MonoBehaviour
{
	//Menú de la Izquierda del Juego (Controles de Juego, Pausa, Mapa, Cámaras e Instrumentación)
	
	//Variables modificadas desde el inspector
	public GameObject menuJoystick;
	public bool cameraChangeDisabled;
	public GameObject message;
	public GameObject aircraft;
	public GameObject changeCameras;
	public ChangeCamerasFINAL changeCamScript;
	public Settings gameSet;
	public bool tutorialActive;
	public bool accelEnabled;
	public Texture areaJoyTexture;
	public Texture openTexture;
	public Texture closeTexture;
	public Texture openCloseButton;
	public Texture pauseIcon;
	public Texture mapIcon;
	public Texture instrumentIcon;
	public Texture cameraIcon;
	public Texture fuelBack;
	public Texture fuelNeedle;
	/// <summary>
	/// Needle angle in degrees, kept in step with fuelQuantity by 130 * fuel / 100 - 65: 100 gives
	/// 65, 50 gives 0 and 20 gives -39.
	/// </summary>
	private int fuelAngle = 65; //65, -65
	private Vector2 pivotPointFuel;
	/// <summary>
	/// Tank level from 0 to 100, lowered one unit at a time in OnGUI and set back to 100 by the
	/// refill in Update.
	/// </summary>
	private float fuelQuantity = 100;
	public Texture altimeterTexture;
	public Texture needleBigTexture;
	public Texture needleSmallTexture;
	public Texture stallmeterTexture;
	public Texture stallNeedleTexture;
	public GameObject menuPause;
	public GameObject menuGameRight;
	public GameManager gameMan;
	public bool mapEnabled;
	public bool instrumentationEnabled;
	public bool enableLeftMenu = true;
	public Camera mapCamera;
	public Radar radarCamera;
	private float bigNeedleAltRot;
	private Vector2 pivotPointBigNeedleAlt;
	private float smallNeedleAltRot;
	private Vector2 pivotPointSmallNeedleAlt;
	private float needleStallRot;
	private Vector2 pivotPointNeedleStall;
	/// <summary>
	/// Scale factor for textures and fonts relative to a 1600-pixel-high screen. It stays 0 until
	/// Start runs, so rectangles built from it before then have zero size.
	/// </summary>
	private float sizeDifference;
	/// <summary>
	/// Unless a name says Width, these percentages are fractions of Screen.height, so the layout
	/// keeps its proportions on any aspect ratio.
	/// </summary>
	private float joystickAreaSizePct = 0.190625f;
	private float joystickAreaHeightPct = 0.665625f; //Para que esté a 1/3 del borde inferior
	private float leftMarginPct = 0.012f;
	private float iconHeightPct = 0.085625f;
	private float pauseIconHeightPct = 0.27875f;
	private float cameraIconHeightPct = 0.36875f;
	private float instruIconHeightPct = 0.46f;
	private float mapIconHeightPct = 0.55125f;
	private Rect rectOpenCloseButton;
	private Rect rectOpenCloseButtonOpen;
	private Rect rectOpenCloseButtonClosed;
	private Rect rectPause;
	private Rect rectCamera;
	private Rect rectInstru;
	private Rect rectMap;
	private Rect rectPauseOpen;
	private Rect rectCameraOpen;
	private Rect rectInstruOpen;
	private Rect rectMapOpen;
	private Rect rectPauseClosed;
	private Rect rectCameraClosed;
	private Rect rectInstruClosed;
	private Rect rectMapClosed;
	private Rect rectAltitudeUnits;
	private Rect rectAltitudeTexture;
	private Rect rectSmallNeedle;
	private Rect rectBigNeedle;
	private Rect rectFuelNeedle;
	private Rect rectStallTexture;
	private Rect rectStallNeedle;
	private Rect rectStallText;
	private Rect rectFuelBack;
	private float instruHeightPct = 0.05f;
	/// <summary>
	/// Fraction of Screen.width, unlike its neighbours; the altimeter sits this far in from the
	/// left edge and the stall meter this far in from the right edge.
	/// </summary>
	private float instruWidthPct = 0.2741f;
	private float intruSizePct = 0.2375f;
	private float needleWidthPct = 0.027f;
	/// <summary>
	/// Degrees of needle turn per unit of height: 0.36 * 1000 = 360, so the big altimeter needle
	/// turns once every 1000 units and the small one once every 10000.
	/// </summary>
	private float height2Degrees = 0.36f;
	public float heightAdjustment;
	public float startingHeight;
	private Matrix4x4 defaultMatrix;
	private Rect rectJoystickArea;
	private Rect rectCalibrateArea;
	public GUIStyle labelStyle;
	/// <summary>
	/// Speed thresholds for the stall meter, in the units OnGUI feeds it (velocity magnitude times
	/// 1.94). The needle moves in a different linear segment below red, below yellow and below
	/// green.
	/// </summary>
	public float redLimit = 62;
	public float yellowLimit = 110;
	public float greenLimit = 210;
	/// <summary>
	/// Needle angles reached at redLimit, yellowLimit and greenLimit; calculateStallRates derives
	/// the segment slopes and offsets from them.
	/// </summary>
	private float redAngle = 37.8f;
	private float yellowAngle = 103.3f;
	private float greenAngle = 237;
	/// <summary>
	/// Slopes and offsets of the three segments. The defaults equal what calculateStallRates yields
	/// for the default limits, and initialize recomputes them so inspector changes to the limits
	/// take effect.
	/// </summary>
	private float redStallRate = 0.6096f;
	private float yellowStallRate = 1.3645f;
	private float greenStallRate = 1.337f;
	private float cYellow = -46.8f;
	private float cGreen = -43.77f;
	public float speed;
	public iTween.EaseType easeType;
	public bool enabledJoysticks = true;
	/// <summary>
	/// Time since the last fuel tick and when that tick happened; OnGUI burns fuel only once more
	/// than 12 seconds have passed.
	/// </summary>
	public float markTimer;
	public float markTimerPrevious;
	/// <summary>
	/// Time since the last call to toggleDynamics; a refill needs more than 5 seconds of it.
	/// </summary>
	public float pauseTimer;

	public float pauseTimerPrevious;
	public bool initialized;
	public Rigidbody body;
	public bool sleeping;
	public Vector3 savedVelocity;
	public Vector3 savedAngularVelocity;
	private SmallRadar radar;
	/// <summary>
	/// Map button cycle position: 0, 1, 2, then back to 0. The pause button resets it to 0.
	/// </summary>
	private int mapState;
	public ModifiedJoystick joy;
	private AircraftAnimations tempScr;
	
	/// <summary>
	/// Drops every reference held by this component when it is destroyed.
	/// </summary>
	public void OnDestroy()
	{
		menuJoystick = null;
		message = null;
		aircraft = null;
		changeCameras = null;
		changeCamScript = null;
		gameSet = null;
		areaJoyTexture = null;
		openTexture = null;
		closeTexture = null;
		openCloseButton = null;
		pauseIcon = null;
		mapIcon = null;
		instrumentIcon = null;
		cameraIcon = null;
		fuelBack = null;
		fuelNeedle = null;
		altimeterTexture = null;
		needleBigTexture = null;
		needleSmallTexture = null;
		stallmeterTexture = null;
		stallNeedleTexture = null;
		menuPause = null;
		menuGameRight = null;
		gameMan = null;
		mapCamera = null;
		radarCamera = null;
		labelStyle = null;
		body = null;
		radar = null;
		joy = null;
		tempScr = null;
	}
	
	/// <summary>
	/// Wires this menu to the given aircraft and the scene objects, builds the button, needle-pivot
	/// and joystick rectangles, and sets initialized so Update starts working. Call it after Start,
	/// because it reads sizeDifference.
	/// </summary>
	public virtual void initialize(GameObject obj)
	{
		//Preparando comunicación con el aeroplano
		
		aircraft = obj;
		
		//Preparando comunicación con la configuración
		GameObject tempObj = GameObject.Find("GameSettings");
		// GameSettings may be absent; gameSet then stays null, and every units check falls back to
		// feet.
		if(tempObj != null)
			gameSet = (Settings)tempObj.GetComponent("Settings");
		
		//Preparando comunicación con el gameManager
		GameObject gameManagerObj;
		// The GameManager object is dereferenced without a check, so the scene must contain an
		// object with that name.
		gameManagerObj = GameObject.Find("GameManager");
		gameMan = (GameManager)gameManagerObj.GetComponent("GameManager");
		
		//Preparando comunicación con el script de cambio de contenido dentro del mapCamera
		radarCamera = (Radar)mapCamera.GetComponent("Radar");
		
		//Preparando comunicación con el script de cambio de cámaras
		changeCamScript = (ChangeCamerasFINAL)changeCameras.GetComponent("ChangeCamerasFINAL");
		
		//Configuración inicial de rectángulos
		rectOpenCloseButtonOpen = new Rect(pauseIcon.width * sizeDifference + (Screen.height * leftMarginPct), 
											(Screen.height / 2) - closeTexture.height * sizeDifference,
											(closeTexture.width * sizeDifference) * 3, 
											closeTexture.height * sizeDifference);
		// The button starts in its open position, to the right of the pause icon column.
		rectOpenCloseButton = rectOpenCloseButtonOpen;
		
		// Closed position: at the left margin, with the same vertical centre as the open position.
		rectOpenCloseButtonClosed = new Rect(Screen.height * leftMarginPct, 
											(Screen.height / 2) - closeTexture.height * sizeDifference,
											(openTexture.width * sizeDifference) * 3, 
											openTexture.height * sizeDifference);
		
		rectPause = new Rect(Screen.height * leftMarginPct, Screen.height * pauseIconHeightPct, 
							Screen.height * iconHeightPct, Screen.height * iconHeightPct);
		rectCamera = new Rect(Screen.height * leftMarginPct, Screen.height * cameraIconHeightPct, 
							Screen.height * iconHeightPct, Screen.height * iconHeightPct);
		rectInstru = new Rect(Screen.height * leftMarginPct, Screen.height * instruIconHeightPct, 
							Screen.height * iconHeightPct, Screen.height * iconHeightPct);
		rectMap = new Rect(Screen.height * leftMarginPct, Screen.height * mapIconHeightPct, 
							Screen.height * iconHeightPct, Screen.height * iconHeightPct);
		//Hacia la izquierda
		rectPauseOpen = rectPause;
		// The open-position copies keep the layout positions so showMenu can tween back to them
		// after the live rectangles have moved.
		rectCameraOpen = rectCamera;
		rectInstruOpen = rectInstru;
		rectMapOpen = rectMap;
		//Nueva posición
		rectPauseClosed = new Rect(0 - Screen.height * iconHeightPct, Screen.height * pauseIconHeightPct, 
							Screen.height * iconHeightPct, Screen.height * iconHeightPct);
		// Each closed rectangle keeps its row but sits one icon size left of x = 0, so it ends
		// fully off screen. On a 1000-pixel-high screen the icons are 85.6 pixels square and end
		// at x = -85.6.
		rectCameraClosed = new Rect(0 - Screen.height * iconHeightPct, Screen.height * cameraIconHeightPct, 
							Screen.height * iconHeightPct, Screen.height * iconHeightPct);
		rectInstruClosed = new Rect(0 - Screen.height * iconHeightPct, Screen.height * instruIconHeightPct, 
							Screen.height * iconHeightPct, Screen.height * iconHeightPct);
		rectMapClosed = new Rect(0 - Screen.height * iconHeightPct, Screen.height * mapIconHeightPct, 
							Screen.height * iconHeightPct, Screen.height * iconHeightPct);
		
		//Configurar los pivotes para las rotaciones de las agujas
		pivotPointBigNeedleAlt.x = (Screen.width * instruWidthPct) + (Screen.height * intruSizePct / 2);
		// Both altimeter needles pivot at the centre of the square altimeter face built in Start.
		pivotPointBigNeedleAlt.y = (Screen.height * instruHeightPct) + (Screen.height * intruSizePct / 2);
		
		pivotPointSmallNeedleAlt.x = (Screen.width * instruWidthPct) + (Screen.height * intruSizePct / 2);
		pivotPointSmallNeedleAlt.y = (Screen.height * instruHeightPct) + (Screen.height * intruSizePct / 2);
		
		// The fuel needle pivots at the horizontal screen centre, halfway down the scaled fuel
		// background.
		pivotPointFuel.x = (Screen.width / 2);
		pivotPointFuel.y = (Screen.height * instruHeightPct) + (fuelBack.height * sizeDifference / 2);
		
		// Stall pivot: the right-anchored meter's left edge plus half its size, which is the
		// centre of rectStallTexture.
		pivotPointNeedleStall.x = (Screen.width - Screen.width * instruWidthPct - Screen.height * intruSizePct) + Screen.height * intruSizePct / 2;
		pivotPointNeedleStall.y = (Screen.height * instruHeightPct) + (Screen.height * intruSizePct / 2);
		
		// Gets overwritten in OnGUI before each use; this just gives it a starting value.
		defaultMatrix  = GUI.matrix; // Copia simple de la matriz
		
		calculateStallRates();
		
		//Configuración para iniciar la gráfica de los joysticks
		rectJoystickArea = new Rect(Screen.height * leftMarginPct, Screen.height * joystickAreaHeightPct, 
							Screen.height * joystickAreaSizePct, Screen.height * joystickAreaSizePct);
		// The calibrate button is 0.75 times the joystick area's size, pinned to the bottom-left
		// corner with the left margin as its bottom gap. With a 1000-pixel-high screen it is about
		// 143 pixels square at y ≈ 845.
		rectCalibrateArea = new Rect(Screen.height * leftMarginPct, Screen.height - Screen.height * joystickAreaSizePct * 0.75f - Screen.height * leftMarginPct, 
							Screen.height * joystickAreaSizePct * 0.75f, Screen.height * joystickAreaSizePct * 0.75f);
		
		joy = (ModifiedJoystick)menuJoystick.GetComponent("ModifiedJoystick");
		// Passes the joystick's screen area and the scaled background size to the joystick so its
		// touch area matches what is drawn here.
		joy.externalStart(rectJoystickArea, areaJoyTexture.width * sizeDifference, areaJoyTexture.height * sizeDifference);
		
		//Preparando comunicación con el rigidbody del aeroplano
		body = (Rigidbody)aircraft.GetComponent("Rigidbody");
		
		//Preparando comunicación con el script de animaciones del aeroplano
		tempScr = (AircraftAnimations)aircraft.GetComponent("AircraftAnimations");
		
		// Update skips all of its work until this flag is set.
		initialized = true;	
	}
	
	/// <summary>
	/// Computes the screen scale and builds the instrument rectangles that do not move. With an
	/// 800-pixel-high screen, sizeDifference is 0.5 and the font size is 26.
	/// </summary>
	public virtual void Start()
	{
		//Calculamos el cambio de tamaño efectivo
		sizeDifference = Screen.height / 1600f;
		labelStyle.fontSize = (int)(52 * sizeDifference);
		// The inspector offset is scaled one axis at a time; each step rebuilds the Vector2 from
		// the current value.
		labelStyle.contentOffset = new Vector2(labelStyle.contentOffset.x * sizeDifference, labelStyle.contentOffset.y);
		labelStyle.contentOffset = new Vector2(labelStyle.contentOffset.x, labelStyle.contentOffset.y * sizeDifference);
		
		//Configurar componente de radar
		radar = (SmallRadar)gameObject.GetComponent("SmallRadar");
		
		//Rectángulos estáticos
		rectAltitudeUnits = new Rect(Screen.width * instruWidthPct, (Screen.height * instruHeightPct) + (Screen.height * intruSizePct) * 0.6f, 
										Screen.height * intruSizePct, Screen.height * intruSizePct);
		rectAltitudeTexture = new Rect(Screen.width * instruWidthPct, Screen.height * instruHeightPct, 
							Screen.height * intruSizePct, Screen.height * intruSizePct);
		// Each needle is centred horizontally on the dial centre. Its top sits at centre minus
		// height plus half its width, so the pivot lies half a needle width above the bottom end,
		// and the needle turns about that point.
		rectSmallNeedle = new Rect((Screen.width * instruWidthPct) + (Screen.height * intruSizePct / 2) - (needleSmallTexture.width * sizeDifference / 2), 
					(Screen.height * instruHeightPct) + (Screen.height * intruSizePct / 2) - (needleSmallTexture.height * sizeDifference)
					+ (needleSmallTexture.width * sizeDifference / 2), 
					needleSmallTexture.width * sizeDifference, needleSmallTexture.height * sizeDifference);
		rectBigNeedle = new Rect((Screen.width * instruWidthPct) + (Screen.height * intruSizePct / 2) - (needleBigTexture.width * sizeDifference / 2), 
					(Screen.height * instruHeightPct) + (Screen.height * intruSizePct / 2) - (needleBigTexture.height * sizeDifference)
					+ (needleBigTexture.width * sizeDifference / 2), 
					needleBigTexture.width * sizeDifference, needleBigTexture.height * sizeDifference);
		
		//Rect. Estáticos de stallmeter
		rectStallTexture = new Rect(Screen.width - Screen.width * instruWidthPct - Screen.height * intruSizePct, (Screen.height * instruHeightPct), Screen.height * intruSizePct, 
										Screen.height * intruSizePct);
		// Same placement as the altimeter needles, around the centre of the right-anchored stall
		// meter.
		rectStallNeedle = new Rect(Screen.width - Screen.width * instruWidthPct - Screen.height * intruSizePct / 2 - (stallNeedleTexture.width * sizeDifference / 2), 
					(Screen.height * instruHeightPct) + (Screen.height * intruSizePct / 2) - (stallNeedleTexture.height * sizeDifference)
					+ (stallNeedleTexture.width * sizeDifference / 2), 
					stallNeedleTexture.width * sizeDifference, stallNeedleTexture.height * sizeDifference);
		rectStallText = new Rect(Screen.width - Screen.width * instruWidthPct - Screen.height * intruSizePct, (Screen.height * instruHeightPct) + (Screen.height * intruSizePct), Screen.height * intruSizePct, 
										Screen.height * intruSizePct);
		//Rect. Estáticos de fuelmeter
		rectFuelNeedle = new Rect((Screen.width / 2) - (fuelNeedle.width * sizeDifference / 2),(Screen.height * instruHeightPct),
			fuelNeedle.width * sizeDifference, fuelNeedle.height * sizeDifference);
		
		// The fuel background and needle share the same top edge, centred on the screen's vertical
		// midline.
		rectFuelBack = new Rect((Screen.width / 2) - (fuelBack.width * sizeDifference / 2),(Screen.height * instruHeightPct),
			fuelBack.width * sizeDifference, fuelBack.height * sizeDifference);
	}
	
	/// <summary>
	/// Every frame after initialize, refills the tank when the aircraft is stopped on a wheel
	/// contact, and passes the height offset on to the joystick.
	/// </summary>
	public virtual void Update()
	{		
		if(initialized)
		{
			//Detectando si el avión está en contacto con el aeropuerto para recargar fuel automaticamente
			
			//Buscando objetos del aeropuerto
			GameObject[] tempObjects = null;
			// The wheel check below uses the aircraft's own flags, not the tag search result.
			// After the first refill, fuelQuantity is 100, so the remaining airports do nothing.
			tempObjects = GameObject.FindGameObjectsWithTag("Airport");
			
			//Contar el tiempo en que estamos despausados y en el suelo
			pauseTimer = Time.time - pauseTimerPrevious;
			
			//Por cada objeto verificar si está en contacto con el avión
			foreach(GameObject tempObject in tempObjects)
			{
				EnemyAI tempScrAi = (EnemyAI)tempObject.GetComponent("EnemyAI");
				
				// A refill needs all of these: a wheel contact, speed under 1, a tank not already
				// full, more than 5 seconds since launch, joysticks enabled (false while paused),
				// and more than 5 seconds since the last toggleDynamics call.
				if(tempScr.ruedaCenPista || tempScr.ruedaDerPista || tempScr.ruedaIzqPista)
					if(body.velocity.magnitude < 1)
						if(fuelQuantity < 100)
							if(Time.time > 5)
								if(enabledJoysticks)
									if(pauseTimer > 5)
						{
							fuelQuantity = 100;
							// Recomputes the needle angle from the new level; 100 gives 65
							// degrees.
							fuelAngle = (int)((((130 * fuelQuantity) / 100f) - 65));
							sendMessage("FUEL REFILLED.");
						}	
			}
			
			// Copied every frame so the joystick always sees the current height offset.
			joy.heightAdjustment = heightAdjustment;
		}
	}
	
	/// <summary>
	/// Records the time for the 5-second refill delay and clears the aircraft's PressP flag.
	/// </summary>
	public virtual void toggleDynamics()
	{
		//Guardando el tiempo para verificar más adelante en el método para el regreso a un alto válido
		pauseTimerPrevious = Time.time;
		
		// The flight model moves the aircraft itself and keeps its body kinematic, so it flies on
		// from its own state once its pause flag is cleared; the body is given no motion of its own.
		((Avion)aircraft.GetComponent("Avion")).PressP = false;
	}
	
	/// <summary>
	/// Flips the propeller audio between muted and unmuted, but only when the animation component
	/// exists and has sound enabled.
	/// </summary>
	public virtual void toggleAudio()
	{
		//Verificar si el audio está habilitado en general, de lo contrario se impide la manipulación del audio
		if(tempScr != null && tempScr.soundEnabled)
		{
			//Tomando el audio para el propeller
			AudioSource tempAudio = tempScr.audioPropeller;
			if(tempAudio != null && tempAudio.mute == true)
			{
				//Rehabilitar audio
				tempAudio.mute = false;
			} 
			else if(tempAudio != null && tempAudio.mute == false)
			{
				//Silenciar audio
				tempAudio.mute = true;
			}
		}
	}
	
	/// <summary>
	/// Shuts down the in-flight controls after a crash. It flips the propeller mute, hides the
	/// joystick on both menus, and deactivates the right menu and this object, so this script's
	/// Update and OnGUI stop running.
	/// </summary>
	public virtual void crashProtocol()
	{
		
		//Desactivar sonido
		if(tempScr != null && tempScr.soundEnabled)
		{
			toggleAudio();
		}
		
		//Deshabilitar elementos del juego
		//Deshabilitar joystick
		menuJoystick.SetActive(false);
		GameMenuRight rightMenuScr;
		rightMenuScr = (GameMenuRight)menuGameRight.GetComponent("GameMenuRight");
		rightMenuScr.toggleJoystick(false);
		//Deshabilitar menús
		menuGameRight.SetActive(false);
		// Deactivating this object must come last, because once it is inactive no further frames
		// run here.
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Flips enabledJoysticks and shows or hides the joystick object and the right menu's joystick
	/// together, so the two stay in step.
	/// </summary>
	public virtual void toggleJoysticks()
	{
		GameMenuRight tempScr;
		tempScr = (GameMenuRight)menuGameRight.GetComponent("GameMenuRight");
		
		if(enabledJoysticks == true)
		{
			menuJoystick.SetActive(false);
			tempScr.toggleJoystick(false);
			enabledJoysticks = false;
		}
		else
		{
			menuJoystick.SetActive(true);
			tempScr.toggleJoystick(true);
			enabledJoysticks = true;
		}
	}
	
	public virtual void toggleCameraScripts()
	{
		changeCamScript.toggleCamScripts();
	}
	
	/// <summary>
	/// Spawns a copy of the message prefab at the origin with identity rotation and has its
	/// MessageManager display the text.
	/// </summary>
	public virtual void sendMessage(string texto)
	{
		Vector3 tempPos;
		tempPos.x = 0;tempPos.y = 0;tempPos.z = 0;
		Quaternion tempQua;
		tempQua.x = 0;tempQua.y = 0;tempQua.z = 0;tempQua.w = 1;
		//Crear objeto
		GameObject tempMessage = (GameObject)GameObject.Instantiate(message, tempPos, tempQua);
		//Llenarlo de texto
		MessageManager tempMessScr = (MessageManager)tempMessage.GetComponent("MessageManager");
		tempMessScr.printMessage(texto);
	}
	
	/// <summary>
	/// Builds the height readout from aircraft y plus heightAdjustment. It uses meters when the
	/// settings say metric, and feet otherwise or when there are no settings.
	/// </summary>
	public virtual string returnHeight()
	{
		float height = aircraft.transform.position.y + heightAdjustment;
		int hInt;
		string stringInt;
		if(gameSet != null && gameSet.metricUnits == true)
		{
			// The int cast truncates toward zero, so 12.9 meters shows as 12.
			hInt = (int)height;
			stringInt = hInt.ToString() + " meters";
		}
		else
		{//Pies
			// Meters to feet: a height of 100 becomes 328 feet after truncation.
			height = height * 3.28084f;
			hInt = (int)height;
			stringInt = hInt.ToString() + " feet";
		}
		return stringInt;
	}
	
	/// <summary>
	/// Runs every GUI event. It burns fuel, handles the five buttons and the calibrate button, and
	/// draws the instruments when they are on and the map is off.
	/// </summary>
	public void OnGUI()
	{				
		//Calculando consumo de gasolina
		if(fuelQuantity > 0)
		{
			//Contador de 12 segundos
			markTimer = Time.time - markTimerPrevious;
			// Resetting markTimerPrevious makes each 12-second tick count once, however many GUI
			// events run per frame.
			if(markTimer > 12)
			{
				markTimerPrevious = Time.time;
				//desincrementar fuel de acuerdo a velocidad
				if(body.velocity.magnitude > 1)
				{
					fuelQuantity -= 1;
					// Fuel only burns while the aircraft moves faster than 1. A full tank lasts at
					// least 100 ticks, about 1200 seconds.
					fuelAngle = (int)((((130 * fuelQuantity) / 100f) - 65));
					// The exact equality holds because the level drops in whole units from 100, so
					// the warning shows once per descent.
					if(fuelQuantity == 20)
						sendMessage("LOW FUEL.");
					if(fuelQuantity <= 0)
						sendMessage("OUT OF FUEL!");
				}
			}
			// The joystick gets the level as a whole number.
			joy.fuelQuantity = (int)fuelQuantity;
		}
		
		// Each button needs the tutorial to be off. A click swaps the button texture and starts
		// the slide tweens.
		if(GUI.Button(rectOpenCloseButton, openCloseButton, labelStyle) && tutorialActive == false)
		{
			if(enableLeftMenu)
			{
				enableLeftMenu = false;
				openCloseButton = openTexture;
				hideMenu();
			}
			else
			{
				enableLeftMenu = true;
				openCloseButton = closeTexture;
				showMenu();
			}
		}
		
		//Joystick de fondo para control de Aeroplano
		if(accelEnabled == false)
		{
			GUI.DrawTexture(rectJoystickArea, areaJoyTexture, ScaleMode.ScaleToFit, true, 0);
		}
		
		//Boton para calibrar el acelerómetro
		if(accelEnabled == true)
		{
			GUI.DrawTexture(rectCalibrateArea, areaJoyTexture, ScaleMode.ScaleToFit, true, 0);
			if(GUI.Button(rectCalibrateArea, "Calibrate", labelStyle) && tutorialActive == false)
			{
				joy.calibrate();
			}
		}
		
		//Boton de pausa
		if(GUI.Button(rectPause, pauseIcon, labelStyle) && tutorialActive == false && gameMan.messagesEnabled == false)
		{
			// Pause sequence. The velocities are saved before the body is made kinematic, and the
			// map is switched off before the camera scripts are toggled.
			mapState = 0;
			
			//Guardando velocidades
			savedVelocity = body.velocity;//Conversion de velocidad en fuerza
			savedAngularVelocity = body.angularVelocity;
			
			//Pausa
			body.isKinematic = true;
			((Avion)aircraft.GetComponent("Avion")).PressP = true;
			
			//Si el mapa está activado, desactivar
			if(gameMan.messagesEnabled == true)
			{
				gameMan.messagesEnabled = false;
				gameMan.resetWorldObjects();
				gameMan.resetTerrainTextures();
			}
			
			if(mapEnabled == true)
				toggleMapCam();
			
			//Apagar el sonido
			toggleAudio();
			
			//Deshabilitar el radar
			if(mapEnabled == true)
				radarCamera.toggleRadar();
			
			//Deshabilitar joystick
			toggleJoysticks();
			//Deshabilitar scripts de cambio de cámaras
			toggleCameraScripts();
			
			//Habilitar el siguiente menú, deshabilitar el actual
			menuPause.SetActive(true);
			menuGameRight.SetActive(false);
			// Turning this object off hands input over to the pause menu and stops this OnGUI.
			gameObject.SetActive(false);
		}
		
		//Boton de cambio de cámara
		if(GUI.Button(rectCamera, cameraIcon, labelStyle) && tutorialActive == false && mapEnabled == false)
		{
			//Si el mapa está activado, desactivar
			if(gameMan.messagesEnabled == true)
			{
				gameMan.messagesEnabled = false;
				gameMan.resetWorldObjects();
				gameMan.resetTerrainTextures();
			}
			
			// Camera switching is blocked while the map is shown, and also when
			// cameraChangeDisabled is set.
			if(cameraChangeDisabled == false)
				//Cambiar cámara
				changeCamScript.nextCam();
		}
		
		//Boton de instrumentación
		if(GUI.Button(rectInstru, instrumentIcon, labelStyle) && tutorialActive == false)
		{
			//Si el mapa está activado, desactivar
			if(gameMan.messagesEnabled == true)
			{
				gameMan.messagesEnabled = false;
				gameMan.resetWorldObjects();
				gameMan.resetTerrainTextures();
			}
			
			// Instruments can only be switched on while the map is off. Any other press switches
			// them off.
			if(instrumentationEnabled == false && mapEnabled == false)
				instrumentationEnabled = true;
			else
				instrumentationEnabled = false;
		}
		
		//Boton de mapa
		if(GUI.Button(rectMap, mapIcon, labelStyle) && tutorialActive == false)
		{
			//Si el mapa está activado, desactivar
			if(gameMan.messagesEnabled == true)
			{
				gameMan.messagesEnabled = false;
				gameMan.resetWorldObjects();
				gameMan.resetTerrainTextures();
			}
			
			mapState++;
			if(mapState > 2)
				mapState = 0;
			// The cycle goes 1: radar on, 2: radar off and map toggled, 0: map toggled back. So
			// every full pass of three presses toggles the map twice.
			switch(mapState)
			{
				case 0:
					//Map Enabled
					toggleMapCam();
					break;
				case 1:
					//Radar Enabled
					radar.enabled = true;
					break;
				case 2:
					//Radar Disabled
					radar.enabled = false;
					toggleMapCam();
					break;
			}
		}
		
		//Fondo de Altímetro
		if(instrumentationEnabled == true && mapEnabled == false)
		{
			//Guardando matriz original para restaurarla después de las rotaciones
			defaultMatrix = GUI.matrix;
			
			// GUI.matrix is restored after every rotation; otherwise each later draw would inherit
			// the previous needle's rotation.
			GUI.DrawTexture(rectAltitudeTexture, altimeterTexture, ScaleMode.ScaleToFit, true, 0);
			
			//Aguja de detalle
			if(gameSet != null && gameSet.metricUnits == true)
				smallNeedleAltRot = ((aircraft.transform.position.y + heightAdjustment) / 10) * height2Degrees;
			else //feet
				smallNeedleAltRot = ((aircraft.transform.position.y + heightAdjustment) * 3.28084f / 10) * height2Degrees;
			
			// A height of 500 gives the big needle 180 degrees and the small needle 18 degrees.
			GUIUtility.RotateAroundPivot(smallNeedleAltRot, pivotPointSmallNeedleAlt);
			GUI.DrawTexture(rectSmallNeedle, needleSmallTexture, ScaleMode.ScaleToFit, true, 0);
			//Restaurando matrix
			GUI.matrix = defaultMatrix;
			
			//Texto de unidades
			if(gameSet != null && gameSet.metricUnits == true)
				GUI.Label(rectAltitudeUnits, "METERS", labelStyle);
			else
				GUI.Label(rectAltitudeUnits, "FEET", labelStyle);
			
			//Restaurando matrix
			GUI.matrix = defaultMatrix;
			
			//Aguja condensada
			if(gameSet != null && gameSet.metricUnits == true)
				bigNeedleAltRot = (aircraft.transform.position.y + heightAdjustment) * height2Degrees;
			else //feet
				bigNeedleAltRot = ((aircraft.transform.position.y + heightAdjustment) * 3.28084f) * height2Degrees;
			
			GUIUtility.RotateAroundPivot(bigNeedleAltRot, pivotPointBigNeedleAlt);
			GUI.DrawTexture(rectBigNeedle, needleBigTexture, ScaleMode.ScaleToFit, true, 0);
			//Restaurando matrix
			GUI.matrix = defaultMatrix;
			
			//Fuel meter
			GUI.DrawTexture(rectFuelBack, fuelBack, ScaleMode.ScaleToFit, true, 0);
			GUIUtility.RotateAroundPivot(fuelAngle, pivotPointFuel);
			GUI.DrawTexture(rectFuelNeedle, fuelNeedle, ScaleMode.ScaleToFit, true, 0);
			GUI.matrix = defaultMatrix;
			
			//Stall meter
			GUI.DrawTexture(rectStallTexture, stallmeterTexture, ScaleMode.ScaleToFit, true, 0);
			// Speed fed to the stall meter is the rigidbody velocity magnitude scaled by 1.94.
			speed = aircraft.rigidbody.velocity.magnitude * 1.94f;
			needleStallRot = calculateStallRot(speed);
			GUIUtility.RotateAroundPivot(needleStallRot, pivotPointNeedleStall);
			GUI.DrawTexture(rectStallNeedle, stallNeedleTexture, ScaleMode.ScaleToFit, true, 0);
			
		}
	}
	
	/// <summary>
	/// Flips mapEnabled and tells the camera script to switch views. Turning the map on also turns
	/// the instruments off, since both cannot show at once.
	/// </summary>
	public virtual void toggleMapCam()
	{
		if(mapEnabled == false)
		{
			mapEnabled = true;
			instrumentationEnabled = false;
		}
		else
			mapEnabled = false;
		
		changeCamScript.toggleMapCam();
	}
	
	/// <summary>
	/// Starts one iTween value tween per button toward its closed rectangle. Each tween starts from
	/// the current rectangle, so a reversal mid-slide continues smoothly.
	/// </summary>
	public virtual void hideMenu()
	{
		//Animar gameMenuLeft hacia la izquierda
		iTween.ValueTo(gameObject, iTween.Hash("from",rectOpenCloseButton,"to",rectOpenCloseButtonClosed,"onupdate","MoveButtonOpenClose",
			"easetype", easeType));
		iTween.ValueTo(gameObject, iTween.Hash("from",rectPause,"to",rectPauseClosed,"onupdate","MoveButtonPause",
			"easetype", easeType));
		iTween.ValueTo(gameObject, iTween.Hash("from",rectCamera,"to",rectCameraClosed,"onupdate","MoveButtonCamera",
			"easetype", easeType));
		iTween.ValueTo(gameObject, iTween.Hash("from",rectInstru,"to",rectInstruClosed,"onupdate","MoveButtonInstru",
			"easetype", easeType));
		iTween.ValueTo(gameObject, iTween.Hash("from",rectMap,"to",rectMapClosed,"onupdate","MoveButtonMap",
			"easetype", easeType));
	}
	
	/// <summary>
	/// Mirrors hideMenu, tweening each button back to the open rectangle saved in initialize.
	/// </summary>
	public virtual void showMenu()
	{
		//Animar gameMenuLeft hacia la derecha
		iTween.ValueTo(gameObject, iTween.Hash("from",rectOpenCloseButton,"to",rectOpenCloseButtonOpen,"onupdate","MoveButtonOpenClose",
			"easetype", easeType));
		iTween.ValueTo(gameObject, iTween.Hash("from",rectPause,"to",rectPauseOpen,"onupdate","MoveButtonPause",
			"easetype", easeType));
		iTween.ValueTo(gameObject, iTween.Hash("from",rectCamera,"to",rectCameraOpen,"onupdate","MoveButtonCamera",
			"easetype", easeType));
		iTween.ValueTo(gameObject, iTween.Hash("from",rectInstru,"to",rectInstruOpen,"onupdate","MoveButtonInstru",
			"easetype", easeType));
		iTween.ValueTo(gameObject, iTween.Hash("from",rectMap,"to",rectMapOpen,"onupdate","MoveButtonMap",
			"easetype", easeType));
	}
	
	/// <summary>
	/// These callbacks are named by string in the tweens, so renaming them stops the buttons from
	/// moving.
	/// </summary>
	public virtual void MoveButtonOpenClose(Rect newCoordinates)
	{
		rectOpenCloseButton = newCoordinates;
	}
	public virtual void MoveButtonPause(Rect newCoordinates)
	{
		rectPause = newCoordinates;
	}
	public virtual void MoveButtonCamera(Rect newCoordinates)
	{
		rectCamera = newCoordinates;
	}
	public virtual void MoveButtonInstru(Rect newCoordinates)
	{
		rectInstru = newCoordinates;
	}
	public virtual void MoveButtonMap(Rect newCoordinates)
	{
		rectMap = newCoordinates;
	}
	
	public virtual void toggleInstrumentation()
	{
		if(instrumentationEnabled == false)
			instrumentationEnabled = true;
		else
			instrumentationEnabled = false;
	}
	
	public virtual void toggleTutorial()
	{
		if(tutorialActive == false)
			tutorialActive = true;
		else
			tutorialActive = false;
	}
	
	/// <summary>
	/// Builds a piecewise-linear map from speed to needle angle through (0, 0), (62, 37.8), (110,
	/// 103.3) and (210, 237). With the defaults, the yellow slope is 65.5 / 48 ≈ 1.3646 with offset
	/// ≈ -46.8, and the green slope is 133.7 / 100 = 1.337 with offset -43.77.
	/// </summary>
	public virtual void calculateStallRates()
	{
		redStallRate = redAngle / redLimit;
		yellowStallRate = (yellowAngle - redAngle) / (yellowLimit - redLimit);
		cYellow = redAngle - (redLimit * yellowStallRate);
		greenStallRate = (greenAngle - yellowAngle) / (greenLimit - yellowLimit);
		cGreen = yellowAngle - (yellowLimit * greenStallRate);
	}
	
	/// <summary>
	/// From -100 up to redLimit uses the red slope. Below yellowLimit uses the yellow line, and
	/// below greenLimit the green line. Anything else pins the needle at 237. Speed 80 gives 80 *
	/// 1.3646 - 46.8 ≈ 62.4, and speed 150 gives 150 * 1.337 - 43.77 ≈ 156.8.
	/// </summary>
	public virtual float calculateStallRot(float speed)
	{		
		return (speed < -100 || speed >= redLimit) ? ((speed < redLimit || speed >= yellowLimit) ? 
			((speed < yellowLimit || speed >= greenLimit) ? 237 : (speed * greenStallRate) + cGreen) : 
			(speed * yellowStallRate) + cYellow) : (speed * redStallRate);
	}
}
