// Part of the game server stand-in (not the real server): one player's state, kept in memory for as
// long as the server runs, in the game's own server-side record classes (UserMemberData, GameMemberData,
// EquipData, ConsumableItemData, MailboxMemberData). GameCommands keys it by access token.
using System;
using System.Collections.Generic;
using Olympic.Common;

namespace Olympic.Server
{
    public class GameAccount
    {
        public static readonly eSport[] Sports =
        {
            eSport.Skeet, eSport.Football, eSport.Tennis, eSport.Archery, eSport.TableTennis, eSport.Basketball,
        };

        public long UID;

        /// <summary>
        /// The publisher's member id, once known (LinkMember, AccountLoad, AccountSwitch).
        /// </summary>
        public string MemberID = string.Empty;

        /// <summary>
        /// Nickname, country (two letters), portrait, pebbles, change tickets and the reward-centre
        /// cooldown.
        /// </summary>
        public UserMemberData User = new UserMemberData();

        public bool IsNewbie = true;

        /// <summary>
        /// A blocked account's login is refused with Block_User.
        /// </summary>
        public bool IsBlocked = false;

        /// <summary>
        /// A ranking result waits to be shown (Synchronization "IR"); RankResult clears it.
        /// </summary>
        public bool HasRankResult = false;

        /// <summary>
        /// The player's result in the last ranking week that closed with the player ranked; RankResult
        /// gives it.
        /// </summary>
        public RankResult LastWeek;

        /// <summary>
        /// Stamina and the time the next point started to regenerate from.
        /// </summary>
        public int Stamina;
        public DateTime StaminaTime = DateTime.UtcNow;

        /// <summary>
        /// Per sport: win score, best score, level points, medals, medal points and the AI point.
        /// </summary>
        public readonly Dictionary<eSport, GameMemberData> Games = new Dictionary<eSport, GameMemberData>();
        public readonly Dictionary<eSport, EquipData> Equips = new Dictionary<eSport, EquipData>();

        /// <summary>
        /// The consumable items (ChanceUp, ChanceStart); EndTime is when a used-up item is given again.
        /// </summary>
        public readonly List<ConsumableItemData> Items = new List<ConsumableItemData>();
        public readonly List<MailboxMemberData> Mails = new List<MailboxMemberData>();

        // The last login's request.
        public string DeviceID;
        public string LanguageCode;
        public string Version;
        public eOS OSType;
        public eStore Store;

        /// <summary>
        /// The SNS (Facebook) user id, name, picture and app-installed friends.
        /// </summary>
        public string SNSID = string.Empty;
        public string SNSName = string.Empty;
        public string SNSImageUrl = string.Empty;
        public List<string> SNSFriends = new List<string>();

        public bool IsPushAd;
        public bool IsPushNightAd;
        public DateTime PushUpdateDate;

        /// <summary>
        /// The sport of the game started last (GameFinish does not name it).
        /// </summary>
        public eSport PlayingSport = eSport.None;
        public int PendingShopID;
        public readonly List<string> PurchaseTokens = new List<string>();
        public bool IsPromotionReward;

        public GameAccount(long uid, int stamina, int pebble, string country2)
        {
            UID = uid;
            Stamina = stamina;
            User.UID = uid;
            User.Pebble = pebble;
            User.CountryCode = country2;
            User.Nickname = "Player" + uid;
            User.RewardCenterCooltime = DateTime.UtcNow;

            foreach (eSport sport in Sports)
            {
                GameMemberData game = new GameMemberData();
                game.UID = uid;
                game.Sport = sport;
                game.Medal = new MedalData();
                game.AiPoint = 0.5f;
                Games[sport] = game;

                EquipData equip = new EquipData();
                equip.SportKey = sport;
                equip.Level = 1;
                Equips[sport] = equip;
            }

            foreach (eConsumableItem key in new eConsumableItem[] { eConsumableItem.ChanceUp, eConsumableItem.ChanceStart })
            {
                ConsumableItemData item = new ConsumableItemData();
                item.ItemKey = key;
                item.EndTime = DateTime.UtcNow;
                Items.Add(item);
            }
        }

        public ConsumableItemData Item(eConsumableItem key)
        {
            return Items.Find(x => x.ItemKey == key);
        }

        public MedalData TotalMedal()
        {
            MedalData total = new MedalData();
            foreach (GameMemberData game in Games.Values)
            {
                total.Gold += game.Medal.Gold;
                total.Silver += game.Medal.Silver;
                total.Bronze += game.Medal.Bronze;
            }
            return total;
        }

        public long TotalMedalPoint()
        {
            long point = 0;
            foreach (GameMemberData game in Games.Values)
            {
                point += game.MedalPoint;
            }
            return point;
        }
    }
}
