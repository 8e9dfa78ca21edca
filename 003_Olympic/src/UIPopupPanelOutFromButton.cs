using UnityEngine;

/// <summary>
/// 버튼을 눌렀을 때 
/// 팝업 패널을 사라지게 하는 스크립트.
/// 빽키를 누르면 사라지게 하는 기능도 가지고 있다.
/// </summary>
[AddComponentMenu("GALNEVEX/UI/PopupPanel Out From Button")]
public class UIPopupPanelOutFromButton : MonoBehaviour
{
    /// <summary>
    /// 나가고자 하는 팝업 스크립트.
    /// </summary>
    public UIPopupPanel outPopupPanel = null;

    /// <summary>
    /// 딜레이 시간.
    /// </summary>
    public float delayTime = 0f;

    /// <summary>
    /// 가장 먼저 사라지게 할 것인지 여부
    /// </summary>
    public bool isFirstOut = false;
    
    /// <summary>
    /// 사라지는 시간.
    /// </summary>
    private float m_fOutTime = 0f;

    /// <summary>
    /// 퇴장이 연출되었는지 체크.
    /// </summary>
    private bool m_isOuting = false;

    /// <summary>
    /// 활성화 시 퇴장 상태를 초기화한다.
    /// </summary>
    void OnEnable()
    {
        m_isOuting = false;
    }

    /// <summary>
    /// 초기화 함수.
    /// </summary>
    void Start()
    {
        if (null == outPopupPanel)
        {
            // When no panel is assigned, the nearest popup up the hierarchy is the one that
            // closes.
            this.outPopupPanel = NGUITools.FindInParents<UIPopupPanel>(this.gameObject);
            m_fOutTime = 0f;
        }
    }

    /// <summary>
    /// 업데이트 함수.
    /// </summary>
    void Update()
    {
        // A positive m_fOutTime marks a pending delayed close. Zero means none is pending.
        if (0f < m_fOutTime && TimeHelper.time >= m_fOutTime)
        {
            // 퇴장 요청.
            DoOut();            
        }
        else if (InputHelper.IsPressedBackButton)
        {
            // 백키 입력시 퇴장한다.
            if (UIPopupPanelManager.Instance.isOutPanel(this.outPopupPanel))
            {
                UIPlaySound.TakeOutSound(this.gameObject);
                DoOut();
            }
        }
    }

	/// <summary>
	/// 입력 처리 함수.
	/// </summary>
	void OnClick()
	{
        // A delay of 0 still closes on the next Update, because any click time is greater than
        // zero.
        m_fOutTime = TimeHelper.time + this.delayTime;
	}

    /// <summary>
    /// 퇴장처리 함수.
    /// </summary>
    void DoOut()
    {
        // Further presses are ignored after the first close, until the component is enabled
        // again.
        if (true == m_isOuting)
        {
            return;
        }

        m_isOuting = true;

        if (null != outPopupPanel)
        {
            // 퇴장 처리.
            UIPopupPanelManager.Stop(outPopupPanel);
        }

        m_fOutTime = 0f;
    }
} // class UIPopupPanelOutFromButton
