/*
 * Scrolls the credits after a 0.8 second delay by moving the scroll view's vertical drag amount
 * from 0 to 1. Auto-scrolling stops for good once the player presses anywhere.
 */
using System.Collections;
using System;
using UnityEngine;

public class UIPopupPanelCredits : UIPopupPanel 
{
	public UIScrollView scrollText;
	public GameObject btnClose = null;

	Single		m_time					= 0.0f;
	Boolean		m_isAutoScroll			= true;

	void Awake()
	{
		UIEventListener.Get( btnClose ).onClick += OnClickFunction;
	}

	protected override void OnIn( Boolean isFirstCall )
	{
		if ( isFirstCall == true )
		{
			StartCoroutine( AutoScroll() );
		}
	}

	private IEnumerator AutoScroll()
	{
		m_time												= 0.0f;

		yield return new WaitForSeconds( 0.8f );

		while ( m_isAutoScroll == true )
		{
			// At 0.025 per second, a full scroll takes 40 seconds; the clamp and the m_time < 1
			// test end the loop at the bottom.
			m_time											+= Time.deltaTime * 0.025f;
			m_time											= Mathf.Clamp01( m_time );
			m_isAutoScroll									= m_time < 1.0f;
			scrollText.SetDragAmount( 0.0f, m_time, false );

			yield return null;
		}

		yield break;
	}

	protected override void OnUpdate()
	{
		if ( InputHelper.IsPressed == true )
		{
			m_isAutoScroll									= false;
		}
	}

	private void OnClickFunction( GameObject go )
	{
		if ( go == btnClose )
		{
			Out();
		}
	}
}
