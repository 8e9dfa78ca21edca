/*
 * Collects every AnimationColor below this object at Awake, searching depth-first and skipping the
 * root itself; DefaultMode then tints them all white and FeverMode tints them half grey.
 */
using UnityEngine;
using System.Collections.Generic;

public class BasketBallBackground : MonoBehaviourObject
{
	private List<AnimationColor> m_animationColorList = new List<AnimationColor>();

	void Awake()
	{
		m_animationColorList.Clear();

		GetAnimationColors(transform);
	}

	void GetAnimationColors(Transform _parent)
	{
		foreach(Transform trans in _parent)
		{
			AnimationColor animationColor = trans.GetComponent<AnimationColor>();

			if(animationColor != null)
			{
				m_animationColorList.Add(animationColor);
			}
			
			// Recursing here reaches grandchildren and deeper.
			GetAnimationColors(trans);
		}
	}

	public void DefaultMode()
	{
		foreach(AnimationColor color in m_animationColorList)
		{
			color.MColor = new Color(1f, 1f, 1f);
		}
	}

	public void FeverMode()
	{
		foreach(AnimationColor color in m_animationColorList)
		{
			color.MColor = new Color(0.5f, 0.5f, 0.5f);
		}
	}
}
