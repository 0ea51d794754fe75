using UnityEngine;
using UnityEngine.UI;

// The Play scene's prefabs: coins and stars, checkpoints, obstacles, the landing platform, the parachute, point pop-ups and decor.
public static partial class Scenes
{
    class PlayPrefabs
    {
        public GameObject Coin, Star, Bell, Beat, Rock, Log, Balloon, Platform, BonusPoint, PenaltyPoint, LandingBonus, LandingPenalty;
    }

    static PlayPrefabs PlayPrefabSet()
    {
        PlayPrefabs prefabs = new PlayPrefabs();
        prefabs.Coin = PlayCoin("Coin", "coin", PickupType.COIN, false);
        prefabs.Star = PlayCoin("Star", "star", PickupType.STAR, false, prefabs.Coin);
        GameObject bonusCoin = PlayCoin("BonusCoin", "coin", PickupType.COIN, true);
        prefabs.Bell = PlayCheckpoint("Bell", true, bonusCoin);
        prefabs.Beat = PlayCheckpoint("Beat", false, bonusCoin);
        prefabs.Rock = PlayObstacle("Rock", 4f, 0.1f, false);
        prefabs.Log = PlayObstacle("Log", 4f, 0.1f, false);
        prefabs.Balloon = PlayObstacle("Balloon", 3f, 0.05f, true);
        GameObject confetti = Build.Prefab(() =>
        {
            GameObject pieces = PlayThing("Confetti", "confetti", false);
            Build.Add<LifetimeController>(pieces, "Lifetime", 3f);
            return pieces;
        });
        prefabs.Platform = Build.Prefab(() =>
        {
            GameObject platform = PlayThing("LandingPlatform", "platform", false);
            Build.Add<BoxCollider2D>(platform, "size", new Vector2(70f, 6f));
            Build.Add<AudioSource>(platform, "clip", new AudioClip { name = "applause" });
            Build.Add<LandingDetector>(platform, "SoftLandingVelocity", 21f, "HighscorePrefab", Build.Prefab(() => Build.Text(null, "NewHighScore", "NEW HIGH SCORE!").gameObject),
                "BackgroundLightPrefab", Build.Prefab(() => Build.Image(null, "BackgroundLight", Build.Sprite("light")).gameObject), "ConfettiPrefab", confetti);
            return platform;
        });
        prefabs.BonusPoint = PlayPoints("BonusPoint", 1.5f);
        prefabs.PenaltyPoint = PlayPoints("PenaltyPoint", 1.5f);
        prefabs.LandingBonus = PlayPoints("LandingBonus", 5f);
        prefabs.LandingPenalty = PlayPoints("LandingPenalty", 5f);
        return prefabs;
    }

    static GameObject PlayThing(string name, string sprite, bool prefab = true)
    {
        if (prefab)
        {
            return Build.Prefab(() => PlayThing(name, sprite, false));
        }
        GameObject thing = Build.Object(name);
        Build.Add<SpriteRenderer>(thing, "sprite", Build.Sprite(sprite));
        return thing;
    }

    static GameObject PlayCoin(string name, string sprite, PickupType pickup, bool bonus, GameObject trail = null)
    {
        return Build.Prefab(() =>
        {
            GameObject coin = Build.Object(name);
            Build.Add<CircleCollider2D>(coin, "isTrigger", true, "radius", 2f);
            Build.Add<AudioSource>(coin);
            Build.Add<Animator>(coin);
            Canvas canvas = Build.Canvas(name + "Canvas", coin.transform);
            Image image = Build.Image(canvas.transform, name + "Image", Build.Sprite(sprite));
            Build.Add<Coin>(coin, "ScoreValue", 10, "Pickup", pickup, "EnteredAudio", new AudioClip { name = sprite }, "DoubleCoinSprite", Build.Sprite("double_" + sprite), "CoinSpriteRef", image);
            if (trail != null)
            {
                Build.Add<CoinSpawner>(coin, "CoinPrefab", trail, "Beat", 3.5f, "CoinsToSpawn", 5, "CoinAnimController", new RuntimeAnimatorController { name = "CoinSpawn" });
            }
            if (bonus)
            {
                Build.Add<Rigidbody2D>(coin, "mass", 0.1f, "drag", 5f);
                Build.Add<BonusCoin>(coin);
                Build.Add<LifetimeController>(coin, "Lifetime", 3f);
            }
            return coin;
        });
    }

    static GameObject PlayCheckpoint(string name, bool bell, GameObject bonusCoin)
    {
        return Build.Prefab(() =>
        {
            GameObject checkpoint = PlayThing(name, name.ToLower(), false);
            if (bell)
            {
                checkpoint.tag = "Bell";
            }
            Build.Add<BoxCollider2D>(checkpoint, "isTrigger", true, "size", new Vector2(70f, 16f));
            Build.Add<AudioSource>(checkpoint);
            Build.Add<AnimalGenerator>(checkpoint, "Position", new Vector3(2.5f, 0f, 0f));
            Build.Add<Checkpoints>(checkpoint, "Clickable", bell, "BonusMoneyPrefab", bonusCoin, "BonusOffsets", checkpoint.transform, "BonusBase", 0.002f,
                "Incoming", Color.white, "Entered", Color.yellow, "Checked", Color.green, "Missed", Color.grey,
                "EnteredAudio", bell ? new AudioClip { name = "bell_enter" } : null, "PerfectAudio", new AudioClip { name = "perfect" }, "CheckedAudio", new AudioClip { name = "checked" }, "BotchedAudio", new AudioClip { name = "botched" });
            return checkpoint;
        });
    }

    static GameObject PlayObstacle(string name, float radius, float penalty, bool balloon)
    {
        return Build.Prefab(() =>
        {
            GameObject obstacle = PlayThing(name, name.ToLower(), false);
            Build.Add<CircleCollider2D>(obstacle, "radius", radius);
            Build.Add<AudioSource>(obstacle, "clip", new AudioClip { name = "hit" });
            Build.Add<CollisionPenalty>(obstacle, "PenaltyBase", penalty);
            if (balloon)
            {
                GameObject pop = PlayThing("Pop", "pop", false);
                pop.transform.SetParent(obstacle.transform, false);
                Build.Add<Animator>(pop);
                pop.SetActive(false);
                Build.Add<BalloonPop>(obstacle, "AnimationControlsLifetime", true, "DestructionDelay", 0.5f, "PopAnim", pop, "PhysicsPop", true);
            }
            return obstacle;
        });
    }

    static GameObject PlayPoints(string name, float lifetime)
    {
        return Build.Prefab(() =>
        {
            Canvas canvas = Build.Canvas(name);
            Text label = Build.Text(canvas.transform, name + "Text");
            Build.Add<Outline>(label.gameObject);
            Build.Add<BonusPoint>(canvas.gameObject, "BonusText", label);
            Build.Add<LifetimeController>(canvas.gameObject, "Lifetime", lifetime);
            return canvas.gameObject;
        });
    }

    static GameObject PlayParachute()
    {
        return Build.Prefab(() =>
        {
            GameObject parachute = PlayThing("Parachute", "parachute", false);
            Build.Add<Rigidbody2D>(parachute, "mass", 1f, "drag", 20f);
            Build.Add<DistanceJoint2D>(parachute, "distance", 15f);
            Build.Add<ParachuteCableHandler>(parachute, "_ParachuteCableMaterial", new Material((Shader)null) { name = "Cable" }, "_CableStartPoints", new[] { new Vector3(-4f, 0f, 0f), new Vector3(4f, 0f, 0f) });
            return parachute;
        });
    }
}
