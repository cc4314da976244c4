/*
 * Keeps a scenery's inspector-assigned textures, prefabs and airports, and initializeElements
 * builds 0/1 int grids chosen by sceneryNumber into mountainList and bigMountainList. Each grid
 * starts filled with 1, then selected cells are set to 0, and the grids are added in a fixed order
 * that index-based readers depend on. Start and Update do nothing, so sceneryNumber must be set
 * before initializeElements is called.
 */
using UnityEngine;

[System.Serializable]
public class SceneryStructure : MonoBehaviour {
	
	//===========Creadores de los escenarios==========//
	
	public Texture[] baseTextures; //Loads textures for scenery bases
	public Texture[] objectTextures; //Loads textures for 3D Mesh Objects
	public Texture[] extraTextures; //Loads textures for flat objects
	
	public GameObject[] smallObjects; //Store small Objets
	public GameObject[] bigObjects; //Store big Objects
	
	public GameObject[] smallObjectsLOD;
	public GameObject[] bigObjectsLOD;
	
	public GameObject[] airports; //Airports gameobjects list

	public int sceneryNumber; //Scenery selected
	
	/// <summary>
	/// Entries are int[,] boxed in a non-generic ArrayList, so readers must cast them back; the
	/// first index of each grid is the dimension walked by the x loop.
	/// </summary>
	public System.Collections.ArrayList mountainList = new System.Collections.ArrayList(); //Holds all small mountains
	public System.Collections.ArrayList bigMountainList = new System.Collections.ArrayList(); //Holds all big mountains
	
	public GameObject[] meshColliders; //these meshColliders will be attached to all terrains for collision detection
	
	public void Start () {
	}
	
	public void Update () {
	}
	
	/// <summary>
	/// Appends to both lists without clearing them, so a second call adds duplicate grids; a
	/// sceneryNumber other than 0, 1 or 2 adds nothing.
	/// </summary>
	public void initializeElements(){
		//Using simple matrix to enlarge our mountain
		int[,] matriz1 = new int[7, 7]; //Definimos una matriz de 7x7.
		int[,] matriz1b = new int[6,3];
		int[,] matriz2 = new int[12, 7];
		int[,] matriz3 = new int[10,12];
		int[,] matriz4 = new int[6,4];
		int[,] matriz5 = new int[4,6];
		int[,] matriz6 = new int[8,5];
		
		if(sceneryNumber == 0 || sceneryNumber == 1) {
			//Llenando la matriz con 1
			int x; int y;
			// Every cell is set to 1 first and the cells below are then zeroed; matriz1 keeps 42
			// of its 49 cells, since seven are cleared along row 6 and column 6.
			for (x = 0; x < matriz1.GetLength(0) ; x++) {
				for (y = 0; y < matriz1.GetLength(1) ; y++) {
					matriz1[x,y] = 1;
				}
			}
			
			matriz1[6,0]= 0;
			matriz1[6,1]= 0;
			matriz1[0,6]= 0;
			matriz1[1,6]= 0;
			matriz1[2,6]= 0;
			matriz1[3,6]= 0;
			matriz1[4,6]= 0;
			
			for (x = 0; x < matriz1b.GetLength(0) ; x++) {
				for (y = 0; y < matriz1b.GetLength(1) ; y++) {
					matriz1b[x,y] = 1;
				}
			}
			
			for (x = 0; x < matriz2.GetLength(0) ; x++) {
				for (y = 0; y < matriz2.GetLength(1) ; y++) {
					matriz2[x,y] = 1;
				}
			}
			
			// Fourteen cells are zeroed, leaving 70 of the 84 cells of the 12x7 grid set.
			matriz2[0,0]= 0;
			matriz2[1,0]= 0;
			matriz2[2,0]= 0;
			matriz2[3,0]= 0;
			matriz2[11,0]= 0;
			matriz2[0,1]= 0;
			matriz2[1,1]= 0;
			matriz2[2,1]= 0;
			matriz2[3,1]= 0;
			matriz2[0,2]= 0;
			matriz2[1,2]= 0;
			matriz2[2,2]= 0;
			matriz2[2,6]= 0;
			matriz2[3,6]= 0;
			
			for (x = 0; x < matriz3.GetLength(0) ; x++) {
				for (y = 0; y < matriz3.GetLength(1) ; y++) {
					matriz3[x,y] = 1;
				}
			}   
			
			// Thirty-two cells are cleared, all in rows 0, 1, 7, 8 and 9, so 88 of the 120 cells
			// stay 1.
			matriz3[0,0]= 0;
			matriz3[0,1]= 0;
			matriz3[0,2]= 0;
			matriz3[0,6]= 0;
			matriz3[0,7]= 0;
			matriz3[0,8]= 0;
			matriz3[0,9]= 0;
			matriz3[0,10]= 0;
			matriz3[0,11]= 0;
			matriz3[1,0]= 0;
			matriz3[1,1]= 0;
			matriz3[1,8]= 0;
			matriz3[7,0]= 0;
			matriz3[7,1]= 0;
			matriz3[7,2]= 0;
			matriz3[8,0]= 0;
			matriz3[8,1]= 0;
			matriz3[8,2]= 0;
			matriz3[8,3]= 0;
			matriz3[8,4]= 0;
			matriz3[8,5]= 0;
			matriz3[9,0]= 0;
			matriz3[9,1]= 0;
			matriz3[9,2]= 0;
			matriz3[9,3]= 0;
			matriz3[9,4]= 0;
			matriz3[9,5]= 0;
			matriz3[9,6]= 0;
			matriz3[9,7]= 0;
			matriz3[9,8]= 0;
			matriz3[9,9]= 0;
			matriz3[9,11]= 0;
			
			for (x = 0; x < matriz4.GetLength(0) ; x++) {
				for (y = 0; y < matriz4.GetLength(1) ; y++) {
					matriz4[x,y] = 1;
				}
			}
			
			matriz4[0,3]=0;
			matriz4[5,3]=0;
			
			for (x = 0; x < matriz5.GetLength(0) ; x++) {
				for (y = 0; y < matriz5.GetLength(1) ; y++) {
					matriz5[x,y] = 1;
				}
			}
			matriz5[0,0]=0;
			matriz5[0,1]=0;
			matriz5[1,0]=0;
			
			matriz5[3,3]=0;
			matriz5[3,4]=0;
			matriz5[3,5]=0;
			
			for (x = 0; x < matriz6.GetLength(0) ; x++) {
				for (y = 0; y < matriz6.GetLength(1) ; y++) {
					matriz6[x,y] = 1;
				}
			}   
			
			matriz6[5,0]=0;
			matriz6[6,0]=0;
			matriz6[7,0]=0;
			matriz6[7,1]=0;
			
			matriz6[0,4]=0;
			matriz6[6,4]=0;
			matriz6[7,4]=0;
			
			// Insertion order fixes the indices: the small list holds matriz1, matriz1b, matriz4,
			// matriz5 and matriz6 at 0 to 4, and the big list holds matriz2 then matriz3.
			mountainList.Add(matriz1);
			mountainList.Add(matriz1b);
			mountainList.Add(matriz4);
			mountainList.Add(matriz5);
			mountainList.Add(matriz6);
			
			bigMountainList.Add(matriz2);
			bigMountainList.Add(matriz3);
		} else if(sceneryNumber == 2) {
			int x; int y;
			// Scenery 2 uses four full 12x12 grids of 144 ones each with no cells cleared, two
			// added to each list.
			int[,] matriz4x4 = new int[12, 12];
			int[,] n4x4 = new int[12, 12];
			int[,] k4x4 = new int[12, 12];
			int[,] m4x4 = new int[12, 12];
			
			for (x = 0; x < matriz4x4.GetLength(0) ; x++) {
				for (y = 0; y < matriz4x4.GetLength(1) ; y++) {
					matriz4x4[x,y] = 1;
				}
			}

			for (x = 0; x < n4x4.GetLength(0) ; x++) {
				for (y = 0; y < n4x4.GetLength(1) ; y++) {
					n4x4[x,y] = 1;
				}
			}   

			for (x = 0; x < k4x4.GetLength(0) ; x++) {
				for (y = 0; y < k4x4.GetLength(1) ; y++) {
					k4x4[x,y] = 1;
				}
			}   

			for (x = 0; x < m4x4.GetLength(0) ; x++) {
				for (y = 0; y < m4x4.GetLength(1) ; y++) {
					m4x4[x,y] = 1;
				}
			}   
			
			mountainList.Add(matriz4x4);
			mountainList.Add(n4x4);
			bigMountainList.Add(k4x4);
			bigMountainList.Add(m4x4);
		}
	}
}
