using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class PatternSetter : MonoBehaviour
{
	public PatternSetter()
	{
		this.maxIterations = 100;
		this.terrainGrid = (int[,])Array.CreateInstance(typeof(int), new int[]{12, 12});
		this.mountainGrid = (int[,])Array.CreateInstance(typeof(int), new int[]{12, 12});
		this.mountainCoordinates = new ArrayList();
		this.totalSize = 144;
		this.minOccupiedRatio = 0.65f;
		this.spreadProbability = 0.35f;
		this.finalMinOccupiedRatio = 0.85f;
		this.minIteratorCounter = 5;
		this.maxIteratorCounter = 400;
		this.mountainList = new ArrayList();
		this.bigMountainList = new ArrayList();
		this.placedMountainsList = new ArrayList();
		this.mountainRotation = new ArrayList();
		this.seedList = new ArrayList();
	}

	public virtual void OnDestroy()
	{
		this.terrainGrid = null;
		this.mountainGrid = null;
		this.terrain = null;
		this.seedList = null;
		this.tempSceneryStruc = null;
	}

	/// <summary>
	/// The order matters: the scenery counts must be read before randomization, and mountains must
	/// be stamped before fields so that seeds avoid them. The terrain array has to be assigned
	/// before this call.
	/// </summary>
	public virtual void externalStart(GameObject go)
	{
		this.initializeGridObjects(go);
		this.randomize();
		this.randomizeMountains();
		this.generateFields();
		int num = 0;
		while (num < this.terrain.Length)
		{
			this.setPattern(this.terrain[num]);
			num++;
		}
	}

	public virtual void initializeGridObjects(GameObject go)
	{
		this.tempSceneryStruc = (SceneryStructure)go.GetComponent("SceneryStructure");
		this.tempSceneryStruc.initializeElements();
		this.availableGroundTextures = this.tempSceneryStruc.baseTextures.Length;
		this.availableMountainTextures = this.tempSceneryStruc.objectTextures.Length;
		this.availableAltTextures = this.tempSceneryStruc.extraTextures.Length;
		this.availableSmallMountains = this.tempSceneryStruc.smallObjects.Length;
		this.availableBigMountains = this.tempSceneryStruc.bigObjects.Length;
		this.mountainList = this.tempSceneryStruc.mountainList;
		this.bigMountainList = this.tempSceneryStruc.bigMountainList;
	}

	public virtual void randomize()
	{
		int num = default(int);
		int num2 = 1;
		int num3 = 0;
		while (num3 < this.terrainGrid.GetLength(0))
		{
			int num4 = 0;
			while (num4 < this.terrainGrid.GetLength(1))
			{
				while (true)
				{
					// The float Range is truncated, so values run from 1 up to
					// availableGroundTextures - 1. The loop redraws until the value differs from
					// the previous cell in row-major order. With fewer than 3 ground textures,
					// only 1 can be drawn; after the first cell that loop never exits.
					num = (int)UnityEngine.Random.Range(1f, (float)this.availableGroundTextures);
					if (num != num2)
					{
						break;
					}
				}
				num2 = num;
				this.terrainGrid[num3, num4] = num;
				num4++;
			}
			num3++;
		}
	}

	public virtual void randomizeMountains()
	{
		// Range(0, 3) truncated gives 0, 1 or 2, so fillMountainsA runs about two times in three.
		// sceneryNumber 2 always takes the big-shape path, and its rotations are forced to 0.
		int num = (int)UnityEngine.Random.Range((float)0, (float)3);
		if (this.tempSceneryStruc.sceneryNumber == 2)
		{
			num = 0;
		}
		if (num >= 1)
		{
			this.fillMountainsA();
		}
		else
		{
			this.fillMountainsB();
			this.patternType = 1;
		}
	}

	/// <summary>
	/// Places a single big shape at the origin. patternType is set to 1 only on this path.
	/// </summary>
	public virtual void fillMountainsB()
	{
		int num = (int)UnityEngine.Random.Range((float)0, (float)2);
		int randomRot = (int)UnityEngine.Random.Range((float)0, (float)4);
		if (this.tempSceneryStruc.sceneryNumber == 2)
		{
			randomRot = 0;
		}
		PatternSetter patternSetter = this;
		PatternSetter patternSetter2 = this;
		object obj = this.bigMountainList[num];
		if (!(obj is int[,]))
		{
			obj = RuntimeServices.Coerce(obj, typeof(int[,]));
		}
		patternSetter.checkPlacement(patternSetter2.rotate((int[,])obj, randomRot), 0, 0, num, randomRot);
		PatternSetter patternSetter3 = this;
		object obj2 = this.bigMountainList[num];
		if (!(obj2 is int[,]))
		{
			obj2 = RuntimeServices.Coerce(obj2, typeof(int[,]));
		}
		// The count uses the unrotated shape. Its total cell count matches the rotated one, but
		// the stamp made by checkPlacement is rotated.
		patternSetter3.placeMountain((int[,])obj2, 0, 0);
		// placedMountainsList and mountainRotation receive a second entry for this shape, in
		// addition to the pair checkPlacement already added.
		this.placedMountainsList.Add(this.bigMountainList[num]);
		this.mountainRotation.Add(randomRot);
	}

	/// <summary>
	/// Returns a new array, so the shapes stored in mountainList and bigMountainList are never
	/// changed. 1 and 3 swap the dimensions (a 2x3 becomes 3x2), 2 keeps them, and any rotation
	/// outside 0 to 3 returns null.
	/// </summary>
	public virtual int[,] rotate(int[,] array, int randomRot)
	{
		int num = default(int);
		int num2 = default(int);
		int num3 = randomRot;
		int[,] result;
		if (num3 == 0)
		{
			int[,] array2 = (int[,])Array.CreateInstance(typeof(int), new int[]{array.GetLength(0), array.GetLength(1)});
			int num4 = 0;
			while (num4 < array2.GetLength(0))
			{
				num2 = 0;
				while (num2 < array2.GetLength(1))
				{
					array2[num4, num2] = array[num4, num2];
					num2++;
				}
				num4++;
			}
			result = array2;
		}
		else if (num3 == 1)
		{
			int[,] array3 = (int[,])Array.CreateInstance(typeof(int), new int[]{array.GetLength(1), array.GetLength(0)});
			int num5 = 0;
			while (num5 < array3.GetLength(0))
			{
				num2 = 0;
				while (num2 < array3.GetLength(1))
				{
					// Rotation 1 reads rows bottom-up into columns. Rotation 3 (line 202) is the
					// opposite turn, and rotation 2 (line 186) mirrors both axes.
					array3[num5, num2] = array[array.GetLength(0) - num2 - 1, num5];
					num2++;
				}
				num5++;
			}
			result = array3;
		}
		else if (num3 == 2)
		{
			int[,] array4 = (int[,])Array.CreateInstance(typeof(int), new int[]{array.GetLength(0), array.GetLength(1)});
			int num6 = 0;
			while (num6 < array4.GetLength(0))
			{
				num = 0;
				while (num < array4.GetLength(1))
				{
					array4[num6, num] = array[array.GetLength(0) - num6 - 1, array.GetLength(1) - num - 1];
					num++;
				}
				num6++;
			}
			result = array4;
		}
		else if (num3 == 3)
		{
			int[,] array5 = (int[,])Array.CreateInstance(typeof(int), new int[]{array.GetLength(1), array.GetLength(0)});
			int num7 = 0;
			while (num7 < array5.GetLength(0))
			{
				num = 0;
				while (num < array5.GetLength(1))
				{
					array5[num7, num] = array[num, array.GetLength(1) - num7 - 1];
					num++;
				}
				num7++;
			}
			result = array5;
		}
		else
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Keeps dropping random small shapes at random anchors until occupiedRatio reaches
	/// minOccupiedRatio (0.65), or until maxIteratorCounter (400) attempts have passed, whichever
	/// comes first. That cap is what ends the loop when no shape fits any more.
	/// </summary>
	public virtual void fillMountainsA()
	{
		bool flag = false;
		int num = 0;
		int num2 = 0;
		int randomRot = 0;
		int num4 = 0;
		this.totalIteratorCounter = 0;
		int num5 = (int)UnityEngine.Random.Range((float)0, (float)this.availableSmallMountains);
		this.occupiedRatio = 0f;
		this.occupiedSquares = 0;
		while (!flag)
		{
			num = (int)UnityEngine.Random.Range((float)0, (float)12);
			num2 = (int)UnityEngine.Random.Range((float)0, (float)12);
			randomRot = (int)UnityEngine.Random.Range((float)0, (float)4);
			if (this.tempSceneryStruc.sceneryNumber == 2)
			{
				randomRot = 0;
			}
			this.placementX = num;
			this.placementY = num2;
			PatternSetter patternSetter = this;
			PatternSetter patternSetter2 = this;
			object obj = this.mountainList[num5];
			if (!(obj is int[,]))
			{
				obj = RuntimeServices.Coerce(obj, typeof(int[,]));
			}
			flag = patternSetter.checkPlacement(patternSetter2.rotate((int[,])obj, randomRot), num, num2, num5, randomRot);
			if (flag)
			{
				PatternSetter patternSetter3 = this;
				object obj2 = this.mountainList[num5];
				if (!(obj2 is int[,]))
				{
					obj2 = RuntimeServices.Coerce(obj2, typeof(int[,]));
				}
				patternSetter3.placeMountain((int[,])obj2, num, num2);
				// A successful placement ends the loop only once coverage is high enough.
				// Otherwise flag is reset and a new shape is picked.
				if (!(this.occupiedRatio >= this.minOccupiedRatio))
				{
					flag = false;
					num5 = (int)UnityEngine.Random.Range((float)0, (float)this.availableSmallMountains);
				}
			}
			num4++;
			// After more than minIteratorCounter (5) tries with the same shape, a different shape
			// is drawn, so one shape that fits nowhere cannot use up every attempt.
			if (num4 > this.minIteratorCounter)
			{
				num5 = (int)UnityEngine.Random.Range((float)0, (float)this.availableSmallMountains);
				num4 = 0;
			}
			this.totalIteratorCounter++;
			if (this.totalIteratorCounter > this.maxIteratorCounter)
			{
				flag = true;
			}
		}
	}

	/// <summary>
	/// Stamps the rotated shape into mountainGrid only when every cell of its bounding box lies
	/// inside the 12x12 grid and is not already 1; a 0 cell inside the shape still blocks placement
	/// if the grid is taken there. On success it records the anchor and shape index, and adds the
	/// texture-randomized rotated copy and its rotation to the placed lists.
	/// </summary>
	public virtual bool checkPlacement(int[,] array, int x, int y, int selector, int randomRot)
	{
		int num = 0;
		int num2 = 0;
		num = 0;
		while (num < array.GetLength(0))
		{
			num2 = 0;
			while (num2 < array.GetLength(1))
			{
				// Bounds are tested before indexing, so a shape anchored near the edge is rejected
				// instead of throwing. A 3x3 shape at x = 10 fails as soon as num reaches 2,
				// because 12 > 11.
				if (num + x > 11 || num2 + y > 11)
				{
					return false;
				}
				if (this.mountainGrid[x + num, y + num2] == 1)
				{
					return false;
				}
				num2++;
			}
			num++;
		}
		num = 0;
		while (num < array.GetLength(0))
		{
			num2 = 0;
			while (num2 < array.GetLength(1))
			{
				// Only cells equal to 1 are marked, so the empty corners of a shape's bounding box
				// stay free for later shapes and seeds.
				if (array[num, num2] == 1)
				{
					this.mountainGrid[x + num, y + num2] = 1;
				}
				num2++;
			}
			num++;
		}
		int[,] array2 = (int[,])Array.CreateInstance(typeof(int), new int[]{1, 3});
		array2[0, 0] = x;
		array2[0, 1] = y;
		array2[0, 2] = selector;
		this.mountainCoordinates.Add(array2);
		// Done after marking, because randomizeMountainTextures overwrites the 1s with texture
		// indices in the same array.
		array = this.randomizeMountainTextures(array);
		this.placedMountainsList.Add(array);
		this.mountainRotation.Add(randomRot);
		this.coordinatesCounter++;
		return true;
	}

	public virtual int[,] randomizeMountainTextures(int[,] array)
	{
		int num = default(int);
		int num2 = 1;
		int num3 = 0;
		while (num3 < array.GetLength(0))
		{
			int num4 = 0;
			while (num4 < array.GetLength(1))
			{
				if (array[num3, num4] > 0)
				{
					while (true)
					{
						// The upper bound is + 1 here, so mountain textures span 1 to
						// availableMountainTextures. With only one texture, the redraw loop cannot
						// end.
						num = (int)UnityEngine.Random.Range(1f, (float)(this.availableMountainTextures + 1));
						if (num != num2)
						{
							break;
						}
					}
					num2 = num;
					array[num3, num4] = num;
				}
				num4++;
			}
			num3++;
		}
		return array;
	}

	/// <summary>
	/// x and y are not read here. The method only adds the shape's squares to the coverage count
	/// and recomputes occupiedRatio over totalSize (144).
	/// </summary>
	public virtual void placeMountain(int[,] array, int x, int y)
	{
		this.occupiedSquares += this.countSquares(array);
		this.occupiedRatio = (float)this.occupiedSquares * 1f / (float)this.totalSize;
	}

	/// <summary>
	/// A shape with fewer than 10 filled cells is counted as its whole bounding box instead. For
	/// example, a 3x3 shape with 7 ones counts as 9, so small shapes push the ratio up faster than
	/// their real footprint.
	/// </summary>
	public virtual int countSquares(int[,] array)
	{
		int num = 0;
		int num2 = 0;
		while (num2 < array.GetLength(0))
		{
			int num3 = 0;
			while (num3 < array.GetLength(1))
			{
				if (array[num2, num3] == 1)
				{
					num++;
				}
				num3++;
			}
			num2++;
		}
		if (num < 10)
		{
			MonoBehaviour.print(RuntimeServices.op_Addition(RuntimeServices.op_Addition("count vale poco", (object)num), ". Incrementandolo"));
			num = array.GetLength(0) * array.GetLength(1);
		}
		return num;
	}

	/// <summary>
	/// Grows patches until coverage reaches finalMinOccupiedRatio (0.85). tempCounter is shared
	/// with generateField and counts every growth pass, so maxIterations (100) limits the total
	/// work, not the number of patches.
	/// </summary>
	public virtual void generateFields()
	{
		while (!((double)this.occupiedRatio >= (double)this.finalMinOccupiedRatio) && this.tempCounter < this.maxIterations)
		{
			this.generateField();
			this.tempCounter++;
		}
	}

	public virtual bool checkPattern(int number, int numberX, int numberY)
	{
		bool flag = true;
		int num = -1;
		while (num < 2)
		{
			int num2 = -1;
			while (num2 < 2)
			{
				// Only diagonal neighbours pass the != tests, and index 0 is excluded by the > 0
				// test.
				int num3 = num + numberX;
				int num4 = num2 + numberY;
				if (num3 > 0 && num3 <= 11 && num4 > 0 && num4 <= 11 && num3 != numberX && num4 != numberY && this.terrainGrid[num3, num4] == number)
				{
					flag = false;
					MonoBehaviour.print("COLISION");
					MonoBehaviour.print(RuntimeServices.op_Addition(RuntimeServices.op_Addition((object)num3, " : "), (object)num4));
					MonoBehaviour.print(number);
				}
				num2++;
			}
			num++;
		}
		return flag;
	}

	/// <summary>
	/// A seed may only land where mountainGrid is 0. If no free cell remains, the search loop never
	/// ends. Alt textures are stored as negative numbers, and -1 in mountainGrid marks a seeded
	/// cell so mountains and later seeds skip it.
	/// </summary>
	public virtual void generateField()
	{
		int num = 0;
		int num2 = 0;
		bool flag = false;
		bool flag2 = false;
		while (true)
		{
			num = (int)UnityEngine.Random.Range((float)0, (float)12);
			num2 = (int)UnityEngine.Random.Range((float)0, (float)12);
			if (this.mountainGrid[num, num2] == 0)
			{
				flag = true;
			}
			if (flag)
			{
				break;
			}
		}
		int num3 = (int)(UnityEngine.Random.Range(1f, (float)(this.availableAltTextures + 1)) * -1);
		this.mountainGrid[num, num2] = -1;
		this.terrainGrid[num, num2] = num3;
		ArrayList arrayList = new ArrayList();
		int[,] array = (int[,])Array.CreateInstance(typeof(int), new int[]{1, 3});
		array[0, 0] = num;
		array[0, 1] = num2;
		array[0, 2] = -1;
		arrayList.Add(array);
		this.seedList.Add(array);
		this.occupiedSquares++;
		this.occupiedRatio = (float)this.occupiedSquares * 1f / (float)this.totalSize;
		int count = arrayList.Count;
		// checkSides visits from pos - 1, so each pass starts at the first cell the last one added.
		int pos = count;
		while (!flag2)
		{
			arrayList = this.checkSides(arrayList, pos);
			this.tempCounter++;
			// Growth stops when a pass adds no cells, when coverage passes the final ratio, or
			// when the shared counter runs out.
			if (arrayList.Count == count || (double)this.occupiedRatio > (double)this.finalMinOccupiedRatio || this.tempCounter > this.maxIterations)
			{
				flag2 = true;
			}
			else
			{
				pos = count + 1;
				count = arrayList.Count;
			}
		}
	}

	/// <summary>
	/// Writes a fixed layout of negative alt-texture values and sets occupiedRatio to 0.99, so that
	/// a later generateFields call adds nothing.
	/// </summary>
	public virtual void manualGeneration()
	{
		this.terrainGrid[0, 0] = -2;
		this.terrainGrid[0, 1] = -3;
		this.terrainGrid[0, 2] = -4;
		this.terrainGrid[0, 3] = -5;
		this.terrainGrid[0, 8] = -8;
		this.terrainGrid[0, 9] = -9;
		this.terrainGrid[1, 1] = -6;
		this.terrainGrid[1, 2] = -7;
		this.terrainGrid[1, 7] = -10;
		this.terrainGrid[1, 8] = -2;
		this.terrainGrid[2, 1] = -8;
		this.terrainGrid[2, 2] = -9;
		this.terrainGrid[2, 4] = -7;
		this.terrainGrid[2, 5] = -2;
		this.terrainGrid[2, 7] = -5;
		this.terrainGrid[2, 8] = -8;
		this.terrainGrid[3, 4] = -9;
		this.terrainGrid[3, 5] = -3;
		this.terrainGrid[3, 7] = -7;
		this.terrainGrid[4, 10] = -4;
		this.terrainGrid[4, 11] = -7;
		this.terrainGrid[5, 0] = -3;
		this.terrainGrid[5, 1] = -5;
		this.terrainGrid[5, 9] = -8;
		this.terrainGrid[5, 10] = -9;
		this.terrainGrid[5, 11] = -10;
		this.terrainGrid[6, 0] = -5;
		this.terrainGrid[6, 1] = -2;
		this.terrainGrid[6, 6] = -7;
		this.terrainGrid[6, 7] = -4;
		this.terrainGrid[6, 9] = -2;
		this.terrainGrid[6, 10] = -3;
		this.terrainGrid[6, 11] = -8;
		this.terrainGrid[7, 0] = -9;
		this.terrainGrid[7, 5] = -10;
		this.terrainGrid[7, 6] = -5;
		this.terrainGrid[7, 7] = -7;
		this.terrainGrid[8, 2] = -2;
		this.terrainGrid[8, 5] = -4;
		this.terrainGrid[8, 7] = -3;
		this.terrainGrid[9, 1] = -7;
		this.terrainGrid[9, 10] = -9;
		this.terrainGrid[9, 11] = -10;
		this.terrainGrid[10, 1] = -9;
		this.terrainGrid[10, 6] = -8;
		this.terrainGrid[10, 7] = -5;
		this.terrainGrid[10, 9] = -6;
		this.terrainGrid[10, 10] = -4;
		this.terrainGrid[11, 0] = -3;
		this.terrainGrid[11, 2] = -2;
		this.terrainGrid[11, 5] = -10;
		this.terrainGrid[11, 6] = -7;
		this.terrainGrid[11, 7] = -3;
		this.terrainGrid[11, 10] = -2;
		this.terrainGrid[11, 11] = -5;
		this.occupiedRatio = 0.99f;
	}

	public virtual bool checkRandomNumber(int coordX, int coordY, int genNumber)
	{
		bool flag = false;
		if (coordX - 1 >= 0 && this.terrainGrid[coordX - 1, coordY] == genNumber)
		{
			flag = true;
		}
		if (coordX + 1 < 12 && this.terrainGrid[coordX + 1, coordY] == genNumber)
		{
			flag = true;
		}
		if (coordY - 1 >= 0 && this.terrainGrid[coordX, coordY - 1] == genNumber)
		{
			flag = true;
		}
		if (coordY + 1 < 12 && this.terrainGrid[coordX, coordY + 1] == genNumber)
		{
			flag = true;
		}
		return flag;
	}

	/// <summary>
	/// Visits entries from pos - 1 up to the count at the start of the call, so cells added during
	/// this pass are visited on the next one. Each free 4-neighbour becomes part of the patch with
	/// probability spreadProbability (0.35). The list passed in is extended in place and also
	/// returned.
	/// </summary>
	public virtual ArrayList checkSides(ArrayList array, int pos)
	{
		int num = pos - 1;
		float num2 = 0f;
		int num3 = array.Count;
		int num4 = default(int);
		int num5 = default(int);
		bool num6 = false;
		ArrayList arrayList = new ArrayList();
		arrayList = array;
		int[,] array2 = (int[,])Array.CreateInstance(typeof(int), new int[]{1, 3});
		int[,] array3 = (int[,])Array.CreateInstance(typeof(int), new int[]{1, 3});
		int num7 = default(int);
		for (int i = num; i < num3; i++)
		{
			object obj = array[i];
			if (!(obj is int[,]))
			{
				obj = RuntimeServices.Coerce(obj, typeof(int[,]));
			}
			array3 = (int[,])obj;
			num4 = array3[0, 0];
			num5 = array3[0, 1];
			if (num4 - 1 >= 0 && this.mountainGrid[num4 - 1, num5] == 0)
			{
				num2 = UnityEngine.Random.Range((float)0, (float)1);
				if (!((double)num2 >= (double)this.spreadProbability))
				{
					do
					{
						// Reseeds the global Unity generator from elapsed milliseconds on every
						// attempt. This also affects every later Random call in the game.
						UnityEngine.Random.seed = (int)(Time.realtimeSinceStartup * 1000);
						num7 = (int)(UnityEngine.Random.Range(1f, (float)(this.availableAltTextures + 1)) * -1);
						// Redraws until no 4-neighbour already holds the same alt texture. With
						// availableAltTextures equal to 1, any neighbouring patch cell repeats the
						// value, and the loop does not end.
						num6 = this.checkRandomNumber(num4 - 1, num5, num7);
					}
					while (num6);
					this.terrainGrid[num4 - 1, num5] = num7;
					this.mountainGrid[num4 - 1, num5] = -1;
					array2 = (int[,])Array.CreateInstance(typeof(int), new int[]{1, 3});
					array2[0, 0] = array3[0, 0] - 1;
					array2[0, 1] = array3[0, 1];
					array2[0, 2] = -1;
					arrayList.Add(array2);
					this.occupiedSquares++;
					this.occupiedRatio = (float)this.occupiedSquares * 1f / (float)this.totalSize;
				}
			}
			if (num4 + 1 < 12 && this.mountainGrid[num4 + 1, num5] == 0)
			{
				num2 = UnityEngine.Random.Range((float)0, (float)1);
				if (!((double)num2 >= (double)this.spreadProbability))
				{
					do
					{
						UnityEngine.Random.seed = (int)(Time.realtimeSinceStartup * 1000);
						num7 = (int)(UnityEngine.Random.Range(1f, (float)(this.availableAltTextures + 1)) * -1);
						num6 = this.checkRandomNumber(num4 + 1, num5, num7);
					}
					while (num6);
					this.terrainGrid[num4 + 1, num5] = num7;
					this.mountainGrid[num4 + 1, num5] = -1;
					array2 = (int[,])Array.CreateInstance(typeof(int), new int[]{1, 3});
					array2[0, 0] = array3[0, 0] + 1;
					array2[0, 1] = array3[0, 1];
					array2[0, 2] = -1;
					arrayList.Add(array2);
					this.occupiedSquares++;
					this.occupiedRatio = (float)this.occupiedSquares * 1f / (float)this.totalSize;
				}
			}
			if (num5 - 1 >= 0 && this.mountainGrid[num4, num5 - 1] == 0)
			{
				num2 = UnityEngine.Random.Range((float)0, (float)1);
				if (!((double)num2 >= (double)this.spreadProbability))
				{
					do
					{
						UnityEngine.Random.seed = (int)(Time.realtimeSinceStartup * 1000);
						num7 = (int)(UnityEngine.Random.Range(1f, (float)(this.availableAltTextures + 1)) * -1);
						num6 = this.checkRandomNumber(num4, num5 - 1, num7);
					}
					while (num6);
					this.terrainGrid[num4, num5 - 1] = num7;
					this.mountainGrid[num4, num5 - 1] = -1;
					array2 = (int[,])Array.CreateInstance(typeof(int), new int[]{1, 3});
					array2[0, 0] = array3[0, 0];
					array2[0, 1] = array3[0, 1] - 1;
					array2[0, 2] = -1;
					arrayList.Add(array2);
					this.occupiedSquares++;
					this.occupiedRatio = (float)this.occupiedSquares * 1f / (float)this.totalSize;
				}
			}
			if (num5 + 1 < 12 && this.mountainGrid[num4, num5 + 1] == 0)
			{
				num2 = UnityEngine.Random.Range((float)0, (float)1);
				if (!((double)num2 >= (double)this.spreadProbability))
				{
					do
					{
						UnityEngine.Random.seed = (int)(Time.realtimeSinceStartup * 1000);
						num7 = (int)(UnityEngine.Random.Range(1f, (float)(this.availableAltTextures + 1)) * -1);
						num6 = this.checkRandomNumber(num4, num5 + 1, num7);
					}
					while (num6);
					this.terrainGrid[num4, num5 + 1] = num7;
					this.mountainGrid[num4, num5 + 1] = -1;
					array2 = (int[,])Array.CreateInstance(typeof(int), new int[]{1, 3});
					array2[0, 0] = array3[0, 0];
					array2[0, 1] = array3[0, 1] + 1;
					array2[0, 2] = -1;
					arrayList.Add(array2);
					this.occupiedSquares++;
					this.occupiedRatio = (float)this.occupiedSquares * 1f / (float)this.totalSize;
				}
			}
		}
		return arrayList;
	}

	public virtual void setPattern(GameObject terrain)
	{
		TerrainGenerator terrainGenerator = (TerrainGenerator)terrain.GetComponent("TerrainGenerator");
		// Every terrain piece receives the same grid and list instances, so later changes to them
		// are seen by all pieces.
		terrainGenerator.setPatternData(this.terrainGrid, this.mountainCoordinates, this.coordinatesCounter, this.patternType, this.placedMountainsList, this.mountainRotation, this.seedList);
		terrainGenerator.applyMountainConfiguration();
	}

	public virtual void Main()
	{
	}

	public int maxIterations;

	public int tempCounter;

	public int[,] terrainGrid;

	public int[,] mountainGrid;

	public int availableGroundTextures;

	public int availableMountainTextures;

	public int availableAltTextures;

	public int availableSmallMountains;

	public int availableBigMountains;

	public ArrayList mountainCoordinates;

	private int coordinatesCounter;

	public GameObject[] terrain;

	private int totalSize;

	private int occupiedSquares;

	private float occupiedRatio;

	public float minOccupiedRatio;

	public float spreadProbability;

	public float finalMinOccupiedRatio;

	public int minIteratorCounter;

	public int maxIteratorCounter;

	public ArrayList mountainList;

	public ArrayList bigMountainList;

	public ArrayList placedMountainsList;

	public ArrayList mountainRotation;

	public int totalIteratorCounter;

	private int patternType;

	public ArrayList seedList;

	private int placementX;

	private int placementY;

	public SceneryStructure tempSceneryStruc;
}
