/*
 * Holds four request/notify pairs for per-sport ranking by country, Facebook, friend and world.
 * Unlike the medal ranking pairs, each request names an eSport under "S". Each notify returns an
 * int end-time stamp, a list of RankSport, and one RankSport in MyRank.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	public class RankSportCountryRequest : BaseRequest
	{
		[JsonProperty("S")] public eSport Sport;
	}

	public class RankSportCountryNotify : BaseNotify
	{
		/// <summary>
		/// All four notifies here repeat the keys "E", "R" and "M" with the same types, so they
		/// share one shape.
		/// </summary>
		[JsonProperty("E")] public int EndTimeTS;
		[JsonProperty("R")] public List<RankSport> Ranks;
		[JsonProperty("M")] public RankSport MyRank;
	}

	public class RankSportFacebookRequest : BaseRequest
	{
		[JsonProperty("S")] public eSport Sport;
	}

	public class RankSportFacebookNotify : BaseNotify
	{
		[JsonProperty("E")] public int EndTimeTS;
		[JsonProperty("R")] public List<RankSport> Ranks;
		[JsonProperty("M")] public RankSport MyRank; 
	}

	public class RankSportFriendRequest : BaseRequest
	{
		[JsonProperty("S")] public eSport Sport;
	}

	public class RankSportFriendNotify : BaseNotify
	{
		[JsonProperty("E")] public int EndTimeTS;
		[JsonProperty("R")] public List<RankSport> Ranks;
		[JsonProperty("M")] public RankSport MyRank;
	}

	public class RankSportWorldRequest : BaseRequest
	{
		[JsonProperty("S")] public eSport Sport;
	}

	public class RankSportWorldNotify : BaseNotify
	{
		[JsonProperty("E")] public int EndTimeTS;
		[JsonProperty("R")] public List<RankSport> Ranks;
		[JsonProperty("M")] public RankSport MyRank;
	}
}
