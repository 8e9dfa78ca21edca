/*
 * Medal ranking popup with World, National, Friend and League tabs driven by UIToggles. A tab
 * click turns its toggle on, and that toggle's onChange handler switches m_rankState. The handler
 * then updates the player's own row and the time label and refills the wrap list, whose rows
 * OnUpdateSlot fills by index. The Friend tab empties the list, hides the own row and shows
 * buttonFacebook.
 */
using UnityEngine;

public class UIPopupPanelMedalRanking : UIPopupPanel
{

	private enum RankState
	{
		None = -1,
		World,
		National,
		Friend,
		League,
		Count,
	}
	
	public UIToggle toggleWorld;
	public UIToggle toggleNational;
	public UIToggle toggleFriend;
	public UIToggle toggleLeague;
	public UILabel labelRemainTime;
	
	public GameObject buttonFacebook;
	
	public UIWrapContentsList wrapContentsList;
	
	public UIMedalRankingSlot mySlot;
	
	/// <summary>
	/// None means no tab has been applied yet, so the first handler to pass the guard always takes
	/// effect.
	/// </summary>
	private RankState m_rankState = RankState.None;
	private int m_initCount;
	
	void Awake()
	{
		UIEventListener.Get(toggleWorld.gameObject).onClick += OnClickEvent;
		UIEventListener.Get(toggleNational.gameObject).onClick += OnClickEvent;
		UIEventListener.Get(toggleFriend.gameObject).onClick += OnClickEvent;
		UIEventListener.Get(toggleLeague.gameObject).onClick += OnClickEvent;
		
		UIEventListener.Get(buttonFacebook).onClick += OnClickEvent;
		
		EventDelegate.Add(toggleWorld.onChange, OnToggleWorld);
		EventDelegate.Add(toggleNational.onChange, OnToggleNational);
		EventDelegate.Add(toggleFriend.onChange, OnToggleFriend);
		EventDelegate.Add(toggleLeague.onChange, OnToggleLeague);
		
		wrapContentsList.onUpdateSlot = OnUpdateSlot;
		
		buttonFacebook.SetActive(false);
	}
	
	protected override void OnIn(bool isFirstCall)
	{
		// Only the first opening resets the own row and m_initCount; reopening keeps the current
		// tab and the counter.
		if(isFirstCall == true)
		{
			mySlot.Play(0, string.Empty, "kr", "Player", 0, 0, 0);
			m_initCount = 0;
		}
	}
	
	private void OnToggleWorld()
	{
		// The counter is shared by all four handlers. After OnIn sets it to 0, the first call runs
		// because 0 != 0 is false. The next three return, as the counter reaches 2, 3 and 4, each
		// ≤ Count (4). From the fifth call on, the guard passes because 5 > 4.
		if(m_initCount++ != 0 && m_initCount <= (int)RankState.Count)
			return;
		
		// Choosing the tab already shown does nothing, so the list isn't rebuilt.
		if(m_rankState == RankState.World)
			return;
		
		m_rankState = RankState.World;
		
		mySlot.Refresh(0);
		
		// Writes fixed day, hour and minute values into the remaining-time label; each tab uses
		// its own numbers.
		labelRemainTime.text = string.Format("{0}d {1}h {2}m", 1,2,3);
		
		wrapContentsList.AllDelete();
		// Clears the list, passes 100 to Play and scrolls back to the start; rows are then filled
		// through OnUpdateSlot.
		wrapContentsList.Play(100, null);
		wrapContentsList.SetPosition(0);
		
		buttonFacebook.SetActive(false);
	}

	private void OnToggleNational()
	{
		if(m_initCount++ != 0 && m_initCount <= (int)RankState.Count)
			return;
		
		if(m_rankState == RankState.National)
			return;
		
		m_rankState = RankState.National;
		
		mySlot.Refresh(1);
		
		labelRemainTime.text = string.Format("{0}d {1}h {2}m", 4,5,6);
		
		wrapContentsList.AllDelete();
		wrapContentsList.Play(100, null);
		wrapContentsList.SetPosition(0);
		
		buttonFacebook.SetActive(false);
	}
	
	private void OnToggleFriend()
	{
		if(m_initCount++ != 0 && m_initCount <= (int)RankState.Count)
			return;
		
		if(m_rankState == RankState.Friend)
			return;
		
		m_rankState = RankState.Friend;

		labelRemainTime.text = string.Format("{0}d {1}h {2}m", 7,8,9);
		
		wrapContentsList.AllDelete();
		// Friend shows no list. Hide turns off the own row, and the Refresh in any other tab turns
		// it back on.
		mySlot.Hide();
		
		buttonFacebook.SetActive(true);
	}
	
	private void OnToggleLeague()
	{
		if(m_initCount++ != 0 && m_initCount <= (int)RankState.Count)
			return;
		
		if(m_rankState == RankState.League)
			return;
		
		m_rankState = RankState.League;
		
		mySlot.Refresh(3);
		
		labelRemainTime.text = string.Format("{0}d {1}h {2}m", 10,11,12);
		
		wrapContentsList.AllDelete();
		wrapContentsList.Play(100, null);
		wrapContentsList.SetPosition(0);
		
		buttonFacebook.SetActive(false);
	}
	
	private void OnUpdateSlot(GameObject _objectSlot, int _index, bool isUpdate)
	{
		UIMedalRankingSlot uiSlot = _objectSlot.GetComponent<UIMedalRankingSlot>();
	
		if(null != uiSlot)
		{
			// Row data comes only from the index: index 3 shows rank 3 with 97 of each medal.
			int totalMedalCount = 100 - _index;
			uiSlot.Play(_index, string.Empty, "kr", "Player" + _index, totalMedalCount, totalMedalCount, totalMedalCount);
		}
	}
	
	private void OnClickEvent(GameObject go)
	{
		if(toggleWorld.gameObject == go)
		{
			// Setting value to true selects the tab; the switching itself happens in that toggle's
			// onChange handler.
			toggleWorld.value = true;
		}
		else if(toggleNational.gameObject == go)
		{
			toggleNational.value = true;
		}
		else if(toggleFriend.gameObject == go)
		{
			toggleFriend.value = true;
		}
		else if(toggleLeague.gameObject == go)
		{
			toggleLeague.value = true;
		}
		else if(buttonFacebook == go)
		{
			// Clicking buttonFacebook only hides it.
			buttonFacebook.SetActive(false);
		}
	}
}
