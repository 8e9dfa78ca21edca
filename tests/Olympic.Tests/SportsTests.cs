// The sports' rules through their own classes as their main games drive them (J15, J17-J20, J22-J24).
// Table tennis and tennis, and the match flow all sports share, load their scenes by name as the Host
// registers them (from the home, or straight by name after the login), open their popups from the
// registered prefabs and take the player's input through the Host's commands (tap, drag), with the
// game server stand-in answering GameStart and GameFinish. The basketball and soccer tests build the
// scene objects their scenes hold and put panels built like their prefabs on the popup storage's shelf.

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Olympic.Common;
using Olympic.Server;
using UnityEngine;
using Xunit;

public class SportsTests : ServerTestBase
{
    // The player's input while the match is on: in table tennis a finger held where the ball comes
    // (the paddle follows it), in tennis a swipe up and to the right across the ball.
    private const string HoldPaddle = "drag 640 280 640 280 0.5";
    private const string Swipe = "drag 560 100 760 300 0.25";

    // ---------------------------------------------------------------- J15, J19, J22-J24 table tennis

    [Fact]
    public void TableTennis_FromTheHome_TutorialPauseAndThePlayersPointsToTheMedalAndBackHome()
    {
        // A first play of the sport, a level's points short of the next level, and someone just ahead
        // in the sport's ranking.
        GameAccount account = LoginGuest();
        OptionManager.Instance.ClearTutotialAll();
        account.Games[eSport.TableTennis].LevelPoint = 95;
        m_server.Commands.CreateAccount(null, "US").Games[eSport.TableTennis].WinScore = 5;
        int stamina = account.Stamina;
        Application.LoadLevel("MainMenu");
        Do("wait 2", "tap BtnOK", "wait 2", "back", "wait 1", "tap BtnTableTennis", "wait 6");
        Assert.Equal("TableTennis", Application.loadedLevelName);
        Assert.Equal(stamina - 1, account.Stamina);

        // The bracket, the versus card and, on the first play, the tutorial lead to the match.
        TableMaingame game = TableMaingame.Instance;
        Assert.True(PlayUntil(() => game.CurrGameState == GameBase.GameState.Play, "wait 0.5", 30));
        Assert.Subset(new HashSet<string>(m_seen), new HashSet<string> { "PanelHUDInOutro4P", "PanelHUDInOutro2P3D", "PanelTutorial_TableTennis3D" });

        // The HUD's pause button stops the game clock until the player goes back to the game.
        Do("wait 0.5", "tap btnPause");
        Assert.Equal(GameBase.GameState.Pause, game.CurrGameState);
        float clock = game.CurrentTime;
        Do("wait 1");
        Assert.Equal(clock, game.CurrentTime);
        Do("tap BtnBackToGame", "wait 0.2");
        Assert.True(game.CurrentTime > clock);

        // The held paddle returns the ball; a return the opponent misses is the player's point.
        Assert.True(PlayUntil(() => TableGameSystem.Instance.Score[0] > 0, HoldPaddle, 60));

        // To the end: the medal ceremony shows the score the server now holds; with a medal, the level
        // goes up and the player passes the one ahead; then EndGame and home.
        string shownScore = null;
        Assert.True(PlayUntil(() =>
        {
            UIPopupPanelMedalAward medal = Open<UIPopupPanelMedalAward>();
            shownScore = medal != null ? medal.labelAddScoreOffest.text : shownScore;
            return Application.loadedLevelName == "MainMenu";
        }, HoldPaddle, 600));
        Assert.Equal(shownScore, account.Games[eSport.TableTennis].WinScore.ToString());
        bool isMedal = account.Games[eSport.TableTennis].WinScore > 0;
        Assert.Equal(isMedal, m_seen.Contains("PanelLevelChange"));
        Assert.Equal(isMedal, m_seen.Contains("PanelRankingChange"));
    }

    [Fact]
    public void TableTennis_FinishScoreWinsUnlessLevelBeforeItThenTwoAhead()
    {
        LoginGuest();
        Load("TableTennis", eSport.TableTennis);
        TableGameSystem system = TableGameSystem.Instance;

        // finishScore 5: one short of it is match point, level there is deuce, and from deuce one
        // point ahead is match point again and two ahead wins.
        system.ResetPoint();
        foreach (int side in new[] { 0, 0, 1, 1, 0, 1 })
        {
            system.PlayPoint(side);
        }
        Assert.False(system.IsMatchPoint);
        system.PlayPoint(1);
        Assert.True(system.IsMatchPoint);
        system.PlayPoint(0);
        Assert.True(system.IsDeuce);
        Assert.False(system.IsMatchPoint);
        system.PlayPoint(1);
        Assert.True(system.IsMatchPoint);
        Assert.False(system.IsFinishGame);
        system.PlayPoint(1);
        Assert.True(system.IsFinishGame);
        Assert.True(system.Winner[1]);

        // Not level before it: the first to five wins.
        system.ResetPoint();
        foreach (int side in new[] { 0, 0, 0, 1, 0, 0 })
        {
            system.PlayPoint(side);
        }
        Assert.True(system.IsFinishGame);
        Assert.Equal(new[] { 5, 1 }, system.Score);
    }

    // ---------------------------------------------------------------- J20 tennis

    [Fact]
    public void Tennis_ServeNotReturnedIsTheServersPoint_SwipeAcrossTheBallWinsThePlayersPoint()
    {
        LoginGuest();
        Load("Tennis", eSport.Tennis);
        TennisGameSystem system = TennisGameSystem.Instance;

        // Court B serves as its character's serve animation tosses and hits; left alone, the serve
        // bounces twice in court A.
        Assert.True(PlayUntil(() => system.Score[1] == TennisDefine.Point.Fifteen, "wait 0.5", 40));
        Assert.Equal(TennisDefine.Point.Love, system.Score[0]);

        // A swipe across the ball sends it past the opponent.
        Assert.True(PlayUntil(() => system.Score[0] == TennisDefine.Point.Fifteen, Swipe, 60));
    }

    [Fact]
    public void Tennis_ScoreRunsToGameThroughDeuceAndAdvantage()
    {
        LoginGuest();
        Load("Tennis", eSport.Tennis);
        TennisGameSystem system = TennisGameSystem.Instance;

        // Fifteen, thirty, forty-thirty, deuce, advantage, deuce, advantage and game.
        system.ResetPoint();
        foreach (TennisDefine.CourtType court in new[] { TennisDefine.CourtType.A, TennisDefine.CourtType.B, TennisDefine.CourtType.A, TennisDefine.CourtType.B, TennisDefine.CourtType.A })
        {
            system.PlayPoint(court);
        }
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

        // From love, four points in a row win the game.
        system.ResetPoint();
        TennisDefine.Point[] expected = { TennisDefine.Point.Fifteen, TennisDefine.Point.Thirty, TennisDefine.Point.Forty, TennisDefine.Point.Win };
        foreach (TennisDefine.Point point in expected)
        {
            system.PlayPoint(TennisDefine.CourtType.A);
            Assert.Equal(point, system.Score[0]);
        }
    }

    // ---------------------------------------------------------------- J17 basketball

    [Fact]
    public void Basketball_GoalAndNoGoal_FourQuartersThenOvertimeOnATie()
    {
        BasketBallMainGame game = BuildBasketball();
        BasketBallGameSystem system = BasketBallGameSystem.Instance;
        UIPopupPanelHUDTournament hud = StartMatch(game, () => BasketBallAISystem.Instance.NextGame());
        UIPopupPanelHUDTournamentResult result = MakePanel<UIPopupPanelHUDTournamentResult>();
        int misses = 0;
        system.AddEvent_Miss(() => ++misses);

        // The quarter banner starts play. A goal scores and adds to the fever gauge; a miss
        // breaks the combo and leaves the score.
        Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Play, 200));
        system.Goal(false, BasketBallDefine.GoalType.Clean);
        Assert.Equal(1, system.MySocer);
        Assert.Equal(1f, system.GameScore);
        Assert.True(system.FeverGauge > 0f);
        system.NoGoal(false);
        Assert.Equal(1, misses);
        Assert.Equal(0, system.Combo);
        Assert.Equal(1, system.MySocer);

        // Four 15-second quarters; level after the fourth, overtime follows.
        for (int quarter = 1; quarter <= 4; ++quarter)
        {
            Assert.True(EngineLoop.RunUntil(() => game.basketBallRoundManager.IsEndGame, 400, 0.1f));
            for (int goals = 0; quarter == 4 && system.MySocer < system.OtherSocer; ++goals)
            {
                Assert.True(goals < 100);
                system.Goal(false, BasketBallDefine.GoalType.Normal);
            }
            NextPoint(game, result);
            Assert.Equal(quarter, game.basketBallRoundManager.RoundCount);
            Assert.True(quarter < 4 ? hud.msgQuarter.activeSelf : hud.msgOverTime.activeSelf);
            Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Play, 200, 0.1f));
        }
        Assert.Equal(system.MySocer, system.OtherSocer);

        // Ahead at the end of overtime: the match is over and the finish banner leads to the
        // bracket.
        UIPopupPanel finish = Shelve(MakeNamedPanel("PanelHUDFinish"));
        Assert.True(EngineLoop.RunUntil(() => game.basketBallRoundManager.IsEndGame, 400, 0.1f));
        for (int goals = 0; system.MySocer <= system.OtherSocer; ++goals)
        {
            Assert.True(goals < 100);
            system.Goal(false, BasketBallDefine.GoalType.Normal);
        }
        Assert.True(EngineLoop.RunUntil(() => finish.onCloseEvent != null, 10));
        Assert.Equal(GameBase.GameState.Finish, game.CurrGameState);
        Shelve(result);
        finish.onCloseEvent();
        Assert.Equal(CommonDefine.TournamentType.Final, game.gameSystem.RankingSystem.TournamentType);
    }

    // ---------------------------------------------------------------- J18 soccer

    [Fact]
    public void Soccer_GoalAndMiss_TwoHalvesThenOvertimeOnATie()
    {
        SoccerMainGame game = BuildSoccer();
        SoccerGameSystem system = SoccerGameSystem.Instance;
        UIPopupPanelHUDTournament hud = StartMatch(game, () => SoccerAISystem.Instance.NextGame());
        UIPopupPanelHUDTournamentResult result = MakePanel<UIPopupPanelHUDTournamentResult>();
        int misses = 0;
        system.AddEvent_Miss(() => ++misses);

        // The first-half banner starts a 45-minute clock; when it runs out (the play loop's
        // NextRound finishes the half) the second half follows.
        Assert.True(hud.msgFirstHalf.activeSelf);
        Assert.Equal(45f, game.soccerRoundManager.GameTime);
        Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Play, 200));
        game.FinishGame();
        NextPoint(game, result);
        Assert.True(hud.msgSecondHalf.activeSelf);
        Assert.Equal(45f, game.soccerRoundManager.GameTime);

        // Level after the second half: 20 minutes of overtime.
        Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Play, 200));
        game.FinishGame();
        NextPoint(game, result);
        Assert.True(hud.msgOverTime.activeSelf);
        Assert.Equal(20f, game.soccerRoundManager.GameTime);

        // A goal scores; a miss loses the perfect game and breaks the combo.
        Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Play, 200));
        system.Goal(Vector3.zero, SoccerDefine.GoalType.Default, false);
        Assert.Equal(1, system.MyScoer);
        Assert.Equal(1f, system.GameScore);
        Assert.True(hud.msgGoal.activeSelf);
        system.Miss();
        Assert.Equal(1, misses);
        Assert.Equal(0, system.Combo);
        Assert.False(system.IsMyPerfect);
        Assert.Equal(1, system.MyScoer);

        // Ahead after overtime: the semifinal's scores go to the bracket and the result's close
        // leads to the outro.
        game.FinishGame();
        Assert.Equal("OutroGame", AwaitResult(result).Method.Name);
        Assert.Equal(CommonDefine.TournamentType.Final, game.gameSystem.RankingSystem.TournamentType);
        Assert.Equal(0, system.MyScoer);
    }

    // ---------------------------------------------------------------- J22 tutorial, J23 pause

    [Fact]
    public void Tutorial_PlaysOnTheFirstTwoMatchesOfEachSport()
    {
        LoginGuest();
        OptionManager.Instance.ClearTutotialAll();

        // Three table tennis matches: the tutorial plays in the first two. The count is per sport:
        // the first tennis match still plays it.
        foreach (bool isTutorial in new[] { true, true, false })
        {
            Load("TableTennis", eSport.TableTennis);
            Assert.Equal(isTutorial, TableMaingame.Instance.IsTutorial);
        }
        Load("Tennis", eSport.Tennis);
        Assert.True(TennisMainGame.Instance.IsTutorial);
    }

    [Fact]
    public void Pause_QuitFromAMatchGoesBackHomeWithoutGameFinish()
    {
        LoginGuest();
        StringWriter requests = new StringWriter();
        m_server.Log = requests;
        Application.LoadLevel("MainMenu");
        Do("wait 2", "tap BtnOK", "wait 2", "back", "wait 1", "tap BtnTennis", "wait 6");
        Assert.True(PlayUntil(() => TennisMainGame.Instance.CurrGameState == GameBase.GameState.Play, "wait 0.5", 30));

        Do("wait 0.5", "tap btnPause", "tap BtnQuit");
        Assert.True(RunUntil(() => Application.loadedLevelName == "MainMenu"));
        Assert.Contains("GameStart", requests.ToString());
        Assert.DoesNotContain("GameFinish", requests.ToString());
    }

    // ---------------------------------------------------------------- J24 medal

    [Fact]
    public void Bracket_GivesGoldSilverOrBronzeFromSemifinalAndFinalScores()
    {
        // The bracket of the four players a match's start sets up.
        LoginGuest();
        Load("TableTennis", eSport.TableTennis);
        IngameRankingSystem ranking = TableMaingame.Instance.gameSystem.RankingSystem;

        // Semifinal won, final won: gold; semifinal won, final lost: silver; semifinal lost,
        // consolation final won: bronze; and lost: no medal.
        Assert.Equal(eMedal.Gold, PlayBracket(ranking, 3, 1, CommonDefine.TournamentType.Final, 2, 0));
        Assert.Equal(eMedal.Silver, PlayBracket(ranking, 3, 1, CommonDefine.TournamentType.Final, 1, 4));
        Assert.Equal(eMedal.Bronze, PlayBracket(ranking, 0, 2, CommonDefine.TournamentType.ConsolationFinal, 5, 3));
        Assert.Equal(eMedal.None, PlayBracket(ranking, 0, 2, CommonDefine.TournamentType.ConsolationFinal, 1, 3));
    }

    // The bracket set up anew, then the scores a main game's OnRankingGame writes after each match
    // (the other pair's match 1-4).
    private static eMedal PlayBracket(IngameRankingSystem ranking, int semiMe, int semiYou, CommonDefine.TournamentType next, int me, int you)
    {
        ranking.Settings(eSport.TableTennis);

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

    // ---------------------------------------------------------------- the match as the player plays it

    // What the player taps to go on from each popup of a match.
    private static readonly Dictionary<string, string> s_goOn = new Dictionary<string, string>
    {
        { "PanelHUDInOutro4P", "btnOk" },
        { "PanelHUDInOutro2P3D", "btnOk" },
        { "PanelTutorial_TableTennis3D", "PanelTutorial_TableTennis3D" },
        { "PanelTutorial_Tennis3D", "PanelTutorial_Tennis3D" },
        { "PanelHUDFinish", "PanelHUDFinish" },
        { "PanelMedalAward", "btnOK" },
        { "PanelLevelChange", "objectOK" },
        { "PanelRankingChange", "btnConfirm" },
    };

    // The sport's scene, as the home loads it for the sport chosen there.
    private static void Load(string scene, eSport sport)
    {
        GameData.Instance.CurrentGame = sport;
        Application.LoadLevel(scene);
        EngineLoop.Run(2);
    }

    // The popups and scenes the player has seen.
    private readonly List<string> m_seen = new List<string>();

    // Plays on as the player does until the condition holds, for at most the given seconds of game
    // time: taps on from each popup of the match and gives the input while the match's HUD is on top.
    private bool PlayUntil(Func<bool> condition, string input, float seconds)
    {
        float end = Time.time + seconds;
        while (!condition() && Time.time < end)
        {
            List<UIPopupPanel> open = Olympic.Host.Commands.OpenPopups();
            string top = open.Count > 0 ? open[0].name.Replace("(Clone)", string.Empty) : string.Empty;
            foreach (string seen in new[] { top, Application.loadedLevelName })
            {
                if (!m_seen.Contains(seen))
                {
                    m_seen.Add(seen);
                }
            }
            string tap;
            if (s_goOn.TryGetValue(top, out tap))
            {
                Do("tap " + tap, "wait 0.5");
            }
            else
            {
                Do(top == "PanelHUDTournament" ? input : "wait 0.5");
            }
        }
        return condition();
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

    // The basketball scene's root with its parts; the root stays inactive until wired, so every Awake
    // sees its fields. The in-game helper test throws in it too.
    internal static BasketBallMainGame BuildBasketball()
    {
        GameData.Instance.CurrentGame = eSport.Basketball;
        GameObject root = new GameObject("BasketBallMainGame");
        root.SetActive(false);

        Camera gameCamera = AddChild<Camera>(root, "MainCamera");
        BasketBallCamera basketBallCamera = gameCamera.gameObject.AddComponent<BasketBallCamera>();

        BasketBallGameSystem system = root.AddComponent<BasketBallGameSystem>();
        AddFever(root, system);

        BasketBallManager manager = AddChild<BasketBallManager>(root, "BasketBallManager");
        manager.basketBallCamera = basketBallCamera;
        BasketBall ball = AddChild<BasketBall>(manager.gameObject, "BasketBall");
        ball.gameObject.AddComponent<Rigidbody>();
        ball.parentTransform = manager.transform;
        ball.objectBall = Child(ball.gameObject, "Ball");
        ball.audioBounceSound = new AudioClip[2];
        AddChild<BasketBallLevelManager>(root, "BasketBallLevelManager");

        BasketBallPicker picker = AddChild<BasketBallPicker>(root, "BasketBallPicker");
        picker.basketBallManager = manager;
        picker.gameCamera = gameCamera;
        picker.uiCamera = AddChild<Camera>(root, "UiCamera2D");

        BasketBallHoopStand hoopStand = AddChild<BasketBallHoopStand>(root, "BasketBallHoopStand");
        hoopStand.moveObject = Child(hoopStand.gameObject, "Move");
        hoopStand.ringObject = Child(hoopStand.moveObject, "Ring");

        BasketBallMainGame game = root.AddComponent<BasketBallMainGame>();
        game.gameSystem = system;
        game.gameCamera = basketBallCamera;
        game.basketBallManager = manager;
        game.basketBallPicker = picker;
        game.basketBallHoopStand = hoopStand;
        game.basketBallRoundManager = AddChild<BasketBallRoundManager>(root, "BasketBallRoundManager");
        game.basketBallCamera = basketBallCamera;
        game.basketBallBackground = AddChild<BasketBallBackground>(root, "BasketBallBackground");
        game.audioVoxQaurter = new AudioClip[5];
        game.audioVoxCount = new AudioClip[4];

        root.SetActive(true);
        return game;
    }

    private static SoccerMainGame BuildSoccer()
    {
        GameData.Instance.CurrentGame = eSport.Football;
        GameObject root = new GameObject("SoccerMainGame");
        root.SetActive(false);

        SoccerGameSystem system = root.AddComponent<SoccerGameSystem>();
        AddFever(root, system);
        system.BGAnimation = AddChild<Animation>(root, "Background");
        system.BGAnimation.AddClip(new AnimationClip(), "Idle");
        system.BGAnimation.AddClip(new AnimationClip(), "Goal");
        system.particleGaolEffect = AddChild<ParticleSystem>(root, "GoalEffect");
        system.goalAudioClip = new AudioClip[2];
        system.missAudioClip = new AudioClip[2];
        system.defenderManager = AddChild<SoccerDefenderManager>(root, "Defenders");
        system.defenderManager.defenderPosition = Child(root, "DefenderPosition").transform;
        AddChild<SoccerLevelManager>(root, "SoccerLevelManager");

        SoccerPlayer player = AddChild<SoccerPlayer>(root, "SoccerPlayer");
        player.ballStartPosition = new Transform[0];

        SoccerMainGame game = root.AddComponent<SoccerMainGame>();
        game.gameSystem = system;
        game.soccerPlayer = player;
        game.soccerRoundManager = AddChild<SoccerRoundManager>(root, "SoccerRoundManager");
        game.soccerBackground = AddChild<SoccerBackground>(root, "SoccerBackground");
        game.audioVoxGoal = new AudioClip[5];
        game.audioVoxMiss = new AudioClip[3];
        game.audioVoxShoot = new AudioClip[3];

        root.SetActive(true);
        return game;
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
}
