/*
 * Shows the account's current country flag and name and lets the player either open the country
 * picker or confirm. The picker reports back through OnSelectNation, which only updates the
 * displayed choice. Confirm saves the code to the account, sends a change request, and closes the
 * panel; OnClickEvent runs when the response arrives.
 */
using UnityEngine;
using System;
using GarmeLia.Common;
using BaseCommon;


public class UIPopupPanelNationCurrent : UIPopupPanel
{
	[SerializeField]
	GameObject m_btnNationSelect;

	[SerializeField]
	GameObject m_btnConfirmCurrent;

	[SerializeField]
	UITexture m_texCurrentNation;

	[SerializeField]
	UILabel m_labelCurrentNation;

	public Action OnClickEvent;


	public Action<string> OnLoginEvent;

	/// <summary>
	/// The code currently shown. It is reset from the account on each entry and handed to the
	/// picker as the preselected country.
	/// </summary>
	string currentNationName;

    public bool bChangedNationFirstLogin;

	void Awake()
	{
		UIEventListener.Get(m_btnNationSelect).onClick += OnClickFunction;
		UIEventListener.Get(m_btnConfirmCurrent).onClick += OnClickFunction;
	}

	protected override void OnIn( bool isFirstCall)
	{
		OnSelectNation( AccountManager.Instance.CountryCode );
	}

	void OnClickFunction(GameObject go)
	{
		if(go == m_btnNationSelect)
		{
			UIPopupPanelNationSelect panel = UIPopupPanelManager.PlayPopup<UIPopupPanelNationSelect>(PopupAttribute.None);
			// The picker reports back here; nothing is saved until confirm.
			panel.Play( OnSelectNation, currentNationName );
		}
		else if(go == m_btnConfirmCurrent)
		{
			// The account stores the code as chosen, which is the three-letter form after using
			// the picker, while the request below carries the two-letter form.
			AccountManager.Instance.CountryCode = currentNationName;
			AccountManager.Instance.SaveAccountInfo();
			AccountManager.Instance.Save();

			// Looked up by three-letter code but sent as the two-letter code; a code that is not
			// found as three-letter is sent as it is.
			BaseCountry_Code data = TableManager.Instance.Country.GetCode3( currentNationName );
			// The response callback is assigned before the request is sent.
			PacketManager.Instance.ResponseCallback = OnResponseChangeNation;
			PacketManager.Instance.RequestProfileChangeCountry( data != null ? data.CountryCode2 : currentNationName );

			Out();
		}
	}

	void OnResponseChangeNation( BaseNotify notify )
	{
		if ( OnClickEvent != null )
		{
			OnClickEvent();
		}
	}

	void OnSelectNation( string _nation )
	{
		currentNationName = _nation;

		m_texCurrentNation.mainTexture = AssetBundleManager.Instance.GetFlagImage(currentNationName);
		// The translation term is the code in upper case; for example, "fra" looks up "FRA".
		m_labelCurrentNation.text = I2.Loc.LocalizationManager.GetTermTranslation( currentNationName.ToUpper() );
	}
}
