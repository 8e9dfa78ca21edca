/*
 * Holds per-stage tables of sizes, set in the Inspector, with one list per round and one size per
 * hit, and answers lookups by stage, round and hit. Any stage other than SemiFinal reads the final
 * table.
 */
using UnityEngine;

using System.Collections.Generic;

public class TennisMyArea : MonoBehaviour
{
	#region define
    // 각 라운드 당 size 를 정의
    //   (라운드 수 = size 리스트 갯수)
    //   (라운드 당 kick 수 = size 리스트 당 size 갯수)
    [System.Serializable]
	public class Round
	{
		public List<float>	size;
	}
	#endregion

	#region variables
    public List<Round>		listSemiFinal	= new List<Round>();
    public List<Round>		listFinal		= new List<Round>();
	#endregion

	#region public functions
    public int GetRoundNumber(CommonDefine.TournamentType type)
	{
        if (CommonDefine.TournamentType.SemiFinal == type)
            return listSemiFinal.Count;

        return listFinal.Count;
	}

    /// <summary>
    /// The round index is clamped into the table, so round 5 in a three-round table reads round 2.
    /// </summary>
    public int GetHitNumber(CommonDefine.TournamentType type, int roundCount)
	{
        if (CommonDefine.TournamentType.SemiFinal == type)
            return listSemiFinal[Mathf.Clamp(roundCount, 0, listSemiFinal.Count - 1)].size.Count;

        return listFinal[Mathf.Clamp(roundCount, 0, listFinal.Count - 1)].size.Count;
	}

    /// <summary>
    /// Returns size 1 for an empty table or an empty round. Otherwise the round and hit are both
    /// clamped, so hits beyond a round's list keep its last size.
    /// </summary>
    public float GetSize(CommonDefine.TournamentType type, int roundCount, int hitCount)
	{
        var arrList = (CommonDefine.TournamentType.SemiFinal == type) ? listSemiFinal : listFinal;

        if (0 == arrList.Count)
            return 1f;

        var r = Mathf.Clamp(roundCount, 0, arrList.Count - 1);
        if (0 == arrList[r].size.Count)
            return 1f;

        var h = Mathf.Clamp(hitCount, 0, arrList[r].size.Count - 1);
        return arrList[r].size[h];
	}
	#endregion
}
