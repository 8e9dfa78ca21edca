/*
 * Platform kinds, valued 0 for None through 4 for Web.
 */
namespace Olympic.Common
{
	public enum eOS
	{
		None,
		IOS,
		Android,
		Windows,
		Web,
	}
}
