/*
 * Shows a ranking popup with four tabs of rank lists: Facebook friends, game friends, world and
 * national. These are crossed with a cyclic sport selector, where eSport.None stands for the
 * overall medal ranking and any other value for one sport's ranking. Tab and sport clicks update
 * m_selectRankType and m_currentSelectedSport, replay the tab and carousel animations, reset which
 * panels are visible through InitializeOpenedState, and then call RequestSportRankingData. That
 * method either reuses rank data already held by SportRankingDataManager or sends a request with
 * SelectCurrentSport registered as PacketManager's response callback, and SelectCurrentSport
 * rebuilds the view through PlayRanking. The first m_TopRanker.Length entries of each list go to
 * fixed top-ranker slots and the rest fill the wrap list, and the two friend tabs are gated by a
 * total-medal threshold from the game config.
 */
using UnityEngine;
using Olympic.Common;
using I2.Loc;
using GarmeLia.Common;

public class UIPopupPanelWorldRanking : UIPopupPanel {
	/// <summary>
	/// Seconds per day, hour and minute, used to split m_RankingRemainTimeTS, a count of seconds,
	/// into the parts shown on the remaining-time label.
	/// </summary>
	const int DAY = 24 * 60 * 60;

	const int HOUR = 60 * 60;

	const int MINUTE = 60;

	[SerializeField]
	UIWrapContentsList uiWrapContentList;
	[SerializeField]
	UIScrollView uiScrollView;

	 
	[SerializeField]
	GameObject m_btnNextSport;
	[SerializeField]
	GameObject m_btnPrevSport;



	[SerializeField]
	UILabel m_labelRemainedTime;

	[SerializeField]
	UIFriendRankingListSlotContent m_myData;

	/// <summary>
	/// Fixed slots for the first entries of the rank list; their count is also the offset that
	/// wrap-list slots add to reach their entry.
	/// </summary>
	[SerializeField]
	UIFriendRankingListSlotContent[] m_TopRanker;

	
	/// <summary>
	/// Carousel objects indexed by the integer value of eSport, None included; each needs an
	/// Animation component holding the clips named below.
	/// </summary>
	[SerializeField]
	GameObject[] sportObject;

	/// <summary>
	/// Tab buttons whose array index picks the tab in OnClickFunction: 0 Facebook friends, 1 game
	/// friends, 2 world, 3 national.
	/// </summary>
	[SerializeField]
	UICustomAnimationObject[] m_animObject;


	[SerializeField]
	GameObject m_objFacebook;
	[SerializeField]
	GameObject m_objNotAssignedRanking;

	[SerializeField]
	GameObject m_btnFBLogin;

	[SerializeField]
	GameObject m_ListObject;

	[SerializeField]
	UISprite m_spriteUserNation;
	[SerializeField]
	UILabel m_objMyDataRequiresMedal;
	[SerializeField]
	UILabel m_RankingListRequiresMedal;
	[SerializeField]
	GameObject m_labelRemainTimeText;
	ERankTab currentTabPosition = ERankTab.eNone;
	/// <summary>
	/// Clip names indexed by carousel position; SelectCurrentSportAnim plays idle index 1 on the
	/// next sport, 2 on the current one and 3 on the previous one, and the next and prev arrays are
	/// indexed the same way by the button animations.
	/// </summary>
	string[] m_arrIdleAnimName = new string[4] { "RankingListContinetIdle1", "RankingListContinetIdle2", "RankingListContinetIdle3", "RankingListContinetIdle4" };
	string[] m_arrNextAnimName = new string[4] { "RankingListContinetNext1", "RankingListContinetNext2", "RankingListContinetNext3", "RankingListContinetNext4" };
	string[] m_arrPrevAnimName = new string[4] { "RankingListContinetPrev1", "RankingListContinetPrev2", "RankingListContinetPrev3", "RankingListContinetPrev4" };


	/// <summary>
	/// Countdown in seconds until the remaining-time label is rebuilt; OnIn sets it to 0 so the
	/// first update refreshes at once.
	/// </summary>
	float m_Timer = 6.0f;

	ERankType	m_selectRankType = ERankType.eFBFriend;
	eSport		m_currentSelectedSport = eSport.None;

	void Awake()
	{
		UIEventListener.Get(m_btnNextSport.gameObject).onClick += OnClickFunction;
		UIEventListener.Get(m_btnPrevSport.gameObject).onClick += OnClickFunction;
		UIEventListener.Get(m_btnFBLogin).onClick += OnClickFunction;
		for (int i = 0; i < m_animObject.Length; ++i)
		{
			UIEventListener.Get(m_animObject[i].buttonObject).onClick += OnClickFunction;
		}

		uiWrapContentList.onUpdateSlot = OnUpdateSlot;
		// Both insufficient-medal messages are formatted once here with the configured medal
		// requirement.
		m_objMyDataRequiresMedal.text = LocalizationManager.GetTermTranslationArgs("Message_MedalInsufficient", TableManager.Instance.GameConfig.GetGroupNeedMedal());
		m_RankingListRequiresMedal.text = LocalizationManager.GetTermTranslationArgs("Message_MedalInsufficient", TableManager.Instance.GameConfig.GetGroupNeedMedal());
	}

	protected override void OnIn(bool IsFirstCall)
	{
		
		// Every opening resets to the Facebook-friend tab with the overall medal ranking, whatever
		// tab was left selected before.
		m_Timer = 0;
		m_selectRankType = ERankType.eFBFriend;
		m_currentSelectedSport = eSport.None;
		m_labelRemainedTime.text = string.Empty;
		m_spriteUserNation.spriteName = AccountManager.Instance.CountryCode;
		PlayCurrentTabAnim(ERankTab.eFBFriend);
		SelectCurrentSportAnim();
		InitializeOpenedState(/*bFBList:*/ true);

		// Top rankers and my row are first drawn from data already held; the request is only sent
		// once the medal threshold is met, so below it only held data is shown.
		InitTopRankerData();
		InitMyData();

		if (CheckRankingAssigned())
		{
			RequestSportRankingData();
		}
	}
	/// <summary>
	/// Adds current gold, silver and bronze and compares the sum with the configured requirement; 2
	/// gold, 1 silver and 0 bronze give 3, which fails a requirement of 5 and passes one of 3.
	/// </summary>
	bool CheckRankingAssigned()
	{
		int Medal = 0;
		Medal += SportRankingDataManager.Instance.GetMyMedalDataCurrent().Medal.Gold;
		Medal += SportRankingDataManager.Instance.GetMyMedalDataCurrent().Medal.Silver;
		Medal += SportRankingDataManager.Instance.GetMyMedalDataCurrent().Medal.Bronze;
		return Medal >= TableManager.Instance.GameConfig.GetGroupNeedMedal();
	}

	protected override void OnUpdate()
	{
		// The label is rebuilt about every 6 seconds from the current remaining time.
		m_Timer -= TimeHelper.updateDeltaTime;

		if(m_Timer <= 0.0f)
		{
			// Example: 90061 seconds gives 90061 / 86400 = 1 day, 3661 / 3600 = 1 hour and (90061
			// - 86400 - 3600) / 60 = 1 minute; leftover seconds are dropped.
			int remainingDay = (int) (AccountManager.Instance.m_RankingRemainTimeTS / DAY);
			int remainingHour = (int) (AccountManager.Instance.m_RankingRemainTimeTS % DAY) / HOUR;
			int remainingMinute = (int) (AccountManager.Instance.m_RankingRemainTimeTS - (DAY * remainingDay + HOUR * remainingHour)) / MINUTE;
			m_labelRemainedTime.text = LocalizationManager.GetTermTranslationArgs("RemainTimeDayHourMinute", remainingDay, remainingHour, remainingMinute);
			m_Timer = 6.0f;
		}
	}

	void OnUpdateSlot(GameObject _objectSlot, int _index, bool isUpdate)
	{
		// Wrap-list slots start after the top rankers: with 3 top-ranker slots, slot 0 shows list
		// entry 3, and PlayRanking sizes the wrap list to match.
		_index += m_TopRanker.Length;

		var rankList = SportRankingDataManager.Instance.GetRankData(m_selectRankType, m_currentSelectedSport);
		string playerName = string.IsNullOrEmpty(rankList[_index].ProfileName) ? rankList[_index].Nickname : rankList[_index].ProfileName;
		var uiFriendRankingListSlotContent = _objectSlot.GetComponent<UIFriendRankingListSlotContent>();
		if(uiFriendRankingListSlotContent != null)
		{
			// None means the list holds medal rankings, so entries are cast to RankMedal,
			// otherwise to RankSport; a failed as-cast passes null to Play.
			if(m_currentSelectedSport == eSport.None)
			{
				uiFriendRankingListSlotContent.Play(playerName, rankList[_index] as RankMedal);
			}
			else
			{
				uiFriendRankingListSlotContent.Play(playerName, rankList[_index] as RankSport);
			}
		}
	}

	/// <summary>
	/// The Facebook prompt appears only for the Facebook list while not logged in.
	/// </summary>
	void InitializeOpenedState(bool bFBList)
	{
		m_objFacebook.SetActive(FB.IsLoggedIn == false && bFBList);
		// The scroll view, and further down my row, are hidden whenever the Facebook login prompt
		// is shown.
		uiScrollView.gameObject.SetActive(!m_objFacebook.activeSelf);

		var bAssigned = CheckRankingAssigned();
		// The not-assigned notice only applies to the two friend tabs below the medal threshold,
		// and the Facebook prompt takes precedence over it.
		m_objNotAssignedRanking.SetActive(!bAssigned && (m_selectRankType == ERankType.eFBFriend || m_selectRankType == ERankType.eGameFriend));
		if (m_objFacebook.activeSelf == true)
		{
			m_objNotAssignedRanking.SetActive(false);
		}
		// Below the threshold the friend tabs also empty the wrap list and hide the remaining-time
		// labels; world and national tabs keep the labels visible.
		if(!bAssigned)
		{
			if (m_selectRankType == ERankType.eFBFriend || m_selectRankType == ERankType.eGameFriend)
			{
				uiWrapContentList.AllDelete();
				m_labelRemainedTime.gameObject.SetActive(false);
				m_labelRemainTimeText.gameObject.SetActive(false);
			}
			else
			{
				m_labelRemainedTime.gameObject.SetActive(true);
				m_labelRemainTimeText.gameObject.SetActive(true);
			}
		}
		else
		{
			m_labelRemainedTime.gameObject.SetActive(true);
			m_labelRemainTimeText.gameObject.SetActive(true);
		}

		
		m_myData.gameObject.SetActive(!m_objFacebook.activeSelf);
	}

	public System.Action<Mainmenu.MenuType> onStartPanel;

	void PlayRanking()
	{
		// The wrap list holds only entries past the top rankers: 10 entries with 3 top slots give
		// 7 rows, and fewer entries than top slots give 0.
		var listSize = SportRankingDataManager.Instance.GetRankData(m_selectRankType, m_currentSelectedSport).Count - m_TopRanker.Length;
		uiWrapContentList.Play(Mathf.Max(0, listSize), m_ListObject);

		InitTopRankerData();

		InitMyData();
	}
	void InitMyData()
	{
		// The insufficient-medal message on my row is always hidden here.
		m_objMyDataRequiresMedal.gameObject.SetActive(false);
		
		string myName = AccountManager.Instance.m_playerName;
		// SNS platforms show the account nickname instead of the stored player name.
		if (AccountManager.Instance.IsPlatformSNS == true)
		{
			myName = AccountManager.Instance.NickName;
		}
		var myRankData = SportRankingDataManager.Instance.GetMyRankData(m_selectRankType, m_currentSelectedSport);
		// A rank of 0 is treated like missing data: the row is reset through Init, which is told
		// whether the medal layout applies.
		if(myRankData != null && myRankData.Rank != 0)
		{
			if(m_currentSelectedSport == eSport.None)
			{
				m_myData.Play(myName, myRankData as RankMedal);
			}
			else
			{
				m_myData.Play(myName, myRankData as RankSport);
			}
		}
		else
		{
			m_myData.Init(myName, m_currentSelectedSport == eSport.None);
		}
	}
	void InitTopRankerData()
	{
		//남은 시간
		if (AccountManager.Instance.m_RankingRemainTimeTS > 0)
		{
			// Only reached while time remains; at zero or below the label keeps its previous text.
			// The split matches OnUpdate.
			int remainingDay = (int) (AccountManager.Instance.m_RankingRemainTimeTS / DAY);
			int remainingHour = (int) (AccountManager.Instance.m_RankingRemainTimeTS % DAY) / HOUR;
			int remainingMinute = (int) (AccountManager.Instance.m_RankingRemainTimeTS - (DAY * remainingDay + HOUR * remainingHour)) / MINUTE;
			m_labelRemainedTime.text = LocalizationManager.GetTermTranslationArgs("RemainTimeDayHourMinute", remainingDay, remainingHour, remainingMinute);
		}

		var rankList = SportRankingDataManager.Instance.GetRankData(m_selectRankType, m_currentSelectedSport);

		string playerName;
		for (int i = 0; i < m_TopRanker.Length; i++)
		{
			// Top slots beyond the list length are hidden, so a list of 2 entries fills only the
			// first two slots.
			if(rankList.Count > i)
			{
				playerName = string.IsNullOrEmpty(rankList[i].ProfileName) ? rankList[i].Nickname : rankList[i].ProfileName;
				m_TopRanker[i].gameObject.SetActive(true);
				if (m_currentSelectedSport == eSport.None)
				{
					m_TopRanker[i].Play(playerName, rankList[i] as RankMedal);	
				}
				else
				{
					m_TopRanker[i].Play(playerName, rankList[i] as RankSport);	
				}
			}
			else
			{
				m_TopRanker[i].gameObject.SetActive(false);
			}
			
		}
	}

	void OnClickFunction(GameObject go)
	{
		// Clicking the tab already selected returns without work. A tab switch stops profile image
		// loading, resets the sport to the overall medal ranking and recomputes visible panels
		// before requesting data.
		for (int i = 0; i < m_animObject.Length; ++i)
		{
			if (go == m_animObject[i].buttonObject)
			{
				switch (i)
				{
					case 0:
						if(m_selectRankType == ERankType.eFBFriend)
						{
							return;
						}
						ProfileImageManager.Instance.Stop();
						m_selectRankType = ERankType.eFBFriend;
						PlayCurrentTabAnim(ERankTab.eFBFriend);
						m_currentSelectedSport = eSport.None;
						SelectCurrentSportAnim();
						InitializeOpenedState(/*bFBList:*/ true);
						// Friend tabs below the medal threshold skip the request and only redraw
						// top rankers from held data; world and national tabs always request.
						if (!CheckRankingAssigned())
						{
							InitTopRankerData();
							return;
						}
						RequestSportRankingData();
						break;
					case 1:
						if(m_selectRankType == ERankType.eGameFriend)
						{
							return;
						}
						ProfileImageManager.Instance.Stop();
						m_selectRankType = ERankType.eGameFriend;
						PlayCurrentTabAnim(ERankTab.eGameFriend);
						m_currentSelectedSport = eSport.None;
						SelectCurrentSportAnim();
						InitializeOpenedState(/*bFBList:*/ false);
						if (!CheckRankingAssigned())
						{
							InitTopRankerData();
							return;
						}
						RequestSportRankingData();
						break;
					case 2:
						if(m_selectRankType == ERankType.eWorld)
						{
							return;
						}
						ProfileImageManager.Instance.Stop();
						m_selectRankType = ERankType.eWorld;
						PlayCurrentTabAnim(ERankTab.eWorld);
						m_currentSelectedSport = eSport.None;
						SelectCurrentSportAnim();
						InitializeOpenedState(/*bFBList:*/ false);
						RequestSportRankingData();
						break;
					case 3 :
						if(m_selectRankType == ERankType.eNational)
						{
							return;
						}
						ProfileImageManager.Instance.Stop();
						m_selectRankType = ERankType.eNational;
						PlayCurrentTabAnim(ERankTab.eNational);
						m_currentSelectedSport = eSport.None;
						SelectCurrentSportAnim();
						InitializeOpenedState(/*bFBList:*/ false);
						RequestSportRankingData();
						break;
				}
			}
		}

		// The next button steps the sport enum down by one, going from None to Basketball, then
		// plays the prev-direction carousel animation; the prev button below does the reverse. The
		// animation methods read the new sport, so it is changed first.
		if(go == m_btnNextSport.gameObject)
		{
			if(m_currentSelectedSport == eSport.None)
			{
				m_currentSelectedSport = eSport.Basketball;
			}
			else
			{
				--m_currentSelectedSport;
			}
			
			PlayPrevButtonClicked();
			// Below the threshold the friend tabs still move the carousel but send no request, so
			// their list is left as it was.
			if (!CheckRankingAssigned())
			{
				if (m_selectRankType == ERankType.eGameFriend || m_selectRankType == ERankType.eFBFriend)
				{
					return;
				}
			}
			RequestSportRankingData();
		}
		else if (go == m_btnFBLogin)
		{
			// The public flag is set before LoginFacebook is called, with GoMainMenu passed as its
			// callback.
			isFBLoginCalled = true;
			LoginManager.Instance.LoginFacebook(SceneManager.Instance.GoMainMenu);
		}
		else if(go == m_btnPrevSport.gameObject)
		{
			if(m_currentSelectedSport == eSport.Basketball)
			{
				m_currentSelectedSport = eSport.None;
			}
			else
			{
				++m_currentSelectedSport;
			}
			
			PlayNextButtonClicked();
			if (!CheckRankingAssigned())
			{
				if (m_selectRankType == ERankType.eGameFriend || m_selectRankType == ERankType.eFBFriend)
				{
					return;
				}
			}
			RequestSportRankingData();
		}
	}
	public bool isFBLoginCalled = false;
	void RequestSportRankingData()
	{
		//랭킹페이지에서 랭킹정보를 요청 하고
		//패킷처리가 완료되는 시점에 이벤트가 발생하여 UI처리를 하고 있음
		if (AccountManager.Instance.IsOfflineMode == false)
		{
			// The selected sport is recorded on SportRankingDataManager before any request or
			// reuse.
			SportRankingDataManager.Instance.selectedSportType = m_currentSelectedSport;
			// If the held list is non-empty and m_RequestDuration is still positive, the list is
			// redrawn through SelectCurrentSport(null) without contacting the server; each request
			// below resets m_RequestDuration to the configured delay.
			var listData = SportRankingDataManager.Instance.GetRankData(m_selectRankType, m_currentSelectedSport);
			//목록이 있으면 서버에 재요청하지 않도록
			if (listData.Count > 0 && AccountManager.Instance.m_RequestDuration > 0)
			{
				SelectCurrentSport(null);
				return;
			}

			switch (m_selectRankType)
			{
				case ERankType.eFBFriend:
					// Without a Facebook login nothing is requested: top rankers are redrawn from
					// held data, the wrap list is emptied and the login prompt is shown.
					if (FB.IsLoggedIn == false)
					{
						InitTopRankerData();
						uiWrapContentList.Play(0);
						InitializeOpenedState(/*bFBList:*/ true);
					}
					else
					{
						if (m_currentSelectedSport == eSport.None)
						{
							// PacketManager keeps one response callback, so it is set before each
							// request; SelectCurrentSport clears it and stops the loading
							// indicator keyed "RequestSportRankingData".
							PacketManager.Instance.ResponseCallback = SelectCurrentSport;
							PacketManager.Instance.RequestRankMedalFBFriend();
							AccountManager.Instance.m_RequestDuration = TableManager.Instance.GameConfig.GetRankingRequestDelay();
							NetworkLoading.Play("RequestSportRankingData", 0);
						}
						else
						{
							PacketManager.Instance.ResponseCallback = SelectCurrentSport;
							PacketManager.Instance.RequestRankSportFBFriend(m_currentSelectedSport);
							AccountManager.Instance.m_RequestDuration = TableManager.Instance.GameConfig.GetRankingRequestDelay();
							NetworkLoading.Play("RequestSportRankingData", 0);
						}
					}
					break;
				case ERankType.eGameFriend:
					if (m_currentSelectedSport == eSport.None)
					{
						PacketManager.Instance.ResponseCallback = SelectCurrentSport;
						PacketManager.Instance.RequestRankMedalGameFriend();
						AccountManager.Instance.m_RequestDuration = TableManager.Instance.GameConfig.GetRankingRequestDelay();
						NetworkLoading.Play("RequestSportRankingData", 0);
					}
					else
					{
						PacketManager.Instance.ResponseCallback = SelectCurrentSport;
						
						PacketManager.Instance.RequestRankSportGameFriend(m_currentSelectedSport);
						AccountManager.Instance.m_RequestDuration = TableManager.Instance.GameConfig.GetRankingRequestDelay();
						NetworkLoading.Play("RequestSportRankingData", 0);
					}
					break;
				case ERankType.eWorld:
					if (m_currentSelectedSport == eSport.None)
					{
						PacketManager.Instance.ResponseCallback = SelectCurrentSport;
						PacketManager.Instance.RequestMedalRankingWorld();
						AccountManager.Instance.m_RequestDuration = TableManager.Instance.GameConfig.GetRankingRequestDelay();
						NetworkLoading.Play("RequestSportRankingData", 0);
					}
					else
					{
						PacketManager.Instance.ResponseCallback = SelectCurrentSport;
						
						PacketManager.Instance.RequestSportRankingWorld(m_currentSelectedSport);
						AccountManager.Instance.m_RequestDuration = TableManager.Instance.GameConfig.GetRankingRequestDelay();
						NetworkLoading.Play("RequestSportRankingData", 0);
					}
					break;
				case ERankType.eNational:
					if (m_currentSelectedSport == eSport.None)
					{
						PacketManager.Instance.ResponseCallback = SelectCurrentSport;
						PacketManager.Instance.RequestMedalRankingCountry();
						AccountManager.Instance.m_RequestDuration = TableManager.Instance.GameConfig.GetRankingRequestDelay();
						NetworkLoading.Play("RequestSportRankingData", 0);
					}
					else
					{
						PacketManager.Instance.ResponseCallback = SelectCurrentSport;
						
						PacketManager.Instance.RequestSportRankingCountry(m_currentSelectedSport);
						AccountManager.Instance.m_RequestDuration = TableManager.Instance.GameConfig.GetRankingRequestDelay();
						NetworkLoading.Play("RequestSportRankingData", 0);
					}
					break;
			}
		}
		else
		{
			// Offline mode never requests and redraws from held data.
			SelectCurrentSport(null);
		}
	}

	/// <summary>
	/// Skips replaying when the tab has not changed; every tab's m_animObject entry is played.
	/// </summary>
	void PlayCurrentTabAnim(ERankTab _tabPosition)
	{
		if (currentTabPosition == _tabPosition)
			return;

		for (int i = 0; i < m_animObject.Length; ++i)
		{
			m_animObject[i].Play(_tabPosition);
		}
		
		currentTabPosition = _tabPosition;
	}
	
	void SelectCurrentSportAnim()
	{
		// Neighbours wrap around the carousel: the previous of None is Basketball and the next of
		// Basketball is None; other values use the adjacent integer.
		int prevSp = m_currentSelectedSport == eSport.None ? (int)eSport.Basketball : (int)m_currentSelectedSport - 1;
		int nextSp = m_currentSelectedSport == eSport.Basketball ? (int)eSport.None : (int)m_currentSelectedSport + 1;
		int curSp = (int)m_currentSelectedSport;

		// Only the current object stays active after this loop; the two neighbours are re-enabled
		// below, leaving three visible.
		for (int i = 0; i < sportObject.Length; i++)
		{
			sportObject[i].SetActive(i == (int) m_currentSelectedSport);
		}

		sportObject[prevSp].SetActive(true);
		sportObject[nextSp].SetActive(true);

		sportObject[curSp].GetComponent<Animation>().Play(m_arrIdleAnimName[2]);
		sportObject[prevSp].GetComponent<Animation>().Play(m_arrIdleAnimName[3]);
		sportObject[nextSp].GetComponent<Animation>().Play(m_arrIdleAnimName[1]);
	}

	/// <summary>
	/// Called by the prev button after the sport changes; shows the current sport and both
	/// neighbours with the next-direction clips.
	/// </summary>
	void PlayNextButtonClicked()
	{
		for (int i = 0; i < sportObject.Length; i++)
		{
			sportObject[i].SetActive((int)m_currentSelectedSport == i);
		}

		int prevSp = m_currentSelectedSport == eSport.None ? (int)eSport.Basketball : (int)m_currentSelectedSport - 1;
		int nextSp = m_currentSelectedSport == eSport.Basketball ? (int)eSport.None : (int)m_currentSelectedSport + 1;
		int curSp = (int)m_currentSelectedSport;

		sportObject[prevSp].SetActive(true);
		sportObject[prevSp].GetComponent<Animation>().Play(m_arrNextAnimName[2]);
		sportObject[nextSp].SetActive(true);
		sportObject[nextSp].GetComponent<Animation>().Play(m_arrNextAnimName[0]);
		sportObject[curSp].GetComponent<Animation>().Play(m_arrNextAnimName[1]);
	}

	/// <summary>
	/// Called by the next button after the sport changes, using the prev-direction clips.
	/// </summary>
	void PlayPrevButtonClicked()
	{
		for (int i = 0; i < sportObject.Length; i++)
		{
			sportObject[i].SetActive(i == (int)m_currentSelectedSport);
		}

		int prevSp = m_currentSelectedSport == eSport.None ? (int)eSport.Basketball : (int)m_currentSelectedSport - 1;
		int nextSp = m_currentSelectedSport == eSport.Basketball ? (int)eSport.None : (int)m_currentSelectedSport + 1;
		int curSp = (int)m_currentSelectedSport;

		sportObject[prevSp].SetActive(true);
		sportObject[prevSp].GetComponent<Animation>().Play(m_arrPrevAnimName[0]);
		sportObject[nextSp].SetActive(true);
		sportObject[nextSp].GetComponent<Animation>().Play(m_arrPrevAnimName[2]);
		sportObject[curSp].GetComponent<Animation>().Play(m_arrPrevAnimName[1]);
	}

	void SelectCurrentSport(BaseNotify notify)
	{
		// The single callback slot is emptied before anything else so the next request can set its
		// own.
		PacketManager.Instance.ResponseCallback = null;

		NetworkLoading.Stop("RequestSportRankingData");
		if (notify != null)
		{
			// On an error code, the previous list is cleared (its slots would read the new tab's data).
			if (notify.ErrorCode != 0)
			{
				uiWrapContentList.AllDelete();
				return;
			}
		}
		// Success, or a null notify for held data, empties the wrap list and rebuilds it, the top
		// rankers and my row through PlayRanking.
		uiWrapContentList.AllDelete();
		PlayRanking();
	}
}
