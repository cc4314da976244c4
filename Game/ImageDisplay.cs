using UnityEngine;

/// <summary>
/// The aircraft menu's picture strip, beside ImageDisplayScenery on the scenery menu. The swipe
/// control steps through the aircraft; the rounded swipe value is the menu's aircraftIndex, and the
/// picture shown is that aircraft in the menu's livery. A livery swatch calls NewBackground, which
/// cross-fades from the previous picture (oldText) to the new one.
/// </summary>
[System.Serializable]
public class ImageDisplay : MonoBehaviour {
    // MAIN COMPONENTS
        public float myHeight = 1.45f;
        public float magicalValue = 1.2f;
        private float sizeDifference;
        private float offset;
        public SwipeControl swipeCtrl;
        private Rect imgRect;
        private Vector3 matrixPosition = Vector3.zero;
        private Matrix4x4 matrix;
    //AIRCRAFT MENU
        public MenuSelectAircraft menuInfo;
    public Texture2D previousBackground;
    public float crossfadeDuration = 0.5f;
    public float crossfadeEnd = 0;
    public bool fading = false;
    public Texture2D oldText;
    private int shownAircraft = -1;

	public void Awake(){
        menuInfo = (MenuSelectAircraft)GetComponent("MenuSelectAircraft");
        if (!swipeCtrl) swipeCtrl = (SwipeControl)gameObject.GetComponent("SwipeControl");
        Texture first = picture(0);
        sizeDifference = Screen.height / 1600f;
        imgRect = new Rect(first.width * sizeDifference * -0.5f * magicalValue, first.height * sizeDifference * myHeight * -0.5f * magicalValue, first.width * sizeDifference * magicalValue, first.height * sizeDifference * magicalValue);
        swipeCtrl.partWidth = first.width * sizeDifference;
        swipeCtrl.maxValue = menuInfo.aircraft.Length - 1;
        swipeCtrl.SetMouseRect(imgRect);
        swipeCtrl.CalculateEdgeRectsFromMouseRect(imgRect);
        swipeCtrl.Setup(); // must be called after setting maxValue,mouseRect,partWidth
        // 0,0 is the centre of the screen
        matrixPosition.x = Mathf.Round(Screen.width * .5f);
        matrixPosition.y = Mathf.Round(Screen.height * .5f);
        matrix = Matrix4x4.TRS(matrixPosition, Quaternion.identity, Vector3.one);
	}

    /// <summary>The picture of aircraft i: in the menu's livery when it is the menu's aircraft, else its first.</summary>
    private Texture picture(int i){
        AircraftInfoC info = (AircraftInfoC)menuInfo.aircraft[i].GetComponent("AircraftInfoC");
        return info.aircraftTextures[i == menuInfo.aircraftIndex ? menuInfo.paintJobIndex : 0];
    }

    /// <summary>Cross-fades from oldText to the menu's livery, the picture newTex also holds.</summary>
    public void NewBackground(object newTex){
        previousBackground = oldText;
        crossfadeEnd = Time.time+crossfadeDuration;
        fading=true;
    }

	public void OnGUI(){
		GUI.depth = 100;
		swipeCtrl.matrix = matrix;
		GUI.matrix = matrix;

		int index = (int)Mathf.Clamp(Mathf.Round(swipeCtrl.smoothValue), 0, menuInfo.aircraft.Length - 1);
		// Each swipe step is one of the menu's moves, which start the next aircraft on its first livery.
		while (menuInfo.aircraftIndex > index) menuInfo.moveLeft();
		while (menuInfo.aircraftIndex < index) menuInfo.moveRight();
		// Another aircraft ends the cross-fade of the previous one's liveries.
		if (index != shownAircraft){
			shownAircraft = index;
			fading = false;
		}
		offset = swipeCtrl.smoothValue - index;
		Rect rect = new Rect(imgRect.x - (offset * imgRect.width), imgRect.y, imgRect.width, imgRect.height);
		Texture current = picture(index);

		Color col = GUI.color;
		if (fading){
			if (crossfadeEnd > Time.time){
				float alpha = 1f - ((crossfadeEnd - Time.time) / crossfadeDuration);
				if (previousBackground != null){
					GUI.color = new Color(1, 1, 1, 1 - alpha);
					GUI.DrawTexture(rect, previousBackground, ScaleMode.StretchToFill);
				}
				GUI.color = new Color(1, 1, 1, alpha);
			}
			else {
				fading = false;
			}
		}
		GUI.DrawTexture(rect, current, ScaleMode.StretchToFill);
		GUI.color = col;
	}
}
