/*
 * Six Redis database names, valued 0 for Default through 5 for SNS.
 */
namespace Olympic.Common
{
	public enum eRedisDatabase
	{
		Default,
		Medal,
		Sport,
		Group,
		Result,
		SNS,
	}
}
