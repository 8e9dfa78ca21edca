/*
 * Gives a fixed speed per round from the semifinal or final list; an empty list gives 1 and the
 * round is clamped into range.
 */
using UnityEngine;
using System.Collections.Generic;

public class TableDefaultSpeed : MonoBehaviour
{
	public List<float> listSemiFinal = new List<float>();
	public List<float> listFinal = new List<float>();

	public float GetSpeed(CommonDefine.TournamentType type, int roundCount)
	{
		List<float> list = type == CommonDefine.TournamentType.SemiFinal ? listSemiFinal : listFinal;
		if(list.Count == 0)
			return 1f;

		// Rounds beyond the list keep reusing its last value.
		int index = Mathf.Clamp(roundCount, 0, list.Count - 1);
		return list[index];
	}
}
