// Stand-in for the outside image-effect scripts on the flight cameras: GlowEffect and GlobalFog, behaviours
// that are only switched on and off (GlobalFog also keeps its fog colour). Nothing is rendered.
using UnityEngine;

public class GlowEffect : MonoBehaviour
{
    public float glowIntensity = 1.5f;
}

public class GlobalFog : MonoBehaviour
{
    public Color globalFogColor = Color.gray;
}
