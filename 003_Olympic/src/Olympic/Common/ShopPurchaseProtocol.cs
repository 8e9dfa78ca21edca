/*
 * Holds three request/notify pairs for shop purchases, each request keyed by an int shop ID. All
 * three notifies are empty.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	public class ShopPurchaseRequest : BaseRequest
	{
		[JsonProperty("S")] public int ShopID;
	}

	public class ShopPurchaseNotify : BaseNotify
	{
	}

	/// <summary>
	/// Only the end request carries more than the shop ID: an access token, PurchaseData, an IsLine
	/// flag and a region string.
	/// </summary>
	public class ShopPurchaseEndRequest : BaseRequest
	{
		[JsonProperty("A")] public string AccessToken;
		[JsonProperty("P")] public PurchaseData PurchaseInfo;
		[JsonProperty("S")] public int ShopID;
		[JsonProperty("IL")] public bool IsLine;
		[JsonProperty("RG")] public string Region;
	}

	public class ShopPurchaseEndNotify : BaseNotify
	{
	}

	public class ShopPurchaseStartRequest : BaseRequest
	{
		[JsonProperty("S")] public int ShopID;
	}

	public class ShopPurchaseStartNotify : BaseNotify
	{
	}
}
