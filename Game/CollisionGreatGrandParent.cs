using UnityEngine;

/// <summary>
/// Forwards trigger events from this child to the AircraftAnimations on the hierarchy root.
/// </summary>
public  class CollisionGreatGrandParent : MonoBehaviour
{
    public GameObject grandParent;
    public AircraftAnimations temp;
    public bool initialized;
    void Update (){
        if (!initialized)
        {
            // Looked up in Update, not Start, and done once; events before this are dropped.
            grandParent = transform.root.gameObject;
            if (grandParent != null)
            {
                temp = (AircraftAnimations) grandParent.GetComponent("AircraftAnimations");
                initialized = true;

            } 

        }
    }
    void  Start (){
    }

    void  OnTriggerEnter ( Collider theCollision  ){
        if (initialized)
        {
            temp.childCollisionEnter(gameObject, theCollision);
        } //if(initialized)

    }
    // Detección de salida de los objetos que están en la hierarchy, aquellos que pueden detectar colisiones y que son hijos del avión
    void  OnTriggerExit ( Collider theCollision  ){
        if (initialized)
        {
            temp.childCollisionExit(gameObject, theCollision);
        } //if(initialized)

    }

}
