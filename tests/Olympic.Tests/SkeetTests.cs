// Skeet (J21): pigeons launched by ClayTargetShooter fly as ClayTargets and are shot through
// ClayFire's screen-space test; hits count and score, a miss breaks the combo, bullets run out,
// and after the semifinal the ranking sends the top two of four to the final.

using System.Collections.Generic;
using System.Linq;
using Olympic.Common;
using UnityEngine;
using Xunit;

public class SkeetTests
{
    [Fact]
    public void SkeetSemifinal_HitsScoreMissBreaksComboBulletsRunOut_TopTwoGoToFinal()
    {
        EngineLoop.Reset();
        GameData.Instance.CurrentGame = eSport.Skeet;

        try
        {
            ClayMaingame game = BuildSkeetGame();
            ClayGameSystem system = ClayGameSystem.Instance;
            Camera mainCamera = system.MainCamera;

            // Initialize, then the intro: the match and its first station are set up before the
            // intro popup, a missing asset here, is asked for. Ready is started as the popups'
            // close events would, and play as the station banner would.
            Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Intro, 10));
            game.DelayCall(game.ReadyGame);
            EngineLoop.Frame();
            game.PlayGame();

            ClayRoundManager rounds = game.clayRoundManager;
            int pigeons = TableManager.Instance.SkeetLevel.GetTargetCount(1, CommonDefine.TournamentType.SemiFinal);
            Assert.Equal(1, rounds.Station);
            Assert.Equal(pigeons, rounds.PigeonCount);
            Assert.Equal(pigeons, rounds.Bullet);

            // Two pigeons shot as they leave the launcher: each counts, scores and raises the combo.
            for (int hit = 1; hit <= 2; ++hit)
            {
                ClayTarget pigeon = WaitForPigeon(rounds);
                Tap(mainCamera.WorldToScreenPoint(pigeon._position));

                Assert.False(pigeon.IsPlaying);
                Assert.DoesNotContain(pigeon, system.TargetList);
                Assert.Equal(hit, system.PigeonCount);
                Assert.Equal(hit, system.Combo);
                Assert.Equal(hit * ClayGameSystem.PigeonScore, system.GameScore);
            }
            IngameRankingSystem.Tournament semi = system.RankingSystem.GetTournament(CommonDefine.TournamentType.SemiFinal);
            Assert.Equal(2, semi.GetScore(0));

            // A shot at the ground, below every pigeon, misses and breaks the combo.
            Vector3 ground = new Vector3(Screen.width * 0.5f, 10f, 0f);
            Tap(ground);
            Assert.Equal(2, system.PigeonCount);
            Assert.Equal(0, system.Combo);
            Assert.Equal(pigeons - 3, rounds.Bullet);

            // Every shot uses a bullet; once they are gone a pigeon in the sights stays whole.
            for (int shot = 0; rounds.IsRemainBullet(); ++shot)
            {
                Assert.True(shot < 100);
                Tap(ground);
            }
            ClayTarget spared = WaitForPigeon(rounds);
            Tap(mainCamera.WorldToScreenPoint(spared._position));
            Assert.True(spared.IsPlaying);
            Assert.Equal(2, system.PigeonCount);

            // The rest of the semifinal: every station launches its pigeons at the rivals too.
            for (int station = 1; station <= ClayDefine.MaxRoundNumber; ++station)
            {
                if (station > 1)
                {
                    game.DelayCall(game.ReadyGame);
                    EngineLoop.Frame();
                    Assert.Equal(station, rounds.Station);
                    game.PlayGame();
                }
                Assert.True(EngineLoop.RunUntil(() => game.CurrGameState != GameBase.GameState.Play, 3000, 1f / 30f));
                Assert.Equal(pigeons, rounds.FiredPigeonCount);
                EngineLoop.Frame();
            }
            game.DelayCall(game.RankingGame);
            EngineLoop.Frame();

            // The four are ranked by pigeons broken (a tie keeps the seat order); the top two play
            // the final, and the player goes on to the final or the third-place match.
            Assert.Equal(2, semi.GetScore(0));
            Assert.True(semi.GetScore(1) + semi.GetScore(2) + semi.GetScore(3) > 0);
            List<int> order = Enumerable.Range(0, 4).OrderByDescending(i => semi.GetScore(i)).ThenBy(i => i).ToList();
            IngameRankingSystem.Tournament final = system.RankingSystem.GetTournament(CommonDefine.TournamentType.Final);
            Assert.Equal(2, final.Count());
            Assert.Contains(semi.players[order[0]], final.players);
            Assert.Contains(semi.players[order[1]], final.players);
            for (int i = 0; i < 4; ++i)
            {
                Assert.Equal(order.IndexOf(i) < 2, semi.IsWin(i));
                Assert.Equal(order.IndexOf(i) + 1, semi.GetRank(i));
            }
            CommonDefine.TournamentType next = order.IndexOf(0) < 2 ? CommonDefine.TournamentType.Final : CommonDefine.TournamentType.ConsolationFinal;
            Assert.Equal(next, system.RankingSystem.TournamentType);
        }
        finally
        {
            Input.SetTouches();
            EngineLoop.Reset();
        }
    }

    // Runs until the launcher sends the next pigeon and returns it, at its start point.
    private static ClayTarget WaitForPigeon(ClayRoundManager rounds)
    {
        int fired = rounds.FiredPigeonCount;
        Assert.True(EngineLoop.RunUntil(() => rounds.FiredPigeonCount > fired, 600));
        List<ClayTarget> targets = ClayGameSystem.Instance.TargetList;
        return targets[targets.Count - 1];
    }

    // One finger down for a frame, then lifted for a frame.
    private static void Tap(Vector3 screenPosition)
    {
        Touch touch = new Touch();
        touch.position = new Vector2(screenPosition.x, screenPosition.y);
        touch.phase = TouchPhase.Began;
        Input.SetTouches(touch);
        EngineLoop.Frame();
        Input.SetTouches();
        EngineLoop.Frame();
    }

    // The skeet scene's root with the parts a station goes through; the root stays inactive until
    // wired, so every Awake sees its fields. The camera looks down +z; the six trajectories run
    // from left to right 40 units in front of it.
    private static ClayMaingame BuildSkeetGame()
    {
        GameObject root = new GameObject("ClayMaingame");
        root.SetActive(false);

        Camera mainCamera = AddChild<Camera>(root, "MainCamera");
        mainCamera.gameObject.tag = "MainCamera";
        mainCamera.gameObject.AddComponent<Animation>();
        ClayCamera clayCamera = mainCamera.gameObject.AddComponent<ClayCamera>();
        Camera uiCamera = AddChild<Camera>(root, "UiCamera2D");

        FeverSystem fever = root.AddComponent<FeverSystem>();
        fever.oneAddPoint = new float[] { 1f, 1f };
        fever.feverTerm = new float[] { 0f, 100f };
        fever.decreaseGaugeInSecond = new float[] { 0f, 1f };

        ClayGameSystem system = root.AddComponent<ClayGameSystem>();
        system.feverSystem = fever;

        ClayEffectManager effects = AddChild<ClayEffectManager>(root, "ClayEffectManager");
        effects.effectMiss = new ParticleSystem[] { AddChild<ParticleSystem>(effects.gameObject, "Miss") };
        effects.effectDiscHit = new ParticleSystem[] { AddChild<ParticleSystem>(effects.gameObject, "DiscHit") };

        ClayTargetShooter shooter = AddChild<ClayTargetShooter>(root, "ClayTargetShooter");
        for (int i = 0; i < (int)ClayDefine.TargetTrajectory.count; ++i)
        {
            ClayTargetTrajectory trajectory = AddChild<ClayTargetTrajectory>(shooter.gameObject, "Trajectory" + i);
            trajectory.tragetSpeedRivision = 1f;
            AddMarker(trajectory.gameObject, "StartMin", new Vector3(-30f, 0f, 40f));
            AddMarker(trajectory.gameObject, "StartMax", new Vector3(-28f, 1f, 40f));
            AddMarker(trajectory.gameObject, "EndMin", new Vector3(28f, 0f, 40f));
            AddMarker(trajectory.gameObject, "EndMax", new Vector3(30f, 1f, 40f));
        }

        IngameObjectPool pool = AddChild<IngameObjectPool>(root, "IngameObjectPool");
        AddChild<ClayTarget>(pool.gameObject, "ClayPigeon:4");

        ClayGun gun = AddChild<ClayGun>(root, "ClayGun");
        ClayFire fire = AddChild<ClayFire>(root, "ClayFire");
        fire.clayGun = gun.gameObject;

        ClayMaingame game = root.AddComponent<ClayMaingame>();
        game.gameSystem = system;
        game.gameCamera = clayCamera;
        game.uiCamera2D = uiCamera;
        game.clayRoundManager = AddChild<ClayRoundManager>(root, "ClayRoundManager");
        game.clayPatternManager = AddChild<ClayPatternManager>(root, "ClayPatternManager");
        game.clayEffectManager = effects;
        game.clayTargetShooter = shooter;
        game.clayFire = fire;
        game.clayBackGround = AddChild<ClayBackGround>(root, "ClayBackGround");

        root.SetActive(true);
        return game;
    }

    private static void AddMarker(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject marker = new GameObject(name);
        marker.transform.parent = parent.transform;
        marker.transform.localPosition = localPosition;
    }

    // Parented before the component is added, so its Awake waits for the root.
    private static T AddChild<T>(GameObject parent, string name) where T : Component
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child.AddComponent<T>();
    }
}
