using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The Menu scene as the game's Unity scene holds it.
public static partial class Scenes
{
    static void BuildMenu()
    {
        Services(new Dictionary<string, LevelGenerator>());
    }
}
