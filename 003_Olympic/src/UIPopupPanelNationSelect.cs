/*
 * Country picker grouped by continent. Play stores the callback, converts the preselected code to
 * three-letter form, and finds its continent, defaulting to Europe. SelectContinent then rebuilds
 * a wrap list with rows of five countries for that continent. Rows are filled on demand through
 * OnUpdateSlot, which passes each row the selected name and tracks the highlighted slot; tapping a
 * nation deselects the previous slot. OK reports the chosen code to the caller and closes, and the
 * arrows cycle through continents from Europe to Africa, wrapping at each end.
 */
using UnityEngine;
using System;
using BaseCommon;

public class UIPopupPanelNationSelect : UIPopupPanel
{
	public UIWrapContentsList uiWrapContentList;
	public UIScrollView uiScrollView;
	
	[SerializeField]
	GameObject m_btnOK;
	[SerializeField]
	GameObject m_btnPrevContinent;
	[SerializeField]
	GameObject m_btnNextContinent;
	[SerializeField]
	UISprite m_spriteContinent;
	[SerializeField]
	UILabel m_labelContinent;
	
	Action<string> onSelectNation;

	/// <summary>
	/// Integer form of CommonDefine.Continental, kept between Europe and Africa by SelectContinent.
	/// </summary>
	int continentIndex;
	
	string selectNationName;
	
	UINationSelectSlotNation prevSlotNation;
	
	void Awake()
	{
		UIEventListener.Get(m_btnOK).onClick += OnClickFunction;
		UIEventListener.Get(m_btnPrevContinent).onClick += OnClickFunction;
		UIEventListener.Get(m_btnNextContinent).onClick += OnClickFunction;
		uiWrapContentList.onUpdateSlot = OnUpdateSlot;
	}
	
	public void Play( Action<string> _onselectNation, string _selectNationName )
	{
		onSelectNation = _onselectNation;
		
		selectNationName = _selectNationName;

		continentIndex = (int)CommonDefine.Continental.Europe;

		if ( !string.IsNullOrEmpty( selectNationName ) )
		{
			// The code is first tried as two-letter and converted to three-letter form. A
			// three-letter code keeps its form and only sets the continent. A code found in
			// neither leaves both the name and Europe unchanged.
			BaseCountry_Code countryCode = TableManager.Instance.Country.GetCode2(selectNationName);
			
			if ( countryCode != null )
			{
				selectNationName = countryCode.CountryCode3;
				
				continentIndex = (int)CommonDefine.StringToContinental( countryCode.Continental );
			}
			else
			{
				countryCode = TableManager.Instance.Country.GetCode3(selectNationName);
				
				if ( countryCode != null )
				{
					continentIndex = (int)CommonDefine.StringToContinental( countryCode.Continental );
				}
			}
		}	
		
		SelectContinent();
	}
	
	void OnUpdateSlot(GameObject _objectSlot, int _index, bool isUpdate)
	{
		UINationSelectSlotContent content = _objectSlot.GetComponent<UINationSelectSlotContent>();
		
		if ( content != null )
		{
			UINationSelectSlotNation selectSlotNation = content.Play( _index, continentIndex, selectNationName, OnSelectNation );
			
			// Net effect: prevSlotNation changes only when a row returns a slot, and rows
			// returning null leave it alone.
			if ( prevSlotNation == null || selectSlotNation != null )
			{
				prevSlotNation = selectSlotNation;
			}
		}
	}

	void OnClickFunction(GameObject go)
	{
		if(go == m_btnOK)
		{			
			if ( onSelectNation != null )
			{
				onSelectNation( selectNationName );
			}
			// OK reports the current selection even if it was never changed; after Play that is
			// the three-letter form of the preselected code.
			Out();
		}
		else if(go == m_btnPrevContinent )
		{
			continentIndex--;
			SelectContinent();
		}
		else if(go == m_btnNextContinent )
		{
			continentIndex++;
			SelectContinent();
		}
	}
	
	void SelectContinent()
	{
		// Europe and Africa are the two ends of the range: stepping before Europe jumps to Africa,
		// and stepping past Africa returns to Europe.
		if ( continentIndex < (int)CommonDefine.Continental.Europe )
		{
			continentIndex = (int)CommonDefine.Continental.Africa;
		}
		else if ( continentIndex > (int)CommonDefine.Continental.Africa )
		{
			continentIndex = (int)CommonDefine.Continental.Europe;
		}
		
		// The sprite name carries the continent number with two digits; for example, 3 gives
		// Continent03.
		m_spriteContinent.spriteName = string.Format("Continent{0:D2}", continentIndex);
		m_spriteContinent.MakePixelPerfect();

		string strCategoryCode = string.Format("NationSelect_{0}", ((CommonDefine.Continental)continentIndex).ToString());
		m_labelContinent.text = I2.Loc.LocalizationManager.GetTermTranslation(strCategoryCode);
		
		int nationCount = TableManager.Instance.Country.GetContinental( (CommonDefine.Continental)continentIndex ).Count;
		
		// Ceiling division into rows of five: 23 nations give 4 full rows plus 1, for 5 rows,
		// while 20 nations give exactly 4.
		int countList = nationCount / 5;

		countList += nationCount % 5 == 0 ? 0 : 1;

		// The list is emptied, refilled with countList rows, and scrolled back to the first row.
		uiWrapContentList.AllDelete();

		uiWrapContentList.Play( countList, null );
		
		uiWrapContentList.SetPosition( 0, countList );
	}

	void OnSelectNation( UINationSelectSlotNation _selectSlotNation )
	{
		// Tapping the slot already tracked does nothing. Otherwise the old slot drops its
		// highlight, and the new nation's name becomes what OK reports.
		if ( _selectSlotNation != prevSlotNation )
		{
			if ( prevSlotNation != null )
			{
				prevSlotNation.SelectCancel();
			}
			selectNationName = _selectSlotNation.NationName;
			prevSlotNation = _selectSlotNation;
		}
	}
	
	void onResponseCountryChange()
	{
		AccountManager.Instance.CountryCode = selectNationName;
		AccountManager.Instance.SaveAccountInfo();
		AccountManager.Instance.Save();
	}
}
