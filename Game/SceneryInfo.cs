/*
 * Stores a scenery's inspector-set textures and text, plus a weather index and purchase flag
 * changed through setWeather and completePurchase.
 */
using UnityEngine;

[System.Serializable]
public class SceneryInfo : MonoBehaviour {
	
	public Texture[] sceneryTextures;
	public Texture[] weatherTextures;
	public Texture infoTableTexture;
	public string text;
	public string sceneryName;
	public int weatherIndex=1;
	public int posSelector;
	
	public bool purchased;
	
	public void setWeather(object num){
		weatherIndex = System.Convert.ToInt32(num);
	}
	
	public void completePurchase(){
		purchased = true;
	}
}
