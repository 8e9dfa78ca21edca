/*
 * Reads table tennis difficulty rows, keyed by level and by whether the round is the final.
 * GetBaseTabletennis finds the row. Each getter repeats that lookup on every call and returns one
 * float field, or 0 when no row matches.
 */
using UnityEngine;
using BaseCommon;

public class TableTennisLevelTable : BaseTable {
	public TableTennisLevelTable( )
	{
    }

	public BaseCommon.BaseTabletennis GetBaseTabletennis(int _level, CommonDefine.TournamentType _tournamentType)
	{
		// Only SemiFinal selects the IsFinal 0 rows, and every other tournament type selects the
		// IsFinal 1 rows.
		int isFinal = _tournamentType == CommonDefine.TournamentType.SemiFinal ? 0 : 1;
		// Returns the first row in list order that matches both keys, or null when none does.
		return Data.BaseTabletenniss.Find(data => data.Difficulty == _level && data.IsFinal == isFinal);
	}

	public float GetMissRate(int _level, CommonDefine.TournamentType _tournamentType)
	{
		BaseCommon.BaseTabletennis baseTabletennis = GetBaseTabletennis(_level, _tournamentType);
		if(baseTabletennis == null)
			return 0;
		return baseTabletennis.MissRate;
    }

	public float GetSuddenSmash2(int _level, CommonDefine.TournamentType _tournamentType)
	{
		BaseCommon.BaseTabletennis baseTabletennis = GetBaseTabletennis(_level, _tournamentType);
		if(baseTabletennis == null)
			return 0;
		return baseTabletennis.SuddenSmash;
    }

	public float GetBallSpeed(int _level, CommonDefine.TournamentType _tournamentType)
	{
		BaseCommon.BaseTabletennis baseTabletennis = GetBaseTabletennis(_level, _tournamentType);
		if(baseTabletennis == null)
			return 0;
		return baseTabletennis.BallSpeed;
   }

	public float GetSpeedIncrementMin(int _level, CommonDefine.TournamentType _tournamentType)
	{
		BaseCommon.BaseTabletennis baseTabletennis = GetBaseTabletennis(_level, _tournamentType);
		if(baseTabletennis == null)
			return 0;
		return baseTabletennis.SpeedIncrementMin;
	}

	public float GetSpeedIncrementMax(int _level, CommonDefine.TournamentType _tournamentType)
	{
		BaseCommon.BaseTabletennis baseTabletennis = GetBaseTabletennis(_level, _tournamentType);
		if(baseTabletennis == null)
			return 0;
		return baseTabletennis.SpeedIncrementMax;
		}
	}
