/*
 * The request selects an eFriend value, and the notify returns one RankResult under "R".
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	public class RankResultRequest : BaseRequest
	{
		[JsonProperty("F")] public eFriend Friend;
	}

	public class RankResultNotify : BaseNotify
	{
		[JsonProperty("R")] public RankResult RankResult;
	}
}
