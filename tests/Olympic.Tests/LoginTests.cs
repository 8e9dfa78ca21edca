// Login jobs (L3, J3–J8) through the program's own classes as the program joins them: PacketManager →
// WebClientManager → the game server stand-in (started here on a free loopback port), and LoginManager →
// the SelleDor and Facebook stand-ins, with the frame loop driven while the code waits. The popups the login
// opens (the account choice, the message box) come from prefabs that are not in the repo: the test builds
// the panel as its prefab holds it, under the title scene's NGUI root, and taps its buttons as the player would.

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Olympic.Common;
using Olympic.Server;
using UnityEngine;
using Xunit;

public class LoginTests : ServerTestBase
{
    /// <summary>
    /// Pumps the web client alone, as PacketManager.Update does each frame.
    /// </summary>
    private static bool PumpWebClient(Func<bool> condition)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(15);
        while (!condition() && DateTime.UtcNow < end)
        {
            WebClientManager.Instance.Update();
            Thread.Sleep(5);
        }
        return condition();
    }

    /// <summary>
    /// The scene's NGUI root with its camera, under which the popup manager plays popups; made before
    /// the popup manager wakes.
    /// </summary>
    private static void BuildUIRoot()
    {
        GameObject root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        GameObject camera = new GameObject("Camera");
        camera.transform.parent = root.transform;
        camera.AddComponent<UICamera>();
    }

    /// <summary>
    /// A popup built as its prefab would be: each object or label the panel serializes is a child of the
    /// field's name. It goes on the popup storage's shelf as the destroy-on-close panel PlayPopup asks for.
    /// </summary>
    private static T ShelvePanel<T>(string prefabName) where T : UIPopupPanel
    {
        GameObject go = new GameObject(prefabName);
        go.SetActive(false);
        T panel = go.AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
            bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
            if (serialized && field.FieldType == typeof(GameObject))
            {
                GameObject child = new GameObject(field.Name);
                child.transform.parent = go.transform;
                field.SetValue(panel, child);
            }
            else if (serialized && typeof(UIWidget).IsAssignableFrom(field.FieldType))
            {
                GameObject child = new GameObject(field.Name);
                child.transform.parent = go.transform;
                field.SetValue(panel, child.AddComponent(field.FieldType));
            }
        }
        go.SetActive(true);

        UIPopupStorage storage = UIPopupPanelManager.Instance.GetComponentInChildren<UIPopupStorage>();
        panel.isDestroy = false;
        storage.Push(panel);
        panel.isDestroy = true;
        return panel;
    }

    /// <summary>
    /// A tap on one of the panel's buttons: NGUI sends OnClick to the touched object.
    /// </summary>
    private static void Click(UIPopupPanel panel, string buttonName)
    {
        panel.transform.Find(buttonName).gameObject.SendMessage("OnClick");
    }

    private static string LabelText(UIPopupPanel panel, string labelName)
    {
        return panel.transform.Find(labelName).GetComponent<UILabel>().text;
    }

    [Fact]
    public void L3_WebClientSendsAQueuedCommandAndItsNotifyHandlerGetsTheReply()
    {
        SynchronizationNotify login = null;
        WebClientManager.Instance.EventDelegate.OnSynchronization = notify => login = notify;
        SynchronizationRequest request = new SynchronizationRequest();
        request.Store = eStore.Android;
        request.OSType = eOS.Android;
        request.LanguageCode = "KOR";
        request.DeviceID = Guid.NewGuid().ToString();
        request.Version = "1000";
        request.AccessToken = "token-L3";
        request.SNSID = string.Empty;
        WebClientManager.Instance.Command.Synchronization(request);

        Assert.True(PumpWebClient(() => login != null));
        GameAccount account = m_server.Commands.FindAccount("token-L3");
        Assert.True(login.Result);
        Assert.Equal("KR", login.CountryCode);
        Assert.Equal(account.User.Nickname, login.Nickname);
        Assert.Equal(account.Stamina, login.Stamina);
        Assert.Equal(account.User.Pebble, login.Pebble);

        // A server error code reaches the handler as ErrorCode.
        account.Stamina = 0;
        account.StaminaTime = DateTime.UtcNow;
        GameStartNotify start = null;
        WebClientManager.Instance.EventDelegate.OnGameStart = notify => start = notify;
        GameStartRequest startRequest = new GameStartRequest();
        startRequest.Sport = eSport.Tennis;
        startRequest.Items = new List<eConsumableItem>();
        WebClientManager.Instance.Command.GameStart(startRequest);

        Assert.True(PumpWebClient(() => start != null));
        Assert.False(start.Result);
        Assert.Equal((int)eError.Lack_Stamina, start.ErrorCode);

        // Where no server runs (a closed port), the refused request ends in NetworkTimeout.
        try
        {
            PointClientAt("http://127.0.0.1:" + GameServer.GetFreePort());
            WebClientManager.Instance.Command.WebView(new WebViewRequest());

            Assert.True(PumpWebClient(() => NetworkTimeout.IsRequest));
            Assert.Equal("WebView", NetworkTimeout.RequestInfo.CommandName);
        }
        finally
        {
            NetworkTimeout.IsRequest = false;
        }
    }

    [Fact]
    public void J3_GuestLoginFillsTheAccountFromTheServerAndCallsBack()
    {
        GameAccount account = LoginGuest();
        Assert.NotNull(account);
        Assert.Equal(eAccount.Guest, AccountManager.Instance.AccountPlatform);
        Assert.Equal(account.User.Nickname, AccountManager.Instance.m_playerName);
        Assert.Equal(account.Stamina, AccountManager.Instance.StaminaData.CurrentStamina);
        Assert.Equal(account.User.Pebble, AccountManager.Instance.m_Pebble);
        Assert.Equal(account.IsNewbie, AccountManager.Instance.IsNewbie);
        Assert.Equal(account.TotalMedalPoint(), SportRankingDataManager.Instance.GetMyMedalDataCurrent().Point);
        Assert.Equal(6, GameData.Instance.GameLevel.Count);
        Assert.Equal(1, GameData.Instance.GetGameLevel(eSport.Archery));
        Assert.Equal(6, EquipManager.Instance.m_listPlayerEqups.Count);
        Assert.Equal(account.Item(eConsumableItem.ChanceUp).Amount, EquipManager.Instance.GetConsumableItemData(eConsumableItem.ChanceUp).Amount);
        // The chain went on through WebView after the login.
        Assert.Equal(1, AccountManager.Instance.QueueWebNoticeURL.Count);
    }

    [Fact]
    public void J4_FacebookLoginEndsWithAnSnsAccountAndTheFriendListSent()
    {
        GameAccount account = LoginFacebook();

        Assert.Equal(eAccount.SNS, AccountManager.Instance.AccountPlatform);
        Assert.Equal(FacebookManager.Instance.UserId, account.SNSID);
        Assert.Equal(FacebookManager.Instance.nickName, account.SNSName);
    }

    [Fact]
    public void J5_AutoLoginWithTheStoredSnsAccountLogsInAgainAndRefreshesTheFriends()
    {
        GameAccount account = LoginFacebook();
        account.SNSName = string.Empty;
        Assert.True(AccountManager.Instance.HasAccessToken);

        bool done = false;
        LoginManager.Instance.AutoLoginFacebook(() => done = true);
        Assert.True(RunUntil(() => done));

        Assert.Same(account, ServerAccount());
        Assert.Equal(eAccount.SNS, AccountManager.Instance.AccountPlatform);
        Assert.Equal(FacebookManager.Instance.nickName, account.SNSName);
    }

    [Fact]
    public void J6_AnAccountConflictLoadsBothAccountsAndSwitchesToTheChosenOne()
    {
        BuildUIRoot();
        UIPopupPanelAccountChange popup = ShelvePanel<UIPopupPanelAccountChange>("PanelPopupAccountChange");

        // An SNS account that has played.
        GameAccount snsAccount = LoginFacebook();
        m_server.Commands.LinkMember(AccountManager.Instance.MemberID.ToString(), AccountManager.Instance.AccessToken);
        snsAccount.User.Pebble = 555;
        snsAccount.Games[eSport.Archery].Medal.Gold = 7;

        // After a logout the player plays as a new guest, then links Facebook.
        FacebookManager.Instance.CallFBLogout();
        SelleDorClientManager.Instance.RequestLogoutSNS();
        RunUntil(() => false, 100);
        GameAccount guestAccount = LoginGuest();
        m_server.Commands.LinkMember(AccountManager.Instance.MemberID.ToString(), AccountManager.Instance.AccessToken);
        Assert.NotSame(snsAccount, guestAccount);
        guestAccount.User.Pebble = 321;

        bool done = false;
        LoginManager.Instance.LoginFacebook(() => done = true);

        // The publisher reports the conflict; the popup loads and shows both accounts.
        Assert.True(RunUntil(() => "555" == LabelText(popup, "m_labelPebbleSNS")));
        Assert.Same(popup, UIPopupPanelManager.GetPlayPopup<UIPopupPanelAccountChange>());
        Assert.Equal(snsAccount.MemberID, SelleDorClientManager.Instance.tempSNSMemberID.ToString());
        Assert.Equal(guestAccount.MemberID, SelleDorClientManager.Instance.tempGuestMemberID.ToString());
        Assert.Equal("321", LabelText(popup, "m_labelPebbleGuest"));
        Assert.Equal("7", LabelText(popup, "m_labelMedalGoldSNS"));
        Assert.False(done);

        // The player picks the SNS account and presses OK.
        Click(popup, "m_objSNSAccount");
        Click(popup, "m_BtnOk");

        Assert.True(RunUntil(() => done));
        Assert.Null(UIPopupPanelManager.GetPlayPopup<UIPopupPanelAccountChange>());
        Assert.Equal(eAccount.SNS, AccountManager.Instance.AccountPlatform);
        Assert.Equal(snsAccount.MemberID, AccountManager.Instance.MemberID.ToString());
        Assert.Same(snsAccount, ServerAccount());
        Assert.Equal(555, AccountManager.Instance.m_Pebble);
    }

    [Fact]
    public void J7_FirstLoginSendsThePublisherPolicyConsentAsPushOnOff()
    {
        Assert.False(AccountManager.Instance.CheckedPublish);
        // The player's answer in the publisher's policy screen (the SDK keeps it).
        SelleDor.Unity.PPFacadeStandIn.Register();
        new AndroidJavaObject(SelleDor.Unity.PPFacadeStandIn.JavaClassName).Call("setAdvertisePolicy", true, false);

        GameAccount account = LoginGuest();
        Assert.True(AccountManager.Instance.CheckedPublish);
        Assert.True(OptionManager.Instance.IsPush);
        Assert.False(OptionManager.Instance.IsNightPush);
        Assert.NotEqual(default(DateTime), account.PushUpdateDate);
        Assert.True(account.IsPushAd);
        Assert.False(account.IsPushNightAd);
    }

    [Fact]
    public void J8_LowClientVersionStopsAtTheUpdatePromptAndABlockedUserQuits()
    {
        BuildUIRoot();
        m_server.Commands.MinClientVersion = int.Parse(StoreInformation.Instance.ClientVersion) + 1;
        bool done = false;
        LoginManager.Instance.LoginGuest(() => done = true);
        Assert.True(RunUntil(() => null != ServerAccount()));
        RunUntil(() => done, 1000);
        Assert.False(done);
        Assert.Equal(0, AccountManager.Instance.QueueWebNoticeURL.Count);

        // The same player, blocked, logs in again: the message box tells so, and its OK quits.
        UIPopupPanelMessageBox box = ShelvePanel<UIPopupPanelMessageBox>("PanelMsgBox");
        m_server.Commands.MinClientVersion = 0;
        ServerAccount().IsBlocked = true;
        done = false;
        LoginManager.Instance.LoginGuest(() => done = true);
        Assert.True(RunUntil(() => box == UIPopupPanelManager.GetPlayPopup("PanelMsgBox") && box.IsPlay));
        Assert.True(box.btnCenterOk.activeSelf);
        Assert.False(EngineLoop.QuitRequested);

        Click(box, "btnCenterOk");
        Assert.True(EngineLoop.QuitRequested);
        Assert.False(done);
    }
}
