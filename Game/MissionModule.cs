using UnityEngine;

/// <summary>
/// Builds the mission for the selected aircraft index (0 to 3) and decides each frame whether it is
/// finished.
/// </summary>
[System.Serializable]
public class MissionModule : MonoBehaviour {
	
	private bool missionEnabled;
	public bool missionFinished;
	public bool endMission;
	private Settings tempSettings;
	
	
	private GameManager gameManager;
	public int aircraftSelected;
	
	public GameObject aircraft;
	private GameObject airportA;
	private GameObject airportB;
	
	public GameObject[] missionPrefabs; //Holds different mission prefabs for each aircraft
	public UnityScript.Lang.Array missionObjectCollection = new UnityScript.Lang.Array(); //All mission objects of a given scenery are stored here
	public float timer;
	private AircraftAnimations tempScr;
	
	public void OnDestroy(){
		tempSettings = null;
		gameManager = null;
		aircraft = null;
		airportA = null;
		airportB = null;
		missionPrefabs = null;
		missionObjectCollection = null;
		tempScr = null;
	}
	
	public void Start () {
		GameObject objSettings = GameObject.Find("GameSettings");
		
		GameObject objGameManager = GameObject.Find("GameManager");
		// Throws if no GameManager object exists; Settings, unlike it, may be absent and then
		// aircraftSelected keeps its Inspector value.
		gameManager = (GameManager)objGameManager.GetComponent("GameManager");
				
		if(objSettings != null){
			tempSettings = (Settings)objSettings.GetComponent("Settings");
			aircraftSelected = tempSettings.selectedAircraft;
		}
	}
	
	/// <summary>
	/// Must be called before loadMission and before Update runs with a mission enabled, since both
	/// read aircraft and tempScr.
	/// </summary>
	public void setAircraft (GameObject go){
		aircraft = go;
		tempScr = (AircraftAnimations)aircraft.GetComponent("AircraftAnimations");
	}
	
	public void setAirports (GameObject objA, GameObject objB){
		airportA=objA;
		airportB=objB;
	}
	
	//First Mission Generation
	public void loadMission () {
		int tempAircraftSelected = aircraftSelected;
		
		if(tempAircraftSelected==0){ //COESSA 182
				
			//Create a trajectory between the two airports
			int distance = (int)((Vector2.Distance(new Vector2(airportA.transform.position.x, airportA.transform.position.z), new Vector2(airportB.transform.position.x, airportB.transform.position.z)))/1000); //Distancia en x z de los aeropuertos en 1000s
			
			Vector3 relativePosition = new Vector3(0,1000,0); //Posición relativa respecto a un objeto dado
			Quaternion rotationQuaternion = Quaternion.identity; //La rotación de los objetos de misión se deja igual
			
			// Dividing by distance+1 spaces the checkpoints evenly strictly between the airports;
			// with distance 3 they sit at 1/4, 2/4 and 3/4 of the way.
			float xDirection = (airportB.transform.position.x-airportA.transform.position.x)/(distance+1); //Distancia relativa
			float zDirection = (airportB.transform.position.z-airportA.transform.position.z)/(distance+1);
			
			GameObject tmpObj = null; //Almacena el objeto de misión que va a ser creado (El de en medio)
			SphereCollector sscTemp = null;
			
			for(int c = 1; c <= distance;c++){ //Se crean n objetos de misión de acuerdo a la distancia
				relativePosition = new Vector3((airportA.transform.position.x+(xDirection*c)), 1000, airportA.transform.position.z+(zDirection*c)); //La posicion relativa se calcula
				
				if(tempSettings != null){
					// Starting point 1 lowers the checkpoints by 1000 to ground level, matching
					// the lower start.
					if(tempSettings.startingPoint == 1)
						relativePosition.y -= 1000;
				}
				
				relativePosition = scramblePos(relativePosition); //Se desordena la posición
				
				tmpObj = (GameObject)Instantiate(missionPrefabs[0], relativePosition, rotationQuaternion); //Creamos	 el objeto
				sscTemp = (SphereCollector)tmpObj.GetComponent("SphereCollector"); //Se accede al Script del objeto de misión
				sscTemp.setAircraft(aircraft); //Se le asigna un aeroplano a cada objeto de misión
				missionObjectCollection.Push(tmpObj); //Se almacena el objeto
			}
			gameManager.missionObjectCollection=missionObjectCollection; //Se pasa la collección de objetos a la clase gameManager
			gameManager.scoreEnabled = true; //Se habilita el puntaje
			gameManager.currentObjectCounter = gameManager.missionObjectCollection.length; //Se obtiene el numero de objetos de la misión actual
			gameManager.startTime = (int)Time.time; //Se obtiene el tiempo actual y se guarda como tiempo inicial
			gameManager.timerActive = true; //Se activa el temporizador
			
		} else if(tempAircraftSelected==1){ //A320
			//Camera Changer
			GameObject cameraChanger = GameObject.Find("CameraChanger");
			ChangeCamerasFINAL ccScript = (ChangeCamerasFINAL)cameraChanger.GetComponent("ChangeCamerasFINAL");
			
			// Two calls advance two cameras from the current one; the lock below keeps the player
			// from leaving that view.
			ccScript.nextCam();
			ccScript.nextCam();
			
			GameObject objGMenuLeft = GameObject.Find("GameMenuLeft");
			GameMenuLeft gML = (GameMenuLeft)objGMenuLeft.GetComponent("GameMenuLeft");
			
			gML.cameraChangeDisabled = true;
			
			
			//Starting Position of Plane
			if(tempSettings != null){
				if(tempSettings.startingPoint == 1)
					aircraft.transform.position = aircraft.transform.position + new Vector3(2000, -200, 2850);    
				else
					aircraft.transform.position = aircraft.transform.position + new Vector3(2000, 800, 2850);
			}
			
			//Forces applied to plane on start
			Rigidbody rigBod = (Rigidbody)aircraft.GetComponent("Rigidbody");
			Vector3 force = new Vector3(-19.80049f, 10.18642f, -28.26993f);
			Vector3 torq = new Vector3 (0.02838948f, 0, -0.01988464f);
			// Impulse mode applies the whole push at once so the plane starts already moving.
			rigBod.AddForce(force, ForceMode.Impulse);
			rigBod.AddTorque(torq, ForceMode.Impulse);
			
			gameManager.missionObjectCollection=missionObjectCollection;
			gameManager.startTime = (int)Time.time;
			gameManager.timerActive = true;
			
		} else if(tempAircraftSelected==2){ //Bell 407
			
			// Checkpoints sit 600 above the player, or 400 below when starting from point 1.
			int upLift = 600; //Relative height comparing the player position and the spawn points
			//Adapting the height of the spawhning objects to the initial position of the player
			if(tempSettings != null){
				if(tempSettings.startingPoint == 1)
					upLift = -400;
			}
			
			//Posiciones relativas respecto del jugador
			Vector3 ps1 = new Vector3(3000, upLift, 3000);
			Vector3 ps2 = new Vector3(-3000, upLift, 3000);
			Vector3 ps3 = new Vector3(-3000, upLift, -3000);
			Vector3 ps4 = new Vector3(4000, upLift, -3000);
			
			Quaternion rotQuat = Quaternion.identity;
			
			GameObject tmpObj2;
			SphereCollector sscTemp2;
			
			//Posicionando objetos a partir de la posición del jugador
			tmpObj2 = (GameObject)Instantiate(missionPrefabs[0], (aircraft.transform.position+ps1), rotQuat);
			sscTemp2=(SphereCollector)tmpObj2.GetComponent("SphereCollector");
			sscTemp2.setAircraft(aircraft);
			missionObjectCollection.Push(tmpObj2);
			
			tmpObj2 = (GameObject)Instantiate(missionPrefabs[0], (aircraft.transform.position+ps2), rotQuat);
			sscTemp2=(SphereCollector)tmpObj2.GetComponent("SphereCollector");
			sscTemp2.setAircraft(aircraft);
			missionObjectCollection.Push(tmpObj2);
			
			tmpObj2 = (GameObject)Instantiate(missionPrefabs[0], (aircraft.transform.position+ps3), rotQuat);
			sscTemp2=(SphereCollector)tmpObj2.GetComponent("SphereCollector");
			sscTemp2.setAircraft(aircraft);
			missionObjectCollection.Push(tmpObj2);
			
			tmpObj2 = (GameObject)Instantiate(missionPrefabs[0], (aircraft.transform.position+ps4), rotQuat);
			sscTemp2=(SphereCollector)tmpObj2.GetComponent("SphereCollector");
			sscTemp2.setAircraft(aircraft);
			missionObjectCollection.Push(tmpObj2);
			
			gameManager.missionObjectCollection=missionObjectCollection;
			
			gameManager.scoreEnabled = true;
			gameManager.currentObjectCounter = gameManager.missionObjectCollection.length;
			
		}else if(tempAircraftSelected==3){
			Vector3 xyz = new Vector3(2000, 600, 2000);
			Vector3 xyzx = new Vector3(-2000, 600, 2000);
			Vector3 xyxy = new Vector3(-2400, 600, -1600);
			Vector3 zyx = new Vector3(1700, 600, -1700);
			Quaternion empty = Quaternion.identity;
			Vector3 gateRotation = new Vector3(-200, 50, -230);
			Vector3 tmpLocation = xyz+aircraft.transform.position;
			
			//Objeto 1
			missionObjectCollection.Push((GameObject)Instantiate(missionPrefabs[1], tmpLocation, empty));
			// Indices 0 to 3 assume the collection was empty before this mission; a leftover entry
			// would make these casts pick the wrong gate.
			GameObject temp = (GameObject)missionObjectCollection[0];
			temp.transform.Rotate((Vector3.right*-45),Space.Self);
			temp.transform.RotateAround(temp.transform.position, Vector3.forward, 90);
			
			Component[] sscTemp;
			sscTemp = temp.GetComponentsInChildren(typeof(SphereCollector));
			// Gate rotation is pushed into every SphereCollector child so each checkpoint inside
			// the gate knows the gate angle.
			foreach(SphereCollector o in sscTemp)
				o.gateRotation = 90;
			
			//Objeto 2
			tmpLocation = xyzx+aircraft.transform.position;
			missionObjectCollection.Push((GameObject)Instantiate(missionPrefabs[1], tmpLocation, empty));
			temp = (GameObject)missionObjectCollection[1];
			temp.transform.Rotate((Vector3.up*-45),Space.Self);
			temp.transform.RotateAround(temp.transform.position, Vector3.forward, 180);
			
			sscTemp = temp.GetComponentsInChildren(typeof(SphereCollector));
			foreach(SphereCollector o in sscTemp)
				o.gateRotation = 180;
			
			//Objeto 3
			tmpLocation = xyxy+aircraft.transform.position;
			missionObjectCollection.Push((GameObject)Instantiate(missionPrefabs[1], tmpLocation, empty));
			temp = (GameObject)missionObjectCollection[2];
			temp.transform.Rotate((Vector3.right*30),Space.Self);
			temp.transform.RotateAround(temp.transform.position, Vector3.forward, 270);
			
			sscTemp = temp.GetComponentsInChildren(typeof(SphereCollector));
			foreach(SphereCollector o in sscTemp)
				o.gateRotation = 270;
			
			//Objeto 4
			tmpLocation = zyx+aircraft.transform.position;
			missionObjectCollection.Push((GameObject)Instantiate(missionPrefabs[1], tmpLocation, empty));
			temp = (GameObject)missionObjectCollection[3];
			// The fourth gate gets no RotateAround and its children keep their default
			// gateRotation.
			temp.transform.Rotate((Vector3.up*45),Space.Self);
			
			gameManager.missionObjectCollection=missionObjectCollection;
			
			gameManager.scoreEnabled = true;
			gameManager.currentObjectCounter = gameManager.missionObjectCollection.length;
			
			GameObject[] airports;
			airports = GameObject.FindGameObjectsWithTag("Airport");
			
			foreach(GameObject airport in airports){
				// Untagging removes this airport from every later Airport search, including the
				// radar and the landing checks.
				if(airport.name == "catavientos")
					airport.tag = "Untagged";
			}
		}
		
		// Update checks nothing until this is set, so a mission is only judged after loadMission.
		missionEnabled = true;
	}
	
	public Vector3 scramblePos(Vector3 pos){ //Esta función es usada para asignar un factor random a las posiciónes de los objetos de misión cuando son creados
		// Casting a float to int truncates toward zero, so the offset is one of -3 to 3, never -4
		// or 4, and 0 is the most likely.
		int factorD = (int)Random.Range(-4.0f,4.0f);
		
		pos.x = (pos.x+(factorD*100));
		
		factorD = (int)Random.Range(-4.0f,4.0f);
		
		pos.y = (pos.y+(factorD*100));
		
		factorD = (int)Random.Range(-4.0f,4.0f);
		
		pos.z = (pos.z+(factorD*100));
		
		return pos;
	}
	
	
	public void destroyMissionObjects () { //Destruye los objetos de la misión actual antes de generar otra misión
		Object tempObj = null; //Objeto temporal tipo Object
		for(int c=0;c<missionObjectCollection.length;c++){
			// Destroyed Unity objects compare equal to null, so entries already collected are
			// skipped.
			if((missionObjectCollection[c] as Object) != null){ //Si el objeto no es nulo, se destruye
				tempObj = (Object)missionObjectCollection[c];
					Destroy(tempObj);
			}
		}
		missionObjectCollection.Clear(); //Se vacía el array que almacenaba anteriormente los objetos de la misión actual
	}
	
	public void Update () {
		// Each frame looks up the rigidbody and all Airport-tagged objects, so an airport untagged
		// at runtime no longer counts.
		if(missionEnabled){
			Rigidbody rigBd = (Rigidbody)aircraft.GetComponent("Rigidbody"); //Velocidad del plano
			
			GameObject[] airports; //Array que contiene todos los aeropuertos del escenario
			airports = GameObject.FindGameObjectsWithTag("Airport");
			
			switch(aircraftSelected){
				case 0: //COESSA 182
					EnemyAI sto;
					foreach(GameObject pes in airports){
						sto = (EnemyAI)pes.GetComponent("EnemyAI"); //Añade el script del aeropuerto para obtener información
						
						// Landing counts only at the destination airport, at under 1 unit/s, with
						// no message showing and a wheel on the runway.
						if(sto.airportB && sto.isClose){ //Si el aeropuerto es el final y el plano se encuentra cerca al aeropuerto final
							if(rigBd.velocity.magnitude >= 1){
							}
							else {
								if(gameManager.messagesEnabled){}
								else{
									if(tempScr.ruedaCenPista || tempScr.ruedaDerPista || tempScr.ruedaIzqPista){
										missionFinished = true;
									}
								}
							}
						}
					}
					break;
				case 1: //Airbus A320
					foreach(GameObject pes in airports){
						sto = (EnemyAI)pes.GetComponent("EnemyAI"); //Añade el script del aeropuerto para obtener información
						
						if(sto.isClose){ //Si el plano se encuentra cerca al Aeropuerto
						
							if(rigBd.velocity.magnitude >= 1){}
							else {
								// Ignores the first two seconds of play, when the plane may still
								// be at rest.
								if(Time.time <= 2.0f){}
								else{
									if(gameManager.messagesEnabled){}
									else{
										if(gameManager.currentObjectCounter==0){
											if(tempScr.ruedaCenPista || tempScr.ruedaDerPista || tempScr.ruedaIzqPista){
												missionFinished = true;
											}
										}
									}
								}
							}	
						}
					}
					break;
				case 2: //Bell 407
					foreach(GameObject pes in airports){
						sto = (EnemyAI)pes.GetComponent("EnemyAI"); //Añade el script del aeropuerto para obtener información
						
						if(sto.isClose){ //Si el plano se encuentra cerca al Aeropuerto
						
							if(rigBd.velocity.magnitude >= 1){}
							else {
								if(Time.time <= 2.0f){}
								else{
									if(gameManager.messagesEnabled){}
									else{
										if(gameManager.currentObjectCounter==0){
											if(tempScr.ruedaCenPista || tempScr.ruedaDerPista || tempScr.ruedaIzqPista){
												missionFinished = true;
											}
										}
									}
								}
							}	
						}	
					}
					break;
				case 3: //Mi28
					if(gameManager.currentObjectCounter==0){
						missionFinished = true;
					}
					break;
			}
		}
		// Keeps calling every frame once finished; endMission limits completedMission to a single
		// call.
		if(missionFinished)
			checkMissionEnd();
	}
	public void checkMissionEnd(){
		int tempAircraftSelected = aircraftSelected;
		
		switch(tempAircraftSelected){
			case 0:
			case 1:
			case 3:
				if(endMission==false){ //Si la misión no ha finalizado aún
					gameManager.completedMission(); //Se llama a la función en GameManager encargada de evaluar el desempeño del jugador
					endMission = true;
				}
				break;
			case 2:
				GameObject missionObj = missionPrefabs[0];
				SphereCollector temp = (SphereCollector)missionObj.GetComponent("SphereCollector");
				int pointsDue = temp.pointsPerObject;
				// Ends only when the score equals exactly one full set of points for all four
				// objects; any other score never ends the mission.
				if(gameManager.score == missionObjectCollection.length*pointsDue && endMission==false){
					gameManager.completedMission();
					endMission = true;
				}
				break;
		}
	}
}
