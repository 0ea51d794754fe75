using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Accuracy = AccuracyHandler.AccuracyLevels;

// A round in the Play scene, played with touches, tilt and frames; positions are read from the scene.
public class RoundTests
{
    [Fact]
    public void LevelIsBuiltByTheOwnedLevelsGeneratorWithTheRolledCoinPathOnce() => Game.Run(() =>
    {
        Game.Start(Scenes.Play, Device(false, "SelectedLevel", "jungle", "RolledBonus", (int)Bonuswheel.Bonuses.COINS));
        CameraController camera = Game.Find<CameraController>();
        Game.Do("wait 0.5");
        Assert.Equal(CameraState.LOAD, camera.State);
        Assert.Contains("LoadingText: Loading...", Game.Show());
        Game.Do("wait 2.5");
        Assert.Equal(CameraState.JUMP, camera.State);
        Assert.DoesNotContain("LoadingText", Game.Show());
        LevelGenerator level = Game.Find<LevelGenerator>();
        Assert.Equal("LevelGenerator_mountains", level.name);
        Assert.Same(level, Game.Find<LevelGeneratorHandler>().SelectedGenerator);
        Checkpoints[] checkpoints = level.CheckpointHolder.GetComponentsInChildren<Checkpoints>();
        Assert.Equal(13, checkpoints.Length);
        for (int i = 0; i < checkpoints.Length; i++)
        {
            Assert.Equal(-10f * level.Beat * (2 + i), checkpoints[i].transform.position.y, 3);
            Assert.Equal(level._Rythm[i % level._Rythm.Length] == 'X', checkpoints[i].Clickable && checkpoints[i].tag == "Bell");
        }
        Coin[] coins = level.CoinHolder.GetComponentsInChildren<Coin>(true);
        Assert.Equal(14, coins.Select(c => c.transform.position.y).Distinct().Count());
        Assert.InRange(coins.Length, 15, 28);
        Assert.DoesNotContain(coins, c => c.gameObject.activeSelf && Mathf.Abs(c.transform.position.y - camera.transform.position.y) > 60f);
        Assert.Equal((int)Bonuswheel.Bonuses.NONE, PlayerPrefs.GetInt("RolledBonus"));
        Assert.Equal(new[] { 32f, 132f, 232f }, UnityEngine.Object.FindObjectsOfType<Coin>().Where(c => c.Pickup == PickupType.STAR).Select(c => c.transform.position.y).OrderBy(y => y));
        Assert.Equal(3, level.ObstacleHolder.childCount);
        Assert.Equal(-508.5f, Game.Find<LandingDetector>().transform.position.y);
        Assert.True(level.GetComponent<DecorGenerator>().DecorHolder.childCount > 43);
        Assert.Equal(level.HeightIndicatorColor, level.HeightIndicator.color);
        string layout = Layout();
        Begin(false, "SelectedLevel", "jungle", "RolledBonus", (int)Bonuswheel.Bonuses.COINS);
        Assert.Equal(layout, Layout());
    });

    [Fact]
    public void PullingTheAvatarJumpsOnceWithThePullsForce() => Game.Run(() =>
    {
        Begin(false, "LastAvatar", "panda");
        AvatarController avatar = Game.Find<AvatarController>();
        Rigidbody2D body = avatar.GetComponent<Rigidbody2D>();
        PlayableAnimalList.Animal panda = Game.Find<PlayableAnimalList>().GetAnimalByName("panda");
        Assert.Same(panda.Image, avatar.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(panda.GravityScale, body.gravityScale);
        Assert.Equal(-panda.SlingshotForce, avatar.GetComponent<StartSlingshot>().SlingshotPower);
        Assert.Equal(panda.ControlForce, avatar.ControlForce);
        Assert.Null(Game.Find<TutorialHandler>());
        Pull(0f, -160f, 100f);
        Assert.False(avatar.Jumped);
        Pull(0f, -160f);
        Game.Do("wait 0.05");
        float weak = body.velocity.y;
        Assert.True(avatar.Jumped && weak > 20f);
        Pull(0f, -160f);
        Assert.Single(GoogleAnalyticsV3.Sent, "Event category=Avatar action=Jump label=LevelGenerator_mountains value=0");
        Assert.Contains("Event category=Avatar action=UseAnimal label=panda value=0", GoogleAnalyticsV3.Sent);
        Assert.DoesNotContain("[PreGameCanvas]", Game.Show());
        Assert.True(Game.Find<ScoreTracker>().JumpStarted);
        Assert.Equal(CameraState.FOLLOW, Game.Find<CameraController>().State);
        string session = (string)EngineHost.Get(Game.Find<Welsato.Tracking>(), "_SessionID");
        Assert.True(Game.ServerSaw("tracking SendEvent", "SessionID=" + session + " ", "EventName=Avatar AdditionalInfo=Jump"));
        Begin(false, "LastAvatar", "panda");
        Pull(0f, -320f);
        Game.Do("wait 0.05");
        Assert.InRange(Game.Find<AvatarController>().GetComponent<Rigidbody2D>().velocity.y, weak * 1.9f, weak * 2.2f);
    });

    [Fact]
    public void TiltSteersWhileTheScoreGrowsByTheComboAndTheHeightIndicatorEmpties() => Game.Run(() =>
    {
        Begin(false);
        Transform avatar = Game.Find<AvatarController>().transform;
        Rigidbody2D body = avatar.GetComponent<Rigidbody2D>();
        ScoreTracker score = Game.Find<ScoreTracker>();
        Pull(0f, -160f);
        Game.Do("tilt 1", "wait 1");
        Assert.True(body.velocity.x > 10f && avatar.position.x > 3f);
        Game.Do("tilt -1", "wait 1.5", "tilt 0");
        Assert.True(body.velocity.x < -10f);
        Assert.Equal(1, score.CurrentCombo);
        Assert.InRange(score.CurrentScore, 9, 12);
        FallTo(-50f);
        Assert.Equal(1f - Mathf.Abs(avatar.position.y) / 500f, Game.Find<LevelGenerator>().HeightIndicator.fillAmount, 3);
    });

    [Fact]
    public void TapInABellScoresItsAccuracyAndPassingOneUntappedResetsTheCombo() => Game.Run(() =>
    {
        Begin(false);
        ScoreTracker score = Game.Find<ScoreTracker>();
        Checkpoints[] bells = UnityEngine.Object.FindObjectsOfType<Checkpoints>().Where(c => c.Clickable).OrderByDescending(c => c.transform.position.y).ToArray();
        Pull(0f, -160f);
        FallTo(bells[0].transform.position.y + 1f);
        int before = score.CurrentScore;
        Game.Do("tap 540 900");
        Assert.Contains("PerfectNotification: PERFECT!", Game.Show());
        Assert.Equal(2, score.CurrentCombo);
        Assert.True(score.CurrentScore - before > 1000);
        int coins = CoinOwner.Coins;
        Game.Do("wait 0.95");
        Assert.Equal(5, UnityEngine.Object.FindObjectsOfType<BonusCoin>().Length);
        FallTo(bells[1].transform.position.y - 11f);
        Assert.Equal(1, score.CurrentCombo);
        Assert.Equal(Color.green, bells[0].GetComponent<SpriteRenderer>().color);
        Assert.Equal(Color.grey, bells[1].GetComponent<SpriteRenderer>().color);
        Assert.Contains("MissNotification: MISS", Game.Show());
        FallTo(bells[2].transform.position.y + 9.8f);
        Game.Do("tap 540 900");
        Assert.False(bells[2].Clickable);
        Assert.Equal(Color.grey, bells[2].GetComponent<SpriteRenderer>().color);
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 2 }, Enumerable.Range(0, 6).Select(i => AccuracyHandler.GetAccuracyCount((Accuracy)i)));
        Assert.True(CoinOwner.Coins > coins);
    });

    [Fact]
    public void AccuracyCapsGradeTheDistanceFromTheBellsCentreDownToAMiss() => Game.Run(() =>
    {
        Game.Start(Scenes.Play);
        float half = Game.Find<Checkpoints>().GetComponent<BoxCollider2D>().bounds.size.y / 2f;
        float[] distances = { 0f, 0.19f, 0.21f, 0.39f, 0.41f, 0.59f, 0.61f, 0.79f, 0.81f, 0.99f, 1f, 1.3f };
        Accuracy[] expected = { Accuracy.PERFECT, Accuracy.PERFECT, Accuracy.COOL, Accuracy.COOL, Accuracy.NICE, Accuracy.NICE, Accuracy.OK, Accuracy.OK, Accuracy.BARELY, Accuracy.BARELY, Accuracy.MISS, Accuracy.MISS };
        Assert.Equal(expected, distances.Select(d => AccuracyHandler.GetAccuracyForDistance(d * half, half)));
    });

    [Fact]
    public void StarsRaiseTheComboAndLayCoinTrailsThatTheRolledMagnetPullsIn() => Game.Run(() =>
    {
        Begin(false, "RolledBonus", (int)Bonuswheel.Bonuses.MAGNET);
        ScoreTracker score = Game.Find<ScoreTracker>();
        Transform avatar = Game.Find<AvatarController>().transform;
        Coin[] stars = UnityEngine.Object.FindObjectsOfType<Coin>().Where(c => c.Pickup == PickupType.STAR).OrderBy(c => c.transform.position.y).ToArray();
        float aside = stars[0].transform.position.x - avatar.position.x;
        Pull((Mathf.Clamp(aside, -5f, 5f) - aside) * 28f, -1020f);
        Game.Do("wait 0.05");
        Assert.True(Game.Find<CoinMagnet>().gameObject.activeInHierarchy);
        Assert.Equal((int)Bonuswheel.Bonuses.NONE, PlayerPrefs.GetInt("RolledBonus"));
        foreach (Coin star in stars)
        {
            Vector3 at = star.transform.position;
            Rise(at.y, at.x - Mathf.Clamp(at.x - avatar.position.x, -5f, 5f));
        }
        Game.Do("wait 1");
        int collected = score.StarCombo;
        Assert.True(collected > 0);
        Assert.Equal(1 + collected, score.CurrentCombo);
        Coin[] trail = Resources.FindObjectsOfTypeAll<Coin>().Where(c => c.transform.parent == null && c.Pickup == PickupType.COIN && c.GetComponent<BonusCoin>() == null).ToArray();
        Assert.Equal(5 * collected, trail.Length);
        Dictionary<Coin, Vector3> laid = trail.ToDictionary(c => c, c => c.transform.position);
        bool pulled = false;
        float pitch = 1f;
        int coins = CoinOwner.Coins;
        int points = score.CurrentScore;
        Func<bool> watch = () =>
        {
            pulled |= laid.Any(c => c.Key != null && c.Key.enabled && (c.Key.transform.position - c.Value).magnitude > 1f);
            pitch = Mathf.Max(pitch, trail.Where(c => c != null).Select(c => c.GetComponent<AudioSource>().pitch).DefaultIfEmpty(1f).Max());
            return false;
        };
        foreach (Vector3 coin in laid.Values.OrderByDescending(p => p.y))
        {
            Play(() => watch() || avatar.position.y < coin.y - 3f, coin.x, coin.y);
        }
        Assert.True(pulled);
        Assert.True(pitch > 1.02f);
        Assert.True(CoinOwner.Coins - coins >= 5);
        Assert.True(score.CurrentScore - points >= 10 * score.CurrentCombo * (CoinOwner.Coins - coins));
        Assert.Equal(stars.Length, score.StarCombo);
        Assert.Contains("progress achievement_stars 100", Social.Reported);
        Assert.Contains("progress achievement_magnetic_play 100", Social.Reported);
    });

    [Fact]
    public void HittingABalloonCostsItsPenaltyShakesTheCameraReddensTheTrailAndPopsIt() => Game.Run(() =>
    {
        Game.Start(Scenes.Play, Device(false), 3);
        Game.Do("wait 3");
        AvatarController avatar = Game.Find<AvatarController>();
        ScoreTracker score = Game.Find<ScoreTracker>();
        BalloonPop balloon = Game.Find<BalloonPop>();
        Vector3 at = balloon.transform.position;
        Pull(0f, -160f);
        float penalty = (float)EngineHost.Get(balloon.GetComponent<CollisionPenalty>(), "PenaltyBase");
        int before = HitAt(at);
        Assert.InRange(score.CurrentScore - (before - Mathf.RoundToInt(before * penalty)), 0, 1);
        Assert.True((float)EngineHost.Get(Game.Find<CameraController>(), "_ShakeAmplitude") > 0f);
        Assert.False(balloon.GetComponent<SpriteRenderer>().enabled);
        Assert.True(balloon.PopAnim.activeSelf && balloon.GetComponent<Collider2D>().isTrigger);
        FallTo(at.y - 10f);
        Assert.True(balloon == null);
        Assert.True(avatar.transform.position.y < at.y);
    });

    [Fact]
    public void ShieldTakesTheFirstHitAndTheNextCostsThePenaltyBase() => Game.Run(() =>
    {
        Begin(false, "LastAvatar", "panda");
        AvatarController avatar = Game.Find<AvatarController>();
        ScoreTracker score = Game.Find<ScoreTracker>();
        CollisionPenalty[] obstacles = UnityEngine.Object.FindObjectsOfType<CollisionPenalty>().OrderByDescending(o => o.transform.position.y).ToArray();
        Pull(0f, -160f);
        int before = HitAt(obstacles[0].transform.position);
        Assert.InRange(score.CurrentScore - before, 0, 1);
        FallTo(obstacles[0].transform.position.y - 10f);
        avatar.GetComponent<TrailRenderer>().materials[0].color = Color.white;
        before = HitAt(obstacles[1].transform.position);
        float penalty = (float)EngineHost.Get(obstacles[1], "PenaltyBase");
        Assert.InRange(score.CurrentScore - (before - Mathf.RoundToInt(before * penalty)), 0, 1);
    });

    [Fact]
    public void SwipingUpLowDownOpensTheParachuteStopsScoringAndLandsSoftly() => Game.Run(() =>
    {
        Begin(false);
        AvatarController avatar = Game.Find<AvatarController>();
        Rigidbody2D body = avatar.GetComponent<Rigidbody2D>();
        ScoreTracker score = Game.Find<ScoreTracker>();
        Pull(0f, -160f);
        FallTo(-300f);
        Game.Do("drag 540 600 540 1000");
        Assert.False(avatar.ParachuteDeployed);
        Play(() => avatar.CanOpenParachute);
        Game.Do("drag 540 600 540 1000", "wait 0.05");
        Assert.True(avatar.ParachuteDeployed);
        Assert.Same(body, Game.Find<DistanceJoint2D>().connectedBody);
        int before = score.CurrentScore;
        int coins = CoinOwner.Coins;
        Game.Do("wait 0.6");
        Assert.Equal(before + 10 * score.CurrentCombo * (CoinOwner.Coins - coins), score.CurrentScore);
        Assert.True(body.velocity.magnitude < 21f);
        FallTo(-1000f);
        Assert.Contains("LandingBonusText: Soft landing!+", Game.Show());
        Assert.InRange(score.CurrentScore, 2 * before, 3 * before + 100);
        Assert.DoesNotContain("rough_landing", string.Join(",", Social.Reported));
    });

    [Fact]
    public void RoughLandingCostsPointsThenThePostGameShowsTheScoreAndTheNewHighScore() => Game.Run(() =>
    {
        Begin(false, "GamesPlayed", 3);
        ScoreTracker score = Game.Find<ScoreTracker>();
        Pull(0f, -160f);
        FallTo(-500f);
        int before = score.CurrentScore;
        FallTo(-1000f);
        Assert.Contains("LandingPenaltyText: Rough landing!-", Game.Show());
        Assert.InRange(score.CurrentScore, 0, before - 1);
        Assert.True((float)EngineHost.Get(Game.Find<CameraController>(), "_ShakeAmplitude") > 0f);
        Assert.Contains("progress achievement_rough_landing 100", Social.Reported);
        Assert.Equal(4, PlayerPrefs.GetInt("GamesPlayed"));
        int final = score.CurrentScore;
        Game.Do("wait 1.9");
        Assert.DoesNotContain("[PostGameCanvas]", Game.Show());
        Game.Do("wait 0.2");
        string shown = Game.Show();
        Assert.Contains("FinalScoreText: " + final, shown);
        Assert.DoesNotContain("NEW HIGH SCORE", shown);
        Game.Do("wait 2");
        shown = Game.Show();
        Assert.Contains("NewHighScore(Clone): NEW HIGH SCORE!", shown);
        Assert.DoesNotContain("BannerText", shown);
        Assert.DoesNotContain("[ScoreCanvas]", shown);
        Assert.Equal(final, PlayerPrefs.GetInt("HighScore"));
        Assert.Contains("score YOUR_LEADERBOARD_ID " + final, Social.Reported);
    });

    [Fact]
    public void EscapeLeavesBeforeTheJumpAndRestartsAfterItUnlessMarkoAndPlayAgainReplays() => Game.Run(() =>
    {
        Begin(false, "LastAvatar", "marko", "GamesPlayed", 10);
        Game.Do("key Escape");
        Assert.Contains("scene Menu", Game.Show());
        Game.Do("load Play", "wait 3");
        Assert.Equal("marko", PlayerPrefs.GetString("LastAvatar"));
        Pull(0f, 300f);
        Game.Do("wait 0.5", "key Escape");
        Assert.Contains("scene Menu", Game.Show());
        Assert.Equal(0, PlayerPrefs.GetInt("GamesPlayed"));
        Game.Do("load Play", "wait 3");
        Assert.Equal("fox", PlayerPrefs.GetString("LastAvatar"));
        Pull(0f, 300f);
        Game.Do("wait 0.5", "key Escape");
        Assert.Contains("scene Play", Game.Show());
        Assert.False(Game.Find<AvatarController>().Jumped);
        Game.Do("wait 3");
        Pull(0f, 300f);
        FallTo(-1000f);
        Game.Do("wait 2.1", "click PlayAgainButton");
        Assert.Contains("scene Play", Game.Show());
        Assert.False(Game.Find<AvatarController>().Jumped);
        Assert.Equal(1, PlayerPrefs.GetInt("GamesPlayed"));
    });

    [Fact]
    public void FirstGameShowsTheSlingshotTiltTapAndParachuteHintsWithTimeSlowedThenEndsTheTutorial() => Game.Run(() =>
    {
        Begin(true);
        string shown = Game.Show();
        Assert.Contains("SlingshotHintText: Pull the animal back and let go!", shown);
        Assert.DoesNotContain("SettingsButton", shown);
        AvatarController avatar = Game.Find<AvatarController>();
        Checkpoints[] bells = UnityEngine.Object.FindObjectsOfType<Checkpoints>().Where(c => c.Clickable).OrderByDescending(c => c.transform.position.y).ToArray();
        Pull(0f, -160f);
        Game.Do("wait 0.5");
        shown = Game.Show();
        Assert.Contains("TiltHintText: Tilt to steer!", shown);
        Assert.DoesNotContain("SlingshotHint", shown);
        Assert.True(Time.timeScale < 1f);
        Game.Do("tilt 1", "wait 0.5", "tilt 0", "wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("TapHintText: Tap in the bell!", Game.Show());
        Assert.Equal(bells[0].transform.position, GameObject.Find("TapHint").transform.position);
        for (int i = 0; i < 2; i++)
        {
            Play(() => Time.timeScale < 0.05f);
            Assert.InRange(avatar.transform.position.y - bells[i].transform.position.y, 0f, 1f);
            // Time comes back within the revert's 0.2 s, however slow it was.
            Game.Do("tap 540 900", "wait 0.3");
            Assert.Equal(1f, Time.timeScale);
            Game.Do("wait 0.9");
        }
        Assert.Equal(2, AccuracyHandler.GetAccuracyCount(Accuracy.PERFECT));
        Assert.DoesNotContain("TapHint", Game.Show());
        FallTo(Game.Find<LevelGenerator>().LevelHeight * -95f - 1f);
        Game.Do("wait 0.8");
        Assert.Contains("ParachuteHintText: Swipe up for the parachute!", Game.Show());
        Assert.True(Time.timeScale < 0.2f);
        Game.Do("drag 540 600 540 1000", "wait 1.2");
        Assert.True(avatar.ParachuteDeployed);
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("ParachuteHint", Game.Show());
        FallTo(-1000f);
        Assert.Equal(0, PlayerPrefs.GetInt("Experience"));
        Game.Do("wait 2.1");
        Assert.Contains("MenuHint: ", Game.Show());
        Assert.Equal(1, PlayerPrefs.GetInt("Experience"));
        Assert.Equal(0, PlayerPrefs.GetInt("FirstStart"));
        Game.Do("click PlayAgainButton", "wait 3");
        Assert.Null(Game.Find<TutorialHandler>());
    });

    [Fact]
    public void FirstGameStartedWithAStrongPullStillReachesTheBellsAndLands() => Game.Run(() =>
    {
        Begin(true);
        Pull(0f, 480f);
        Game.Do("tilt 0.3", "wait 0.5", "tilt 0");
        FallTo(Game.Find<LevelGenerator>().LevelHeight * -95f - 1f);
        Game.Do("wait 0.8", "drag 540 600 540 1000");
        FallTo(-1000f);
        Assert.True(Game.Find<LandingDetector>().PlayerLanded);
    });

    [Fact]
    public void CannonballAllBellsPerfectAndASoftLandingUnlockTheirAchievements() => Game.Run(() =>
    {
        Begin(false, "RolledBonus", (int)Bonuswheel.Bonuses.STAR);
        ScoreTracker score = Game.Find<ScoreTracker>();
        Assert.Equal(1, score.StarCombo);
        Assert.Equal((int)Bonuswheel.Bonuses.NONE, PlayerPrefs.GetInt("RolledBonus"));
        Assert.True(Social.localUser.authenticated);
        Checkpoints[] bells = UnityEngine.Object.FindObjectsOfType<Checkpoints>().Where(c => c.Clickable).OrderByDescending(c => c.transform.position.y).ToArray();
        List<string> unlocked = new List<string>();
        Game.Find<CuteCannonballAchievement>().OnAchievementUnlocked += a => unlocked.Add(a.AchievementID);
        Pull(-160f, 435f);
        Assert.Contains("progress achievement_cute_cannonball 100", Social.Reported);
        Assert.Equal(new[] { "achievement_cute_cannonball" }, unlocked);
        foreach (Checkpoints bell in bells)
        {
            FallTo(bell.transform.position.y + 1.59f, Lane());
            Game.Do("tap 540 900");
        }
        Assert.Equal(bells.Length, AccuracyHandler.GetAccuracyCount(Accuracy.PERFECT));
        Assert.Equal(5, bells.Length);
        Assert.Contains("progress achievement_perfect_streak 100", Social.Reported);
        Assert.DoesNotContain("fan_favourite", string.Join(",", Social.Reported));
        Play(() => Game.Find<AvatarController>().CanOpenParachute);
        Game.Do("drag 540 600 540 1000");
        FallTo(-1000f);
        Game.Do("wait 1");
        Assert.True(score.CurrentScore > 1000000);
        Assert.Contains("progress achievement_million_points_baby 100", Social.Reported);
        Assert.Contains("progress achievement_fan_favourite 100", Social.Reported);
        Assert.DoesNotContain("rough_landing", string.Join(",", Social.Reported));
        Game.Do("wait 1.2", "click MenuButton", "wait 1");
        Assert.Contains(Social.Reported, r => r.StartsWith("progress achievement_catch_em_all 14.28"));
        // Partial progress is reported, not announced as unlocked.
        Game.Find<CatchEmAllAchievement>().OnAchievementUnlocked += a => unlocked.Add(a.AchievementID);
        Game.Find<CatchEmAllAchievement>().CheckProgress();
        Assert.Equal(new[] { "achievement_cute_cannonball" }, unlocked);
    });

    // The player's side: a new device with its preferences and the Play scene ready, pulls, frames with tilt steering towards x.
    static void Begin(bool tutorial, params object[] prefs)
    {
        Game.Start(Scenes.Play, Device(tutorial, prefs));
        Game.Do("wait 3");
    }

    static string Device(bool tutorial, params object[] prefs)
    {
        string data = Game.NewDevice();
        Application.persistentDataPath = data;
        PlayerPrefs.SetInt("Experience", tutorial ? 0 : 1);
        for (int i = 0; i + 1 < prefs.Length; i += 2)
        {
            if (prefs[i + 1] is string text)
            {
                PlayerPrefs.SetString((string)prefs[i], text);
            }
            else
            {
                PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
            }
        }
        return data;
    }

    static void Pull(float dx, float dy, float beside = 0f)
    {
        Vector3 at = Camera.main.WorldToScreenPoint(Game.Find<AvatarController>().transform.position);
        Game.Do(FormattableString.Invariant($"drag {at.x + beside} {at.y} {at.x + beside + dx} {at.y + dy}"));
    }

    static void Play(Func<bool> done, float x = float.NaN, float y = 0f)
    {
        Transform avatar = Game.Find<AvatarController>().transform;
        Rigidbody2D body = avatar.GetComponent<Rigidbody2D>();
        for (int i = 0; i < 4000 && !done() && !Game.Find<LandingDetector>().PlayerLanded; i++)
        {
            if (!float.IsNaN(x))
            {
                float time = Mathf.Max(Mathf.Abs(y - avatar.position.y) / Mathf.Max(Mathf.Abs(body.velocity.y), 1f), 0.1f);
                Game.Do(FormattableString.Invariant($"tilt {Mathf.Clamp(0.1f * ((x - avatar.position.x) / time - body.velocity.x), -1f, 1f)}"));
            }
            Game.Do("wait 0.01");
        }
        Game.Do("tilt 0");
    }

    static void FallTo(float y, float x = float.NaN)
    {
        Transform avatar = Game.Find<AvatarController>().transform;
        Play(() => avatar.position.y <= y, x, y);
    }

    static void Rise(float y, float x)
    {
        Transform avatar = Game.Find<AvatarController>().transform;
        Play(() => avatar.position.y >= y || avatar.GetComponent<Rigidbody2D>().velocity.y <= 0f, x, y);
    }

    static int HitAt(Vector3 obstacle)
    {
        Transform avatar = Game.Find<AvatarController>().transform;
        foreach (Vector3 above in UnityEngine.Object.FindObjectsOfType<CollisionPenalty>().Select(o => o.transform.position).Where(p => p.y > obstacle.y && p.y < avatar.position.y).OrderByDescending(p => p.y))
        {
            FallTo(above.y + 7f, Lane());
            FallTo(above.y - 7f, Lane());
        }
        ScoreTracker score = Game.Find<ScoreTracker>();
        Material trail = Game.Find<AvatarController>().GetComponent<TrailRenderer>().materials[0];
        int before = score.CurrentScore, last = score.CurrentScore;
        Play(() =>
        {
            before = last;
            last = score.CurrentScore;
            return trail.color.Equals(Color.red);
        }, obstacle.x + 1.5f, obstacle.y);
        return before;
    }

    static float Lane()
    {
        return UnityEngine.Object.FindObjectsOfType<CollisionPenalty>().Max(o => o.transform.position.x) + 7f;
    }

    static string Layout()
    {
        return string.Join(";", UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent != null && t.parent.parent != null && t.parent.parent.GetComponent<LevelGenerator>() != null)
            .Select(t => t.name + FormattableString.Invariant($"{t.position.x},{t.position.y}")));
    }
}
