/*
 * Holds two request/notify pairs. The first notify carries an image URL and a download URL, and
 * the reward pair declares no fields.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	public class CrossPromotionRequest : BaseRequest
	{
	}

	public class CrossPromotionNotify : BaseNotify
	{
		[JsonProperty("I")] public string ImageUrl;
		[JsonProperty("D")] public string DownloadUrl;
	}

	public class CrossPromotionRewardRequest : BaseRequest
	{
	}

	public class CrossPromotionRewardNotify : BaseNotify
	{
	}
}
