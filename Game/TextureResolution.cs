using UnityEngine;

/// <summary>
/// Shows a texture on this object's GUITexture, stretched to the whole screen.
/// </summary>
[System.Serializable]
public class TextureResolution : MonoBehaviour {
	
	public void NewBackground(Texture newTexture){
		guiTexture.texture = newTexture;
		guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
	}
}
