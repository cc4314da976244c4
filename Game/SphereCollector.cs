using UnityEngine;

[System.Serializable]
public class SphereCollector : MonoBehaviour {
	
	/// <summary>
	/// Replaced in Start by the GameManager component found on the scene object named
	/// "GameManager".
	/// </summary>
	public GameManager manager;
	public int pointsPerObject;
	public int pointsPerTime;
	public bool gate;
	public float gateRotation;
	public GameObject aircraft;
	public GameObject arrowUp;
	public GameObject arrowDown;
	
	public bool disableAnimation;

	public SphereCollector () {
		pointsPerObject = 1000;
		pointsPerTime = 5000;
	}
	
	public virtual void Start(){
		GameObject go = GameObject.Find("GameManager");
		manager = (GameManager)go.GetComponent("GameManager");
	}

	public virtual void Update () {
		// Arrows appear only once the vertical gap reaches 20 units, pointing the direction the
		// aircraft must move; a null aircraft skips all arrow updates.
		if(!gate && aircraft != null){
			if(transform.position.y < aircraft.transform.position.y){
				float distance = Mathf.Abs(transform.position.y - aircraft.transform.position.y);
				if(distance >= 20){
					arrowUp.SetActive(false);
					arrowDown.SetActive(true);
				}
				else{
					arrowUp.SetActive(false);
					arrowDown.SetActive(false);
				}
			}
			else{
				float distance = Mathf.Abs(transform.position.y - aircraft.transform.position.y);
				if(distance >= 20){
					arrowUp.SetActive(true);
					arrowDown.SetActive(false);
				}
				else{
					arrowUp.SetActive(false);
					arrowDown.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// If disableAnimation is set, stops the ArrowAnimationRot scripts on both arrows.
	/// </summary>
	public virtual void setAircraft(GameObject go){
		aircraft = go;
		if(disableAnimation){
			ArrowAnimationRot arrow = (ArrowAnimationRot) arrowUp.GetComponent("ArrowAnimationRot");
			arrow.enabled = false;
			arrow = (ArrowAnimationRot) arrowDown.GetComponent("ArrowAnimationRot");
			arrow.enabled = false;
		}
	}

	public virtual void OnTriggerEnter(Collider theCollision){
		// Only the object named "CollisionBox" scores.
		if(theCollision.gameObject.name == "CollisionBox"){
			manager.increaseScore(pointsPerObject);

			if(gate){
				float temp = 0;
				float localRotation = gateRotation;

				if(localRotation == 0){
		
					// 0.0174532925 converts degrees to radians; a roll of 60 gives 5000 × cos 60°
					// = 2500, while 120 gives a negative value clamped to 0.
					temp = pointsPerTime * Mathf.Cos(manager.aircraft.transform.localEulerAngles.z * 0.0174532925f);
					if(temp < 0) 
						temp = 0;

				}
				else if(localRotation == 90 || localRotation == 270){

					// Example: roll 270, gate 90 gives |270−180|−90 = 0, so the full 5000.
					temp = pointsPerTime * Mathf.Abs(Mathf.Cos((Mathf.Abs(manager.aircraft.transform.localEulerAngles.z - 180) - gateRotation) * 0.0174532925f));
		
				}
				else if(localRotation == 180){
		
					// Mirrors the 0 case: roll 180 gives −5000, kept and negated to 5000.
					temp = pointsPerTime * Mathf.Cos(manager.aircraft.transform.localEulerAngles.z * 0.0174532925f);
					if(temp > 0) 
						temp = 0;
					temp = temp * -1;
		
				}
	
				// Any other gateRotation leaves temp at 0; the cast truncates.
				int tempInt = (int)temp;
				manager.increaseScore(tempInt);
			}

			manager.reduceMissionObjects();
			Destroy(this.gameObject);
		}
	}
}
