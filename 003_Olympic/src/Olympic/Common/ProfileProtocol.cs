/*
 * The change request sends a list of ProfileData. Both notifies report country and nickname ticket
 * flags, and the change notify adds a pebble count.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	public class ProfileChangeRequest : BaseRequest
	{
		[JsonProperty("D")] public List<ProfileData> Datas;
	}

	public class ProfileChangeNotify : BaseNotify
	{
		[JsonProperty("C")] public bool HasCountryTicket;
		[JsonProperty("N")] public bool HasNicknameTicket;
		[JsonProperty("P")] public int Pebble;
	}

	public class ProfileLoadRequest : BaseRequest
	{
	}

	/// <summary>
	/// The load notify returns BestScore entries under "S" together with the same two ticket flags
	/// that the change notify uses.
	/// </summary>
	public class ProfileLoadNotify : BaseNotify
	{
		[JsonProperty("S")] public List<BestScore> Scores;
		[JsonProperty("C")] public bool HasCountryTicket;
		[JsonProperty("N")] public bool HasNicknameTicket;
	}
}
