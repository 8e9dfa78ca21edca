using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 팝업 패널 관리자
/// </summary>
public class UIPopupPanelManager : MonoBehaviourObject
{
    /// <summary>
    /// 처음 깨어난 상태 여부.
    /// </summary>
    private bool m_isAwake = false;

    /// <summary>
    /// Key : 레이어 인덱스.
    /// Value : 카메라.
    /// </summary>
    private Dictionary<int, UICamera> m_dictCamera = new Dictionary<int, UICamera>();

    /// <summary>
    /// 예약 팝업 정보 대기열.
    /// </summary>
	private Queue<UIPopupPanelInfo> m_qReservationPanel = new Queue<UIPopupPanelInfo>();

	/// <summary>
	/// 팝업 정보 리스트.
	/// </summary>
    private LinkedList<UIPopupPanelInfo> m_listPlayPanel = new LinkedList<UIPopupPanelInfo>();

    /// <summary>
    /// 현재 팝업 정보.
    /// </summary>
    private UIPopupPanelInfo m_currentPanelInfo = null;

    /// <summary>
    /// 팝업 저장소.
    /// </summary>
    private UIPopupStorage m_storage = null;

    /// <summary>
    /// 터치 가능 여부.
    /// </summary>
    private bool m_isEnableTouch = true;

    /// <summary>
    /// 터치 체크 중 여부.
    /// </summary>
	private bool m_isCheckTouch = false;

	#region 싱글톤
	/// <summary>
	/// Lazy singleton: it uses an existing scene instance, or else creates a host object. Awake
	/// runs Init during AddComponent, so the storage exists before first use.
	/// </summary>
	private static UIPopupPanelManager m_instance = null;
	public static UIPopupPanelManager Instance
	{
		get {
			if (m_instance == null)
			{
				m_instance = FindObjectOfType(typeof(UIPopupPanelManager)) as UIPopupPanelManager;
				if (m_instance == null)
				{
					var go = new GameObject("_UIPopupPanelManager");
					m_instance = go.AddComponent<UIPopupPanelManager>();
				}
			}
			
			return m_instance;
		}
	}
	#endregion // 싱글톤 

	/// <summary>
	/// 초기화 메서드.
	/// 카메라 및 팝업 패널 리스트를 초기화한다.
	/// </summary>
	private void Awake()
	{
		// The guard keeps Init from running twice, for example when Awake fires again after an
		// object is re-enabled.
		if (false == m_isAwake)
		{
			Init();

			m_isAwake = true;
		}
	}

    /// <summary>
    /// 전체 클리어 메서드.
    /// </summary>
    public void ClearAll()
    {
        // Cameras are cleared here and not rebuilt, so Play rejects every panel until Init runs
        // again.
        m_dictCamera.Clear();

        m_listPlayPanel.Clear();

        m_qReservationPanel.Clear();

        m_storage.Clear();
    }

    /// <summary>
    /// 팝업 플레이 메서드.
    /// </summary>
    /// <param name="_popupPanel">재생할 팝업.</param>
    /// <param name="_attribute">사용할 속성.</param>
    /// <returns>재생중인 팝업 정보</returns>
    private UIPopupPanelInfo Play(UIPopupPanel _popupPanel, PopupAttribute _attribute)
    {
        // A panel is only played when a UI camera with the same layer was registered in Init.
        // Otherwise null is returned and nothing happens.
        if (null == _popupPanel || false == m_dictCamera.ContainsKey(_popupPanel._gameObject.layer))
        {
            return null;
        }

        GameObject rootObject = m_dictCamera[_popupPanel._gameObject.layer].gameObject;

        UIPopupPanelInfo panelInfo = UIPopupPanelInfo.Create(rootObject, _popupPanel, _attribute);

        if (null != panelInfo)
        {
			// 팝업 종료시 처리할 함수 연결.
			panelInfo.onClosePanelInfo = new System.Action<UIPopupPanelInfo>(OnClosePanelInfo);

			// 팝업 분리시 처리할 함수 연결.
			panelInfo.onDetachPanel    = new System.Action<UIPopupPanel>(OnDetachPanel);

			// Reserved popups are shown one at a time in queue order. Only the first one is added
			// at once, and later ones wait for OnClosePanelInfo.
			if (true == panelInfo.IsReservation)
			{
			    bool isImmediate = (0 == m_qReservationPanel.Count);
			    m_qReservationPanel.Enqueue(panelInfo);
			    if (true == isImmediate)
			    {
			        AddPopupPanel(panelInfo, false);
			    }
			}
			else
			{
			    AddPopupPanel(panelInfo, false);
			}
        }

        return panelInfo;
    }

    /// <summary>
    /// 플레이 중인 팝업 얻기.
    /// </summary>
    /// <typeparam name="T">팝업 타입.</typeparam>
    /// <returns>팝업.</returns>
    private T GetPlayPopupPanel<T>() where T : UIPopupPanel
    {
        // 팝업 명칭.
        string popupTypeString = typeof(T).Name;
        foreach (UIPopupPanelInfo panelInfo in m_listPlayPanel)
        {
            if (null == panelInfo.MainPanel)
            {
                continue;
            }

            // 팝업 인스턴스의 명칭과 같은지 확인.
            if (panelInfo.MainPanel.GetType().Name == popupTypeString)
            {
                return panelInfo.MainPanel as T;
            }
        }

        return default(T);
    }

    /// <summary>
    /// 플레이 중인 팝업 얻기.
    /// </summary>
    /// <param name="_popupName">팝업 이름.</param>
    /// <returns>팝업.</returns>
    private UIPopupPanel GetPlayPopupPanel(string _popupName)
    {
        foreach (UIPopupPanelInfo panelInfo in m_listPlayPanel)
        {
            if (null == panelInfo.MainPanel)
            {
                continue;
            }

            // 팝업 인스턴스의 명칭과 같은지 확인.
            if (panelInfo.MainPanel.name == _popupName)
            {
                return panelInfo.MainPanel;
            }
        }

        return null;
    }

    /// <summary>
    /// 팝업 해제 메서드.
    /// </summary>
    /// <param name="_popupPanel">해제하고자 하는 팝업.</param>
    private void ReleasePopupPanel(UIPopupPanel _popupPanel)
    {
        UIPopupPanelInfo panelInfo = FindPanelInfo(_popupPanel, true);
        if (null != panelInfo)
        {
            panelInfo.PanelOut(_popupPanel);
        }
    }

    /// <summary>
    /// 팝업 부착 메서드.
    /// </summary>
    /// <param name="_mainPanel">팝업 부착 대상이 되는 팝업.</param>
    /// <param name="_popupPanel">부착하고자 하는 팝업.</param>
	/// <param name="_isOut">퇴장 여부.</param>
	private void AttachPanel(UIPopupPanel _mainPanel, UIPopupPanel _popupPanel, bool _isOut = true)
    {
		UIPopupPanelInfo mainPanelInfo = FindPanelInfo(_mainPanel);
		if (null != mainPanelInfo)
		{	
			// 팝업이 중복으로 붙는것을 방지하기 위하여
			// 다른 팝업에 메인 팝업으로 지정된 경우. 팝업을 제거한다.
			{
				// All infos, including reserved ones, are scanned so the panel is removed from any
				// other popup first. A panel can belong to only one info.
				UIPopupPanelInfo[] arrPanelInfo = GetAllPanelInfo();
				for (int i = 0; i < arrPanelInfo.Length; i++)
				{
					// An info whose main panel is this panel is skipped, so a popup is never torn
					// out of its own info.
					if (arrPanelInfo[i].MainPanel != _popupPanel)
					{
						arrPanelInfo[i].DetachPanel(_popupPanel, _isOut);
					}
				}
			}

			mainPanelInfo.AttachPanel(_popupPanel);

			// Adding a node shifts the depths of every later info, so all depths are recalculated.
			RefreshPanelDepth();
		}
    }

	/// <summary>
	/// 팝업에 옵션 추가 메서드.
	/// </summary>
	/// <param name="_popupPanel">옵션을 추가하고자 하는 팝업.</param>
	/// <param name="_attribute">추가할 옵션.</param>
	private void AddAttributePopup(UIPopupPanel _popupPanel, PopupAttribute _attribute)
	{
		UIPopupPanelInfo panelInfo = FindPanelInfo(_popupPanel);
		if (null != panelInfo)
		{
			panelInfo.AddAttribute(_attribute);
		}
	}

	/// <summary>
	/// 팝업에 옵션 제거 메서드.
	/// </summary>
	/// <param name="_popupPanel">옵션을 제거하고자 하는 팝업.</param>
	/// <param name="_attribute">제거할 옵션.</param>
	private void RemoveAttributePopup(UIPopupPanel _popupPanel, PopupAttribute _attribute)
	{		
		UIPopupPanelInfo panelInfo = FindPanelInfo(_popupPanel);
		if (null != panelInfo)
		{
			panelInfo.RemoveAttribute(_attribute);
		}
	}

    /// <summary>
    ///  팝업 종료될 시 플레이중인 팝업 목록에서 제거한다.
    /// </summary>
    /// <param name="panelInfo">종료하려는 팝업</param>
    private void OnClosePanelInfo(UIPopupPanelInfo panelInfo)
    {
        if (null == panelInfo)
        {
            return;
        }

        // Removing a missing info is a no-op, which covers a reserved info that was never shown.
        m_listPlayPanel.Remove(panelInfo);

        if (panelInfo.IsReservation)
        {
            // The shown head is dequeued and the next one is shown. A waiting reserved info is
            // only taken out of the queue.
            if (0 < m_qReservationPanel.Count && m_qReservationPanel.Peek() == panelInfo)
            {
                m_qReservationPanel.Dequeue();
                if (0 < m_qReservationPanel.Count)
                {
                    // The next reserved popup is shown at once, without the one-frame delay.
                    AddPopupPanel(m_qReservationPanel.Peek(), true);
                }
            }
            else
            {
                Queue<UIPopupPanelInfo> qRemain = new Queue<UIPopupPanelInfo>();
                foreach (UIPopupPanelInfo info in m_qReservationPanel)
                {
                    if (info != panelInfo)
                    {
                        qRemain.Enqueue(info);
                    }
                }
                m_qReservationPanel = qRemain;
            }
        }
        else
        {
            RefreshPanelDepth();

            UpdateCurrentPopupPanel(true);
        }
    }

    /// <summary>
    /// 패널이 Detach 될 경우 호출되는 콜백 메소드
    /// </summary>
    /// <param name="_popupPanel">Detach될 패널</param>
    private void OnDetachPanel(UIPopupPanel _popupPanel)
    {
        // Every detached panel, including a closing main panel, goes through storage, which caches
        // it or destroys it by isDestroy.
        m_storage.Push(_popupPanel);
    }

    /// <summary>
    /// 현재 팝업을 갱신한다.
    /// </summary>
    /// <param name="_isCurrentFocus">포커싱을 진행할지 스위칭 체크.</param>
    private void UpdateCurrentPopupPanel(bool _isCurrentFocus)
    {
        UIPopupPanelInfo nextPanelInfo = NextPopupPanel();
        if (m_currentPanelInfo != nextPanelInfo)
        {
            if (null == nextPanelInfo)
            {
                m_currentPanelInfo = null;
            }
            else
            {
                if (null != m_currentPanelInfo)
                {
                    m_currentPanelInfo.PanelLostFocus();
                }

                if (true == _isCurrentFocus)
                {
                    nextPanelInfo.PanelFocus();
                }
                
                // The current info advances when there was none, or when the previous one had a
                // collider.
                if (null == m_currentPanelInfo || false == m_currentPanelInfo.IsNonBoxCollider)
                {
                    m_currentPanelInfo = nextPanelInfo;
                }
            }
        }

        // Only one touch check runs at a time. Later calls rely on the running coroutine.
        if (false == m_isCheckTouch)
        {
            StartCoroutine(CheckTouch());
        }
    }

    /// <summary>
    /// 팝업들의 깊이를 갱신한다.
    /// </summary>
    private void RefreshPanelDepth()
    {
        // Depth starts at 0 on every refresh, so the first info's main panel always gets 30.
        int startDepth = 0;
        foreach (UIPopupPanelInfo panelInfo in m_listPlayPanel)
        {
            startDepth = panelInfo.CalcPanelDepth(startDepth);
        }
    }

    /// <summary>
    /// 팝업 요청 메서드.
    /// 옵션을 기반으로 팝업을 정렬한다.
    /// </summary>
    /// <param name="_panelInfo">팝업 정보.</param>
    /// <param name="_isImmediate">즉시 팝업 보여줄지 체크.</param>
    private void AddPopupPanel(UIPopupPanelInfo _panelInfo, bool _isImmediate = false)
    {
        // List order is the stacking order: Back goes to the front, Top to the end, and others go
        // just before the first Top info.
        if (0 == m_listPlayPanel.Count)
        {
            m_listPlayPanel.AddLast(_panelInfo);
        }
        else
        {
            if (_panelInfo.IsTop)
            {
                m_listPlayPanel.AddLast(_panelInfo);
            }
            else if (_panelInfo.IsBack)
            {
                m_listPlayPanel.AddFirst(_panelInfo);
            }
            else
            {
                // 최상단 팝업인 노드를 찾는다.
                LinkedListNode<UIPopupPanelInfo> nodePanel = null;
                // Find searches the list a second time to get the node for the first Top info.
                foreach (UIPopupPanelInfo panelInfo in m_listPlayPanel)
                {
                    if (panelInfo.IsTop)
                    {
                        nodePanel = m_listPlayPanel.Find(panelInfo);
                        break;
                    }
                }

                if (null != nodePanel)
                {
                    m_listPlayPanel.AddBefore(nodePanel, _panelInfo);
                }
                else
                {
                    m_listPlayPanel.AddLast(_panelInfo);
                }
            }
        }

        // A delayed add waits one frame so anchors settle before depths are applied. Immediate
        // adds, used for the next reserved popup, skip this wait.
        if (false == _isImmediate)
        {
            StartCoroutine(UpdatePanelIn(_panelInfo));
        }
        else
        {
            // 팝업 등장 처리.
            _panelInfo.PanelIn();

            RefreshPanelDepth();

            // 팝업이 추가되었으므로 현재 팝업 정보를 갱신한다.
            UpdateCurrentPopupPanel(false);
        }
    }

    /// <summary>
    /// 다음 재생되야 할 팝업 정보 얻기.
    /// </summary>
    /// <returns>다음 레벨 팝업 정보.</returns>
    private UIPopupPanelInfo NextPopupPanel()
    {
        if (0 >= m_listPlayPanel.Count)
        {
            return null;
        }

        // 팝업 리스트에서 가장 나중에 추가된 panelInfo를 리턴한다.
        return m_listPlayPanel.Last.Value;
    }

    /// <summary>
    /// 팝업 매니저 초기화 메서드.
    /// </summary>
    private void Init()
    {
        m_dictCamera.Clear();

        m_listPlayPanel.Clear();

        UnityEngine.Object[] arrRoot = UnityEngine.Object.FindObjectsOfType(typeof(UIRoot));
        foreach (UnityEngine.Object obj in arrRoot)
        {
            UIRoot root = obj as UIRoot;
            // Roots without a child UICamera are skipped, and only the first camera per layer is
            // kept.
            UICamera camera = root.GetComponentInChildren<UICamera>();
            if (null == camera)
            {
                continue;
            }

            if (false == m_dictCamera.ContainsKey(camera.gameObject.layer))
            {
                m_dictCamera.Add(camera.gameObject.layer, camera);
            }
        }

        // 저장소 초기화.
        GameObject[] arrCamera = new GameObject[m_dictCamera.Count];
        int index = 0;
        foreach (UICamera camera in m_dictCamera.Values)
        {
            arrCamera[index++] = camera.gameObject;
        }

        CreateStorage(arrCamera);

        // 터치 가능 여부 갱신.
        EnableTouch(true);
    }

    /// <summary>
    /// 팝업 연출 갱신 코루틴.
    /// </summary>
    /// <param name="_panelInfo">팝업 정보.</param>
    /// <returns>코루틴을 위한 반환값.</returns>
	private IEnumerator UpdatePanelIn(UIPopupPanelInfo _panelInfo)
	{
        // 팝업 추가시 팝업의 Anchor 의 활용하여 New Depth를 적용하기 때문에
        // 팝업 추가 후 팝업에 Anchor Side가 설정될 때까지 잠시 대기.
        yield return null;

		// 팝업 등장 처리.
		if (m_listPlayPanel.Contains(_panelInfo))
		{
			_panelInfo.PanelIn();
		}
		
		RefreshPanelDepth();
		
		// 팝업이 추가되었으므로 현재 팝업 정보를 갱신한다.
		UpdateCurrentPopupPanel(false);
	}

    /// <summary>
    /// 등록된 모든 팝업 정보 얻기.
    /// </summary>
    /// <returns>팝업 정보 배열.</returns>
    private UIPopupPanelInfo[] GetAllPanelInfo()
    {
        List<UIPopupPanelInfo> listPopup = new List<UIPopupPanelInfo>();

        {
            foreach (UIPopupPanelInfo infoPanel in m_listPlayPanel)
            {
                listPopup.Add(infoPanel);
            }
        }

        {
            foreach (UIPopupPanelInfo infoPanel in m_qReservationPanel)
            {
                listPopup.Add(infoPanel);
            }
        }

        return listPopup.ToArray();
    }

    /// <summary>
    /// 팝업 정보 얻기.
    /// Key가 레이어인 팝업 리스트에서 
    /// 팝업을 찾아 해당 팝업 정보를 찾아 리턴한다.
    /// 예약 큐에서도 검색한다.
    /// </summary>
    /// <param name="_popupPanel">찾으려는 팝업.</param>
    /// <param name="_isAll">모든 팝업 설정 여부.</param>
    /// <returns>찾아 팝업 정보.</returns>
    private UIPopupPanelInfo FindPanelInfo(UIPopupPanel _popupPanel, bool _isAll = false)
    {
        if (null != _popupPanel)
        {
            // 플레이중인 목록에서 찾는다.
            foreach (UIPopupPanelInfo panelInfo in m_listPlayPanel)
            {
                // When _isAll is false only main panels match. When true, attached children match
                // as well, so Stop can close a child panel.
                bool isFind = (false == _isAll) ? panelInfo.MainPanel == _popupPanel : panelInfo.IsAttachPanel(_popupPanel);
                if (true == isFind)
                {
                    return panelInfo;
                }
            }

            // 예약 된 팝업에서 찾는다.
            foreach (UIPopupPanelInfo panelInfo in m_qReservationPanel)
            {
                bool isFind = (false == _isAll) ? panelInfo.MainPanel == _popupPanel : panelInfo.IsAttachPanel(_popupPanel);
                if (true == isFind)
                {
                    return panelInfo;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 터치 설정 메서드.
    /// </summary>
    /// <param name="_enable">설정 값.</param>
    private void EnableTouch(bool _enable)
    {
        // Cameras are only touched when the state changes, so disabling it every frame in
        // CheckTouch is cheap.
        if (m_isEnableTouch != _enable)
        {
            foreach (UICamera camera in m_dictCamera.Values)
            {
                camera.useTouch = _enable;
                camera.useMouse = _enable;
            }

            m_isEnableTouch = _enable;
        }
    }

    /// <summary>
    /// 터치 확인 코루틴.
    /// </summary>
    /// <returns></returns>
    private IEnumerator CheckTouch()
    {
        m_isCheckTouch = true;

        // Waiting to end of frame lets the animation started this frame report itself as playing.
        yield return new WaitForEndOfFrame();

        if (null != m_currentPanelInfo)
        {
            // Touch and mouse stay off while the current main panel's in or out animation runs,
            // and come back on once it ends or the panel is gone.
            while (true)
            {
                if (null == m_currentPanelInfo || null == m_currentPanelInfo.MainPanel)
                {
                    break;
                }

                if (false == m_currentPanelInfo.MainPanel.IsInOrOutAnimationPlaying)
                {
                    break;
                }

                EnableTouch(false);
                yield return null;
            }
        }

        EnableTouch(true);

        m_isCheckTouch = false;
    }

    /// <summary>
    /// 등록된 팝업인지 확인 메서드.
    /// </summary>
    /// <param name="popupPanel">확인하려는 팝업.</param>
    /// <returns>등록된 팝업 여부.</returns>
    private bool IsRegisterPopup(UIPopupPanel popupPanel)
    {
        foreach (UIPopupPanelInfo infoPopup in m_listPlayPanel)
        {
            if (popupPanel == infoPopup.MainPanel)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 팝업 리소스 생성 메서드.
    /// </summary>
    /// <param name="_arrCamera">Restorage에서 사용할 카메라</param>
    private void CreateStorage(GameObject[] _arrCamera)
    {
        GameObject storageObject = new GameObject("Storage");
        Transform objectPanelTransform = storageObject.transform;
        // The storage sits under the manager, so popups parked there follow the manager's object.
        objectPanelTransform.parent = _transform;
        objectPanelTransform.localPosition = Vector3.zero;
        objectPanelTransform.localScale = Vector3.one;

        m_storage = storageObject.AddComponent<UIPopupStorage>();

        // 저장소 생성.
        m_storage.Init(_arrCamera);
    }
    
    /// <summary>
    /// 전달된 팝업 패널이 최상단에 있는지 여부를 반환하는 메소드.
    /// </summary>
    /// <param name="_popupPanel">확인하려는 팝업 패널</param>
    /// <returns>최상단 여부</returns>
    public bool isTopPanel(UIPopupPanel _popupPanel)
    {
        int depth = 0;
        foreach (var item in m_listPlayPanel)
        {
            // This assumes every playing info has a main panel. An info with a null main panel
            // would throw here.
            if (depth < item.MainPanel.PanelDepth)
                depth = item.MainPanel.PanelDepth;
        }

        // Panels that tie for the highest depth all count as on top.
        return (depth <= _popupPanel.PanelDepth) ? true : false;
    }

    /// <summary>
    /// 전달된 팝업 패널이 아웃될 준비가 되었는지 체크하는 메소드.
    /// </summary>
    /// <param name="_popupPanel">확인하려는 패널</param>
    /// <returns>최상단 여부</returns>
    public bool isOutPanel(UIPopupPanel _popupPanel)
    {
        return _popupPanel.IsInOrOutAnimationPlaying ? false : isTopPanel(_popupPanel);
    }

    /// <summary>
    /// 처리 중 여부.
    /// </summary>
    public bool IsProcessed
    {
        // True while at most one popup is playing and none is reserved.
        get { return 1 >= m_listPlayPanel.Count && 0 == m_qReservationPanel.Count; }
    }

    /// <summary>
    /// 터치 가능 여부.
    /// </summary>
    public bool IsEnableTouch
    {
        get { return m_isEnableTouch; }
    }

    /// <summary>
    /// 팝업 재생.
    /// </summary>
    /// <param name="_popupPanel">재생할 팝업.</param>
    /// <param name="_attribute">팝업 플레이 옵션.</param>
    public static void PlayPopup(UIPopupPanel _popupPanel, PopupAttribute _attribute = PopupAttribute.None)
    {
        // A panel already playing as a main panel is ignored, so it never gets two infos.
        if (null == Instance.FindPanelInfo(_popupPanel))
        {
            // The panel is taken out of the cache before playing, so a later Push does not add it
            // twice.
            Instance.m_storage.Pop(_popupPanel);
            Instance.Play(_popupPanel, _attribute);
        }
    }

    /// <summary>
    /// 팝업 재생.
    /// </summary>
    /// <typeparam name="T">팝업 타입.</typeparam>
    /// <param name="_attribute">팝업 플레이 옵션.</param>
    /// <returns></returns>
    public static T PlayPopup<T>(PopupAttribute _attribute = PopupAttribute.None) where T : UIPopupPanel
    {
        // Popups looked up by type are always loaded as destroy-on-close.
        T popupPanel = Instance.m_storage.Pop<T>(true);
        Instance.Play(popupPanel, _attribute);

        return popupPanel;
    }

    /// <summary>
    /// 팝업 재생.
    /// </summary>
    /// <param name="_popupName">팝업 명칭.</param>
    /// <param name="_attribute">팝업 플레이 옵션.</param>
    /// <returns>팝업 인스턴스.</returns>
    public static UIPopupPanel PlayPopup(string _popupName, PopupAttribute _attribute = PopupAttribute.None)
    {
        UIPopupPanel popupPanel = Instance.m_storage.Pop(_popupName, true);
        Instance.Play(popupPanel, _attribute);

        return popupPanel;
    }

    /// <summary>
    /// 팝업 중지.
    /// </summary>
    /// <param name="_popupPanel">중지하려는 팝업.</param>
    public static void Stop(UIPopupPanel _popupPanel)
    {
        Instance.ReleasePopupPanel(_popupPanel);
    }

    /// <summary>
    /// 팝업 부착.
    /// </summary>
    /// <param name="_mainPanel">팝업 부착 대상 메인 팝업.</param>
    /// <param name="_attachPanel">팝업 부착.</param>
    /// <param name="_isOut">퇴장 여부.</param>
    public static void Attach(UIPopupPanel _mainPanel, UIPopupPanel _attachPanel, bool _isOut = true)
    {
        Instance.m_storage.Pop(_attachPanel);
        Instance.AttachPanel(_mainPanel, _attachPanel, _isOut);
    }

    /// <summary>
    /// 팝업 부착.
    /// </summary>
    /// <typeparam name="T">팝업 부착 타입.</typeparam>
    /// <param name="_mainPanel">팝업 부착 대상 메인 팝업.</param>
    /// <returns>팝업 부착 인스턴스.</returns>
    public static UIPopupPanel Attach<T>(UIPopupPanel _mainPanel) where T : UIPopupPanel
    {
        // The child inherits the main panel's isDestroy, so it is cached or destroyed the same
        // way.
        UIPopupPanel popupPanel = Instance.m_storage.Pop<T>(_mainPanel.isDestroy);
        Instance.AttachPanel(_mainPanel, popupPanel);

        return popupPanel;
    }

    /// <summary>
    /// 팝업 부착.
    /// </summary>
    /// <param name="_popupName">팝업 부착 명칭.</param>
    /// <param name="_mainPanel">팝업 부착 대상 메인 팝업.</param>
    /// <returns>팝업 부착 인스턴스.</returns>
    public static UIPopupPanel Attach(UIPopupPanel _mainPanel, string _popupName)
    {
        UIPopupPanel popupPanel = Instance.m_storage.Pop(_popupName, _mainPanel.isDestroy);
        Instance.AttachPanel(_mainPanel, popupPanel);

        return popupPanel;
    }

    /// <summary>
    /// 팝업이 재생중인지 확인.
    /// </summary>
    /// <param name="_popupPanel">확인하려는 팝업.</param>
    /// <returns>둘 중 하나라도 존재하면 true, 아니면 false.</returns>
    public static bool IsPlayPanel(UIPopupPanel _popupPanel)
    {
        if (null == Instance.FindPanelInfo(_popupPanel))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 팝업 옵션 설정.
    /// </summary>
    /// <param name="_popupPanel">옵션을 추가하고자 하는 팝업.</param>
    /// <param name="_attribute">추가할 옵션.</param>
    public static void AddAttribute(UIPopupPanel _popupPanel, PopupAttribute _attribute)
    {
        Instance.AddAttributePopup(_popupPanel, _attribute);
    }

    /// <summary>
    /// 팝업 옵션 제거.
    /// </summary>
    /// <param name="_popupPanel">옵션을 제거하고자 하는 팝업.</param>
    /// <param name="_attribute">제거할 옵션.</param>
    public static void RemoveAttribute(UIPopupPanel _popupPanel, PopupAttribute _attribute)
    {
        Instance.RemoveAttributePopup(_popupPanel, _attribute);
    }

    /// <summary>
    /// 팝업 가져오기.
    /// </summary>
    /// <typeparam name="T">팝업 타입.</typeparam>
    /// <returns>팝업 인스턴스.</returns>
    public static T GetPlayPopup<T>() where T : UIPopupPanel
    {
        return Instance.GetPlayPopupPanel<T>();
    }

    /// <summary>
    /// 팝업 가져오기.
    /// </summary>
    /// <param name="_popupName">팝업 명칭.</param>
    /// <returns>팝업 인스턴스.</returns>
    public static UIPopupPanel GetPlayPopup(string _popupName)
    {
        return Instance.GetPlayPopupPanel(_popupName);
    }

    /// <summary>
    /// 팝업 불러오기.
    /// </summary>
    /// <typeparam name="T">팝업 타입.</typeparam>
    /// <param name="_isDestroy">파괴 여부.</param>
    /// <returns>팝업 인스턴스.</returns>
    public static T LoadPopup<T>(bool _isDestroy) where T : UIPopupPanel
    {
        return Instance.m_storage.LoadPopup<T>(_isDestroy);
    }

    /// <summary>
    /// 팝업 불러오기.
    /// </summary>
    /// <param name="_popupName">팝업 명칭.</param>
    /// <param name="_isDestroy">파괴 여부.</param>
    /// <returns>팝업 인스턴스.</returns>
    public static UIPopupPanel LoadPopup(string _popupName, bool _isDestroy)
    {
        return Instance.m_storage.LoadPopup(_popupName, _isDestroy);
    }
}
