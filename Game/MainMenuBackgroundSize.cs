using UnityEngine;

/// <summary>
/// Stretches the background to the screen size.
/// </summary>
[System.Serializable]
public class MainMenuBackgroundSize : MonoBehaviour {
	// Use this for initialization
	public void Awake () {
		// The size is read once in Awake, so a later change of resolution is not followed.
		guiTexture.pixelInset = new Rect(0,0,Screen.width,Screen.height);	
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
