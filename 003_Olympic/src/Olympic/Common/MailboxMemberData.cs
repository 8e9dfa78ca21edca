/*
 * Holds one mail entry: its number, tab, type, sender display data, details, and an attached item
 * with its amount and expiry.
 */
using System;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	[ProtocolMember]
	public class MailboxMemberData
	{
		[JsonProperty("M")] public long MailNo;
		[JsonProperty("C")] public eMailTab Category;
		[JsonProperty("T")] public eMailType Type;
		/// <summary>
		/// ToUID and FromUID are JsonIgnore, so the JSON carries only the sender's image index,
		/// nickname and profile fields.
		/// </summary>
		[JsonIgnore] public long ToUID;
		[JsonIgnore] public long FromUID;
		[JsonProperty("II")] public int FromImageIndex;
		[JsonProperty("NK")] public string FromNickname;
		[JsonProperty("PI")] public string FromProfileImageUrl;
		[JsonProperty("PN")] public string FromProfileName;
		[JsonProperty("D")] public string Details;
		[JsonProperty("IT")] public eItemType ItemType;
		[JsonProperty("IK")] public int ItemKey;
		[JsonProperty("IA")] public int Amount;
		/// <summary>
		/// Expiry goes over the wire as the int ExpireTimeTS; the DateTime ExpireTime and RegDate
		/// are left out.
		/// </summary>
		[JsonProperty("E")] public int ExpireTimeTS;
		[JsonIgnore]public DateTime ExpireTime;
		[JsonIgnore] public DateTime RegDate;
	}
}
