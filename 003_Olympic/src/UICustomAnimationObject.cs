/*
 * Slides one ranking tab marker between left, centre and right. Play compares this object's tab
 * with the selected tab: a greater tab goes right, a smaller one left, an equal one to the centre.
 * A clip plays only when the stored position changes, and the stored direction then becomes the
 * input for the next call.
 */
using UnityEngine;

public class UICustomAnimationObject : MonoBehaviour
{
	public ERankTab tab;
	public EAnimationDirection animationDirection;
	public GameObject buttonObject;
	private Animation m_animation;

	/// <summary>
	/// Indexed by the integer value of EAnimationIndex, so the enum order must match this array's
	/// order.
	/// </summary>
	private string[] m_animationName = new string[]
	{
		"Ranking_Navi_IdleOn",
		"Ranking_Navi_IdleL",
		"Ranking_Navi_IdleR",
		"Ranking_Navi_MoveToL",
		"Ranking_Navi_MoveToR",
		"Ranking_Navi_OffToL",
		"Ranking_Navi_OffToR",
		"Ranking_Navi_OnFromL",
		"Ranking_Navi_OnFromR",
	};

	void Awake()
	{
		// Animation 컴포넌트가 있을 수 있고, 없을 수도 있음.
		m_animation = gameObject.GetComponent<Animation>();  
	}

	public void Play(ERankTab _selectTab)
	{
		if(tab > _selectTab)
		{
			switch(animationDirection)
			{
			case EAnimationDirection.eCenter:	PlayAnimation(EAnimationIndex.eOffToR);		break;
			case EAnimationDirection.eLeft:	PlayAnimation(EAnimationIndex.eMoveToR);	break;
			}
			
			animationDirection = EAnimationDirection.eRight;
		}
		else if(tab < _selectTab)
		{
			switch(animationDirection)
			{
			case EAnimationDirection.eCenter:	PlayAnimation(EAnimationIndex.eOffToL);		break;
			case EAnimationDirection.eRight:	PlayAnimation(EAnimationIndex.eMoveToL);	break;
			}
			
			animationDirection = EAnimationDirection.eLeft;
		}
		else
		{
			switch(animationDirection)
			{
			case EAnimationDirection.eLeft:	PlayAnimation(EAnimationIndex.eOnFromL);		break;
			case EAnimationDirection.eRight:	PlayAnimation(EAnimationIndex.eOnFromR);	break;
			}
			
			animationDirection = EAnimationDirection.eCenter;
		}
	}

	private void PlayAnimation(EAnimationIndex _animationIndex)
	{
		if( m_animation == null )
			return;

		m_animation.Stop();
		m_animation.Play(m_animationName[(int)_animationIndex]);
	}
}
