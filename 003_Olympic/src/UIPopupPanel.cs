using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Popup base class. In and Out play animations through IgnoreScaleTimeAnimation, which Update
/// advances with real time. A finished Out deactivates the object. Subclasses hook OnIn, OnOut,
/// OnFocus and OnLostFocus.
/// </summary>
[AddComponentMenu("GALNEVEX/UI/PopupPanel")]
public class UIPopupPanel : MonoBehaviourObject
{
    //! 유니티 오브젝트 변수
    /// <summary>
    /// 인 / 아웃 애니메이션이 들어있는 오브젝트
    /// </summary>
    public Animation animationObject = null;

    /// <summary>
    /// 애니메이션 오브젝트에서 실행 시킬 등장 및 퇴장 애니메이션 이름
    /// </summary>
    public string inAnimationName;
    public string outAnimationName;

    /// <summary>
    /// 스스로 Out하는 것인지 여부
    /// </summary>
    public bool isAutomaticallyOut = false;

    /// <summary>
    /// 포커스를 잃을 경우 패널을 숨기는지 여부
    /// </summary>
    public bool isLostFocusHide = false;

    /// <summary>
    /// Destory가 되었는지 체크하는 변수
    /// Destory가 된 후엔 null체크로는 판단할 수 없다.
    /// 최초 SetActive(false)가 되어있어도 isDestory는 값보장을 할 수 없다.
    /// </summary>
    [System.NonSerialized]
    public bool isDestroy = false;


    //! 이벤트
    /// <summary>
    /// 팝업이 활성화 되었을 때 거치되는 델리게이트 함수
    /// 단 Event Operator를 통해거치는 것이 아니기 때문에 modelessAdd 및 modelessRemove로 작동하지 않는다.
    /// 또한 팝업이 텔레포트 되었을 때도 작동한다.
    /// </summary>
    public System.Action<UIPopupPanel> onStartPopupEvent = null;

    /// <summary>
    /// 팝업이 비활성화 되었을 때 거치되는 델리게이트 함수
    /// 단 Event Operator를 통해거치는 것이 아니기 때문에 modelessAdd 및 modelessRemove로 작동하지 않는다.
    /// 또한 팝업이 텔레포트 되었을 때도 작동한다.
    /// </summary>
    public System.Action<UIPopupPanel> onClosePopupEvent;
    public System.Action onStartEvent;
    public System.Action onCloseEvent;


    //! 스크립트 변수
    /// <summary>
    /// 현재 팝업패널이 실행중인지 아닌지 여부
    /// </summary>
    private bool m_isPlay = false;

    /// <summary>
    /// 등장하는 중인지 아닌 여부
    /// </summary>
    private bool m_isIn = false;

    /// <summary>
    /// 역재생인지 아닌여부
    /// </summary>
    private bool m_isBackIn = false;

    /// <summary>
    /// 퇴장하는 중인지 아닌지 여부
    /// </summary>
    private bool m_isOut = false;

    /// <summary>
    /// 역재생인지 아닌여부
    /// </summary>
    private bool m_isBackOut = false;

    /// <summary>
    /// 연출 검사를 했는지
    /// </summary>
    private bool m_isAnimationCheck = false;

    /// <summary>
    /// 화면 밖으로 숨겨져있는지 체크
    /// </summary>
    private bool m_isHide = false;

    /// <summary>
    /// 강제로 In을 할수 없는지 여부
    /// </summary>
    private bool m_isImpossibleIn = false;

    /// <summary>
    /// In 시에 버튼 클릭으로 스스로 Out 시키는 컴포넌트를 붙일지 여부
    /// </summary>
    public bool isAddOutFromButton = true;

    /// <summary>
    /// 숨겨지며 이동할 포지션
    /// </summary>
    public UnityEngine.Vector3 hidePosition = new Vector3(-100000.0f, 0, 0);

    /// <summary>
    /// NGUI의 앵커 조정 맞춤
    /// </summary>
    [SerializeField]
    private UIAnchor.Side anchorSide = UIAnchor.Side.Center;

    /// <summary>
    /// 시간의 연산에 영향이 없는 애니메이션 클래스
    /// </summary>
    private IgnoreScaleTimeAnimation m_animation = new IgnoreScaleTimeAnimation();

    /// <summary>
    /// 숨김처리가 되었을때 이전의 위치값을 저장하는 변수
    /// </summary>
    private Vector3 m_lastHidePosition = Vector3.zero;

    /// <summary>
    /// Panel 컴포넌트
    /// </summary>
    private UIPanel m_uiPanel = null;

    /// <summary>
    /// 하위 UIPanel 목록
    /// </summary>
    private List<UIPanel> m_listChildPanel = new List<UIPanel>();

    // ---------------------------------------------------------------------
    // 유니티 함수

    void OnEnable()
    {
        DoEnable();
    }

    void OnDisable()
    {
        DoDisable();
    }

    private void Update()
    {
        // Checked before OnUpdate and the animation step, so completion is seen on the frame after
        // the animation stops. With no animation object, the panel closes on the next Update.
        if( m_isOut == true )
        {
            if ( animationObject == null || m_animation.IsStop == true )
            {
                StopPanel();
            }
        }

        OnUpdate();
        m_animation.Update( Time.realtimeSinceStartup , Time.deltaTime , Time.timeScale );
    }

    void LateUpdate()
    {
        OnUpdateUI();
    }

    /// <summary>
    /// 등장 연출을 시작한다.
    /// </summary>
    public void In() { In( false , false ); }
    public void In( bool isBackIn ) { In( isBackIn , false ); }
    public void In( bool isBackIn , bool isImmediately )
    {
        // From Out until the panel has stopped, In is ignored.
        if( m_isImpossibleIn == true )
        {
            return;
        }

        // StartPanel activates the object and fires the start delegates before the animation is
        // initialised, so handlers run before playback.
        StartPanel();

        //! 1.연출 초기화
        m_animation.Init( Time.realtimeSinceStartup );
        {
            //! 2. 연출 시작
            if (isImmediately == false)
            {
                if (isBackIn == false)
                {
                    m_animation.Play(AnimationObject, inAnimationName);
                }
                else
                {
                    // Back-in plays the out clip in reverse.
                    m_animation.Play(AnimationObject, outAnimationName, true);
                }
            }
        }

        //! 3. 연출 옵션 설정
        m_isOut = isAutomaticallyOut;
        // With isAutomaticallyOut, Update closes the panel as soon as the in animation stops.
        m_isBackIn = isBackIn;

        //! 4. In함수 실행
        OnIn( ( m_isIn == false )?true:false );

        m_isIn = true;

        //! 버튼 클릭시 스스로 아웃 시키는 코드.
        if( isAddOutFromButton == true )
        {
            // The helper is added only once, so repeated In calls do not stack components.
            if( gameObject.GetComponent<UIPopupPanelOutFromButton>() == null )
            {
                gameObject.AddComponent<UIPopupPanelOutFromButton>();
            }
        }
    }

    public void Out() { Out( false , false ); }
    public void Out( bool isBackOut ) { Out( isBackOut , false ); }
    public void Out( bool isBackOut , bool isImmediately )
    {
        // Blocks In until the panel has stopped (at once when this Out is immediate).
        m_isImpossibleIn = true;

        //! 1.연출 초기화
        m_animation.Init(Time.realtimeSinceStartup);

        if (isImmediately == false)
        {
            m_isOut = true;

            if (isBackOut == false)
            {
                m_animation.Play(AnimationObject, outAnimationName);
            }
            else
            {
                m_animation.Play(AnimationObject, inAnimationName, true);
            }
        }
        else
        {
            //! 4. 바로 퇴장이라면 애니메이션을 취소 시킨다.
            m_isOut = false;
            // An immediate Out closes now: delegates fire, the object is deactivated and the
            // delegates are cleared, all before OnOut runs.
            StopPanel();
        }

        //! 3. 연출 옵션 설정
        m_isBackOut = isBackOut;

        //! 4. 함수 실행
        OnOut();
    }

    /// <summary>
    /// 순서상 위로 올라오라는 이벤트가 발생했을 때 실행되는 함수
    /// </summary>
    public void Focus()
    {
        // Restores the position before the subclass's OnFocus sees it.
        RestoreHide();
        OnFocus();
    }


    /// <summary>
    /// 다른 팝업들 보다 순서상 아래에 가게되었을 때 실행되는 함수
    /// </summary>
    public void LostFocus()
    {
        if( isLostFocusHide == true )
        {
            Hide();
        }

        OnLostFocus();
    }

    /// <summary>
    /// Setting parent keeps the world placement, so the old local values are reapplied. The popup
    /// then keeps its layout relative to the new parent.
    /// </summary>
    public void SetParent( GameObject _parent )
    {
        //! 기존 좌표계를 저장시킨다.
        UnityEngine.Vector3 localPosition = _transform.localPosition;
        UnityEngine.Quaternion localRotation = _transform.localRotation;
        UnityEngine.Vector3 localScale = _transform.localScale;

        //! parent를 바꾼다.
        _transform.parent = _parent.transform;
        _transform.localPosition = localPosition;
        _transform.localRotation = localRotation;
        _transform.localScale = localScale;

    }


    /// <summary>
    /// 패널이 활성화 되었을 때 라이프사이클 ( In으로 등장하면 항상 실행 )
    /// </summary>
    private void StartPanel()
    {
        //! 1.사용될 Component를 켜준다.
        UIAnchor anchor = _gameObject.GetComponent<UIAnchor>();
        if(null == anchor  )
        {
            anchor = _gameObject.AddComponent<UIAnchor>();
            // Only an anchor added here gets anchorSide; an existing anchor keeps its own side.
            anchor.side = anchorSide;
        }

        //! 2. 사용될 변수를 초기화 및 설정시킨다.
        m_isPlay = true;

        //! 3. 기본값은 화면에 보이는 상태이기 때문에 켜준다.
        SetActive(true);

        //! 4. 숨겨진 상태라면 원래 위치로 되돌린다.
        if ( m_isHide == true )
        {
            // A popup hidden off-screen comes back at its last position.
            RestoreHide();
        }

        //! 델리게이트 활성화
        if( onStartPopupEvent != null )
        {
            onStartPopupEvent( this );
        }

        if( onStartEvent != null )
        {
            onStartEvent();
        }
    }

    /// <summary>
    /// 패널이 완전히 퇴장 했을 때의 라이프 사이클
    /// </summary>
    private void StopPanel()
    {
        //! 1. 사용될 변수들을 초기화 및 설정시킨다.
        m_isPlay = false;

        m_isOut = false;

        m_isImpossibleIn = false;

        //! 델리게이트 함수 호출
        if( onClosePopupEvent != null )
        {
            onClosePopupEvent( this );
        }

        if( onCloseEvent != null )
        {
            onCloseEvent();
        }

        //! 3. 이 팝업이 보일 필요가 없음으로 팝업 자체를 꺼준다.
        SetActive(false);

        // Delegates are cleared after firing, so callers must register again before each In.
        onStartPopupEvent = null;
        onClosePopupEvent = null;
        onStartEvent = null;
        onCloseEvent = null;
    }

    /// <summary>
    /// 팝업을 화면 밖으로 숨긴다.
    /// </summary>
    protected void Hide ()
    {
        if( m_isHide == false )
        {
            // Only the first Hide saves the position, so a second Hide never overwrites it with
            // hidePosition.
            m_lastHidePosition = _localPosition;				//! 숨겨지기 전에 백업.
            // The default of -100000 on x moves the popup out of view while it stays active.
            _localPosition = hidePosition;				//! 포지션 변경.
            m_isHide = true;				//! 불린값 설정.
        }
    }

    /// <summary>
    /// Hide함수로 이전의 위치에서 이동한 팝업을 다시 되돌린다.
    /// </summary>
    protected void RestoreHide ()
    {
        if( m_isHide == true )
        {
            _localPosition = m_lastHidePosition;				//! 위치를 다시 되돌림
            m_isHide = false;				//! 불린값 설정
        }
    }


    /// <summary>
    /// 팝업을 잠시 일시 중지시킨다.
    /// </summary>
    protected void Pause ()
    {
        SetActive(false);
    }


    /// <summary>
    /// 팝업을 재생시킨다.
    /// </summary>
    /// <param name="_isAnimationPlay">True면 animation을 플레이시키고 false면 안시킨다.</param>
    protected void Resume ( bool _isAnimationPlay = true )
    {
        //! 다시 팝업을 활성화 시킨다.
        SetActive(true);

        //! isAnimationPlay가 true면 In 연출을 시작시킨다.
        if( _isAnimationPlay == true )
        {
            m_animation.Init( Time.realtimeSinceStartup );
            m_animation.Play( AnimationObject , inAnimationName );
        }
    }

    /// <summary>
    /// IgnoreScaleTimeAnimation의 PlayEnd 함수 버전
    /// </summary>
    protected void PlayEnd()
    {
        m_animation.PlayEnd();
    }

    /// <summary>
    /// IgnorScaleTimeAnimation의 SetCompleteEvent 버전
    /// </summary>
    /// <param name="_action">연출이 멈췄을 때 실행할 함수</param>
    protected void SetCompleteEvent( System.Action _action )
    {
        m_animation.AddEvent_Stop( _action );
    }

    /// <summary>
    /// Runs once. With no assigned object, it falls back to this object's own Animation component,
    /// which may be null.
    /// </summary>
    private void AnimationCheck()
    {
        //! 1. 연출를 한번 검사했으면 return시킴
        if( m_isAnimationCheck == true )
        {
            return;
        }

        //! 2. 만약 연출이 없다면 연출을 자기 자신 ( Animation ) 컴포넌트로
        //   연출을 없다면 오브젝트에서 찾아본다.
        if( animationObject == null )
        {
            animationObject = _animation;
        }

        //! 3. 연출 검사했음을 체크
        m_isAnimationCheck = true;
    }

    /// <summary>
    /// 팝업 패널을 활성화 시킨다.
    /// 페이스북 팝업과 같이 특정 팝업을 다시 한 번 활성화 해야 될 때 사용
    /// </summary>
    protected virtual void DoEnable()
    {
    }

    /// <summary>
    /// 팝업 패널을 비활성화 시킨다.
    /// 실제 GameObject.SetActive(false); 와는 다르다.
    /// 팝업들이 서로 모달처럼 작동시킬 때 본인의 시간을 멈추기 위한 가상함수
    /// </summary>
    protected virtual void DoDisable()
    {
    }

    private void ChangePanelDepth( int _depth )
    {
        //! 처음 가져온다.
        if( null == m_uiPanel )
        {
            m_uiPanel = _gameObject.GetComponent<UIPanel>();

            m_listChildPanel.Clear();
            // Includes inactive children. The list is built only on the first call, so panels
            // added later are not renumbered.
            m_listChildPanel.AddRange( _transform.GetComponentsInChildren<UIPanel>( true ) );

            m_listChildPanel.Sort( ( UIPanel _panel1 , UIPanel _panel2 ) =>
            {
                // The root panel sorts first with key 0. Children sort by their depth plus the
                // root's depth, so their relative order is kept. A child whose sum is below zero
                // sorts ahead of the root.
                int depth1 = (m_uiPanel == _panel1)?0:(_panel1.depth + m_uiPanel.depth);
                int depth2 = (m_uiPanel == _panel2)?0:(_panel2.depth + m_uiPanel.depth);

                return depth1 - depth2;
            } );
        }

        foreach( UIPanel panel in m_listChildPanel )
        {
            // Numbers consecutively from _depth, e.g. 10 with a root and two children gives 10,
            // 11, 12.
            panel.depth = _depth++;
        }
    }

    /// <summary>
    /// MonoBehaviour의 Update를 대신하는 가상함수
    /// </summary>
    protected virtual void OnUpdate() { }

    /// <summary>
    /// [Update 이후] LateUpdate처리를 대신할 가상함수
    /// </summary>
    protected virtual void OnUpdateUI() { }

    /// <summary>
    /// In 연출이 시작됐을 때 거치는 가상함수
    ///
    /// isFirstCall은 최초에만 발동했는지 체크하는 변수. (Ex: Hide, Focus, LostFocus에는 True안됨)
    /// </summary>
    /// <param name="isFirstCall">최초 In 호출인지 여부</param>
    protected virtual void OnIn( bool isFirstCall ) { }

    /// <summary>
    /// Out 연출이 시작됐을 때 거치는 가상함수
    /// </summary>
    protected virtual void OnOut() { }

    /// <summary>
    /// 순서 상 위로 올라오라는 이벤트가 발생했을 때 실행되는 가상함수
    /// </summary>
    protected virtual void OnFocus() {  }

    /// <summary>
    /// 다른 팝업들보다 순서상 아래에 가게 되었을 때 실행되는 가상함수
    /// </summary>
    protected virtual void OnLostFocus() { }

    // ---------------------------------------------------------------------
    // 상태 조회용 프로퍼티
    public bool IsInOrOutAnimationPlaying
    {
        get
        {
            // True only while both the Unity Animation and the wrapper report playing.
            return ( animationObject != null && animationObject.isPlaying == true && m_animation.IsPlay == true );
        }
    }

    public bool IsPlay { get { return m_isPlay; } }
    public bool IsBackIn { get { return m_isBackIn; } }
    public bool IsBackOut { get { return m_isBackOut; } }
    public UIAnchor.Side AnchorSide { get { return anchorSide; } }
    public UnityEngine.Animation AnimationObject
    {
        get
        {
            AnimationCheck();

            return animationObject;
        }
    }

    public int PanelDepth
    {
        // Stays -1 until the depth has been set once, since m_uiPanel is only fetched in
        // ChangePanelDepth.
        get { return ( null != m_uiPanel )?( m_uiPanel.depth ):( -1 ); }
        set { ChangePanelDepth( value ); }
    }
}
