/*
 * Holds the object at a fixed 3D offset from a target and copies the target's yaw. initialize
 * stores the offset, and LateUpdate reapplies it after the frame's Update calls have moved the
 * target.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowObject : MonoBehaviour
{
    public GameObject target;
    public Vector3 original;
    public bool mapCameraActive;
    public bool initialized;

    public virtual void OnDestroy()
    {
        target = null;
    }

    public virtual void initialize(GameObject obj)
    {
        target = obj;
        original.x = this.transform.position.x - target.transform.position.x;
        original.y = this.transform.position.y - target.transform.position.y;
        original.z = this.transform.position.z - target.transform.position.z;
        initialized = true;
    }

    public virtual void LateUpdate()
    {
        if (initialized)
        {
            this.transform.position = new Vector3(
                target.transform.position.x + original.x,
                target.transform.position.y + original.y,
                target.transform.position.z + original.z);

            // Only the Y Euler angle is copied. X and Z are kept from this object's current
            // rotation, so a tilted object stays tilted while it turns with the target.
            float targetYAngle = target.transform.rotation.eulerAngles.y;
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
