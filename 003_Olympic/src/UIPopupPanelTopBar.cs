/*
 * Drives the top bar showing the player's name, profile picture, country flag, pebble cash and
 * stamina, and routes its three buttons. OnIn fills everything from AccountManager and toggles the
 * online and offline objects. OnUpdateUI refreshes only cash and stamina, and RefreshPlayerData
 * refreshes cash and profile. In offline mode every button does nothing. Otherwise the profile
 * button requests the profile through PacketManager, and the shop buttons open the shop through
 * the onStartPanel callback set by RegisterEvent.
 */
using UnityEngine;
using System;
using DaltaRio;
using Olympic.Common;
using GarmeLia;
using GarmeLia.Common;

/// <summary>
/// 상단바 팝업 패널
/// </summary>
public class UIPopupPanelTopBar : UIPopupPanel
{
	private const int cashShowMax = 999;
	private const int staminaShowMax = 99;

	public GameObject	offline;
	public GameObject	online;

    public GameObject btnProfile; /// 프로필
	public GameObject	btnStamina;		//스테미나상점.
	public GameObject	btnPebble;		//조약돌상점.

	public UILabel	labelName;		//이름
	public UILabel	labelStamina;	//체력.
	public UILabel	labelStaminaRemain;
	public UILabel	labelCash;		//조약돌.

	public UITexture    texProfile; /// 프로필 사진
	public UISprite	spriteNational;	//국가마크.

	public GameObject	staminaClockObject;

	/// <summary>
	/// 패널 시작시 불리는 이벤트
	/// </summary>
	private Action<Mainmenu.MenuType> onStartPanel;

	/// <summary>
	///	As of Awake, a component may hook itself up as being interested with the event. 
	///	Note that Awake is called during Instantiation of an object. This method can be used to initialize variables.
	/// </summary>
	void Awake()
	{
        // Listeners are attached once per instance; all three buttons share OnClickFunc, which
        // tells them apart by the clicked object.
        UIEventListener.Get(btnProfile).onClick             += OnClickFunc;
		UIEventListener.Get(btnStamina).onClick += OnClickFunc;
		UIEventListener.Get(btnPebble).onClick += OnClickFunc;
    }

	/// <summary>
	/// OnDestroy
	/// </summary>
	void OnDestroy()
	{
		StopAllCoroutines();
	}
	
	/// <summary>
	/// UI On In Function
	/// </summary>
	protected override void OnIn(bool IsFirstCall)
	{
		SettingsPlayer();

		SettingsCash(AccountManager.Instance.m_Pebble);
		SettingsStamina(AccountManager.Instance.StaminaData.CurrentStamina, AccountManager.Instance.StaminaData.MaxStamina);
		offline.SetActive( AccountManager.Instance.IsOfflineMode );
		online.SetActive( !AccountManager.Instance.IsOfflineMode );
    }

	/// <summary>
	/// 업데이트 UI
	/// </summary>
	protected override void OnUpdateUI()
	{
		SettingsCash(AccountManager.Instance.m_Pebble);
		SettingsStamina(AccountManager.Instance.StaminaData.CurrentStamina, AccountManager.Instance.StaminaData.MaxStamina);
	}
	
	/// <summary>
	/// 패널 시작 이벤트 등록
	/// </summary>
	public void	RegisterEvent( Action<Mainmenu.MenuType> _onStartPanel )
	{
		onStartPanel = _onStartPanel;
	}

	/// <summary>
	/// 프로필 값 설정
	/// </summary>
	void SettingsPlayer()
	{
		// Name precedence: m_playerName is written first, then an SNS nickname overwrites it when
		// present; if both are empty the label keeps its previous text.
		if (!string.IsNullOrEmpty (AccountManager.Instance.m_playerName))
		{
			labelName.text = AccountManager.Instance.m_playerName;
		}

		if (AccountManager.Instance.IsPlatformSNS && !string.IsNullOrEmpty(AccountManager.Instance.NickName))
		{
			labelName.text = AccountManager.Instance.NickName;
		}
			
		if (AccountManager.Instance.IsPlatformSNS && !AccountManager.Instance.IsOfflineMode)
		{
			// SNS players online load the picture from their URL; offline or non-SNS players get a
			// bundled image chosen by ProfileImage.
			ProfileImageManager.Instance.SetImage(ref texProfile, AccountManager.Instance.PlayerImageURL, texProfile.gameObject);
		}
		else
		{
			texProfile.mainTexture = AssetBundleManager.Instance.GetProfileImage(AccountManager.Instance.ProfileImage);
		}

		if (!string.IsNullOrEmpty (AccountManager.Instance.CountryCode))
		{
			// The country code is used directly as the sprite name, so the atlas needs a sprite
			// named after each code.
			spriteNational.spriteName = AccountManager.Instance.CountryCode;
		}
	}
	
	/// <summary>
	/// 조약돌 값 설정
	/// </summary>
	void SettingsCash( int _cash )
	{
		// "n0" adds group separators with no decimals, so 12345 shows as "12,345" under an English
		// culture.
		labelCash.text = string.Format("{0:n0}", _cash);
	}
	
	/// <summary>
	/// 스테미나 값 설정
	/// </summary>
	void SettingsStamina( int _stamina, int _maxStamina )
	{
		// The label never shows more than the max: 10 of 8 shows "8" and "+2"; 5 of 8 with 125 s
		// left shows "2:05"; 8 of 8 shows the localized Max term.
		labelStamina.text = Mathf.Min( _stamina, _maxStamina ).ToString();
		
		if( _stamina > _maxStamina )
		{
			labelStaminaRemain.text = string.Format( "+{0}", _stamina - _maxStamina );
		}
		else if( _stamina < _maxStamina )
		{
			// The cast drops fractional seconds, so 125.9 shows as 2:05.
			int t = (int)AccountManager.Instance.StaminaData.StaminaRemainTime;
			labelStaminaRemain.text = string.Format( "{0}:{1:00}", t / 60, t % 60 );
		}
		else
		{
			labelStaminaRemain.text = I2.Loc.LocalizationManager.GetTermTranslation( "Max" );
		}
	}

	/// <summary>
	/// 버튼 이벤트
	/// </summary>
	void OnClickFunc( GameObject btn)
	{
		if (btn == btnProfile)
		{
			if( AccountManager.Instance.IsOfflineMode == true )
			{
				return;
			}

			Action<BaseNotify> callback = (notify) =>
			{
				// 요청 로딩 프로그래스 종료.
				NetworkLoading.Stop("RequestProfileLoad");
				
				// 자신의 정보 얻어옴.
				if (notify.Result == true)
				{
					UIPopupPanelProfile profilePopup = UIPopupPanelManager.PlayPopup<UIPopupPanelProfile>(PopupAttribute.BackOut);
					profilePopup.Play(( notify as ProfileLoadNotify ).Scores, SettingsPlayer);
				}
			};
			
			// The handler is set before RequestProfileLoad so it is in place when the reply
			// arrives.
			PacketManager.Instance.ResponseCallback = callback;
			PacketManager.Instance.RequestProfileLoad();
			
			// 로딩 프로그래스 표시.
			NetworkLoading.Play("RequestProfileLoad", 0f);
		}
		else if( btnPebble == btn )
		{
			if( AccountManager.Instance.IsOfflineMode == true )
			{
				return;
			}

			if( onStartPanel != null )
			{
				// Order matters: onStartPanel switches the menu first, and only then is
				// CurrentPanel read and cast to the shop panel.
				onStartPanel( Mainmenu.MenuType.Shop );
			}
			if( Mainmenu.CurrentPanel != null )
			{
				UIPopupPanelShop uiShop = Mainmenu.CurrentPanel as UIPopupPanelShop;
				uiShop.Play( UIPopupPanelShop.ShopType.Pebble );
			}
			DisableBottomNaviButton();
		}
		else if( btnStamina == btn )
		{
			if( AccountManager.Instance.IsOfflineMode == true )
			{
				return;
			}
			
			if( onStartPanel != null )
			{
				onStartPanel( Mainmenu.MenuType.Shop );
			}
			if( Mainmenu.CurrentPanel != null )
			{
				UIPopupPanelShop uiShop = Mainmenu.CurrentPanel as UIPopupPanelShop;
				uiShop.Play( UIPopupPanelShop.ShopType.Stamina );
			}
			DisableBottomNaviButton();
		}
	}

	private void DisableBottomNaviButton()
	{
		// Searches the scene each time; when no navigation panel exists nothing happens.
		UIPopupPanelNavi bottomPanel = FindObjectOfType<UIPopupPanelNavi>();
		if (bottomPanel != null)
		{
			bottomPanel.DisableCurrentAnimIconState();
		}
	}

	public void RefreshPlayerData()
	{
		SettingsCash(AccountManager.Instance.m_Pebble);
		SettingsPlayer();
	}
}
