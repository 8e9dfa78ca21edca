/*
 * Sport kinds; None is 0, so the named sports run 1 to 6.
 */
namespace Olympic.Common
{
	public enum eSport
	{
		None,
		Skeet,
		Football,
		Tennis,
		Archery,
		TableTennis,
		Basketball,
	}
}
