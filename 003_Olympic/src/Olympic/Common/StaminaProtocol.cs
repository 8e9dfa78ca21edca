/*
 * Demand and gift requests each send friend IDs as long values under "F", whereas the Facebook and
 * LINE refresh requests send string IDs. Both notifies are empty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	public class StaminaDemandRequest : BaseRequest
	{
		[JsonProperty("F")] public List<long> Friends;
	}

	public class StaminaDemandNotify : BaseNotify
	{
	}

	public class StaminaGiftRequest : BaseRequest
	{
		[JsonProperty("F")] public List<long> Friends;
	}

	public class StaminaGiftNotify : BaseNotify
	{
	}
}
