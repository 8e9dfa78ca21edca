/*
 * Drives an Animation from an external clock. Callers register named time windows with
 * AddAnimationEvent and feed the current time to UpdateTime. When the time enters a window, its
 * clip is cross-faded in and the start delegate fires. When the time reaches the window's end, the
 * end delegate fires and the default clip is cross-faded back. Only one window is active at a
 * time, and pausing both freezes the active clip and stops UpdateTime from doing anything.
 */
using System.Collections.Generic;

using UnityEngine;

public class AnimationTimeLine : MonoBehaviour
{
	/// <summary>
	/// One registered window, covering fStartTime inclusive up to fEndTime exclusive.
	/// </summary>
	private class AnimationEvent
	{
		public string	animaionName;
		public float	fStartTime;
		public float	fEndTime;
	}
		
	public delegate void AnimationDelegate(string animationName, float startTime, float endTime);
	public Animation	animationObject;
	public string		defaultAnimationName;
	
	public AnimationDelegate animationStartDelegate;
	public AnimationDelegate animationEndDelegate;
	
	private AnimationEvent m_currentAnimationEvent;
	private List<AnimationEvent> m_vAnimationEvents = new List<AnimationEvent>();
	private bool m_isPause = false;
	/// <summary>
	/// Cross-fade length in seconds, used for every switch.
	/// </summary>
	public float blendTime = 0.2f;

	
	void Awake()
	{
		if( animationObject == null )
		{
			animationObject = GetComponent<Animation>();
		}
	}
	
	public void SetAnimationStartDelegate( AnimationDelegate _animationStartDelegate )
	{
		animationStartDelegate = _animationStartDelegate;
	}
	
	public void SetAnimationEndDelegate( AnimationDelegate _animationEndDelegate )
	{
		animationEndDelegate = _animationEndDelegate;
	}
	
	public void PauseAnimationTimeLine()
	{
		m_isPause = true;
		
		PauseAnimation();
		
	}
	
	public void ResumeAnimationTimeLine()
	{
		m_isPause = false;
		
		ResumeAnimation();
	}
	
	public void UpdateTime( float currentTime )
	{
		if ( m_isPause == true )
			return;
		
		if ( m_currentAnimationEvent != null )
		{
			UpdateCurrentAnimation(currentTime);
		}
		
		// Both checks run in one call, so an ending window and the next one are handled in the
		// same tick. For example, with windows [0,2) and [2,4) at time 2, the first window's end
		// and the second window's start both fire.
		if( m_currentAnimationEvent == null )
		{
			UpdateAnimationEvent( currentTime );
		}
	}
	
	public void AddAnimationEvent( string animationName, float startTime, float endTime )
	{
		AnimationEvent evt = new AnimationEvent();
		evt.animaionName = animationName;
		evt.fStartTime = startTime;
		evt.fEndTime = endTime;
		m_vAnimationEvents.Add( evt );
	}
	
	
	void UpdateCurrentAnimation( float currentTime )
	{
		// Only the end time is tested, so if the time jumps backwards the current window stays
		// active until the time passes its end again.
		if ( m_currentAnimationEvent.fEndTime <= currentTime )
		{
			CallAnimationDelegate( animationEndDelegate, (m_currentAnimationEvent) );
			
			m_currentAnimationEvent = null;
			
			PlayAnimation( defaultAnimationName );
		}
	}
	
	void UpdateAnimationEvent( float currentTime )
	{
		if( m_currentAnimationEvent != null )
			return;
		
		// Windows are scanned in the order added and the first match wins, so among overlapping
		// windows the earliest registered is used. A time outside every window starts nothing.
		foreach( AnimationEvent evt in m_vAnimationEvents )
		{
			if( evt.fStartTime <= currentTime && currentTime < evt.fEndTime )
			{
				m_currentAnimationEvent = evt;
				
				CallAnimationDelegate( animationStartDelegate, m_currentAnimationEvent );
				
				PlayAnimation( m_currentAnimationEvent.animaionName );
				
				break;
			}
		}
	}
	
	void PlayAnimation( string animationName )
	{
		// Empty names are skipped, so with no defaultAnimationName the ended clip is left in
		// place.
		if( animationObject != null && string.IsNullOrEmpty( animationName ) == false )
		{
			animationObject.CrossFade( animationName, blendTime );
		}
	}
	
	void PauseAnimation()
	{
		if( m_currentAnimationEvent != null && animationObject != null )
		{
        	// Only the active window's clip is frozen; when no window is active, nothing is
        	// paused.
        	AnimationState state = animationObject[m_currentAnimationEvent.animaionName];
		
			if ( state != null )
        	{
            	state.speed = 0.0f;
        	}
		}
	}
	
	void ResumeAnimation()
	{
		if( m_currentAnimationEvent != null && animationObject != null )
		{
	      	AnimationState state = animationObject[m_currentAnimationEvent.animaionName];
		
        	if ( state != null )
        	{
            	// Resuming always sets speed to 1, not to the speed the state had before the
            	// pause.
            	state.speed = 1.0f;
        	}
		}
	}

	void CallAnimationDelegate( AnimationDelegate animDelegate, AnimationEvent evt )
	{
		if( animDelegate != null )
			animDelegate( evt.animaionName, evt.fStartTime, evt.fEndTime );
	}
}
