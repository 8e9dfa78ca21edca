/*
 * The request carries the store, OS, language, device, version, friend source, access token and
 * SNS ID. Its notify is the widest in these files: profile basics, stamina and pebble counts,
 * timer stamps, a medal summary, state flags, item, equip and game-level lists, and review and
 * promotion fields.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	public class SynchronizationRequest : BaseRequest
	{
		[JsonProperty("S")] public eStore Store;
		[JsonProperty("O")] public eOS OSType;
		[JsonProperty("L")] public string LanguageCode;
		[JsonProperty("D")] public string DeviceID;
		[JsonProperty("V")] public string Version;
		[JsonProperty("FD")] public eFriend Friend;
		[JsonProperty("A")] public string AccessToken;
		[JsonProperty("F")] public string SNSID;
	}

	public class SynchronizationNotify : BaseNotify
	{
		[JsonProperty("CC")]
		public string CountryCode;

		[JsonProperty("II")]
		public int ImageIndex;

		[JsonProperty("NK")]
		public string Nickname;

		[JsonProperty("ST")]
		public int Stamina;

		[JsonProperty("RST")]
		public int RemainStaminaTimeTS;

		[JsonProperty("PB")]
		public int Pebble;

		/// <summary>
		/// This stamp is a long, while RemainStaminaTimeTS and the other TS fields in these files
		/// are ints.
		/// </summary>
		[JsonProperty("RC")]
		public long RemainRewardCenterTimeTS;

		[JsonProperty("ME")]
		public SimpleMedal Medal;

		[JsonProperty("IR")]
		public bool IsResult;

		[JsonProperty("IM")]
		public bool IsMail;

		[JsonProperty("N")]
		public bool IsNewbie;

		[JsonProperty("C")]
		public List<ConsumableItemData> Items;

		[JsonProperty("E")]
		public List<EquipData> Equips;

		[JsonProperty("IE")]
		public bool IsDoubleEvent;

		[JsonProperty("CBI")]
		public string CountryByIP;

		[JsonProperty("GL")]
		public List<GameLevelData> GameLevels;

		[JsonProperty("IRS")]
		public bool IsReviewServer;

		[JsonProperty("RU")]
		public string ClientReviewUrl;

		/// <summary>
		/// Keys here mix one to three letters, and each must stay unique within the class. For
		/// example, "C" for Items sits beside "CC" and "CBI", and "IL" beside "I"-prefixed keys.
		/// </summary>
		[JsonProperty("IL")]
		public bool IsLowVersion;
		[JsonProperty("PI")]
		public string PromotionImageUrl;
		[JsonProperty("PD")]
		public string PromotionDownloadUrl;
		[JsonProperty("IP")]
		public bool IsPromotionReward;
	}
}
