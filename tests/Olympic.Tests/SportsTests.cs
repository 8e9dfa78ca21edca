// The sports' rules through their own classes as their main games drive them (J19, J20, J22-J24).
// Each test builds the scene objects a sport's scene holds and runs the frame loop. The popups come
// from prefabs that are not in the repo (Resources holds text only): where a main game opens the HUD,
// the point or quarter result, the finish banner or the pause menu, the test puts a panel built like
// its prefab on the popup storage's shelf and closes it as the player would. The intro popups are not
// built: their handlers stop at the popup, and the test does the level setup they would.

using System;
using System.Reflection;
using Olympic.Common;
using UnityEngine;
using Xunit;

public class SportsTests : IDisposable
{
    public SportsTests()
    {
        EngineLoop.Reset();
    }

    public void Dispose()
    {
        EngineLoop.Reset();
    }

    // ---------------------------------------------------------------- J19 table tennis

    [Fact]
    public void TableTennis_PointGoesToLastHitter_DeuceAndMatchPointAtFinishScore()
    {
        TableMaingame game = BuildTableTennis();
        TableBall ball = TableBall.Instance;
        TableGameSystem system = TableGameSystem.Instance;
        UIPopupPanelHUDTournament hud = StartMatch(game, () => TableLevelManager.Instance.Init(1, CommonDefine.TournamentType.SemiFinal));
        UIPopupPanelHUDTournamentResult result = MakePanel<UIPopupPanelHUDTournamentResult>();
        Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Play, 10));

        // A rally: the player hits, the AI returns it and the player misses: the AI hit last.
        Vector3 start, end;
        ball.GetNextBallPosition(0.5f, out start, out end);
        ball.Play(end, ball.GetReturnPosition(0.5f), 0, false);
        EngineLoop.RunUntil(() => ball.Time01(system.CurrentTime) >= 0.9f, 300);
        ball.Play(start, end, 1, false);
        Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Finish, 300));
        Assert.Equal(new[] { 0, 1 }, system.Score);

        // The result popup closes into the next point; the player's shot that nobody returns
        // is the player's point.
        NextPoint(game, result);
        Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Play, 10));
        ball.Play(end, ball.GetReturnPosition(0.5f), 0, false);
        Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Finish, 300));
        Assert.Equal(new[] { 1, 1 }, system.Score);

        // finishScore 5: one short of it is match point, level there is deuce, and from deuce
        // one point ahead is match point again.
        system.PlayPoint(0);
        system.PlayPoint(0);
        system.PlayPoint(1);
        system.PlayPoint(1);
        Assert.False(system.IsMatchPoint);
        system.PlayPoint(1);
        Assert.True(system.IsMatchPoint);
        system.PlayPoint(0);
        Assert.True(system.IsDeuce);
        Assert.False(system.IsMatchPoint);
        system.PlayPoint(1);
        Assert.True(system.IsMatchPoint);
        Assert.False(system.IsFinishGame);

        // Ready shows the match point banner before play; the player's point makes it 5-5,
        // and the next Ready shows the deuce banner.
        NextPoint(game, result);
        Assert.True(hud.msgMatchPoint.activeSelf);
        Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Play, 200));
        ball.Play(end, ball.GetReturnPosition(0.5f), 0, false);
        Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Finish, 300));
        Assert.Equal(new[] { 5, 5 }, system.Score);
        NextPoint(game, result);
        Assert.True(hud.msgDeuce.activeSelf);

        // From deuce a two-point lead wins.
        system.PlayPoint(0);
        system.PlayPoint(0);
        Assert.True(system.IsFinishGame);
        Assert.True(system.Winner[0]);
    }

    // ---------------------------------------------------------------- J20 tennis

    [Fact]
    public void Tennis_MissedServeAndBallOut_ScoreRunsToGameThroughDeuceAndAdvantage()
    {
        TennisMainGame game = BuildTennis();
        TennisBall ball = TennisBall.Instance;
        TennisGameSystem system = TennisGameSystem.Instance;
        TennisEnemy player = FindCourt(TennisDefine.CourtType.A);
        TennisEnemy server = FindCourt(TennisDefine.CourtType.B);
        TennisDefine.CourtType outCourt = TennisDefine.CourtType.Count;

        StartMatch(game, () => TennisLevelManager.Instance.Init(1, CommonDefine.TournamentType.SemiFinal));
        GameObject serverCharacter = GiveCharacter(server);
        UIPopupPanelHUDTournamentResult result = MakePanel<UIPopupPanelHUDTournamentResult>();
        Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Play, 10));

        // Court B serves (the character's animation events toss and hit); the player does not
        // swipe, the serve bounces twice in court A: the server's point.
        Serve(serverCharacter);
        Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Finish, 600));
        Assert.Same(server, ball.Owner);
        Assert.Equal(new[] { TennisDefine.Point.Love, TennisDefine.Point.Fifteen }, system.Score);

        // Next point: the player returns the serve, as TennisEnemy.DragShot plays a swipe, but
        // beyond court B's baseline: out, so the point goes to court B.
        NextPoint(game, result);
        Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Play, 10));
        ball.onEventOut += court => outCourt = court;
        Serve(serverCharacter);
        Assert.True(EngineLoop.RunUntil(() => ball.IsNetOver, 300));
        Vector3 from = ball._position;
        Vector3 to = new Vector3(0f, 0f, 16f);
        ball.Owner = player;
        ball.IsCheckTarget = true;
        ball.Settings(new[] { from, new Vector3(0f, 3f, (from.z + to.z) * 0.5f), to }, 0f, player.court.GetAttackArea(player.courtType), 1f);
        ball.Play(false, true);
        Assert.True(ball.IsOut);
        Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Finish, 600));
        Assert.Equal(TennisDefine.CourtType.B, outCourt);
        Assert.Same(server, ball.Owner);
        Assert.Equal(new[] { TennisDefine.Point.Love, TennisDefine.Point.Thirty }, system.Score);

        // The score, as the finish handler keeps it: forty-thirty, deuce, advantage, deuce,
        // advantage and game.
        system.PlayPoint(TennisDefine.CourtType.A);
        system.PlayPoint(TennisDefine.CourtType.A);
        system.PlayPoint(TennisDefine.CourtType.A);
        Assert.Equal(new[] { TennisDefine.Point.Forty, TennisDefine.Point.Thirty }, system.Score);
        system.PlayPoint(TennisDefine.CourtType.B);
        Assert.Equal(new[] { TennisDefine.Point.Forty, TennisDefine.Point.Forty }, system.Score);
        system.PlayPoint(TennisDefine.CourtType.A);
        Assert.Equal(new[] { TennisDefine.Point.Advantage, TennisDefine.Point.Forty }, system.Score);
        system.PlayPoint(TennisDefine.CourtType.B);
        Assert.Equal(new[] { TennisDefine.Point.Forty, TennisDefine.Point.Forty }, system.Score);
        system.PlayPoint(TennisDefine.CourtType.B);
        Assert.Equal(TennisDefine.Point.Advantage, system.Score[1]);
        Assert.False(system.IsFinishGame);
        system.PlayPoint(TennisDefine.CourtType.B);
        Assert.Equal(TennisDefine.Point.Win, system.Score[1]);
        Assert.True(system.IsFinishGame);

        // A game from love: fifteen, thirty, forty, game.
        system.ResetPoint();
        TennisDefine.Point[] expected = { TennisDefine.Point.Fifteen, TennisDefine.Point.Thirty, TennisDefine.Point.Forty, TennisDefine.Point.Win };
        foreach (TennisDefine.Point point in expected)
        {
            system.PlayPoint(TennisDefine.CourtType.A);
            Assert.Equal(point, system.Score[0]);
        }
    }

    // ---------------------------------------------------------------- J22 tutorial, J23 pause

    [Fact]
    public void Tutorial_PlaysForFirstTwoMatchesOfEachSport()
    {
        OptionManager.Instance.ClearTutotialAll();

        // Three table tennis matches: the tutorial plays in the first two; the tutorial popup
        // closes into the item view.
        bool[] expected = { true, true, false };
        foreach (bool isTutorial in expected)
        {
            TableMaingame game = BuildTableTennis();
            EngineLoop.Run(2);
            Assert.Equal(isTutorial, game.IsTutorial);
            EngineLoop.Reset();
        }

        TableMaingame tutorialGame = BuildTableTennis();
        EngineLoop.Run(2);
        UIPopupPanel tutorial = Shelve(MakeNamedPanel(tutorialGame.playTutorialNames));
        tutorialGame.TutorialGame();
        Assert.False(tutorialGame.IsTutorial);
        Assert.NotNull(tutorial.onCloseEvent);
    }

    [Fact]
    public void Pause_StopsGameClockAndResumeGoesOn()
    {
        TableMaingame game = BuildTableTennis();
        TableBall ball = TableBall.Instance;
        StartMatch(game, () => TableLevelManager.Instance.Init(1, CommonDefine.TournamentType.SemiFinal));
        Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Play, 10));
        ball.Play(ball.StartBallPosition, ball.GetReturnPosition(0.5f), 0, false);
        EngineLoop.Run(10);

        // The HUD's pause button opens the pause menu: the clock and the ball stand still.
        UIPopupPanelIngamePause pause = Shelve(MakePanel<UIPopupPanelIngamePause>());
        game.gameSystem.PauseGame();
        Assert.Equal(GameBase.GameState.Pause, game.CurrGameState);
        float clock = game.CurrentTime;
        Vector3 position = ball._position;
        EngineLoop.Run(30);
        Assert.Equal(clock, game.CurrentTime);
        Assert.Equal(position, ball._position);

        // Back to the game: play goes on from there and the point is finished.
        UIEventListener.Get(pause.BtnBackToGame).onClick(pause.BtnBackToGame);
        Assert.Equal(GameBase.GameState.Play, game.CurrGameState);
        EngineLoop.Run(5);
        Assert.True(game.CurrentTime > clock);
        Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Finish, 300));
        Assert.Equal(1, TableGameSystem.Instance.Score[0]);
    }

    // ---------------------------------------------------------------- J24 medal

    [Fact]
    public void Bracket_GivesGoldSilverOrBronzeFromSemifinalAndFinalScores()
    {
        // Semifinal won, final won: gold; semifinal won, final lost: silver; semifinal lost,
        // consolation final won: bronze; and lost: no medal.
        Assert.Equal(eMedal.Gold, PlayBracket(3, 1, CommonDefine.TournamentType.Final, 2, 0));
        Assert.Equal(eMedal.Silver, PlayBracket(3, 1, CommonDefine.TournamentType.Final, 1, 4));
        Assert.Equal(eMedal.Bronze, PlayBracket(0, 2, CommonDefine.TournamentType.ConsolationFinal, 5, 3));
        Assert.Equal(eMedal.None, PlayBracket(0, 2, CommonDefine.TournamentType.ConsolationFinal, 1, 3));
    }

    // The four players and the bracket as a main game's OnInitGame sets them up, then the scores
    // its OnRankingGame writes after each match (the other pair's match 1-4).
    private static eMedal PlayBracket(int semiMe, int semiYou, CommonDefine.TournamentType next, int me, int you)
    {
        IngameRankingSystem ranking = new GameObject("IngameRankingSystem").AddComponent<IngameRankingSystem>();
        for (int i = 0; i < 4; ++i)
        {
            ranking.AddPlayer((IngameRankingSystem.GamePlayer)null);
        }
        ranking.Settings(eSport.Basketball);

        IngameRankingSystem.Tournament semifinal = ranking.GetTournament(CommonDefine.TournamentType.SemiFinal);
        IngameRnkingSystemUtility.SetScore(semifinal, semiMe, 0);
        IngameRnkingSystemUtility.SetScore(semifinal, semiYou, 1);
        IngameRnkingSystemUtility.SetScore(semifinal, 1, 2);
        IngameRnkingSystemUtility.SetScore(semifinal, 4, 3);
        ranking.Calculation(CommonDefine.TournamentType.SemiFinal);
        Assert.Equal(next, ranking.TournamentType);

        CommonDefine.TournamentType other = next == CommonDefine.TournamentType.Final ? CommonDefine.TournamentType.ConsolationFinal : CommonDefine.TournamentType.Final;
        IngameRankingSystem.Tournament match = ranking.GetTournament(next);
        IngameRnkingSystemUtility.SetScore(match, me, 0);
        IngameRnkingSystemUtility.SetScore(match, you, 1);
        ranking.Calculation(next);
        IngameRankingSystem.Tournament otherMatch = ranking.GetTournament(other);
        IngameRnkingSystemUtility.SetScore(otherMatch, 1, 0);
        IngameRnkingSystemUtility.SetScore(otherMatch, 4, 1);
        ranking.Calculation(other);

        return (eMedal)ranking.GetMyRank();
    }

    // ---------------------------------------------------------------- the shared match flow

    // Runs the scene to its intro (whose popup is not built), does the intro's level setup, shelves
    // the HUD and enters Ready, whose HUD banner or zero delay then starts play.
    private static UIPopupPanelHUDTournament StartMatch(GameBase game, Action introLevelSetup)
    {
        EngineLoop.Run(3);
        Assert.Equal(GameBase.GameState.Intro, game.CurrGameState);
        introLevelSetup();

        UIPopupPanelHUDTournament hud = Shelve(MakePanel<UIPopupPanelHUDTournament>());
        game.ReadyGame();
        return hud;
    }

    // After the point the main game opens the result popup (a frame later); the player closes it
    // and the popup's close leads to the next state.
    private static void NextPoint(GameBase game, UIPopupPanelHUDTournamentResult result)
    {
        AwaitResult(result)();
    }

    private static Action AwaitResult(UIPopupPanelHUDTournamentResult result)
    {
        result.onCloseEvent = null;
        Shelve(result);
        Assert.True(EngineLoop.RunUntil(() => result.onCloseEvent != null, 10));
        Action close = result.onCloseEvent;
        result.onCloseEvent = null;
        return close;
    }

    // ---------------------------------------------------------------- popups

    // A panel built as its prefab would be: every public GameObject, widget and Animation field is
    // a child object, arrays of serialized groups get two entries, and the Animation holds enough
    // clips for the names the panels index.
    private static T MakePanel<T>() where T : UIPopupPanel
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        T panel = go.AddComponent<T>();
        Fill(panel, go);
        go.SetActive(true);
        return panel;
    }

    private static UIPopupPanel MakeNamedPanel(string name)
    {
        UIPopupPanel panel = MakePanel<UIPopupPanel>();
        panel.gameObject.name = name;
        return panel;
    }

    private static void Fill(object target, GameObject owner)
    {
        foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type type = field.FieldType;
            if (field.GetValue(target) != null && !type.IsArray)
            {
                continue;
            }

            if (type == typeof(GameObject))
            {
                field.SetValue(target, Child(owner, field.Name));
            }
            else if (type == typeof(Animation) || typeof(UIWidget).IsAssignableFrom(type))
            {
                Component component = Child(owner, field.Name).AddComponent(type);
                Animation animation = component as Animation;
                for (int i = 0; animation != null && i < 20; ++i)
                {
                    animation.AddClip(new AnimationClip { length = 0.5f }, "clip" + i);
                }
                field.SetValue(target, component);
            }
            else if (type.IsArray && type.GetElementType().IsClass && !typeof(UnityEngine.Object).IsAssignableFrom(type.GetElementType())
                && type.GetElementType().GetConstructor(Type.EmptyTypes) != null)
            {
                Array array = Array.CreateInstance(type.GetElementType(), 2);
                for (int i = 0; i < array.Length; ++i)
                {
                    object element = Activator.CreateInstance(type.GetElementType());
                    Fill(element, owner);
                    array.SetValue(element, i);
                }
                field.SetValue(target, array);
            }
            else if (type.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(type.GetElementType()) && field.GetValue(target) == null)
            {
                field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
            }
        }
    }

    // Puts the panel on the popup storage's shelf as the destroy-on-close panel PlayPopup asks for.
    private static T Shelve<T>(T panel) where T : UIPopupPanel
    {
        UIPopupStorage storage = UIPopupPanelManager.Instance.GetComponentInChildren<UIPopupStorage>();
        panel.isDestroy = false;
        storage.Push(panel);
        panel.isDestroy = true;
        return panel;
    }

    // ---------------------------------------------------------------- scenes

    private static void AddFever(GameObject root, GameSystemBase system)
    {
        FeverSystem fever = root.AddComponent<FeverSystem>();
        fever.oneAddPoint = new float[] { 1f, 1f, 1f, 1f };
        fever.feverTerm = new float[] { 0f, 10f, 20f, 30f };
        fever.decreaseGaugeInSecond = new float[] { 0f, 1f, 1f, 1f };
        system.feverSystem = fever;
    }

    private static TableMaingame BuildTableTennis()
    {
        GameData.Instance.CurrentGame = eSport.TableTennis;
        GameObject root = new GameObject("TableMaingame");
        root.SetActive(false);

        TableGameSystem system = root.AddComponent<TableGameSystem>();
        AddFever(root, system);
        AddChild<TableLevelManager>(root, "TableLevelManager");

        TableBall ball = AddChild<TableBall>(root, "TableBall");
        ball.ballObject = Child(ball.gameObject, "Ball");
        ball.trailRenderer = AddChild<TrailRenderer>(ball.gameObject, "Trail");
        ball.hitParticle = AddChild<ParticleSystem>(ball.gameObject, "Hit");
        ball.ballStartPosition = Child(root, "Start", new Vector3(0f, 1f, 1.2f)).transform;
        ball.ballEndPositionL = Child(root, "EndL", new Vector3(-0.6f, 1f, -1.2f)).transform;
        ball.ballEndPositionR = Child(root, "EndR", new Vector3(0.6f, 1f, -1.2f)).transform;
        ball.shotAudioClip = new AudioClip[2];
        ball.bounceAudioClip = new AudioClip[2];
        ball.wonAudioClip = new AudioClip[2];
        ball.loseAudioClip = new AudioClip[2];

        TableMaingame game = root.AddComponent<TableMaingame>();
        game.gameSystem = system;
        game.audioVoxScore = new AudioClip[5];
        game.playTutorialNames = "PanelTutorial_TableTennis3D";

        root.SetActive(true);
        return game;
    }

    // A court with the net along x at z = 0, court A (the player) at z < 0 and court B at z > 0.
    // Each area's points 0-1 are its edge away from the net and 2-3 the edge at the net side.
    private static TennisMainGame BuildTennis()
    {
        GameData.Instance.CurrentGame = eSport.Tennis;
        GameObject root = new GameObject("TennisMainGame");
        root.SetActive(false);

        TennisGameSystem system = root.AddComponent<TennisGameSystem>();
        AddFever(root, system);
        AddChild<TennisLevelManager>(root, "TennisLevelManager");
        AddChild<TennisBall>(root, "TennisBall");

        TennisCourtInformation court = AddChild<TennisCourtInformation>(root, "Court");
        court.netPoints = new[] { Child(root, "Net0", new Vector3(-6f, 1f, 0f)).transform, Child(root, "Net1", new Vector3(6f, 1f, 0f)).transform };
        court.areas = new[] { BuildCourtSide(root, -1f), BuildCourtSide(root, 1f) };

        Camera mainCamera = AddChild<Camera>(root, "MainCamera");
        TennisCamera camera = mainCamera.gameObject.AddComponent<TennisCamera>();
        camera.racket = Child(root, "Racket");
        camera.background = AddChild<TennisBackground>(root, "Background");

        TennisEnemy player = BuildEnemy(root, court, TennisDefine.CourtType.A, new Vector3(0f, 0f, -10f), Quaternion.identity);
        player.m_drag = AddChild<TennisDrag>(root, "Drag");
        BuildEnemy(root, court, TennisDefine.CourtType.B, new Vector3(0f, 0f, 10f), Quaternion.Euler(0f, 180f, 0f));

        TennisMainGame game = root.AddComponent<TennisMainGame>();
        game.gameSystem = system;
        game.gameCamera = camera;
        game.objectDragLine = Child(root, "DragLine");
        game.audioWon = new AudioClip[2];
        game.audioLose = new AudioClip[2];
        game.audioVoxScore = new AudioClip[10];

        root.SetActive(true);
        return game;
    }

    private static TennisCourtInformation.AreaInfomation BuildCourtSide(GameObject root, float side)
    {
        TennisCourtInformation.AreaInfomation area = new TennisCourtInformation.AreaInfomation();
        area.move = BuildArea(root, 8f, 16f * side, 0.5f * side);
        area.near = BuildArea(root, 4f, 6f * side, 0.5f * side);
        area.far = BuildArea(root, 4f, 12f * side, 6f * side);
        area.shot = BuildArea(root, 3.5f, 11f * side, 3f * side);
        area.serve = BuildArea(root, 4f, 6f * side, 0.5f * side);
        return area;
    }

    private static TennisArea BuildArea(GameObject root, float halfWidth, float awayZ, float netZ)
    {
        TennisArea area = AddChild<TennisArea>(root, "Area");
        area.points = new[]
        {
            Child(area.gameObject, "p0", new Vector3(-halfWidth, 0f, awayZ)).transform,
            Child(area.gameObject, "p1", new Vector3(halfWidth, 0f, awayZ)).transform,
            Child(area.gameObject, "p2", new Vector3(-halfWidth, 0f, netZ)).transform,
            Child(area.gameObject, "p3", new Vector3(halfWidth, 0f, netZ)).transform,
        };
        return area;
    }

    private static TennisEnemy BuildEnemy(GameObject root, TennisCourtInformation court, TennisDefine.CourtType type, Vector3 position, Quaternion rotation)
    {
        GameObject go = Child(root, "Enemy" + type, position);
        go.transform.rotation = rotation;
        TennisEnemy enemy = go.AddComponent<TennisEnemy>();
        enemy.courtType = type;
        enemy.court = court;
        enemy.shadowObject = Child(go, "Shadow");
        enemy.ptcsShot = AddChild<ParticleSystem>(go, "Shot");
        enemy.maxSpeed = 20f;
        enemy.maxVelocity = 20f;
        enemy.maxForce = 20f;
        enemy.radius = 1.5f;
        enemy.height = 1.5f;
        return enemy;
    }

    private static TennisEnemy FindCourt(TennisDefine.CourtType type)
    {
        foreach (TennisEnemy enemy in UnityEngine.Object.FindObjectsOfType<TennisEnemy>())
        {
            if (enemy.courtType == type)
            {
                return enemy;
            }
        }
        return null;
    }

    // Court B's character, which OnIntroGame loads from an asset bundle prefab that is not in the
    // repo: the object with the animation-event relay and the hand bone the ball is held by.
    private static GameObject GiveCharacter(TennisEnemy enemy)
    {
        GameObject character = Child(enemy.gameObject, "Character");
        TennisCharEvent charEvent = character.AddComponent<TennisCharEvent>();
        GameObject hand = Child(character, "Bip001 L Finger1", enemy.transform.position + new Vector3(0.5f, 2f, 0f));
        SetPrivate(enemy, "m_gobjChar", character);
        SetPrivate(enemy, "m_charEvent", charEvent);
        SetPrivate(enemy, "m_transHand", hand.transform);
        return character;
    }

    // The serve animation's two events: the toss, and the hit a moment later.
    private static void Serve(GameObject character)
    {
        EngineLoop.Frame();
        character.SendMessage("OnServe");
        EngineLoop.Run(20);
        character.SendMessage("OnShot");
    }

    private static void SetPrivate(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    // Parented before the component is added, so its Awake waits for the root.
    private static T AddChild<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    private static GameObject Child(GameObject parent, string name, Vector3 position)
    {
        GameObject child = Child(parent, name);
        child.transform.position = position;
        return child;
    }
}
