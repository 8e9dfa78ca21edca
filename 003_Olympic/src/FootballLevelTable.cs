/*
 * Reads football difficulty settings. GetBaseFootball returns the first row in Data whose
 * Difficulty equals the given level. Each of the other getters calls it again and returns one
 * field of that row, or 0 when no row has that level.
 */
using UnityEngine;
using BaseCommon;

public class FootballLevelTable : BaseTable {

	public FootballLevelTable()
	{
	}

	public BaseCommon.BaseFootball GetBaseFootball(int _level)
	{
		// List.Find scans the rows in order and returns null when none matches, and the getters
		// below turn that null into 0.
		return Data.BaseFootballs.Find(data => data.Difficulty == _level);
	}

	public int GetDefenderOne(int _level)
	{
		BaseCommon.BaseFootball baseFootball = GetBaseFootball(_level);
		if(baseFootball == null)
			return 0;
		return baseFootball.DefenderOne;
	}

	public int GetDefenderTow(int _level)
	{
		BaseCommon.BaseFootball baseFootball = GetBaseFootball(_level);
		if(baseFootball == null)
			return 0;
		return baseFootball.DefenDerTwo;
	}

	public float GetKeeperMistake(int _level)
	{
		BaseCommon.BaseFootball baseFootball = GetBaseFootball(_level);
		if(baseFootball == null)
			return 0;
		return baseFootball.KeeperMistake;
	}

	public float GetKeeperSpeed(int _level)
	{
		BaseCommon.BaseFootball baseFootball = GetBaseFootball(_level);
		if(baseFootball == null)
			return 0;
		return baseFootball.KeeperSpeed;
	}

	public int GetShootPosition(int _level)
	{
		BaseCommon.BaseFootball baseFootball = GetBaseFootball(_level);
		if(baseFootball == null)
			return 0;
		return baseFootball.ShootPosition;
	}
	}
