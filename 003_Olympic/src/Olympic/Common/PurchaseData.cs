/*
 * Carries a developer payload and a purchase token as strings under "DP" and "PT".
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	[ProtocolMember]
	public class PurchaseData
	{
		[JsonProperty("DP")] public string DeveloperPayload;
		[JsonProperty("PT")] public string PurchaseToken;
	}
}
