/*
 * Blitz tutorial variant: OnCheckButton reports the three buttons and ExceptionSportSelect, so any
 * page showing one of them hides the next buttons, and the empty OnIn override replaces the base
 * popup's entry behaviour.
 */
using UnityEngine;

public class UIPopupPanelTutorialBlitz : UIPopupPanelTutorial
{
	public UISprite spriteTotalRank;
	public UILabel labelTotalRank;
	public UILabel labelBestScore;
	public GameObject BtnBlitz;
	public GameObject BtnStart;
	public GameObject BtnSport;
	public GameObject ExceptionSportSelect;
	public UILabel LabelAdmission;
	public System.Action onSelectBlitz;
	public System.Action onBlitzItemSelect;
	public System.Action onBlitzStart;

	protected override void OnAwake()
	{
		UIEventListener.Get(BtnBlitz).onClick += OnEventClick;
		UIEventListener.Get(BtnStart).onClick += OnEventClick;
		UIEventListener.Get(BtnSport).onClick += OnEventClick;
	}

	protected override void OnIn(bool isFirstCall)
	{
	}

	protected override bool OnCheckButton(GameObject go)
	{
		if (go == BtnBlitz ||
			go == BtnStart ||
			go == BtnSport ||
			go == ExceptionSportSelect)
		{
			return true;
		}

		return false;
	}

	void OnEventClick(GameObject go)
	{
	}
}
