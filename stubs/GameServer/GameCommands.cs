// Part of the game server stand-in (not the real server): answers the 33 commands of the game's web
// client. A request's "_D" is read with the game's own Olympic.Common.JsonConvert Deserialize_XxxRequest,
// the answer is built from that request and the player's account, and written with Serialize_XxxNotify.
// Accounts live in memory, keyed by access token; prices, costs and cooldowns come from the game's design
// tables. Error answers use the game's eError codes (e.g. NotUse_Nickname, Lack_Stamina,
// Left_RewardCenter_Cooltime, Block_User); a login below MinClientVersion is answered with IsLowVersion.
using System;
using System.Collections.Generic;
using System.Globalization;
using Olympic.Common;
using BaseNotify = GarmeLia.Common.BaseNotify;
using BaseRequest = GarmeLia.Common.BaseRequest;
using JsonConvert = Olympic.Common.JsonConvert;

namespace Olympic.Server
{
    public class GameCommands
    {
        private delegate void Reader<T>(ref T data, Dictionary<string, object> json);
        private delegate void Writer<T>(T data, ref Dictionary<string, object> json);

        private const int MailDays = 7;
        private const int ScorePerMedalPoint = 10;
        private const int LevelPointLoss = 10;

        private readonly ServerTables m_tables;
        private readonly Dictionary<string, GameAccount> m_accounts = new Dictionary<string, GameAccount>();
        private readonly Dictionary<string, GameAccount> m_members = new Dictionary<string, GameAccount>();
        private readonly List<GameAccount> m_all = new List<GameAccount>();
        private readonly Random m_random = new Random();
        private long m_nextUID = 1001;
        private long m_nextMailNo = 1;
        // The ranking week under way: its season (bt_ranking's periods since BaseDate) and its end.
        private int m_rankingSeason;
        private DateTime m_rankingEnd;

        /// <summary>
        /// A login with a lower client version ("V") is answered with IsLowVersion; 0 accepts every version.
        /// </summary>
        public int MinClientVersion = 0;

        /// <summary>
        /// The store page an outdated client is sent to (stays empty or on this machine).
        /// </summary>
        public string ClientReviewUrl = string.Empty;
        public bool IsReviewServer = false;
        public bool IsDoubleEvent = false;

        /// <summary>
        /// The promoted game's picture and download link; empty while no promotion runs (they stay
        /// empty or on this machine). While one runs, each player can claim its reward once.
        /// </summary>
        public string PromotionImageUrl = string.Empty;
        public string PromotionDownloadUrl = string.Empty;

        public GameCommands(ServerTables tables)
        {
            m_tables = tables;
            m_rankingEnd = RankingPeriodEnd(out m_rankingSeason);
        }

        public List<GameAccount> Accounts { get { return m_all; } }

        public GameAccount FindAccount(string accessToken)
        {
            GameAccount account;
            return (null != accessToken && m_accounts.TryGetValue(accessToken, out account)) ? account : null;
        }

        public GameAccount FindAccount(long uid)
        {
            return m_all.Find(x => x.UID == uid);
        }

        /// <summary>
        /// A new account (new-player defaults) that logs in with the given access token.
        /// </summary>
        public GameAccount CreateAccount(string accessToken, string country2)
        {
            GameAccount account = new GameAccount(m_nextUID++, MaxStamina, 100, country2);
            m_all.Add(account);
            if (!string.IsNullOrEmpty(accessToken))
            {
                m_accounts[accessToken] = account;
            }
            return account;
        }

        /// <summary>
        /// What the publisher knows and the game server asks it: whose member id an access token is.
        /// </summary>
        public void LinkMember(string memberId, string accessToken)
        {
            GameAccount account = FindAccount(accessToken);
            if (null != account)
            {
                account.MemberID = memberId;
                m_members[memberId] = account;
            }
        }

        private int MaxStamina { get { return m_tables.Config("Stamina", "MaxStamina"); } }

        #region ------------------------------------------- dispatch
        /// <summary>
        /// Answers one decrypted request envelope ({"_C": command, "_D": request json, "_S": seed}) with
        /// the reply's JSON.
        /// </summary>
        public string Handle(GameSession session, string message, out string command)
        {
            Dictionary<string, object> envelope = MiniJSON.Json.Deserialize(message) as Dictionary<string, object>;
            command = (null != envelope && envelope.ContainsKey("_C")) ? envelope["_C"] as string : null;
            string data = (null != envelope && envelope.ContainsKey("_D")) ? envelope["_D"] as string : null;

            // A request that does not parse (e.g. a NaN AiPoint) is read as empty.
            Dictionary<string, object> request = (null != data) ? MiniJSON.Json.Deserialize(data) as Dictionary<string, object> : null;
            if (null == request)
            {
                request = new Dictionary<string, object>();
            }

            CloseRankingWeek();
            return MiniJSON.Json.Serialize(Dispatch(session, command ?? string.Empty, request));
        }

        private Dictionary<string, object> Dispatch(GameSession session, string command, Dictionary<string, object> json)
        {
            switch (command)
            {
                case "Synchronization":
                    return Reply<SynchronizationRequest, SynchronizationNotify>(session, json, JsonConvert.Deserialize_SynchronizationRequest, JsonConvert.Serialize_SynchronizationNotify, Synchronization, false);
                case "GameStart":
                    return Reply<GameStartRequest, GameStartNotify>(session, json, JsonConvert.Deserialize_GameStartRequest, JsonConvert.Serialize_GameStartNotify, GameStart, true);
                case "GameFinish":
                    return Reply<GameFinishRequest, GameFinishNotify>(session, json, JsonConvert.Deserialize_GameFinishRequest, JsonConvert.Serialize_GameFinishNotify, GameFinish, true);
                case "AccountLoad":
                    return Reply<AccountLoadRequest, AccountLoadLNotify>(session, json, JsonConvert.Deserialize_AccountLoadRequest, JsonConvert.Serialize_AccountLoadLNotify, AccountLoad, false);
                case "AccountSwitch":
                    return Reply<AccountSwitchRequest, AccountSwitchNotify>(session, json, JsonConvert.Deserialize_AccountSwitchRequest, JsonConvert.Serialize_AccountSwitchNotify, AccountSwitch, false);
                case "ProfileLoad":
                    return Reply<ProfileLoadRequest, ProfileLoadNotify>(session, json, JsonConvert.Deserialize_ProfileLoadRequest, JsonConvert.Serialize_ProfileLoadNotify, ProfileLoad, true);
                case "ProfileChange":
                    return Reply<ProfileChangeRequest, ProfileChangeNotify>(session, json, JsonConvert.Deserialize_ProfileChangeRequest, JsonConvert.Serialize_ProfileChangeNotify, ProfileChange, true);
                case "RankMedalCountry":
                    return Reply<RankMedalCountryRequest, RankMedalCountryNotify>(session, json, JsonConvert.Deserialize_RankMedalCountryRequest, JsonConvert.Serialize_RankMedalCountryNotify,
                        (x, q) => RankMedal(new RankMedalCountryNotify(), x.Account, Group(x.Account, "Country"), (notify, endTime, ranks, myRank) => { notify.EndTimeTS = endTime; notify.Ranks = ranks; notify.MyRank = myRank; }), true);
                case "RankMedalFriend":
                    return Reply<RankMedalFriendRequest, RankMedalFriendNotify>(session, json, JsonConvert.Deserialize_RankMedalFriendRequest, JsonConvert.Serialize_RankMedalFriendNotify,
                        (x, q) => RankMedal(new RankMedalFriendNotify(), x.Account, Group(x.Account, "Friend"), (notify, endTime, ranks, myRank) => { notify.EndTimeTS = endTime; notify.Ranks = ranks; notify.MyRank = myRank; }), true);
                case "RankMedalFacebook":
                    return Reply<RankMedalFacebookRequest, RankMedalFacebookNofity>(session, json, JsonConvert.Deserialize_RankMedalFacebookRequest, JsonConvert.Serialize_RankMedalFacebookNofity,
                        (x, q) => RankMedal(new RankMedalFacebookNofity(), x.Account, Group(x.Account, "Friend"), (notify, endTime, ranks, myRank) => { notify.EndTimeTS = endTime; notify.Ranks = ranks; notify.MyRank = myRank; }), true);
                case "RankMedalWorld":
                    return Reply<RankWorldRequest, RankWorldNotify>(session, json, JsonConvert.Deserialize_RankWorldRequest, JsonConvert.Serialize_RankWorldNotify,
                        (x, q) => RankMedal(new RankWorldNotify(), x.Account, Group(x.Account, "World"), (notify, endTime, ranks, myRank) => { notify.EndTimeTS = endTime; notify.Ranks = ranks; notify.MyRank = myRank; }), true);
                case "RankSportCountry":
                    return Reply<RankSportCountryRequest, RankSportCountryNotify>(session, json, JsonConvert.Deserialize_RankSportCountryRequest, JsonConvert.Serialize_RankSportCountryNotify,
                        (x, q) => RankSport(new RankSportCountryNotify(), x.Account, q.Sport, Group(x.Account, "Country"), (notify, endTime, ranks, myRank) => { notify.EndTimeTS = endTime; notify.Ranks = ranks; notify.MyRank = myRank; }), true);
                case "RankSportFriend":
                    return Reply<RankSportFriendRequest, RankSportFriendNotify>(session, json, JsonConvert.Deserialize_RankSportFriendRequest, JsonConvert.Serialize_RankSportFriendNotify,
                        (x, q) => RankSport(new RankSportFriendNotify(), x.Account, q.Sport, Group(x.Account, "Friend"), (notify, endTime, ranks, myRank) => { notify.EndTimeTS = endTime; notify.Ranks = ranks; notify.MyRank = myRank; }), true);
                case "RankSportFacebook":
                    return Reply<RankSportFacebookRequest, RankSportFacebookNotify>(session, json, JsonConvert.Deserialize_RankSportFacebookRequest, JsonConvert.Serialize_RankSportFacebookNotify,
                        (x, q) => RankSport(new RankSportFacebookNotify(), x.Account, q.Sport, Group(x.Account, "Friend"), (notify, endTime, ranks, myRank) => { notify.EndTimeTS = endTime; notify.Ranks = ranks; notify.MyRank = myRank; }), true);
                case "RankSportWorld":
                    return Reply<RankSportWorldRequest, RankSportWorldNotify>(session, json, JsonConvert.Deserialize_RankSportWorldRequest, JsonConvert.Serialize_RankSportWorldNotify,
                        (x, q) => RankSport(new RankSportWorldNotify(), x.Account, q.Sport, Group(x.Account, "World"), (notify, endTime, ranks, myRank) => { notify.EndTimeTS = endTime; notify.Ranks = ranks; notify.MyRank = myRank; }), true);
                case "RankResult":
                    return Reply<RankResultRequest, RankResultNotify>(session, json, JsonConvert.Deserialize_RankResultRequest, JsonConvert.Serialize_RankResultNotify, RankResult, true);
                case "ShopPurchaseStart":
                    return Reply<ShopPurchaseStartRequest, ShopPurchaseStartNotify>(session, json, JsonConvert.Deserialize_ShopPurchaseStartRequest, JsonConvert.Serialize_ShopPurchaseStartNotify, ShopPurchaseStart, true);
                case "ShopPurchaseEnd":
                    return Reply<ShopPurchaseEndRequest, ShopPurchaseEndNotify>(session, json, JsonConvert.Deserialize_ShopPurchaseEndRequest, JsonConvert.Serialize_ShopPurchaseEndNotify, ShopPurchaseEnd, true);
                case "ShopPurchase":
                    return Reply<ShopPurchaseRequest, ShopPurchaseNotify>(session, json, JsonConvert.Deserialize_ShopPurchaseRequest, JsonConvert.Serialize_ShopPurchaseNotify, ShopPurchase, true);
                case "ConsumableItemPurchase":
                    return Reply<ConsumableItemPurchaseRequest, ConsumableItemPurchaseNotify>(session, json, JsonConvert.Deserialize_ConsumableItemPurchaseRequest, JsonConvert.Serialize_ConsumableItemPurchaseNotify, ConsumableItemPurchase, true);
                case "EquipLevelUp":
                    return Reply<EquipLevelUpRequest, EquipLevelUpNotify>(session, json, JsonConvert.Deserialize_EquipLevelUpRequest, JsonConvert.Serialize_EquipLevelUpNotify, EquipLevelUp, true);
                case "MailboxLoad":
                    return Reply<MailboxLoadRequest, MailboxLoadNotify>(session, json, JsonConvert.Deserialize_MailboxLoadRequest, JsonConvert.Serialize_MailboxLoadNotify, MailboxLoad, true);
                case "MailboxReceive":
                    return Reply<MailboxReceiveRequest, MailboxReceiveNotify>(session, json, JsonConvert.Deserialize_MailboxReceiveRequest, JsonConvert.Serialize_MailboxReceiveNotify, MailboxReceive, true);
                case "RewardCenter":
                    return Reply<RewardCenterRequest, RewardCenterNotify>(session, json, JsonConvert.Deserialize_RewardCenterRequest, JsonConvert.Serialize_RewardCenterNotify, RewardCenter, true);
                case "StaminaGift":
                    return Reply<StaminaGiftRequest, StaminaGiftNotify>(session, json, JsonConvert.Deserialize_StaminaGiftRequest, JsonConvert.Serialize_StaminaGiftNotify,
                        (x, q) => SendStaminaMail(new StaminaGiftNotify(), x.Account, q.Friends, eMailType.Gift), true);
                case "StaminaDemand":
                    return Reply<StaminaDemandRequest, StaminaDemandNotify>(session, json, JsonConvert.Deserialize_StaminaDemandRequest, JsonConvert.Serialize_StaminaDemandNotify,
                        (x, q) => SendStaminaMail(new StaminaDemandNotify(), x.Account, q.Friends, eMailType.Demand), true);
                case "CrossPromotion":
                    return Reply<CrossPromotionRequest, CrossPromotionNotify>(session, json, JsonConvert.Deserialize_CrossPromotionRequest, JsonConvert.Serialize_CrossPromotionNotify,
                        (x, q) => { CrossPromotionNotify n = Ok(new CrossPromotionNotify()); n.ImageUrl = PromotionImageUrl; n.DownloadUrl = PromotionDownloadUrl; return n; }, true);
                case "CrossPromotionReward":
                    // The reward (one stamina, by mail from the game's operator) is given once per player
                    // while a promotion runs; IsPromotionReward then marks it received.
                    return Reply<CrossPromotionRewardRequest, CrossPromotionRewardNotify>(session, json, JsonConvert.Deserialize_CrossPromotionRewardRequest, JsonConvert.Serialize_CrossPromotionRewardNotify,
                        (x, q) =>
                        {
                            if (!x.Account.IsPromotionReward && !string.IsNullOrEmpty(PromotionDownloadUrl))
                            {
                                AddMail(x.Account, null, eMailTab.System, eMailType.GM, eItemType.Stamina, 0, 1);
                                x.Account.IsPromotionReward = true;
                            }
                            return Ok(new CrossPromotionRewardNotify());
                        }, true);
                case "WebView":
                    return Reply<WebViewRequest, WebViewNotify>(session, json, JsonConvert.Deserialize_WebViewRequest, JsonConvert.Serialize_WebViewNotify,
                        (x, q) => Ok(new WebViewNotify()), true);
                case "PushOnOff":
                    return Reply<PushOnOffRequest, PushOnOffNotify>(session, PushDateOrNone(json), JsonConvert.Deserialize_PushOnOffRequest, JsonConvert.Serialize_PushOnOffNotify, PushOnOff, true);
                case "FacebookRefresh":
                    return Reply<FacebookRefreshRequest, FacebookRefreshNotify>(session, json, JsonConvert.Deserialize_FacebookRefreshRequest, JsonConvert.Serialize_FacebookRefreshNotify, FacebookRefresh, true);
                case "LINETimeline":
                    // There is no LINE here; the post is taken as done.
                    return Reply<LINETimelineRequest, LINETimelineNotify>(session, json, JsonConvert.Deserialize_LINETimelineRequest, JsonConvert.Serialize_LINETimelineNotify,
                        (x, q) => Ok(new LINETimelineNotify()), true);
                case "LINERefresh":
                    return Reply<LINERefreshRequest, LINERefreshNotify>(session, json, JsonConvert.Deserialize_LINERefreshRequest, JsonConvert.Serialize_LINERefreshNotify,
                        (x, q) => Ok(new LINERefreshNotify()), true);
                default:
                    Dictionary<string, object> reply = new Dictionary<string, object>();
                    GarmeLia.Common.JsonConvert.Serialize_BaseNotify(Fail(new BaseNotify(), eError.Unknown_Type), ref reply);
                    return reply;
            }
        }

        private Dictionary<string, object> Reply<TRequest, TNotify>(GameSession session, Dictionary<string, object> json,
            Reader<TRequest> read, Writer<TNotify> write, Func<GameSession, TRequest, TNotify> handle, bool needsLogin)
            where TRequest : BaseRequest, new()
            where TNotify : BaseNotify, new()
        {
            TRequest request = new TRequest();
            TNotify notify;
            try
            {
                read(ref request, json);
            }
            catch (Exception)
            {
                // A value of the wrong type (the reader unboxes directly) or a date that does not parse.
                request = null;
            }

            if (null == request)
            {
                notify = Fail(new TNotify(), eError.Error_Invalid_Param);
            }
            else if (needsLogin && null == session.Account)
            {
                // A session whose member this server does not know (it lost its state): the member is
                // not found, and the client goes back to the title to log in again.
                notify = Fail(new TNotify(), eError.DB_Notfound_Member);
            }
            else
            {
                try
                {
                    notify = handle(session, request);
                }
                catch (Exception e)
                {
                    notify = Fail(new TNotify(), eError.Error_Server_Internal);
                    notify.ErrorMessage = e.Message;
                }
            }

            Dictionary<string, object> reply = new Dictionary<string, object>();
            write(notify, ref reply);
            return reply;
        }

        private static T Ok<T>(T notify) where T : BaseNotify
        {
            notify.ErrorCode = (int)eError.Successed;
            notify.ErrorMessage = string.Empty;
            notify.Result = true;
            return notify;
        }

        private static T Fail<T>(T notify, eError error) where T : BaseNotify
        {
            notify.ErrorCode = (int)error;
            notify.ErrorMessage = error.ToString();
            notify.Result = false;
            return notify;
        }
        #endregion

        #region ------------------------------------------- login and account
        private SynchronizationNotify Synchronization(GameSession session, SynchronizationRequest request)
        {
            if (string.IsNullOrEmpty(request.AccessToken))
            {
                return Fail(new SynchronizationNotify(), eError.Error_Invalid_Param);
            }

            GameAccount account = FindAccount(request.AccessToken);
            if (null == account)
            {
                // A token the server has not seen: the publisher issues a new one at every login. It
                // belongs to the account of its publisher member (the publisher tells whose token it is:
                // its tokens start with the member id); else to the account already linked to this SNS id;
                // else to this session's account when that is a guest (the same guest again, or a guest
                // who links SNS) or the account just chosen by AccountSwitch; else to a new player.
                string memberId = request.AccessToken.Split('-')[0];
                int number;
                if (memberId.Length < request.AccessToken.Length && int.TryParse(memberId, out number))
                {
                    m_members.TryGetValue(memberId, out account);
                }
                else
                {
                    memberId = null;
                }
                if (null == account && !string.IsNullOrEmpty(request.SNSID))
                {
                    account = m_all.Find(x => x.SNSID == request.SNSID);
                }
                if (null == account && null != session.Account && (session.IsSwitched || string.IsNullOrEmpty(session.Account.SNSID)))
                {
                    account = session.Account;
                }
                if (null == account)
                {
                    account = CreateAccount(null, Country2(request.LanguageCode));
                }
                m_accounts[request.AccessToken] = account;
                if (null != memberId)
                {
                    LinkMember(memberId, request.AccessToken);
                }
            }

            if (account.IsBlocked)
            {
                return Fail(new SynchronizationNotify(), eError.Block_User);
            }

            account.DeviceID = request.DeviceID;
            account.LanguageCode = request.LanguageCode;
            account.Version = request.Version;
            account.OSType = request.OSType;
            account.Store = request.Store;
            if (!string.IsNullOrEmpty(request.SNSID))
            {
                account.SNSID = request.SNSID;
            }
            if (session.Account != account)
            {
                session.IsUidSent = false;
            }
            session.Account = account;
            session.IsSwitched = false;
            Refresh(account);

            SynchronizationNotify notify = Ok(new SynchronizationNotify());
            notify.CountryCode = account.User.CountryCode;
            notify.ImageIndex = account.User.ImageIndex;
            notify.Nickname = account.User.Nickname;
            notify.Stamina = account.Stamina;
            notify.RemainStaminaTimeTS = RemainStaminaSeconds(account);
            notify.Pebble = account.User.Pebble;
            notify.RemainRewardCenterTimeTS = Seconds(account.User.RewardCenterCooltime);
            notify.Medal = SimpleMedalOf(account);
            notify.IsResult = account.HasRankResult;
            notify.IsMail = account.Mails.Count > 0;
            notify.IsNewbie = account.IsNewbie;
            notify.Items = account.Items.ConvertAll(CopyItem);
            notify.Equips = new List<EquipData>();
            notify.GameLevels = new List<GameLevelData>();
            foreach (eSport sport in GameAccount.Sports)
            {
                notify.Equips.Add(CopyEquip(account.Equips[sport]));
                GameLevelData level = new GameLevelData();
                level.Sport = sport;
                level.Level = GameLevel(account.Games[sport].LevelPoint);
                notify.GameLevels.Add(level);
            }
            notify.IsDoubleEvent = IsDoubleEvent;
            // The player's address is this machine's, which has no country: the registered one stands in.
            notify.CountryByIP = account.User.CountryCode;
            notify.IsReviewServer = IsReviewServer;
            notify.ClientReviewUrl = ClientReviewUrl;
            int version;
            notify.IsLowVersion = MinClientVersion > 0 && (!int.TryParse(request.Version, out version) || version < MinClientVersion);
            notify.PromotionImageUrl = PromotionImageUrl;
            notify.PromotionDownloadUrl = PromotionDownloadUrl;
            // "IP" tells the client a reward waits to be claimed; the account's flag says it was received.
            notify.IsPromotionReward = !string.IsNullOrEmpty(PromotionDownloadUrl) && !account.IsPromotionReward;
            return notify;
        }

        private AccountLoadLNotify AccountLoad(GameSession session, AccountLoadRequest request)
        {
            if (string.IsNullOrEmpty(request.MemberID))
            {
                return Fail(new AccountLoadLNotify(), eError.Error_Invalid_Param);
            }

            GameAccount account = Member(request.MemberID);
            Refresh(account);

            AccountLoadLNotify notify = Ok(new AccountLoadLNotify());
            notify.Medal = account.TotalMedal();
            notify.Scores = new List<SportData>();
            foreach (eSport sport in GameAccount.Sports)
            {
                SportData score = new SportData();
                score.Sport = sport;
                score.WinScore = account.Games[sport].WinScore;
                notify.Scores.Add(score);
            }
            notify.Pebble = account.User.Pebble;
            notify.Stamina = account.Stamina;
            return notify;
        }

        private AccountSwitchNotify AccountSwitch(GameSession session, AccountSwitchRequest request)
        {
            if (string.IsNullOrEmpty(request.GuestID) || string.IsNullOrEmpty(request.SNSID)
                || (request.Selected != eAccount.Guest && request.Selected != eAccount.SNS))
            {
                return Fail(new AccountSwitchNotify(), eError.Failed_SwitchAccount);
            }

            GameAccount guest = Member(request.GuestID);
            GameAccount sns = Member(request.SNSID);
            GameAccount chosen = (eAccount.SNS == request.Selected) ? sns : guest;
            GameAccount other = (chosen == sns) ? guest : sns;

            // The chosen account carries the SNS link from now on.
            if (other != chosen && !string.IsNullOrEmpty(other.SNSID))
            {
                chosen.SNSID = other.SNSID;
                other.SNSID = string.Empty;
            }

            if (session.Account != chosen)
            {
                session.IsUidSent = false;
            }
            session.Account = chosen;
            session.IsSwitched = true;
            return Ok(new AccountSwitchNotify());
        }

        /// <summary>
        /// The account of a publisher member id; a member the server has not seen is a new player.
        /// </summary>
        private GameAccount Member(string memberId)
        {
            GameAccount account;
            if (!m_members.TryGetValue(memberId, out account))
            {
                account = CreateAccount(null, "US");
                account.MemberID = memberId;
                m_members[memberId] = account;
            }
            return account;
        }

        private PushOnOffNotify PushOnOff(GameSession session, PushOnOffRequest request)
        {
            session.Account.IsPushAd = request.IsOnOffAd;
            session.Account.IsPushNightAd = request.IsOnOffNightAd;
            session.Account.PushUpdateDate = request.UpdateDate;
            return Ok(new PushOnOffNotify());
        }

        /// <summary>
        /// The client writes the date with DateTime.ToString() in its own culture; a date this server
        /// cannot read is left out rather than failing the request.
        /// </summary>
        private static Dictionary<string, object> PushDateOrNone(Dictionary<string, object> request)
        {
            DateTime date;
            if (request.ContainsKey("U") && !DateTime.TryParse(Convert.ToString(request["U"], CultureInfo.InvariantCulture), out date))
            {
                request.Remove("U");
            }
            return request;
        }

        private FacebookRefreshNotify FacebookRefresh(GameSession session, FacebookRefreshRequest request)
        {
            GameAccount account = session.Account;
            account.SNSFriends = (null != request.FriendIDs) ? new List<string>(request.FriendIDs) : new List<string>();
            account.SNSName = request.Name ?? string.Empty;
            // Picture URLs are handed out only when they point at this machine (e.g. not the SNS's own).
            account.SNSImageUrl = (request.ImageUrl != null && request.ImageUrl.StartsWith("http://127.0.0.1")) ? request.ImageUrl : string.Empty;
            return Ok(new FacebookRefreshNotify());
        }

        private ProfileLoadNotify ProfileLoad(GameSession session, ProfileLoadRequest request)
        {
            GameAccount account = session.Account;
            ProfileLoadNotify notify = Ok(new ProfileLoadNotify());
            notify.Scores = new List<BestScore>();
            foreach (eSport sport in GameAccount.Sports)
            {
                BestScore score = new BestScore();
                score.Sport = sport;
                score.WinScore = account.Games[sport].BestScore;
                notify.Scores.Add(score);
            }
            notify.HasCountryTicket = account.User.CountryTicket > 0;
            notify.HasNicknameTicket = account.User.NicknameTicket > 0;
            return notify;
        }

        private ProfileChangeNotify ProfileChange(GameSession session, ProfileChangeRequest request)
        {
            GameAccount account = session.Account;
            UserMemberData user = account.User;
            if (null == request.Datas || 0 == request.Datas.Count)
            {
                return Fail(new ProfileChangeNotify(), eError.Error_Invalid_Param);
            }

            string nickname = user.Nickname;
            string country = user.CountryCode;
            int image = user.ImageIndex;
            foreach (ProfileData data in request.Datas)
            {
                string value = (null != data && null != data.Value) ? data.Value.Trim() : string.Empty;
                switch (null != data ? data.Type : (eProfile)0)
                {
                    case eProfile.Nickname:
                        if (0 == value.Length || m_all.Exists(x => x != account && string.Equals(x.User.Nickname, value, StringComparison.OrdinalIgnoreCase)))
                        {
                            return Fail(new ProfileChangeNotify(), eError.NotUse_Nickname);
                        }
                        nickname = value;
                        break;
                    case eProfile.Country:
                        if (null == m_tables.Find("country_code", "CountryCode2", value))
                        {
                            return Fail(new ProfileChangeNotify(), eError.Unknown_Country);
                        }
                        country = value;
                        break;
                    case eProfile.Image:
                        if (!int.TryParse(value, out image) || image < 0 || image >= m_tables.Config("Profile", "ImageIndex"))
                        {
                            return Fail(new ProfileChangeNotify(), eError.Invalid_ImageIndex);
                        }
                        break;
                    default:
                        return Fail(new ProfileChangeNotify(), eError.Unknown_Type);
                }
            }

            // A new player sets the profile for free; later a change of nickname or country takes a
            // ticket, or its price in pebbles.
            bool nicknameChanged = nickname != user.Nickname;
            bool countryChanged = country != user.CountryCode;
            int pebble = user.Pebble;
            int nicknameTicket = user.NicknameTicket;
            int countryTicket = user.CountryTicket;
            if (!account.IsNewbie)
            {
                if (nicknameChanged && !Pay(ref nicknameTicket, ref pebble, m_tables.Config("NicknameTicket", "Price")))
                {
                    return Fail(new ProfileChangeNotify(), eError.DB_Lack_Pebble);
                }
                if (countryChanged && !Pay(ref countryTicket, ref pebble, m_tables.Config("CountryTicket", "Price")))
                {
                    return Fail(new ProfileChangeNotify(), eError.DB_Lack_Pebble);
                }
            }

            user.Nickname = nickname;
            user.CountryCode = country;
            user.ImageIndex = image;
            user.Pebble = pebble;
            user.NicknameTicket = nicknameTicket;
            user.CountryTicket = countryTicket;
            account.IsNewbie = false;

            ProfileChangeNotify notify = Ok(new ProfileChangeNotify());
            notify.HasCountryTicket = user.CountryTicket > 0;
            notify.HasNicknameTicket = user.NicknameTicket > 0;
            notify.Pebble = user.Pebble;
            return notify;
        }

        private static bool Pay(ref int tickets, ref int pebble, int price)
        {
            if (tickets > 0)
            {
                --tickets;
                return true;
            }
            if (pebble >= price)
            {
                pebble -= price;
                return true;
            }
            return false;
        }
        #endregion

        #region ------------------------------------------- games
        private GameStartNotify GameStart(GameSession session, GameStartRequest request)
        {
            GameAccount account = session.Account;
            if (!account.Games.ContainsKey(request.Sport))
            {
                return Fail(new GameStartNotify(), eError.Error_Invalid_Param);
            }

            Refresh(account);
            if (account.Stamina < 1)
            {
                return Fail(new GameStartNotify(), eError.Lack_Stamina);
            }
            if (account.Stamina >= MaxStamina)
            {
                account.StaminaTime = DateTime.UtcNow;
            }
            --account.Stamina;

            GameStartNotify notify = Ok(new GameStartNotify());
            notify.UsedItems = new List<ConsumableItemData>();
            if (null != request.Items)
            {
                foreach (eConsumableItem key in request.Items)
                {
                    ConsumableItemData item = account.Item(key);
                    if (null != item && item.Amount > 0 && !notify.UsedItems.Exists(x => x.ItemKey == key))
                    {
                        --item.Amount;
                        if (0 == item.Amount)
                        {
                            item.EndTime = DateTime.UtcNow.AddSeconds(m_tables.Config("ConsumableItem", "Cooltime"));
                        }
                        notify.UsedItems.Add(CopyItem(item));
                    }
                }
            }

            account.PlayingSport = request.Sport;
            GameMemberData game = account.Games[request.Sport];

            // The opponents: the three other players whose score in this sport is nearest.
            List<GameAccount> others = m_all.FindAll(x => x != account);
            others.Sort((a, b) => Math.Abs(a.Games[request.Sport].WinScore - game.WinScore).CompareTo(Math.Abs(b.Games[request.Sport].WinScore - game.WinScore)));
            notify.Matches = new List<MatchingData>();
            for (int i = 0; i < others.Count && i < 3; ++i)
            {
                MatchingData match = new MatchingData();
                match.UID = others[i].UID;
                match.CountryCode = others[i].User.CountryCode;
                match.ImageIndex = others[i].User.ImageIndex;
                match.Nickname = others[i].User.Nickname;
                match.ProfileImageUrl = others[i].SNSImageUrl;
                match.ProfileName = others[i].SNSName;
                notify.Matches.Add(match);
            }

            notify.Stamina = account.Stamina;
            notify.MyRank = SportRanking(m_all, request.Sport).IndexOf(account) + 1;
            notify.Level = GameLevel(game.LevelPoint);
            notify.AiPoint = game.AiPoint;
            return notify;
        }

        private GameFinishNotify GameFinish(GameSession session, GameFinishRequest request)
        {
            GameAccount account = session.Account;
            eSport sport = account.PlayingSport;
            if (eSport.None == sport)
            {
                return Fail(new GameFinishNotify(), eError.Error_Invalid_Param);
            }
            account.PlayingSport = eSport.None;

            GameMemberData game = account.Games[sport];
            int rankBefore = SportRanking(m_all, sport).IndexOf(account) + 1;
            int medalPoint = MedalPoint(request.Medal);
            int scoreGain = medalPoint * ScorePerMedalPoint;

            ScoreOffset offset = new ScoreOffset();
            offset.Before = game.WinScore;
            offset.Value = scoreGain;
            game.WinScore += scoreGain;
            offset.After = game.WinScore;
            game.BestScore = Math.Max(game.BestScore, game.WinScore);

            switch (request.Medal)
            {
                case eMedal.Gold: ++game.Medal.Gold; break;
                case eMedal.Silver: ++game.Medal.Silver; break;
                case eMedal.Bronze: ++game.Medal.Bronze; break;
            }
            game.MedalPoint += medalPoint;
            if (!float.IsNaN(request.AiPoint) && !float.IsInfinity(request.AiPoint))
            {
                game.AiPoint = request.AiPoint;
            }

            // The difficulty level follows the level points: a medal adds its score, no medal takes some off.
            GameLevelOffset levelOffset = new GameLevelOffset();
            levelOffset.Before = GameLevel(game.LevelPoint);
            game.LevelPoint = Math.Max(0, game.LevelPoint + (eMedal.None == request.Medal ? -LevelPointLoss : scoreGain));
            levelOffset.After = GameLevel(game.LevelPoint);
            levelOffset.Value = levelOffset.After - levelOffset.Before;

            // The equipment gathers the same points and goes up a level when they reach the next level's mark.
            EquipData equip = account.Equips[sport];
            equip.Point += scoreGain;
            Dictionary<string, string> next = NextEquipLevel(equip);
            bool isEquipLevelUp = null != next && equip.Point >= ServerTables.Int(next, "LevelUpPoint");
            if (isEquipLevelUp)
            {
                ++equip.Level;
                equip.Point = 0;
            }

            GameFinishNotify notify = Ok(new GameFinishNotify());
            List<GameAccount> ranking = SportRanking(m_all, sport);
            int rankAfter = ranking.IndexOf(account) + 1;
            notify.IsRiseRank = rankAfter < rankBefore && rankAfter < ranking.Count;
            if (notify.IsRiseRank)
            {
                notify.MyRank = RankSportOf(account, sport, rankAfter, true);
                notify.BelowRank = RankSportOf(ranking[rankAfter], sport, rankAfter + 1, false);
            }
            notify.Offset = offset;
            notify.Medal = SimpleMedalOf(account);
            notify.IsEquipLevelUp = isEquipLevelUp;
            notify.Equip = CopyEquip(equip);
            notify.GameLevelOffset = levelOffset;
            return notify;
        }

        private EquipLevelUpNotify EquipLevelUp(GameSession session, EquipLevelUpRequest request)
        {
            GameAccount account = session.Account;
            EquipData equip;
            if (!account.Equips.TryGetValue(request.SportKey, out equip))
            {
                return Fail(new EquipLevelUpNotify(), eError.NotFound_Equip);
            }
            Dictionary<string, string> next = NextEquipLevel(equip);
            if (null == next)
            {
                return Fail(new EquipLevelUpNotify(), eError.MaxLevel_Equip);
            }

            // The price the client shows: the level's cost, less the share of it the points already earned.
            int cost = ServerTables.Int(next, "LevelUpCost");
            int levelUpPoint = ServerTables.Int(next, "LevelUpPoint");
            float discount = (levelUpPoint > 0) ? cost * ((float)equip.Point / levelUpPoint) : 0f;
            if (discount > 0f && discount < 1f)
            {
                discount = 1f;
            }
            cost = Math.Max(0, cost - (int)Math.Round(discount));
            if (account.User.Pebble < cost)
            {
                return Fail(new EquipLevelUpNotify(), eError.DB_Lack_Pebble);
            }

            account.User.Pebble -= cost;
            ++equip.Level;
            equip.Point = 0;

            EquipLevelUpNotify notify = Ok(new EquipLevelUpNotify());
            notify.Equip = CopyEquip(equip);
            return notify;
        }

        private ConsumableItemPurchaseNotify ConsumableItemPurchase(GameSession session, ConsumableItemPurchaseRequest request)
        {
            GameAccount account = session.Account;
            ConsumableItemData item = account.Item(request.ItemKey);
            Dictionary<string, string> row = m_tables.Find("consumableitem", "ItemKey", ((int)request.ItemKey).ToString());
            if (null == item || null == row)
            {
                return Fail(new ConsumableItemPurchaseNotify(), eError.NotFound_ConsumableItem);
            }

            Refresh(account);
            ConsumableItemPurchaseNotify notify;
            int cost = ServerTables.Int(row, "BuyCost");
            if (account.User.Pebble < cost)
            {
                notify = Fail(new ConsumableItemPurchaseNotify(), eError.DB_Lack_Pebble);
            }
            else
            {
                account.User.Pebble -= cost;
                ++item.Amount;
                item.RemainTimeTS = 0;
                notify = Ok(new ConsumableItemPurchaseNotify());
            }
            // The client reads the item even from a failed answer.
            notify.Item = CopyItem(item);
            return notify;
        }
        #endregion

        #region ------------------------------------------- rankings
        private List<GameAccount> Group(GameAccount account, string group)
        {
            switch (group)
            {
                case "Country":
                    return m_all.FindAll(x => x.User.CountryCode == account.User.CountryCode);
                case "Friend":
                    return m_all.FindAll(x => x == account || (!string.IsNullOrEmpty(x.SNSID) && account.SNSFriends.Contains(x.SNSID)));
                default:
                    return new List<GameAccount>(m_all);
            }
        }

        private static List<GameAccount> MedalRanking(List<GameAccount> group)
        {
            List<GameAccount> ranking = new List<GameAccount>(group);
            ranking.Sort((a, b) => (b.TotalMedalPoint() != a.TotalMedalPoint()) ? b.TotalMedalPoint().CompareTo(a.TotalMedalPoint()) : a.UID.CompareTo(b.UID));
            return ranking;
        }

        private static List<GameAccount> SportRanking(List<GameAccount> group, eSport sport)
        {
            List<GameAccount> ranking = new List<GameAccount>(group);
            ranking.Sort((a, b) => (b.Games[sport].WinScore != a.Games[sport].WinScore) ? b.Games[sport].WinScore.CompareTo(a.Games[sport].WinScore) : a.UID.CompareTo(b.UID));
            return ranking;
        }

        private T RankMedal<T>(T notify, GameAccount account, List<GameAccount> group, Action<T, int, List<RankMedal>, RankMedal> fill) where T : BaseNotify
        {
            List<GameAccount> ranking = MedalRanking(group);
            List<RankMedal> ranks = new List<RankMedal>();
            int size = m_tables.Config("Group", "Size");
            for (int i = 0; i < ranking.Count && i < size; ++i)
            {
                ranks.Add(RankMedalOf(ranking[i], i + 1, ranking[i] == account));
            }
            fill(Ok(notify), RankingEndSeconds(), ranks, RankMedalOf(account, ranking.IndexOf(account) + 1, true));
            return notify;
        }

        private T RankSport<T>(T notify, GameAccount account, eSport sport, List<GameAccount> group, Action<T, int, List<RankSport>, RankSport> fill) where T : BaseNotify
        {
            if (!account.Games.ContainsKey(sport))
            {
                return Fail(notify, eError.Error_Invalid_Param);
            }
            List<GameAccount> ranking = SportRanking(group, sport);
            List<RankSport> ranks = new List<RankSport>();
            int size = m_tables.Config("Group", "Size");
            for (int i = 0; i < ranking.Count && i < size; ++i)
            {
                ranks.Add(RankSportOf(ranking[i], sport, i + 1, ranking[i] == account));
            }
            fill(Ok(notify), RankingEndSeconds(), ranks, RankSportOf(account, sport, ranking.IndexOf(account) + 1, true));
            return notify;
        }

        private RankResultNotify RankResult(GameSession session, RankResultRequest request)
        {
            GameAccount account = session.Account;
            account.HasRankResult = false;
            RankResultNotify notify = Ok(new RankResultNotify());
            notify.RankResult = account.LastWeek ?? WeekResult(account, m_rankingSeason);
            return notify;
        }

        /// <summary>
        /// The player's medals, medal rank and per-sport ranks and scores in the week so far.
        /// </summary>
        private RankResult WeekResult(GameAccount account, int season)
        {
            RankResult result = new RankResult();
            result.UID = account.UID;
            result.Season = season;
            result.Medal = SimpleMedalOf(account);
            result.Sports = new List<SimpleSport>();
            foreach (eSport sport in GameAccount.Sports)
            {
                SimpleSport simple = new SimpleSport();
                simple.UID = account.UID;
                simple.Sport = sport;
                simple.Rank = SportRanking(m_all, sport).IndexOf(account) + 1;
                simple.WinScore = account.Games[sport].WinScore;
                result.Sports.Add(simple);
            }
            return result;
        }

        /// <summary>
        /// Once the ranking week has ended (bt_ranking), the first request closes it: each player ranked in
        /// it (with medal points or a score) keeps the week's result for RankResult and is told so at the
        /// next login ("IR"); the new week's medals, medal points and scores start from zero (the best
        /// scores and levels stay).
        /// </summary>
        private void CloseRankingWeek()
        {
            if (DateTime.Now < m_rankingEnd)
            {
                return;
            }
            List<GameAccount> ranked = m_all.FindAll(x => x.TotalMedalPoint() > 0 || Array.Exists(GameAccount.Sports, y => x.Games[y].WinScore > 0));
            // All results first: each rank reads the other players' scores of the closed week.
            List<RankResult> results = ranked.ConvertAll(x => WeekResult(x, m_rankingSeason));
            for (int i = 0; i < ranked.Count; i++)
            {
                ranked[i].LastWeek = results[i];
                ranked[i].HasRankResult = true;
                foreach (GameMemberData game in ranked[i].Games.Values)
                {
                    game.Medal = new MedalData();
                    game.MedalPoint = 0;
                    game.WinScore = 0;
                }
            }
            m_rankingEnd = RankingPeriodEnd(out m_rankingSeason);
        }

        private static void FillBaseRank(BaseRank rank, GameAccount account, int position, bool isMine)
        {
            rank.UID = account.UID;
            rank.Rank = position;
            rank.CountryCode = account.User.CountryCode;
            rank.ImageIndex = account.User.ImageIndex;
            rank.Nickname = account.User.Nickname;
            rank.ProfileImageUrl = account.SNSImageUrl;
            rank.ProfileName = account.SNSName;
            rank.IsMyRank = isMine;
        }

        private static RankMedal RankMedalOf(GameAccount account, int position, bool isMine)
        {
            RankMedal rank = new RankMedal();
            FillBaseRank(rank, account, position, isMine);
            rank.Point = account.TotalMedalPoint();
            rank.Medal = account.TotalMedal();
            return rank;
        }

        private static RankSport RankSportOf(GameAccount account, eSport sport, int position, bool isMine)
        {
            RankSport rank = new RankSport();
            FillBaseRank(rank, account, position, isMine);
            rank.Sport = sport;
            rank.WinScore = account.Games[sport].WinScore;
            return rank;
        }

        private SimpleMedal SimpleMedalOf(GameAccount account)
        {
            SimpleMedal medal = new SimpleMedal();
            medal.UID = account.UID;
            medal.Rank = MedalRanking(m_all).IndexOf(account) + 1;
            medal.Medal = account.TotalMedal();
            medal.Point = account.TotalMedalPoint();
            return medal;
        }

        /// <summary>
        /// The ranking weeks of bt_ranking: from BaseDate, one period of NextValue NextType after another.
        /// </summary>
        private DateTime RankingPeriodEnd(out int season)
        {
            Dictionary<string, string> row = m_tables.Rows("ranking")[0];
            DateTime end = DateTime.Parse(row["BaseDate"], CultureInfo.InvariantCulture);
            int value = Math.Max(1, ServerTables.Int(row, "NextValue"));
            DateTime now = DateTime.Now;
            season = 0;
            while (end <= now)
            {
                switch (row["NextType"])
                {
                    case "Month": end = end.AddMonths(value); break;
                    case "Hour": end = end.AddHours(value); break;
                    case "Min": end = end.AddMinutes(value); break;
                    default: end = end.AddDays(value); break;
                }
                ++season;
            }
            return end;
        }

        private int RankingEndSeconds()
        {
            return (int)Math.Ceiling((m_rankingEnd - DateTime.Now).TotalSeconds);
        }
        #endregion

        #region ------------------------------------------- shop, mail and rewards
        private ShopPurchaseStartNotify ShopPurchaseStart(GameSession session, ShopPurchaseStartRequest request)
        {
            if (null == Shop(request.ShopID))
            {
                return Fail(new ShopPurchaseStartNotify(), eError.NotFound_ShopInfo);
            }
            session.Account.PendingShopID = request.ShopID;
            return Ok(new ShopPurchaseStartNotify());
        }

        /// <summary>
        /// A store purchase the client reports paid: its item comes by mail, once per purchase token.
        /// </summary>
        private ShopPurchaseEndNotify ShopPurchaseEnd(GameSession session, ShopPurchaseEndRequest request)
        {
            GameAccount account = session.Account;
            Dictionary<string, string> shop = Shop(request.ShopID);
            if (null == shop)
            {
                return Fail(new ShopPurchaseEndNotify(), eError.NotFound_ShopInfo);
            }
            if (null == request.PurchaseInfo || string.IsNullOrEmpty(request.PurchaseInfo.PurchaseToken))
            {
                return Fail(new ShopPurchaseEndNotify(), eError.NotExists_Receipt);
            }
            if (account.PurchaseTokens.Contains(request.PurchaseInfo.PurchaseToken))
            {
                return Fail(new ShopPurchaseEndNotify(), eError.DB_Exists_Purchase);
            }

            account.PurchaseTokens.Add(request.PurchaseInfo.PurchaseToken);
            account.PendingShopID = 0;
            AddMail(account, null, eMailTab.System, eMailType.Shop, (eItemType)ServerTables.Int(shop, "ItemType"), ServerTables.Int(shop, "ItemKey"), ServerTables.Int(shop, "Amount"));
            return Ok(new ShopPurchaseEndNotify());
        }

        /// <summary>
        /// A shop item bought with pebbles; it comes by mail.
        /// </summary>
        private ShopPurchaseNotify ShopPurchase(GameSession session, ShopPurchaseRequest request)
        {
            GameAccount account = session.Account;
            Dictionary<string, string> shop = Shop(request.ShopID);
            if (null == shop)
            {
                return Fail(new ShopPurchaseNotify(), eError.NotFound_ShopInfo);
            }
            int price = ServerTables.Int(shop, "Price");
            if (account.User.Pebble < price)
            {
                return Fail(new ShopPurchaseNotify(), eError.DB_Lack_Pebble);
            }

            account.User.Pebble -= price;
            AddMail(account, null, eMailTab.System, eMailType.Shop, (eItemType)ServerTables.Int(shop, "ItemType"), ServerTables.Int(shop, "ItemKey"), ServerTables.Int(shop, "Amount"));
            return Ok(new ShopPurchaseNotify());
        }

        private MailboxLoadNotify MailboxLoad(GameSession session, MailboxLoadRequest request)
        {
            GameAccount account = session.Account;
            Refresh(account);
            foreach (MailboxMemberData mail in account.Mails)
            {
                mail.ExpireTimeTS = Seconds(mail.ExpireTime);
            }

            MailboxLoadNotify notify = Ok(new MailboxLoadNotify());
            notify.MailList = new List<MailboxMemberData>(account.Mails);
            return notify;
        }

        /// <summary>
        /// Receives the listed mails: their items are added (a demand gives nothing) and the mails go.
        /// </summary>
        private MailboxReceiveNotify MailboxReceive(GameSession session, MailboxReceiveRequest request)
        {
            GameAccount account = session.Account;
            if (null == request.MailList)
            {
                return Fail(new MailboxReceiveNotify(), eError.Error_Invalid_Param);
            }

            Refresh(account);
            foreach (long mailNo in request.MailList)
            {
                MailboxMemberData mail = account.Mails.Find(x => x.MailNo == mailNo);
                if (null == mail)
                {
                    continue;
                }
                if (eMailType.Demand != mail.Type)
                {
                    Give(account, mail.ItemType, mail.ItemKey, mail.Amount);
                }
                account.Mails.Remove(mail);
            }
            return Ok(new MailboxReceiveNotify());
        }

        /// <summary>
        /// One draw from bt_reward_center, weighted by Distribution, sent by mail; then the cooldown runs.
        /// </summary>
        private RewardCenterNotify RewardCenter(GameSession session, RewardCenterRequest request)
        {
            GameAccount account = session.Account;
            if (DateTime.UtcNow < account.User.RewardCenterCooltime)
            {
                return Fail(new RewardCenterNotify(), eError.Left_RewardCenter_Cooltime);
            }

            List<Dictionary<string, string>> rows = m_tables.Rows("reward_center");
            int total = 0;
            foreach (Dictionary<string, string> row in rows)
            {
                total += ServerTables.Int(row, "Distribution");
            }
            int draw = m_random.Next(total);
            Dictionary<string, string> won = rows[rows.Count - 1];
            foreach (Dictionary<string, string> row in rows)
            {
                draw -= ServerTables.Int(row, "Distribution");
                if (draw < 0)
                {
                    won = row;
                    break;
                }
            }

            ItemInfo item = new ItemInfo();
            item.Type = (eItemType)ServerTables.Int(won, "ItemType");
            item.Key = ServerTables.Int(won, "ItemKey");
            item.Value = ServerTables.Int(won, "Amount");
            AddMail(account, null, eMailTab.System, eMailType.Ad, item.Type, item.Key, item.Value);
            account.User.RewardCenterCooltime = DateTime.UtcNow.AddSeconds(m_tables.Config("RewardCenter", "Cooltime"));

            RewardCenterNotify notify = Ok(new RewardCenterNotify());
            notify.ReceivedItem = item;
            return notify;
        }

        /// <summary>
        /// A stamina gift or demand to SNS friends (by SNS user id), as a mail to each friend who plays.
        /// </summary>
        private T SendStaminaMail<T>(T notify, GameAccount account, List<long> friends, eMailType type) where T : BaseNotify
        {
            if (null == friends || 0 == friends.Count)
            {
                return Fail(notify, eError.Error_Invalid_Param);
            }

            int sent = 0;
            foreach (long friend in friends)
            {
                GameAccount target = m_all.Find(x => x != account && x.SNSID == friend.ToString());
                if (null != target)
                {
                    AddMail(target, account, eMailTab.Friend, type, eItemType.Stamina, 0, 1);
                    ++sent;
                }
            }
            return (0 < sent) ? Ok(notify) : Fail(notify, eError.NotFound_Friend);
        }

        /// <summary>
        /// Puts a mail in the player's mailbox (from another player, or from the game when from is null).
        /// </summary>
        public void AddMail(GameAccount to, GameAccount from, eMailTab tab, eMailType type, eItemType itemType, int itemKey, int amount)
        {
            MailboxMemberData mail = new MailboxMemberData();
            mail.MailNo = m_nextMailNo++;
            mail.Category = tab;
            mail.Type = type;
            mail.ToUID = to.UID;
            mail.FromUID = (null != from) ? from.UID : 0;
            mail.FromImageIndex = (null != from) ? from.User.ImageIndex : 0;
            mail.FromNickname = (null != from) ? from.User.Nickname : string.Empty;
            mail.FromProfileImageUrl = (null != from) ? from.SNSImageUrl : string.Empty;
            mail.FromProfileName = (null != from) ? from.SNSName : string.Empty;
            mail.Details = string.Empty;
            mail.ItemType = itemType;
            mail.ItemKey = itemKey;
            mail.Amount = amount;
            mail.RegDate = DateTime.UtcNow;
            mail.ExpireTime = mail.RegDate.AddDays(MailDays);
            to.Mails.Add(mail);
        }

        private void Give(GameAccount account, eItemType type, int key, int amount)
        {
            switch (type)
            {
                case eItemType.Stamina:
                    if (account.Stamina >= MaxStamina)
                    {
                        account.StaminaTime = DateTime.UtcNow;
                    }
                    account.Stamina += amount;
                    break;
                case eItemType.Cash:
                    account.User.Pebble += amount;
                    break;
                case eItemType.Package:
                    foreach (Dictionary<string, string> row in m_tables.Rows("shop_package"))
                    {
                        if (ServerTables.Int(row, "PackageID") == key)
                        {
                            Give(account, (eItemType)ServerTables.Int(row, "ItemType"), key, ServerTables.Int(row, "Amount"));
                        }
                    }
                    break;
                case eItemType.CountryTicket:
                    account.User.CountryTicket += amount;
                    break;
                case eItemType.NicknameTicket:
                    account.User.NicknameTicket += amount;
                    break;
                case eItemType.ChanceUp:
                    account.Item(eConsumableItem.ChanceUp).Amount += amount;
                    break;
                case eItemType.ChanceStart:
                    account.Item(eConsumableItem.ChanceStart).Amount += amount;
                    break;
            }
        }

        private Dictionary<string, string> Shop(int shopId)
        {
            return m_tables.Find("shop", "ShopID", shopId.ToString());
        }
        #endregion

        #region ------------------------------------------- state helpers
        /// <summary>
        /// Brings time-driven state up to now: stamina regenerates one point per RecoveryTime up to the
        /// maximum, a used-up consumable item comes back once its cooldown has passed, and old mail expires.
        /// </summary>
        private void Refresh(GameAccount account)
        {
            DateTime now = DateTime.UtcNow;
            account.Mails.RemoveAll(x => x.ExpireTime <= now);
            int max = MaxStamina;
            int recovery = Math.Max(1, m_tables.Config("Stamina", "RecoveryTime"));
            if (account.Stamina >= max)
            {
                account.StaminaTime = now;
            }
            else
            {
                int points = (int)((now - account.StaminaTime).TotalSeconds / recovery);
                if (points > 0)
                {
                    account.Stamina = Math.Min(max, account.Stamina + points);
                    account.StaminaTime = (account.Stamina >= max) ? now : account.StaminaTime.AddSeconds(points * recovery);
                }
            }

            foreach (ConsumableItemData item in account.Items)
            {
                if (item.Amount <= 0 && item.EndTime <= now)
                {
                    item.Amount = 1;
                }
                item.RemainTimeTS = (item.Amount <= 0) ? Seconds(item.EndTime) : 0;
            }
        }

        private int RemainStaminaSeconds(GameAccount account)
        {
            if (account.Stamina >= MaxStamina)
            {
                return 0;
            }
            return Seconds(account.StaminaTime.AddSeconds(m_tables.Config("Stamina", "RecoveryTime")));
        }

        /// <summary>
        /// Whole seconds from now until the given time, at least 0.
        /// </summary>
        private static int Seconds(DateTime until)
        {
            return Math.Max(0, (int)Math.Ceiling((until - DateTime.UtcNow).TotalSeconds));
        }

        private byte GameLevel(int levelPoint)
        {
            byte level = 1;
            foreach (Dictionary<string, string> row in m_tables.Rows("difficult_level"))
            {
                if (levelPoint >= ServerTables.Int(row, "Start"))
                {
                    level = (byte)Math.Max(level, ServerTables.Int(row, "Level"));
                }
            }
            return level;
        }

        private int MedalPoint(eMedal medal)
        {
            Dictionary<string, string> row = (eMedal.None == medal) ? null : m_tables.Find("medal_point", "Type", medal.ToString());
            return (null != row) ? ServerTables.Int(row, "Value") : 0;
        }

        private Dictionary<string, string> NextEquipLevel(EquipData equip)
        {
            if (equip.Level >= m_tables.Config("Equip", "MaxLevel"))
            {
                return null;
            }
            return m_tables.Find("equip", "SportKey", ((int)equip.SportKey).ToString(), "Level", (equip.Level + 1).ToString());
        }

        private string Country2(string country3)
        {
            Dictionary<string, string> row = string.IsNullOrEmpty(country3) ? null : m_tables.Find("country_code", "CountryCode3", country3);
            return (null != row) ? row["CountryCode2"] : "US";
        }

        private static ConsumableItemData CopyItem(ConsumableItemData item)
        {
            ConsumableItemData copy = new ConsumableItemData();
            copy.ItemKey = item.ItemKey;
            copy.Amount = item.Amount;
            copy.RemainTimeTS = item.RemainTimeTS;
            copy.EndTime = item.EndTime;
            return copy;
        }

        private static EquipData CopyEquip(EquipData equip)
        {
            EquipData copy = new EquipData();
            copy.SportKey = equip.SportKey;
            copy.Level = equip.Level;
            copy.Point = equip.Point;
            return copy;
        }
        #endregion
    }
}
