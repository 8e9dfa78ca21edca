/*
 * Holds four request/notify pairs for medal ranking by country, Facebook, friend and world. Every
 * request is empty. Every notify has the same three fields under "E", "R" and "M": an int end-time
 * stamp, a list of RankMedal, and one RankMedal in MyRank.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	public class RankMedalCountryRequest : BaseRequest
	{
	}

	public class RankMedalCountryNotify : BaseNotify
	{
		[JsonProperty("E")] public int EndTimeTS;
		[JsonProperty("R")] public List<RankMedal> Ranks;
		[JsonProperty("M")] public RankMedal MyRank;
	}

	public class RankMedalFacebookRequest : BaseRequest
	{
	}

	public class RankMedalFacebookNofity : BaseNotify
	{
		[JsonProperty("E")] public int EndTimeTS;
		[JsonProperty("R")] public List<RankMedal> Ranks;
		[JsonProperty("M")] public RankMedal MyRank;
	}

	public class RankMedalFriendRequest : BaseRequest
	{
	}

	public class RankMedalFriendNotify : BaseNotify
	{
		[JsonProperty("E")] public int EndTimeTS;
		[JsonProperty("R")] public List<RankMedal> Ranks;
		[JsonProperty("M")] public RankMedal MyRank;
	}

	/// <summary>
	/// The world pair leaves "Medal" out of its class names but still carries RankMedal fields like
	/// the other three.
	/// </summary>
	public class RankWorldRequest : BaseRequest
	{
	}

	public class RankWorldNotify : BaseNotify
	{
		[JsonProperty("E")] public int EndTimeTS;
		[JsonProperty("R")] public List<RankMedal> Ranks;
		[JsonProperty("M")] public RankMedal MyRank;
	}
}
