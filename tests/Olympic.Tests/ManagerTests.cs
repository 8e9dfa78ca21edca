/*
 * Three tests drive EngineLoop to check the game's managers: the scene change from choosing a
 * sport, TimeHelper's pause and resume, and the ranking store that PacketManager fills. Each test
 * starts with EngineLoop.Reset so that engine state from an earlier test cannot carry over. The
 * ranking test replays server replies through WebClientManager's EventDelegate and then reads the
 * store back, per sport and per rank type.
 */
using System.Collections.Generic;
using Olympic.Common;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's managers that jobs rest on: the scene change to a sport, the pausable game clock,
/// and the ranking store PacketManager fills.
/// </summary>
public class ManagerTests
{
    /// <summary>
    /// Every sport must first reach LoadingSports within the bound of 20 and then reach its own
    /// scene within the bound of 600.
    /// </summary>
    [Fact]
    public void ChangeToSportGoesThroughLoadingSportsToThatSportsScene()
    {
        EngineLoop.Reset();
        Olympic.Host.SceneRoots.Register();
        Olympic.Host.Prefabs.Register();

        // The two arrays are paired by index, so sports[i] must land in scenes[i]; for example,
        // Skeet lands in ClayShooting and Football in Soccer.
        eSport[] sports = { eSport.Skeet, eSport.Football, eSport.Tennis, eSport.Archery, eSport.TableTennis, eSport.Basketball };
        string[] scenes = { "ClayShooting", "Soccer", "Tennis", "Archery", "TableTennis", "Basketball" };
        for (int i = 0; i < sports.Length; i++)
        {
            GameData.Instance.CurrentGame = sports[i];
            GameData.Instance.PlayGame();
            // RunUntil returns whether the condition came true within the bound, and Assert.True
            // fails the test if it did not.
            Assert.True(EngineLoop.RunUntil(() => "LoadingSports" == Application.loadedLevelName, 20));

            Assert.True(EngineLoop.RunUntil(() => scenes[i] == Application.loadedLevelName, 600));
            // The game's own scene-name → sport map agrees, and so does SceneManager's way back.
            Assert.Equal(sports[i], CommonDefine.GetCurrentScene());
            Assert.Equal(sports[i], global::SceneManager.Instance.GetGameFromScene(global::SceneManager.Instance.CurrentScene));
        }
    }

    [Fact]
    public void GameClockStandsStillWhilePausedAndGoesOnAfterResume()
    {
        EngineLoop.Reset();
        // The clock is reset together with the loop so that the start reading comes from a fresh
        // clock.
        TimeHelper.Reset();

        float start = TimeHelper.time;
        // Ten steps of 0.1 make 1.0 second, compared to three decimal places.
        EngineLoop.Run(10, 0.1f);
        float atPause = TimeHelper.time;
        Assert.Equal(1f, atPause - start, 3);

        TimeHelper.Pause();
        // While paused, ten more steps must leave the time at atPause, and timeScale must read 0.
        EngineLoop.Run(10, 0.1f);
        Assert.Equal(atPause, TimeHelper.time, 3);
        Assert.Equal(0f, TimeHelper.timeScale);

        TimeHelper.Resume();
        // After Resume only five steps run, so the clock reads atPause + 0.5, which shows the
        // paused second was never counted.
        EngineLoop.Run(5, 0.1f);
        Assert.Equal(atPause + 0.5f, TimeHelper.time, 3);
        Assert.Equal(1f, TimeHelper.timeScale);
    }

    [Fact]
    public void RankingsAreKeptPerSportAndTypeAsPacketManagerHandsThemIn()
    {
        EngineLoop.Reset();
        // A fresh WebClientManager means the callbacks below reach the current handlers; it is
        // reassigned again before the checks.
        WebClientManager.ReassignInstance();
        SportRankingDataManager rankings = SportRankingDataManager.Instance;
        // InitList empties the lists, so every sport and type starts with no entries.
        rankings.InitList();

        // The ranking popup picks the sport, PacketManager asks for it and files the reply.
        rankings.selectedSportType = eSport.Tennis;
        PacketManager.Instance.RequestSportRankingWorld(eSport.Tennis);
        RankSportWorldNotify world = new RankSportWorldNotify();
        world.Result = true;
        world.Ranks = new List<RankSport>
        {
            new RankSport { Rank = 1, Nickname = "Ace", Sport = eSport.Tennis, WinScore = 40 },
            new RankSport { Rank = 2, Nickname = "Lob", Sport = eSport.Tennis, WinScore = 30 },
        };
        world.MyRank = new RankSport { Rank = 7, Nickname = "Me", Sport = eSport.Tennis };
        // The notify goes straight to the EventDelegate, just as a server reply would.
        WebClientManager.Instance.EventDelegate.OnRankSportWorld(world);

        rankings.selectedSportType = eSport.Archery;
        PacketManager.Instance.RequestSportRankingCountry(eSport.Archery);
        RankSportCountryNotify national = new RankSportCountryNotify();
        national.Result = true;
        national.Ranks = new List<RankSport> { new RankSport { Rank = 1, Nickname = "Bow", Sport = eSport.Archery } };
        national.MyRank = new RankSport { Rank = 3, Nickname = "Me", Sport = eSport.Archery };
        WebClientManager.Instance.EventDelegate.OnRankSportCountry(national);

        WebClientManager.ReassignInstance();

        List<BaseRank> tennisWorld = rankings.GetRankData(ERankType.eWorld, eSport.Tennis);
        Assert.Equal(2, tennisWorld.Count);
        Assert.Equal("Ace", tennisWorld[0].Nickname);
        // GetRankData returns BaseRank items, so the entry is cast to RankSport to read WinScore.
        Assert.Equal(40, ((RankSport)tennisWorld[0]).WinScore);
        Assert.Equal(7, rankings.GetMyRankData(ERankType.eWorld, eSport.Tennis).Rank);

        Assert.Equal("Bow", rankings.GetRankData(ERankType.eNational, eSport.Archery)[0].Nickname);
        Assert.Equal(3, rankings.GetMyRankData(ERankType.eNational, eSport.Archery).Rank);

        // Each list stays under its own sport and type.
        Assert.Empty(rankings.GetRankData(ERankType.eNational, eSport.Tennis));
        Assert.Empty(rankings.GetRankData(ERankType.eWorld, eSport.Archery));
        // Archery never had a world reply, so its own world rank is null rather than an empty
        // entry.
        Assert.Null(rankings.GetMyRankData(ERankType.eWorld, eSport.Archery));

        // A changed nation drops only the national lists.
        rankings.ClearNationalList();
        // After ClearNationalList the Archery national count is gone, while the Tennis world list
        // is kept.
        Assert.False(rankings.IsRankCount(ERankType.eNational, eSport.Archery));
        Assert.True(rankings.IsRankCount(ERankType.eWorld, eSport.Tennis));
    }
}
