/*
 * A start request names a sport, a friend source and the items to use. Its notify returns matches,
 * stamina, rank, level, used items and a float AI point.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	public class GameStartRequest : BaseRequest
	{
		[JsonProperty("S")] public eSport Sport;
		[JsonProperty("F")] public eFriend Friend;
		/// <summary>
		/// The request sends only item keys, while the notify's UsedItems returns full
		/// ConsumableItemData entries.
		/// </summary>
		[JsonProperty("C")] public List<eConsumableItem> Items;
	}

	public class GameStartNotify : BaseNotify
	{
		[JsonProperty("M")] public List<MatchingData> Matches;
		[JsonProperty("S")] public int Stamina;
		[JsonProperty("R")] public int MyRank;
		[JsonProperty("L")] public byte Level;
		[JsonProperty("U")] public List<ConsumableItemData> UsedItems;
		[JsonProperty("A")] public float AiPoint;
	}
}
