/*
 * Turns incoming notifications, each a command name plus a parsed JSON dictionary, into typed
 * notify objects and hands them to whichever callback the game has attached for that command.
 * Callers attach delegates to the public On... fields. Response then switches on the command
 * string, builds a fresh notify object, fills it through the matching JsonConvert deserializer and
 * invokes the callback synchronously. The boolean result reports whether a callback actually
 * received the notification, so an unknown command and a known command with nothing attached both
 * come back false. The command strings here match the ones the request handler queues one for one,
 * so renaming a command means changing both classes.
 */
namespace Olympic.Common
{
    using GarmeLia.Client;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Holds one public delegate field per command. Because these are plain fields rather than
    /// events, assigning with = replaces every earlier subscriber, and any code holding the handler
    /// can invoke or clear them. Using += chains callbacks, which then all run in subscription
    /// order.
    /// </summary>
    public class Olympic_GameServer_NotifyHandler : BaseNotifyHandler
    {
        /// <summary>
        /// Stays null until the game subscribes. While it is null, ConsumableItemPurchase
        /// notifications are still deserialized, but Response reports them as unhandled.
        /// </summary>
        public EventHandler_ConsumableItemPurchase OnConsumableItemPurchase;
        public EventHandler_CrossPromotion OnCrossPromotion;
        public EventHandler_CrossPromotionReward OnCrossPromotionReward;
        public EventHandler_EquipLevelUp OnEquipLevelUp;
        public EventHandler_FacebookRefresh OnFacebookRefresh;
        public EventHandler_LINERefresh OnLINERefresh;
        public EventHandler_LINETimeline OnLINETimeline;
        /// <summary>
        /// MailboxLoad and MailboxReceive have separate fields, so a callback on one never sees
        /// notifications for the other.
        /// </summary>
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
        /// <summary>
        /// Receives AccountLoadLNotify, whose name does not follow the Command plus Notify pattern
        /// the other fields use.
        /// </summary>
        public EventHandler_AccountLoad OnAccountLoad;
        public EventHandler_GameFinish OnGameFinish;
        public EventHandler_GameStart OnGameStart;
        public EventHandler_ProfileChange OnProfileChange;
        public EventHandler_ProfileLoad OnProfileLoad;
        /// <summary>
        /// The eight rank fields are independent: a subscriber to OnRankMedalCountry receives
        /// nothing for RankSportCountry, RankResult or any other rank command.
        /// </summary>
        public EventHandler_RankMedalCountry OnRankMedalCountry;
        public EventHandler_RankMedalFriend OnRankMedalFriend;
        public EventHandler_RankMedalFacebook OnRankMedalFacebook;
        /// <summary>
        /// Typed by EventHandler_RankMedalWorld, whose parameter is RankWorldNotify rather than a
        /// RankMedalWorld type.
        /// </summary>
        public EventHandler_RankMedalWorld OnRankMedalWorld;
        public EventHandler_RankResult OnRankResult;
        public EventHandler_RankSportFacebook OnRankSportFacebook;
        public EventHandler_RankSportFriend OnRankSportFriend;
        public EventHandler_RankSportWorld OnRankSportWorld;
        public EventHandler_RankSportCountry OnRankSportCountry;
        /// <summary>
        /// Like every field here, this may be null, and Response checks it before each invocation.
        /// </summary>
        public EventHandler_Synchronization OnSynchronization;

        /// <summary>
        /// Each delegate takes exactly the one notify object Response builds for its command and
        /// returns nothing. A callback therefore cannot tell Response whether it consumed the
        /// notification; the call counts as handled once a delegate is attached.
        /// </summary>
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

        /// <summary>
        /// The parameter type is spelled RankMedalFacebookNofity, and subscribers must use that
        /// exact type name.
        /// </summary>
        public delegate void EventHandler_RankMedalFacebook(RankMedalFacebookNofity notify);

        public delegate void EventHandler_RankMedalFriend(RankMedalFriendNotify notify);

        /// <summary>
        /// The world medal ranking payload type is RankWorldNotify, filled by
        /// Deserialize_RankWorldNotify.
        /// </summary>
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

        /// <summary>
        /// Matches command by exact, case-sensitive string comparison. "GameStart" reaches
        /// OnGameStart, while "gameStart" falls to default and yields false. json must hold
        /// whatever fields the chosen deserializer reads. Exceptions from a deserializer or from a
        /// callback are not caught here, so they leave Response without a result.
        /// </summary>
        public override bool Response(string command, Dictionary<string, object> json)
        {
            // Every case follows the same four steps: create the notify object, fill it, check for
            // a subscriber, invoke. Adding a command means adding a delegate type, a field and a
            // case whose string equals the one the request side queues.
            switch (command)
            {
                case "ConsumableItemPurchase":
                {
                    // A new notify object for every message, so a callback that keeps the
                    // reference never sees it overwritten by a later notification of the same
                    // kind.
                    ConsumableItemPurchaseNotify notify = new ConsumableItemPurchaseNotify();
                    // Passed by ref, so the deserializer may fill the object in place or swap in a
                    // different instance. The callback receives whatever notify holds afterwards.
                    JsonConvert.Deserialize_ConsumableItemPurchaseNotify(ref notify, json);
                    // Deserialization has already run at this point, so a payload the deserializer
                    // rejects fails even when nobody listens.
                    if (OnConsumableItemPurchase == null)
                    {
                        // break leaves the switch for the final return false, marking the
                        // notification unhandled. Example: ConsumableItemPurchase arrives with
                        // OnConsumableItemPurchase unset, so it is parsed and then false is
                        // returned.
                        break;
                    }
                    // Runs every attached callback on the caller's thread before returning. If one
                    // callback in a chain throws, the ones after it do not run and Response does
                    // not return true.
                    this.OnConsumableItemPurchase(notify);
                    // true is returned only after the callback ran, and this is the only way
                    // Response reports success.
                    return true;
                }
                // CrossPromotion and CrossPromotionReward are distinct commands with their own
                // notify types and fields. A reward notification never reaches OnCrossPromotion.
                case "CrossPromotion":
                {
                    CrossPromotionNotify notify = new CrossPromotionNotify();
                    JsonConvert.Deserialize_CrossPromotionNotify(ref notify, json);
                    if (OnCrossPromotion == null)
                    {
                        break;
                    }
                    this.OnCrossPromotion(notify);
                    return true;
                }
                case "CrossPromotionReward":
                {
                    CrossPromotionRewardNotify notify = new CrossPromotionRewardNotify();
                    JsonConvert.Deserialize_CrossPromotionRewardNotify(ref notify, json);
                    if (OnCrossPromotionReward == null)
                    {
                        break;
                    }
                    this.OnCrossPromotionReward(notify);
                    return true;
                }
                case "EquipLevelUp":
                {
                    EquipLevelUpNotify notify = new EquipLevelUpNotify();
                    JsonConvert.Deserialize_EquipLevelUpNotify(ref notify, json);
                    if (OnEquipLevelUp == null)
                    {
                        break;
                    }
                    this.OnEquipLevelUp(notify);
                    return true;
                }
                // FacebookRefresh, LINERefresh and LINETimeline each dispatch on their own string.
                // The LINE commands are spelled in upper case here and must arrive that way to
                // match.
                case "FacebookRefresh":
                {
                    FacebookRefreshNotify notify = new FacebookRefreshNotify();
                    JsonConvert.Deserialize_FacebookRefreshNotify(ref notify, json);
                    if (OnFacebookRefresh == null)
                    {
                        break;
                    }
                    this.OnFacebookRefresh(notify);
                    return true;
                }
                case "LINERefresh":
                {
                    LINERefreshNotify notify = new LINERefreshNotify();
                    JsonConvert.Deserialize_LINERefreshNotify(ref notify, json);
                    if (OnLINERefresh == null)
                    {
                        break;
                    }
                    this.OnLINERefresh(notify);
                    return true;
                }
                case "LINETimeline":
                {
                    LINETimelineNotify notify = new LINETimelineNotify();
                    JsonConvert.Deserialize_LINETimelineNotify(ref notify, json);
                    if (OnLINETimeline == null)
                    {
                        break;
                    }
                    this.OnLINETimeline(notify);
                    return true;
                }
                case "MailboxLoad":
                {
                    MailboxLoadNotify notify = new MailboxLoadNotify();
                    JsonConvert.Deserialize_MailboxLoadNotify(ref notify, json);
                    if (OnMailboxLoad == null)
                    {
                        break;
                    }
                    this.OnMailboxLoad(notify);
                    return true;
                }
                // Same pattern as MailboxLoad, but with MailboxReceiveNotify. A null
                // OnMailboxReceive makes this case return false after parsing.
                case "MailboxReceive":
                {
                    MailboxReceiveNotify notify = new MailboxReceiveNotify();
                    JsonConvert.Deserialize_MailboxReceiveNotify(ref notify, json);
                    if (OnMailboxReceive == null)
                    {
                        break;
                    }
                    this.OnMailboxReceive(notify);
                    return true;
                }
                case "PushOnOff":
                {
                    PushOnOffNotify notify = new PushOnOffNotify();
                    JsonConvert.Deserialize_PushOnOffNotify(ref notify, json);
                    if (OnPushOnOff == null)
                    {
                        break;
                    }
                    this.OnPushOnOff(notify);
                    return true;
                }
                case "RewardCenter":
                {
                    RewardCenterNotify notify = new RewardCenterNotify();
                    JsonConvert.Deserialize_RewardCenterNotify(ref notify, json);
                    if (OnRewardCenter == null)
                    {
                        break;
                    }
                    this.OnRewardCenter(notify);
                    return true;
                }
                // The three shop cases ShopPurchaseStart, ShopPurchase and ShopPurchaseEnd are
                // independent. Nothing here enforces their order, so each is dispatched in
                // whatever order Response is called with them.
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
                // "ShopPurchase" is matched exactly, so it is not confused with
                // "ShopPurchaseStart" or "ShopPurchaseEnd" despite the shared prefix.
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
                // StaminaDemand and StaminaGift go to separate callbacks. Subscribing to one
                // leaves the other unhandled.
                case "StaminaDemand":
                {
                    StaminaDemandNotify notify = new StaminaDemandNotify();
                    JsonConvert.Deserialize_StaminaDemandNotify(ref notify, json);
                    if (OnStaminaDemand == null)
                    {
                        break;
                    }
                    this.OnStaminaDemand(notify);
                    return true;
                }
                case "StaminaGift":
                {
                    StaminaGiftNotify notify = new StaminaGiftNotify();
                    JsonConvert.Deserialize_StaminaGiftNotify(ref notify, json);
                    if (OnStaminaGift == null)
                    {
                        break;
                    }
                    this.OnStaminaGift(notify);
                    return true;
                }
                case "WebView":
                {
                    WebViewNotify notify = new WebViewNotify();
                    JsonConvert.Deserialize_WebViewNotify(ref notify, json);
                    if (OnWebView == null)
                    {
                        break;
                    }
                    this.OnWebView(notify);
                    return true;
                }
                // AccountSwitch and AccountLoad both concern accounts, but they are dispatched
                // separately and neither case invokes the other's callback.
                case "AccountSwitch":
                {
                    AccountSwitchNotify notify = new AccountSwitchNotify();
                    JsonConvert.Deserialize_AccountSwitchNotify(ref notify, json);
                    if (OnAccountSwitch == null)
                    {
                        break;
                    }
                    this.OnAccountSwitch(notify);
                    return true;
                }
                // The command string "AccountLoad" maps to AccountLoadLNotify and
                // Deserialize_AccountLoadLNotify. Because the type name differs from the command,
                // search by the command string when tracing this case.
                case "AccountLoad":
                {
                    AccountLoadLNotify notify = new AccountLoadLNotify();
                    JsonConvert.Deserialize_AccountLoadLNotify(ref notify, json);
                    if (OnAccountLoad == null)
                    {
                        break;
                    }
                    this.OnAccountLoad(notify);
                    return true;
                }
                // GameFinish does not depend on an earlier GameStart: each notification is
                // dispatched on its own, with no shared state between cases.
                case "GameFinish":
                {
                    GameFinishNotify notify = new GameFinishNotify();
                    JsonConvert.Deserialize_GameFinishNotify(ref notify, json);
                    if (OnGameFinish == null)
                    {
                        break;
                    }
                    this.OnGameFinish(notify);
                    return true;
                }
                case "GameStart":
                {
                    GameStartNotify notify = new GameStartNotify();
                    JsonConvert.Deserialize_GameStartNotify(ref notify, json);
                    if (OnGameStart == null)
                    {
                        break;
                    }
                    this.OnGameStart(notify);
                    return true;
                }
                // ProfileChange and ProfileLoad use separate notify types. A callback on
                // OnProfileLoad does not fire for profile changes.
                case "ProfileChange":
                {
                    ProfileChangeNotify notify = new ProfileChangeNotify();
                    JsonConvert.Deserialize_ProfileChangeNotify(ref notify, json);
                    if (OnProfileChange == null)
                    {
                        break;
                    }
                    this.OnProfileChange(notify);
                    return true;
                }
                case "ProfileLoad":
                {
                    ProfileLoadNotify notify = new ProfileLoadNotify();
                    JsonConvert.Deserialize_ProfileLoadNotify(ref notify, json);
                    if (OnProfileLoad == null)
                    {
                        break;
                    }
                    this.OnProfileLoad(notify);
                    return true;
                }
                // The rank commands fall into medal rankings (Country, Friend, Facebook, World)
                // and sport rankings (Facebook, Friend, World, Country), plus RankResult. Each has
                // its own case and field.
                case "RankMedalCountry":
                {
                    RankMedalCountryNotify notify = new RankMedalCountryNotify();
                    JsonConvert.Deserialize_RankMedalCountryNotify(ref notify, json);
                    if (OnRankMedalCountry == null)
                    {
                        break;
                    }
                    this.OnRankMedalCountry(notify);
                    return true;
                }
                case "RankMedalFriend":
                {
                    RankMedalFriendNotify notify = new RankMedalFriendNotify();
                    JsonConvert.Deserialize_RankMedalFriendNotify(ref notify, json);
                    if (OnRankMedalFriend == null)
                    {
                        break;
                    }
                    this.OnRankMedalFriend(notify);
                    return true;
                }
                // Uses the RankMedalFacebookNofity type and deserializer name as spelled, while
                // the command string itself is "RankMedalFacebook".
                case "RankMedalFacebook":
                {
                    RankMedalFacebookNofity notify = new RankMedalFacebookNofity();
                    JsonConvert.Deserialize_RankMedalFacebookNofity(ref notify, json);
                    if (OnRankMedalFacebook == null)
                    {
                        break;
                    }
                    this.OnRankMedalFacebook(notify);
                    return true;
                }
                // The command is "RankMedalWorld", but the notify type and deserializer are
                // RankWorldNotify and Deserialize_RankWorldNotify, matching the delegate's
                // parameter.
                case "RankMedalWorld":
                {
                    RankWorldNotify notify = new RankWorldNotify();
                    JsonConvert.Deserialize_RankWorldNotify(ref notify, json);
                    if (OnRankMedalWorld == null)
                    {
                        break;
                    }
                    this.OnRankMedalWorld(notify);
                    return true;
                }
                // RankResult is handled like the ranking lists: parsed first, then delivered only
                // if OnRankResult is attached.
                case "RankResult":
                {
                    RankResultNotify notify = new RankResultNotify();
                    JsonConvert.Deserialize_RankResultNotify(ref notify, json);
                    if (OnRankResult == null)
                    {
                        break;
                    }
                    this.OnRankResult(notify);
                    return true;
                }
                case "RankSportFacebook":
                {
                    RankSportFacebookNotify notify = new RankSportFacebookNotify();
                    JsonConvert.Deserialize_RankSportFacebookNotify(ref notify, json);
                    if (OnRankSportFacebook == null)
                    {
                        break;
                    }
                    this.OnRankSportFacebook(notify);
                    return true;
                }
                case "RankSportFriend":
                {
                    RankSportFriendNotify notify = new RankSportFriendNotify();
                    JsonConvert.Deserialize_RankSportFriendNotify(ref notify, json);
                    if (OnRankSportFriend == null)
                    {
                        break;
                    }
                    this.OnRankSportFriend(notify);
                    return true;
                }
                case "RankSportWorld":
                {
                    RankSportWorldNotify notify = new RankSportWorldNotify();
                    JsonConvert.Deserialize_RankSportWorldNotify(ref notify, json);
                    if (OnRankSportWorld == null)
                    {
                        break;
                    }
                    this.OnRankSportWorld(notify);
                    return true;
                }
                // RankSportCountry comes after RankSportWorld here. Case order has no effect,
                // since each string matches only its own case.
                case "RankSportCountry":
                {
                    RankSportCountryNotify notify = new RankSportCountryNotify();
                    JsonConvert.Deserialize_RankSportCountryNotify(ref notify, json);
                    if (OnRankSportCountry == null)
                    {
                        break;
                    }
                    this.OnRankSportCountry(notify);
                    return true;
                }
                // Synchronization is the last named command. Any string not listed above reaches
                // default.
                case "Synchronization":
                {
                    SynchronizationNotify notify = new SynchronizationNotify();
                    JsonConvert.Deserialize_SynchronizationNotify(ref notify, json);
                    if (OnSynchronization == null)
                    {
                        break;
                    }
                    this.OnSynchronization(notify);
                    return true;
                }
                // Unknown commands skip deserialization entirely and return false at once, so no
                // notify object is created for them.
                default:
                {
                    return false;
                }
            }
            // Reached only through a break, that is, a known command whose delegate field was
            // null.
            return false;
        }
    }
}
