/*
 * Runs the options popup. OnIn sets each toggle animation to the saved OptionManager state and
 * shows the language and member ID. Each toggle button flips its setting, plays the matching
 * animation and saves. Push changes also send both push flags to the server, and night push cannot
 * change while push is off. The Facebook buttons follow IsPlatformSNS every update. Logout runs a
 * server SNS logout, then a Facebook logout, then clears local account data and returns to the
 * title scene.
 */
using UnityEngine;
using SelleDor.Unity;
using System;
using Olympic.Common;

public class UIPopupPanelOption : UIPopupPanel
{	
	public UILabel		labelLanguage;
	public UILabel		labelGameID;

	public Animation	animationBgm;
	public Animation	animationEffect;
	public Animation	animationPush;
	public Animation	animationNightPush;

	public GameObject	btnBgm;
	public GameObject	btnEffect;
	public GameObject	btnPush;
	public GameObject	btnNightPush;

	public GameObject	btnLanguage;
	public GameObject	btnInquiry;
	public GameObject	btnFacebookLogin;
	public GameObject	btnFacebookLogout;
	public GameObject	btnCredits;
	public GameObject	btnClose;

	private void Awake()
	{
		UIEventListener.Get( btnBgm ).onClick							= OnClickFunction;
		UIEventListener.Get( btnEffect ).onClick						= OnClickFunction;
		UIEventListener.Get( btnPush ).onClick							= OnClickFunction;
		UIEventListener.Get( btnNightPush ).onClick						= OnClickFunction;
		UIEventListener.Get( btnLanguage ).onClick						= OnClickFunction;
		UIEventListener.Get( btnInquiry ).onClick						= OnClickFunction;
		UIEventListener.Get( btnCredits ).onClick						= OnClickFunction;
		UIEventListener.Get( btnClose ).onClick							= OnClickFunction;

		// The login and logout buttons are treated as a pair: only the login button is
		// null-checked before both are wired here and shown or hidden in OnUpdate.
		if ( btnFacebookLogin != null )
		{
			UIEventListener.Get( btnFacebookLogin ).onClick				= OnClickFunction;
			UIEventListener.Get( btnFacebookLogout ).onClick			= OnClickFunction;
		}
	}

	protected override void OnUpdate()
	{
		// The back button acts as Close only when the popup manager's isOutPanel check passes for
		// this panel and the close button is active. In that case UIPlaySound.TakeOutSound is
		// called for btnClose before the handler is invoked directly.
		if ( InputHelper.IsPressedBackButton == true && UIPopupPanelManager.Instance.isOutPanel(this) && btnClose != null && btnClose.activeSelf == true)
		{
			UIPlaySound.TakeOutSound( btnClose );
			OnClickFunction( btnClose );
		}
		
		if ( btnFacebookLogin != null )
		{
			btnFacebookLogin.SetActive( AccountManager.Instance.IsPlatformSNS == false );
			btnFacebookLogout.SetActive( AccountManager.Instance.IsPlatformSNS == true );
		}
	}

	protected override void OnIn( Boolean isFirstCall )
	{
		animationBgm.Play( OptionManager.Instance.IsBgm ? "OptionToggleIdleOn" : "OptionToggleIdleOff" );
		animationEffect.Play( OptionManager.Instance.IsEffect ? "OptionToggleIdleOn" : "OptionToggleIdleOff" );
		animationPush.Play( OptionManager.Instance.IsPush ? "OptionToggleIdleOn" : "OptionToggleIdleOff" );
		animationNightPush.Play( OptionManager.Instance.IsNightPush ? "OptionToggleIdleOn" : "OptionToggleIdleOff" );

		labelLanguage.text = I2.Loc.LocalizationManager.GetTermTranslation( "Option_LanguageType" );

		labelGameID.text = AccountManager.Instance.MemberID.ToString();
	}
	
	private void SetBGM( bool isOn )
	{
		OptionManager.Instance.SetBgm( isOn );
		OptionManager.Instance.Save();
	}
	
	private void SetEffect( bool isOn )
	{
		OptionManager.Instance.SetEffect( isOn );
		OptionManager.Instance.Save();
	}
	
	private void SetPush( bool isOn )
	{
		OptionManager.Instance.SetPush( isOn );
		OptionManager.Instance.Save();
	}
	
	private void SetNightPush( bool isOn )
	{
		OptionManager.Instance.SetNightPush( isOn );
		OptionManager.Instance.Save();
	}
	
	void SetLanguageIndex( int languageIndex )
	{
		OptionManager.Instance.SetLanguageIndex( languageIndex );
		labelLanguage.text = I2.Loc.LocalizationManager.GetTermTranslation( "Option_LanguageType" );
		OptionManager.Instance.Save();
	}
	
	private void OnClickFunction( GameObject go )
	{
		if ( go == btnBgm )
		{
			// The animation is chosen from the state before the toggle, so a setting that is on
			// plays OptionToggleOff; SetBGM then stores the flipped value and saves it.
			animationBgm.Play( OptionManager.Instance.IsBgm ? "OptionToggleOff" : "OptionToggleOn" );
			SetBGM( !OptionManager.Instance.IsBgm );
		}
		else if ( go == btnEffect )
		{
			animationEffect.Play( OptionManager.Instance.IsEffect ? "OptionToggleOff" : "OptionToggleOn" );
			SetEffect( !OptionManager.Instance.IsEffect );
		}
		else if ( go == btnPush )
		{
			animationPush.Play( OptionManager.Instance.IsPush ? "OptionToggleOff" : "OptionToggleOn" );
			SetPush( !OptionManager.Instance.IsPush );

			// Night push depends on push: turning push off while night push is on also switches
			// night push off, so after push goes off both values sent below are false.
			if( OptionManager.Instance.IsPush == false && OptionManager.Instance.IsNightPush == true )
			{
				animationNightPush.Play( "OptionToggleOff" );				
				SetNightPush( false );
			}

			// The advertise policy call runs only when AccountManager.ThisIsKoreaaaaa is true,
			// while the push request below is sent in every case.
			if ( AccountManager.Instance.ThisIsKoreaaaaa == true )
			{
				PPPlugController.Instance.SetAdvertisePolicy( OptionManager.Instance.IsPush, OptionManager.Instance.IsNightPush );
			}
			
			PacketManager.Instance.RequestPushOnOff( OptionManager.Instance.IsPush, OptionManager.Instance.IsNightPush ); 
		}
		else if ( go == btnNightPush )
		{
			// While push is off, night push clicks are ignored, with no animation, save or
			// request.
			if ( OptionManager.Instance.IsPush == false )
			{
				return;
			}
			
			animationNightPush.Play( OptionManager.Instance.IsNightPush ? "OptionToggleOff" : "OptionToggleOn" );
			SetNightPush( !OptionManager.Instance.IsNightPush );

			if ( AccountManager.Instance.ThisIsKoreaaaaa == true )
			{
				PPPlugController.Instance.SetAdvertisePolicy( OptionManager.Instance.IsPush, OptionManager.Instance.IsNightPush );
			}

			PacketManager.Instance.RequestPushOnOff( OptionManager.Instance.IsPush, OptionManager.Instance.IsNightPush ); 
		}
		else if ( go == btnLanguage )
		{							
			UIPopupPanelLanguageSelect panel					= UIPopupPanelManager.PlayPopup< UIPopupPanelLanguageSelect >( PopupAttribute.None );
			// SetLanguageIndex is the callback, so confirming a language stores the index,
			// refreshes the language label and saves.
			panel.Play( OptionManager.Instance.LanguageIndex, SetLanguageIndex );
		}
		else if ( go == btnInquiry )
		{
			SelleDorClientManager.Instance.OpenCustomerCenter();
		}
		else if ( go == btnFacebookLogin )
		{
			if ( AccountManager.Instance.IsPlatformSNS == false )
			{
				LoginManager.Instance.LoginFacebook( SceneManager.Instance.GoMainMenu );			
			}
		}
		else if ( go == btnFacebookLogout )
		{
			if ( AccountManager.Instance.IsPlatformSNS == true )
			{
				OnOkFacebookLogoutConfirmMsg();
			}
		}
		else if ( go == btnCredits )
		{
			UIPopupPanelManager.PlayPopup< UIPopupPanelCredits >( PopupAttribute.None );
		}
		else if ( go == btnClose )
		{
			Out();
		}
	}

	private void OnOkFacebookLogoutConfirmMsg()
	{
		// The response callback is assigned before the logout request so that
		// ResponseCallbackForBribevelSNSLogout receives the result.
		SelleDorClientManager.Instance.ResponseCallbackDelegate =
			ResponseCallbackForBribevelSNSLogout;
		
		SelleDorClientManager.Instance.RequestLogoutSNS();
	}
	
	private void ResponseOnFacebookLogout()
	{
		// Runs after the Facebook logout completes: it wipes the account, ranking and equipment
		// lists, saves the emptied account info and loads the title scene.
		AccountManager.Instance.Clear();
		SportRankingDataManager.Instance.InitList();
		EquipManager.Instance.m_listPlayerEqups.Clear();
		EquipManager.Instance.m_listPlayerItems.Clear();
		AccountManager.Instance.SaveAccountInfo();
		SceneManager.Instance.ChangeScene( SceneManager.Scene.Title );
	}
	
	private void ResponseCallbackForBribevelSNSLogout( string notify )
	{
		// Only a successful server logout continues to the Facebook logout; a failure shows a
		// fixed message and leaves all local data untouched.
		if( SelleDorClientManager.Instance.ResponseCallbackFailed == false )
		{
			FacebookManager.Instance.logoutComplete = 
				( FacebookManager.delegateLogoutComplete ) ResponseOnFacebookLogout;
			FacebookManager.Instance.CallFBLogout();
		}
		else
		{
			MessageBoxManager.Instance.PlayOkPopup( "Signout failed! Retry later." );
		}
	}

	private void RefeshPlayerData(GarmeLia.Common.BaseNotify notify)
	{
		// Refreshes the shown member ID the same way OnIn does, ignoring the notify argument.
		labelGameID.text = AccountManager.Instance.MemberID.ToString();
	}
}
