/*
 * Converts typed request objects into dictionaries and queues them by command name on the base
 * request handler. Each public method allocates a new dictionary, lets the matching JsonConvert
 * serializer fill it from the request, and passes the command string and dictionary to
 * _AddReqeust. Nothing is sent or awaited in these methods. The command strings match the notify
 * handler's case labels one for one. This class keeps no state of its own, so any rule about call
 * order lies outside it.
 */
namespace Olympic.Common
{
    using GarmeLia.Client;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Every method is a thin wrapper. Adding a command means adding a request type, a serializer,
    /// a method here and a matching string and case in the notify handler.
    /// </summary>
    public class Olympic_GameServer_RequestHandler : BaseRequestHandler
    {
        /// <summary>
        /// The parameter is spelled reqeust throughout. The request is only passed to the
        /// serializer, and this method stores no reference to it.
        /// </summary>
        public void ConsumableItemPurchase(ConsumableItemPurchaseRequest reqeust)
        {
            // A new dictionary for every call, so a later call never writes, through this method,
            // into a payload already handed to _AddReqeust.
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            // The dictionary is passed by ref, so the serializer may fill it or replace it;
            // whichever dictionary results is what gets queued.
            JsonConvert.Serialize_ConsumableItemPurchaseRequest(reqeust, ref dictionary);
            // The first argument is the command name queued alongside the payload. It must equal
            // the string the notify handler switches on, here "ConsumableItemPurchase", or
            // notifications for it fall to that handler's default.
            base._AddReqeust("ConsumableItemPurchase", dictionary);
        }

        /// <summary>
        /// Queues "CrossPromotion". CrossPromotionReward below is a separate command with its own
        /// request type.
        /// </summary>
        public void CrossPromotion(CrossPromotionRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_CrossPromotionRequest(reqeust, ref dictionary);
            base._AddReqeust("CrossPromotion", dictionary);
        }

        public void CrossPromotionReward(CrossPromotionRewardRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_CrossPromotionRewardRequest(reqeust, ref dictionary);
            base._AddReqeust("CrossPromotionReward", dictionary);
        }

        public void EquipLevelUp(EquipLevelUpRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_EquipLevelUpRequest(reqeust, ref dictionary);
            base._AddReqeust("EquipLevelUp", dictionary);
        }

        public void FacebookRefresh(FacebookRefreshRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_FacebookRefreshRequest(reqeust, ref dictionary);
            base._AddReqeust("FacebookRefresh", dictionary);
        }

        /// <summary>
        /// The command names "LINERefresh" and "LINETimeline" use upper-case LINE, matching the
        /// notify handler's labels exactly.
        /// </summary>
        public void LINERefresh(LINERefreshRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_LINERefreshRequest(reqeust, ref dictionary);
            base._AddReqeust("LINERefresh", dictionary);
        }

        public void LINETimeline(LINETimelineRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_LINETimelineRequest(reqeust, ref dictionary);
            base._AddReqeust("LINETimeline", dictionary);
        }

        /// <summary>
        /// Queues "MailboxLoad". Receiving mail is the separate MailboxReceive command.
        /// </summary>
        public void MailboxLoad(MailboxLoadRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_MailboxLoadRequest(reqeust, ref dictionary);
            base._AddReqeust("MailboxLoad", dictionary);
        }

        public void MailboxReceive(MailboxReceiveRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_MailboxReceiveRequest(reqeust, ref dictionary);
            base._AddReqeust("MailboxReceive", dictionary);
        }

        public void PushOnOff(PushOnOffRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_PushOnOffRequest(reqeust, ref dictionary);
            base._AddReqeust("PushOnOff", dictionary);
        }

        public void RewardCenter(RewardCenterRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_RewardCenterRequest(reqeust, ref dictionary);
            base._AddReqeust("RewardCenter", dictionary);
        }

        /// <summary>
        /// The three shop methods queue independently. This class does not check that
        /// ShopPurchaseStart was queued before ShopPurchase or ShopPurchaseEnd, so callers must
        /// issue them in the order their flow needs.
        /// </summary>
        public void ShopPurchaseEnd(ShopPurchaseEndRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_ShopPurchaseEndRequest(reqeust, ref dictionary);
            base._AddReqeust("ShopPurchaseEnd", dictionary);
        }

        public void ShopPurchase(ShopPurchaseRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_ShopPurchaseRequest(reqeust, ref dictionary);
            base._AddReqeust("ShopPurchase", dictionary);
        }

        public void ShopPurchaseStart(ShopPurchaseStartRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_ShopPurchaseStartRequest(reqeust, ref dictionary);
            base._AddReqeust("ShopPurchaseStart", dictionary);
        }

        /// <summary>
        /// StaminaDemand and StaminaGift take different request types and queue under different
        /// command names.
        /// </summary>
        public void StaminaDemand(StaminaDemandRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_StaminaDemandRequest(reqeust, ref dictionary);
            base._AddReqeust("StaminaDemand", dictionary);
        }

        public void StaminaGift(StaminaGiftRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_StaminaGiftRequest(reqeust, ref dictionary);
            base._AddReqeust("StaminaGift", dictionary);
        }

        public void WebView(WebViewRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_WebViewRequest(reqeust, ref dictionary);
            base._AddReqeust("WebView", dictionary);
        }

        public void AccountSwitch(AccountSwitchRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_AccountSwitchRequest(reqeust, ref dictionary);
            base._AddReqeust("AccountSwitch", dictionary);
        }

        /// <summary>
        /// The request side uses AccountLoadRequest, while the notify side uses AccountLoadLNotify.
        /// Only the command string "AccountLoad" ties the two together.
        /// </summary>
        public void AccountLoad(AccountLoadRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_AccountLoadRequest(reqeust, ref dictionary);
            base._AddReqeust("AccountLoad", dictionary);
        }

        /// <summary>
        /// GameStart and GameFinish are queued separately and nothing here links them, so a
        /// GameFinish can be queued without an earlier GameStart.
        /// </summary>
        public void GameFinish(GameFinishRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_GameFinishRequest(reqeust, ref dictionary);
            base._AddReqeust("GameFinish", dictionary);
        }

        public void GameStart(GameStartRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_GameStartRequest(reqeust, ref dictionary);
            base._AddReqeust("GameStart", dictionary);
        }

        public void ProfileChange(ProfileChangeRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_ProfileChangeRequest(reqeust, ref dictionary);
            base._AddReqeust("ProfileChange", dictionary);
        }

        public void ProfileLoad(ProfileLoadRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_ProfileLoadRequest(reqeust, ref dictionary);
            base._AddReqeust("ProfileLoad", dictionary);
        }

        public void RankMedalCountry(RankMedalCountryRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_RankMedalCountryRequest(reqeust, ref dictionary);
            base._AddReqeust("RankMedalCountry", dictionary);
        }

        public void RankMedalFriend(RankMedalFriendRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_RankMedalFriendRequest(reqeust, ref dictionary);
            base._AddReqeust("RankMedalFriend", dictionary);
        }

        /// <summary>
        /// Queues "RankMedalFacebook" with a RankMedalFacebookRequest. The notify side's type for
        /// the same command is spelled RankMedalFacebookNofity.
        /// </summary>
        public void RankMedalFacebook(RankMedalFacebookRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_RankMedalFacebookRequest(reqeust, ref dictionary);
            base._AddReqeust("RankMedalFacebook", dictionary);
        }

        /// <summary>
        /// The method and command name are RankMedalWorld, but the payload type is
        /// RankWorldRequest, serialized by Serialize_RankWorldRequest. The notify side has the same
        /// pattern with RankWorldNotify.
        /// </summary>
        public void RankMedalWorld(RankWorldRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_RankWorldRequest(reqeust, ref dictionary);
            base._AddReqeust("RankMedalWorld", dictionary);
        }

        /// <summary>
        /// RankResult takes its own request type and is queued like the ranking lists, under its
        /// own command name.
        /// </summary>
        public void RankResult(RankResultRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_RankResultRequest(reqeust, ref dictionary);
            base._AddReqeust("RankResult", dictionary);
        }

        public void RankSportFacebook(RankSportFacebookRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_RankSportFacebookRequest(reqeust, ref dictionary);
            base._AddReqeust("RankSportFacebook", dictionary);
        }

        public void RankSportFriend(RankSportFriendRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_RankSportFriendRequest(reqeust, ref dictionary);
            base._AddReqeust("RankSportFriend", dictionary);
        }

        public void RankSportWorld(RankSportWorldRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_RankSportWorldRequest(reqeust, ref dictionary);
            base._AddReqeust("RankSportWorld", dictionary);
        }

        /// <summary>
        /// RankSportCountry is listed last among the rank methods, but queue order depends only on
        /// when each method is called.
        /// </summary>
        public void RankSportCountry(RankSportCountryRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_RankSportCountryRequest(reqeust, ref dictionary);
            base._AddReqeust("RankSportCountry", dictionary);
        }

        /// <summary>
        /// Queues "Synchronization", the last command shared with the notify handler's switch.
        /// </summary>
        public void Synchronization(SynchronizationRequest reqeust)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            JsonConvert.Serialize_SynchronizationRequest(reqeust, ref dictionary);
            base._AddReqeust("Synchronization", dictionary);
        }
    }
}
