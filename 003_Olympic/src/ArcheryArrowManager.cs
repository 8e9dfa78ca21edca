/*
 * Takes an arrow object from the pool, finds its ArcheryArrow component, and resets it with
 * StartObject before returning it.
 */
using UnityEngine;

public class ArcheryArrowManager : MonoBehaviour
{
	private ArcheryArrow m_nextArrow;

	public ArcheryArrow NextRound()
	{
		GameObject resource = IngameObjectPool.Get("ArcheryArrow");

		ArcheryArrow arrow = resource.GetComponentInChildren<ArcheryArrow>();
		m_nextArrow = arrow;
				
		m_nextArrow.StartObject();
		
		return m_nextArrow;
	}
}
