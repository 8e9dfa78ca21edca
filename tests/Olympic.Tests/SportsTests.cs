// The sports' rules through their own classes as their main games drive them (J15, J19, J20, J22-J24).
// Table tennis and tennis, and the match flow all sports share, load their scenes by name as the Host
// registers them (from the home, or straight by name after the login), open their popups from the
// registered prefabs and take the player's input through the Host's commands (tap, drag), with the
// game server stand-in answering GameStart and GameFinish. Basketball and soccer (J17, J18) are tested in
// BallSportsTests, in their scenes as the Host registers them.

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
    // (the paddle follows it), in tennis a swipe up and to the right across where the ball shows.
    private const string HoldPaddle = "drag 640 280 640 280 0.5";

    private static string SwipeAtBall()
    {
        Vector3 ball = TennisGameSystem.Instance.MainCamera.WorldToScreenPoint(TennisBall.Instance._position);
        return string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag {0:0} {1:0} {2:0} {3:0} 0.25", ball.x - 100, ball.y - 100, ball.x + 100, ball.y + 100);
    }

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
        string shownScore = null, shownTotal = null;
        Assert.True(PlayUntil(() =>
        {
            UIPopupPanelMedalAward medal = Open<UIPopupPanelMedalAward>();
            shownScore = medal != null ? medal.labelAddScoreOffest.text : shownScore;
            shownTotal = medal != null ? medal.labelScoreOffest.text : shownTotal;
            return Application.loadedLevelName == "MainMenu";
        }, HoldPaddle, 600));
        Assert.Equal(shownScore, account.Games[eSport.TableTennis].WinScore.ToString());
        Assert.Equal(shownTotal, account.Games[eSport.TableTennis].WinScore.ToString());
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
        Assert.True(PlayUntil(() => system.Score[0] == TennisDefine.Point.Fifteen, SwipeAtBall, 60));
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

        Do("wait 0.5", "tap btnPause");
        Tap("BtnQuit");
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
        // A tie goes to the player.
        Assert.Equal(eMedal.Gold, PlayBracket(ranking, 2, 2, CommonDefine.TournamentType.Final, 3, 3));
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
        return PlayUntil(condition, () => input, seconds);
    }

    private bool PlayUntil(Func<bool> condition, Func<string> input, float seconds)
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
                Do(top == "PanelHUDTournament" ? input() : "wait 0.5");
            }
        }
        return condition();
    }

}
