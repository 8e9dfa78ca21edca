/*
 * A finish request reports an eMedal and a float AI point. Its notify carries rank, score, medal,
 * equip and game-level results.
 */
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	public class GameFinishRequest : BaseRequest
	{
		[JsonProperty("M")] public eMedal Medal;
		[JsonProperty("A")] public float AiPoint;
	}

	public class GameFinishNotify : BaseNotify
	{
		/// <summary>
		/// The two bool flags travel beside the rank and equip objects, not inside them.
		/// </summary>
		[JsonProperty("R")] public bool IsRiseRank;
		[JsonProperty("M")] public RankSport MyRank;
		[JsonProperty("B")] public RankSport BelowRank;
		[JsonProperty("O")] public ScoreOffset Offset;
		[JsonProperty("ME")] public SimpleMedal Medal;
		[JsonProperty("EL")] public bool IsEquipLevelUp;
		[JsonProperty("E")] public EquipData Equip;
		/// <summary>
		/// The field and its type share the name GameLevelOffset; "GL" is the key used on the wire.
		/// </summary>
		[JsonProperty("GL")] public GameLevelOffset GameLevelOffset;
	}
}
