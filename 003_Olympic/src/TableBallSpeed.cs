/*
 * Gives a random ball speed per round: it picks the semifinal or final list, clamps the round into
 * range and draws between the entry's x and y.
 */
using UnityEngine;
using System.Collections.Generic;

public class TableBallSpeed : MonoBehaviour
{
	public List<Vector2> listSemiFinal = new List<Vector2>();
	public List<Vector2> listFinal = new List<Vector2>();

	public float GetSpeed(CommonDefine.TournamentType type, int roundCount)
	{
		// Any tournament type other than SemiFinal uses listFinal.
		List<Vector2> list = type == CommonDefine.TournamentType.SemiFinal ? listSemiFinal : listFinal;
		if(list.Count == 0)
			return 1f;

		// Rounds past the list reuse the last entry; with 3 entries, round 5 reads index 2.
		int index = Mathf.Clamp(roundCount, 0, list.Count - 1);
		return Random.Range(list[index].x, list[index].y);
	}
}
