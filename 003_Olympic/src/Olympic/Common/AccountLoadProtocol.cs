/*
 * Pairs a request that carries one member ID with a notify that carries medal data, per-sport
 * scores, and pebble and stamina counts.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	public class AccountLoadRequest : BaseRequest
	{
		[JsonProperty("M")] public string MemberID;
	}

	public class AccountLoadLNotify : BaseNotify
	{
		[JsonProperty("M")] public MedalData Medal;
		[JsonProperty("S")] public List<SportData> Scores;
		[JsonProperty("P")] public int Pebble;

		/// <summary>
		/// The key "ST" keeps Stamina apart from "S", which Scores already uses.
		/// </summary>
		[JsonProperty("ST")]
		public int Stamina;
	}
}
