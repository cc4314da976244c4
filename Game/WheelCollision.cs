using UnityEngine;

/// <summary>
/// Makes this wheel's sphere collider a trigger and reports its contacts to AircraftAnimations on
/// the hierarchy root.
/// </summary>
public  class WheelCollision : MonoBehaviour
{
    private GameObject aircraft;
    public AircraftAnimations temp;
	void  Start (){
        aircraft = gameObject.transform.root.gameObject;
        temp = (AircraftAnimations) aircraft.GetComponent("AircraftAnimations");
        SphereCollider vColisionador = (SphereCollider) gameObject.GetComponent("SphereCollider");
        vColisionador.enabled = true;
        // A trigger is needed so OnTriggerEnter and OnTriggerExit are sent instead of physics
        // contacts.
        vColisionador.isTrigger = true;
    }
    //Detección de la entrada de los objetos que están en la hierarchy, aquellos que pueden detectar colisiones
    //y que son hijos del avión
	void  OnTriggerEnter ( Collider theCollision  ){
        // Skipped when the root has no AircraftAnimations.
        if (temp != null)
            temp.childCollisionEnter(gameObject, theCollision);

    }

    // Detección de salida de los objetos que están en la hierarchy, aquellos que pueden detectar colisiones y que son hijos del avión
	void  OnTriggerExit ( Collider theCollision  ){
        if (temp != null)
            temp.childCollisionExit(gameObject, theCollision);

    }
}
