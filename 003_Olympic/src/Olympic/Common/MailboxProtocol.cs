/*
 * The load notify returns a list of MailboxMemberData. The receive request sends a list of long
 * values, the same type as MailNo, and its notify is empty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using GarmeLia.Common;

namespace Olympic.Common
{
	public class MailboxLoadRequest : BaseRequest
	{
	}

	public class MailboxLoadNotify : BaseNotify
	{
		[JsonProperty("M")] public List<MailboxMemberData> MailList;
	}

	public class MailboxReceiveRequest : BaseRequest
	{
		[JsonProperty("M")] public List<long> MailList;
	}

	public class MailboxReceiveNotify : BaseNotify
	{
	}
}
