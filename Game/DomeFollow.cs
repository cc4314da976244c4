/*
 * Keeps the object over a target on the horizontal plane. initialize records the X/Z offset from
 * the target, and Update then reapplies that offset each frame while leaving this object's own
 * height unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class DomeFollow : MonoBehaviour
{
    public GameObject target;
    public Vector3 original;
    public bool initialized;

    public void Start()
    {
    }

    /// <summary>
    /// Call this before tracking can start. obj must be non-null, because its position is read here
    /// and again on every frame afterwards.
    /// </summary>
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

        }
    }

    public void Main()
    {
    }
}
