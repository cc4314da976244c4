/*
 * Draws a heading-up radar at a screen anchor or custom point: a background, one blip per object
 * carrying enemyTag placed by its distance and bearing from centerObject, and an aircraft icon on
 * top. setMapLocation sizes and places the radar once in Start, and nothing is drawn until
 * setAircraft supplies the center transform. With ExecuteInEditMode these callbacks also run in
 * the editor.
 */
using UnityEngine;
 
[System.Serializable]
[ExecuteInEditMode()]
public class SmallRadar : MonoBehaviour {
    public Texture blip;
    public Texture blipChasing;
    public Texture radarBG;
    public Texture aircraftText;
    public Transform centerObject;
    /// <summary>
    /// World-to-pixel factor: a distance of 1000 world units becomes 300 radar pixels.
    /// </summary>
    public float mapScale = 0.3f;
    public int mapSizePercent = 15;
    
    public bool checkAIscript = true;
    public string enemyTag = "Airport";
    
    public radarLocationValues radarLocation = radarLocationValues.bottomLeft;
    
    private float mapWidth;
    private float mapHeight;
    private Vector2 mapCenter;
    public Vector2 mapCenterCustom;
    
    private float bX; private float bY;
    
    public void OnDestroy(){
        blip = null;
        blipChasing = null;
        radarBG = null;
        aircraftText = null;
        centerObject = null;
        enemyTag = null;
    }
    
    public void setAircraft(GameObject go){
        centerObject = go.transform;
        // OnGUI checks this flag, so centerObject is not read before it is assigned here.
        initialized = true;
    }
    
    public void Start () {
        setMapLocation();
    }
    
    private Vector3 centerPos; private float dist;
    private Vector3 extPos; private float dx; private float dz;
    private float deltay;
    private bool initialized;
    /// <summary>
    /// Fraction of the radar's width used as the ring diameter for in-range blips and for pinning
    /// far ones to the edge.
    /// </summary>
    public float sphereCoeficient = 0.85f;
     
    public void OnGUI () {
        if(initialized){
            bX = (centerObject.transform.position.x*mapScale);
            bY = (centerObject.transform.position.z*mapScale);
            GUI.DrawTexture (new Rect (mapCenter.x-mapWidth/2, mapCenter.y-mapHeight/2, mapWidth, mapHeight), radarBG);
            DrawBlipsForEnemies (); //Acá se dibuja el resto de objetos en el radar
            GUI.DrawTexture (new Rect (mapCenter.x-mapWidth*.08f, mapCenter.y-mapWidth*.08f, mapWidth*.16f, mapWidth*.12f), aircraftText); //Se dibuja la foto del aero
        }
    }
     
    public void drawBlip (GameObject go, Texture aTexture) {
        centerPos = centerObject.position;
        extPos = go.transform.position;
     
        dist = Vector3.Distance (centerPos, extPos);
    
        
        dx = centerPos.x - extPos.x;
        dz = centerPos.z - extPos.z;
        // Bearing relative to the aircraft's yaw, shifted so forward points up; with yaw 0 a
        // target straight ahead on +z gives atan2(0, -d) = 180, so deltay = -90, bX = 0 and bY =
        // -dist, drawing it above the center because GUI y grows downward.
        deltay = Mathf.Atan2 (dx, dz) * Mathf.Rad2Deg - 270 - centerObject.eulerAngles.y;
        bX = dist * Mathf.Cos (deltay * Mathf.Deg2Rad);
        bY = dist * Mathf.Sin (deltay * Mathf.Deg2Rad);
        
        bX *= mapScale;
        bY *= mapScale;
     
        // In-range limit in world units: with mapWidth 288 and mapScale 0.3, 288*0.5*0.85/0.3 =
        // 408; nearer objects use their scaled offset, farther ones sit at the same angle on a
        // ring of radius 122.4 px.
        if (dist <= ((mapWidth * .5f * sphereCoeficient)/mapScale))
            GUI.DrawTexture (new Rect (mapCenter.x + bX - (mapWidth * .05f), mapCenter.y + bY - (mapWidth * .05f), (mapWidth * .1f), (mapWidth * .1f)), aTexture);
        else
            GUI.DrawTexture (new Rect (mapCenter.x + Mathf.Cos (deltay * Mathf.Deg2Rad) * (mapWidth * sphereCoeficient) / 2 - 8, mapCenter.y + Mathf.Sin (deltay * Mathf.Deg2Rad) * (mapWidth * sphereCoeficient) / 2 - (((mapWidth) * .05f)), (mapWidth * .1f), (mapWidth * .1f)), aTexture);
     
    }
     
    public void DrawBlipsForEnemies () {
        // Searched on every OnGUI call, which can run several times per frame.
        GameObject[] gos = GameObject.FindGameObjectsWithTag(enemyTag);
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        Texture aText;
        
        EnemyAI ai;
        foreach (GameObject go in gos) {
        aText = blipChasing;
        // With checkAIscript on, each tagged object needs an EnemyAI component, since GetComponent
        // returns null otherwise and reading airportB throws; airportB objects get blip, the rest
        // keep blipChasing.
        if(checkAIscript){
            ai = (EnemyAI)go.GetComponent("EnemyAI");
            if(ai.airportB){
                aText = blip;
            }
        }
        drawBlip(go, aText);
        } 
    }
    
    public void setMapLocation () {
        // Both sides come from Screen.width, keeping the radar square; a 1920-pixel-wide screen at
        // 15 percent gives 288 px, and bottomLeft then centers it at (144, Screen.height - 144).
        mapWidth=(Screen.width)*mapSizePercent/100f;
        mapHeight=(Screen.width)*mapSizePercent/100f;
        
        if(radarLocation == radarLocationValues.topLeft)
            mapCenter = new Vector2(mapWidth/2 + 5, mapHeight/2+5);
        else if(radarLocation == radarLocationValues.topCenter)
            mapCenter = new Vector2(Screen.width/2, mapHeight/2);
        else if(radarLocation == radarLocationValues.topRight)
            mapCenter = new Vector2(Screen.width-mapWidth/2, mapHeight/2);
        else if(radarLocation == radarLocationValues.middleLeft)
            mapCenter = new Vector2(mapWidth/2, Screen.height/2);
        else if(radarLocation == radarLocationValues.middleCenter)
            mapCenter = new Vector2(Screen.width/2, Screen.height/2);
        else if(radarLocation == radarLocationValues.middleRight)
            mapCenter = new Vector2(Screen.width-mapWidth/2, Screen.height/2);
        else if(radarLocation == radarLocationValues.bottomLeft)
            mapCenter = new Vector2(mapWidth/2, Screen.height-mapHeight/2);
        else if(radarLocation == radarLocationValues.bottomCenter)
            mapCenter = new Vector2(Screen.width/2, Screen.height-mapHeight/2);
        else if(radarLocation == radarLocationValues.bottomRight)
            mapCenter = new Vector2(Screen.width-mapWidth/2, Screen.height-mapHeight/2);
        else if(radarLocation == radarLocationValues.custom)
            mapCenter = mapCenterCustom;
    }
}

/// <summary>Where on the screen the small radar is drawn; custom uses mapCenterCustom.</summary>
public enum radarLocationValues { topLeft, topCenter, topRight, middleLeft, middleCenter, middleRight, bottomLeft, bottomCenter, bottomRight, custom }
