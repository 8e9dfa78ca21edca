/*
 * Reads tennis difficulty rows, keyed by level and by whether the round is the final.
 * GetBaseTennis finds the row. Each getter repeats that lookup on every call and returns one float
 * field, or 0 when no row matches. Ball speeds come in two pairs, MinBallSpeed with MaxBallSpeed
 * and SubBallSpeedMin with SubBallSpeedMax.
 */
using UnityEngine;
using BaseCommon;

public class TennisLevelTable : BaseTable {

	public TennisLevelTable( )
	{
    }

	public BaseCommon.BaseTennis GetBaseTennis(int _level, CommonDefine.TournamentType _tournamentType)
	{
		// Only SemiFinal selects the IsFinal 0 rows, and every other tournament type selects the
		// IsFinal 1 rows.
		int isFinal = _tournamentType == CommonDefine.TournamentType.SemiFinal ? 0 : 1;
		// Returns the first row in list order that matches both keys, or null when none does.
		return Data.BaseTenniss.Find(data => data.Difficulty == _level && data.IsFinal == isFinal);
	}

	public float GetTargetCount(int _level, CommonDefine.TournamentType _tournamentType)
	{
		BaseCommon.BaseTennis baseTennis = GetBaseTennis(_level, _tournamentType);
		if(baseTennis == null)
			return 0;
		return baseTennis.SuddenSmash;
    }

	public float GetMinBallSpeed(int _level, CommonDefine.TournamentType _tournamentType)
	{
		BaseCommon.BaseTennis baseTennis = GetBaseTennis(_level, _tournamentType);
		if(baseTennis == null)
			return 0;
		return baseTennis.MinBallSpeed;
    }

	public float GetMaxBallSpeed(int _level, CommonDefine.TournamentType _tournamentType)
	{
		BaseCommon.BaseTennis baseTennis = GetBaseTennis(_level, _tournamentType);
		if(baseTennis == null)
			return 0;
		return baseTennis.MaxBallSpeed;
    }

	public float GetReceiveAreaDistribution(int _level, CommonDefine.TournamentType _tournamentType)
	{
		BaseCommon.BaseTennis baseTennis = GetBaseTennis(_level, _tournamentType);
		if(baseTennis == null)
			return 0;
		return baseTennis.ReceiveAreaDistribution;
    }

	public float GetSubBallSpeedMin(int _level, CommonDefine.TournamentType _tournamentType)
	{
		BaseCommon.BaseTennis baseTennis = GetBaseTennis(_level, _tournamentType);
		if(baseTennis == null)
			return 0;
		return baseTennis.SubBallSpeedMin;
    }

	public float GetSubBallSpeedMax(int _level, CommonDefine.TournamentType _tournamentType)
	{
		BaseCommon.BaseTennis baseTennis = GetBaseTennis(_level, _tournamentType);
		if(baseTennis == null)
			return 0;
		return baseTennis.SubBallSpeedMax;
		}
	}
