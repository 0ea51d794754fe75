using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The Play scene as the game's Unity scene holds it.
public static partial class Scenes
{
    static void BuildPlay()
    {
        Services(new Dictionary<string, LevelGenerator>());
    }
}
