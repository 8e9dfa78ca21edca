/*
 * Lets the player pick one of four weapons and then start. Clicks on all five buttons go to one
 * handler. A weapon click stores its index, 0 to 3, in GameData.Instance.CurrentItem and shows
 * only that weapon's check mark. Start calls onClickEvent and then closes the panel. Each time the
 * panel is shown, the check marks are redrawn from the stored selection.
 */
using UnityEngine;
using System;

public class UIPopupPanelEquipSelet : UIPopupPanel
{
	public GameObject BtnDudGun;
	public GameObject BtnCrossBow;
	public GameObject BtnCrazyGun;
	public GameObject BtnOneShotGun;
	public GameObject BtnStart;

	public GameObject GoCheckDudGun;
	public GameObject GoCheckCrossBow;
	public GameObject GoCheckCrazyGun;
	public GameObject GoCheckOneShotGun;

	public Action onClickEvent;

	void Awake()
	{
		UIEventListener.Get(BtnDudGun).onClick += OnClickEvent;
		UIEventListener.Get(BtnCrossBow).onClick += OnClickEvent;
		UIEventListener.Get(BtnCrazyGun).onClick += OnClickEvent;
		UIEventListener.Get(BtnOneShotGun).onClick += OnClickEvent;
		UIEventListener.Get(BtnStart).onClick += OnClickEvent;

	}

	protected override void OnIn(bool isFirstCall)
	{
		SetCheckItem(GameData.Instance.CurrentItem);
	}


	/// <summary>
	/// An index outside 0 to 3 is still stored but hides every check mark.
	/// </summary>
	void SetCheckItem(int index)
	{
		GameData.Instance.CurrentItem = index;
		GoCheckDudGun.SetActive(index == 0);
		GoCheckCrossBow.SetActive(index == 1);
		GoCheckCrazyGun.SetActive(index == 2);
		GoCheckOneShotGun.SetActive(index == 3);

	}
	void OnClickEvent(GameObject go)
	{
		if(BtnStart == go )
		{
			// onClickEvent must be set before Start is pressed, because it is called without a
			// null check.
			onClickEvent();
			Out();
		}
		else if(BtnDudGun == go)
		{
			SetCheckItem(0);
		}
		else if(BtnCrossBow == go)
		{
			SetCheckItem(1);
		}
		else if(BtnCrazyGun == go)
		{
			SetCheckItem(2);
		}
		else if(BtnOneShotGun == go)
		{
			SetCheckItem(3);
		}
	}


}
