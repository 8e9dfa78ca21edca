/*
 * Ticket kinds: None is 0, Country 1 and Nickname 2.
 */
namespace Olympic.Common
{
	public enum eTicket
	{
		None,
		Country,
		Nickname,
	}
}
