/*
 * The level-up request names an eSport, and its notify carries one EquipData.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	public class EquipLevelUpRequest : BaseRequest
	{
		[JsonProperty("S")] public eSport SportKey;
	}

	public class EquipLevelUpNotify : BaseNotify
	{
		[JsonProperty("E")] public EquipData Equip;
	}
}
