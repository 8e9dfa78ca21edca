/*
 * Collects the AnimationColor components on direct children in Awake and sets all their colors to
 * white for normal mode or to half grey for fever mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClayBackGround : MonoBehaviourObject 
{
	List<AnimationColor> m_listAnimColors = new List<AnimationColor>();

	void Awake()
	{
		m_listAnimColors.Clear();

		// Iterating the transform visits direct children only, so deeper descendants are not
		// collected.
		foreach(Transform child in transform)
		{
			AnimationColor animColor = child.GetComponent<AnimationColor>();
			if(null != animColor)
			{
				m_listAnimColors.Add(animColor);
			}
		}
	}

	public void DefaultMode()
	{
		for(int i = 0; i < m_listAnimColors.Count; ++i)
		{
			m_listAnimColors[i].MColor = new Color(1.0f, 1.0f, 1.0f);
		}
	}

	public void FeverMode()
	{
		for(int i = 0; i < m_listAnimColors.Count; ++i)
		{
			m_listAnimColors[i].MColor = new Color(0.5f, 0.5f, 0.5f);
		}
	}
}
