/*
 * Manages a recycled NGUI UIWrapContent list. It makes up to maxSlotCount copies of originSlot and
 * maps each one to an item index reported through onUpdateSlot or onUpdateSlotObsolete. Play sets
 * the item count, then InitSlot clears, grows or shrinks the pool before filling it. UIWrapContent
 * calls OnStartUpdate, OnInitInfo and OnUpdateInfo while scrolling, and the item callbacks turn
 * its signed index into 0 to count-1, wrapping when isRepect is true. currState and lastState keep
 * the last two steps. SetPosition springs the scroll panel to an item.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWrapContentsList : MonoBehaviourObject
{
	public enum WrapState
	{
		None,
		Init,
		Make,
		Update,
		Refresh,
	}

	// 생성 오브젝트
	public GameObject originSlot;
	// 최대 생성 갯수
	public int maxSlotCount = 8;
	public UIWrapContent uiWrapContent;
	public UIScrollView uiScrollView;
	// 스크롤 방향 (세로, 가로)
	public bool isVertical = true;
	/// <summary>
	/// When true, indices wrap modulo the item count, and UpdateWrapContentCount sets both minIndex
	/// and maxIndex to 0.
	/// </summary>
	public bool isRepect = false;
	/// <summary>
	/// When true, Refresh resets the scroll and assigns items in list order. When false, it works
	/// out each slot's item from its current position.
	/// </summary>
	public bool isRefreshResetPos = true;

	public bool isResetPos = true;
	public bool isFirstReset = true;

	public System.Action<GameObject> onMakeObject;
	public System.Action<GameObject, int, bool> onUpdateSlot;
	public System.Action<GameObject, int, float>	onUpdateSlotObsolete;

	public WrapState	currState;
	public WrapState	lastState;

	// 생성된 오브젝트 리스트
	List<GameObject> m_listSlot = new List<GameObject>();
	Vector3 m_initScrollPos;
	Vector3 m_startScrollPos;
	/// <summary>
	/// Used as a modulus, so every path that divides by it must return early when it is 0.
	/// </summary>
	int m_maxItemCount;			// 실제 아이템 개수

	#region Properties
	public GameObject[] ArrSlot { get { return m_listSlot.ToArray(); } }
	public int ItemSize { get { return uiWrapContent.itemSize; } }
	public int MaxItemCount { get { return m_maxItemCount; } }
	public Vector3 InitScrollPos { get { return m_initScrollPos; } }
	public Vector3 StartScrollPos { get { return m_startScrollPos; } }
	public List<GameObject> ListSlot { get { return m_listSlot; } }

	/// <summary>
	/// True only for the transitions Init→Refresh, Make→Update and Init→Make.
	/// </summary>
	public bool isStartUpdate
	{
		get
		{
			if(lastState == WrapState.Init && currState == WrapState.Refresh)
				return true;
			if(lastState == WrapState.Make && currState == WrapState.Update)
				return true;
			if(lastState == WrapState.Init && currState == WrapState.Make)
				return true;

			return false;
		}
	}
	#endregion

	#region Init
	void Awake()
	{
		// The template stays hidden; Make activates each copy.
		originSlot.SetActive(false);
		uiWrapContent.onInitializeItem = this.OnInitInfo;
		uiWrapContent.onStartUpdate = this.OnStartUpdate;
		uiWrapContent.onUpdateItem = this.OnUpdateInfo;

		// The position is taken in Awake, before other scripts' Start can move it, while Start
		// records it again as StartScrollPos.
		m_initScrollPos = uiScrollView.transform.localPosition;
		SetState(WrapState.None);
	}

	void Start()
	{
		m_startScrollPos = uiScrollView.transform.localPosition;
	}
	#endregion

	#region Play and Update
	public void Play(int _maxItemCount,GameObject ListObject = null)
	{
		if(ListObject != null)
		{
			// A new template only affects slots made after this call; slots that already exist
			// stay.
			originSlot = ListObject;
		}

		m_maxItemCount = _maxItemCount;
		InitSlot();
	}

	void InitSlot()
	{
		SetState(WrapState.Init);

		// 데이타가 없을 경우
		if (m_maxItemCount == 0)
		{
			AllDelete();
			return;
		}

		// For example, with maxSlotCount 8, a list of 20 items needs 8 slots and a list of 3 needs
		// 3.
		int makeCount = Mathf.Min(maxSlotCount, m_maxItemCount);
		// 생성해야 할 개수가 부족할 경우
		if (makeCount > m_listSlot.Count)
		{
			// 생성 해야 할 수에서 리스트 수만큼 뺀후 만들어준다 (사용되지 않는 오브젝트가 추가되어 있을 경우)
			makeCount -= m_listSlot.Count;
			UpdateWrapContentCount();
			Make(makeCount);
		}
		else
		{
			// 추가로 생성되어 있을 경우
			if (makeCount < m_listSlot.Count)
			{
				// Slots are removed from the end until the pool matches. The break stops the loop
				// on an empty list.
				while (makeCount < m_listSlot.Count)
				{
					// 맨 마지막 오브젝트를 삭제
					GameObject objectSlot = m_listSlot[m_listSlot.Count - 1];
					m_listSlot.Remove( objectSlot );
					GameObject.DestroyImmediate( objectSlot );
					if (m_listSlot.Count == 0)
						break;
				}

				RePosition();
			}

			// UIWrapContent 를 갯수에 맞게 설정해준다
			UpdateWrapContentCount();

			Refresh();
		}
	}

	public void AllDelete()
	{
		// The list is cleared and Utility.DestoryChildObject is asked to remove the wrap content's
		// children.
		m_listSlot.Clear();
		Utility.DestoryChildObject(uiWrapContent.transform, null);
	}

	// 새롭게 생성하는 부분 확보된 수만큼 없다면 새로 만든다
	void Make(int _makeCount)
	{
		SetState(WrapState.Make);
		for (int i = 0; i < _makeCount; i++)
		{
			// 슬롯 생성
			GameObject objectSlot = Utility.CreateObject(originSlot, uiWrapContent.transform);
			// 정렬값 설정
			if (isVertical)		//세로 스크롤
				objectSlot.transform.localPosition = new Vector3(0, i * uiWrapContent.itemSize * -1, 0);
			else	//가로 스크롤
				objectSlot.transform.localPosition = new Vector3(i * 	uiWrapContent.itemSize, 0, 0);

			objectSlot.SetActive(true);

			if(onMakeObject != null)
				onMakeObject(objectSlot);

			m_listSlot.Add( objectSlot );
		}
		
		RePosition();

		for (int i = 0; i < m_listSlot.Count; i++)
		{
			// The count is nonzero here because InitSlot returned earlier for 0.
			int realIndex = i % m_maxItemCount;
			
			// UI 정보 갱신
			InitSlot( m_listSlot[i], realIndex, false );
		}
	}

	// 기존에 생성해 놓은 오브젝들에 데이타 설정
	void Refresh()
	{
		if(m_maxItemCount == 0)		// 리스트 갯수가 0 일 경우 예외처리 / 나머지 연산자 다루지 말것
			return;
		SetState(WrapState.Refresh);
		if(isRefreshResetPos)
		{
			RePosition();
			for (int i = 0; i < m_listSlot.Count; i++)
			{
				int realIndex = i % m_maxItemCount;
				InitSlot( m_listSlot[i], realIndex, false );
			}
		}
		// 리스트 업데이트 후에 Refresh 의 경우
		else
		{	
			if(isVertical)
			{
				for( int i = 0; i < m_listSlot.Count; i++ )
				{
					// For example, with 5 items and itemSize 100, y = -300 maps to item 3. y =
					// +200 (above the top) maps to 5 - 2 = 3.
					int index = Mathf.RoundToInt(m_listSlot[i].transform.localPosition.y / uiWrapContent.itemSize);
					int realIndex = Mathf.Abs(index) % m_maxItemCount;
					realIndex = (index > 0 && realIndex != 0) ? (m_maxItemCount - realIndex) : realIndex;
					InitSlot(m_listSlot[i], realIndex, false );
				}
				
			}
			else
			{
				for( int i = 0; i < m_listSlot.Count; i++ )
				{
					// This mirrors the vertical case: x = +300 maps to item 3, and x = -200 maps
					// to 5 - 2 = 3.
					int index = Mathf.RoundToInt(m_listSlot[i].transform.localPosition.x / uiWrapContent.itemSize);
					int realIndex = Mathf.Abs(index) % m_maxItemCount;
					realIndex = (index < 0 && realIndex != 0) ? (m_maxItemCount - realIndex) : realIndex;
					InitSlot(m_listSlot[i], realIndex, false );
				}
			}
			
		}
	}
	#endregion

	#region UIScrollView
	// index : 시작 인덱스 _maxListCount : 현재 리스트 아이템 수  _showListCount : 처음에 보여지는 아이템 수
	public void SetPosition(int _index)
	{
		SetPosition(_index, 0, maxSlotCount, 0, isVertical, true);
	}

	// index : 시작 인덱스 _maxListCount : 전체 리스트 아이템 수
	public void SetPosition(int _index, int _maxListCount)
	{
		SetPosition(_index, _maxListCount, maxSlotCount, 0, isVertical, true);
	}

	public void SetPosition(int _index, int _maxListCount, float _remainPecent)
	{
		SetPosition(_index, _maxListCount, maxSlotCount, _remainPecent, isVertical, true);
	}

	public void SetPositionNoSpring(int _index, int _maxListCount)
	{
		SetPosition(_index, _maxListCount, maxSlotCount, 0, isVertical, false);
	}

	// index : 시작 인덱스 _maxListCount : 전체 리스트 아이템 수  _showListCount : 처음에 보여지는 아이템 수
	public void SetPosition(int _index, int _maxListCount, int _showListCount, float _remainPecent, bool isVertical = true, bool isSpring = true, bool isCalcPosition = true)
	{
		// The sort and reset run first, so the offset is added to a reset panel position.
		uiWrapContent.SortBasedOnScrollMovement();
		uiScrollView.ResetPosition();

		if (_showListCount <= 0)
			_showListCount = maxSlotCount;
		Vector3 scrollPosition = uiScrollView.panel.cachedTransform.localPosition;

		int posValue = CalcPosition(_index, _maxListCount, _showListCount, _remainPecent);

		if(isCalcPosition)
		{
			posValue = CalcPosition(_index, _maxListCount, _showListCount, _remainPecent);
		}

		// With isSpring, the spring strength is the index clamped to 0..10, so index 3 gives 3.
		// Without it the strength is 10.
		int springStrength = isSpring? Mathf.Clamp(_index, 0, 10):10;

		// 세로 스크롤
		if( isVertical )
			SpringPanel.Begin(uiScrollView.panel.cachedGameObject, scrollPosition + Vector3.up * posValue, springStrength);
		// 가로 스크롤
		else
			SpringPanel.Begin(uiScrollView.panel.cachedGameObject, scrollPosition + Vector3.right * posValue, springStrength);
	}

	/// <summary>
	/// Returns the scroll offset in pixels. Indices within the first _showListCount become 0. Later
	/// indices are pulled back so a full page fits. For example, with 20 items, 8 shown and index
	/// 15, the 5 remaining rows fall short by 3, giving index 12, which the clamp keeps at 12, so
	/// the result is 12 * ItemSize. The fraction adds ItemSize * percent only when the original
	/// index reaches the minimum index.
	/// </summary>
	public int CalcPosition(int _index, int _maxListCount, int _showListCount, float _remainPecent)
	{
		int inValue = _showListCount - _maxListCount;
		//최소 인덱스
		int minListIndex = inValue < 0 ? _maxListCount - _showListCount: _showListCount;
		int orIndex =_index;
		int topExcess = _showListCount - _index;
		_index = topExcess <= 0 ? _index : 0;

		if(_index != 0)
		{
			if(_maxListCount - _index < _showListCount)
			{
				int remainCount = _maxListCount - _index;
				int overCount = remainCount - _showListCount;
				_index += overCount;
			}
		}

		// With a fraction and the index just one short of the first page, the offset moves by one
		// row.
		if(_remainPecent != 0 && topExcess == 1 && _index == 0)
		{
			_index = 1;
		}

		_index = Mathf.Clamp(_index, 0 , minListIndex);

		if(_remainPecent != 0 && orIndex >= minListIndex)
			_remainPecent = ItemSize * _remainPecent;
		else
			_remainPecent = 0;

		return (ItemSize * _index) + (int)_remainPecent;
	}
	#endregion

	#region Callback Event
	public void OnStartUpdate()
	{
		SetState(WrapState.Update);
	}

	// 오브젝트가 처음 만들어 지는 경우 (상단 에서 만들어지는 것부터)
	void OnInitInfo(GameObject go, int wrapIndex, int realIndex)
	{
		if (null != go)
		{
			//무한반복인 경우
			if(isRepect)
			{
				// With 5 items, a vertical realIndex of 7 gives 7 % 5 = 2 and then 5 - 2 = 3,
				// while -7 stays 2. Horizontal flips the sign test.
				int realIdx = Mathf.Abs(realIndex) % m_maxItemCount;
				if(realIdx != 0)
				{
					realIdx = isVertical ? (realIndex > 0 ? m_maxItemCount - realIdx : realIdx) : (realIndex < 0 ? m_maxItemCount - realIdx : realIdx);
				}
				InitSlot(go, realIdx, true);
			}
			// 무한반복이 아닌 경우
			else
			{
				// Without repeat, the absolute index is used and indices past the list end are
				// ignored.
				int num = realIndex < 0 ? realIndex * -1 : realIndex;
				if(num >= m_maxItemCount)
					return;
				InitSlot(go, num, true);
			}
		}
	}

	// 사시간으로 업데이트 되는 UI 추가 (하단에 새롭게 생성된 것부터)
	void OnUpdateInfo(GameObject go, int wrapIndex, int realIndex, float delta)
	{
		if (null != go)
		{
			if(isRepect)
			{
				// This uses the same wrap mapping as OnInitInfo, but reports the scroll delta
				// through UpdateSlot.
				int index = Mathf.Abs(realIndex) % m_maxItemCount;
				if(index != 0)
				{
				index = isVertical ? (realIndex > 0 ? m_maxItemCount - index : index) : (realIndex < 0 ? m_maxItemCount - index : index);
				}
				UpdateSlot(go, index, delta);
			}
			else
			{
				int num = realIndex < 0 ? realIndex * -1 : realIndex;
				if(num >= m_maxItemCount)
					return;
				UpdateSlot(go, num, delta);
			}

		}
	}
	#endregion

	void SetState(WrapState wrapState)
	{
		// The current state moves into lastState so that isStartUpdate can test the transition.
		lastState = currState;
		currState = wrapState;
	}

	// UIWrapContent 를 갯수에 맞게 설정해준다
	void UpdateWrapContentCount()
	{
		// 무한 반복
		if (isRepect)
		{
			uiWrapContent.minIndex = 0;
			uiWrapContent.maxIndex = 0;
		}
		else
		{
			// 세로 스크롤
			if (isVertical)
			{
				// Vertical indices run downward as negatives. 6 items give -5..0, while 1 item
				// gives minIndex 1 and maxIndex 0.
				uiWrapContent.minIndex = m_maxItemCount == 1 ? 1 : (m_maxItemCount - 1) * -1;
				uiWrapContent.maxIndex = 0;
			}
			// 가로 스크롤
			else
			{
				uiWrapContent.minIndex = 0;
				// Horizontal indices run upward: 6 items give 0..5.
				uiWrapContent.maxIndex = (m_maxItemCount == 1 ? 1 : m_maxItemCount - 1);
			}
		}
	}

	void RePosition ()
	{
		// The reset runs only when both flags are set. isFirstReset is set back to true
		// afterwards, so clearing it skips just the next reset.
		if(isResetPos && isFirstReset)
		{
			uiWrapContent.SortBasedOnScrollMovement();
			uiScrollView.ResetPosition();
		}
		
		isFirstReset = true;
	}

	// (_index 사용시 주의 처음 만들어지는 index 값이 0 > N 증가. Update시 값은 0과 -N 으로 아이템 갯수만큼만 증가함)
	void InitSlot(GameObject _objectSlot, int _index, bool isUpdate = true)
	{
		// isUpdate is false for fills from Make and Refresh, and true for fills from the wrap
		// callbacks.
		if(onUpdateSlot != null)
			onUpdateSlot(_objectSlot, _index, isUpdate);
	}

	void UpdateSlot(GameObject _objectSlot, int _index, float delta)
	{
		// The slot, item index and scroll delta go to onUpdateSlotObsolete if it is set.
		if(onUpdateSlotObsolete != null)
			onUpdateSlotObsolete(_objectSlot, _index, delta);
	}
}
