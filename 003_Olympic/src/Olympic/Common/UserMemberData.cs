/*
 * Pebbles, country code, image index, nickname and ticket counts are serialized under short keys.
 * UID and RewardCenterCooltime are JsonIgnore, so they are left out of the JSON.
 */
using System;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	[ProtocolMember]
	public class UserMemberData
	{
		[JsonIgnore] public long UID;
		[JsonProperty("P")] public int Pebble;
		[JsonProperty("C")] public string CountryCode;
		[JsonProperty("I")] public int ImageIndex;
		[JsonProperty("N")] public string Nickname;
		[JsonProperty("CT")] public int CountryTicket;
		[JsonProperty("NT")] public int NicknameTicket;
		[JsonIgnore] public DateTime RewardCenterCooltime;
	}
}
