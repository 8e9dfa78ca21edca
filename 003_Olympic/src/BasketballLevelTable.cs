/*
 * Reads basketball settings for a difficulty by scanning DataManager's list for the first row
 * whose Difficulty matches. When no row matches, both getters return zero.
 */
using BaseCommon;


public class BasketballLevelTable : BaseTable
{
	public BasketballLevelTable () {}

	public BaseBasketball GetBaseBasketball (int _level)
	{	
		return Data.BaseBasketballs.Find (data => data.Difficulty == _level);
	}

	public int GetMoveStartQuarter (int _level)
	{
		BaseBasketball basketball = GetBaseBasketball (_level);

		if (basketball == null) {
			return 0;
		}

		return basketball.MoveStartQuarter;
	}
	
	public float GetMoveSpeed (int _level)
	{
		BaseBasketball basketball = GetBaseBasketball (_level);

		if (basketball == null) {
			return 0f;
		}

		return basketball.MoveSpeed;
	}
}
