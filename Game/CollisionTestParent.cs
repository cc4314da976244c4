/*
 * The same forwarding of trigger events to AircraftAnimations, except the component sits on the
 * direct parent and is looked up once in Start.
 */
using UnityEngine;

public  class CollisionTestParent : MonoBehaviour
{
    public GameObject grandParent;
    public AircraftAnimations temp;
    public bool initialized;
	void  Start (){
        if (!initialized)
        {
            // Start runs only once, so if the lookup fails here, initialized stays false and every
            // event is dropped.
            grandParent = transform.parent.gameObject;
            if (grandParent != null)
            {
                temp = (AircraftAnimations) grandParent.GetComponent("AircraftAnimations");
                initialized = true;
            }
        }
    }
	/// <summary>
	/// Passes itself along so the receiver can tell which child was hit.
	/// </summary>
	void  OnTriggerEnter ( Collider theCollision  ){
        if (initialized)
        {
            temp.childCollisionEnter(gameObject, theCollision);
        } //if(initialized)
    }

	void  OnTriggerExit ( Collider theCollision  ){
        if (initialized)
        {
            temp.childCollisionExit(gameObject, theCollision);
        } //if(initialized)
    }
}
