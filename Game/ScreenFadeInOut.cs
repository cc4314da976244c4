using UnityEngine;

/// <summary>
/// Leaves the flight: once sceneFinishing is raised, the screen fades to black the way the menus
/// fade, and the menus (level 0) are loaded when it is fully dark.
/// </summary>
[System.Serializable]
public class ScreenFadeInOut : MonoBehaviour {
	
	public Texture fadeTexture;
	public float alphaValue = 0;
	public float fadeSpeed = 5;
	public bool sceneFinishing = false;
	public int sceneToLoad = 0;
	
	void Update () {
		if(sceneFinishing)
			endScene();
	}
	
	public void endScene(){
		fadeToBlack();
		// Same approach-and-snap as the menus: Lerp never reaches 1, so 0.99 ends the fade.
		if(alphaValue >= 0.99f){
			alphaValue = 1;
			sceneFinishing = false;
			Application.LoadLevel(sceneToLoad);
		}
	}
	
	public void fadeToBlack(){
		alphaValue = Mathf.Lerp(alphaValue, 1, fadeSpeed * Time.deltaTime);
	}
	
	public void OnGUI(){
		// Drawn over every other GUI.
		GUI.depth = -1000;
		if(alphaValue > 0){
			Color col = GUI.color;
			col.a = alphaValue;
			GUI.color = col;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture, ScaleMode.StretchToFill);
		}
	}
}
