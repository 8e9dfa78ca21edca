/*
 * Unit kinds: None is 0, Permanent 1 and Duration 2.
 */
namespace Olympic.Common
{
	public enum eUnit
	{
		None,
		Permanent,
		Duration,
	}
}
