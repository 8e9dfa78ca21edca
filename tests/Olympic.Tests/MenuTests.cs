// Menu and social jobs (J13, J15, J24–J32, J44, J46) from the home the player reaches through the title:
// the buttons the screens bind tapped, the labels of the open popups read, and the accounts checked on
// the game server stand-in (started here on a free loopback port). What a job shows from outside the
// game (last week's closing, a friend's mail) is put on the server first.

using System;
using GarmeLia.Common;
using Olympic.Common;
using Olympic.Server;
using Xunit;

public class MenuTests : ServerTestBase
{
    public MenuTests()
    {
        // A new run starts with an empty mailbox manager (a plain singleton that outlives EngineLoop.Reset).
        MailBoxManager.Instance.DeleteClear();
    }

    /// <summary>
    /// Another player on the server, with points in one sport.
    /// </summary>
    private GameAccount OtherPlayer(string nickname, string country2, eSport sport, int medalPoint)
    {
        GameAccount other = m_server.Commands.CreateAccount(null, country2);
        other.User.Nickname = nickname;
        other.Games[sport].MedalPoint = medalPoint;
        other.Games[sport].WinScore = medalPoint * 10;
        return other;
    }

    /// <summary>
    /// The next launch as the same player, up to the home.
    /// </summary>
    private void NextLaunchAtHome()
    {
        Relaunch();
        StartAtTitle();
        Tap("BtnGuest");
        CloseNotice();
    }

    [Fact]
    public void J13_LastWeeksClosingShowsAtTheNextLaunch()
    {
        // The week closes on the server with another player ahead in tennis.
        GameAccount account = GuestAtHome();
        OtherPlayer("Leader", account.User.CountryCode, eSport.Tennis, 9);
        account.HasRankResult = true;

        NextLaunchAtHome();

        Opened<UIPopupPanelLastRanking>();
        Assert.Equal("2", Label("m_labelMainRank"));
        Assert.Equal("2", Label("m_sportInformation" + ((int)eSport.Tennis - 1) + "/labelRank"));
        Assert.False(account.HasRankResult);
        Tap("m_btnConfirm");
        Assert.True(RunUntil(() => null == Open<UIPopupPanelLastRanking>()), Screen());
    }

    [Fact]
    public void J15_ASportStartsForOneStaminaAndTheServersRefusalLeadsToTheStaminaShop()
    {
        GameAccount account = GuestAtHome();
        int stamina = account.Stamina;
        Tap("BtnTennis");

        Opened<UIPopupPanelEyecatch>();
        Assert.Equal(stamina - 1, account.Stamina);
        Assert.Equal(eSport.Tennis, account.PlayingSport);

        // On another launch the server has no stamina left, though the count the client had allows a game.
        NextLaunchAtHome();
        account.Stamina = 0;
        account.StaminaTime = DateTime.UtcNow;
        Tap("BtnArchery");
        Tap("btnOk");

        UIPopupPanelShop shop = Opened<UIPopupPanelShop>();
        Assert.True(shop.uiShopStamina.gameObject.activeInHierarchy);
        Assert.Null(Open<UIPopupPanelEyecatch>());
    }

    [Fact]
    public void J25_BoastingAboutTheRankPostsToFacebookAndClosesTheRanking()
    {
        GameAccount account = GuestAtHome();
        LinkFacebook();
        account.HasRankResult = true;

        NextLaunchAtHome();
        Opened<UIPopupPanelLastRanking>();
        Tap("m_btnBoast");

        Assert.True(RunUntil(() => null == Open<UIPopupPanelLastRanking>()), Screen());
        Assert.Contains("[FB] feed post", Log);
    }

    [Fact]
    public void J26_TheAchievementsButtonOpensThePlayServicesView()
    {
        GuestAtHome();
        Tap("BtnAchievement");

        Assert.Contains("[PlayGameServices] achievements view", Log);
    }

    [Fact]
    public void J27_TheWorldNationalAndSportListsShowTheLeadersAndMyRank()
    {
        GameAccount account = GuestAtHome();
        OtherPlayer("Leader", account.User.CountryCode == "BR" ? "FR" : "BR", eSport.Basketball, 50);
        OtherPlayer("Neighbour", account.User.CountryCode, eSport.Basketball, 30);
        Tap("btnRanking");

        // The Facebook tab opens first and asks a guest to log in.
        Opened<UIPopupPanelWorldRanking>();
        Assert.NotNull(Shown("m_objFacebook/m_btnFBLogin"));
        // The world tab, all sports, then the next sport, basketball.
        Tap("m_animObject2/buttonObject");
        Assert.True(RunUntil(() => "3" == Label("m_myData/labelPlayerRank")), Screen());
        Assert.Equal("Leader", Label("m_TopRanker0/labelPlayerName"));
        Assert.Null(Shown("m_btnFBLogin"));
        Tap("m_btnNextSport");
        Assert.True(RunUntil(() => "500" == Label("m_TopRanker0/labelPlayerScore")), Screen());
        Assert.Equal("3", Label("m_myData/labelPlayerRank"));
        // The national tab leaves the other country's player out.
        Tap("m_animObject3/buttonObject");
        Assert.True(RunUntil(() => "2" == Label("m_myData/labelPlayerRank")), Screen());
        Assert.Equal("Neighbour", Label("m_TopRanker0/labelPlayerName"));
    }

    [Fact]
    public void J28_ClaimingSystemMailGrantsPebblesStaminaAndAPackage()
    {
        GameAccount account = GuestAtHome();
        int pebble = account.User.Pebble;
        int stamina = account.Stamina;
        m_server.Commands.AddMail(account, null, eMailTab.System, eMailType.GM, eItemType.Cash, 0, 50);
        m_server.Commands.AddMail(account, null, eMailTab.System, eMailType.GM, eItemType.Stamina, 0, 2);
        m_server.Commands.AddMail(account, null, eMailTab.System, eMailType.Shop, eItemType.Package, 1, 1);
        Tap("btnMailBox");

        Assert.True(RunUntil(() => "3" == Label("labelSystemCount")), Screen());
        Tap("btnClaim");
        Assert.True(RunUntil(() => (pebble + 50).ToString() == Label("labelCash")), Screen());
        Tap("btnClaim");
        Assert.True(RunUntil(() => "+2" == Label("labelStaminaRemain")), Screen());
        // The package (bt_shop_package: 300 pebbles, 5 stamina, 3 of each boost) opens its popup.
        Tap("btnClaim");
        Opened<UIPopupPanelPackagePopup>();
        Assert.Equal((pebble + 350).ToString(), Label("labelCash"));
        Assert.Equal(stamina + 7, account.Stamina);
        Assert.Equal(pebble + 350, account.User.Pebble);
        Assert.Empty(account.Mails);
    }

    [Fact]
    public void J29_AFriendsGiftsGiveStaminaAndTheirDemandGivesNothing()
    {
        GameAccount account = GuestAtHome();
        int stamina = account.Stamina;
        GameAccount friend = OtherPlayer("Pal", "BR", eSport.Tennis, 0);
        m_server.Commands.AddMail(account, friend, eMailTab.Friend, eMailType.Gift, eItemType.Stamina, 0, 1);
        m_server.Commands.AddMail(account, friend, eMailTab.Friend, eMailType.Gift, eItemType.Stamina, 0, 1);
        m_server.Commands.AddMail(account, friend, eMailTab.Friend, eMailType.Demand, eItemType.Stamina, 0, 1);
        Tap("btnMailBox");

        // Demands come first in a row of their own, then the gifts.
        Assert.True(RunUntil(() => "2" == Label("labelFriendCount")), Screen());
        Tap("btnFriend");
        Tap("btnReceive");
        Assert.True(RunUntil(() => "+2" == Label("labelStaminaRemain")), Screen());
        Tap("btnSend");
        Assert.True(RunUntil(() => 0 == account.Mails.Count), Screen());
        Assert.Equal(stamina + 2, account.Stamina);
    }

    /// <summary>
    /// A friend on another device of this machine plays with Facebook; then the player does too, on
    /// this device. Returns the friend's account.
    /// </summary>
    private GameAccount FacebookFriend()
    {
        UseDevice("Friend");
        GuestAtHome();
        GameAccount friend = LinkFacebook();
        UseDevice("Device");
        GuestAtHome();
        LinkFacebook();
        return friend;
    }

    [Fact]
    public void J30_StaminaSentToAFacebookFriendReachesTheirMailbox()
    {
        GameAccount friend = FacebookFriend();
        Tap("btnMailBox");
        Tap("btnSendStamina");
        Tap("m_arrChildContents0");
        Tap("m_btnConfirm");

        Assert.True(RunUntil(() => 1 == friend.Mails.Count), Screen());
        Assert.Equal(eMailType.Gift, friend.Mails[0].Type);
        Assert.Equal(ServerAccount().UID, friend.Mails[0].FromUID);
    }

    [Fact]
    public void J31_AskingAFacebookFriendForStaminaReachesTheirMailbox()
    {
        GameAccount friend = FacebookFriend();
        Tap("btnStamina");
        Tap("btnRequest");
        Tap("m_arrChildContents0");
        Tap("m_btnConfirm");

        Assert.True(RunUntil(() => 1 == friend.Mails.Count), Screen());
        Assert.Equal(eMailType.Demand, friend.Mails[0].Type);
        Assert.Equal(ServerAccount().UID, friend.Mails[0].FromUID);
    }

    [Fact]
    public void J32_AWatchedVideoWinsARewardByMailThenTheCentreCoolsDown()
    {
        GameAccount account = GuestAtHome();
        // The ad SDK has a video ready some time after it starts: the navigation's badge shows.
        Assert.True(RunUntil(() => null != Shown("objectRewardCenterBadge")), Screen());
        Tap("btnRewardCenter");
        Tap("m_btnReward");
        Assert.True(RunUntil(() => 1 == account.Mails.Count), Screen());
        Tap("m_btnReward");

        Opened<UIPopupPanelMailBox>();
        Assert.True(RunUntil(() => "1" == Label("labelSystemCount")), Screen());
        Assert.Equal("Mail_System_RewardCenterTitle", Label("labelTitle"));
        Tap("btnRewardCenter");
        Assert.True(RunUntil(() => null != Shown("m_RemainTime")), Screen());
        Assert.Null(Shown("m_btnReward"));
    }

    [Fact]
    public void J44_BackWalksUpTheMenusAndAtTheHomeAsksToQuit()
    {
        GuestAtHome();
        Tap("btnMailBox");
        Opened<UIPopupPanelMailBox>();
        Back(() => null == Open<UIPopupPanelMailBox>() && null != Open<UIPopupPanelSelectSport>());

        // Cancelled, the quit popup leaves the home as it was; asked again, it quits.
        Back(() => null != Open<UIPopupPanelMsgBoxQuit>());
        Tap("btnCancel");
        Assert.True(RunUntil(() => null == Open<UIPopupPanelMsgBoxQuit>()), Screen());
        Assert.True(null != Open<UIPopupPanelSelectSport>() && null != Open<UIPopupPanelTopBar>() && null != Open<UIPopupPanelNavi>(), Screen());
        Back(() => null != Open<UIPopupPanelMsgBoxQuit>());
        Tap("btnOk");
        Assert.True(UnityEngine.EngineLoop.QuitRequested);
    }

    [Fact]
    public void J46_TheNavigationGoesHomeFromTheShopAndOnToTheMailbox()
    {
        GuestAtHome();
        Tap("btnStamina");
        Opened<UIPopupPanelShop>();
        Tap("btnHome");
        Assert.True(RunUntil(() => null == Open<UIPopupPanelShop>() && null != Open<UIPopupPanelSelectSport>()), Screen());
        Tap("btnMailBox");
        Opened<UIPopupPanelMailBox>();
        Assert.True(RunUntil(() => null == Open<UIPopupPanelSelectSport>()), Screen());
        Assert.DoesNotContain("Exception", Log);
    }

    // A countdown "m:ss" in seconds.
    private static int Seconds(string countdown)
    {
        string[] parts = countdown.Split(':');
        return int.Parse(parts[0]) * 60 + int.Parse(parts[1]);
    }

    [Fact]
    public void J46_TheTopBarCountsDownTheNextStaminaAndShowsIt()
    {
        GameAccount account = GuestAtHome();
        int recovery = (int)AccountManager.Instance.StaminaData.StaminaRecoveryTime;
        // Stamina spent on another device: two left, the next one three seconds away (the count runs
        // in real time).
        account.Stamina = 2;
        account.StaminaTime = DateTime.UtcNow.AddSeconds(-(recovery - 3));

        NextLaunchAtHome();

        Assert.Equal("2", Label("labelStamina"));
        Assert.InRange(Seconds(Label("labelStaminaRemain")), 0, 3);
        Assert.True(RunUntil(() => "3" == Label("labelStamina")), Screen());
        Assert.InRange(Seconds(Label("labelStaminaRemain")), recovery - 5, recovery);
    }
}
