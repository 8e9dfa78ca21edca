/*
 * Web event kinds numbered from 1, so PebbleDouble is 2 and 0 has no name.
 */
namespace Olympic.Common
{
	public enum eWebEvent
	{
		StaminaRefund = 1,
		PebbleDouble,
	}
}
