/*
 * Pairs an empty request with a notify holding one ItemInfo under "R".
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	public class RewardCenterRequest : BaseRequest
	{
	}

	public class RewardCenterNotify : BaseNotify
	{
		[JsonProperty("R")] public ItemInfo ReceivedItem;
	}
}
