// Basketball and soccer (J17, J18) in their scenes as the Host registers them, played with the player's
// drags: a throw or kick from a drag scores or misses by where it flies; a match level after its
// quarters or halves goes to overtime. The rival's level is set to zero (as the server would hand it
// out), so only the player scores.

using Olympic.Common;
using UnityEngine;
using Xunit;

public class BallSportsTests : ServerTestBase
{
    // A throw from the lower middle of the screen dragged up by 0.3 of its height drops through the
    // hoop; dragged to the right it flies wide.
    [Fact]
    public void Basketball_FourLevelQuartersThenOvertime_WhereADragThrowScoresOrMisses()
    {
        BasketBallMainGame game = Play<BasketBallMainGame>("Basketball", eSport.Basketball, "PanelTutorial_BasketBall3D");
        BasketBallGameSystem system = BasketBallGameSystem.Instance;
        int misses = 0;
        system.AddEvent_Miss(() => ++misses);

        // Four 15-second quarters without a throw: level at 0, so overtime follows.
        for (int quarter = 1; quarter <= 4; ++quarter)
        {
            Assert.True(EngineLoop.RunUntil(() => game.basketBallRoundManager.RoundCount == quarter, 400, 0.1f));
            Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Play, 100, 0.1f));
        }
        Assert.Equal(0, system.OtherSocer);

        // Overtime, where the camera slides to the side and back: a straight drag from where it
        // started scores, one to the side misses.
        Assert.True(EngineLoop.RunUntil(() => Mathf.Abs(game.basketBallCamera._position.x) < 0.01f, 400));
        Do("drag 640 144 640 360 0.1", "wait 2");
        Assert.Equal(1, system.MySocer);
        Assert.Equal(1f, system.GameScore);
        Do("drag 640 144 780 360 0.5", "wait 2");
        Assert.Equal(1, system.MySocer);
        Assert.Equal(1, misses);

        // Ahead when the overtime ends: the finish banner, tapped away, leads to the bracket, where the
        // semifinal is won and the final comes next.
        Finish(game);
    }

    // A kick from the middle spot swiped up by a third of the screen and a little to the right goes in
    // beside the keeper; straight up, the keeper's body stops it; further right, it flies past the post.
    [Fact]
    public void Soccer_TwoLevelHalvesThenOvertime_WhereASwipeKickScoresOrMisses()
    {
        SoccerMainGame game = Play<SoccerMainGame>("Soccer", eSport.Football, "PanelTutorial_Football3D");
        SoccerGameSystem system = SoccerGameSystem.Instance;
        int misses = 0;
        system.AddEvent_Miss(() => ++misses);

        // The halves run 45 minutes on the HUD clock; level after the second, 20 minutes of overtime.
        Assert.Equal(45f, game.soccerRoundManager.GameTime);
        Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Ready, 500, 0.1f));
        Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Play, 100, 0.1f));
        Assert.Equal(45f, game.soccerRoundManager.GameTime, 0);
        Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Ready, 500, 0.1f));
        Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Play, 100, 0.1f));
        Assert.Equal(20f, game.soccerRoundManager.GameTime, 0);

        Do("wait 1", "drag 640 200 680 450 0.3", "wait 2");
        Assert.Equal(1, system.MyScoer);
        Assert.Equal(1f, system.GameScore);
        Do("drag 640 200 640 450 0.3", "wait 1");
        Assert.True(game.soccerPlayer.IsKeeperDefenseSuccess);
        Do("wait 2");
        Assert.Equal(1, misses);
        Do("drag 640 200 720 450 0.3", "wait 3");
        Assert.Equal(2, misses);
        Assert.Equal(1, system.MyScoer);

        Finish(game);
    }

    private void Finish(GameBase game)
    {
        Assert.True(EngineLoop.RunUntil(() => Screen().Contains("popup PanelHUDFinish"), 400, 0.1f));
        Do("wait 1", "tap PanelHUDFinish", "wait 1");
        Assert.Equal(CommonDefine.TournamentType.Final, game.gameSystem.RankingSystem.TournamentType);
    }

    // The scene loaded by name, as the menu loads it for the sport; the bracket and the versus card
    // close on their OK buttons, and the first match's tutorial on a tap.
    private T Play<T>(string scene, eSport sport, string tutorial) where T : GameBase
    {
        // A first play of the sport (the tutorial counts outlive a test).
        OptionManager.Instance.ClearTutotialAll();
        GameData.Instance.CurrentGame = sport;
        GameData.Instance.AICapacity = 0f;
        Application.LoadLevel(scene);
        Do("wait 2", "tap btnOk", "wait 2", "tap btnOk", "wait 2");
        Assert.Contains("popup " + tutorial, Screen());
        Do("tap " + tutorial);
        T game = (T)GameBase.BaseInstance;
        Assert.True(EngineLoop.RunUntil(() => game.CurrGameState == GameBase.GameState.Play, 100, 0.1f));
        return game;
    }
}
