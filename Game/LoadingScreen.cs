/*
 * Shows a "Loading....." label and a spinning texture while the scene at build index sceneToLoad
 * loads asynchronously. Start scales the label style and the sizes to the screen height, places
 * the spinner's pivot and starts the load coroutine. Update advances rotationPoint, and OnGUI
 * applies that angle around pivotPoint before drawing the spinner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LoadingScreen : MonoBehaviour
{
	public Texture spinnerTexture;
	public float rotationPoint;
	public Vector2 pivotPoint;
	
	public GUIStyle labelStyle; //Label Style
	
	public int sceneToLoad = 0;
	
	/// <summary>
	/// Screen height divided by 1600, set in Start, and used to scale every size here; an
	/// 800-pixel-high screen gives 0.5, so a 75-point font becomes 37.
	/// </summary>
	private float sizeDifference = 0;
	
	private float valX = .7f;
	
	// Use this for initialization
	void Start ()
	{
		GC.Collect();
		sizeDifference = Screen.height/1600f;
		
		labelStyle.fontSize = (int)(75 * sizeDifference);
		
		labelStyle.contentOffset = new Vector2(labelStyle.contentOffset.x * sizeDifference, labelStyle.contentOffset.y);
		labelStyle.contentOffset = new Vector2(labelStyle.contentOffset.x, labelStyle.contentOffset.y * sizeDifference);
		
		// Offsets the inset by minus half its scaled size, so the GUITexture is centered on its
		// own position.
		guiTexture.pixelInset =  new Rect((guiTexture.texture.width * sizeDifference/2*-1),(guiTexture.texture.height * sizeDifference/2*-1),guiTexture.texture.width * sizeDifference,guiTexture.texture.height * sizeDifference);	
		
		// The pivot sits right of center by 0.7 of the scaled spinner width; OnGUI centers the
		// spinner on this same point, so it spins in place.
		pivotPoint.x = Screen.width/2 + spinnerTexture.width * sizeDifference * valX; 
		pivotPoint.y = Screen.height/2;
		
		StartCoroutine(loadLevel());
	}
	
	void OnGUI()
	{
		GUI.Label(new Rect(Screen.width/2 + guiTexture.texture.width * sizeDifference/2*-1,
		                   Screen.height/2 + guiTexture.texture.height * sizeDifference/2*-1,
		                   guiTexture.texture.width * sizeDifference,
		                   guiTexture.texture.height * sizeDifference),"Loading.....",labelStyle);
		
		//rotate matrix
		GUIUtility.RotateAroundPivot(rotationPoint,pivotPoint);
		
		GUI.DrawTexture(new Rect(Screen.width/2 + spinnerTexture.width * sizeDifference * valX - spinnerTexture.width * sizeDifference/2,
		                         Screen.height/2 - spinnerTexture.height * sizeDifference/2,
		                         spinnerTexture.width * sizeDifference,
		                         spinnerTexture.height * sizeDifference), 
		                spinnerTexture, ScaleMode.ScaleToFit, true, 0);
	}
	
	// Update is called once per frame
	void Update ()
	{
			// Turns 200 degrees per second, kept within 0–360 by the modulo.
			rotationPoint = (rotationPoint + Time.deltaTime * 200) % 360;
	}
	
	public virtual IEnumerator loadLevel()
	{
		GameObject tempGO = GameObject.Find("GameSettings");
		Settings tempSettings = (Settings)tempGO.GetComponent("Settings");
		
		AsyncOperation async = Application.LoadLevelAsync(sceneToLoad);
		
		// Execution resumes here only after the load has finished.
		yield return async;
		
		Debug.Log("Loading complete");
	}
}
