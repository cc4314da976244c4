using System;
using UnityEngine;

/// <summary>
/// Keeps the terrain tiles under the aircraft: the tiles lie in a square of tilesPerSide by
/// tilesPerSide, and a tile the aircraft has left by more than half that square moves across it by
/// whole square widths. The airports stay where they are.
/// </summary>
[Serializable]
public class TerrainShifter : MonoBehaviour
{
	public GameObject aircraft;
	public GameObject airportA;
	public GameObject airportB;
	public GameObject[] terrainTiles;
	public float tileSize = 1200f;
	public int tilesPerSide = 3;
	public bool initialized;

	public virtual void setAircraft(GameObject obj)
	{
		aircraft = obj;
		initialized = true;
	}

	public virtual void setAirports(GameObject a, GameObject b)
	{
		airportA = a;
		airportB = b;
	}

	public virtual void Update()
	{
		if (!initialized)
			return;
		float span = tileSize * tilesPerSide;
		int i;
		for (i = 0; i < terrainTiles.Length; i++)
		{
			Vector3 pos = terrainTiles[i].transform.position;
			Vector3 center = pos + new Vector3(tileSize / 2, 0, tileSize / 2);
			Vector3 plane = aircraft.transform.position;
			if (plane.x - center.x > span / 2) pos.x += span;
			else if (center.x - plane.x > span / 2) pos.x -= span;
			if (plane.z - center.z > span / 2) pos.z += span;
			else if (center.z - plane.z > span / 2) pos.z -= span;
			terrainTiles[i].transform.position = pos;
		}
	}
}
