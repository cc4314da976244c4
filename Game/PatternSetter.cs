/*
 * Builds one random 12 by 12 layout and hands it to the TerrainGenerator on each object in
 * terrain. initializeGridObjects reads texture and shape counts from a SceneryStructure. randomize
 * fills terrainGrid with positive ground textures, and randomizeMountains stamps mountain shapes
 * into mountainGrid. generateFields then grows patches of negative field textures over cells still
 * free. occupiedSquares and occupiedRatio are shared by the mountain and field steps, so fields
 * top up the coverage that mountains leave, and setPattern passes the grids and placement lists
 * on.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PatternSetter : MonoBehaviour
{
	/// <summary>
	/// totalSize must stay 12 * 12 because occupiedRatio divides by it, and the bounds checks below
	/// use 11 and 12 directly.
	/// </summary>
	public PatternSetter()
	{
		this.maxIterations = 100;
		this.terrainGrid = new int[12, 12];
		this.mountainGrid = new int[12, 12];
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
	/// initializeGridObjects must run first because its counts bound every random draw below.
	/// randomizeMountains must come before generateFields, which only uses cells still at 0 in
	/// mountainGrid.
	/// </summary>
	public virtual void externalStart(GameObject go)
	{
		this.initializeGridObjects(go);
		this.randomize();
		this.randomizeMountains();
		this.generateFields();
		// Each terrain object receives the same grid and list objects.
		int i = 0;
		while (i < this.terrain.Length)
		{
			this.setPattern(this.terrain[i]);
			i++;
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
		// Only the list references are stored. rotate always builds a new array, so the stored
		// shapes keep their 0 and 1 cells.
		this.mountainList = this.tempSceneryStruc.mountainList;
		this.bigMountainList = this.tempSceneryStruc.bigMountainList;
	}

	public virtual void randomize()
	{
		int texture = default(int);
		int previous = 1;
		int row = 0;
		while (row < this.terrainGrid.GetLength(0))
		{
			int col = 0;
			while (col < this.terrainGrid.GetLength(1))
			{
				// The float Range may return either end, and the cast truncates, so 2.9 becomes 2.
				// Redrawing until the value differs from the previous cell makes row neighbours
				// differ. previous carries across rows and starts at 1, so cell (0,0) is never 1.
				while (true)
				{
					texture = (int)UnityEngine.Random.Range(1f, (float)this.availableGroundTextures);
					if (texture != previous)
					{
						break;
					}
				}
				previous = texture;
				this.terrainGrid[row, col] = texture;
				col++;
			}
			row++;
		}
	}

	public virtual void randomizeMountains()
	{
		// choice is 0, 1 or 2, and 3 only on an exact top draw, so fillMountainsA runs about two
		// times in three. sceneryNumber 2 always takes the big-mountain path.
		int choice = (int)UnityEngine.Random.Range(0f, 3f);
		if (this.tempSceneryStruc.sceneryNumber == 2)
		{
			choice = 0;
		}
		if (choice >= 1)
		{
			this.fillMountainsA();
		}
		else
		{
			this.fillMountainsB();
			this.patternType = 1;
		}
	}

	public virtual void fillMountainsB()
	{
		int shape = (int)UnityEngine.Random.Range(0f, 2f);
		int randomRot = (int)UnityEngine.Random.Range(0f, 4f);
		if (this.tempSceneryStruc.sceneryNumber == 2)
		{
			randomRot = 0;
		}
		// The big shape is anchored at (0,0). checkPlacement already appends the textured rotated
		// copy and its rotation, so the two Add calls below leave two entries per list for this
		// mountain. Rotation keeps the cell count, so counting the unrotated shape gives the same
		// total.
		this.checkPlacement(this.rotate((int[,])this.bigMountainList[shape], randomRot), 0, 0, shape, randomRot);
		this.placeMountain((int[,])this.bigMountainList[shape], 0, 0);
		this.placedMountainsList.Add(this.bigMountainList[shape]);
		this.mountainRotation.Add(randomRot);
	}

	/// <summary>
	/// Builds a new array for every supported rotation, 0 included, so callers can write textures
	/// into the result without touching the stored shape. Rotations 1 and 3 swap the dimensions,
	/// and any other value returns null.
	/// </summary>
	public virtual int[,] rotate(int[,] array, int randomRot)
	{
		int col = default(int);
		int[,] result;
		if (randomRot == 0)
		{
			int[,] rotated = new int[array.GetLength(0), array.GetLength(1)];
			int row = 0;
			while (row < rotated.GetLength(0))
			{
				col = 0;
				while (col < rotated.GetLength(1))
				{
					rotated[row, col] = array[row, col];
					col++;
				}
				row++;
			}
			result = rotated;
		}
		else if (randomRot == 1)
		{
			// Example: a 2x3 shape with rows a b c and d e f becomes a 3x2 shape with rows d a, e
			// b, f c.
			int[,] rotated = new int[array.GetLength(1), array.GetLength(0)];
			int row = 0;
			while (row < rotated.GetLength(0))
			{
				col = 0;
				while (col < rotated.GetLength(1))
				{
					// Rotation 1 reads rows bottom-up into columns. Rotation 3 is the opposite
					// turn, and rotation 2 mirrors both axes.
					rotated[row, col] = array[array.GetLength(0) - col - 1, row];
					col++;
				}
				row++;
			}
			result = rotated;
		}
		else if (randomRot == 2)
		{
			// The same 2x3 input becomes rows f e d and c b a.
			int[,] rotated = new int[array.GetLength(0), array.GetLength(1)];
			int row = 0;
			while (row < rotated.GetLength(0))
			{
				col = 0;
				while (col < rotated.GetLength(1))
				{
					rotated[row, col] = array[array.GetLength(0) - row - 1, array.GetLength(1) - col - 1];
					col++;
				}
				row++;
			}
			result = rotated;
		}
		else if (randomRot == 3)
		{
			// The same 2x3 input becomes rows c f, b e, a d.
			int[,] rotated = new int[array.GetLength(1), array.GetLength(0)];
			int row = 0;
			while (row < rotated.GetLength(0))
			{
				col = 0;
				while (col < rotated.GetLength(1))
				{
					rotated[row, col] = array[col, array.GetLength(1) - row - 1];
					col++;
				}
				row++;
			}
			result = rotated;
		}
		else
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Places small shapes at random anchors until occupiedRatio reaches minOccupiedRatio or the
	/// pass limit is hit. With the defaults, 0.65 of 144 cells needs at least 94 counted squares.
	/// </summary>
	public virtual void fillMountainsA()
	{
		bool done = false;
		int x = 0;
		int y = 0;
		int randomRot = 0;
		int triesWithShape = 0;
		this.totalIteratorCounter = 0;
		int shape = (int)UnityEngine.Random.Range(0f, (float)this.availableSmallMountains);
		this.occupiedRatio = 0f;
		this.occupiedSquares = 0;
		while (!done)
		{
			// Range(0f, 12f) can return 12 at its top end. checkPlacement rejects that anchor in
			// its bounds test before indexing.
			x = (int)UnityEngine.Random.Range(0f, 12f);
			y = (int)UnityEngine.Random.Range(0f, 12f);
			randomRot = (int)UnityEngine.Random.Range(0f, 4f);
			if (this.tempSceneryStruc.sceneryNumber == 2)
			{
				randomRot = 0;
			}
			this.placementX = x;
			this.placementY = y;
			done = this.checkPlacement(this.rotate((int[,])this.mountainList[shape], randomRot), x, y, shape, randomRot);
			if (done)
			{
				// The stored shape is counted because checkPlacement has already replaced the
				// copy's 1s with texture numbers, and countSquares counts only cells equal to 1.
				this.placeMountain((int[,])this.mountainList[shape], x, y);
				// A successful placement ends the loop only once coverage is high enough.
				// Otherwise the loop goes on with a new shape.
				if (!(this.occupiedRatio >= this.minOccupiedRatio))
				{
					done = false;
					shape = (int)UnityEngine.Random.Range(0f, (float)this.availableSmallMountains);
				}
			}
			// Every pass counts, placed or not. After six passes the shape is redrawn, so a shape
			// that keeps failing does not hold the loop.
			triesWithShape++;
			if (triesWithShape > this.minIteratorCounter)
			{
				shape = (int)UnityEngine.Random.Range(0f, (float)this.availableSmallMountains);
				triesWithShape = 0;
			}
			this.totalIteratorCounter++;
			// With the default 400, the loop makes at most 401 passes and can end below
			// minOccupiedRatio.
			if (this.totalIteratorCounter > this.maxIteratorCounter)
			{
				done = true;
			}
		}
	}

	/// <summary>
	/// Nothing is written unless the whole first pass succeeds, so a rejected shape leaves
	/// mountainGrid and the lists unchanged.
	/// </summary>
	public virtual bool checkPlacement(int[,] array, int x, int y, int selector, int randomRot)
	{
		int i = 0;
		int j = 0;
		while (i < array.GetLength(0))
		{
			j = 0;
			while (j < array.GetLength(1))
			{
				// Bounds are tested before indexing, so a shape anchored near the edge is rejected
				// instead of throwing. A 3x3 shape at x = 10 fails as soon as i reaches 2,
				// because 12 > 11.
				if (i + x > 11 || j + y > 11)
				{
					return false;
				}
				// The whole bounding box is tested, the shape's 0 cells included, so even empty
				// corners cannot lie over a mountain cell. Field cells at -1 do not block.
				if (this.mountainGrid[x + i, y + j] == 1)
				{
					return false;
				}
				j++;
			}
			i++;
		}
		i = 0;
		while (i < array.GetLength(0))
		{
			j = 0;
			while (j < array.GetLength(1))
			{
				// Only cells equal to 1 are claimed. This must run before
				// randomizeMountainTextures, which replaces those 1s.
				if (array[i, j] == 1)
				{
					this.mountainGrid[x + i, y + j] = 1;
				}
				j++;
			}
			i++;
		}
		// Each entry holds anchor row, anchor column and shape index. coordinatesCounter counts
		// these entries.
		int[,] coordinates = new int[1, 3];
		coordinates[0, 0] = x;
		coordinates[0, 1] = y;
		coordinates[0, 2] = selector;
		this.mountainCoordinates.Add(coordinates);
		array = this.randomizeMountainTextures(array);
		this.placedMountainsList.Add(array);
		this.mountainRotation.Add(randomRot);
		this.coordinatesCounter++;
		return true;
	}

	/// <summary>
	/// Writes a texture from 1 to availableMountainTextures into each nonzero cell, in place, and
	/// returns the same array. As in randomize, consecutive filled cells in row order differ, and
	/// previous starts at 1.
	/// </summary>
	public virtual int[,] randomizeMountainTextures(int[,] array)
	{
		int texture = default(int);
		int previous = 1;
		int row = 0;
		while (row < array.GetLength(0))
		{
			int col = 0;
			while (col < array.GetLength(1))
			{
				if (array[row, col] > 0)
				{
					while (true)
					{
						// The bound is count + 1 so the top texture survives truncation. With 4
						// textures, a draw of 4.6 gives 4.
						texture = (int)UnityEngine.Random.Range(1f, (float)(this.availableMountainTextures + 1));
						if (texture != previous)
						{
							break;
						}
					}
					previous = texture;
					array[row, col] = texture;
				}
				col++;
			}
			row++;
		}
		return array;
	}

	public virtual void placeMountain(int[,] array, int x, int y)
	{
		this.occupiedSquares += this.countSquares(array);
		// Example: 12 squares on an empty board give 12 / 144, about 0.083.
		this.occupiedRatio = (float)this.occupiedSquares * 1f / (float)this.totalSize;
	}

	public virtual int countSquares(int[,] array)
	{
		int count = 0;
		int row = 0;
		while (row < array.GetLength(0))
		{
			int col = 0;
			while (col < array.GetLength(1))
			{
				if (array[row, col] == 1)
				{
					count++;
				}
				col++;
			}
			row++;
		}
		// Shapes with fewer than 10 set cells count as their full box. A 3x3 shape with 7 set
		// cells counts 9, and a 2x4 shape with 5 counts 8.
		if (count < 10)
		{
			MonoBehaviour.print("count vale poco" + count + ". Incrementandolo");
			count = array.GetLength(0) * array.GetLength(1);
		}
		return count;
	}

	public virtual void generateFields()
	{
		// generateField also adds one to tempCounter per spread pass, so maxIterations bounds
		// seeds and passes together. The counter is not reset here.
		while (!(this.occupiedRatio >= this.finalMinOccupiedRatio) && this.tempCounter < this.maxIterations)
		{
			this.generateField();
			this.tempCounter++;
		}
	}

	/// <summary>
	/// Only diagonal neighbours are compared, because x != numberX and y != numberY drop the centre
	/// row and column. For (5,5) it checks (4,4), (4,6), (6,4) and (6,6). Row 0 and column 0 are
	/// never compared.
	/// </summary>
	public virtual bool checkPattern(int number, int numberX, int numberY)
	{
		bool free = true;
		int dx = -1;
		while (dx < 2)
		{
			int dy = -1;
			while (dy < 2)
			{
				int x = dx + numberX;
				int y = dy + numberY;
				if (x > 0 && x <= 11 && y > 0 && y <= 11 && x != numberX && y != numberY && this.terrainGrid[x, y] == number)
				{
					free = false;
					MonoBehaviour.print("COLISION");
					MonoBehaviour.print(x + " : " + y);
					MonoBehaviour.print(number);
				}
				dy++;
			}
			dx++;
		}
		return free;
	}

	public virtual void generateField()
	{
		int x = 0;
		int y = 0;
		bool found = false;
		bool done = false;
		// Draws cells until one has mountainGrid 0, meaning neither mountain nor field.
		while (true)
		{
			x = (int)UnityEngine.Random.Range(0f, 12f);
			y = (int)UnityEngine.Random.Range(0f, 12f);
			if (this.mountainGrid[x, y] == 0)
			{
				found = true;
			}
			if (found)
			{
				break;
			}
		}
		// The product comes before the cast, and the cast truncates toward zero, so 2.7 gives -2.7
		// and then -2. Field textures run from -1 to minus availableAltTextures, while randomize
		// wrote only positive values.
		int altTexture = (int)(UnityEngine.Random.Range(1f, (float)(this.availableAltTextures + 1)) * -1);
		this.mountainGrid[x, y] = -1;
		this.terrainGrid[x, y] = altTexture;
		ArrayList patch = new ArrayList();
		int[,] seed = new int[1, 3];
		seed[0, 0] = x;
		seed[0, 1] = y;
		seed[0, 2] = -1;
		patch.Add(seed);
		// Only the seed enters seedList. Cells added by checkSides stay in the local patch.
		this.seedList.Add(seed);
		this.occupiedSquares++;
		this.occupiedRatio = (float)this.occupiedSquares * 1f / (float)this.totalSize;
		int count = patch.Count;
		// checkSides visits from pos - 1, so each pass starts at the first cell the last one added.
		int pos = count;
		while (!done)
		{
			patch = this.checkSides(patch, pos);
			this.tempCounter++;
			if (patch.Count == count || this.occupiedRatio > this.finalMinOccupiedRatio || this.tempCounter > this.maxIterations)
			{
				done = true;
			}
			else
			{
				// Trace: the seed alone gives count 1 and pos 1, so the first pass visits index 0.
				// If that pass adds two cells, pos becomes 2 and count 3, and the next pass visits
				// indices 1 and 2.
				pos = count + 1;
				count = patch.Count;
			}
		}
	}

	/// <summary>
	/// Writes fixed negative field textures straight into terrainGrid. It sets occupiedRatio above
	/// finalMinOccupiedRatio, so a later generateFields adds nothing. mountainGrid, occupiedSquares
	/// and seedList are left as they were.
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

	/// <summary>
	/// For a cell spread from (x,y), the four neighbours include (x,y) itself, so a new field cell
	/// never repeats the texture of the cell it grew from.
	/// </summary>
	public virtual bool checkRandomNumber(int coordX, int coordY, int genNumber)
	{
		bool found = false;
		if (coordX - 1 >= 0 && this.terrainGrid[coordX - 1, coordY] == genNumber)
		{
			found = true;
		}
		if (coordX + 1 < 12 && this.terrainGrid[coordX + 1, coordY] == genNumber)
		{
			found = true;
		}
		if (coordY - 1 >= 0 && this.terrainGrid[coordX, coordY - 1] == genNumber)
		{
			found = true;
		}
		if (coordY + 1 < 12 && this.terrainGrid[coordX, coordY + 1] == genNumber)
		{
			found = true;
		}
		return found;
	}

	/// <summary>
	/// end is taken before the loop, so cells appended during a pass wait for the next one. Each
	/// free in-bounds neighbour of a visited cell is claimed when a draw falls below
	/// spreadProbability, 0.35 by default.
	/// </summary>
	public virtual ArrayList checkSides(ArrayList array, int pos)
	{
		int start = pos - 1;
		float chance = 0f;
		int end = array.Count;
		int x = default(int);
		int y = default(int);
		bool repeated = false;
		int[,] added = new int[1, 3];
		int[,] cell = new int[1, 3];
		int altTexture = default(int);
		for (int i = start; i < end; i++)
		{
			cell = (int[,])array[i];
			x = cell[0, 0];
			y = cell[0, 1];
			if (x - 1 >= 0 && this.mountainGrid[x - 1, y] == 0)
			{
				chance = UnityEngine.Random.Range(0f, 1f);
				if (!(chance >= this.spreadProbability))
				{
					do
					{
						// UnityEngine.Random is global, so this reseed from elapsed real-time
						// milliseconds also sets the sequence for every Random call that follows.
						UnityEngine.Random.seed = (int)(Time.realtimeSinceStartup * 1000);
						altTexture = (int)(UnityEngine.Random.Range(1f, (float)(this.availableAltTextures + 1)) * -1);
						repeated = this.checkRandomNumber(x - 1, y, altTexture);
					}
					while (repeated);
					this.terrainGrid[x - 1, y] = altTexture;
					// Setting mountainGrid at once means a cell reached from two patch cells in
					// one pass is claimed only once.
					this.mountainGrid[x - 1, y] = -1;
					added = new int[1, 3];
					added[0, 0] = cell[0, 0] - 1;
					added[0, 1] = cell[0, 1];
					added[0, 2] = -1;
					array.Add(added);
					this.occupiedSquares++;
					this.occupiedRatio = (float)this.occupiedSquares * 1f / (float)this.totalSize;
				}
			}
			// The same claim follows for the cell one row down, then for the two column
			// neighbours.
			if (x + 1 < 12 && this.mountainGrid[x + 1, y] == 0)
			{
				chance = UnityEngine.Random.Range(0f, 1f);
				if (!(chance >= this.spreadProbability))
				{
					do
					{
						UnityEngine.Random.seed = (int)(Time.realtimeSinceStartup * 1000);
						altTexture = (int)(UnityEngine.Random.Range(1f, (float)(this.availableAltTextures + 1)) * -1);
						repeated = this.checkRandomNumber(x + 1, y, altTexture);
					}
					while (repeated);
					this.terrainGrid[x + 1, y] = altTexture;
					this.mountainGrid[x + 1, y] = -1;
					added = new int[1, 3];
					added[0, 0] = cell[0, 0] + 1;
					added[0, 1] = cell[0, 1];
					added[0, 2] = -1;
					array.Add(added);
					this.occupiedSquares++;
					this.occupiedRatio = (float)this.occupiedSquares * 1f / (float)this.totalSize;
				}
			}
			if (y - 1 >= 0 && this.mountainGrid[x, y - 1] == 0)
			{
				chance = UnityEngine.Random.Range(0f, 1f);
				if (!(chance >= this.spreadProbability))
				{
					do
					{
						UnityEngine.Random.seed = (int)(Time.realtimeSinceStartup * 1000);
						altTexture = (int)(UnityEngine.Random.Range(1f, (float)(this.availableAltTextures + 1)) * -1);
						repeated = this.checkRandomNumber(x, y - 1, altTexture);
					}
					while (repeated);
					this.terrainGrid[x, y - 1] = altTexture;
					this.mountainGrid[x, y - 1] = -1;
					added = new int[1, 3];
					added[0, 0] = cell[0, 0];
					added[0, 1] = cell[0, 1] - 1;
					added[0, 2] = -1;
					array.Add(added);
					this.occupiedSquares++;
					this.occupiedRatio = (float)this.occupiedSquares * 1f / (float)this.totalSize;
				}
			}
			if (y + 1 < 12 && this.mountainGrid[x, y + 1] == 0)
			{
				chance = UnityEngine.Random.Range(0f, 1f);
				if (!(chance >= this.spreadProbability))
				{
					do
					{
						UnityEngine.Random.seed = (int)(Time.realtimeSinceStartup * 1000);
						altTexture = (int)(UnityEngine.Random.Range(1f, (float)(this.availableAltTextures + 1)) * -1);
						repeated = this.checkRandomNumber(x, y + 1, altTexture);
					}
					while (repeated);
					this.terrainGrid[x, y + 1] = altTexture;
					this.mountainGrid[x, y + 1] = -1;
					added = new int[1, 3];
					added[0, 0] = cell[0, 0];
					added[0, 1] = cell[0, 1] + 1;
					added[0, 2] = -1;
					array.Add(added);
					this.occupiedSquares++;
					this.occupiedRatio = (float)this.occupiedSquares * 1f / (float)this.totalSize;
				}
			}
		}
		return array;
	}

	public virtual void setPattern(GameObject terrain)
	{
		// GetComponent by name returns null when the object has no TerrainGenerator.
		TerrainGenerator terrainGenerator = (TerrainGenerator)terrain.GetComponent("TerrainGenerator");
		terrainGenerator.setPatternData(this.terrainGrid, this.mountainCoordinates, this.coordinatesCounter, this.patternType, this.placedMountainsList, this.mountainRotation, this.seedList);
		terrainGenerator.applyMountainConfiguration();
	}

	public virtual void Main()
	{
	}

	public int maxIterations;

	/// <summary>
	/// Counts field seeds and spread passes over all generateField calls.
	/// </summary>
	public int tempCounter;

	/// <summary>
	/// Positive values are ground textures, negative values are field textures.
	/// </summary>
	public int[,] terrainGrid;

	/// <summary>
	/// 1 marks a mountain cell, -1 a field cell, and 0 a free cell.
	/// </summary>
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

	/// <summary>
	/// Includes the box padding from countSquares and one per field cell.
	/// </summary>
	private int occupiedSquares;

	private float occupiedRatio;

	public float minOccupiedRatio;

	public float spreadProbability;

	public float finalMinOccupiedRatio;

	public int minIteratorCounter;

	public int maxIteratorCounter;

	public ArrayList mountainList;

	public ArrayList bigMountainList;

	/// <summary>
	/// placedMountainsList and mountainRotation always grow together, so index i of one matches
	/// index i of the other.
	/// </summary>
	public ArrayList placedMountainsList;

	public ArrayList mountainRotation;

	public int totalIteratorCounter;

	/// <summary>
	/// Set to 1 by randomizeMountains on the big-mountain path, otherwise 0.
	/// </summary>
	private int patternType;

	/// <summary>
	/// One (row, column, -1) entry per field seed.
	/// </summary>
	public ArrayList seedList;

	private int placementX;

	private int placementY;

	public SceneryStructure tempSceneryStruc;
}
