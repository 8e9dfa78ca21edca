/*
 * Pairs an account-switch request, holding the chosen eAccount plus guest and SNS IDs, with an
 * empty notify.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	public class AccountSwitchRequest : BaseRequest
	{
		[JsonProperty("S")] public eAccount Selected;
		[JsonProperty("G")] public string GuestID;
		[JsonProperty("F")] public string SNSID;
	}

	public class AccountSwitchNotify : BaseNotify
	{
	}
}
