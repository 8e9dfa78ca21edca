/*
 * Before and After are bytes, while Value is an int, so only Value can be negative.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	[ProtocolMember]
	public class GameLevelOffset
	{
		[JsonProperty("B")] public byte Before;
		[JsonProperty("A")] public byte After;
		[JsonProperty("V")] public int Value;
	}
}
