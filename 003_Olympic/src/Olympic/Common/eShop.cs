/*
 * Shop kinds numbered from 1, so Stamina is 2 and Item 3.
 */
namespace Olympic.Common
{
	public enum eShop
	{
		Pebble = 1,
		Stamina,
		Item,
	}
}
