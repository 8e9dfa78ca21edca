namespace Olympic.Common
{
    using GarmeLia.Client;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class Olympic_GameServer_NotifyHandler : BaseNotifyHandler
    {
        public EventHandler_ConsumableItemPurchase OnConsumableItemPurchase;
        public EventHandler_CrossPromotion OnCrossPromotion;
        public EventHandler_CrossPromotionReward OnCrossPromotionReward;
        public EventHandler_EquipLevelUp OnEquipLevelUp;
        public EventHandler_FacebookRefresh OnFacebookRefresh;
        public EventHandler_LINERefresh OnLINERefresh;
        public EventHandler_LINETimeline OnLINETimeline;
        public EventHandler_MailboxLoad OnMailboxLoad;
        public EventHandler_MailboxReceive OnMailboxReceive;
        public EventHandler_PushOnOff OnPushOnOff;
        public EventHandler_RewardCenter OnRewardCenter;
        public EventHandler_ShopPurchaseEnd OnShopPurchaseEnd;
        public EventHandler_ShopPurchase OnShopPurchase;
        public EventHandler_ShopPurchaseStart OnShopPurchaseStart;
        public EventHandler_StaminaDemand OnStaminaDemand;
        public EventHandler_StaminaGift OnStaminaGift;
        public EventHandler_WebView OnWebView;
        public EventHandler_AccountSwitch OnAccountSwitch;
        public EventHandler_AccountLoad OnAccountLoad;
        public EventHandler_GameFinish OnGameFinish;
        public EventHandler_GameStart OnGameStart;
        public EventHandler_ProfileChange OnProfileChange;
        public EventHandler_ProfileLoad OnProfileLoad;
        public EventHandler_RankMedalCountry OnRankMedalCountry;
        public EventHandler_RankMedalFriend OnRankMedalFriend;
        public EventHandler_RankMedalFacebook OnRankMedalFacebook;
        public EventHandler_RankMedalWorld OnRankMedalWorld;
        public EventHandler_RankResult OnRankResult;
        public EventHandler_RankSportFacebook OnRankSportFacebook;
        public EventHandler_RankSportFriend OnRankSportFriend;
        public EventHandler_RankSportWorld OnRankSportWorld;
        public EventHandler_RankSportCountry OnRankSportCountry;
        public EventHandler_Synchronization OnSynchronization;

        public delegate void EventHandler_AccountLoad(AccountLoadLNotify notify);

        public delegate void EventHandler_AccountSwitch(AccountSwitchNotify notify);

        public delegate void EventHandler_ConsumableItemPurchase(ConsumableItemPurchaseNotify notify);

        public delegate void EventHandler_CrossPromotion(CrossPromotionNotify notify);

        public delegate void EventHandler_CrossPromotionReward(CrossPromotionRewardNotify notify);

        public delegate void EventHandler_EquipLevelUp(EquipLevelUpNotify notify);

        public delegate void EventHandler_FacebookRefresh(FacebookRefreshNotify notify);

        public delegate void EventHandler_GameFinish(GameFinishNotify notify);

        public delegate void EventHandler_GameStart(GameStartNotify notify);

        public delegate void EventHandler_LINERefresh(LINERefreshNotify notify);

        public delegate void EventHandler_LINETimeline(LINETimelineNotify notify);

        public delegate void EventHandler_MailboxLoad(MailboxLoadNotify notify);

        public delegate void EventHandler_MailboxReceive(MailboxReceiveNotify notify);

        public delegate void EventHandler_ProfileChange(ProfileChangeNotify notify);

        public delegate void EventHandler_ProfileLoad(ProfileLoadNotify notify);

        public delegate void EventHandler_PushOnOff(PushOnOffNotify notify);

        public delegate void EventHandler_RankMedalCountry(RankMedalCountryNotify notify);

        public delegate void EventHandler_RankMedalFacebook(RankMedalFacebookNofity notify);

        public delegate void EventHandler_RankMedalFriend(RankMedalFriendNotify notify);

        public delegate void EventHandler_RankMedalWorld(RankWorldNotify notify);

        public delegate void EventHandler_RankResult(RankResultNotify notify);

        public delegate void EventHandler_RankSportCountry(RankSportCountryNotify notify);

        public delegate void EventHandler_RankSportFacebook(RankSportFacebookNotify notify);

        public delegate void EventHandler_RankSportFriend(RankSportFriendNotify notify);

        public delegate void EventHandler_RankSportWorld(RankSportWorldNotify notify);

        public delegate void EventHandler_RewardCenter(RewardCenterNotify notify);

        public delegate void EventHandler_ShopPurchase(ShopPurchaseNotify notify);

        public delegate void EventHandler_ShopPurchaseEnd(ShopPurchaseEndNotify notify);

        public delegate void EventHandler_ShopPurchaseStart(ShopPurchaseStartNotify notify);

        public delegate void EventHandler_StaminaDemand(StaminaDemandNotify notify);

        public delegate void EventHandler_StaminaGift(StaminaGiftNotify notify);

        public delegate void EventHandler_Synchronization(SynchronizationNotify notify);

        public delegate void EventHandler_WebView(WebViewNotify notify);

        public override bool Response(string command, Dictionary<string, object> json)
        {
            switch (command)
            {
                case "ConsumableItemPurchase":
                {
                    ConsumableItemPurchaseNotify notify = new ConsumableItemPurchaseNotify();
                    JsonConvert.Deserialize_ConsumableItemPurchaseNotify(ref notify, json);
                    if (OnConsumableItemPurchase == null)
                    {
                        break;
                    }
                    this.OnConsumableItemPurchase(notify);
                    return true;
                }
                case "CrossPromotion":
                {
                    CrossPromotionNotify notify2 = new CrossPromotionNotify();
                    JsonConvert.Deserialize_CrossPromotionNotify(ref notify2, json);
                    if (OnCrossPromotion == null)
                    {
                        break;
                    }
                    this.OnCrossPromotion(notify2);
                    return true;
                }
                case "CrossPromotionReward":
                {
                    CrossPromotionRewardNotify notify3 = new CrossPromotionRewardNotify();
                    JsonConvert.Deserialize_CrossPromotionRewardNotify(ref notify3, json);
                    if (OnCrossPromotionReward == null)
                    {
                        break;
                    }
                    this.OnCrossPromotionReward(notify3);
                    return true;
                }
                case "EquipLevelUp":
                {
                    EquipLevelUpNotify notify4 = new EquipLevelUpNotify();
                    JsonConvert.Deserialize_EquipLevelUpNotify(ref notify4, json);
                    if (OnEquipLevelUp == null)
                    {
                        break;
                    }
                    this.OnEquipLevelUp(notify4);
                    return true;
                }
                case "FacebookRefresh":
                {
                    FacebookRefreshNotify notify5 = new FacebookRefreshNotify();
                    JsonConvert.Deserialize_FacebookRefreshNotify(ref notify5, json);
                    if (OnFacebookRefresh == null)
                    {
                        break;
                    }
                    this.OnFacebookRefresh(notify5);
                    return true;
                }
                case "LINERefresh":
                {
                    LINERefreshNotify notify6 = new LINERefreshNotify();
                    JsonConvert.Deserialize_LINERefreshNotify(ref notify6, json);
                    if (OnLINERefresh == null)
                    {
                        break;
                    }
                    this.OnLINERefresh(notify6);
                    return true;
                }
                case "LINETimeline":
                {
                    LINETimelineNotify notify7 = new LINETimelineNotify();
                    JsonConvert.Deserialize_LINETimelineNotify(ref notify7, json);
                    if (OnLINETimeline == null)
                    {
                        break;
                    }
                    this.OnLINETimeline(notify7);
                    return true;
                }
                case "MailboxLoad":
                {
                    MailboxLoadNotify notify8 = new MailboxLoadNotify();
                    JsonConvert.Deserialize_MailboxLoadNotify(ref notify8, json);
                    if (OnMailboxLoad == null)
                    {
                        break;
                    }
                    this.OnMailboxLoad(notify8);
                    return true;
                }
                case "MailboxReceive":
                {
                    MailboxReceiveNotify notify9 = new MailboxReceiveNotify();
                    JsonConvert.Deserialize_MailboxReceiveNotify(ref notify9, json);
                    if (OnMailboxReceive == null)
                    {
                        break;
                    }
                    this.OnMailboxReceive(notify9);
                    return true;
                }
                case "PushOnOff":
                {
                    PushOnOffNotify notify10 = new PushOnOffNotify();
                    JsonConvert.Deserialize_PushOnOffNotify(ref notify10, json);
                    if (OnPushOnOff == null)
                    {
                        break;
                    }
                    this.OnPushOnOff(notify10);
                    return true;
                }
                case "RewardCenter":
                {
                    RewardCenterNotify notify11 = new RewardCenterNotify();
                    JsonConvert.Deserialize_RewardCenterNotify(ref notify11, json);
                    if (OnRewardCenter == null)
                    {
                        break;
                    }
                    this.OnRewardCenter(notify11);
                    return true;
                }
                case "ShopPurchaseEnd":
                {
                    ShopPurchaseEndNotify notify12 = new ShopPurchaseEndNotify();
                    JsonConvert.Deserialize_ShopPurchaseEndNotify(ref notify12, json);
                    if (OnShopPurchaseEnd == null)
                    {
                        break;
                    }
                    this.OnShopPurchaseEnd(notify12);
                    return true;
                }
                case "ShopPurchase":
                {
                    ShopPurchaseNotify notify13 = new ShopPurchaseNotify();
                    JsonConvert.Deserialize_ShopPurchaseNotify(ref notify13, json);
                    if (OnShopPurchase == null)
                    {
                        break;
                    }
                    this.OnShopPurchase(notify13);
                    return true;
                }
                case "ShopPurchaseStart":
                {
                    ShopPurchaseStartNotify notify14 = new ShopPurchaseStartNotify();
                    JsonConvert.Deserialize_ShopPurchaseStartNotify(ref notify14, json);
                    if (OnShopPurchaseStart == null)
                    {
                        break;
                    }
                    this.OnShopPurchaseStart(notify14);
                    return true;
                }
                case "StaminaDemand":
                {
                    StaminaDemandNotify notify15 = new StaminaDemandNotify();
                    JsonConvert.Deserialize_StaminaDemandNotify(ref notify15, json);
                    if (OnStaminaDemand == null)
                    {
                        break;
                    }
                    this.OnStaminaDemand(notify15);
                    return true;
                }
                case "StaminaGift":
                {
                    StaminaGiftNotify notify16 = new StaminaGiftNotify();
                    JsonConvert.Deserialize_StaminaGiftNotify(ref notify16, json);
                    if (OnStaminaGift == null)
                    {
                        break;
                    }
                    this.OnStaminaGift(notify16);
                    return true;
                }
                case "WebView":
                {
                    WebViewNotify notify17 = new WebViewNotify();
                    JsonConvert.Deserialize_WebViewNotify(ref notify17, json);
                    if (OnWebView == null)
                    {
                        break;
                    }
                    this.OnWebView(notify17);
                    return true;
                }
                case "AccountSwitch":
                {
                    AccountSwitchNotify notify18 = new AccountSwitchNotify();
                    JsonConvert.Deserialize_AccountSwitchNotify(ref notify18, json);
                    if (OnAccountSwitch == null)
                    {
                        break;
                    }
                    this.OnAccountSwitch(notify18);
                    return true;
                }
                case "AccountLoad":
                {
                    AccountLoadLNotify notify19 = new AccountLoadLNotify();
                    JsonConvert.Deserialize_AccountLoadLNotify(ref notify19, json);
                    if (OnAccountLoad == null)
                    {
                        break;
                    }
                    this.OnAccountLoad(notify19);
                    return true;
                }
                case "GameFinish":
                {
                    GameFinishNotify notify20 = new GameFinishNotify();
                    JsonConvert.Deserialize_GameFinishNotify(ref notify20, json);
                    if (OnGameFinish == null)
                    {
                        break;
                    }
                    this.OnGameFinish(notify20);
                    return true;
                }
                case "GameStart":
                {
                    GameStartNotify notify21 = new GameStartNotify();
                    JsonConvert.Deserialize_GameStartNotify(ref notify21, json);
                    if (OnGameStart == null)
                    {
                        break;
                    }
                    this.OnGameStart(notify21);
                    return true;
                }
                case "ProfileChange":
                {
                    ProfileChangeNotify notify22 = new ProfileChangeNotify();
                    JsonConvert.Deserialize_ProfileChangeNotify(ref notify22, json);
                    if (OnProfileChange == null)
                    {
                        break;
                    }
                    this.OnProfileChange(notify22);
                    return true;
                }
                case "ProfileLoad":
                {
                    ProfileLoadNotify notify23 = new ProfileLoadNotify();
                    JsonConvert.Deserialize_ProfileLoadNotify(ref notify23, json);
                    if (OnProfileLoad == null)
                    {
                        break;
                    }
                    this.OnProfileLoad(notify23);
                    return true;
                }
                case "RankMedalCountry":
                {
                    RankMedalCountryNotify notify24 = new RankMedalCountryNotify();
                    JsonConvert.Deserialize_RankMedalCountryNotify(ref notify24, json);
                    if (OnRankMedalCountry == null)
                    {
                        break;
                    }
                    this.OnRankMedalCountry(notify24);
                    return true;
                }
                case "RankMedalFriend":
                {
                    RankMedalFriendNotify notify25 = new RankMedalFriendNotify();
                    JsonConvert.Deserialize_RankMedalFriendNotify(ref notify25, json);
                    if (OnRankMedalFriend == null)
                    {
                        break;
                    }
                    this.OnRankMedalFriend(notify25);
                    return true;
                }
                case "RankMedalFacebook":
                {
                    RankMedalFacebookNofity notify26 = new RankMedalFacebookNofity();
                    JsonConvert.Deserialize_RankMedalFacebookNofity(ref notify26, json);
                    if (OnRankMedalFacebook == null)
                    {
                        break;
                    }
                    this.OnRankMedalFacebook(notify26);
                    return true;
                }
                case "RankMedalWorld":
                {
                    RankWorldNotify notify27 = new RankWorldNotify();
                    JsonConvert.Deserialize_RankWorldNotify(ref notify27, json);
                    if (OnRankMedalWorld == null)
                    {
                        break;
                    }
                    this.OnRankMedalWorld(notify27);
                    return true;
                }
                case "RankResult":
                {
                    RankResultNotify notify28 = new RankResultNotify();
                    JsonConvert.Deserialize_RankResultNotify(ref notify28, json);
                    if (OnRankResult == null)
                    {
                        break;
                    }
                    this.OnRankResult(notify28);
                    return true;
                }
                case "RankSportFacebook":
                {
                    RankSportFacebookNotify notify29 = new RankSportFacebookNotify();
                    JsonConvert.Deserialize_RankSportFacebookNotify(ref notify29, json);
                    if (OnRankSportFacebook == null)
                    {
                        break;
                    }
                    this.OnRankSportFacebook(notify29);
                    return true;
                }
                case "RankSportFriend":
                {
                    RankSportFriendNotify notify30 = new RankSportFriendNotify();
                    JsonConvert.Deserialize_RankSportFriendNotify(ref notify30, json);
                    if (OnRankSportFriend == null)
                    {
                        break;
                    }
                    this.OnRankSportFriend(notify30);
                    return true;
                }
                case "RankSportWorld":
                {
                    RankSportWorldNotify notify31 = new RankSportWorldNotify();
                    JsonConvert.Deserialize_RankSportWorldNotify(ref notify31, json);
                    if (OnRankSportWorld == null)
                    {
                        break;
                    }
                    this.OnRankSportWorld(notify31);
                    return true;
                }
                case "RankSportCountry":
                {
                    RankSportCountryNotify notify32 = new RankSportCountryNotify();
                    JsonConvert.Deserialize_RankSportCountryNotify(ref notify32, json);
                    if (OnRankSportCountry == null)
                    {
                        break;
                    }
                    this.OnRankSportCountry(notify32);
                    return true;
                }
                case "Synchronization":
                {
                    SynchronizationNotify notify33 = new SynchronizationNotify();
                    JsonConvert.Deserialize_SynchronizationNotify(ref notify33, json);
                    if (OnSynchronization == null)
                    {
                        break;
                    }
                    this.OnSynchronization(notify33);
                    return true;
                }
                default:
                {
                    return false;
                }
            }
            return false;
        }
    }
}
