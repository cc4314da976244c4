/*
 * Moves the object with a target at a stored offset and swings it around the target as the target
 * turns about Y. Update applies the offset and then calls secondMethod. secondMethod rotates the
 * offset once the yaw change exceeds rotationRate, then rebases both the offset and the reference
 * yaw. firstMethod instead tilts the local Z angle by the negated yaw change.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowShadow : MonoBehaviour
{
    public GameObject target;
    public Vector3 original;
    public float localEulerThisOriginal;
    public float localEulerAvion;
    public float localEulerAvionOriginal;
    public float rotationRate = 0.5f;
    public bool initialized;

    public virtual void OnDestroy()
    {
        target = null;
    }

    public virtual void initialize(GameObject obj)
    {
        target = obj;
        original = this.transform.position - target.transform.position;
        localEulerThisOriginal = this.transform.localEulerAngles.z;
        localEulerAvionOriginal = target.transform.localEulerAngles.y;
        initialized = true;
    }

    public virtual void Update()
    {
        if (initialized)
        {
            this.transform.position = target.transform.position + original;
            secondMethod();
        }
    }

    public virtual void firstMethod()
    {
        localEulerAvion = (target.transform.localEulerAngles.y - localEulerAvionOriginal) * -1;
        var result = localEulerThisOriginal + localEulerAvion;

        if (Mathf.Abs(result) < 0.1f)
        {
            result = 0;
        }

        this.transform.localRotation = Quaternion.Euler(this.transform.localEulerAngles.x,
            this.transform.localEulerAngles.y, result);
    }

    public virtual void secondMethod()
    {
        localEulerAvion = target.transform.localEulerAngles.y - localEulerAvionOriginal;

        // Smaller changes accumulate against the old reference. For example, with a rate of 0.5
        // and turns of 0.3 per frame, nothing happens until the total reaches 0.6, and then the
        // object rotates by 0.6.
        if (Mathf.Abs(localEulerAvion) > rotationRate)
        {
            this.transform.RotateAround(target.transform.position, Vector3.up, localEulerAvion);
            localEulerAvionOriginal = target.transform.localEulerAngles.y;
            original = this.transform.position - target.transform.position;
        }
    }

    public void Main()
    {
    }
}
