/*
 * Stores a screen scale factor at start: the screen height divided by a 768-pixel reference, so a
 * 1536-pixel screen gives 2.
 */
using System;
using UnityEngine;

[Serializable]
public class GameControl : MonoBehaviour
{
    public Texture background;
    public float sizeDifference;

    public void Start()
    {
        sizeDifference = Screen.height / (float) 768;
    }

    public void Update()
    {
    }

    public void Main()
    {
    }
}
