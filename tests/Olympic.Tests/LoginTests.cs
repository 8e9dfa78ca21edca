// Login jobs (J3–J9) as the player meets them: the title scene loaded by name once the web client points
// at the game server stand-in (started here on a free loopback port), the buttons the screens bind
// tapped, the labels of the open popups read, and the player's account checked on the server.

using Olympic.Common;
using Olympic.Server;
using UnityEngine;
using Xunit;

public class LoginTests : ServerTestBase
{
    [Fact]
    public void J3_TheGuestButtonMakesAnAccountThatTheHomeShows()
    {
        GameAccount account = GuestAtHome();

        Assert.Equal(string.Empty, account.SNSID);
        Assert.False(account.IsNewbie);
        UIPopupPanelTopBar top = Open<UIPopupPanelTopBar>();
        Assert.Equal(account.User.Nickname, top.labelName.text);
        Assert.Equal(account.Stamina.ToString(), top.labelStamina.text);
        Assert.Equal(account.User.Pebble.ToString(), top.labelCash.text);
    }

    [Fact]
    public void J4_TheFacebookButtonLogsInAnSnsAccountUnderTheFacebookName()
    {
        StartAtTitle();
        Tap("BtnSNS");

        Opened<UIPopupPanelProfileEdit>();
        GameAccount account = ServerAccount();
        Assert.Equal(FB.UserId, account.SNSID);
        Assert.NotEmpty(account.SNSName);
        Assert.Equal(account.SNSName, Label("labelPlayerName"));
    }

    [Fact]
    public void J5_TheNextLaunchLogsInWithTheStoredTokenAndSkipsTheProfileAndShowsTheMedals()
    {
        GameAccount account = GuestAtHome();
        account.Games[eSport.Tennis].Medal.Gold = 1;

        Relaunch();
        StartAtTitle();
        Tap("BtnGuest");
        CloseNotice();

        Assert.Same(account, ServerAccount());
        Assert.Single(m_server.Commands.Accounts);
        Assert.Equal(account.User.Nickname, Open<UIPopupPanelTopBar>().labelName.text);
        Assert.Equal("1", Open<UIPopupPanelSelectSport>().labelMedalGold.text);
        Assert.Equal("1st", Open<UIPopupPanelSelectSport>().labelRank.text);
    }

    [Fact]
    public void J6_LinkingFacebookAfterAReinstallOffersBothAccountsAndGoesOnWithTheChosenOne()
    {
        // A guest links Facebook in the options; the account has bought pebbles since.
        GameAccount sns = GuestAtHome();
        LinkFacebook();
        sns.User.Pebble = 555;

        // After a reinstall the player starts as a new guest, then links the same Facebook user.
        Relaunch(true);
        GameAccount guest = GuestAtHome();
        Tap("BtnOption");
        Tap("btnFacebookLogin");

        Assert.True(RunUntil(() => "555" == Label("m_labelPebbleSNS")), Screen());
        Assert.Equal(guest.User.Pebble.ToString(), Label("m_labelPebbleGuest"));
        Tap("m_objSNSAccount");
        Tap("m_BtnOk");

        Assert.True(RunUntil(() => null == Open<UIPopupPanelOption>() && null != Open<UIPopupPanelSelectSport>()), Screen());
        Assert.Same(sns, ServerAccount());
        Assert.Equal("555", Open<UIPopupPanelTopBar>().labelCash.text);
        Assert.Equal(FB.UserId, sns.SNSID);
    }

    [Fact]
    public void J7_TheFirstLoginSendsThePublisherConsentToTheServer()
    {
        // The player's answer in the publisher's policy screen (the SDK keeps it).
        SelleDor.Unity.PPFacadeStandIn.Register();
        new AndroidJavaObject(SelleDor.Unity.PPFacadeStandIn.JavaClassName).Call("setAdvertisePolicy", true, false);
        StartAtTitle();
        Tap("BtnGuest");

        Opened<UIPopupPanelProfileEdit>();
        GameAccount account = ServerAccount();
        Assert.True(account.IsPushAd);
        Assert.False(account.IsPushNightAd);
        Assert.True(OptionManager.Instance.IsPush);
        Assert.False(OptionManager.Instance.IsNightPush);
    }

    [Fact]
    public void J8_AnOutdatedClientIsSentToTheStoreAndABlockedPlayerQuits()
    {
        m_server.Commands.MinClientVersion = int.Parse(StoreInformation.Instance.ClientVersion) + 1;
        m_server.Commands.ClientReviewUrl = m_server.Url + "/Store";
        StartAtTitle();
        Tap("BtnGuest");
        Tap("btnOk");

        Assert.Contains("Application.OpenURL: " + m_server.Url + "/Store", Log);
        Do("wait 1");
        Assert.Null(Open<UIPopupPanelProfileEdit>());

        // The same player, blocked: the message box tells so, and its OK quits.
        m_server.Commands.MinClientVersion = 0;
        ServerAccount().IsBlocked = true;
        StartAtTitle();
        Tap("BtnGuest");
        Tap("btnCenterOk");

        Assert.True(EngineLoop.QuitRequested);
        Assert.Null(Open<UIPopupPanelProfileEdit>());
    }

    [Fact]
    public void J8_ASessionTheServerLostSendsThePlayerBackToTheTitle()
    {
        GuestAtHome();
        RestartServer();
        Tap("btnMailBox");
        Tap("btnCenterOk");

        Assert.True(RunUntil(() => "Title" == Application.loadedLevelName && null != Open<UIPopupPanelTitle>()), Screen());
        Assert.Null(Open<UIPopupPanelMailBox>());
    }

    [Fact]
    public void J9_ANewPlayersNicknameNationAndPortraitAreSaved()
    {
        StartAtTitle();
        Tap("BtnGuest");
        Tap("btnFreeNick");
        Do("type m_inputSetNickname Runner");
        Tap("m_btnOK");
        Tap("btnFreeNationality");
        Tap("m_slotNation0");
        Tap("m_btnOK");
        Tap("btnPortrait");
        // The portraits scroll to the current one first; once they stand, the one showing portrait 2.
        Do("wait 2");
        UIPortraitListSlot[] slots = Opened<UIPanelPopupProfileImgSelect>().GetComponentsInChildren<UIPortraitListSlot>();
        Tap("originSlot#" + (System.Array.FindIndex(slots, slot => slot.ProfileIndex == 2) + 1));
        Tap("m_btnOK");
        Assert.Equal("Runner", Label("labelPlayerName"));
        string nation = Label("labelNationalityName");
        Tap("btnConfirm");

        Opened<UIPopupPanelWelcome>();
        GameAccount account = ServerAccount();
        Assert.Equal("Runner", account.User.Nickname);
        Assert.Equal("Runner", Label("LabelName"));
        Assert.Equal(TableManager.Instance.Country.GetCode3(nation).CountryCode2, account.User.CountryCode);
        Assert.Equal(2, account.User.ImageIndex);
        Assert.False(account.IsNewbie);
    }

    [Fact]
    public void J9_AnEmptyASpacedOrATakenNicknameIsRefused()
    {
        m_server.Commands.CreateAccount(null, "US").User.Nickname = "Taken";
        StartAtTitle();
        Tap("BtnGuest");
        string name = Opened<UIPopupPanelProfileEdit>().labelPlayerName.text;

        // An empty name is refused by the profile, a name with a space by the nickname box, which
        // stays open.
        Tap("btnFreeNick");
        Do("type m_inputSetNickname");
        Tap("m_btnOK");
        Tap("btnCenterOk");
        Assert.Equal(name, Label("labelPlayerName"));
        Tap("btnFreeNick");
        Do("type m_inputSetNickname Two words");
        Tap("m_btnOK");
        Tap("btnCenterOk");
        Assert.NotNull(Open<UIPopupPanelMsg>());

        // A name another player holds is refused by the server when the profile is confirmed.
        Do("type m_inputSetNickname Taken");
        Tap("m_btnOK");
        Assert.Equal("Taken", Label("labelPlayerName"));
        Tap("btnConfirm");
        Assert.True(RunUntil(() => name == Label("labelPlayerName")), Screen());
        Tap("btnCenterOk");
        Assert.NotNull(Open<UIPopupPanelProfileEdit>());
        GameAccount account = ServerAccount();
        Assert.Equal(name, account.User.Nickname);
        Assert.True(account.IsNewbie);
    }
}
