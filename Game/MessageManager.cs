using UnityEngine;

/// <summary>
/// Shows one message box for three seconds after printMessage, then destroys its own GameObject, so
/// each message needs a fresh instance.
/// </summary>
[System.Serializable]
public class MessageManager : MonoBehaviour {
	private Rect rectText;
	private Rect rectBackground;
	private string texto;
	public int margin = 40; //px 
	public bool messageOn;
	public GUIStyle labelStyleText;
	public Texture backgrdTexture;
	private float sizeDifference;
	public void Start () {
		// Scale factor against a 1600 px tall reference screen; at 800 px high it is 0.5, so the
		// 52 px font becomes 26 px.
		sizeDifference = Screen.height/1600.0f; //Se ajusta el tamaño de los mensajes segun la resolución actual
		
		labelStyleText.fontSize = (int)(52*sizeDifference); //tamaño de la letra segun resolución
		labelStyleText.contentOffset = new Vector2(labelStyleText.contentOffset.x * sizeDifference, labelStyleText.contentOffset.y);
		labelStyleText.contentOffset = new Vector2(labelStyleText.contentOffset.x, labelStyleText.contentOffset.y * sizeDifference);
		
		margin = (int)(margin * sizeDifference);
		
		// Box is 0.4 of the scaled texture width and 0.2 of its height, centred horizontally; the
		// vertical position uses integer division, so Screen.height/8*3 on 1080 gives 405, not
		// 405.0 from exact math.
		rectBackground= new Rect(Screen.width/2-backgrdTexture.width*sizeDifference*0.2f, Screen.height/8*3-(backgrdTexture.height*sizeDifference)/4, backgrdTexture.width*sizeDifference*0.4f, backgrdTexture.height*sizeDifference*0.2f); //Posición de caja de mensajes
		rectText = rectBackground; //El texto se posiciona dentro de la caja con un margen
		// Rect is a struct, so this changes only rectText; the margin must be already scaled or
		// the text area may go negative on small screens.
		rectText.Set(rectText.x + margin, rectText.y + margin, rectText.width-margin*2, rectText.height-margin*2);
	}
	
	public float timer;
	
	public void Update () {
		// Time is measured from printMessage, and nothing is destroyed until messageOn is set.
		if(messageOn && Time.time-timer > 3) Destroy(gameObject); //Se destruye el mensaje despues de tres segundos
	}
	
	public void printMessage (string text) {
		texto = text;
		timer = Time.time;
		messageOn = true;
	}
	
	public void OnGUI () {
		if(messageOn){
			GUI.DrawTexture(rectBackground, backgrdTexture);
			GUI.Label(rectText, texto, labelStyleText); //Impresión del mensaje
		}
	}
}
