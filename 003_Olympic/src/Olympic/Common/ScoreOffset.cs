/*
 * Before, After and Value are ints, sent under "B", "A" and "V".
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	[ProtocolMember]
	public class ScoreOffset
	{
		[JsonProperty("B")] public int Before;
		[JsonProperty("A")] public int After;
		[JsonProperty("V")] public int Value;
	}
}
