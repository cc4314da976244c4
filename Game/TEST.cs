/*
 * Turns this object toward target with Transform.LookAt on every physics step; setTarget takes the
 * target from a GameObject and sets initialized to true.
 */
using UnityEngine;
using System;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow TEST")]
public class TEST : MonoBehaviour
{

    public Transform target;
    public float distance = 10.0f;
    public float height = 2.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    public GameObject magicBox;
    public bool initialized = false;

    public virtual void setTarget(GameObject go)
    {
        target = go.transform;
        initialized = true;
    }

    void FixedUpdate()
    {
        transform.LookAt(target);
    }
    void Main()
    {
    }
}
