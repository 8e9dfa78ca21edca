/*
 * The request names one consumable item by key, and the notify carries one ConsumableItemData
 * under "C".
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	public class ConsumableItemPurchaseRequest : BaseRequest
	{
		[JsonProperty("K")] public eConsumableItem ItemKey;
	}

	public class ConsumableItemPurchaseNotify : BaseNotify
	{
		[JsonProperty("C")] public ConsumableItemData Item;
	}
}
