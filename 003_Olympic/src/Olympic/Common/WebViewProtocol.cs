/*
 * Pairs a request and a notify, neither of which declares any field.
 */
using GarmeLia.Common;

namespace Olympic.Common
{
	public class WebViewRequest : BaseRequest
	{
	}

	public class WebViewNotify : BaseNotify
	{
	}
}
