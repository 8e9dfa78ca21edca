/*
 * Reads skeet difficulty rows, keyed by level and by whether the round is the final. GetBaseSkeet
 * does the lookup. Each other getter repeats that lookup on every call and returns one field of
 * the row, or 0 when no row matches.
 */
using UnityEngine;
using BaseCommon;

public class SkeetLevelTable : BaseTable {
	public SkeetLevelTable( )
	{
    }

	public BaseCommon.BaseSkeet GetBaseSkeet(int _level, CommonDefine.TournamentType _tournamentType)
	{
		// Only SemiFinal maps to IsFinal 0, and every other tournament type value selects the
		// IsFinal 1 rows.
		int isFinal = _tournamentType == CommonDefine.TournamentType.SemiFinal ? 0 : 1;
		// Returns the first row in list order that matches both level and final flag, or null when
		// none does.
		return Data.BaseSkeets.Find(data => data.Difficulty == _level && data.IsFinal == isFinal);
	}

	public int GetTargetCount(int _level, CommonDefine.TournamentType _tournamentType)
	{
		BaseCommon.BaseSkeet skeet = GetBaseSkeet(_level, _tournamentType);
		if(skeet == null)
			return 0;
		return skeet.TaegetCount;
    }

	public float GetMinSpeed(int _level, CommonDefine.TournamentType _tournamentType)
	{
		BaseCommon.BaseSkeet skeet = GetBaseSkeet(_level, _tournamentType);
		if(skeet == null)
			return 0;
		return skeet.MinSpeed;
    }

	public float GetMaxSpeed(int _level, CommonDefine.TournamentType _tournamentType)
	{
		BaseCommon.BaseSkeet skeet = GetBaseSkeet(_level, _tournamentType);
		if(skeet == null)
			return 0;
		return skeet.MaxSpeed;
    }

	public float GetNextSpeed(int _level, CommonDefine.TournamentType _tournamentType)
	{
		BaseCommon.BaseSkeet skeet = GetBaseSkeet(_level, _tournamentType);
		if(skeet == null)
			return 0;
		return skeet.NextSpeed;
    }

	public float GetDelayTimeMin(int _level, CommonDefine.TournamentType _tournamentType)
	{
		BaseCommon.BaseSkeet skeet = GetBaseSkeet(_level, _tournamentType);
		if(skeet == null)
			return 0;
		return skeet.DelayTimeMin;
    }

	public float GetDelayTimeMax(int _level, CommonDefine.TournamentType _tournamentType)
	{
		BaseCommon.BaseSkeet skeet = GetBaseSkeet(_level, _tournamentType);
		if(skeet == null)
			return 0;
		return skeet.DelayTimeMax;
	}
	}
