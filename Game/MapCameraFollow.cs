/*
 * Tracks a target on the horizontal plane. initialize records the X/Z offset from the target.
 * Update reapplies that offset while keeping this object's own height, and sets its yaw to the
 * target's yaw plus 180 while keeping its pitch and roll.
 */
using System;
using UnityEngine;

[Serializable]
public class MapCameraFollow : MonoBehaviour
{
    public GameObject target;
    public Vector3 original;
    public bool initialized;

    public void Start()
    {
    }

    public virtual void initialize(GameObject obj)
    {
        target = obj;
        original.x = this.transform.position.x - target.transform.position.x;
        original.z = this.transform.position.z - target.transform.position.z;
        initialized = true;
    }

    public virtual void Update()
    {
        if (initialized)
        {
            this.transform.position = new Vector3(
                target.transform.position.x + original.x,
                this.transform.position.y,
                target.transform.position.z + original.z);

            // Adding 180 points the object opposite the target's heading. For example, a target
            // yaw of 30 gives 210, and 200 gives 380, which is the same heading as 20.
            float targetYAngle = target.transform.rotation.eulerAngles.y + 180;
            var q = this.transform.rotation;
            var v = q.eulerAngles;
            v.y = targetYAngle;
            q.eulerAngles = v;
            this.transform.rotation = q;
        }
    }

    public void Main()
    {
    }
}
