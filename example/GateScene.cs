using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The Gate scene as the game's Unity scene holds it.
public static partial class Scenes
{
    static void BuildGate()
    {
        Services(new Dictionary<string, LevelGenerator>());
    }
}
