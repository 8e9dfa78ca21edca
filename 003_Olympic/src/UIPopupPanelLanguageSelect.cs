/*
 * Shows a check mark per language button and lets the player pick a language. Each button's array
 * index is cast to CommonDefine.LanguageType, so the button order must match the enum values. OK
 * applies the choice to I2 Localization by enum name, reports its integer value through the
 * callback given to Play, and closes the popup. Close leaves without applying anything.
 */
using UnityEngine;
using System;
using Olympic.Common;

public class UIPopupPanelLanguageSelect : UIPopupPanel 
{
	[System.Serializable]
	public struct LanguageButton 
	{
		public GameObject objectButton;
		public GameObject objectCheck;
	}
	public LanguageButton[] languageButton;
	public GameObject btnClose;
	public GameObject btnOk;

	private Action<int> 	onSetLanguage				= null;
	private	CommonDefine.LanguageType					m_SelectLanguageType		= CommonDefine.LanguageType.None;

	private void Awake()
	{
		for( int i = 0; i < languageButton.Length; ++i )
		{
			UIEventListener.Get( languageButton[ i ].objectButton ).onClick = OnClickFunction;
		}
		UIEventListener.Get( btnOk ).onClick	= OnClickFunction;
		UIEventListener.Get( btnClose ).onClick	= OnClickFunction;
	}

	protected override void OnIn( Boolean isFirstCall )
	{
	}

	public void Play( int _selectLanguageIndex, Action<Int32> _onSetlanguage ) 
	{			
		onSetLanguage												= _onSetlanguage;
		SelectLanguage( ( CommonDefine.LanguageType )_selectLanguageIndex );
	}

	private void SelectLanguage( CommonDefine.LanguageType _languageType ) {
		m_SelectLanguageType										= _languageType;
		
		for( int index = 0; index < languageButton.Length; ++index ) {
			// Only the button whose index equals the selected value shows its check, so a value
			// outside the array range, such as one past the last index, leaves every check hidden.
			languageButton[index].objectCheck.SetActive( index == ( int )m_SelectLanguageType );
		}
	}
		
	private void OnClickFunction( GameObject go ) {
		for( int index = 0; index < languageButton.Length; ++index ) {	
			if ( languageButton[index].objectButton == go ) {
				SelectLanguage( ( CommonDefine.LanguageType )index );
			}
		}
		
		if ( btnOk == go ) {
			I2.Loc.LocalizationManager.CurrentLanguage				= m_SelectLanguageType.ToString();
			
			if ( onSetLanguage != null )
			{
				onSetLanguage( ( Int32 )m_SelectLanguageType );
			}
			
			Out();
		} else if ( btnClose == go ) {
			Out();
		}
	}
}
