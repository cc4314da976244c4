using UnityEngine;

/// <summary>
/// What the aircraft menus know of one aircraft: its livery swatches and pictures, where the
/// livery selector frame sits, whether it is bought, the features it shows and its description.
/// </summary>
[System.Serializable]
public class AircraftInfoC : MonoBehaviour {
	
	public Texture[] paintJobTextures; //Swatch shown for each livery
	public Texture[] aircraftTextures; //Picture of the aircraft in each livery
	public int posSelector;
	
	public bool purchased;
	
	public bool gauges;
	public bool gear;
	public bool smoke;
	
	public string text;
}
