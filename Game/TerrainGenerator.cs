using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One terrain tile of 12x12 cells, built from PatternSetter's pattern and the scenery's
/// SceneryStructure. A positive cell value indexes baseTextures, a negative one extraTextures
/// (-1 is the first). Each placed mountain is a copy of smallObjects[selector] (bigObjects for
/// patternType 1) at its anchor cell, turned by its quarter turns and textured from objectTextures.
/// A tile shows its cells' textures on its renderer's materials, one a cell.
/// The terrain object itself also keeps the dome, the aircraft and the airports it is given.
/// </summary>
[Serializable]
public class TerrainGenerator : MonoBehaviour
{
	public GameObject dome;
	public GameObject aircraft;
	public GameObject airportA;
	public GameObject airportB;
	public float cellSize = 100f;
	public Texture[] cellTextures = new Texture[144];
	public ArrayList placedMountains = new ArrayList();
	public int patternType;

	private SceneryStructure sceneryStructure;
	private int[,] terrainGrid;
	private ArrayList mountainCoordinates;
	private int coordinatesCounter;
	private ArrayList placedMountainsList;
	private ArrayList mountainRotation;
	private ArrayList seedList;

	public virtual void initialize(GameObject obj)
	{
		aircraft = obj;
	}

	public virtual void setAirports(GameObject a, GameObject b)
	{
		airportA = a;
		airportB = b;
	}

	public virtual void setTerrainObjects(GameObject sceneryObject)
	{
		sceneryStructure = (SceneryStructure)sceneryObject.GetComponent("SceneryStructure");
	}

	public virtual void setPatternData(int[,] terrainGrid, ArrayList mountainCoordinates, int coordinatesCounter, int patternType, ArrayList placedMountainsList, ArrayList mountainRotation, ArrayList seedList)
	{
		this.terrainGrid = terrainGrid;
		this.mountainCoordinates = mountainCoordinates;
		this.coordinatesCounter = coordinatesCounter;
		this.patternType = patternType;
		this.placedMountainsList = placedMountainsList;
		this.mountainRotation = mountainRotation;
		this.seedList = seedList;
	}

	public virtual void applyMountainConfiguration()
	{
		int x;
		int y;
		for (x = 0; x < 12; x++)
		{
			for (y = 0; y < 12; y++)
			{
				int value = terrainGrid[x, y];
				if (value > 0)
					cellTextures[x * 12 + y] = sceneryStructure.baseTextures[value];
				else if (value < 0)
					cellTextures[x * 12 + y] = sceneryStructure.extraTextures[-value - 1];
			}
		}

		OnEnable();

		// Built anew each time, so a second pattern replaces the first.
		foreach (GameObject old in placedMountains)
			Destroy(old);
		placedMountains.Clear();
		int i;
		for (i = 0; i < coordinatesCounter; i++)
		{
			int[,] coordinates = (int[,])mountainCoordinates[i];
			int[,] shape = (int[,])placedMountainsList[i];
			int rotation = (int)mountainRotation[i];
			GameObject prefab = patternType == 1 ? sceneryStructure.bigObjects[coordinates[0, 2]] : sceneryStructure.smallObjects[coordinates[0, 2]];
			Vector3 pos = transform.position + new Vector3(coordinates[0, 0] * cellSize, 0, coordinates[0, 1] * cellSize);
			GameObject mountain = (GameObject)Instantiate(prefab, pos, Quaternion.Euler(0, rotation * 90, 0));
			mountain.transform.parent = transform;
			Renderer meshRenderer = mountain.renderer;
			int texture = firstTexture(shape);
			if (meshRenderer != null && texture > 0)
				meshRenderer.material.mainTexture = sceneryStructure.objectTextures[texture - 1];
			placedMountains.Add(mountain);
		}
	}

	/// <summary>
	/// A tile's renderer has a material for each cell; each shows its cell's texture. Turning the
	/// tile off and on shows them again.
	/// </summary>
	public virtual void OnEnable()
	{
		Renderer tile = renderer;
		if (tile == null) return;
		for (int i = 0; i < cellTextures.Length; i++)
			if (cellTextures[i] != null) tile.materials[i].mainTexture = cellTextures[i];
	}

	/// <summary>
	/// The texture number stamped in the shape's first filled cell (1 is objectTextures[0]).
	/// </summary>
	private int firstTexture(int[,] shape)
	{
		foreach (int value in shape)
			if (value > 0) return value;
		return 0;
	}
}
