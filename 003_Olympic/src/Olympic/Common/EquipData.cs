/*
 * Holds equipment state for one sport: a level stored in a byte (0–255) and an int point count.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	[ProtocolMember]
	public class EquipData
	{
		[JsonProperty("S")] public eSport SportKey;
		[JsonProperty("L")] public byte Level;
		[JsonProperty("P")] public int Point;
	}
}
