using System.Collections.Generic;
using UnityEngine;

// The scenes of the game's build settings, and the objects every scene holds.
public static partial class Scenes
{
    public const string Gate = "Gate";
    public const string Menu = "Menu";
    public const string Play = "Play";

    public static void Register()
    {
        EngineHost.RegisterScene(Gate, 0, BuildGate);
        EngineHost.RegisterScene(Menu, 1, BuildMenu);
        EngineHost.RegisterScene(Play, 2, BuildPlay);
    }

    public static PlayableAnimalList.Animal[] Animals()
    {
        return new[]
        {
            Animal("fox", 210, "fox_animal_id", 0, "", 2f, 0),
            Animal("marko", 211, "marco_animal_id", 0, "10Games", 2.2f, 0, true),
            Animal("owl", 212, "owl_animal_id", 0, "FacebookLike", 1.8f, 0),
            Animal("panda", 213, "panda_animal_id", 0, "GooglePlusOne", 2.4f, 1),
            Animal("bird", 214, "bird_animal_id", 0, "TwitterFollow", 1.8f, 0),
            Animal("cat", 215, "cat_animal_id", 2000, "", 2f, 1),
            Animal("bunny", 216, "bunny_animal_id", 2000, "", 1.9f, 0),
            Animal("pig", 217, "pig_animal_id", 2000, "", 2.4f, 2)
        };
    }

    static PlayableAnimalList.Animal Animal(string name, int localizedName, string soomlaId, int price, string condition, float gravityScale, int shield, bool unobtainable = false)
    {
        return new PlayableAnimalList.Animal
        {
            Name = name,
            LocalizedName = localizedName,
            SoomlaID = soomlaId,
            Image = Build.Sprite(name),
            Price = price,
            SpecialCondition = condition,
            GravityScale = gravityScale,
            WeightInKg = 5f,
            ControlForce = 40f,
            SlingshotForce = 150f,
            Shield = shield,
            Unobtainable = unobtainable
        };
    }

    public static PlayableLevelList.Level[] Levels(Dictionary<string, LevelGenerator> generators)
    {
        return new[]
        {
            Level("mountains", 230, 0, true, generators),
            Level("jungle", 231, 5000, true, generators),
            Level("soon", -1, 0, false, generators)
        };
    }

    static PlayableLevelList.Level Level(string name, int localizedName, int price, bool available, Dictionary<string, LevelGenerator> generators)
    {
        LevelGenerator generator;
        generators.TryGetValue(name, out generator);
        return new PlayableLevelList.Level { Name = name, LocalizedName = localizedName, Image = Build.Sprite(name), Price = price, Available = available, LevelGenerator = generator, Additional = new GameObject[0] };
    }

    // The data and owners every scene holds; the level list points at the scene's level generators, if it has any.
    public static void Services(Dictionary<string, LevelGenerator> generators)
    {
        GameObject data = Build.Object("GameData");
        Build.Add<PlayableAnimalList>(data, "_AnimalList", Animals());
        Build.Add<PlayableLevelList>(data, "_LevelList", Levels(generators));
        Build.Add<CoinOwner>(data);
        Build.Add<AnimalOwner>(data);
        Build.Add<LevelOwner>(data, "Levels", new List<string> { "mountains", "jungle" });
        Build.Add<AdSupport>(data);
        GameObject tracking = Build.Object("Tracking");
        Build.Add<Welsato.Tracking>(tracking, "_GameName", "FallOfCutie", "_GameVersion", Application.version, "_SessionTimeout", 300f, "_HeartbeatFrequency", 60f);
        Build.Add<TrackingHandler>(tracking);
        GameObject analytics = Build.Object("GoogleAnalytics");
        Build.Add<GoogleAnalyticsV3>(analytics);
        Build.Add<GoogleAnalyticsHandler>(analytics);
        Build.Add<UnityStandardAssets.ImageEffects.BlurOptimized>(Build.Object("Blur"));
    }
}
