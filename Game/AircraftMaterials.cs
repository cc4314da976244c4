/*
 * Recolors the aircraft's materials at run time through shader properties. The body methods loop
 * over aircraftMaterialsList and the cone methods over aircraftCone, each setting the same values
 * on every material in its array. changeMatSettings picks one of six diffuse and rim color pairs
 * by index. Changes are made on the Material objects themselves, so every renderer sharing one of
 * them changes with it.
 */
using System;
using UnityEngine;

[Serializable]
public class AircraftMaterials : MonoBehaviour
{
    public Material[] aircraftMaterialsList;
    public Material[] aircraftCone;
    public int textureNumber;
    public Texture shadowTexture;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void applyTextures(Texture[] textures)
    {
        // textureNumber is reset to the material count and bounds the loop, so textures needs at
        // least that many entries; texture i goes onto material i.
        textureNumber = aircraftMaterialsList.Length;
        for (int i = 0; i < textureNumber; i++)
            aircraftMaterialsList[i].mainTexture = textures[i];
    }

    public virtual void applyMilitaryRim()
    {
        Material material = null;
        // Rim color all zeros, set on every body material; no other property changes.
        Color rimColor = new Color(0f, 0f, 0f, 0f);
        textureNumber = aircraftMaterialsList.Length;
        for (int i = 0; i < textureNumber; i++)
        {
            material = aircraftMaterialsList[i];
            material.SetColor("_RimColor", rimColor);
        }
    }

    public virtual void applyDuskCone()
    {
        Material material = null;
        // Sets diffuse, rim and a cubemap power of 10.61; applyDefaultCone sets the same three
        // properties with its own values.
        Color diffuseColor = new Color(1f, 0.7686f, 0.4196f, 0f);
        Color rimColor = new Color(0.949f, 0.8784f, 0.6901f, 0f);
        for (int i = 0; i < aircraftCone.Length; i++)
        {
            material = aircraftCone[i];
            material.SetColor("_DiffuseColor", diffuseColor);
            material.SetFloat("_CubemapPower", 10.61f);
            material.SetColor("_RimColor", rimColor);
        }
    }

    public virtual void setNoFresnelCone()
    {
        Material material = null;
        // Changes only the rim color, so diffuse and cubemap power stay as the last cone method
        // left them.
        Color rimColor = new Color(0.1568f, 0.1568f, 0.1568f, 0f);
        for (int i = 0; i < aircraftCone.Length; i++)
        {
            material = aircraftCone[i];
            material.SetColor("_RimColor", rimColor);
        }
    }

    public virtual void applyDefaultCone()
    {
        Material material = null;
        Color diffuseColor = new Color(0.7098f, 0.6823f, 0.6823f, 0f);
        Color rimColor = new Color(0.4705f, 0.7098f, 1f, 0f);
        for (int i = 0; i < aircraftCone.Length; i++)
        {
            material = aircraftCone[i];
            material.SetColor("_DiffuseColor", diffuseColor);
            material.SetFloat("_CubemapPower", 2.43f);
            material.SetColor("_RimColor", rimColor);
        }
    }

    public virtual void changeMatSettings(int val)
    {
        Material material = null;
        Color diffuse0 = new Color(0.7568f, 0.7843f, 0.8235f, 0f);
        Color rim0 = new Color(0.4901f, 0.5254f, 0.5882f, 0f);
        Color diffuse1 = new Color(0.5294f, 0.5137f, 0.5137f, 0f);
        Color rim1 = new Color(0.4705f, 0.7098f, 1f, 0f);
        Color diffuse2 = new Color(1f, 0.9372f, 0.7725f, 0f);
        Color rim2 = new Color(0.4352f, 0.396f, 0.3176f, 0f);
        Color diffuse3 = new Color(0.796f, 0.8941f, 0.9254f, 0f);
        Color rim3 = new Color(0.4705f, 0.4431f, 0.2117f, 0f);
        Color diffuse4 = new Color(0.6235f, 0.647f, 0.6745f, 0f);
        Color rim4 = new Color(0.3568f, 0.3882f, 0.4274f, 0f);
        Color diffuse5 = new Color(0.8235f, 0.7294f, 0.4784f, 0f);
        Color rim5 = new Color(0.4352f, 0.396f, 0.3176f, 0f);
        Color diffuseColor = default(Color);
        Color rimColor = default(Color);
        // Values outside 0 to 5 match no case, so both colors stay default, which is (0, 0, 0, 0),
        // and that is applied.
        switch (val)
        {
            case 0:
                diffuseColor = diffuse0;
                rimColor = rim0;
                break;
            case 1:
                diffuseColor = diffuse1;
                rimColor = rim1;
                break;
            case 2:
                diffuseColor = diffuse2;
                rimColor = rim2;
                break;
            case 3:
                diffuseColor = diffuse3;
                rimColor = rim3;
                break;
            case 4:
                diffuseColor = diffuse4;
                rimColor = rim4;
                break;
            case 5:
                diffuseColor = diffuse5;
                rimColor = rim5;
                break;
        }
        // Only the body materials are changed here; the cone materials are left alone.
        textureNumber = aircraftMaterialsList.Length;
        for (int i = 0; i < textureNumber; i++)
        {
            material = aircraftMaterialsList[i];
            material.SetColor("_DiffuseColor", diffuseColor);
            material.SetColor("_RimColor", rimColor);
        }
    }
}
