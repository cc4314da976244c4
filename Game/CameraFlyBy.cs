/*
 * Chase camera. Once initialize has been given the aircraft object, Update turns thisCamera to
 * face that object every frame. LateUpdate tracks its distance and calls ResetPosition once the
 * distance exceeds threshold. ResetPosition puts the camera at a fixed offset along the object's
 * own forward, right and up axes.
 */
using UnityEngine;

public  class CameraFlyBy : MonoBehaviour
{
	public Transform followObject;
	private Vector3 locate;
	public float moveFollowZ = 10;
	public float moveFollowY = 10;
	public float moveFollowX = 10;
	public Transform thisCamera;
	public int test = 200;
	public int threshold = 250;
	public float Dif;
	public float valorcico = 300;
	public float valor;
	public float dist;
	public float previousDist;
	public Transform originalCameraPosition;
	public Vector3 difference;
	public bool initialized;
    public AudioSource source;
    public AircraftAnimations animationPropPitch;
    public float dopplerEffect = 0.3f;
    public float valorTemp;

	/// <summary>
	/// Must be called before anything happens.
	/// </summary>
	public virtual void  initialize ( GameObject obj  ){
		// followObject has to be set before ResetPosition, which reads the object's position and
		// axes. Update and LateUpdate stay idle until initialized is set at the end.
		followObject = obj.transform;
        animationPropPitch = (AircraftAnimations)obj.GetComponent("AircraftAnimations");
		
		// x is applied along forward, y along right and z along up: 100 ahead, 20 right and 20 up.
		difference.x = 100;
		difference.y = 20;
		difference.z = 20;
		ResetPosition();
		initialized = true;
	}

	void  Start (){
    }

	void  Update (){
        if (initialized)
        {
            // Each frame, LookRotation of the vector toward the target aims the camera's forward
            // at the aircraft.
            Vector3 relativePos = followObject.position - thisCamera.position;
            Quaternion rotation = Quaternion.LookRotation(relativePos);
            thisCamera.rotation = rotation;

        } //if(initialized)
    }

    void LateUpdate()
    {
        if (initialized)
        {
            // Saving the last distance before recomputing it lets a shrinking gap be told apart
            // from a growing one.
            previousDist = dist;
            Dif = Mathf.Abs(Mathf.Abs(thisCamera.position.z) - Mathf.Abs(followObject.position.z));
            dist = Vector3.Distance(followObject.position, thisCamera.position);
            if (previousDist > dist)
            {
            } //if (previousDist > dist)
            else if ((previousDist < dist) && (previousDist != 0) && (previousDist != dist) && gameObject.camera.enabled)
            {
            } //else if (previousDist<dist)

            // After a reset the camera sits about 104 units away, since sqrt(100²+20²+20²) ≈
            // 103.9. It stays put until the aircraft is more than 250 away, then jumps ahead of it
            // again.
            if (dist > threshold)
				ResetPosition();
        
        } //if(initialized)
    
    }

    /// <summary>
    /// este método cambia la posición de la cámara cuando el avión se cae. 
    /// Puede servir para cuando salga del escenario, o 
    /// algo así.
    /// </summary>
	public virtual void  ResetPosition (){
        locate = followObject.position;

		thisCamera.position = followObject.position + followObject.forward * difference.x + followObject.right * difference.y + followObject.up * difference.z;
    }
}
