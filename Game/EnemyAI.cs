/*
 * Each frame, measures the distance to the first object tagged Aircraft and sets two flags from
 * it: isChasing within seeDistance and isClose within missionDistance.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyAI : MonoBehaviour
{
    public bool isChasing;
    public float seeDistance = 5000;
    public float missionDistance = 800;
    public bool isClose;
    public bool airportB;

    public float dist;

    public void Start()
    {
    }

    public virtual void Update()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Aircraft");
        // objs[0] requires at least one Aircraft-tagged object in the scene on every frame.
        var player = objs[0];
        dist = Vector3.Distance(player.transform.position, this.transform.position);

        isChasing = dist < seeDistance;
        isClose = dist < missionDistance;
    }

    public void Main()
    {
    }
}
