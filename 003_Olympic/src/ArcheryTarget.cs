/*
 * Scores an arrow against concentric rings. Hit measures how far the arrow's hit point lies from
 * the target centre in the XY plane and picks the first ArcheryDefine.targetArea radius that
 * contains it. It then reports positive points to ArcheryGameSystem and blinks that ring's
 * highlight object.
 */
using UnityEngine;
using System.Collections;

public class ArcheryTarget : MonoBehaviourObject
{
	public Transform targetPosition;

	public GameObject[] targetHit;

	private int m_hitIndex;

    public void Play(int distance)
    {
        Vector3 pos = targetPosition.position;
        pos.z = distance + 85;
        targetPosition.position = pos;
    }

	public void Reset()
	{
		targetHit[m_hitIndex].SetActive(false);
	}

	public int Hit(ArcheryArrow arrow)
	{
        if (arrow == null)
        {
            return 0;
        }

		Vector3 arrowPosition = arrow.HitPoint;
		Vector3 targetPos = targetPosition.position;
		// Depth is dropped so that only the offset across the target face counts.
		arrowPosition.z = 0;
        targetPos.z = 0;

		float dist = (targetPos - arrowPosition).magnitude;
		float radius = 0;
		int scoreID = -1;
		// The first radius in array order that contains the point wins. With no match the result
		// stays -1 and nothing blinks or scores.
		for (int index = 0; index < ArcheryDefine.targetArea.Length; index++)
		{
			radius = ArcheryDefine.targetArea[index];
			if (dist <= radius)
			{
				if (index < targetHit.Length)
				{
					m_hitIndex = index;
					scoreID = index;
					StartCoroutine(CoTargetBlink());
				}
                if (ArcheryDefine.GetScore(index) > 0)
                {
                    ArcheryGameSystem.Instance.Hit(ArcheryDefine.GetScore(index));
                }
				break;
			}
		}
		return scoreID;
	}

	private IEnumerator CoTargetBlink()
	{
		int loop = 0;
		// Seven toggles, 0.08 s apart, flip the highlight from its current state, so one that
		// starts inactive ends active.
		while (loop < 7)
		{
			yield return new WaitForSeconds(0.08f);
			targetHit[m_hitIndex].SetActive(!targetHit[m_hitIndex].activeSelf);
			loop++;
		}
	}
}
