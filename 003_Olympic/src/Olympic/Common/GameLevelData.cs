/*
 * Pairs an eSport with a game level that is stored in one byte.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	[ProtocolMember]
	public class GameLevelData
	{
		[JsonProperty("S")] public eSport Sport;
		[JsonProperty("L")] public byte Level;
	}
}
