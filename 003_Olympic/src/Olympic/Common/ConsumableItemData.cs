/*
 * Describes a consumable item's key, amount and remaining time. EndTime is JsonIgnore, so it is
 * never serialized.
 */
using System;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	[ProtocolMember]
	public class ConsumableItemData
	{
		[JsonProperty("K")] public eConsumableItem ItemKey;
		[JsonProperty("A")] public int Amount;
		[JsonProperty("R")] public int RemainTimeTS;
		[JsonIgnore] public DateTime EndTime;
	}
}
