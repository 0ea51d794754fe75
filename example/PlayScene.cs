using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The Play scene as the game's Unity scene holds it.
public static partial class Scenes
{
    static void BuildPlay()
    {
        GameObject cameraObject = Build.Object("Main Camera");
        cameraObject.tag = "MainCamera";
        cameraObject.transform.position = new Vector3(0f, 20f, -10f);
        Build.Add<Camera>(cameraObject, "orthographicSize", 60f);
        Build.Add<AudioListener>(cameraObject);
        Camera background = Build.Add<Camera>("BackgroundCamera", cameraObject.transform, "orthographicSize", 60f);
        BoxCollider2D left = Build.Add<BoxCollider2D>("LeftBorder", null, "size", new Vector2(4f, 4000f));
        BoxCollider2D right = Build.Add<BoxCollider2D>("RightBorder", null, "size", new Vector2(4f, 4000f));

        PlayUi ui = PlayCanvases();
        GameObject avatar = PlayAvatar(ui);
        Build.Add<CameraController>(cameraObject, "Target", avatar.transform, "FollowSpeed", 5f, "FollowOffset", new Vector3(0f, -20f, 0f), "WaitingOffset", 20f, "TrackSpeed", 4f,
            "State", CameraState.LOAD, "LeftBorder", left, "RightBorder", right, "LoadingIndicatorRef", ui.Loading);

        PlayPrefabs prefabs = PlayPrefabSet();
        Dictionary<string, LevelGenerator> generators = new Dictionary<string, LevelGenerator>
        {
            { "mountains", PlayLevel("mountains", 3.5f, 5f, new Color(0.4f, 0.6f, 1f), new Color(0.6f, 0.8f, 1f), prefabs, new[] { prefabs.Rock, prefabs.Balloon }, "pine", ui, background) },
            { "jungle", PlayLevel("jungle", 3f, 6f, new Color(0.3f, 0.8f, 0.3f), new Color(0.5f, 0.8f, 0.5f), prefabs, new[] { prefabs.Log, prefabs.Balloon }, "palm", ui, background) }
        };
        Build.Add<LevelGeneratorHandler>("LevelGeneratorHandler", null, "LevelGenerators", new[] { generators["mountains"].gameObject, generators["jungle"].gameObject });
        Services(generators);

        ScoreTracker score = Build.Add<ScoreTracker>("ScoreTracker", null, "ScoreText", ui.Score, "ComboText", ui.Combo, "BonusPointPrefab", prefabs.BonusPoint, "PenaltyPointPrefab", prefabs.PenaltyPoint,
            "LandingBonusPointPrefab", prefabs.LandingBonus, "LandingPenaltyPointPrefab", prefabs.LandingPenalty);
        EngineHost.Set(ui.PostGame, "_ScoreTrackerRef", score);
        float[] multipliers = { 3f, 2f, 1.5f, 1.2f, 1f, 0f };
        AccuracyHandler.AccuracySettings[] accuracy = new AccuracyHandler.AccuracySettings[multipliers.Length];
        for (int i = 0; i < multipliers.Length; i++)
        {
            accuracy[i] = new AccuracyHandler.AccuracySettings { Level = (AccuracyHandler.AccuracyLevels)i, NotificationPrefab = ui.Notifications[i], Multiplier = multipliers[i], DistanceCap = i < 5 ? 20f * (i + 1) : 0f };
        }
        Build.Add<AccuracyHandler>("AccuracyHandler", null, "_AccuracySettings", accuracy, "_InfoHolder", ui.Stats);
        PlayAchievements(avatar, score);
        PlayTutorial(avatar, ui);
        Build.Add<DebugUI>("DebugUI", null, "Avatar", avatar.GetComponent<AvatarController>());
        Build.Add<ScreenshotUtils>("ScreenshotUtils", null);
        Build.Add<FoCGooglePlayHandler>("GooglePlay", null);
    }

    static GameObject PlayAvatar(PlayUi ui)
    {
        GameObject avatar = Build.Object("Avatar");
        avatar.tag = "Player";
        avatar.transform.position = new Vector3(-2f, 0f, 0f);
        Build.Add<SpriteRenderer>(avatar);
        Build.Add<Rigidbody2D>(avatar, "isKinematic", true, "mass", 1f, "drag", 0.5f);
        Build.Add<CircleCollider2D>(avatar, "radius", 2.5f, "sharedMaterial", new PhysicsMaterial2D { name = "Bouncy", bounciness = 0.6f });
        Transform accessories = Build.Object("AccessoryHolder", avatar.transform).transform;
        Build.Add<AvatarController>(avatar, "ParachutePrefab", PlayParachute(), "HeightIndicatorRef", ui.Height, "_AccessoryHolder", accessories, "ParachuteForce", 10f, "MaxVelocity", 60f);
        Build.Add<StartSlingshot>(avatar);
        Build.Add<Shield>(avatar);
        Build.Add<TrailRenderer>(avatar, "time", 0.6f);
        GameObject glow = Build.Object("AvatarGlow");
        Build.Add<SpriteRenderer>(glow, "sprite", Build.Sprite("glow"));
        Build.Add<SelectiveTransformParent>(glow, "UseLateUpdate", true, "PositionParent", avatar.transform, "PositionOffset", new Vector3(0f, 0f, 1f));
        GameObject magnet = Build.Object("CoinMagnet", avatar.transform);
        Build.Add<CircleCollider2D>(magnet, "isTrigger", true);
        Build.Add<CoinMagnet>(magnet, "_MagnetRadius", 1f, "_MagnetStrength", 20f, "_MagnetAcceleration", 60f);
        return avatar;
    }

    static LevelGenerator PlayLevel(string name, float beat, float height, Color indicator, Color ambient, PlayPrefabs prefabs, GameObject[] blocks, string decor, PlayUi ui, Camera background)
    {
        GameObject level = Build.Object("LevelGenerator_" + name);
        level.SetActive(false);
        Transform checkpoints = Build.Object("Checkpoints", level.transform).transform;
        Transform obstacles = Build.Object("Obstacles", level.transform).transform;
        Canvas coins = Build.Canvas("Coins", level.transform);
        CanvasOptimizer optimizer = Build.Add<CanvasOptimizer>(coins.gameObject, "subjects", new List<GameObject>());
        Transform decorHolder = Build.Object("Decor", level.transform).transform;
        GameObject cliff = PlayThing("StartCliff", "cliff_" + name);
        LevelGenerator generator = Build.Add<LevelGenerator>(level, "Beat", beat, "LevelHeight", height, "BasicBlock", new List<GameObject>(blocks), "LandingPlatform", prefabs.Platform,
            "SafePrefab", prefabs.Coin, "StarPrefab", prefabs.Star, "StartCliffPrefab", cliff, "CheckpointBellPrefab", prefabs.Bell, "CheckpointBeatPrefab", prefabs.Beat,
            "CoinHolder", coins.transform, "CheckpointHolder", checkpoints, "ObstacleHolder", obstacles, "PostGameCanvasRef", ui.PostGame.gameObject, "HeightIndicator", ui.Height,
            "HeightIndicatorColor", indicator, "Optimizer", optimizer);
        Build.Add<EuclideanRhytm>(level);
        Build.Add<DecorGenerator>(level, "AmbientColor", ambient, "LevelGeneratorRef", generator, "EasterEgg", PlayThing("EasterEgg", "ufo"), "EasterEggChance", 0.05f,
            "Backgrounds", new[] { PlayThing("Background", "sky_" + name) }, "Decors", new[] { PlayThing("Decor", decor), PlayThing("Cloud", "cloud") }, "DecorHolder", decorHolder,
            "_BackgroundCameraRef", background, "BackgroundHeight", -12f, "BackgroundOffset", 0f, "StartCliffPrefab", cliff, "StartPointPosition", new Vector3(-8f, -6f, 0f),
            "AdditionalObjects", new GameObject[0]);
        return generator;
    }

    static void PlayAchievements(GameObject avatar, ScoreTracker score)
    {
        Transform holder = Build.Object("Achievements").transform;
        Build.Add<CatchEmAllAchievement>("CatchEmAll", holder, "AchievementID", "achievement_catch_em_all", "DisplayName", "Catch 'em all", "_AnimalOwnerRef", Object.FindObjectOfType<AnimalOwner>());
        Build.Add<CuteCannonballAchievement>("CuteCannonball", holder, "AchievementID", "achievement_cute_cannonball", "DisplayName", "Cute cannonball");
        Build.Add<FanFavouriteAchievement>("FanFavourite", holder, "AchievementID", "achievement_fan_favourite", "DisplayName", "Fan favourite");
        Build.Add<LikeMyBirthdayAchievement>("LikeMyBirthday", holder, "AchievementID", "achievement_like_my_birthday", "DisplayName", "Like my birthday");
        Build.Add<MagneticPlayAchievement>("MagneticPlay", holder, "AchievementID", "achievement_magnetic_play", "DisplayName", "Magnetic play", "_AvatarRef", avatar.GetComponent<AvatarController>());
        Build.Add<MillionPointsBabyAchievement>("MillionPointsBaby", holder, "AchievementID", "achievement_million_points_baby", "DisplayName", "Million points, baby", "_ScoreTrackerRef", score);
        Build.Add<PerfectStreakAchievement>("PerfectStreak", holder, "AchievementID", "achievement_perfect_streak", "DisplayName", "Perfect streak");
        Build.Add<RoughLandingAchievement>("RoughLanding", holder, "AchievementID", "achievement_rough_landing", "DisplayName", "Rough landing");
        Build.Add<StarsAchievement>("Stars", holder, "AchievementID", "achievement_stars", "DisplayName", "Stars", "_ScoreTrackerRef", score);
    }

    static void PlayTutorial(GameObject avatar, PlayUi ui)
    {
        GameObject tutorial = Build.Object("Tutorial");
        GameObject slingshot = PlayHint("SlingshotHint", tutorial.transform, "Pull the animal back and let go!");
        slingshot.GetComponent<Canvas>().enabled = false;
        EngineHost.Set(ui.Settings, "_IntroHelper", slingshot.GetComponent<Canvas>());
        GameObject tilt = PlayHint("TiltHint", tutorial.transform, "Tilt to steer!");
        tilt.SetActive(false);
        GameObject tap = PlayHint("TapHint", tutorial.transform, "Tap in the bell!");
        tap.SetActive(false);
        Build.Add<TutorialHandler>(tutorial, "StartSlingshotRefGizmo", slingshot, "TapCheckpointRefGizmo", tap, "OpenParachuteRefGizmo", PlayHint("ParachuteHint", tutorial.transform, "Swipe up for the parachute!"),
            "TiltForControlGizmo", tilt, "AvatarRef", avatar.GetComponent<AvatarController>(), "LastTiltControl", 0.5f, "HelpedTaps", 2);
    }

    static GameObject PlayHint(string name, Transform parent, string text)
    {
        Canvas canvas = Build.Canvas(name, parent);
        Build.Add<Animator>(canvas.gameObject);
        Build.Text(canvas.transform, name + "Text", text);
        return canvas.gameObject;
    }
}
