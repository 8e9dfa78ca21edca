// Shop, menu and social jobs (J33–J46) through the program's own classes. A screen's prefab is an engine
// asset that is not in the repo, so each test makes the calls the screen makes: PacketManager →
// WebClientManager → the game server stand-in (started here on a free loopback port),
// SelleDorClientManager → the publisher SDK stand-in, and the managers the screens read, with the frame
// loop driven (for a bounded time) while the code waits.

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
    private const string LocalPushClass = "com.neowizgames.activity.LocalPush";

    // The calls the game makes on the publisher SDK's native side, e.g. "finishPurchase(<id>,<pay id>)".
    private readonly List<string> m_sdkCalls = new List<string>();

    public ShopTests()
    {
        PurchaseManager.Instance.ClearPolling();
    }

    public override void Dispose()
    {
        PPFacadeStandIn.Register();
        EngineLoop.RegisterJavaClass(LocalPushClass, (method, args) => null);
        base.Dispose();
    }

    // ---------------------------------------------------------------- helpers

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

    /// <summary>
    /// Notes every call the game makes on the publisher SDK's Java facade, then passes it on.
    /// </summary>
    private void WatchPublisherSdk()
    {
        PPFacadeStandIn.Register();
        MethodInfo handlerOf = typeof(EngineLoop).GetMethod("JavaHandler", BindingFlags.Static | BindingFlags.NonPublic);
        Func<string, object[], object> sdk = (Func<string, object[], object>)handlerOf.Invoke(null, new object[] { PPFacadeStandIn.JavaClassName });
        EngineLoop.RegisterJavaClass(PPFacadeStandIn.JavaClassName, (method, args) =>
        {
            m_sdkCalls.Add(method + "(" + string.Join(",", Array.ConvertAll(args ?? new object[0], Convert.ToString)) + ")");
            return sdk(method, args);
        });
    }

    /// <summary>
    /// A shop slot's buy button (UIShopPebbleSlot, UIShopPackageSlot); true when the purchase failed.
    /// </summary>
    private static bool Buy(string productId)
    {
        bool answered = false;
        bool failed = false;
        SelleDorClientManager.Instance.FinalSuccessCallbackDelegate = () => { };
        SelleDorClientManager.Instance.ResponseCallbackDelegate = message =>
        {
            answered = true;
            failed = SelleDorClientManager.Instance.ResponseCallbackFailed;
        };
        SelleDorClientManager.Instance.RequestPurchase(productId);
        Assert.True(RunUntil(() => answered));
        return failed;
    }

    // ---------------------------------------------------------------- shop (J33–J37)

    [Fact]
    public void J33_PebblesGrantNothingUnpaidAndArriveByMailOncePaidAndFinished()
    {
        GameAccount account = LoginGuest();
        WatchPublisherSdk();
        int pebble = account.User.Pebble;
        BaseCommon.BaseShop shop = TableManager.Instance.ShopTable.GetPebbleList(eStore.Android)[0];

        // The billing answers unpaid: the slot hears a failure and nothing is granted.
        Assert.True(Buy(shop.ProductID));
        EngineLoop.Run(10);
        Assert.Empty(account.Mails);
        Assert.Empty(account.PurchaseTokens);
        Assert.DoesNotContain(m_sdkCalls, call => call.StartsWith("finishPurchase"));
        Assert.False(AccountManager.Instance.m_isMail);

        // The test's own paid answer: ShopPurchaseStart, ShopPurchaseEnd, then FinishPurchase.
        PPFacadeStandIn.NextPurchasePaid = true;
        Assert.False(Buy(shop.ProductID));
        Assert.True(RunUntil(() => m_sdkCalls.Exists(call => call.StartsWith("finishPurchase"))));
        Assert.Contains("finishPurchase(" + PurchaseManager.Instance.TransactionID + "," + PurchaseManager.Instance.PayID + ")", m_sdkCalls);
        MailboxMemberData mail = Assert.Single(account.Mails);
        Assert.Equal(eMailType.Shop, mail.Type);
        Assert.Equal(eItemType.Cash, mail.ItemType);
        Assert.Equal(shop.Amount, mail.Amount);
        Assert.Equal(PurchaseManager.Instance.PurchaseToken, Assert.Single(account.PurchaseTokens));
        Assert.Equal(pebble, account.User.Pebble);
        Assert.True(AccountManager.Instance.m_isMail);
    }

    [Fact]
    public void J35_APurchaseTheSdkReportsUnfinishedIsDeliveredAndFinishedAtTheNextLogin()
    {
        // Title's SDK step: from here on the SDK's retry events reach the game.
        SelleDorClientManager.Instance.Init();
        WatchPublisherSdk();
        BaseCommon.BaseShop shop = TableManager.Instance.ShopTable.GetPebbleList(eStore.Android)[1];

        // The SDK reports a purchase paid in an earlier run whose delivery never finished
        // (UnitySendMessage to the SDK's object).
        Dictionary<string, object> purchase = new Dictionary<string, object>();
        purchase.Add(SelleDorClientManager.json_store_product_id, shop.ProductID);
        purchase.Add(SelleDorClientManager.json_developer_payload, "payload-J35");
        purchase.Add(SelleDorClientManager.json_purchase_token, "token-J35");
        purchase.Add(SelleDorClientManager.json_transaction_id, "transaction-J35");
        purchase.Add(SelleDorClientManager.json_pay_id, "pay-J35");
        Dictionary<string, object> message = new Dictionary<string, object>();
        message.Add(SelleDorClientManager.json_response_code, 0);
        message.Add(SelleDorClientManager.json_value, purchase);
        GameObject.Find("SelleDor").SendMessage("OnEvent", "main|onRetryPurchase|" + MiniJSON.Json.Serialize(message));
        Assert.Equal(1, PurchaseManager.Instance.PollingCount);

        GameAccount account = LoginGuest();
        MailboxMemberData mail = Assert.Single(account.Mails);
        Assert.Equal(eItemType.Cash, mail.ItemType);
        Assert.Equal(shop.Amount, mail.Amount);
        Assert.Contains("token-J35", account.PurchaseTokens);
        Assert.Contains("finishPurchase(transaction-J35,pay-J35)", m_sdkCalls);
        Assert.Equal(0, PurchaseManager.Instance.PollingCount);
    }

    [Fact]
    public void J34_StaminaBoughtWithPebblesCostsTheTablePriceAndComesByMail()
    {
        GameAccount account = LoginGuest();
        List<BaseCommon.BaseShop> packs = TableManager.Instance.ShopTable.GetStaminaList();
        int pebble = AccountManager.Instance.m_Pebble;

        // UIShopStaminaSlot's OK button.
        Assert.True(Request(() => PacketManager.Instance.RequestShopPurchase(packs[0].ShopID)).Result);

        Assert.Equal(pebble - (int)packs[0].Price, AccountManager.Instance.m_Pebble);
        Assert.Equal(account.User.Pebble, AccountManager.Instance.m_Pebble);
        MailboxMemberData mail = Assert.Single(account.Mails);
        Assert.Equal(eItemType.Stamina, mail.ItemType);
        Assert.Equal(packs[0].Amount, mail.Amount);
        Assert.True(AccountManager.Instance.m_isMail);

        // A pack the pebbles left do not pay for is refused and changes nothing.
        pebble = AccountManager.Instance.m_Pebble;
        Assert.True(pebble < packs[1].Price);
        BaseNotify refused = Request(() => PacketManager.Instance.RequestShopPurchase(packs[1].ShopID));
        Assert.False(refused.Result);
        Assert.Equal((int)eError.DB_Lack_Pebble, refused.ErrorCode);
        Assert.Equal(pebble, AccountManager.Instance.m_Pebble);
        Assert.Single(account.Mails);
    }

    [Fact]
    public void J36_EquipmentLevelUpRaisesTheLevelForItsPriceAndIsRefusedWithoutPebbles()
    {
        GameAccount account = LoginGuest();
        int pebble = account.User.Pebble;
        BaseCommon.BaseEquip level2 = TableManager.Instance.BaseEquips.Find(x => x.SportKey == (int)eSport.Archery && x.Level == 2);

        // EquipSlotContent's level-up button, confirmed; no points yet, so the price is the full cost.
        Assert.True(Request(() => PacketManager.Instance.RequestEquipLevelUp(eSport.Archery)).Result);

        EquipDataAddLevelUp equip = EquipManager.Instance.m_listPlayerEqups.Find(x => x.SportKey == eSport.Archery);
        Assert.Equal(2, equip.Level);
        Assert.True(equip.bLevelUp);
        Assert.Equal(pebble - level2.LevelUpCost, account.User.Pebble);

        // The next level costs more than is left.
        Assert.False(Request(() => PacketManager.Instance.RequestEquipLevelUp(eSport.Archery)).Result);
        Assert.Equal(2, EquipManager.Instance.m_listPlayerEqups.Find(x => x.SportKey == eSport.Archery).Level);
        Assert.Equal(2, account.Equips[eSport.Archery].Level);
    }

    [Fact]
    public void J37_ABoughtBoostSwitchedOnIsSentWithGameStartAndTheToggleIsKept()
    {
        OptionManager.Instance.SetChanceStartItem(false);
        OptionManager.Instance.SetChanceUpItem(false);
        GameAccount account = LoginGuest();
        BaseCommon.BaseConsumableitem chanceStart = TableManager.Instance.BaseConsumableitems.Find(x => x.Effect.Equals("Chance Start"));
        int pebble = AccountManager.Instance.m_Pebble;
        int owned = EquipManager.Instance.GetConsumableItemData(eConsumableItem.ChanceStart).Amount;

        // UIPanelPopupEquipItem: buy a Chance Start ...
        Assert.True(Request(() => PacketManager.Instance.RequestConsumableItemPurchase(eConsumableItem.ChanceStart)).Result);
        Assert.Equal(owned + 1, EquipManager.Instance.GetConsumableItemData(eConsumableItem.ChanceStart).Amount);
        Assert.Equal(pebble - chanceStart.BuyCost, AccountManager.Instance.m_Pebble);
        Assert.Equal(account.User.Pebble, AccountManager.Instance.m_Pebble);

        // ... switch it on (the options are saved as the popup closes) ...
        EquipManager.Instance.IsChanceActivateItemUsing = true;
        OptionManager.Instance.SetChanceStartItem(true);
        OptionManager.Instance.Save();

        // ... and GameStart sends it: the server spends one.
        GameStartNotify start = Request<GameStartNotify>(() => PacketManager.Instance.GameStart(eSport.Tennis));
        Assert.Equal(eConsumableItem.ChanceStart, Assert.Single(start.UsedItems).ItemKey);
        Assert.Equal(owned, account.Item(eConsumableItem.ChanceStart).Amount);

        // The toggle comes back from the options at the next login.
        EquipManager.Instance.IsChanceActivateItemUsing = false;
        Assert.True(Request(PacketManager.Instance.Login).Result);
        Assert.True(EquipManager.Instance.IsChanceActivateItemUsing);
        Assert.False(EquipManager.Instance.IsChanceUpItemUsing);
        OptionManager.Instance.SetChanceStartItem(false);
    }

    // ---------------------------------------------------------------- profile and options (J38, J39)

    [Fact]
    public void J38_ProfileLoadShowsTheBestScoresAndTheTicketFlags()
    {
        LoginGuest();
        GameFinishNotify finish = PlayGold(eSport.Archery);
        ServerAccount().User.NicknameTicket = 1;

        // The top bar's profile button.
        ProfileLoadNotify profile = Request<ProfileLoadNotify>(PacketManager.Instance.RequestProfileLoad);

        Assert.True(profile.Result);
        Assert.True(finish.Offset.After > 0);
        Assert.Equal(finish.Offset.After, profile.Scores.Find(x => x.Sport == eSport.Archery).WinScore);
        Assert.Equal(0, profile.Scores.Find(x => x.Sport == eSport.Tennis).WinScore);
        Assert.True(AccountManager.Instance.HasNicknameTicket);
        Assert.False(AccountManager.Instance.HasCountryTicket);
    }

    [Fact]
    public void J39_PushConsentGoesToTheServerAndSoundAndLanguageAreSavedAndReadBack()
    {
        LoginGuest();
        int language = OptionManager.Instance.LanguageIndex;
        OptionManager.Instance.SetPush(true);
        OptionManager.Instance.SetNightPush(true);

        // UIPopupPanelOption's push button: push off takes night push with it, and the server hears both.
        OptionManager.Instance.SetPush(false);
        OptionManager.Instance.Save();
        OptionManager.Instance.SetNightPush(false);
        OptionManager.Instance.Save();
        Assert.True(Request(() => PacketManager.Instance.RequestPushOnOff(OptionManager.Instance.IsPush, OptionManager.Instance.IsNightPush)).Result);
        GameAccount account = ServerAccount();
        Assert.False(account.IsPushAd);
        Assert.False(account.IsPushNightAd);
        Assert.NotEqual(default(DateTime), account.PushUpdateDate);

        // The sound button and the language chosen in the language popup.
        OptionManager.Instance.SetBgm(false);
        OptionManager.Instance.Save();
        OptionManager.Instance.SetLanguageIndex((int)CommonDefine.LanguageType.Japanese);
        OptionManager.Instance.Save();

        // The next start reads the option file.
        OptionManager saved = (OptionManager)Activator.CreateInstance(typeof(OptionManager), true);
        Assert.False(saved.IsBgm);
        Assert.True(saved.IsEffect);
        Assert.False(saved.IsPush);
        Assert.False(saved.IsNightPush);
        Assert.Equal((int)CommonDefine.LanguageType.Japanese, saved.LanguageIndex);

        OptionManager.Instance.SetBgm(true);
        OptionManager.Instance.SetLanguageIndex(language);
    }

    // ---------------------------------------------------------------- menu (J41–J46)

    [Fact]
    public void J41_CrossPromotionRewardIsOneStaminaByMailClaimedOnce()
    {
        m_server.Commands.PromotionDownloadUrl = m_server.Url + "/promotion";
        LoginGuest();
        // The select-sport badge and the link the promotion popup opens.
        Assert.True(PluginAppsflyerManager.Instance.IsReward);
        Assert.Equal(m_server.Commands.PromotionDownloadUrl, PluginAppsflyerManager.Instance.DownloadUrl);

        // BtnCrossPromotion, then the popup's download button with a reward waiting: UIPopupPanelMsgStamina.
        Assert.True(Request(PacketManager.Instance.RequestCrossPromotion).Result);
        PluginAppsflyerManager.Instance.IsReward = false;
        PacketManager.Instance.RequestCrossPromotionReward();

        GameAccount account = ServerAccount();
        Assert.True(RunUntil(() => 1 == account.Mails.Count));
        Assert.Equal(eItemType.Stamina, account.Mails[0].ItemType);
        Assert.Equal(1, account.Mails[0].Amount);

        // The next login shows no reward to claim.
        Assert.True(Request(PacketManager.Instance.Login).Result);
        Assert.False(PluginAppsflyerManager.Instance.IsReward);
    }

    [Fact]
    public void J42_WebEventsOpenAfterWebViewWithThePlayersTokenAndAreHiddenOnTheReviewServer()
    {
        LoginGuest();

        // BtnWebEvents: WebView, then the events page with the player's access token.
        Assert.True(Request(PacketManager.Instance.RequestWebview).Result);
        Assert.NotNull(m_server.Commands.FindAccount(AccountManager.Instance.AccessToken));
        Assert.False(AccountManager.Instance.IsReviewServer);

        // On the review server the button is hidden.
        m_server.Commands.IsReviewServer = true;
        Assert.True(Request(PacketManager.Instance.Login).Result);
        Assert.True(AccountManager.Instance.IsReviewServer);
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

    /// <summary>
    /// Root of the Loading scene for the test: loads the scene SceneManager names, as Loading does.
    /// </summary>
    public class LoadingRoot : MonoBehaviour
    {
        void Start()
        {
            Application.LoadLevel(global::SceneManager.Instance.CurrentSceneName);
        }
    }

    [Fact]
    public void J45_GoingToBackgroundSchedulesRemindersAndALongBreakReturnsToTitle()
    {
        List<object[]> pushes = new List<object[]>();
        EngineLoop.RegisterJavaClass(LocalPushClass, (method, args) =>
        {
            if ("GetInstance" == method)
            {
                return new AndroidJavaObject(LocalPushClass);
            }
            pushes.Add(new object[] { method, args.Length > 1 ? args[1] : null, args.Length > 4 ? args[4] : null });
            return null;
        });
        bool titleLoaded = false;
        EngineLoop.RegisterScene("MainMenu", () => { });
        EngineLoop.RegisterScene("Loading", () => new GameObject("Loading").AddComponent<LoadingRoot>());
        EngineLoop.RegisterScene("Title", () => titleLoaded = true);
        global::SceneManager.Instance.ChangeScene(global::SceneManager.Scene.MainMenu);
        EngineLoop.Frame();

        // The player agreed to ad and night pushes; stamina 3 of 5, the next in 120 s; the reward centre cooling down.
        PPFacadeStandIn.Register();
        new AndroidJavaObject(PPFacadeStandIn.JavaClassName).Call("setAdvertisePolicy", true, true);
        int recovery = (int)AccountManager.Instance.StaminaData.StaminaRecoveryTime;
        AccountManager.Instance.StaminaData.CurrentStamina = 3;
        AccountManager.Instance.StaminaData.SetRemainTime(120);
        AccountManager.Instance.RewardCenter.Settings(600);
        GameObject service = new GameObject("BackGroundService");
        service.AddComponent<BackGroundService>();

        service.SendMessage("OnApplicationPause", true);
        object[] staminaFull = pushes.Find(x => "LocalNotification" == (string)x[0] && 0 == (int)x[2]);
        object[] rewardCentre = pushes.Find(x => "LocalNotification" == (string)x[0] && 1 == (int)x[2]);
        Assert.InRange((int)staminaFull[1], 120 + recovery - 2, 120 + recovery);
        Assert.InRange((int)rewardCentre[1], 598, 600);

        // A short break: back to the same menu, the reminders cancelled.
        pushes.Clear();
        service.SendMessage("OnApplicationPause", false);
        Assert.Equal("CancelNotification", (string)Assert.Single(pushes)[0]);
        EngineLoop.Run(5);
        Assert.False(titleLoaded);

        // A break longer than 1200 s (the background start kept in PlayerPrefs, read as after a restart).
        PlayerPrefs.SetString("BACK_GROUND_SERVICE", DateTime.Now.AddSeconds(-1300).ToString());
        typeof(BackGroundService).GetField("m_cooltime", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(service.GetComponent<BackGroundService>(), new PlayerPrefsCooltime("BACK_GROUND_SERVICE"));
        service.SendMessage("OnApplicationPause", false);
        Assert.True(EngineLoop.RunUntil(() => titleLoaded, 100));
        Assert.Equal(global::SceneManager.Scene.Title, global::SceneManager.Instance.CurrentScene);
    }

    [Fact]
    public void J46_TheTopBarsStaminaCountsDownFromTheServersTimerAndRegenerates()
    {
        GameAccount account = LoginGuest();
        StaminaData stamina = AccountManager.Instance.StaminaData;
        int recovery = (int)stamina.StaminaRecoveryTime;

        // Two points left, the next one a second away.
        account.Stamina = 2;
        account.StaminaTime = DateTime.UtcNow.AddSeconds(-(recovery - 1));
        Assert.True(Request(PacketManager.Instance.Login).Result);
        Assert.Equal(2, stamina.CurrentStamina);
        Assert.InRange(stamina.StaminaRemainTime, 0f, 2f);

        // The point comes in by itself and the countdown starts again.
        Assert.True(RunUntil(() => 3 == stamina.CurrentStamina));
        Assert.InRange(stamina.StaminaRemainTime, recovery - 5f, recovery);
        Assert.False(stamina.IsMaxStamina);
    }
}
