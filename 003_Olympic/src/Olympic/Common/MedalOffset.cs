/*
 * Before, After and Value are all ints, unlike GameLevelOffset, whose Before and After are bytes.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	[ProtocolMember]
	public class MedalOffset
	{
		[JsonProperty("B")] public int Before;
		[JsonProperty("A")] public int After;
		[JsonProperty("V")] public int Value;
	}
}
