using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 팝업 정보
/// </summary>
public class UIPopupPanelInfo
{
    /// <summary>
    /// 팝업 깊이 거리.
    /// </summary>
    private const int popupDepth = 30;
	#region 델리게이트 정의부		
    /// <summary>
    /// 팝업 플레이 종료시 호출되는 대리자.
    /// </summary>
    public System.Action<UIPopupPanelInfo> onClosePanelInfo = null;

    /// <summary>
    /// 팝업 분리시 호출되는 델리게이트.
    /// </summary>
    public System.Action<UIPopupPanel> onDetachPanel = null;
    #endregion // 델리게이트 정의부

    /// <summary>
    /// 팝업 리스트.
    /// </summary>
    private LinkedList<UIPopupPanel> m_listAttachPanel = new LinkedList<UIPopupPanel>();

    /// <summary>
    /// 팝업 오브젝트.
    /// </summary>
    private GameObject m_panelObject = null;

    /// <summary>
    /// 메인 팝업.
    /// </summary>
    private UIPopupPanel m_mainPanel = null;

    /// <summary>
    /// 팝업 설정값.
    /// </summary>
    private PopupAttribute m_attribute = PopupAttribute.None;

    /// <summary>
    /// 팝업 정보 부모.
    /// </summary>
    private Dictionary<UIAnchor.Side, GameObject> m_dictParentObject = new Dictionary<UIAnchor.Side, GameObject>();

    /// <summary>
    /// 생성자.
    /// 주어진 팝업의 정보를 설정합니다.
    /// </summary>
    /// <param name="_uiGameObject">팝업에 사용할 게임 오브젝트.</param>
    /// <param name="_mainPanel">메인 팝업.</param>
    /// <param name="_attribute">팝업 설정값.</param>
    private UIPopupPanelInfo(GameObject _uiGameObject, UIPopupPanel _mainPanel, PopupAttribute _attribute)
    {
        // Clearing a list that was just created is a no-op; the list always starts empty here.
        m_listAttachPanel.Clear();

        m_panelObject = _uiGameObject;

        m_mainPanel = _mainPanel;

        m_attribute = _attribute;

        // 팝업이 닫혔을 시점에 콜백할 함수 등록.
        m_mainPanel.onClosePopupEvent += new System.Action<UIPopupPanel>(OnClosePanel);

        /// 팝업 리스트에 최초 팝업 추가.
        AttachPanel(m_mainPanel);
    }

    /// <summary>
    /// 팝업 정보 생성 메서드.
    /// </summary>
    /// <param name="_root">사용할 Root GameObject.</param>
    /// <param name="_mainPanel">팝업 패널.</param>
    /// <param name="_attribute">팝업 설정값.</param>
    /// <returns>새로 생성된 팝업 패널 정보</returns>
    public static UIPopupPanelInfo Create(GameObject _root, UIPopupPanel _mainPanel, PopupAttribute _attribute)
    {
        // A null root or panel yields null, so Play treats the request as failed and nothing is
        // queued.
        if (null == _root || null == _mainPanel)
        {
            return null;
        }

        // The wrapper object lives under the camera root and takes its layer so the popup renders
        // with that camera.
        GameObject newPanelObject = new GameObject("UIObj_" + _mainPanel.name);
        Transform transformPanelObject = newPanelObject.transform;
        transformPanelObject.parent = _root.transform;
        transformPanelObject.localPosition = Vector3.zero;
        transformPanelObject.localScale = Vector3.one;
        newPanelObject.layer = _root.layer;

        // Unless NonBoxCollider is set, a 2000 by 2000 collider covers the screen behind the popup
        // and catches touches meant for lower windows.
        if (PopupAttribute.NonBoxCollider != (PopupAttribute.NonBoxCollider & _attribute))
        {
            // 무조건 콜라이더 붙인다.
            BoxCollider2D newBoxCollider = newPanelObject.AddComponent<BoxCollider2D>();
            newBoxCollider.size = new Vector2(2000f, 2000f);
        }

        return new UIPopupPanelInfo(newPanelObject, _mainPanel, _attribute);
    }

    /// <summary>
    /// 팝업 등장 처리 메서드.
    /// </summary>
    public void PanelIn()
    {
        foreach (UIPopupPanel popupPanel in m_listAttachPanel)
        {
            // Panels already playing are skipped so calling PanelIn again does not restart their
            // entry animation.
            bool isInPlaying = popupPanel.IsPlay;
            if (false == isInPlaying)
            {
                popupPanel.In(IsBackIn, IsImmediateIn);
            }
        }
    }

    /// <summary>
    /// 팝업 자체의 퇴장 메서드.
    /// </summary>
    public void PanelOut()
    {
        // Only the main panel is sent out. Its close event then runs OnClosePanel, which detaches
        // every attached panel.
        m_mainPanel.Out(IsBackOut, IsImmediateOut);
    }

    /// <summary>
    /// 팝업 퇴장 처리 메서드.
    /// </summary>
    /// <param name="_popupPanel">Check할 팝업 스크립트.</param>
    public void PanelOut(UIPopupPanel _popupPanel)
    {
        if (_popupPanel == m_mainPanel)
        {
            PanelOut();
        }
        else
        {
            if (IsPopupPanel(_popupPanel))
            {
                // A child panel plays its own out and is then detached, which hands it back to the
                // storage through onDetachPanel.
                _popupPanel.Out(IsBackOut, IsImmediateOut);
                DetachPanel(_popupPanel, true);
            }
        }
    }

    /// <summary>
    /// 팝업 포커스 처리 메서드.
    /// </summary>
    public void PanelFocus()
    {
        if (null != m_mainPanel)
        {
            m_mainPanel.Focus();
        }
    }

    /// <summary>
    /// 팝업 포커스 릴리즈 처리 메서드.
    /// </summary>
    public void PanelLostFocus()
    {
        if (null != m_mainPanel)
        {
            m_mainPanel.LostFocus();
        }
    }

    /// <summary>
    /// 팝업 레벨 계산 메서드.
    /// </summary>
    /// <param name="startDepth">기준 뎁스.</param>
    /// <returns>마지막 팝업 뎁스.</returns>
    public int CalcPanelDepth(int startDepth)
    {
        // Each attached panel gets popupDepth more than the one before. For example, a start of 0
        // with two panels gives depths 30 and 60, and 60 is returned as the next start.
        int lastDepth = startDepth;

        foreach (UIPopupPanel popupPanel in m_listAttachPanel)
        {
            lastDepth += popupDepth;
            popupPanel.PanelDepth = lastDepth;
        }

        return lastDepth;
    }

    #region 팝업 팝업
    /// <summary>
    /// 팝업 팝업 추가 메서드.
    /// </summary>
    /// <param name="_popupPanel">추가하고자 하는 팝업.</param>
	public void AttachPanel(UIPopupPanel _popupPanel)
    {
        if (null == _popupPanel)
        {
            return;
        }

        // A panel already in the list is ignored, so attaching twice never duplicates a node or
        // re-parents it.
        if (false == IsPopupPanel(_popupPanel))
        {
			// 팝업 부모 오브젝트를 설정한다.
            _popupPanel.SetParent(m_panelObject);

            // 팝업 연결 리스트 가장 뒤에 붙인다.
            m_listAttachPanel.AddLast(_popupPanel);

            // 메인 팝업이 가동중인 경우.
            if (null != m_mainPanel && m_mainPanel != _popupPanel && true == m_mainPanel.IsPlay)
            {
                // 팝업을 활성화 한다, 이때 IN 연출은 하지 않는다.
                _popupPanel.In(false, true);
            }
        }
    }

    /// <summary>
    /// 팝업 팝업 제거 메서드.
    /// </summary>
    /// <param name="_popupPanel">제거하고자 하는 팝업.</param>
    /// <param name="_isOut">아웃 연출 적용 여부.</param>
    public void DetachPanel(UIPopupPanel _popupPanel, bool _isOut = true)
    {
        // This covers null and not-attached panels, so calling it for every info, as the manager
        // does, is harmless.
        if (null == _popupPanel || false == IsAttachPanel(_popupPanel))
        {
            return;
        }

        // 연결 리스트에서 제거.
        m_listAttachPanel.Remove(_popupPanel);

        // 메인 팝업이 아니면서 퇴장 연출을 요구하면...
        if (m_mainPanel != _popupPanel && true == _isOut)
        {
            // 연출과 무관하게 비활성화 한다.
            _popupPanel.Out(false, true);
        }

        // 팝업 분리시 처리 대리자를 호출한다.
        if (null != onDetachPanel)
        {
            // The manager's handler pushes the panel back into storage, which either caches or
            // destroys it.
            onDetachPanel(_popupPanel);
        }
    }

    /// <summary>
    /// 팝업 연결 여부 확인 메서드.
    /// </summary>
    /// <param name="_popupPanel">확인하려는 팝업</param>
    /// <returns>연결 여부</returns>
    public bool IsAttachPanel(UIPopupPanel _popupPanel)
    {
        foreach (UIPopupPanel popupPanel in m_listAttachPanel)
        {
            if (_popupPanel == popupPanel)
            {
                return true;
            }
        }

        return false;
    }
	#endregion // 팝업 팝업

    /// <summary>
    /// 옵션 설정 메서드.
    /// </summary>
    /// <param name="_attribute">추가할 옵션.</param>
    public void AddAttribute(PopupAttribute _attribute)
    {
        // Flags are combined bitwise, so adding a flag that is already set changes nothing.
        if (false == IsAttribute(_attribute))
        {
            this.m_attribute |= _attribute;
        }
    }

    /// <summary>
    /// 옵션 제거 메서드.
    /// </summary>
    /// <param name="_attribute">제거할 옵션.</param>
    public void RemoveAttribute(PopupAttribute _attribute)
    {
        if (true == IsAttribute(_attribute))
        {
            // Removal clears only the given bits. A mask with several flags is removed whenever
            // any one of them is set.
            this.m_attribute &= ~_attribute;
        }
    }

    /// <summary>
    /// 앵커 생성 메서드.
    /// </summary>
	/// <param name="_anchorSide">Anchor가 참조할 Side</param>
    /// <returns>생성된 팝업 앵커</returns>
    private GameObject MakeAnchor(UIAnchor.Side _anchorSide)
    {
        GameObject anchorObject = new GameObject();
        Transform anchorTransform = anchorObject.transform;
        anchorTransform.parent = m_panelObject.transform;
        anchorTransform.localPosition = Vector3.zero;
        anchorTransform.localScale = Vector3.one;
        anchorObject.layer = m_panelObject.layer;
        anchorObject.name = _anchorSide.ToString();

        UIAnchor uiAnchor = anchorObject.AddComponent<UIAnchor>();
        uiAnchor.side = _anchorSide;

        return anchorObject;
    }

    /// <summary>
    /// 팝업 종료 함수.
    /// 팝업이 닫혔을 때 호출.
    /// 닫혔을 때 해야할 일들을 정리한다.
    /// </summary>
    /// <param name="_popupPanel">닫힌 팝업.</param>
    private void OnClosePanel(UIPopupPanel _popupPanel)
    {
        // The next node is saved first, because DetachPanel removes the current node from the list
        // during the walk.
        LinkedListNode<UIPopupPanel> panelNode = m_listAttachPanel.First;
        LinkedListNode<UIPopupPanel> nextNode = null;
        while (null != panelNode)
        {
            nextNode = panelNode.Next;

            if (panelNode.Value != m_mainPanel)
            {
                // 메인 팝업 제거시 팝업과 연결된 UI가 Out 애니메이션을 진행할 수 있도록 함.
                panelNode.Value.Out(IsBackOut, true);
            }

            DetachPanel(panelNode.Value);
            panelNode = nextNode;
        }

        // MainPanel becomes null from here on, and the manager's lookups skip infos in this state.
        m_mainPanel = null;

        m_listAttachPanel.Clear();

        // 팝업 종료시 처리 대리자를 호출한다.
        if (null != this.onClosePanelInfo)
        {
            // The manager is notified before the wrapper is destroyed, so it can still reorder and
            // refocus the other popups.
            this.onClosePanelInfo(this);
        }

        // Detached panels were already moved under the storage, so destroying the wrapper leaves
        // them intact.
        GameObject.Destroy(m_panelObject);

    }

    /// <summary>
    /// 팝업 패널 여부 확인 메서드.
    /// </summary>
    /// <param name="_popupPanel">확인하려는 팝업 패널</param>
    /// <returns>팝업 패널 여부</returns>
    private bool IsPopupPanel(UIPopupPanel _popupPanel)
    {
        return m_listAttachPanel.Contains(_popupPanel);
    }

    /// <summary>
    /// 값 설정 여부 확인 메서드.
    /// </summary>
    /// <param name="_attribute">확인하려는 옵션</param>
    /// <returns>설정 여부</returns>
    private bool IsAttribute(PopupAttribute _attribute)
    {
        // This is true when any bit of the given mask is set, not only when all of them are.
        return 0 != (m_attribute & _attribute);
    }    

    /// <summary>
    /// 메인 팝업.
    /// </summary>
    public UIPopupPanel MainPanel
    {
        get { return m_mainPanel; }
    }

    /// <summary>
    /// 최상단 팝업 여부.
    /// </summary>
    public bool IsTop { get { return IsAttribute(PopupAttribute.Top); } }

    /// <summary>
    /// 배경 팝업 여부.
    /// </summary>
    public bool IsBack { get { return IsAttribute(PopupAttribute.Back); } }

    /// <summary>
    /// 배경 팝업 등장 여부.
    /// </summary>
    public bool IsBackIn { get { return IsAttribute(PopupAttribute.BackIn); } }

    /// <summary>
    /// 배경 팝업 퇴장 여부.
    /// </summary>
    public bool IsBackOut { get { return IsAttribute(PopupAttribute.BackOut); } }

    /// <summary>
    /// 팝업 즉시 등장 여부.
    /// </summary>
    public bool IsImmediateIn { get { return IsAttribute(PopupAttribute.ImmediateIn); } }

    /// <summary>
    /// 팝업 즉시 퇴장 여부.
    /// </summary>
    public bool IsImmediateOut { get { return IsAttribute(PopupAttribute.ImmediateOut); } }

    /// <summary>
    /// 예약된 팝업 여부.
    /// </summary>
    public bool IsReservation { get { return IsAttribute(PopupAttribute.Reservation); } }

    /// <summary>
    /// 팝업 여부.
    /// </summary>
    public bool IsNonBoxCollider { get { return IsAttribute(PopupAttribute.NonBoxCollider); } }
}
