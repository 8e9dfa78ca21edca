/*
 * The request sends friend IDs as strings, along with a name and an image URL. The matching notify
 * declares no fields.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	public class FacebookRefreshRequest : BaseRequest
	{
		[JsonProperty("F")] public List<string> FriendIDs;
		[JsonProperty("N")] public string Name;
		[JsonProperty("I")] public string ImageUrl;
	}

	public class FacebookRefreshNotify : BaseNotify
	{
	}
}
