/*
 * Holds two consent flags, serialized under the short keys "A" and "NA".
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	[ProtocolMember]
	public class AgreementData
	{
		[JsonProperty("A")] public bool AgreeToReceiveAd;

		[JsonProperty("NA")]
		public bool AgreeToReceiveNonAd;
	}
}
