/*
 * Runs the mailbox popup with its System and Friend tabs. On the first showing it sets the tab
 * visuals for MailBoxManager.LastView and stops the other list. Once the intro animation completes
 * it requests the mailbox from the server; the response updates the per-tab counts and, only the
 * first time, opens the last viewed tab. Tab buttons respond only while a tab animation exists and
 * is idle. The stamina button opens the send popup for SNS accounts and starts a Facebook login
 * otherwise.
 */
using UnityEngine;
using System;
using Olympic.Common;
using GarmeLia.Common;


public class UIPopupPanelMailBox : UIPopupPanel
{
	public Animation	animationTab;
	public GameObject	btnSystem;
	public GameObject	btnFriend;
	public GameObject	objectSystem;
	public GameObject	objectFriend;
	public UILabel		labelSystemCount;
	public UILabel		labelFriendCount;
	
	public UIMailBoxSystem	uiShopSystem;
	public UIMailBoxFriend	uiShopFriend;

	public GameObject	btnSendStamina;

	public Action<Mainmenu.MenuType> onStartPanel;

	private bool m_isFristCall = true;
	
	private void Awake()
	{
		// Tab buttons are hooked only when a tab animation exists, and the click handler checks
		// for it too, so without one the panel stays on its last tab.
		if ( animationTab != null )
		{
			UIEventListener.Get( btnSystem ).onClick += OnClickFunction;
			UIEventListener.Get( btnFriend ).onClick += OnClickFunction;
		}
		
		UIEventListener.Get( btnSendStamina ).onClick = OnClickFunction;
	}

	protected override void OnIn( Boolean isFirstCall )
	{
		if ( isFirstCall == true )
		{
			switch ( MailBoxManager.Instance.LastView )
			{
			case eMailTab.System:
				if ( animationTab != null )
				{
					animationTab.Play( "MailTab2Idle" );
				}
				uiShopFriend.Stop();
				break;
				
			case eMailTab.Friend:
				if ( animationTab != null )
				{
					animationTab.Play( "MailTab1Idle" );
				}
				uiShopSystem.Stop();
				break;
			}

			SetCompleteEvent( EndIntroAnimation );
		}
	}

	private void EndIntroAnimation()
	{		
		// The callback is assigned before the request so that the load response reaches
		// OnMailboxLoad.
		PacketManager.Instance.ResponseCallback							= OnMailboxLoad;
		PacketManager.Instance.RequestMailboxLoad();
	}

	private void OnMailboxLoad( BaseNotify notify )
	{
		if ( notify.ErrorCode != 0 )
		{
			return;
		}
	
		objectSystem.SetActive( MailBoxManager.Instance.SystemMailCount > 0 );
		objectFriend.SetActive( MailBoxManager.Instance.FriendMailCount > 0 );

		labelSystemCount.text											= MailBoxManager.Instance.SystemMailCount.ToString();
		labelFriendCount.text											= MailBoxManager.Instance.FriendMailCount.ToString();	

		// Later calls, such as those through the callback handed to the tab lists in ChangeTap,
		// only refresh the counts and do not reopen the tab.
		if ( m_isFristCall == true )
		{
			m_isFristCall												= false;
			ChangeTap( MailBoxManager.Instance.LastView ); 
		}			
	}

	private void ChangeTap( eMailTab _mailbox )
	{		
		MailBoxManager.Instance.LastView								= _mailbox;
	
		switch ( _mailbox )
		{
		case eMailTab.System:
			uiShopSystem.Play( OnMailboxLoad );
			uiShopFriend.Stop();
			break;
			
		case eMailTab.Friend:
			uiShopFriend.Play( OnMailboxLoad );
			uiShopSystem.Stop();
			break;
		}
	}

	private void OnClickFunction( GameObject go )
	{
		if ( btnSendStamina == go )
		{
			if ( AccountManager.Instance.IsPlatformSNS == true )
			{
				UIPanelPopupSendStamina panel							= UIPopupPanelManager.PlayPopup<UIPanelPopupSendStamina>( PopupAttribute.BackOut );
				panel.Play( eRequestMode.eSendStamina );
			}
			else
			{
				LoginManager.Instance.LoginFacebook( SceneManager.Instance.GoMainMenu );
			}
		}
		else if ( btnSystem == go &&
				  animationTab != null &&
		          animationTab.isPlaying == false )
		{
			// The switch animation plays only when the tab actually changes, but ChangeTap runs
			// either way and replays that tab's list.
			if ( MailBoxManager.Instance.LastView != eMailTab.System )
			{
				animationTab.Play( "MailTab2On" );
			}
			
			ChangeTap( eMailTab.System );
		}
		else if ( btnFriend == go &&
				  animationTab != null &&
		          animationTab.isPlaying == false )
		{
			if ( MailBoxManager.Instance.LastView != eMailTab.Friend )
			{
				animationTab.Play( "MailTab1On" );
			}
			
			ChangeTap( eMailTab.Friend );
		}
	}
}
