// Shop, equipment, profile, options and other home jobs (J33–J43, J45) from the home the player reaches
// through the title: the buttons the screens bind tapped, the labels of the open popups read, and the
// account checked on the game server stand-in (started here on a free loopback port). The billing
// answers unpaid unless a test's own call says paid (PPFacadeStandIn.NextPurchasePaid).

using System;
using System.Collections.Generic;
using System.Reflection;
using GarmeLia.Common;
using Olympic.Common;
using Olympic.Server;
using SelleDor.Unity;
using UnityEngine;
using Xunit;

public class ShopTests : ServerTestBase
{
    public ShopTests()
    {
        PurchaseManager.Instance.ClearPolling();
    }

    public override void Dispose()
    {
        PPFacadeStandIn.NextPurchasePaid = false;
        // The boost switches live in the options, a plain singleton that outlives the test.
        OptionManager.Instance.SetChanceStartItem(false);
        base.Dispose();
    }

    // ---------------------------------------------------------------- shop (J33–J37)

    [Fact]
    public void J33_AnUnpaidPebblePackGrantsNothingAndAPaidOneArrivesByMail()
    {
        GameAccount account = GuestAtHome();
        BaseCommon.BaseShop pack = TableManager.Instance.ShopTable.GetPebbleList(eStore.Android)[1];
        Tap("btnPebble");

        // The billing answers unpaid: the slot tells so, and nothing is granted.
        Tap("pebbleSlot1/btnBuy");
        Tap("btnCenterOk");
        Assert.Empty(account.Mails);

        PPFacadeStandIn.NextPurchasePaid = true;
        Tap("pebbleSlot1/btnBuy");
        Opened<UIPopupPanelPaymentSuccess>();
        MailboxMemberData mail = Assert.Single(account.Mails);
        Assert.Equal(eItemType.Cash, mail.ItemType);
        Assert.Equal(pack.Amount, mail.Amount);
        Assert.Single(account.PurchaseTokens);
    }

    [Fact]
    public void J34_StaminaCostsItsPriceInPebblesAndAPackThePebblesLeftDoNotPayForIsRefused()
    {
        GameAccount account = GuestAtHome();
        List<BaseCommon.BaseShop> packs = TableManager.Instance.ShopTable.GetStaminaList();
        int pebble = account.User.Pebble;
        Tap("btnStamina");

        Tap("slots1/btnBuy");
        Tap("btnOk");
        Opened<UIPopupPanelPaymentSuccess>();
        Assert.Equal((pebble - (int)packs[1].Price).ToString(), Label("labelCash"));
        Assert.Equal(packs[1].Amount, Assert.Single(account.Mails).Amount);
        Tap("btnOk");

        // What is left does not pay for the smaller pack: the server refuses it.
        Tap("slots0/btnBuy");
        Tap("btnOk");
        Tap("btnCenterOk");
        Assert.Equal(pebble - (int)packs[1].Price, account.User.Pebble);
        Assert.Single(account.Mails);
    }

    [Fact]
    public void J35_APurchaseTheBillingLeftUnfinishedIsDeliveredAtTheNextLogin()
    {
        BaseCommon.BaseShop pack = TableManager.Instance.ShopTable.GetPebbleList(eStore.Android)[1];
        StartAtTitle();

        // The billing reports a purchase paid in an earlier run whose delivery never finished.
        Dictionary<string, object> purchase = new Dictionary<string, object>();
        purchase.Add(SelleDorClientManager.json_store_product_id, pack.ProductID);
        purchase.Add(SelleDorClientManager.json_developer_payload, "payload-J35");
        purchase.Add(SelleDorClientManager.json_purchase_token, "token-J35");
        purchase.Add(SelleDorClientManager.json_transaction_id, "transaction-J35");
        purchase.Add(SelleDorClientManager.json_pay_id, "pay-J35");
        Dictionary<string, object> message = new Dictionary<string, object>();
        message.Add(SelleDorClientManager.json_response_code, 0);
        message.Add(SelleDorClientManager.json_value, purchase);
        GameObject.Find("SelleDor").SendMessage("OnEvent", "main|onRetryPurchase|" + MiniJSON.Json.Serialize(message));
        Tap("BtnGuest");

        Opened<UIPopupPanelProfileEdit>();
        GameAccount account = ServerAccount();
        Assert.Equal(pack.Amount, Assert.Single(account.Mails).Amount);
        Assert.Contains("token-J35", account.PurchaseTokens);
    }

    [Fact]
    public void J36_EquipmentLevelsUpForItsPriceAndTheNextLevelIsRefusedWithoutPebbles()
    {
        GameAccount account = GuestAtHome();
        BaseCommon.BaseEquip level2 = TableManager.Instance.BaseEquips.Find(x => x.SportKey == (int)eSport.Skeet && x.Level == 2);
        int pebble = account.User.Pebble;
        Tap("btnEquipments");

        // The first slot is skeet's.
        Tap("arrObjectSlotContent0/btnLevelupImmedietly");
        Tap("btnOk");
        Assert.True(RunUntil(() => "Lv.2" == Label("arrObjectSlotContent0/labelCurrentLevel")), Screen());
        Assert.Equal(2, account.Equips[eSport.Skeet].Level);
        Assert.Equal(pebble - level2.LevelUpCost, account.User.Pebble);
        Tap("btnCenterOk");

        Tap("arrObjectSlotContent0/btnLevelupImmedietly");
        Tap("btnCenterOk");
        Assert.Equal(2, account.Equips[eSport.Skeet].Level);
        Assert.Equal("Lv.2", Label("arrObjectSlotContent0/labelCurrentLevel"));
    }

    [Fact]
    public void J37_ABoughtBoostSwitchedOnIsSpentByTheNextMatch()
    {
        GameAccount account = GuestAtHome();
        int owned = account.Item(eConsumableItem.ChanceStart).Amount;
        Tap("btnEquipments");

        Tap("objectPurchaseChanceActivateItem");
        Tap("btnOk");
        Tap("btnCenterOk");
        Assert.Equal((owned + 1).ToString(), Label("labelChangeActivateItemCount"));
        Tap("objectChanceActivated");
        Assert.NotNull(Shown("checkedChanceActivated"));
        Tap("btnHome");
        Tap("BtnTennis");

        Opened<UIPopupPanelEyecatch>();
        Assert.Equal(owned, account.Item(eConsumableItem.ChanceStart).Amount);
    }

    // ---------------------------------------------------------------- profile, options, language (J38–J40)

    [Fact]
    public void J38_TheProfileShowsEachSportsRowAndANewNicknameCostsItsPrice()
    {
        GameAccount account = GuestAtHome();
        int pebble = account.User.Pebble;
        Tap("btnProfile");

        Opened<UIPopupPanelProfile>();
        Assert.Equal("Football", Label("slots0/name"));
        Assert.Equal("0", Label("slots0/score"));
        Assert.Equal(account.User.Nickname, Label("labelPlayerName"));
        Tap("btnProfileEdit");

        // A name typed and then not paid for is not offered again by the next empty box.
        Tap("btnNick");
        Do("type m_inputSetNickname Again");
        Tap("m_btnOK");
        Tap("m_btnCancel");
        Tap("btnNick");
        Tap("m_btnOK");
        Assert.True(RunUntil(() => "Msg_SetNickname_MyMessage" == Label("labelText")), Screen());
        Tap("btnCenterOk");

        Tap("btnNick");
        Do("type m_inputSetNickname Renamed");
        Tap("m_btnOK");
        Tap("m_btnConfirm");

        Assert.True(RunUntil(() => "Renamed" == account.User.Nickname), Screen());
        Assert.Equal(pebble - TableManager.Instance.GameConfig.GetNicknameTicketPrice(), account.User.Pebble);
        Assert.True(RunUntil(() => "Renamed" == Label("labelPlayerName")), Screen());
    }

    [Fact]
    public void J39_PushOffTakesNightPushWithItAndBothReachTheServer()
    {
        // The first login sent the consent given in the publisher's policy screen: both pushes.
        GameAccount account = GuestAtHome();
        Assert.True(account.IsPushAd && account.IsPushNightAd);
        Tap("BtnOption");
        Tap("btnPush");
        Assert.True(RunUntil(() => !account.IsPushAd && !account.IsPushNightAd), Screen());
        Assert.False(OptionManager.Instance.IsNightPush);

        // Night push waits for push.
        Tap("btnNightPush");
        Assert.False(OptionManager.Instance.IsNightPush);
        Tap("btnPush");
        Tap("btnNightPush");
        Assert.True(RunUntil(() => account.IsPushAd && account.IsPushNightAd), Screen());
    }

    [Fact]
    public void J39_TheFacebookLogoutGoesBackToTheTitle()
    {
        GuestAtHome();
        LinkFacebook();
        Tap("BtnOption");
        Tap("btnFacebookLogout");
        Assert.True(RunUntil(() => Application.loadedLevelName == "Title"), Screen());
        Assert.False(FB.IsLoggedIn);
    }

    [Fact]
    public void J40_AChosenLanguageShowsItsTerms()
    {
        GuestAtHome();
        Tap("BtnOption");
        Tap("btnLanguage");
        Tap("languageButton" + (int)CommonDefine.LanguageType.Japanese + "/objectButton");
        Tap("btnOk");

        Assert.True(RunUntil(() => null == Open<UIPopupPanelLanguageSelect>()), Screen());
        Assert.Equal("日本語", Label("labelLanguage"));
        Assert.Equal((int)CommonDefine.LanguageType.Japanese, OptionManager.Instance.LanguageIndex);
    }

    // ---------------------------------------------------------------- home (J41–J45)

    [Fact]
    public void J41_ThePromotedGamesRewardIsOneStaminaByMailAndItsStorePageOpens()
    {
        m_server.Commands.PromotionDownloadUrl = m_server.Url + "/promotion";
        GameAccount account = GuestAtHome();
        Assert.NotNull(Shown("objbadgeCrossPromotion"));
        Tap("BtnCrossPromotion");
        Tap("btnDownload");
        Tap("btnReceive");

        Assert.True(RunUntil(() => 1 == account.Mails.Count), Screen());
        Assert.Equal(eItemType.Stamina, account.Mails[0].ItemType);
        Assert.Equal(1, account.Mails[0].Amount);
        Assert.Contains("Application.OpenURL: " + m_server.Url + "/promotion", Log);
        Assert.Null(Shown("objbadgeCrossPromotion"));
    }

    [Fact]
    public void J42_WebEventsOpenWithThePlayersTokenAndAreHiddenOnTheReviewServer()
    {
        GuestAtHome();
        Tap("BtnWebEvents");

        Opened<UIPopupPanelWebView>();
        Assert.True(RunUntil(() => Log.Contains("https://events.example/:rio_Event/index?access_token=" + AccountManager.Instance.AccessToken)), Screen());

        m_server.Commands.IsReviewServer = true;
        Relaunch();
        StartAtTitle();
        Tap("BtnGuest");
        Opened<UIPopupPanelSelectSport>();
        Assert.Null(Shown("BtnWebEvents"));
        Assert.Null(Shown("BtnCrossPromotion"));
    }

    #region J43 the review prompt after gold medals (the matches are reported to the server, not played)
    /// <summary>
    /// One match won with gold, as a sport scene reports it.
    /// </summary>
    private static GameFinishNotify PlayGold(eSport sport)
    {
        Assert.True(Request(() => PacketManager.Instance.GameStart(sport)).Result);
        GameFinishNotify finish = Request<GameFinishNotify>(() => PacketManager.Instance.GameFinish(eMedal.Gold, 0.5f));
        Assert.True(finish.Result);
        return finish;
    }

    [Fact]
    public void J43_TheReviewPromptNeedsThreeGoldStagesTodayAndIsNotShownTwiceADay()
    {
        LoginGuest();
        SportRankingDataManager.Instance.m_boolGoldMedalAcquired = false;
        PlayGold(eSport.Archery);
        PlayGold(eSport.Tennis);
        Assert.False(AccountManager.Instance.CheckReviewPopupIsAble());
        PlayGold(eSport.Football);
        Assert.True(AccountManager.Instance.CheckReviewPopupIsAble());

        // UIPanelPopupReview notes the day it was shown and saves it as it closes; the next start reads it.
        AccountManager.Instance.m_reviewShowedDate = DateTime.Now.Day;
        AccountManager.Instance.SaveReviewPopupInfo();
        AccountManager.Instance.m_reviewShowedDate = 0;
        AccountManager.Instance.LoadAccountInfo();
        Assert.False(AccountManager.Instance.CheckReviewPopupIsAble());

        // "Never" (or "Go") blocks it on every day.
        AccountManager.Instance.m_reviewShowedDate = 100;
        Assert.False(AccountManager.Instance.CheckReviewPopupIsAble());
    }
    #endregion

    [Fact]
    public void J45_TheHomeKeySchedulesTheRemindersAndTheReturnCancelsThem()
    {
        // The player agreed to ad and night pushes in the publisher's policy screen.
        PPFacadeStandIn.Register();
        new AndroidJavaObject(PPFacadeStandIn.JavaClassName).Call("setAdvertisePolicy", true, true);
        GuestAtHome(true);
        // A match started: one stamina to come back.
        Tap("BtnTennis");
        Opened<UIPopupPanelEyecatch>();

        Do("home 0");

        Assert.Matches(@"\[LocalPush\] reminder 0 in \d+ s", Log);
        Assert.EndsWith("[LocalPush] reminders cancelled", Log.TrimEnd());
    }

    [Fact]
    public void J45_AShortBreakWithoutAdPushesLongAfterTheStartStaysInTheGame()
    {
        // The player declined the ad pushes in the publisher's policy screen.
        PPFacadeStandIn.Register();
        new AndroidJavaObject(PPFacadeStandIn.JavaClassName).Call("setAdvertisePolicy", false, false);
        GuestAtHome(true);
        // The game has run past the background limit: the timer its start set is over.
        BackGroundService service = UnityEngine.Object.FindObjectOfType<BackGroundService>();
        ((PlayerPrefsCooltime)typeof(BackGroundService).GetField("m_cooltime", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service)).Settings(0);

        Do("home 0", "wait 2");

        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
