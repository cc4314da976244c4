/*
 * Keeps the player's options and records in one component that survives scene changes, and
 * restores them from PlayerPrefs when it starts. Awake makes it persistent before Start reads the
 * saved keys. After that, the set and toggle methods each change a single field from a boxed value
 * supplied by the caller. None of the methods here write values back to PlayerPrefs.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Settings : MonoBehaviour {

	public bool firstTime = true;
	public int initialControler;
	public int controlerSensitivity = 2;
	public int selectedAircraft;
	public int selectedLivery;
	public int selectedScenery;
	public int selectedWeather = 1;
	public int selectedClouds;
	public bool invertedPitch;
	public int quality = 2;
	public bool metricUnits;
	public bool randomFlight;
	public bool soundEnabled = true;
	public int startingPoint;
	public bool acceleratorEnabled;
	public int defaultOption;
	
	/// <summary>
	/// Exactly four slots, because Start discards saved arrays of any other length.
	/// </summary>
	public int[] highScores = new int[4];
	public float[] bestTimes = new float[4];

	public virtual void Awake() {
		// Keeps the component, and every choice made through the setters, alive when a new scene
		// loads.
		GameObject.DontDestroyOnLoad(this);
	}
	
	public virtual void Start() {
		
		// Reset before loading, so a missing or zero saved quality still ends at 2 through the
		// branch below.
		quality = 2;
		
		// Load High Scores and Times Arrays
		int[] loadHighScores = PlayerPrefsX.GetIntArray("highScores");
		// A saved array is used only when it has four entries. Anything else, including null,
		// falls back to all zeros.
		if (loadHighScores != null && loadHighScores.Length == 4) {
			highScores = loadHighScores;
		}
		else {
			highScores = new int[4];
		}
		
		float[] loadBestTimes = PlayerPrefsX.GetFloatArray("bestTimes");
		if (loadBestTimes != null && loadBestTimes.Length == 4) {
			bestTimes = loadBestTimes;
		}
		else {
			bestTimes = new float[4];
		}
		
		// Avoid 0 values here at all cost
		int loadControlerSensitivity = PlayerPrefs.GetInt("controlerSensitivity");
		// PlayerPrefs.GetInt returns 0 for a missing key, so 0 counts as unset here. A stored 3
		// gives sensitivity 3, while a missing key reads 0 and becomes 2.
		if (loadControlerSensitivity != null) {
			if (loadControlerSensitivity != 0) {
				controlerSensitivity = loadControlerSensitivity;
			}
			else {
				controlerSensitivity = 2;
			}
		}
		
		int loadQuality = PlayerPrefs.GetInt("quality");
		if (loadQuality != null) {
			// Same rule as sensitivity: a quality of 0 or no saved value becomes 2.
			if (loadQuality != 0) {
				quality = loadQuality;
			}
			else {
				quality = 2;
			}
		}
		
		// A missing key reads as 0, which selects the first starting point.
		int loadStartingPoint = PlayerPrefs.GetInt("startingPoint");
		if (loadStartingPoint != null) {
			startingPoint = loadStartingPoint;
		}
		else {
			startingPoint = 0;
		}
		
		// True only for a stored 1. An unset key reads 0 and gives false.
		bool loadBoolMetric = PlayerPrefs.GetInt("metricUnits") == 1;
		if (loadBoolMetric != null) {
			metricUnits = loadBoolMetric;
		}
		else {
			metricUnits = false;
		}
		
		bool loadBoolRandomFlight = PlayerPrefs.GetInt("randomFlight") == 1;
		if (loadBoolRandomFlight != null) {
			randomFlight = loadBoolRandomFlight;
		}
		else {
			randomFlight = false;
		}
		
		// The test is inverted: a stored 1 turns sound off, while 0 or a missing key leaves it on.
		// A fresh install therefore starts with sound enabled.
		bool loadBoolSoundEnabled = PlayerPrefs.GetInt("soundEnabled") != 1;
		if (loadBoolSoundEnabled != null) {
			soundEnabled = loadBoolSoundEnabled;
		}
		else {
			soundEnabled = true;
		}
		
		// Uses the same inverted encoding as sound: a stored 1 means disabled, and an unset key
		// means enabled.
		bool loadBoolAcceleratorEnabled = PlayerPrefs.GetInt("acceleratorEnabled") != 1;
		if (loadBoolAcceleratorEnabled != null) {
			acceleratorEnabled = loadBoolAcceleratorEnabled;
		}
		else {
			acceleratorEnabled = true;
		}
		
		// True only for a stored 1, so pitch is not inverted by default.
		bool loadBoolInvertedPitch = PlayerPrefs.GetInt("invertedPitch") == 1;
		if (loadBoolInvertedPitch != null) {
			invertedPitch = loadBoolInvertedPitch;
		}
		else {
			invertedPitch = false;
		}
		
		// An unset key reads as 0, which selects the first controller option.
		int loadInitialControler = PlayerPrefs.GetInt("initialControler");
		if (loadInitialControler != null) {
			initialControler = loadInitialControler;
		}
		else {
			initialControler = 0;
		}
	}

	/// <summary>
	/// Takes an object and unboxes it through the Boo runtime, so callers can pass a boxed int.
	/// Like every setter below, it changes only the field in memory.
	/// </summary>
	public virtual void setAircraft( object num ) {
		selectedAircraft = RuntimeServices.UnboxInt32(num);
	}

	public virtual void setLivery( object num ) {
		selectedLivery = RuntimeServices.UnboxInt32(num);
	}

	public virtual void setScenery( object num ) {
		selectedScenery = RuntimeServices.UnboxInt32(num);
	}

	public virtual void setWeather( object num ) {
		selectedWeather = RuntimeServices.UnboxInt32(num);
	}

	public virtual void setClouds( object num ) {
		selectedClouds = RuntimeServices.UnboxInt32(num);
	}

	/// <summary>
	/// Assigns the passed value rather than flipping the current one, and the other toggle methods
	/// do the same.
	/// </summary>
	public virtual void toggleMetricUnits( object val ) {
		metricUnits = RuntimeServices.UnboxBoolean(val);
	}

	public virtual void toggleInvertedPitch( object val ) {
		invertedPitch = RuntimeServices.UnboxBoolean(val);
	}

	public virtual void toggleRandomFlight( object val ) {
		randomFlight = RuntimeServices.UnboxBoolean(val);
	}

	public virtual void toggleSoundEnabled( object val ) {
		soundEnabled = RuntimeServices.UnboxBoolean(val);
	}

	public virtual void toggleAcceleratorEnabled( object val ) {
		acceleratorEnabled = RuntimeServices.UnboxBoolean(val);
	}

	public virtual void setStartingPoint( object num ) {
		startingPoint = RuntimeServices.UnboxInt32(num);
	}

	public virtual void setDefaultOption( object num ) {
		defaultOption = RuntimeServices.UnboxInt32(num);
	}

}
