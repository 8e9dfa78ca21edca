/*
 * Keeps a fever gauge that rises as points are added, decays over time, and steps through stages
 * by point thresholds. The three per-stage arrays give the thresholds, the points for one add and
 * the decay rate. Decay is recomputed in UpdateTime from the last added value and its timestamp,
 * not step by step. Reaching the top stage moves the state from WAIT through READY to PLAY, which
 * is what IsMaxFever reports. EndFever returns everything to stage 0. Listeners subscribe through
 * the AddEvent_/RemoveEvent_ methods, and UpdateTime must be fed a running clock for decay to
 * work.
 */
using UnityEngine;

public class FeverSystem : MonoBehaviour
{
    public enum eFeverState
    {
        WAIT,    // 대기.
        READY,  // 시작을 기다림.
        PLAY,   // 플레이
    }

    /// <summary>
    /// Points granted by one plain add at each stage; its length minus one defines MaxFever, the
    /// top stage index.
    /// </summary>
    public float[] oneAddPoint;
    /// <summary>
    /// Point threshold for each stage; PointToFever picks the highest stage whose threshold the
    /// points reach, and the last entry is the gauge's full value.
    /// </summary>
    public float[] feverTerm;
    /// <summary>
    /// Decay in points per second for each stage, also used to turn the top-stage time bonus from
    /// seconds into points.
    /// </summary>
    public float[] decreaseGaugeInSecond;

    public AudioClip gaugeUpAudioClip;
    public AudioClip feverStartAudioClip;

    GameSystemBase m_gameSystemBase;

    int m_iCurrentFever;
    int m_FeverCounter;

    float m_fCurrentFeverPoint;
    /// <summary>
    /// The time and value of the last change; decay always restarts from this pair, so each change
    /// resets the decay clock.
    /// </summary>
    float m_fLastAddedFeverPointTime;
    float m_fLastAddedFeverPoint;

    /// <summary>
    /// Extra multiplier on added points: a bonus of 0.5 turns every add, including negative ones,
    /// into 1.5 times its size.
    /// </summary>
    float m_fFeverGaugeBonus;
    /// <summary>
    /// Seconds added to max fever: on reaching the top stage the gauge gains rate times this value.
    /// </summary>
    float m_fMaxFeverTimeBonus;
    /// <summary>
    /// Latest clock value from UpdateTime, stamped onto each gauge change so that decay measures
    /// from it.
    /// </summary>
    float m_fCurrentTime;

    /// <summary>
    /// While true, UpdateDecreaseGauge leaves the gauge untouched.
    /// </summary>
    bool m_feverhold;
    bool m_finalFever;

    eFeverState m_eFeverState;

    // 현재 피버
    public int CurrentFever
    {
        get { return m_iCurrentFever; }
    }

    // 현재 피버 포인트.
    public float CurrentFeverPoint
    {
        get { return m_fCurrentFeverPoint; }
    }

    // 현재 피버 포인트.
    public float FeverGauge
    {
        // Fraction of the last feverTerm entry, e.g. 150 points against a last threshold of 200
        // gives 0.75.
        get { return m_fCurrentFeverPoint / FeverPointMax; }
    }

    public float FeverRemainTime
    {
        get
        {
            // Seconds until decay empties the gauge at the current stage's rate, e.g. 30 points at
            // 10 per second gives 3.
            return m_fCurrentFeverPoint / decreaseGaugeInSecond[CurrentFever];
        }
    }

    public float CurrentScoreBonus
    {
        // GetScoreBonus returns 0 for every stage, so this is always 0.
        get { return GetScoreBonus(m_iCurrentFever); }
    }

    // 최대 피버 수.
    public int MaxFever
    {
        get { return oneAddPoint.Length - 1; }
    }

    // 최대 피버 시간인지.
    public bool IsMaxFever
    {
        // True only in the PLAY state, not merely when the stage index is at the top.
        get { return IsFeverPlay(); }
    }

    // 최대 피버 게이지.
    public float MaxFeverGauge
    {
        get { return feverTerm[MaxFever]; }
    }

    // 보너스 피버 게이지.
    public float FeverGaugeBonus
    {
        get { return m_fFeverGaugeBonus; }
    }

    public bool IsFinalFever
    {
        get { return m_finalFever; }
    }

    //현재 추가된 피버 틱 값.
    private float CurrentPointMax
    {
        // Threshold of the current stage, read from feverTerm by the stage index.
        get { return feverTerm[m_iCurrentFever]; }
    }

    // 피버 포인트 최대값.
    private float FeverPointMax
    {
        get { return feverTerm[feverTerm.Length - 1]; }
    }

    void Awake()
    {
        m_iCurrentFever = 0;
        m_fCurrentFeverPoint = 0;
        m_fLastAddedFeverPointTime = 0.0f;
        m_fLastAddedFeverPoint = 0.0f;
        m_FeverCounter = 1;
        m_finalFever = false;
    }

    public void Init(GameSystemBase gameSystemBase)
    {
        m_gameSystemBase = gameSystemBase;
    }

    /// <summary>
    /// Decay is computed before the new time is stored, so any point changes before the next call
    /// are stamped with this time.
    /// </summary>
    public void UpdateTime(float time)
    {
        UpdateDecreaseGauge(time);
        m_fCurrentTime = time;

        // OnUpdateMaxFever is assigned only when AddFeverPoint reaches the top stage, and it is
        // cleared when a running fever ends.
        if(OnUpdateMaxFever != null)
        {
            OnUpdateMaxFever();
        }
    }

    /// <summary>
    /// After the reset, SetFever(0, 0) stamps the current time and raises the change event, if the
    /// object is active.
    /// </summary>
    public void InitFeverGauge()
    {
        EndFever();
        SetFever(0, 0);
    }

    public void ClearFeverGauge()
    {
        EndFever();
    }

    #region Fever

    // time : UpdateTime에서 들어오는 현재 시간.
    void UpdateDecreaseGauge(float time)
    {
        if (m_feverhold)
        {
            return;
        }

        // READY is a passing state set inside CheckFeverState, and decay is skipped while it
        // holds.
        if (m_eFeverState == eFeverState.READY)
        {
            return;
        }

        // Example: 50 points added at t=10 with a rate of 5 per second; UpdateTime(14) gives 50 -
        // 20 = 30. The stage index is not recomputed here, so it stays until the gauge reaches
        // zero.
        float deltaTime = time - m_fLastAddedFeverPointTime;
        if (deltaTime == 0.0f)
        {
            return;
        }

        float decreaseValue = decreaseGaugeInSecond[m_iCurrentFever] * deltaTime;
        m_fCurrentFeverPoint = Mathf.Max(m_fLastAddedFeverPoint - decreaseValue, 0.0f);
        if (m_fCurrentFeverPoint <= 0.0f)
        {
            // After a reset the stored last value is 0, so each later call lands here again; in
            // WAIT this only repeats the quiet reset.
            EndFever();
        }
    }

    // 피버 포인트를 피버(단계)로 환산.
    int PointToFever(float point)
    {
        // Scans from the top threshold down, e.g. thresholds {0, 100, 200} map 150 to 1 and 250 to
        // 2; points below every threshold give 0.
        int iFeverNum = feverTerm.Length;
        for(int i = iFeverNum - 1; i >= 0; i--)
        {
            if (point >= feverTerm[i])
            {
                return i;
            }
        }
        return 0;
    }

    // 피버 초기화.
    void EndFever()
    {
        // Already waiting means max fever is not running, so only the gauge and stage are reset and
        // the end event is not raised.
        if (m_eFeverState == eFeverState.WAIT)
        {
            int prevFever = m_iCurrentFever;
            m_iCurrentFever = 0;
            m_fCurrentFeverPoint = 0.0f;
            m_fLastAddedFeverPointTime = 0.0f;
            m_fLastAddedFeverPoint = 0.0f;
            m_finalFever = false;
            if (prevFever != 0 && EventChangeFever != null)
            {
                EventChangeFever(m_iCurrentFever);
            }
            return;
        }

        // The stage-change and end events fire while the state is still the old one, because WAIT
        // is set only after them.
        OnUpdateMaxFever = null;
        m_iCurrentFever = 0;
        m_fCurrentFeverPoint = 0.0f;
        m_fLastAddedFeverPointTime = 0.0f;
        m_fLastAddedFeverPoint = 0.0f;
        m_finalFever = false;

        if (EventChangeFever != null)
        {
            EventChangeFever(m_iCurrentFever);
        }

        if ( EventEndMaxFever != null )
        {
            EventEndMaxFever();
        }

        m_eFeverState = eFeverState.WAIT;
    }

    // 마지막 피버로 셋팅.
    public void FinalFever()
    {
        // PlayFever fills the gauge and sets the top stage but does not call CheckFeverState, so
        // the state is not moved to PLAY by this call.
        PlayFever();
        m_finalFever = true;
    }

    // 피버 발동
    public void PlayFever()
    {
        // While the object is inactive, every gauge change is ignored.
        if (gameObject.activeSelf == false)
        {
            return;
        }

        m_fCurrentFeverPoint = MaxFeverGauge;
        m_iCurrentFever = this.MaxFever;

        if (EventChangeFever != null)
        {
            EventChangeFever(m_iCurrentFever);
        }

        m_fLastAddedFeverPoint = m_fCurrentFeverPoint;
        m_fLastAddedFeverPointTime = m_fCurrentTime;
    }

    /// <summary>
    /// 피버 / 피버 포인트를 직접 설정할 때 사용(초기값 설정 등).
    /// </summary>
    /// <param name="fever">피버.</param>
    /// <param name="point">피버 포인트.</param>
    public void SetFever(int fever, float point)
    {
        if (gameObject.activeSelf == false)
        {
            return;
        }

        // The point is capped at the top gauge, but the stage is taken as given, not derived from
        // the point.
        m_fCurrentFeverPoint = Mathf.Min(point, MaxFeverGauge);
        m_iCurrentFever = fever;

        if (EventChangeFever != null)
        {
            EventChangeFever(m_iCurrentFever);
        }

        m_fLastAddedFeverPoint = m_fCurrentFeverPoint;
        m_fLastAddedFeverPointTime = m_fCurrentTime;

        // If the stage given is the top one and the state is WAIT, this starts max fever with
        // sound.
        CheckFeverState(true);
    }

    /// <summary>
    /// 피버를 최대치로 설정할 때 사용.
    /// </summary>
    public void SetFever(bool isAudio = true)
    {
        if (gameObject.activeSelf == false)
        {
            return;
        }

        m_fCurrentFeverPoint = MaxFeverGauge;
        m_iCurrentFever = this.MaxFever;

        if (EventChangeFever != null)
        {
            EventChangeFever(m_iCurrentFever);
        }

        m_fLastAddedFeverPoint = m_fCurrentFeverPoint;
        // The time is set to the current time, so the next UpdateTime decays from this moment.
        m_fLastAddedFeverPointTime = m_fCurrentTime;

        // isAudio only decides whether the start sound plays when this call moves the state into
        // PLAY.
        CheckFeverState(isAudio);
    }

    // 피버 포인트 추가.
    public void AddFeverPoint(float point)
    {
        if (gameObject.activeSelf == false)
        {
            return;
        }

        // A negative change during max fever drops the state to WAIT first, so the check below no
        // longer returns and the deduction is applied.
        if(point < 0.0f && IsMaxFever)
        {
            m_eFeverState = eFeverState.WAIT;
        }

        // 맥스 피버일때는 피버 포인트를 추가하지 않는다.
        if (IsMaxFever)
        {
            return;
        }


        // 피버 게이지 보너스.
        point *= (m_fFeverGaugeBonus + 1.0f);

        // The sum is capped at the top gauge and then floored at 0 below, so the gauge stays in
        // 0..MaxFeverGauge before any time bonus.
        m_fCurrentFeverPoint = Mathf.Min(m_fCurrentFeverPoint + point, MaxFeverGauge);   // 피버 포인트 추가.
        if (m_fCurrentFeverPoint <= 0.0f)
        {
            m_fCurrentFeverPoint = 0.0f;
        }

        // 현재 피버와 계산된 피버가 다른 경우 피버 갱신.
        int iUpgradeFever = PointToFever(m_fCurrentFeverPoint);
        // Stage changes only when the new point crosses a threshold; dropping below one lowers the
        // stage here as well.
        if (iUpgradeFever != m_iCurrentFever)
        {
            m_iCurrentFever = iUpgradeFever;

            if (EventChangeFever != null)
            {
                EventChangeFever(m_iCurrentFever);
            }

            // 맥스 피버인 경우.
            if (m_iCurrentFever == this.MaxFever)
            {
                // 최대 피버에서 시간 연장.
                m_fCurrentFeverPoint += decreaseGaugeInSecond[m_iCurrentFever] * m_fMaxFeverTimeBonus;

                // 맥스 피버.
                if (null != EventBeginMaxFever)
                {
                    EventBeginMaxFever();
                }

                // Takes a snapshot of the current subscribers; handlers added to
                // EventUpdateMaxFever later are not called until this runs again.
                OnUpdateMaxFever = EventUpdateMaxFever;
            }
        }

        // Decay in UpdateDecreaseGauge restarts from this value and time.
        m_fLastAddedFeverPoint = m_fCurrentFeverPoint;    // 현재 피버 포인트 갱신.
        m_fLastAddedFeverPointTime = m_fCurrentTime;  // 마지막으로 피버 포인트를 추가한 시간 변경.

        // Only gains play the gauge sound, checked on the value after the bonus multiplier.
        if (gaugeUpAudioClip != null && point > 0.0f)
        {
            AudioManager.Instance.PlayAudioClip(gaugeUpAudioClip);
        }

        // Reaching the top stage here moves WAIT through READY into PLAY and plays the start
        // sound.
        CheckFeverState(true);
    }

    public void DecreaseFeverPoint(float _point)
    {
        AddFeverPoint(-_point);
    }

    // 피버 포인트 추가.
    public void AddFeverPoint()
    {
        // Uses the current stage's amount, so each add grows as the stage rises.
        AddFeverPoint(oneAddPoint[m_iCurrentFever]);
    }

    // 피버 포인트 추가2.
    public void AddFeverPoints(int addCount)
    {
        // Example: a stage entry of 5 with addCount 3 gives 15, before the gauge bonus multiplier.
        AddFeverPoint(oneAddPoint[m_iCurrentFever] * addCount);
    }

    public void AddFeverPoints(int addCount, int fever)
    {
        // Uses the given stage's amount rather than the current stage's.
        AddFeverPoint(oneAddPoint[fever] * addCount);
    }

    // 특정 피버 정보 가져오기.
    public float GetScoreBonus(int fever)
    {
        return 0.0f;
    }

    public void AddFeverGaugeBonus(float bonus)
    {
        // Bonuses add up across calls and are ignored while the object is inactive.
        if(gameObject.activeSelf)
        {
            m_fFeverGaugeBonus += bonus;
        }
    }

    public void AddMaxFeverTimeUp(float time)
    {
        if (gameObject.activeSelf)
        {
            m_fMaxFeverTimeBonus += time;
        }
    }

    public void SetFeverGageHold(bool hold)
    {
        if (gameObject.activeSelf)
        {
            m_feverhold = hold;
        }
    }

    public void Show( bool isShow )
    {
        // Deactivating the object also blocks every setter that checks activeSelf.
        gameObject.SetActive( isShow );
    }

    void CheckFeverState(bool isAudio = true)
    {
        // Only a WAIT state at the top stage starts play, so repeated calls while READY or PLAY do
        // nothing.
        if (m_eFeverState == eFeverState.WAIT &&
           m_iCurrentFever == this.MaxFever)
        {
            m_eFeverState = eFeverState.READY;
            FeverPlay(isAudio);
        }
    }

    bool IsFeverPlay()
    {
        return (eFeverState.PLAY == m_eFeverState);
    }

    /// <summary>
    /// Sets PLAY directly without checking the stage index.
    /// </summary>
    public void FeverPlay(bool isAudio = true)
    {
        m_eFeverState = eFeverState.PLAY;
        if (feverStartAudioClip != null && isAudio)
        {
            AudioManager.Instance.PlayAudioClip(feverStartAudioClip);
        }
    }

    /// <summary>
    /// Subscriptions use multicast +=, so adding the same handler twice makes it run twice.
    /// </summary>
    public void AddEvent_ChangeFever(System.Action<int> _onAction)
    {
        this.EventChangeFever += _onAction;
    }

    public void AddEvent_BeginMaxFever(System.Action _onAction)
    {
        this.EventBeginMaxFever += _onAction;
    }

    public void AddEvent_UpdateMaxFever( System.Action _onAction)
    {
        this.EventUpdateMaxFever += _onAction;
    }

    public void AddEvent_EndMaxFever( System.Action _onAction )
    {
        this.EventEndMaxFever += _onAction;
    }

    public void RemoveEvent_ChangeFever( System.Action<int> _onAction)
    {
        this.EventChangeFever -= _onAction;
    }

    public void RemoveEvent_BeginMaxFever( System.Action _onAction)
    {
        this.EventBeginMaxFever -= _onAction;
    }

    public void RemoveEvent_UpdateMaxFever(System.Action _onAction)
    {
        this.EventUpdateMaxFever -= _onAction;
    }

    public void RemoveEvent_EndMaxFever( System.Action _onAction )
    {
        this.EventEndMaxFever -= _onAction;
    }

    System.Action<int> EventChangeFever;     // 피버 단계 변경 이벤트.
    System.Action EventBeginMaxFever;        // 맥스 피버 단계 변경.
    System.Action EventUpdateMaxFever;       // 맥스 피버 시간 변경.
    System.Action EventEndMaxFever;

    /// <summary>
    /// Non-null only between reaching the top stage and a running fever ending; UpdateTime calls it
    /// each tick while set.
    /// </summary>
    System.Action OnUpdateMaxFever;          // 맥스 피버 시간 변경.

    #endregion
}
