/*
 * Collects every AnimationColor below this object on Awake, then tints them white in normal play
 * or mid grey in fever.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class ArcheryBackground : MonoBehaviour
{
	private List<AnimationColor> m_animationColorList = new List<AnimationColor>();

	void Awake()
	{
		GetAnimationColors(transform);
	}

	/// <summary>
	/// Depth-first walk over descendants, excluding this object itself.
	/// </summary>
	private void GetAnimationColors(Transform _parent)
	{
		foreach (Transform child in _parent) {
		
			AnimationColor animColor = child.GetComponent<AnimationColor>();

			if(animColor != null)
			{
				m_animationColorList.Add(animColor);
			}

			GetAnimationColors(child);
		}
	}

	public void DefaultMode()
	{
		foreach(AnimationColor ac in m_animationColorList)
		{
			ac.MColor = new Color(1.0f, 1.0f, 1.0f);
		}
	}

	public void FeverMode()
	{
		foreach(AnimationColor ac in m_animationColorList)
		{
			ac.MColor = new Color(0.5f, 0.5f, 0.5f);
		}
	}
}
