/*
 * Forwards this object's trigger enter and exit events, together with itself, to the
 * AircraftAnimations component on its grandparent. That reference is looked up lazily in Update,
 * and events arriving before it is found are ignored.
 */
using UnityEngine;

public  class CollisionTest : MonoBehaviour
{
    public GameObject grandParent;
    public AircraftAnimations temp;
    public bool initialized;
	void  Update (){
        if (!initialized)
        {
            // Both parent levels must exist, or the parent.parent access fails.
            grandParent = transform.parent.parent.gameObject;
            if (grandParent != null)
            {
                temp = (AircraftAnimations) grandParent.GetComponent("AircraftAnimations");
                initialized = true;
            } //if (grandParent != null)
            // The sphere collider is enabled on the first Update pass, so trigger events can only
            // start after that pass.
            SphereCollider vColisionador = (SphereCollider) gameObject.GetComponent("SphereCollider");
            vColisionador.enabled = true;
        }//if (!initialized)
    }

	void  Start (){
    }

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
