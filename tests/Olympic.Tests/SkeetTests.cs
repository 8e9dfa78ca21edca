// Skeet (J21), in the ClayShooting scene the Host builds: the houses throw pigeons, a tap on one breaks
// it (ClayFire's screen-space test) and scores, a shot at nothing breaks the combo, every shot uses a
// bullet; after the eight stations of the semifinal the top two of four go to the final.

using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Olympic.Common;
using UnityEngine;
using Xunit;

public class SkeetTests : ServerTestBase
{
    [Fact]
    public void PigeonsTappedBreakAndScore_AMissBreaksTheCombo_BulletsRunOut_TopTwoGoToTheFinal()
    {
        // As the menu starts it; the player goes through the bracket and the first play's tutorial.
        GameData.Instance.CurrentGame = eSport.Skeet;
        Application.LoadLevel("ClayShooting");
        Assert.True(RunUntil(() => Open<UIPopupPanelSkeetHUDInOutro>() != null));
        Do("wait 1", "tap btnOK", "wait 1", "tap PanelTutorial_Skeet3D");
        ClayMaingame game = ClayMaingame.Instance;
        ClayGameSystem system = ClayGameSystem.Instance;
        ClayRoundManager rounds = game.clayRoundManager;
        Assert.True(RunUntil(() => game.IsPlaying));
        int pigeons = rounds.PigeonCount;
        Assert.Equal(pigeons, rounds.Bullet);

        // Two pigeons shot as they leave the house: each breaks, counts, scores and raises the combo.
        for (int hit = 1; hit <= 2; ++hit)
        {
            ClayTarget pigeon = WaitForPigeon(rounds);
            Shoot(system.MainCamera.WorldToScreenPoint(pigeon._position));
            Assert.False(pigeon.IsPlaying);
            Assert.DoesNotContain(pigeon, system.TargetList);
            Assert.Equal(hit, system.PigeonCount);
            Assert.Equal(hit, system.Combo);
            Assert.Equal(hit * ClayGameSystem.PigeonScore, system.GameScore);
        }
        IngameRankingSystem.Tournament semi = system.RankingSystem.GetTournament(CommonDefine.TournamentType.SemiFinal);
        Assert.Equal(2, semi.GetScore(0));

        // A shot at the ground, below every pigeon, misses and breaks the combo.
        Vector3 ground = new Vector3(UnityEngine.Screen.width * 0.5f, 10f, 0f);
        Do("wait 0.4");
        Shoot(ground);
        Assert.Equal(2, system.PigeonCount);
        Assert.Equal(0, system.Combo);
        Assert.Equal(pigeons - 3, rounds.Bullet);

        // Every shot uses a bullet; once they are gone a pigeon in the sights stays whole.
        while (rounds.IsRemainBullet())
        {
            Do("wait 0.4");
            Shoot(ground);
        }
        Do("wait 0.4");
        ClayTarget spared = WaitForPigeon(rounds);
        Shoot(system.MainCamera.WorldToScreenPoint(spared._position));
        Assert.True(spared.IsPlaying);
        Assert.Equal(2, system.PigeonCount);

        // The rest of the semifinal: every station throws its pigeons at the rivals too, then the
        // player closes the finish banner.
        Assert.True(EngineLoop.RunUntil(() => rounds.IsLastStation && game.CurrGameState == GameBase.GameState.Finish, 20000, 1f / 30f));
        Do("wait 2", "tap PanelHUDFinish", "wait 1");

        // The four are ranked by pigeons broken (a tie keeps the seat order); the top two play
        // the final, and the player goes on to the final or the third-place match.
        Assert.Equal(2, semi.GetScore(0));
        Assert.True(semi.GetScore(1) + semi.GetScore(2) + semi.GetScore(3) > 0);
        List<int> order = Enumerable.Range(0, IngameRankingSystem.TOTAL_PLAYER_COUNT).OrderByDescending(i => semi.GetScore(i)).ThenBy(i => i).ToList();
        IngameRankingSystem.Tournament final = system.RankingSystem.GetTournament(CommonDefine.TournamentType.Final);
        Assert.Equal(2, final.Count());
        Assert.Contains(semi.players[order[0]], final.players);
        Assert.Contains(semi.players[order[1]], final.players);
        for (int i = 0; i < IngameRankingSystem.TOTAL_PLAYER_COUNT; ++i)
        {
            Assert.Equal(order.IndexOf(i) < 2, semi.IsWin(i));
            Assert.Equal(order.IndexOf(i) + 1, semi.GetRank(i));
        }
        CommonDefine.TournamentType next = order.IndexOf(0) < 2 ? CommonDefine.TournamentType.Final : CommonDefine.TournamentType.ConsolationFinal;
        Assert.Equal(next, system.RankingSystem.TournamentType);
    }

    // Runs until the houses throw the next pigeon and returns it, as it leaves.
    private static ClayTarget WaitForPigeon(ClayRoundManager rounds)
    {
        int fired = rounds.FiredPigeonCount;
        Assert.True(RunUntil(() => rounds.FiredPigeonCount > fired));
        List<ClayTarget> targets = ClayGameSystem.Instance.TargetList;
        return targets[targets.Count - 1];
    }

    // A tap there (the gun fires once its pump delay has passed since the last shot).
    private void Shoot(Vector3 screenPosition)
    {
        string x = screenPosition.x.ToString(CultureInfo.InvariantCulture);
        string y = screenPosition.y.ToString(CultureInfo.InvariantCulture);
        Do(string.Format("drag {0} {1} {0} {1} 0", x, y));
    }
}
