/*
 * Tints the table backdrop: the AnimationColor components on its direct children are gathered
 * once, then set to white normally or half grey in fever.
 */
using UnityEngine;
using System.Collections.Generic;

public class TableBackground : MonoBehaviourObject 
{
	private List<AnimationColor>	m_listAnimColors	= new List<AnimationColor>();

	void Awake () 
	{
		m_listAnimColors.Clear();

		// Iterating a Transform visits only direct children, so deeper AnimationColor components
		// are not collected.
		foreach(Transform tr in transform)
		{
			AnimationColor ac = tr.GetComponent<AnimationColor>();
			if(ac != null)
			{
				m_listAnimColors.Add(ac);
			}
		}
	}
	
	public void DefaultMode()
	{
		for(int i = 0; i < m_listAnimColors.Count; ++i)
		{
			m_listAnimColors[i].MColor	= new Color(1f,1f,1f);
		}
	}
	
	public void FeverMode()
	{
		for(int i = 0; i < m_listAnimColors.Count; ++i)
		{
			m_listAnimColors[i].MColor	= new Color(0.5f,0.5f,0.5f);
		}
	}
}
