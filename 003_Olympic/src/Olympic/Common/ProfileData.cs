/*
 * Represents one profile entry: an eProfile type with its value held as a string.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	[ProtocolMember]
	public class ProfileData
	{
		[JsonProperty("T")] public eProfile Type;
		[JsonProperty("V")] public string Value;
	}
}
