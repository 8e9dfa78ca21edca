/*
 * The request holds two on/off flags and a DateTime, which needs the System import. The notify is
 * empty.
 */
using System;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	public class PushOnOffRequest : BaseRequest
	{
		[JsonProperty("A")] public bool IsOnOffAd;
		[JsonProperty("NA")] public bool IsOnOffNightAd;
		[JsonProperty("U")] public DateTime UpdateDate;
	}

	public class PushOnOffNotify : BaseNotify
	{
	}
}
