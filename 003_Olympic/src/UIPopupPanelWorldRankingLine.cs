/*
 * Shows a ranking popup with three tabs (game friends, world, national) whose sport choice is
 * delegated to UIRankingSelectSport, where eSport.None means the overall medal ranking. Tab and
 * sport-button clicks funnel into SettingRankingList. That method applies the medal-threshold
 * gate, reuses rank data held by SportRankingDataManager while m_RequestDuration is positive and
 * IsRankCount reports entries, or else requests it with SelectRanking as PacketManager's response
 * callback. ShowRankList then fills the wrap list with entries after the top rankers and redraws
 * top rankers, my row and the remaining time. The panel initializes only on its first OnIn, so
 * later openings keep the last tab and sport.
 */
using UnityEngine;
using Olympic.Common;
using I2.Loc;


public class UIPopupPanelWorldRankingLine : UIPopupPanel {
	const int DAY = 24 * 60 * 60;

	const int HOUR = 60 * 60;

	const int MINUTE = 60;

	[SerializeField]
	UIWrapContentsList uiWrapContentList;

	[SerializeField]
	UICustomAnimationObject[] btnTab;

	[SerializeField]
	GameObject btnPrev;
	[SerializeField]
	GameObject btnNext;

	[SerializeField]
	UIRankingSelectSport rankingSelectSport;

	[SerializeField]
	GameObject remainTimeText;
	[SerializeField]
	UILabel labelRemainTime;

	[SerializeField]
	UIFriendRankingListSlotContent myData;
	[SerializeField]
	UIFriendRankingListSlotContent[] topRanker;

	[SerializeField]
	GameObject notAssignedRanking;

	[SerializeField]
	UISprite spriteNational;

	public System.Action<Mainmenu.MenuType> onStartPanel;

	/// <summary>
	/// Starts as eGameFriend, so picking that tab before any other does nothing.
	/// </summary>
	ERankType currentTabPosition = ERankType.eGameFriend;

	/// <summary>
	/// Seconds until the remaining-time label refreshes; OnUpdate resets it to 6 after each
	/// refresh.
	/// </summary>
	float m_Timer = 6.0f;

	void Awake()
	{
		uiWrapContentList.onUpdateSlot = OnUpdateSlot;

		for (int i = 0; i < btnTab.Length; i++)
		{
			UIEventListener.Get(btnTab[i].buttonObject).onClick += OnClickFunction;
		}

		UIEventListener.Get(btnPrev).onClick += OnClickFunction;
		UIEventListener.Get(btnNext).onClick += OnClickFunction;
	}

	protected override void OnIn(bool isFirstCall)
	{
		// Only the first opening sets the flag sprite, initializes the sport selector and loads
		// the list.
		if (isFirstCall)
		{
			spriteNational.spriteName = AccountManager.Instance.CountryCode;
			rankingSelectSport.Init();
			SettingRankingList();
		}
	}

	protected override void OnUpdate()
	{
		m_Timer -= TimeHelper.updateDeltaTime;

		if (m_Timer <= 0.0f)
		{
			SettingRemainTime();
			m_Timer = 6.0f;
		}
	}

	void PlayCurrentTabAnim(ERankType _tabPosition)
	{
		if (currentTabPosition == _tabPosition)
			return;

		// The tab is stored before the buttons animate and before SettingRankingList reads it.
		currentTabPosition = _tabPosition;

		for (int i = 0; i < btnTab.Length; ++i)
		{
			// Casts ERankType to ERankTab, so the two enums must share numeric values for these
			// tabs.
			btnTab[i].Play((ERankTab)currentTabPosition);
		}

		SettingRankingList();
	}

	void SettingRankingList()
	{
		// Only the game-friend tab is gated by the medal threshold; when gated, the notice
		// replaces the remaining-time labels.
		bool isNotAssignedRanking = CheckRankingAssigned() == false && currentTabPosition == ERankType.eGameFriend;
		notAssignedRanking.SetActive(isNotAssignedRanking);
		remainTimeText.SetActive(!isNotAssignedRanking);
		labelRemainTime.gameObject.SetActive(!isNotAssignedRanking);

		// Offline or gated, the list and top rankers are cleared and only my row is drawn from
		// held data.
		if (AccountManager.Instance.IsOfflineMode || isNotAssignedRanking)
		{
			uiWrapContentList.AllDelete();
			for (int i = 0; i < topRanker.Length; i++)
			{
				topRanker[i].gameObject.SetActive(false);
			}
			
			InitMyData();
			return;
		}

		// Held data is reused while m_RequestDuration is positive and the list has entries; this
		// method never changes m_RequestDuration itself.
		if(AccountManager.Instance.m_RequestDuration > 0.0f
			&& SportRankingDataManager.Instance.IsRankCount(currentTabPosition,rankingSelectSport.CurrentSport))
		{
			ShowRankList();
		}
		else
		{
			switch(currentTabPosition)
			{
				case ERankType.eGameFriend:
					if (rankingSelectSport.CurrentSport == eSport.None)
					{
						PacketManager.Instance.ResponseCallback = SelectRanking;
						PacketManager.Instance.RequestRankMedalGameFriend();
						NetworkLoading.Play("RequestSportRankingData", 0);
					}
					else
					{
						PacketManager.Instance.ResponseCallback = SelectRanking;
						
						PacketManager.Instance.RequestRankSportGameFriend(rankingSelectSport.CurrentSport);
						NetworkLoading.Play("RequestSportRankingData", 0);
					}

					break;
				case ERankType.eWorld:

					if (rankingSelectSport.CurrentSport == eSport.None)
					{
						PacketManager.Instance.ResponseCallback = SelectRanking;
						PacketManager.Instance.RequestMedalRankingWorld();
						NetworkLoading.Play("RequestSportRankingData", 0);
					}
					else
					{
						PacketManager.Instance.ResponseCallback = SelectRanking;
						
						PacketManager.Instance.RequestSportRankingWorld(rankingSelectSport.CurrentSport);
						NetworkLoading.Play("RequestSportRankingData", 0);
					}
					break;
				case ERankType.eNational:
					
					if (rankingSelectSport.CurrentSport == eSport.None)
					{
						PacketManager.Instance.ResponseCallback = SelectRanking;
						PacketManager.Instance.RequestMedalRankingCountry();
						NetworkLoading.Play("RequestSportRankingData", 0);
					}
					else
					{
						PacketManager.Instance.ResponseCallback = SelectRanking;
						
						PacketManager.Instance.RequestSportRankingCountry(rankingSelectSport.CurrentSport);
						NetworkLoading.Play("RequestSportRankingData", 0);
					}
					break;
			}
		}

	}

	void SelectRanking(GarmeLia.Common.BaseNotify notify)
	{
		PacketManager.Instance.ResponseCallback = null;

		NetworkLoading.Stop("RequestSportRankingData");
		// A null or failed response clears the list and top rankers.
		if (notify == null || notify.ErrorCode != 0)
		{
			uiWrapContentList.AllDelete();
			for (int i = 0; i < topRanker.Length; i++)
			{
				topRanker[i].gameObject.SetActive(false);
			}
			return;
		}
		ShowRankList();
	}

	void ShowRankList()
	{
		uiWrapContentList.AllDelete();
		int listSize = SportRankingDataManager.Instance.GetRankData(currentTabPosition, rankingSelectSport.CurrentSport).Count;
		// The first topRanker.Length entries are left out, matching the offset in OnUpdateSlot: 10
		// entries with 3 top slots give 7 rows.
		uiWrapContentList.Play(Mathf.Max(0, listSize - topRanker.Length));
		
		InitMyData();
		InitTopRanker();
		SettingRemainTime();
	}

	void InitMyData()
	{
		var myRankData = SportRankingDataManager.Instance.GetMyRankData(currentTabPosition, rankingSelectSport.CurrentSport);
		
		string myName = AccountManager.Instance.m_playerName;
		// The nickname is used only on SNS platforms and only when it is non-empty.
		if (AccountManager.Instance.IsPlatformSNS && string.IsNullOrEmpty(AccountManager.Instance.NickName) == false)
		{
			myName = AccountManager.Instance.NickName;
		}

		// My row counts as ranked when my data exists and the list has entries; otherwise Init
		// resets it for the medal or sport layout.
		if(myRankData != null 
			&& SportRankingDataManager.Instance.IsRankCount(currentTabPosition,rankingSelectSport.CurrentSport))
		{
			if (rankingSelectSport.CurrentSport == eSport.None)
			{
				myData.Play(myName, myRankData as RankMedal);
			}
			else
			{
				myData.Play(myName, myRankData as RankSport);
			}
		}
		else
		{
			myData.Init(myName, rankingSelectSport.CurrentSport == eSport.None);
		}
	}

	
	void InitTopRanker()
	{
		var rankList = SportRankingDataManager.Instance.GetRankData(currentTabPosition, rankingSelectSport.CurrentSport);

		string playerName;
		for (int i = 0; i < topRanker.Length; i++)
		{
			// Slots past the list end are hidden; activeSelf then reads that flag, so only slots
			// backed by an entry are filled.
			topRanker[i].gameObject.SetActive(i < rankList.Count);
			if (topRanker[i].gameObject.activeSelf)
			{
				playerName = string.IsNullOrEmpty(rankList[i].ProfileName) ? rankList[i].Nickname : rankList[i].ProfileName;
				if (rankingSelectSport.CurrentSport == eSport.None)
				{
					topRanker[i].Play(playerName, rankList[i] as RankMedal);	
				}
				else
				{
					topRanker[i].Play(playerName, rankList[i] as RankSport);	
				}
			}
		}
	}

	void SettingRemainTime()
	{
		// Same split as in the four-tab popup: 3700 seconds gives 0 days, 1 hour and 1 minute.
		int remainingDay = (int)(AccountManager.Instance.m_RankingRemainTimeTS / DAY);
		int remainingHour = (int)(AccountManager.Instance.m_RankingRemainTimeTS % DAY) / HOUR;
		int remainingMinute = (int)(AccountManager.Instance.m_RankingRemainTimeTS - (DAY * remainingDay + HOUR * remainingHour)) / MINUTE;
		labelRemainTime.text = LocalizationManager.GetTermTranslationArgs("RemainTimeDayHourMinute", remainingDay, remainingHour, remainingMinute);
	}

	void OnUpdateSlot(GameObject _objectSlot, int _index, bool isUpdate)
	{
		// Wrap-list slot 0 maps to the entry right after the last top-ranker slot.
		_index += topRanker.Length;

		var rankList = SportRankingDataManager.Instance.GetRankData(currentTabPosition, rankingSelectSport.CurrentSport);
		string playerName = string.IsNullOrEmpty(rankList[_index].ProfileName) ? rankList[_index].Nickname : rankList[_index].ProfileName;
		var uiFriendRankingListSlotContent = _objectSlot.GetComponent<UIFriendRankingListSlotContent>();

		if (rankingSelectSport.CurrentSport == eSport.None)
		{
			uiFriendRankingListSlotContent.Play(playerName, rankList[_index] as RankMedal);
		}
		else
		{
			uiFriendRankingListSlotContent.Play(playerName, rankList[_index] as RankSport);
		}
	}
	bool CheckRankingAssigned()
	{
		// Sums current gold, silver and bronze and compares the total with the configured group
		// medal requirement.
		int Medal = 0;
		Medal += SportRankingDataManager.Instance.GetMyMedalDataCurrent().Medal.Gold;
		Medal += SportRankingDataManager.Instance.GetMyMedalDataCurrent().Medal.Silver;
		Medal += SportRankingDataManager.Instance.GetMyMedalDataCurrent().Medal.Bronze;
		return Medal >= TableManager.Instance.GameConfig.GetGroupNeedMedal();
	}

	void OnClickFunction(GameObject go)
	{
		for (int i = 0; i < btnTab.Length; i++)
		{
			if(go == btnTab[i].buttonObject)
			{
				// The button index is cast straight to ERankType, so btnTab must be ordered by
				// that enum's values.
				PlayCurrentTabAnim((ERankType)i);
			}
		}

		if(go == btnPrev)
		{
			// The selector moves first so SettingRankingList reads the new CurrentSport.
			rankingSelectSport.PrevMove();
			SettingRankingList();
		}
		else if(go == btnNext)
		{
			rankingSelectSport.NextMove();
			SettingRankingList();
		}
	}
}
