/*
 * Bobs the object up and down by adding a small cosine-of-time step to its local height every
 * frame.
 */
using System;
using UnityEngine;

[Serializable]
public class ArrowAnimation : MonoBehaviour
{
    public virtual void Update()
    {
        this.transform.localPosition = new Vector3(this.transform.localPosition.x,
            this.transform.localPosition.y + (Mathf.Cos(Time.time) * 0.003f), this.transform.localPosition.z);
    }

    public void Main()
    {
    }
}
