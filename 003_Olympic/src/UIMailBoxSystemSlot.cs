/*
 * Fills one system mailbox row from a MailboxMemberData and claims that mail when its button is
 * pressed. Play localizes the title and message by mail type and item type, picks the reward icon,
 * and formats the remaining time in days, hours or minutes. It also remembers the mail number and
 * the refresh callback. OnClickFunction then registers the mail for deletion in MailBoxManager and
 * sends a receive request for that single mail, with the response routed to the stored callback.
 */
using UnityEngine;
using System;
using Olympic.Common;
using System.Collections.Generic;
using GarmeLia.Common;

public class UIMailBoxSystemSlot : MonoBehaviour
{
	/// <summary>
	/// These are seconds per unit, used to turn ExpireTimeTS, which the thresholds below treat as
	/// seconds, into whole days, hours or minutes.
	/// </summary>
	private const Single MINUTE_TO_SECOND	= 60.0f;
	private const Single HOUR_TO_SECOND		= 60.0f * 60.0f;
	private const Single DAY_TO_SECOND		= 60.0f * 60.0f * 24;

	public UISprite		spriteIcon;
	public UILabel		labelTitle;
	public UILabel		labelMessage;
	public UILabel		labelDay;
	public GameObject	btnClaim;

	private Action<BaseNotify> onRefresh;
	private long m_mailNo = 0;
	/// <summary>
	/// This is set on the first claim click and never cleared here, so one slot instance sends at
	/// most one receive request.
	/// </summary>
	private bool m_isAction = false;
	
	private void Awake()
	{
		UIEventListener.Get( btnClaim ).onClick += OnClickFunction;
	}

	public void Play( MailboxMemberData _data, Action<BaseNotify> _onRefresh )
	{
		switch ( _data.Type )
		{
		case eMailType.Shop:
			// Package items use a title term built from the item key, so ItemKey 3 gives the term
			// Mail_IconPackage03; other item types get a title built from the item name and
			// amount.
			if ( _data.ItemType == eItemType.Package )
			{
				String itemName									= I2.Loc.LocalizationManager.GetTermTranslation( _data.ItemType.ToString() ); 
				labelTitle.text									= I2.Loc.LocalizationManager.GetTermTranslation( "Mail_IconPackage0" + _data.ItemKey );
				labelMessage.text								= I2.Loc.LocalizationManager.GetTermTranslationArgs( "Mail_System_ShopMessage", new object[] { itemName } );
			}
			else
			{
				String itemName									= I2.Loc.LocalizationManager.GetTermTranslation( _data.ItemType.ToString() ); 
				labelTitle.text									= I2.Loc.LocalizationManager.GetTermTranslationArgs( "Mail_System_ShopTitle", new object[] { itemName, _data.Amount } );
				labelMessage.text								= I2.Loc.LocalizationManager.GetTermTranslationArgs( "Mail_System_ShopMessage", new object[] { itemName } );
			}
			break;
			
		case eMailType.Ad:
			String itemName1										= I2.Loc.LocalizationManager.GetTermTranslation( _data.ItemType.ToString() ); 
			labelTitle.text											= I2.Loc.LocalizationManager.GetTermTranslationArgs( "Mail_System_RewardCenterTitle", new object[] { itemName1, _data.Amount } );
			labelMessage.text										= I2.Loc.LocalizationManager.GetTermTranslationArgs( "Mail_System_RewardCenterMessage", new object[] { itemName1 } );
			break;
			
		case eMailType.GM:
			if ( _data.ItemType == eItemType.Package )
			{
				String itemName									= I2.Loc.LocalizationManager.GetTermTranslation( _data.ItemType.ToString() ); 
				labelTitle.text									= I2.Loc.LocalizationManager.GetTermTranslation( "Mail_IconPackage0" + _data.ItemKey );
				labelMessage.text								= I2.Loc.LocalizationManager.GetTermTranslationArgs( "Mail_System_GameManagerMessage", new object[] { itemName } );
			}
			else
			{
				String itemName									= I2.Loc.LocalizationManager.GetTermTranslation( _data.ItemType.ToString() ); 
				labelTitle.text									= I2.Loc.LocalizationManager.GetTermTranslationArgs( "Mail_System_GameManagerTitle", new object[] { itemName, _data.Amount } );
				labelMessage.text								= I2.Loc.LocalizationManager.GetTermTranslationArgs( "Mail_System_GameManagerMessage", new object[] { itemName } );
			}
			break;
		}

		spriteIcon.spriteName										= CommonSpriteName.GetIconReward( ( Int32 )_data.ItemType );

		Int32 timeLeft												= 0;
		String timeMessage											= String.Empty;
		// The strict comparisons pick the largest unit. For example, 90000 s gives 90000/86400 ≈
		// 1.04, which rounds to 1 day, while exactly 86400 s falls through to the hour branch and
		// shows 24 hours. At the small end, 100 s shows 2 minutes, and anything under 30 s rounds
		// to 0 minutes.
		if ( _data.ExpireTimeTS > DAY_TO_SECOND )
		{
			timeLeft												= Mathf.RoundToInt( _data.ExpireTimeTS / DAY_TO_SECOND );
			timeMessage												= I2.Loc.LocalizationManager.GetTermTranslationArgs( "Mail_RemainDay", new object[] { timeLeft } );
		}
		else if ( _data.ExpireTimeTS > HOUR_TO_SECOND )
		{
			timeLeft												= Mathf.RoundToInt( _data.ExpireTimeTS / HOUR_TO_SECOND );
			timeMessage												= I2.Loc.LocalizationManager.GetTermTranslationArgs( "Mail_RemainHour", new object[] { timeLeft } );
		}
		else
		{
			timeLeft												= Mathf.RoundToInt( _data.ExpireTimeTS / MINUTE_TO_SECOND );
			timeMessage												= I2.Loc.LocalizationManager.GetTermTranslationArgs( "Mail_RemainMinute", new object[] { timeLeft } );
		}

		labelDay.text												= timeMessage;

		// These are kept for the claim click, so Play must run before the button is pressed;
		// otherwise the request carries mail number 0 and a null callback.
		m_mailNo													= _data.MailNo;
		onRefresh													= _onRefresh;		
	}

	private void OnClickFunction( GameObject go )
	{
		if ( btnClaim == go && m_isAction == false )
		{
			m_isAction												= true;
			List<Int64> MailNoList = new List<long>();
			MailNoList.Add( m_mailNo );
			// The mail is registered for removal first, and ResponseCallback is assigned before
			// RequestMailboxReceive so that the response reaches the callback given to Play.
			MailBoxManager.Instance.RegisterDeleteMail( eMailTab.System, m_mailNo );
			PacketManager.Instance.ResponseCallback						= onRefresh;
			PacketManager.Instance.RequestMailboxReceive( MailNoList );
		}
	}
}
