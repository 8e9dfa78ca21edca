/*
 * Connects a wrap content list to its slot hooks and every close button to OnClickFunc, which runs
 * the stored next-state action for a matching button when that action is set.
 */
using UnityEngine;
using System;

public class UIPopupPanelNotice : UIPopupPanel
{
	public UIWrapContentsList		uiWrapContentList;
	public GameObject[] btnClose = null;

	Action m_actionNextState = null;

	private void Awake()
	{
		uiWrapContentList.onMakeObject = OnMake;
		uiWrapContentList.onUpdateSlot = OnUpdateSlot;

		int length = btnClose.Length;

		for( int i = 0; i < length; ++i )
		{
			// Adds the handler unless onClick already consists of exactly this handler, which
			// avoids a duplicate subscription in that case.
			if ( UIEventListener.Get( btnClose[ i ] ).onClick != OnClickFunc )
			{
				UIEventListener.Get( btnClose[ i ] ).onClick += OnClickFunc;
			}
		}
	}

	protected override void OnIn( Boolean isFirstCall )
	{

	}

	void OnMake( GameObject _objectSlot )
	{

	}

	void OnUpdateSlot( GameObject _objectSlot, Int32 _index, Boolean isUpdate )
	{

	}

	private void OnClickFunc( GameObject go )
	{
		if ( m_actionNextState == null )
		{
			return;
		}

		int length = btnClose.Length;

		for( int i = 0; i < length; ++i )
		{
			if ( btnClose[ i ] == go  )
			{
				m_actionNextState();
			}
		}
	}

}
