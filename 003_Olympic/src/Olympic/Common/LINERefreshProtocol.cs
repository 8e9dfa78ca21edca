/*
 * Uses the same fields and JSON keys as the Facebook refresh pair: friend ID strings, a name and
 * an image URL, with an empty notify.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	public class LINERefreshRequest : BaseRequest
	{
		[JsonProperty("F")] public List<string> FriendIDs;
		[JsonProperty("N")] public string Name;
		[JsonProperty("I")] public string ImageUrl;
	}

	public class LINERefreshNotify : BaseNotify
	{
	}
}
