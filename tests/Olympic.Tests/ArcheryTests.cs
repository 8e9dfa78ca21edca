// J16 Archery, in the Archery scene the Host builds: a drag draws the bow, moves the sight and looses
// the arrow, which scores the ring it strikes; three arrows make a set, whose higher total takes two set
// points (a tie one each); after five sets a one-arrow shoot-off decides.

using Olympic.Common;
using UnityEngine;
using Xunit;

public class ArcheryTests : ServerTestBase
{
    [Fact]
    public void ArrowsDrawnAimedAndLoosedByADragScoreTheRingTheyStrike()
    {
        ArcheryMainGame game = Play();
        ArcheryGameSystem system = ArcheryGameSystem.Instance;

        // Drawn, then dragged up and left: the sight moves from where the arrow came up (low right)
        // onto the gold; the wind carries the arrow a ring at most.
        int aimed = Shoot(game, "drag 640 360 472 423 2");
        Assert.InRange(aimed, 8, 10);

        // Drawn and loosed where it came up: the outer rings.
        int unaimed = Shoot(game, "drag 640 360 640 360 2") - aimed;
        Assert.InRange(unaimed, 3, 6);

        // Dragged far right: the arrow flies past the target and scores nothing. The third arrow
        // ends the set, and the weak opponent's total leaves the player two set points.
        Do("drag 640 360 1240 360 2");
        Assert.True(RunUntil(() => system.MyScoreList.Count == 1));
        Assert.Equal(aimed + unaimed, system.MyScoreList[0]);
        Assert.Equal(2, system.MySetPoint);
        Assert.Equal(0, system.OtherSetPoint);
    }

    [Fact]
    public void SetsTakeTwoSetPointsOrOneEachOnATie_FiveSetsLeadToAOneArrowShootOff()
    {
        ArcheryMainGame game = Load();
        ArcheryGameSystem system = ArcheryGameSystem.Instance;
        ArcheryRoundManager rounds = game.archeryRoundManager;

        // An opponent who shoots 10 every time: a set of three golds ties, one 9 loses it.
        ArcheryAISystem.Instance.Init(3f);
        system.InitGame();
        PlaySet(system, 10, 10, 10);
        Assert.Equal(new[] { 1, 1 }, new[] { system.MySetPoint, system.OtherSetPoint });
        PlaySet(system, 10, 9, 10);
        Assert.Equal(new[] { 1, 3 }, new[] { system.MySetPoint, system.OtherSetPoint });
        Assert.Equal(new[] { 30, 29 }, system.MyScoreList.ToArray());

        // A set is three arrows; after five sets the count starts again for a shoot-off of one.
        rounds.Init();
        for (int set = 0; set < 5; ++set)
        {
            for (int arrow = 0; arrow <= 3; ++arrow)
            {
                Assert.False(rounds.IsNextRound);
                rounds.NextCount();
            }
            Assert.True(rounds.IsNextRound);
            rounds.NextRound();
            rounds.SettingGameState();
        }
        Assert.Equal(ArcheryDefine.RoundState.ShootOff, rounds.State);
        Assert.Equal(0, rounds.RoundCount);
        rounds.NextCount();
        rounds.NextCount();
        Assert.True(rounds.IsNextRound);
    }

    // As the menu starts it: the sport, the opponent's level the server set, the scene, up to the
    // bracket.
    private ArcheryMainGame Load()
    {
        GameData.Instance.CurrentGame = eSport.Archery;
        GameData.Instance.AICapacity = 0f;
        Application.LoadLevel("Archery");
        Assert.True(RunUntil(() => Open<UIPopupPanelHUDInOutro4P>() != null));
        return ArcheryMainGame.Instance;
    }

    // The player goes through the bracket, the versus card and the first play's tutorial to the
    // first arrow.
    private ArcheryMainGame Play()
    {
        ArcheryMainGame game = Load();
        Do("wait 1", "tap btnOk", "wait 1", "tap btnOk", "wait 1", "tap PanelTutorial_Archery3D");
        Assert.True(RunUntil(() => game.archeryPlayer.IsArrow));
        return game;
    }

    // One arrow: the drag, then the shot plays out until the next arrow is on the bow; returns the
    // set total the HUD shows.
    private int Shoot(ArcheryMainGame game, string drag)
    {
        Do(drag);
        Assert.False(game.archeryPlayer.IsArrow);
        Assert.True(RunUntil(() => game.archeryPlayer.IsArrow));
        return int.Parse(Open<UIPopupPanelArcheryHUD>().players[0].labelScore.text);
    }

    // Three arrows scored as they strike, each closed with the opponent's, then the set.
    private static void PlaySet(ArcheryGameSystem system, params int[] arrows)
    {
        system.InitRound();
        foreach (int arrow in arrows)
        {
            system.Hit(arrow);
            system.PlayResultScore(null);
        }
        system.ScoreCalculate();
    }
}
