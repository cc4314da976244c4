// The Player's builder for level 2, the flight, and the prefabs GameLoader loads from Resources.
using System;
using UnityEngine;

public static partial class Levels
{
    static void BuildFlight()
    {
    }
}
