/*
 * Popup for choosing a profile image from a horizontal wrapped scroll list. Its items are the
 * indices 0 to the configured count minus one. Dragging snaps the list to a slot boundary through
 * the OnUpdateScroll coroutine. Opening the popup or clicking a slot marks that profile selected
 * and scrolls it into place. OK passes the selected index to the callback given to Play, so Play
 * must run before the popup opens.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class UIPanelPopupProfileImgSelect : UIPopupPanel
{
	[SerializeField]
	private UIWrapContentsList	uiWrapContentList		= null;
	[SerializeField]
	private UIScrollView		uiScrollView			= null;
	[SerializeField]
	private GameObject			m_btnOK					= null;
	[SerializeField]
	private GameObject			m_btnClose				= null;

	[SerializeField]
	private UITexture			textureProfileImgae		= null;

	/// <summary>
	/// Holds 0..N−1 from Awake, so a list position and the profile index it shows are equal.
	/// </summary>
	List<int>					m_listProfile = new List<int>();

	private Transform			m_transScroll;
	private int					m_selectProfileIndex;
	private float				m_scrollStartPosition;
	private bool				m_isUpdateScroll;
	/// <summary>
	/// Blocks another click-driven scroll until the running one ends; OnUpdateScroll clears it only
	/// for click-started moves, and OnIn resets it.
	/// </summary>
	private bool				m_isClickedScroll;

	private System.Action<int> onActionImgSelect;



	void Awake()
	{
		UIEventListener.Get(m_btnClose).onClick += OnClickFunction;
		UIEventListener.Get(m_btnOK).onClick += OnClickFunction;


		uiWrapContentList.onUpdateSlot = OnUpdateSlot;

		uiScrollView.onDragFinished = OnDragFinished;
		uiScrollView.onDragStarted = OnDragStarted;
		m_transScroll = uiScrollView.transform;


		int maxProfile = TableManager.Instance.GameConfig.GetProfileImageIndex();
		for (int i = 0; i < maxProfile; ++i)
		{
			m_listProfile.Add(i);
		}
	}

	public void Play(System.Action<int> onAction, int selectProfileIndex)
	{
		this.onActionImgSelect = onAction;
		m_selectProfileIndex = selectProfileIndex;
	}

	protected override void OnIn(bool IsFirstCall)
	{		
		uiWrapContentList.Play(m_listProfile.Count, null);
		m_isClickedScroll = false;
		OnClickedScroll(m_selectProfileIndex);
	}

	protected override void OnFocus()
	{
		if(IsPlay)
		{
			uiWrapContentList.Play(m_listProfile.Count, null);
		}
	}

	private void OnUpdateSlot(GameObject _objectSlot, int _index, bool isUpdate)
	{	
		if(_index < m_listProfile.Count)
		{
			UIPortraitListSlot script = _objectSlot.GetComponent<UIPortraitListSlot>();
			script.Play(m_listProfile[_index], this.m_selectProfileIndex);
			script.onEventClicked = this.OnClickedScroll;
		}

	}

	void OnDragStarted()
	{
		m_scrollStartPosition = m_transScroll.localPosition.x;
	}

	void OnDragFinished()
	{
		int nextPosition = 0;

		// Drags shorter than a fifth of the item width snap back; with ItemSize 200, any drag
		// under 40 returns to where it began.
		if((uiWrapContentList.ItemSize * 0.2f) > Mathf.Abs(m_scrollStartPosition - m_transScroll.localPosition.x))
		{
			nextPosition = Mathf.RoundToInt(m_scrollStartPosition);
		}
		else
		{
			int nowPosition = Mathf.RoundToInt(m_transScroll.localPosition.x);
			// A move to equal or smaller x is passed as isNext = true, so CalcScrollPosition
			// returns the negative offset to the next slot boundary on the left.
			bool isBefore = nowPosition <= m_scrollStartPosition ? true : false;
			nextPosition = nowPosition + CalcScrollPosition(isBefore);
		}

		StartCoroutine(OnUpdateScroll(nextPosition));
	}

	/// <summary>
	/// Moves the view linearly to nextPosition over 0.1 seconds. Each frame MoveRelative gets the
	/// remaining difference, so the last frame lands exactly on the target. The reached x then
	/// becomes the next drag start.
	/// </summary>
	private IEnumerator OnUpdateScroll(int nextPosition, bool onClicked = false)
	{
		m_isUpdateScroll = true;
		float maxTime = 0.1f;
		float time = 0.0f;
		float startPosition = m_transScroll.localPosition.x;
		
		while(true)
		{
			time += Time.deltaTime;
			
			if(time >= maxTime)
			{
				float movePos = Mathf.Lerp(startPosition, nextPosition, 1.0f);
				uiScrollView.MoveRelative(new Vector3((movePos - m_transScroll.localPosition.x), 0.0f, 0.0f));
				break;
			}
			else
			{
				float movePos = Mathf.Lerp(startPosition, nextPosition, time / maxTime);
				uiScrollView.MoveRelative(new Vector3((movePos - m_transScroll.localPosition.x), 0.0f, 0.0f));
			}

			yield return null;
		}
		
		m_scrollStartPosition = m_transScroll.localPosition.x;
		
		if(onClicked)
		{
			m_isClickedScroll = false;
		}
		
		m_isUpdateScroll = false;
	}

	private void OnClickedScroll(int profileIndex)
	{
		if (m_isClickedScroll == true)
			return;
		
		m_isClickedScroll = true;
		
		List<GameObject> listSlot = new List<GameObject>();
		
		for (int i = 0; i < uiWrapContentList.ListSlot.Count; ++i)
		{
			listSlot.Add(uiWrapContentList.ListSlot[i]);
		}
		
		// Sorting by local x puts the slots in on-screen order, left to right.
		listSlot.Sort((GameObject a, GameObject b) =>
		              {
			if(a.transform.localPosition.x > b.transform.localPosition.x)
				return 1;
			else if(a.transform.localPosition.x < b.transform.localPosition.x)
				return -1;
			else
				return 0;
		}
		              );
		
		if(true == m_isUpdateScroll)
		{
			StopCoroutine("OnUpdateScroll");
		}

		m_selectProfileIndex = profileIndex;
		for (int i = 0; i < listSlot.Count; ++i)
		{
			UIPortraitListSlot script = listSlot[i].GetComponent<UIPortraitListSlot>();

			if(profileIndex ==  script.ProfileIndex)
			{
				script.Select(true);
			}
			else
			{
				script.Select(false);
			}
		}

		for (int i = 0; i < listSlot.Count; ++i)
		{	
			UIPortraitListSlot script = listSlot[i].GetComponent<UIPortraitListSlot>();
			if(profileIndex ==  script.ProfileIndex)
			{	
				// A profile found in sorted slot i scrolls by 2 − i items, ending where slot 2
				// was; for example, i = 4 gives ChangePage(-2).
				ChangePage(-(i-2));
				return;
			}	
		}

		// Otherwise the move is the distance in list positions from the slot with the smallest
		// ScaleObjectFromDistance.Distance to the requested profile. If neither is found, the flag
		// is cleared here because no coroutine will clear it.
		int nowProfileIndex = GetProfileIndex();
		for (int i = 0; i < m_listProfile.Count; ++i)
		{
			if(nowProfileIndex == m_listProfile[i])
			{
				for (int j = 0; j < m_listProfile.Count; ++j)
				{
					if(profileIndex ==  m_listProfile[j])
					{	
						ChangePage(i-j);
						return;
					}	
				}
			}
		}

		m_isClickedScroll = false;
	}
	
	private int GetProfileIndex()
	{
		if( uiWrapContentList.ListSlot.Count <= 0 )
		{
			return 0;
		}

		UIPortraitListSlot script = uiWrapContentList.ListSlot[0].GetComponent<UIPortraitListSlot>();
		int selectIndex = script.ProfileIndex;

		float	dis =  float.MaxValue;
		for (int i = 0; i < uiWrapContentList.ListSlot.Count; ++i)
		{
			ScaleObjectFromDistance scaleScript = uiWrapContentList.ListSlot[i].GetComponent<ScaleObjectFromDistance>();

			if(null != scaleScript
				&& dis > scaleScript.Distance)
			{
				dis = scaleScript.Distance;
				script = uiWrapContentList.ListSlot[i].GetComponent<UIPortraitListSlot>();
				selectIndex = script.ProfileIndex;
			}
		}

		return selectIndex;
	}
	
	private void ChangePage(int index)
	{
		int nowPosition = Mathf.RoundToInt(m_transScroll.localPosition.x);
		int nextPosition = nowPosition + CalcScrollPosition(index);
		StartCoroutine(OnUpdateScroll(nextPosition, true));
	}


	/// <summary>
	/// Returns the offset to the nearest slot boundary in the chosen direction, or a whole item
	/// when already on one. With ItemSize 200 and x = 150, next gives −150 and previous gives 50;
	/// at x = −150, next gives −50 and previous 150.
	/// </summary>
	private int CalcScrollPosition(bool isNext)
	{
		int nowPosition = Mathf.RoundToInt(m_transScroll.localPosition.x);
		int subPosition = Mathf.Abs(nowPosition) % uiWrapContentList.ItemSize;
		
		if(isNext)
		{
			if(0 >= nowPosition)
			{
				subPosition -= uiWrapContentList.ItemSize;
			}
			else
			{
				subPosition = (0 == subPosition ? (uiWrapContentList.ItemSize * -1) : (subPosition * -1));
			}
		}
		else
		{
			if(0 <= nowPosition)
			{	
				subPosition = uiWrapContentList.ItemSize - subPosition;
			}
			else
			{
				subPosition = 0 == subPosition ? uiWrapContentList.ItemSize : subPosition;
			}
		}
		
		return subPosition;
	}

	/// <summary>
	/// Same boundary logic for a move of index items, negative meaning toward smaller x; with
	/// ItemSize 200, x = 150 and index −2, the result is −150 + 200 × −1 = −350, landing at −200.
	/// </summary>
	private int CalcScrollPosition(int index)
	{
		int nowPosition = Mathf.RoundToInt(m_transScroll.localPosition.x);
		int subPosition = Mathf.Abs(nowPosition) % uiWrapContentList.ItemSize;

		if(index < 0)
		{
			if(0 >= nowPosition)
			{
				subPosition -= uiWrapContentList.ItemSize * -index;
			}
			else
			{
				subPosition = (0 == subPosition ? (uiWrapContentList.ItemSize * index) : (-subPosition + uiWrapContentList.ItemSize * (index + 1)));
			}
		}
		else
		{
			if(0 <= nowPosition)
			{	
				subPosition = uiWrapContentList.ItemSize * index - subPosition;
			}
			else
			{
				subPosition = 0 == subPosition ? uiWrapContentList.ItemSize * index : (0 == index ? 0 : subPosition + uiWrapContentList.ItemSize * (index - 1));
			}
		}
		
		return subPosition;
	}

	private void OnClickFunction(GameObject go)
	{
		if(go == m_btnClose)
		{
			Out();
		}
		else if(go == m_btnOK)
		{
			if (null != this.onActionImgSelect)
				this.onActionImgSelect(this.m_selectProfileIndex);
			// The callback is cleared after use, so a later OK reports nothing until Play sets a
			// new one.
			this.onActionImgSelect = null;

			Out();
		}
	}
}
