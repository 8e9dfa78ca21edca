/*
 * The request bundles an access token, device, region, object text and an int feed number under
 * single-letter keys. The notify declares no fields.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	public class LINETimelineRequest : BaseRequest
	{
		[JsonProperty("T")] public string AccessToken;
		[JsonProperty("D")] public string Device;
		[JsonProperty("R")] public string Region;
		[JsonProperty("O")] public string ObjectText;
		[JsonProperty("F")] public int FeedNo;
	}

	public class LINETimelineNotify : BaseNotify
	{
	}
}
