// Menu and social jobs (J9, J13, J15, J24, J27–J32) through the program's own classes as the screens join
// them: the screen's PacketManager request with its ResponseCallback → WebClientManager → the game server
// stand-in (started here on a free loopback port), and the managers the replies fill. The screens
// themselves need prefabs (engine assets not in the repo), so each test takes the screen's code path:
// the same PacketManager and manager calls, in the same order.

using System;
using System.Collections.Generic;
using GarmeLia.Common;
using Olympic.Common;
using Olympic.Server;
using UnityEngine;
using Xunit;

public class MenuTests : ServerTestBase
{
    public MenuTests()
    {
        // A new run starts with an empty mailbox manager (a plain singleton that outlives EngineLoop.Reset).
        MailBoxManager.Instance.DeleteClear();
    }

    #region helpers
    /// <summary>
    /// Another player on the server, with a Facebook id, a country and points in one sport.
    /// </summary>
    private GameAccount OtherPlayer(string nickname, string country2, string snsId, eSport sport, int medalPoint)
    {
        GameAccount other = m_server.Commands.CreateAccount(null, country2);
        other.User.Nickname = nickname;
        other.SNSID = snsId;
        other.Games[sport].MedalPoint = medalPoint;
        other.Games[sport].WinScore = medalPoint * 10;
        return other;
    }
    #endregion

    #region J9 profile
    [Fact]
    public void J9_NewPlayerProfileIsSavedAndATakenNicknameIsRefused()
    {
        GameAccount account = LoginGuest();
        Assert.True(AccountManager.Instance.IsNewbie);
        m_server.Commands.CreateAccount(null, "US").User.Nickname = "Taken";
        string country2 = TableManager.Instance.Country.GetCode3("FRA").CountryCode2;

        // UIPopupPanelProfileEdit (newbie): Confirm sends nickname, country and portrait together.
        ProfileChangeNotify taken = Request<ProfileChangeNotify>(() => PacketManager.Instance.RequestProfileChange("Taken", country2, 3));
        Assert.Equal((int)eError.NotUse_Nickname, taken.ErrorCode);
        Assert.NotEqual("Taken", account.User.Nickname);
        Assert.True(account.IsNewbie);

        ProfileChangeNotify saved = Request<ProfileChangeNotify>(() => PacketManager.Instance.RequestProfileChange("Runner", country2, 3));
        Assert.True(saved.Result);
        Assert.Equal("Runner", account.User.Nickname);
        Assert.Equal("FR", account.User.CountryCode);
        Assert.Equal(3, account.User.ImageIndex);
        Assert.False(account.IsNewbie);
        Assert.Equal(account.User.Pebble, AccountManager.Instance.m_Pebble);
        Assert.Equal(account.User.NicknameTicket > 0, AccountManager.Instance.HasNicknameTicket);
    }
    #endregion

    #region J13, J27 rankings
    [Fact]
    public void J13_LastWeeksRankResultLandsInTheRankingManager()
    {
        GameAccount account = LoginGuest();
        OtherPlayer("Leader", account.User.CountryCode, string.Empty, eSport.Tennis, 9);
        account.Games[eSport.Tennis].WinScore = 40;
        account.HasRankResult = true;
        LoginGuest();
        Assert.True(AccountManager.Instance.m_isRankingResult);

        // UIPopupPanelSelectSport.Step02_RequestRankResult
        AccountManager.Instance.m_isRankingResult = false;
        RankResultNotify notify = Request<RankResultNotify>(() => PacketManager.Instance.RequestRankResult());

        Assert.True(notify.Result);
        Assert.False(account.HasRankResult);
        Assert.Equal(2, SportRankingDataManager.Instance.GetRankMedalLastWeek().Rank);
        SimpleSport tennis = SportRankingDataManager.Instance.GetMySportScoreLastWeek(eSport.Tennis);
        Assert.Equal(2, tennis.Rank);
        Assert.Equal(40, tennis.WinScore);
    }

    [Fact]
    public void J27_EachOfTheEightRankingListsLandsWithMyRank()
    {
        GameAccount account = LoginFacebook();
        GameAccount friend = OtherPlayer("Friend", account.User.CountryCode, "100000000000777", eSport.Archery, 30);
        OtherPlayer("Stranger", account.User.CountryCode == "BR" ? "FR" : "BR", string.Empty, eSport.Archery, 50);
        account.SNSFriends.Add(friend.SNSID);
        Assert.True(FB.IsLoggedIn);

        // UIPopupPanelWorldRanking.RequestSportRankingData: per tab, the medal list (None) and a sport's list.
        PacketManager packets = PacketManager.Instance;
        var tabs = new List<KeyValuePair<ERankType, int>>
        {
            new KeyValuePair<ERankType, int>(ERankType.eWorld, 3),
            new KeyValuePair<ERankType, int>(ERankType.eNational, 2),
            new KeyValuePair<ERankType, int>(ERankType.eGameFriend, 2),
            new KeyValuePair<ERankType, int>(ERankType.eFBFriend, 2),
        };
        foreach (eSport sport in new eSport[] { eSport.None, eSport.Archery })
        {
            foreach (KeyValuePair<ERankType, int> tab in tabs)
            {
                SportRankingDataManager.Instance.selectedSportType = sport;
                AccountManager.Instance.m_RankingRemainTimeTS = 0;
                Action send;
                switch (tab.Key)
                {
                    case ERankType.eWorld: send = (sport == eSport.None) ? (Action)packets.RequestMedalRankingWorld : () => packets.RequestSportRankingWorld(sport); break;
                    case ERankType.eNational: send = (sport == eSport.None) ? (Action)packets.RequestMedalRankingCountry : () => packets.RequestSportRankingCountry(sport); break;
                    case ERankType.eGameFriend: send = (sport == eSport.None) ? (Action)packets.RequestRankMedalGameFriend : () => packets.RequestRankSportGameFriend(sport); break;
                    default: send = (sport == eSport.None) ? (Action)packets.RequestRankMedalFBFriend : () => packets.RequestRankSportFBFriend(sport); break;
                }
                Assert.True(Request<BaseNotify>(send).Result);

                string list = tab.Key + "/" + sport;
                Assert.True(tab.Value == SportRankingDataManager.Instance.GetRankData(tab.Key, sport).Count, list);
                BaseRank mine = SportRankingDataManager.Instance.GetMyRankData(tab.Key, sport);
                Assert.True(tab.Value == mine.Rank && mine.IsMyRank, list);
                Assert.True(AccountManager.Instance.m_RankingRemainTimeTS > 0, list);
            }
        }
        Assert.IsType<RankSport>(SportRankingDataManager.Instance.GetRankData(ERankType.eFBFriend, eSport.Archery)[0]);
        Assert.Equal("Friend", SportRankingDataManager.Instance.GetRankData(ERankType.eFBFriend, eSport.None)[0].Nickname);
    }
    #endregion

    #region J15, J24 a match
    /// <summary>
    /// UIPopupPanelSelectSport.SelectGame → PacketManager.GameStart, and OnGameStart's use of the reply.
    /// </summary>
    private static GameStartNotify StartGame(eSport sport)
    {
        Assert.True(AccountManager.Instance.StaminaData.IsStamina);
        return Request<GameStartNotify>(() => PacketManager.Instance.GameStart(sport), reply =>
        {
            GameStartNotify notify = (GameStartNotify)reply;
            if (0 == notify.ErrorCode)
            {
                AccountManager.Instance.StaminaData.CurrentStamina = notify.Stamina;
                AccountManager.Instance.StaminaData.Calc(notify.Stamina);
                GameData.Instance.SetRankUserData(notify.Matches);
                GameData.Instance.AICapacity = notify.AiPoint;
                EquipManager.Instance.CheckItemActive(notify.UsedItems);
            }
        });
    }

    [Fact]
    public void J15_GameStartSpendsStaminaAndLoadsTheOpponentsOrSaysTooLittleStamina()
    {
        GameAccount account = LoginGuest();
        // The server matches the players whose score is nearest.
        OtherPlayer("Rival1", "BR", string.Empty, eSport.Tennis, 2);
        OtherPlayer("Rival2", "FR", string.Empty, eSport.Tennis, 3);
        account.Games[eSport.Tennis].AiPoint = 0.75f;
        int stamina = AccountManager.Instance.StaminaData.CurrentStamina;

        GameStartNotify notify = StartGame(eSport.Tennis);

        Assert.True(notify.Result);
        Assert.Equal(stamina - 1, account.Stamina);
        Assert.Equal(stamina - 1, AccountManager.Instance.StaminaData.CurrentStamina);
        List<MatchingData> players = GameData.Instance.GetRankUserData();
        Assert.Equal(3, players.Count);
        Assert.Equal(AccountManager.Instance.m_playerName, players[0].Nickname);
        Assert.Equal("Rival1", players[1].Nickname);
        Assert.Equal("BRA", players[1].CountryCode);
        Assert.Equal(0.75f, GameData.Instance.AICapacity);

        // The server has no stamina left, though the client's count still allows a game.
        account.Stamina = 0;
        account.StaminaTime = DateTime.UtcNow;
        GameStartNotify refused = StartGame(eSport.Tennis);
        Assert.Equal((int)eError.Lack_Stamina, refused.ErrorCode);
        Assert.Equal(stamina - 1, AccountManager.Instance.StaminaData.CurrentStamina);
    }

    [Fact]
    public void J24_GameFinishWithAMedalUpdatesMedalsScoreLevelAndEquipment()
    {
        GameAccount account = LoginGuest();
        account.Games[eSport.Archery].LevelPoint = 90;
        account.Equips[eSport.Archery].Point = 90;
        Assert.True(StartGame(eSport.Archery).Result);

        // ArcheryMainGame.OnAwardCeremonyGame: gold.
        GameFinishNotify notify = Request<GameFinishNotify>(() => PacketManager.Instance.GameFinish(eMedal.Gold, 0.6f));

        Assert.True(notify.Result);
        Assert.Equal(1, SportRankingDataManager.Instance.GetMyMedalDataCurrent().Medal.Gold);
        Assert.Equal(1, SportRankingDataManager.Instance.GetMyMedalDataCurrent().Rank);
        Assert.True(SportRankingDataManager.Instance.m_boolGoldMedalAcquired);
        Assert.Equal(0, notify.Offset.Before);
        Assert.Equal(account.Games[eSport.Archery].WinScore, notify.Offset.After);
        Assert.Equal(notify.Offset.After - notify.Offset.Before, notify.Offset.Value);
        Assert.Equal(GameData.Instance.GetGameLevel(eSport.Archery), notify.GameLevelOffset.Before);
        Assert.Equal(2, notify.GameLevelOffset.After);
        Assert.True(EquipManager.Instance.IsEquipLeveledUp);
        Assert.Equal(2, EquipManager.Instance.GetEquip(eSport.Archery).Level);
        Assert.Equal(0.6f, account.Games[eSport.Archery].AiPoint);
    }
    #endregion

    #region J28, J29 mail
    /// <summary>
    /// UIMailBoxSystemSlot / UIMailBoxFriendSlot: the mail (or the friend's bundle) is registered for
    /// removal, then received.
    /// </summary>
    private static MailboxReceiveNotify Receive(eMailTab tab, MailboxMemberData[] mails)
    {
        List<long> mailNos = new List<long>();
        foreach (MailboxMemberData mail in mails)
        {
            if (null != mail)
            {
                mailNos.Add(mail.MailNo);
            }
        }
        MailBoxManager.Instance.RegisterDeleteMail(tab, mailNos[0]);
        return Request<MailboxReceiveNotify>(() => PacketManager.Instance.RequestMailboxReceive(mailNos));
    }

    [Fact]
    public void J28_MailboxListsTheMailAndReceivingGrantsStaminaPebblesAndBoosts()
    {
        GameAccount account = LoginGuest();
        m_server.Commands.AddMail(account, null, eMailTab.System, eMailType.GM, eItemType.Stamina, 0, 2);
        m_server.Commands.AddMail(account, null, eMailTab.System, eMailType.GM, eItemType.Cash, 0, 50);
        m_server.Commands.AddMail(account, null, eMailTab.System, eMailType.Ad, eItemType.ChanceUp, 1, 1);
        m_server.Commands.AddMail(account, null, eMailTab.System, eMailType.Ad, eItemType.ChanceStart, 2, 1);
        m_server.Commands.AddMail(account, null, eMailTab.System, eMailType.Shop, eItemType.Package, 1, 1);

        // UIPopupPanelMailBox.EndIntroAnimation
        Assert.True(Request<MailboxLoadNotify>(() => PacketManager.Instance.RequestMailboxLoad()).Result);
        Assert.Equal(5, MailBoxManager.Instance.SystemMailCount);
        Assert.Equal(0, MailBoxManager.Instance.FriendMailCount);

        int stamina = AccountManager.Instance.StaminaData.CurrentStamina;
        int pebble = AccountManager.Instance.m_Pebble;
        int chanceUp = EquipManager.Instance.GetConsumableItemData(eConsumableItem.ChanceUp).Amount;
        int chanceStart = EquipManager.Instance.GetConsumableItemData(eConsumableItem.ChanceStart).Amount;
        for (int i = 0; i < 4; ++i)
        {
            Assert.True(Receive(eMailTab.System, new[] { MailBoxManager.Instance.SystemMailList[0] }).Result);
        }
        Assert.Equal(stamina + 2, AccountManager.Instance.StaminaData.CurrentStamina);
        Assert.Equal(pebble + 50, AccountManager.Instance.m_Pebble);
        Assert.Equal(chanceUp + 1, EquipManager.Instance.GetConsumableItemData(eConsumableItem.ChanceUp).Amount);
        Assert.Equal(chanceStart + 1, EquipManager.Instance.GetConsumableItemData(eConsumableItem.ChanceStart).Amount);
        Assert.Equal(1, MailBoxManager.Instance.SystemMailCount);
        Assert.True(AccountManager.Instance.m_isMail);
        Assert.Equal(account.User.Pebble, AccountManager.Instance.m_Pebble);

        // The package expands through bt_shop_package (300 pebbles, 5 stamina, 3 of each boost). Its
        // popup (UIPopupPanelPackagePopup) is a prefab that is not in the repo, so the reply's handler
        // stops at the popup, after the grants and before the callback, as in Unity without the prefab.
        MailboxMemberData package = MailBoxManager.Instance.SystemMailList[0];
        MailBoxManager.Instance.RegisterDeleteMail(eMailTab.System, package.MailNo);
        PacketManager.Instance.RequestMailboxReceive(new List<long> { package.MailNo });
        Assert.True(RunUntil(() => AccountManager.Instance.m_Pebble != pebble + 50));
        Assert.Equal(pebble + 350, AccountManager.Instance.m_Pebble);
        Assert.Equal(stamina + 7, AccountManager.Instance.StaminaData.CurrentStamina);
        Assert.Equal(chanceUp + 4, EquipManager.Instance.GetConsumableItemData(eConsumableItem.ChanceUp).Amount);
        Assert.Equal(chanceStart + 4, EquipManager.Instance.GetConsumableItemData(eConsumableItem.ChanceStart).Amount);
        Assert.Equal(account.User.Pebble, AccountManager.Instance.m_Pebble);
        Assert.Empty(account.Mails);
    }

    [Fact]
    public void J29_FriendGiftsGiveStaminaAndDemandsGiveNothing()
    {
        GameAccount account = LoginGuest();
        GameAccount friend = OtherPlayer("Pal", "BR", "100000000000778", eSport.Tennis, 0);
        m_server.Commands.AddMail(account, friend, eMailTab.Friend, eMailType.Gift, eItemType.Stamina, 0, 1);
        m_server.Commands.AddMail(account, friend, eMailTab.Friend, eMailType.Gift, eItemType.Stamina, 0, 1);
        m_server.Commands.AddMail(account, friend, eMailTab.Friend, eMailType.Demand, eItemType.Stamina, 0, 1);
        Assert.True(Request<MailboxLoadNotify>(() => PacketManager.Instance.RequestMailboxLoad()).Result);

        // Demands are bundled first, then gifts.
        Assert.Equal(2, MailBoxManager.Instance.FriendMailCount);
        MailboxMemberData[] demands = MailBoxManager.Instance.FriendMailList[0];
        MailboxMemberData[] gifts = MailBoxManager.Instance.FriendMailList[1];
        Assert.Equal(eMailType.Demand, demands[0].Type);
        Assert.Equal("Pal", gifts[0].FromNickname);

        int stamina = AccountManager.Instance.StaminaData.CurrentStamina;
        Assert.True(Receive(eMailTab.Friend, gifts).Result);
        Assert.Equal(stamina + 2, AccountManager.Instance.StaminaData.CurrentStamina);
        Assert.True(Receive(eMailTab.Friend, demands).Result);
        Assert.Equal(stamina + 2, AccountManager.Instance.StaminaData.CurrentStamina);
        Assert.Equal(0, MailBoxManager.Instance.FriendMailCount);
        Assert.False(AccountManager.Instance.m_isMail);
        Assert.Empty(account.Mails);
    }
    #endregion

    #region J30, J31 stamina with Facebook friends
    [Fact]
    public void J30_StaminaGiftToAFacebookFriendReachesItsCallback()
    {
        GameAccount account = LoginFacebook();
        GameAccount friend = OtherPlayer("Pal", "BR", "100000000000779", eSport.Tennis, 0);

        // UIPanelPopupSendStamina.socialPointSuccess (send mode), with the ids the Facebook request reached.
        List<string> sent = new List<string> { friend.SNSID };
        StaminaGiftNotify notify = Request<StaminaGiftNotify>(() => PacketManager.Instance.RequestFBStaminaSend(ref sent));

        Assert.True(notify.Result);
        MailboxMemberData mail = Assert.Single(friend.Mails);
        Assert.Equal(eMailType.Gift, mail.Type);
        Assert.Equal(account.UID, mail.FromUID);
    }

    [Fact]
    public void J31_StaminaDemandToAFacebookFriendReachesItsCallback()
    {
        GameAccount account = LoginFacebook();
        GameAccount friend = OtherPlayer("Pal", "BR", "100000000000780", eSport.Tennis, 0);

        // UIPanelPopupSendStamina.socialPointSuccess (request mode).
        List<string> asked = new List<string> { friend.SNSID };
        StaminaDemandNotify notify = Request<StaminaDemandNotify>(() => PacketManager.Instance.RequestFBStaminaRequest(ref asked));

        Assert.True(notify.Result);
        MailboxMemberData mail = Assert.Single(friend.Mails);
        Assert.Equal(eMailType.Demand, mail.Type);
        Assert.Equal(account.UID, mail.FromUID);
    }
    #endregion

    #region J32 reward centre
    [Fact]
    public void J32_AFinishedVideoWinsARewardByMailAndTheCooldownIsKept()
    {
        GameAccount account = LoginGuest();
        Assert.True(AccountManager.Instance.RewardCenter.IsEndCooltime);

        // The ad SDK has a video ready some time after it starts.
        Assert.True(EngineLoop.RunUntil(() => PluginFyberManager.Instance.IsVideoAd, 1000, 0.1f));

        // UIPanelPopupRewardCenter, button in the Wait state: the video, then RewardCenter.
        bool? watched = null;
        PluginFyberManager.Instance.OnResponseCallback = isSuccess => watched = isSuccess;
        PluginFyberManager.Instance.ShowVideo();
        Assert.True(RunUntil(() => null != watched));
        Assert.True(watched.Value);
        RewardCenterNotify notify = Request<RewardCenterNotify>(() => PacketManager.Instance.RequestRewardCenter());

        Assert.True(notify.Result);
        MailboxMemberData mail = Assert.Single(account.Mails);
        Assert.Equal(notify.ReceivedItem.Type, mail.ItemType);
        Assert.Equal(notify.ReceivedItem.Value, mail.Amount);
        Assert.Same(notify.ReceivedItem, AccountManager.Instance.m_saveItemInformation);
        Assert.True(AccountManager.Instance.m_isMail);
        Assert.False(AccountManager.Instance.RewardCenter.IsEndCooltime);

        // Asked again while the server's cooldown runs (error 12): no second reward.
        RewardCenterNotify again = Request<RewardCenterNotify>(() => PacketManager.Instance.RequestRewardCenter());
        Assert.Equal((int)eError.Left_RewardCenter_Cooltime, again.ErrorCode);
        Assert.Single(account.Mails);
    }
    #endregion
}
