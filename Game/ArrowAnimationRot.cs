/*
 * Spins the object about its local Y axis at 90 degrees per second, independent of frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class ArrowAnimationRot : MonoBehaviour
{
    public virtual void Update()
    {
        this.transform.Rotate(0, 90 * Time.deltaTime, 0);
    }

    public void Main()
    {
    }
}
