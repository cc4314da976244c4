/*
 * Draws a gold-edition emblem, an optional title banner and a full-screen mask texture, with sizes
 * scaled against a 1600-pixel reference height. Start computes the scale once, and Update rebuilds
 * the emblem rectangle every frame. OnGUI then draws all three at depth val when enabledMask is
 * set, with the mask drawn last.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIMask : MonoBehaviour
{
    public bool enabledMask = true;
    public Texture guiMask;
    public Texture titleBanner;
    public Texture goldEdition;
    public Texture btnBackSmallTexture;
    public int val = 10;
    public float valX = 0.5f, valY = 0.08f;
    public float sizeDifference;
    public Rect rectGE;

    public virtual void OnDestroy()
    {
        guiMask = null;
        titleBanner = null;
    }

    public virtual void Start()
    {
        // For example, an 800-pixel-tall screen gives 0.5, which halves every scaled texture.
        sizeDifference = Screen.height / (float) 1600;
    }

    public virtual void Update()
    {
        // X is half the screen width minus btnBackSmallTexture's height times the scale and valX.
        // Y is valY of the screen height, and the size is the emblem's scaled pixel size.
        rectGE = new Rect(Screen.width / 2 - btnBackSmallTexture.height * sizeDifference * valX,
            Screen.height * valY, goldEdition.width * sizeDifference, goldEdition.height * sizeDifference);
    }

    public virtual void OnGUI()
    {
        GUI.depth = val;

        if (enabledMask)
        {
            GUI.DrawTexture(rectGE, goldEdition, ScaleMode.StretchToFill, true, 0);

            if (titleBanner != null)
                GUI.DrawTexture(
                    new Rect(0, 0, titleBanner.width * sizeDifference, titleBanner.height * sizeDifference),
                    titleBanner, ScaleMode.StretchToFill, true, 0);

            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), guiMask, ScaleMode.StretchToFill, true, 0);
        }
    }

    public void Main()
    {
    }
}
