/*
 * Stamina kinds: None is 0, then Demand 1 and Gift 2.
 */
namespace Olympic.Common
{
	public enum eStamina
	{
		None,
		Demand,
		Gift,
	}
}
