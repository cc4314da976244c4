using UnityEngine;

[System.Serializable]
public class ImageDisplayScenery : MonoBehaviour {
    // MAIN COMPONENTS
        public Camera cam;
        public float alpha = 1;
        private float sizeDifference;
        private float sizeTexture;
        private float screenHeight;
        public float myVar = 0.7f;
        public float myHeight = 1.45f;
        public float magicalValue = 1.2f;
        private float offset;
        public SwipeControl swipeCtrl;
        public Texture2D[] img = new Texture2D[0];
        public Texture2D[] imgNext = new Texture2D[0];
        public Texture2D[] imgPrev = new Texture2D[0];
        private Rect imgRect;
        // transform the matrix so that 0,0 is in the CENTER of the screen
        private bool centerMatrixOnScreen = true;
    
        private Vector3 matrixPosition = Vector3.zero;
        private Vector3 prevMatrixPosition;
        private float matrixAngle;
        private float previousAngle;
        private Quaternion quat = Quaternion.identity;
        private Matrix4x4 matrix;
        // put the input area bigger than the texture, so it covers the whole screen
        // might look redundant with centerMatrixOnScreen, because it basically means the same, but adds a useful margin
        private bool expandInputAreaToFullWidth;
        // DEBUG
        public bool debug;
        public GUIStyle debugBoxStyle;
    //SCENERY MENU
    	public MenuSelectScenery menuInfo;
    public Texture2D textureBackground;
    public Texture2D previousBackground;
    public float crossfadeDuration = 0.5f;
    public float crossfadeEnd = 0;
    public bool fading = false;
    public Texture2D oldText;
    
    
    
	void Start () {
        menuInfo = (MenuSelectScenery)GetComponent("MenuSelectScenery");
        // Auto size scaling ﻿- WIDTH MUST BE % screenHeight

        sizeDifference = Screen.height / 1600f; //Vergrössern von der Achikete im Vergleich tu den anderen
        screenHeight = Screen.height;
        imgRect = new Rect(img[0].width * sizeDifference * -0.5f * magicalValue, img[0].height * sizeDifference * myHeight * -0.5f *magicalValue, img[0].width * sizeDifference  * magicalValue, (img[0].width * sizeDifference)/((img[0].width*1f/img[0].height *1f))*magicalValue); //Grösse und Framing
		}
	// Update is called once per frame
	void Update () {
	}
	public void Awake(){
        // resize defaultTexture
        sizeDifference = Screen.height / 1600f;
        if (!swipeCtrl) swipeCtrl = (SwipeControl)gameObject.GetComponent("SwipeControl");
        if (imgRect==new Rect(0,0,0,0)) imgRect = new Rect(img[0].width * sizeDifference * -0.5f * magicalValue, img[0].height * sizeDifference * myHeight * -0.5f *magicalValue, img[0].width * sizeDifference  * magicalValue, (img[0].width * sizeDifference)/((img[0].width*1f/img[0].height *1f))*magicalValue);
		swipeCtrl.partWidth = img[0].width * sizeDifference;
        swipeCtrl.maxValue = img.Length-1;

		if (expandInputAreaToFullWidth)
			swipeCtrl.SetMouseRect(new Rect(-(Screen.width*.5f), imgRect.y, Screen.width, imgRect.height));
		else
			swipeCtrl.SetMouseRect(imgRect);

		swipeCtrl.CalculateEdgeRectsFromMouseRect(imgRect);

		swipeCtrl.Setup(); // must be called after setting maxValue,mouseRect,partWidth

		if (centerMatrixOnScreen){
			matrixPosition.x += Mathf.Round(Screen.width *.5f);
			matrixPosition.y += Mathf.Round(Screen.height *.5f) ;
		}
	}
    public void NewBackground(object newTex){
        previousBackground = oldText;
        textureBackground = (Texture2D)newTex;
        crossfadeEnd = Time.time+crossfadeDuration;
        fading=true;
    }

	public void updateOldImg(){
		this.img = this.imgNext;
	}

	public void NewBackgroundMulti(Texture2D[] newTex){
		for (int i=0; i<((newTex.Length)); i++){
			this.imgPrev[i] = this.imgNext[i];
			this.imgNext[i] = newTex[i];
		}
		crossfadeEnd = Time.time+crossfadeDuration;
		fading=true;
	}
	public void OnGUI(){
		GUI.depth = 100;
		if (matrixAngle!=previousAngle || matrixPosition!=prevMatrixPosition){
			quat.eulerAngles = new Vector3(0,0,matrixAngle);
			previousAngle = matrixAngle;
			matrix = Matrix4x4.TRS(matrixPosition, quat, Vector3.one);
			prevMatrixPosition = matrixPosition;
			swipeCtrl.matrix = matrix;
		}

		GUI.matrix = matrix;

		// only set the texture offset ONCE per Update()
		// caution: do not calculate with (swipeCtrl.pixelValue+pixelOffset), because rounding errors would happen then
		offset = swipeCtrl.smoothValue - Mathf.Round(swipeCtrl.smoothValue);

		// assuming here that img[0].width == img[1].width == img[2].width, and img[n].height == img.height == img[n].height 
		float imgXOffset = imgRect.x-(offset*imgRect.width);
        if (!(Mathf.Round(swipeCtrl.smoothValue)<0 || Mathf.Round(swipeCtrl.smoothValue) >= System.Linq.Enumerable.Count(img))){
            menuInfo.sceneryIndex = (int)Mathf.Round(swipeCtrl.smoothValue);
		float imgAlpha = 1-Mathf.Abs(offset);

		Color col = GUI.color;
        col.a = imgAlpha;
        GUI.color = col;
          if(fading){
            Color tCol = GUI.color;
            if (crossfadeEnd > Time.time){
            alpha = 1f-((crossfadeEnd - Time.time)/crossfadeDuration);
        	    if(imgPrev[(int)Mathf.Round(swipeCtrl.smoothValue)] != null){
                    GUI.color = new Color(1,1,1, 1-alpha);
                    GUI.DrawTexture(new Rect(imgXOffset, imgRect.y, imgRect.width, imgRect.height), imgPrev[(int)Mathf.Round(swipeCtrl.smoothValue)], ScaleMode.StretchToFill);
    	          }
            }else{
            alpha = 1f;
            }
            GUI.color = new Color(1,1,1, alpha);
            GUI.DrawTexture(new Rect(imgXOffset, imgRect.y, imgRect.width, imgRect.height), imgNext[(int)Mathf.Round(swipeCtrl.smoothValue)], ScaleMode.StretchToFill);
            GUI.color = tCol;
            if (alpha >= 1){
                fading = false;
                updateOldImg();
            }
        }else{
            GUI.DrawTexture(new Rect(imgXOffset, imgRect.y, imgRect.width, imgRect.height), imgNext[(int)Mathf.Round(swipeCtrl.smoothValue)]);
    	}
    }	
		float alpha0 = 0-offset+0;

		Color col0 = GUI.color;
        col0.a = alpha0;
        GUI.color = col0;

		if ( GUI.color.a > 0 && !(Mathf.Round(swipeCtrl.smoothValue)-1<0) && !(Mathf.Round(swipeCtrl.smoothValue)-1 >= System.Linq.Enumerable.Count(img)) ) { 
            menuInfo.sceneryIndex = (int)Mathf.Round(swipeCtrl.smoothValue);
			GUI.DrawTexture(new Rect(imgXOffset-imgRect.width, imgRect.y, imgRect.width, imgRect.height), imgNext[(int)(Mathf.Round(swipeCtrl.smoothValue)-1)]);
			}
		float alpha1 = (0+offset);

		Color col1 = GUI.color;
        col1.a = alpha1;
        GUI.color = col1;

		if ( GUI.color.a > 0 && !(Mathf.Round(swipeCtrl.smoothValue)+1 >= System.Linq.Enumerable.Count(img)) && !(Mathf.Round(swipeCtrl.smoothValue)+1<0) ){
            menuInfo.sceneryIndex = (int)Mathf.Round(swipeCtrl.smoothValue);
			GUI.DrawTexture(new Rect(imgXOffset+imgRect.width, imgRect.y, imgRect.width, imgRect.height), imgNext[(int)(Mathf.Round(swipeCtrl.smoothValue)+1)]);
			}
		float alpha2 = 1f;
		Color col2 = GUI.color;
        col2.a = alpha2;
        GUI.color = col2;

		if(debug){
			GUI.Box (new Rect (-2, -2, 4, 4), GUIContent.none, debugBoxStyle);
			GUI.Box (imgRect, "imgRect with matrix", debugBoxStyle);
			GUI.Box (swipeCtrl.leftEdgeRectForClickSwitch, "<<", debugBoxStyle);
			GUI.Box (swipeCtrl.rightEdgeRectForClickSwitch, ">>", debugBoxStyle);
			GUI.Box (swipeCtrl.mouseRect, "mouseRect", debugBoxStyle);

			// checks how far we are off the texture
			// if zero, the matrix is exact
			GUI.matrix = Matrix4x4.identity;
			
			GUI.Label (new Rect (Input.mousePosition.x+15,  (Screen.height-Input.mousePosition.y)-15, 200, 100), "screen-mouse: " + Input.mousePosition.x + ", " + Input.mousePosition.y + "\nscreen-touch + gui: " + Input.mousePosition.x + ", " + (Screen.height-Input.mousePosition.y));
			Vector3 input = new Vector3(Input.mousePosition.x-Screen.width*.5f, Input.mousePosition.y-Screen.height*.5f,0);
			Vector3 result = swipeCtrl.matrix.MultiplyPoint3x4(input);
			Vector2 resultMouse = new Vector2 (result.x-Screen.width*.5f,  result.y-Screen.height*.5f);
			Vector2 resultTouch = new Vector2 (result.x-Screen.width*.5f,  Screen.height-result.y-Screen.height*.5f);
			GUI.Label (new Rect (Input.mousePosition.x+15,  (Screen.height-Input.mousePosition.y)+15, 200, 100), "matrix-mouse: " + Mathf.Round(resultMouse.x) + ", " + Mathf.Round(resultMouse.y) + "\nmatrix-touch + gui: " + Mathf.Round(resultTouch.x) + ", " + Mathf.Round(resultTouch.y));
		}
	}
}
