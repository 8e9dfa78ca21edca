using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 게임매니저 -> 게임시스템 -> 변경함에 따라 게임 베이스의 역할을 대신함.
/// </summary>
public abstract class GameSystemBase : MonoBehaviourObject
{
 
	 /// <summary>
	 /// XOR mask for Combo; the stored text is value ^ enc_key, so a combo of 0 is stored as
	 /// "58279".
	 /// </summary>
	 const int enc_key = 58279;
	#region Variable
	/// <summary>
    /// 피버 사운드 클립
    /// </summary>
    public AudioClip playAudioClip;
    public AudioClip feverAudioClip;
    #region Manager
    /// <summary>
    /// Set in Awake; when several instances wake, the last one becomes BaseInstance.
    /// </summary>
    protected static GameSystemBase m_instance;
    /// <summary>
    /// 게임 베이스
    /// </summary>
    protected GameBase m_gameBase;
    /// <summary>
    /// 피버 시스템
    /// </summary>
    public FeverSystem feverSystem;
    /// <summary>
    /// 드래그 헬퍼
    /// </summary>
    private DragHelper m_dragHelper;
    /// <summary>
    /// 아이템 매니져
    /// </summary>
    private ItemManager m_itemManager;
    /// <summary>
    /// Bga
    /// </summary>
    private IngameBga m_ingameBga;
    /// <summary>
    /// 버프 이펙트
    /// </summary>
    private IngameBuffEffect m_buffEffect;
    /// <summary>
    ///  IngameRankingSystem
    /// </summary>
    private IngameRankingSystem m_rankingSystem;
    #endregion
    #region Field
    /// <summary>
    /// 등록되는 로컬 점수
    /// </summary>
    string m_saveScore;
    /// <summary>
    /// 기록되는 점수
    /// </summary>
    string m_score;

    /// <summary>
    /// Stored XOR-encoded; read and written only through GameMoneyCount.
    /// </summary>
    string m_gameMoneyCount;
    /// <summary>
    /// 최고기록
    /// </summary>
    string m_state;     // true : 갱신, false : 유지 
    /// <summary>
    /// 콤보
    /// </summary>
    string m_combo;
    /// <summary>
    /// 최고 콤보 기록
    /// </summary>
    int m_iMaxCombo;
    /// <summary>
    /// 마지막 보너스 횟수
    /// </summary>
    int m_iLastBonusCount;
    /// <summary>
    /// 커스텀 스코어 보너스
    /// </summary>
    float m_fResultScoreBonus;
    /// <summary>
    /// 점수 보너스 아이템 종료 시간
    /// </summary>
    float m_fScoreBonusItemEndTime;
    /// <summary>
    /// 아이템으로 인한 점수 보너스
    /// </summary>
    float m_fItemScoreBonus;
    /// <summary>
    /// 연속 성공에 따른 점수 보너스
    /// </summary>
    float m_fComboScoreBonus;

	/// <summary>
	/// Created with the object rather than in Init, so it survives re-initialisation.
	/// </summary>
	private IngameJudication m_judication = new IngameJudication();
    /// <summary>
    /// 이동한 거리
    /// </summary>
    float m_fRunDistance;
    /// <summary>
    /// 시작 거리
    /// </summary>
    float m_fRunStartDistance;
    /// <summary>
    /// 스포츠 리딩 아이템 모드</summary>
    bool m_isSportItemMode;

    /// <summary>
    /// Lets Awake run only once, even when Init calls it before Unity does.
    /// </summary>
    bool m_isAwake;
    #endregion
    public Dictionary<string, string> m_dictInformation = new Dictionary<string, string>();
    public StringBuilder m_strInformation = new StringBuilder();
    #region Event
    /// <summary>
    /// Raised by AddScoreBase with the amount added after bonuses and the message, not the running
    /// total.
    /// </summary>
    event Action<float, string> EventAddScore;
    event Action EventMiss;
    event Action EventBad;
    #endregion
    #endregion
    #region Property
    /// <summary>
    /// Keys for Utility.XOR_EncryptDecrypt; a field must be read with the same key it was written
    /// with.
    /// </summary>
    private static readonly uint scorekey = 0xE9;  // 233
    private static readonly uint gamemoneykey = 0x1A6; // 422
    public static GameSystemBase BaseInstance
    {
        get
        {
            return m_instance;
        }
    }
    /// <summary>
    /// 현재 게임의 진행 상황을 체크합니다.
    /// </summary>
    public bool IsPlaying
    {
        get
        {
            // This getter and the state getters below assume Init has run, because m_gameBase is
            // null before that.
            return m_gameBase.IsPlaying;
        }
    }
    /// <summary>
    /// 현재 게임의 상태를 반환합니다.
    /// </summary>
    public GameBase.GameState CurrentGameState
    {
        get
        {
            return m_gameBase.CurrGameState;
        }
    }
    /// <summary>
    /// 현재 게임의 이전 상태를 반환합니다.
    /// </summary>
    public GameBase.GameState PrevGameState
    {
        get
        {
            return m_gameBase.PrevGameState;
        }
    }
    /// <summary>
    /// 제한시간
    /// </summary>
    public float LimitTime
    {
        get
        {
            // Returns 0 until Init assigns m_gameBase; the other time, count, score and HP getters
            // follow the same rule.
            return m_gameBase == null ? 0 : m_gameBase.LimitTime;
        }
    }
    /// <summary>
    /// 남은시간
    /// </summary>
    public float RemainTime
    {
        get
        {
            return m_gameBase == null ? 0 : m_gameBase.RemainTime;
        }
    }
    /// <summary>
    /// 게임 시작 후 흐른 시간 (초)
    /// </summary>
    public float CurrentTime
    {
        get
        {
            return m_gameBase == null ? 0 : m_gameBase.CurrentTime;
        }
    }
    /// <summary>
    /// 제한 횟수
    /// </summary>
    public int LimitCount
    {
        get
        {
            return m_gameBase == null ? 0 : m_gameBase.LimitCount;
        }
    }
    /// <summary>
    /// 남은 횟수
    /// </summary>
    public int RemainCount
    {
        get
        {
            return m_gameBase == null ? 0 : m_gameBase.RemainCount;
        }
    }
    /// <summary>
    /// 현재 횟수
    /// </summary>
    public int CurrentCount
    {
        get
        {
            return m_gameBase == null ? 0 : m_gameBase.CurrentCount;
        }
    }
    /// <summary>
    /// 제한된 점수
    /// </summary>
    public float LimitScore
    {
        get
        {
            return m_gameBase == null ? 0 : m_gameBase.LimitScore;
        }
    }
    /// <summary>
    /// 남은 점수
    /// </summary>
    public float RemainScore
    {
        get
        {
            return m_gameBase == null ? 0 : m_gameBase.RemainScore;
        }
    }
    /// <summary>
    /// 현재 점수
    /// </summary>
    public float CurrentScore
    {
        get
        {
            return m_gameBase == null ? 0 : m_gameBase.CurrentScore;
        }
    }
    /// <summary>
    /// 제한된 hp
    /// </summary>
    public float LimitHP
    {
        get
        {
            return m_gameBase == null ? 0 : m_gameBase.LimitHP;
        }
    }
    /// <summary>
    /// 남은 hp
    /// </summary>
    public float RemainHP
    {
        get
        {
            return m_gameBase == null ? 0 : m_gameBase.RemainHP;
        }
    }
    /// <summary>
    /// 현재 hp
    /// </summary>
    public float CurrentHP
    {
        get
        {
            return m_gameBase == null ? 0 : m_gameBase.CurrentHP;
        }
    }
    /// <summary>
    /// 현재 피버 단계 반환
    /// </summary>
    public virtual int CurrentFever
    {
        get
        {
            // feverSystem must be set on the component, or every fever getter throws.
            return feverSystem.CurrentFever;
        }
    }
    /// <summary>
    /// 피버 게이지 확인
    /// </summary>
    public virtual float FeverGauge
    {
        get
        {
            return feverSystem.FeverGauge;
        }
    }
    /// <summary>
    /// 현재 상태에 맞는 스코어 보너스
    /// </summary>
    public virtual float FeverScoreBonus
    {
        get
        {
            return feverSystem.CurrentScoreBonus;
        }
    }
    public virtual float FeverRemainTime
    {
        get
        {
            return feverSystem.FeverRemainTime;
        }
    }
    /// <summary>
    /// 피버 레벨
    /// </summary>
    public virtual int MaxFever
    {
        get
        {
            return feverSystem.MaxFever;
        }
    }
    /// <summary>
    /// 최고 피버가 되었는지 확인
    /// </summary>
    public virtual bool IsMaxFever
    {
        get
        {
            return feverSystem.IsMaxFever;
        }
    }
    /// <summary>
    /// 최고점수 갱신 여부
    /// </summary>
    public bool IsNewRecord
    {
        get;
        set;
    }
    /// <summary>
    /// 판정 잠금 체크 상태
    /// </summary>
    public bool IsLockMiss
    {
        get;
        set;
    }
    /// <summary>
    /// 피버 시스템 여부
    /// </summary>
    public bool IsFeverSystem
    {
        get
        {
            // Checks only the fever object's own active flag, not its parents'.
            return feverSystem.gameObject.activeSelf;
        }
    }
    /// <summary>
    /// 진행 거리
    /// </summary>
    public float RunCurrentDistance
    {
        get
        {
            return m_fRunDistance;
        }
    }
    /// <summary>
    /// 진행 총 거리
    /// </summary>
    public float RunTotalDistance
    {
        get
        {
            // Start offset plus the distance run in this game.
            return m_fRunStartDistance + m_fRunDistance;
        }
    }
    /// <summary>
    /// 게임 카메라
    /// </summary>
    public IngameCamera GameCamera
    {
        get
        {
            return m_gameBase.gameCamera;
        }
    }
    /// <summary>
    /// MainCamera
    /// </summary>
    public Camera MainCamera
    {
        get
        {
            // GetComponent runs on every access; cache the result in per-frame code.
            return m_gameBase.gameCamera.GetComponent<Camera>();
        }
    }
    /// <summary>
    /// 2d UI카메라
    /// </summary>
    public Camera UiCamera2D
    {
        get
        {
            return m_gameBase.uiCamera2D;
        }
    }
    /// <summary>
    /// 3d UI카메라
    /// </summary>
    public Camera UiCamera3D
    {
        get
        {
            return m_gameBase.uiCamera3D;
        }
    }
    /// <summary>
    /// 백경
    /// </summary>
    public IngameBga BGA
    {
        get
        {
            return m_ingameBga;
        }
    }
    /// <summary>
    /// 점수
    /// </summary>
    float Score
    {
        set
        {
            // Stores the float's text, XOR-encoded; GameScore reverses it with the same key.
            m_score = Utility.XOR_EncryptDecrypt(Convert.ToString(value), scorekey);
        }
    }
    public float GameScore
    {
        get
        {
            return (float)Convert.ToDouble(Utility.XOR_EncryptDecrypt(m_score, scorekey));
        }
    }
    public int GameMoneyCount
    {
        get
        {
            // The cast only truncates a whole number here, because the setter takes an int.
            return (int)Convert.ToDouble(Utility.XOR_EncryptDecrypt(m_gameMoneyCount, gamemoneykey));
        }
        set
        {
            m_gameMoneyCount = Utility.XOR_EncryptDecrypt(Convert.ToString(value), gamemoneykey);
        }
    }
    /// <summary>
    /// 최종 점수
    /// </summary>
    public float ResultScore
    {
        get
        {
            // Example: GameScore 1000 with ResultScoreBonus 0.25 gives 1250; a bonus of 0 leaves
            // the score unchanged.
            return (GameScore * (1f + ResultScoreBonus));
        }
    }
    /// <summary>
    /// 콤보 횟수
    /// </summary>
    public int Combo
    {
        get {
			// int.Parse throws while m_combo is null, that is, before Init sets Combo to 0.
			int num =  int.Parse(m_combo);
			return num ^ enc_key;
		}
        set
        {
			// XOR undoes itself, so the getter recovers the value with the same key.
			m_combo = ((value ^ enc_key).ToString());
		}
    }
    /// <summary>
    /// 연속으로 성공하며 쌓은 점수 보너스
    /// </summary>
    public float ComboScoreBonus
    {
        get
        {
            return m_fComboScoreBonus;
        }
        set
        {
            m_fComboScoreBonus = value;
        }
    }
    /// <summary>
    /// 커스텀 스코어 보너스
    /// </summary>
    public float ResultScoreBonus
    {
        get
        {
            return m_fResultScoreBonus;
        }
    }
    /// <summary>
    /// 피버, 아이템 스코어 보너스 합산한 값
    /// </summary>
    public virtual float TotalScoreBonus
    {
        get
        {
            return FeverScoreBonus + ItemScoreBonus;
        }
    }
    /// <summary>
    /// 스포츠 형식(아이템 종류중 수치가 조정된 것)으로 구동하는지 확인
    /// </summary>
    public bool IsSportItemMode
    {
        get
        {
            return m_isSportItemMode;
        }
    }
    /// <summary>
    /// 점수 보너스 아이템으로 올라가는 점수 수치
    /// </summary>
    public float ItemScoreBonus
    {
        get
        {
            // This getter has a side effect. Once CurrentTime passes the end time it clears it, so
            // the bonus stays 0 until ScoreBonusItem is called again.
            if (m_fScoreBonusItemEndTime < CurrentTime)
            {
                m_fScoreBonusItemEndTime = 0;
            }
            // Also true when no item was ever applied, because Init sets the end time to 0.
            if (m_fScoreBonusItemEndTime == 0)
            {
                return 0;
            }

            return m_fItemScoreBonus;
        }
    }
    /// <summary>
    /// 마지막으로 등록된 점수
    /// </summary>
    public float SaveScore
    {
        get
        {
            // float.Parse throws while m_saveScore is null; Init sets it to "0".
            return float.Parse(m_saveScore);
        }
        set
        {
            m_saveScore = value.ToString();
        }
    }
    /// <summary>
    /// 게임중 기록
    /// </summary>
    public string State
    {
        get
        {
            return m_state;
        }
        set
        {
            m_state = value;
        }
    }
    /// <summary>
    /// 완료한 누적 갯수
    /// </summary>
    public float CurrentCompleteCount
    {
        get
        {
            return 0;
        }
    }
    /// <summary>
    /// 콤보 보너스 횟수
    /// </summary>
    public int LastBonusCount
    {
        get
        {
            return m_iLastBonusCount;
        }
        set
        {
            this.m_iLastBonusCount = value;
        }
    }
    /// <summary>
    /// 최대 콤보 횟수
    /// </summary>
    public int MaxCombo
    {
        get
        {
            return m_iMaxCombo;
        }
    }
    /// <summary>
    /// 게임베이스
    /// </summary>
    public GameBase GameMain
    {
        get
        {
            return m_gameBase;
        }
    }
    /// <summary>
    /// 버프 이펙트
    /// </summary>
    public IngameBuffEffect Buff
    {
        get
        {
            return m_buffEffect;
        }
    }
    /// <summary>
    /// 아이템매니져
    /// </summary>
    public ItemManager ItemManager
    {
        get
        {
            return m_itemManager;
        }
    }
    /// <summary>
    /// 드레그 헬퍼
    /// </summary>
    public DragHelper DragHelper
    {
        get
        {
            return m_dragHelper;
        }
    }
    /// <summary>
    /// 판정관련 static 모듈 클래스를 이용(바꿈)
    /// </summary>
    public IngameJudication Judication
    {
        get
        {
            return m_judication;
        }
    }
    /// <summary>
    /// 원격점수판리스트(singleton)
    /// </summary>
    public IngameRankingSystem RankingSystem
    {
        get
        {
            return m_rankingSystem;
        }
    }
    #endregion

    void Awake()
    {
        if (m_isAwake)
        {
            return;
        }
        m_isAwake = true;
        m_instance = this;
    }
	/// <summary>
    /// 게임 초기화
    /// </summary>
    public void Init(GameBase gameBase)
    {
        // Init may run before Unity calls Awake, so Awake runs here first to set BaseInstance.
        if (!m_isAwake)
        {
            Awake();
        }

        #region Manager
        // Must be set before InitIngameBga, which registers audio callbacks on m_gameBase.
        m_gameBase = gameBase;
        // The fever system is set up before the BGA, which registers max-fever audio callbacks on
        // it.
        InitFeverSystem();
        // 아이템 매니져
        InitItemManager();
        // 드래그 도우미
        InitDragHelper();
        // 백경
        InitIngameBga(playAudioClip, feverAudioClip);
        
        // 인게임 로컬점수 리스트를 위한 초기화
        InitRankingSystem();
        #endregion

        #region field
        // Fields are reset after the managers and OnInit runs last, so subclasses start from
        // zeroed score, combo and money.
        m_saveScore = "0";
        // Stored as the text "False"; AddScoreBase switches it to "True".
        m_state = false.ToString();
        Score = 0;
        Combo = 0;
        ComboScoreBonus = 0;

        GameMoneyCount = 0;

        m_iMaxCombo = 0;
        m_fScoreBonusItemEndTime = 0;

        OnInit();

        #endregion
    }

	#region Function
	/// <summary>
    /// 게임을 일시 중지합니다.
    /// </summary>
    public void PauseGame()
    {
        m_gameBase.PauseGame();
    }

    /// <summary>
    /// 일시 중지된 게임을 재개합니다.
    /// </summary>
    public void ResumeGame()
    {
        m_gameBase.ResumeGame();
    }

    /// <summary>
    /// 게임을 종료합니다.
    /// </summary>
    public void EndGame()
    {
        m_gameBase.EndGame();
    }

    /// <summary>
    /// 게임 종료직전 연속피버를 한번 추가 합니다.
    /// </summary>
    public void PlayFinalFever()
    {
        // Adds elapsed time minus the limit plus the final-fever bonus. Example: CurrentTime 58,
        // LimitTime 60, bonus 3 adds 1 second.
        m_gameBase.AddTime(CurrentTime - LimitTime + CommonDefine.finalfever_timebonus);
        feverSystem.FinalFever();
    }

    /// <summary>
    /// 주어진 시간만큼 시간을 추가합니다.
    /// </summary>
    /// <param name="time">time</param>
    public void AddTime(float time)
    {
        m_gameBase.AddTime(time);
    }

    /// <summary>
    /// 주어진 횟수만큼 횟수를 추가합니다.
    /// </summary>
    /// <param name="count">count</param>
    public void AddCount(int count)
    {
        m_gameBase.AddCount(count);
    }

    /// <summary>
    /// 주어진 횟수값으로 횟수를 고정합니다.
    /// </summary>
    /// <param name="count">count</param>
    public void SetCount(int count)
    {
        m_gameBase.SetCount(count);
    }

    /// <summary>
    /// 횟수를 지웁니다
    /// </summary>
    public void ClearCount()
    {
        m_gameBase.ClearRound();
    }

    /// <summary>
    /// 대기게임시간만 남기고 시간을 초기화 합니다
    /// </summary>
    public void ClearTime()
    {
        m_gameBase.ClearTime();
    }
    /// <summary>
    /// 게임 종료직전에 주어진 시간보다 추가로 시간을 추가합니다.
    /// </summary>
    /// <param name="time">time</param>
    public void PlayFinalTime(float time)
    {
        // Same arithmetic as PlayFinalFever, with the given time in place of the fixed bonus.
        m_gameBase.AddTime(CurrentTime - LimitTime + time);
    }
    /// <summary>
    /// 게임 종료직전 연이어 주어진 시간만큼 돌입니다...
    /// </summary>
    /// <param name="time">time</param>
    public void PlayFinalChance(float time)
    {
        m_gameBase.AddTime(CurrentTime - LimitTime + time);
    }
    /// <summary>
    /// 게임 라운드 (경과, 오답을 지운)
    /// </summary>
    public void PlayRound()
    {
        m_gameBase.PlayRound();
    }
    /// <summary>
    /// 게임 베이스에서 게임을 준비 상태로 진입하는 함수입니다.
    /// </summary>
    public void ReadyGameBase()
    {
        m_gameBase.ReadyGame();
    }
    public float GetLimitTime()
    {
        return 0;
    }
    public float GetLimitScore()
    {
        return 0;
    }
    public float GetLimitHP()
    {
        return 0;
    }
    public int GetLimitCount()
    {
        return 0;
    }

    /// <summary>
    /// 점수 보너스 아이템 적용
    /// </summary>
    /// <param name="bonus">추가 점수</param>
    /// <param name="time">지속 시간</param>
    public void ScoreBonusItem(float bonus, float time)
    {
        // Example: applied at CurrentTime 10 with time 5, the bonus lasts until CurrentTime passes
        // 15. A later call replaces both bonus and end time instead of stacking.
        m_fScoreBonusItemEndTime = CurrentTime + time;
        m_fItemScoreBonus = bonus;
    }

    /// <summary>
    /// 커스텀 점수 보너스 적용
    /// </summary>
    /// <param name="bonus">추가 점수</param>
    public void AddResultScoreBonus(float bonus)
    {
        // Bonuses add up: 0.1 then 0.15 gives 0.25, which ResultScore applies.
        m_fResultScoreBonus += bonus;
    }

    /// <summary>
    /// 게임이 끝났는지 확인
    /// </summary>
    public bool IsEndGame()
    {
        return false;
    }

    #endregion


    /// <summary>
    /// 스포츠 형식(아이템 종류중 수치가 조정된 것)으로 구동하도록 설정 (아이템이 없는 게임에서 실행해도 아무 변화 없음)
    /// </summary>
    protected void SetSportItemMode()
    {
        m_isSportItemMode = true;
    }



    #region Fever
    /// <summary>
    /// 피버 포인트 추가
    /// </summary>
    public void AddFeverPoint()
    {
        feverSystem.AddFeverPoint();
    }
    /// <summary>
    /// 지정한 값만큼 피버 포인트 적용
    /// </summary>
    /// <param name="point">추가 포인트</param>
    public void AddFeverPoint(float point)
    {
        feverSystem.AddFeverPoint(point);
    }
    /// <summary>
    /// 피버 포인트 추가
    /// </summary>
    /// <param name="addCount">추가 성공 횟수</param>
    public void AddFeverPoints(int addCount)
    {
        feverSystem.AddFeverPoints(addCount, feverSystem.CurrentFever);
    }
    /// <summary>
    /// 피버 포인트 추가
    /// </summary>
    /// <param name="addCount">추가 성공 횟수</param>
    /// <param name="fever">피버 레벨</param>
    public void AddFeverPoints(int addCount, int fever)
    {
        feverSystem.AddFeverPoints(addCount, fever);
    }
    /// <summary>
    /// 피버 게이지 비활성화
    /// </summary>
    public void HideFeverSystem()
    {
        feverSystem.Show(false);
    }
    #endregion
    /// <summary>
    /// 마지막 보너스 점수 계산
    /// </summary>
    /// <returns></returns>
    public int CalculationLastBonus()
    {
        // Stored as well as returned, so LastBonusCount reflects the last calculation.
        m_iLastBonusCount = OnCalcLastBonus();
        return m_iLastBonusCount;
    }

    #region Score
    /// <summary>
    /// 스트라이크 상태를 초기화
    /// </summary>
    protected void StopCombo()
    {
        Combo = 0;
        ComboScoreBonus = 0f;
    }

    /// <summary>
    /// 주어진 점수만큼 점수를 추가합니다.
    /// </summary>
    /// <param name="_score">score</param>
    protected void AddScore(float _score, bool isfever = false, string message = "")  //점수
    {
        // Combo and item bonuses scale the base: 100 with combo 0.2 and item 0.5 gives 170. The
        // fever bonus is not included.
        float bonusScore = _score + (_score * (ComboScoreBonus + ItemScoreBonus));
        AddScoreBase(bonusScore, isfever, false, message);
    }
    /// <summary>
    /// 주어진 점수만큼 점수를 추가합니다.
    /// </summary>
    /// <param name="_score">score</param>
    protected void AddScore(float _score, bool isfever, bool isCombo)  //점수
    {
        // This overload adds the score without combo or item bonuses.
        AddScoreBase(_score, isfever, false);
    }

    /// <summary>
    /// 보너스 점수을 추가합니다
    /// </summary>
    public void AddScoreBonus()   //점수
    {
        // A flat 500, with no bonuses and no fever point.
        AddScoreBase(500, false, true, "None");
    }

    /// <summary>
    /// 점수 추가
    /// </summary>
    /// <param name="score">추가 점수</param>
    /// <param name="isFeverUp">피버를 올려줄지 단순 점수 추가인지 확인</param>
    private void AddScoreBase(float score, bool isFeverUp, bool isHurdle = false, string message = "")
    {
        if (SaveScore != GameScore )
        {
            m_state = true.ToString();
        }
        // Decode, add, re-encode; Score has only a setter, so the total changes only here.
        float score_ = GameScore;
        score_ = score_ + score;
        Score = score_;
        if (isFeverUp)
        {
            bool isMax = IsMaxFever;
            AddFeverPoint();
            if (isMax != IsMaxFever && IsMaxFever )
            {
                
            }
        }
        // Subscribers get the amount this call added, not the new total.
        if (null != EventAddScore)
        {
            EventAddScore (score, message);

        }
        // SaveScore follows GameScore after every add.
        SaveScore = GameScore;
    }
    public void AddCoin()
    {
    }

    #endregion

    #region Miss/Bad
    /// <summary>
    /// 게임의 실패 조건 처리를 진행합니다.
    /// </summary>
    protected void SetMiss()
    {
        // 피버 포인트 초기화
        feverSystem.DecreaseFeverPoint(0);
        // 이벤트 처리
        if (null != EventMiss)
        {
            EventMiss();
        }
    }

    /// <summary>
    /// 게임의 실패조건은 넘어가지 않았으나 이벤트 처리 진행
    /// </summary>
    protected void SetBad()
    {
        // 이벤트 처리
        if (null != EventBad)
        {
            EventBad();
        }
    }
    #endregion

    #region HP
    /// <summary>
    /// HP증감 (+, -값)
    /// </summary>
    /// <param name="hp">강제로 HP를 증/감 할때 사용하는 파라메터</param>
    public void AddHP(float hp, bool unlock = false)
    {
        // A zero change is skipped, so SetHP is never called with 0.
        if (hp != 0)
        {
            m_gameBase.SetHP(hp, unlock);
        }
    }
    #endregion

    /// <summary>
    /// 시간을 계산함
    /// </summary>
    /// <returns></returns>
    public float DurationTime(float time)
    {
        return CurrentTime - time;
    }

    /// <summary>
    /// 거리 추가
    /// </summary>
    /// <param name="distance">달린 거리</param>
    protected void AddDistance(float distance)
    {
        m_fRunDistance += distance;
    }

    /// <summary>
    /// 클라이언트단에서 랭킹 리스트 갱신
    /// </summary>
    void InitRankingSystem()		//로컬 랭킹보드
    {
        // Any existing instance is destroyed first, so a repeated Init leaves exactly one,
        // parented under this object. ItemManager, DragHelper and IngameBga follow the same
        // pattern.
        Utility.DestroyObjects<IngameRankingSystem>();

        GameObject obj = new GameObject("RankingSystem");
        obj.transform.parent = _transform;
        m_rankingSystem = obj.AddComponent<IngameRankingSystem>();
    }
    /// <summary>
    /// 피버 시스템 초기화
    /// </summary>
    void InitFeverSystem()
    {
        feverSystem.Init(this);
    }
	/// <summary>
	/// 다국어 처리
	/// </summary>
	void InitLocalization()
	{
		// Loaded from a Resources path; nothing is created when the prefab is absent.
		GameObject prefab = Resources.Load("Language/Prefabs/Localization") as GameObject;
		if(null != prefab)
		{
			Utility.CreateObject(prefab, base.transform);
		}
	}
    /// <summary>
    /// 아이템 매니져 초기화
    /// </summary>
    void InitItemManager()
    {
        Utility.DestroyObjects<ItemManager>();

        GameObject obj = new GameObject("ItemManager");
        obj.transform.parent = _transform;
        m_itemManager = obj.AddComponent<ItemManager>();
        // Kinematic, gravity-free and fully frozen, so physics never moves the ItemManager object
        // even though it has a Rigidbody.
        Rigidbody body = obj.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.isKinematic = true;
        body.constraints = RigidbodyConstraints.FreezeAll;
    }
    /// <summary>
    /// 드레그 헬퍼 초기화
    /// </summary>
    void InitDragHelper()
    {
        Utility.DestroyObjects<DragHelper>();

        GameObject obj = new GameObject("DragHelper");
        obj.transform.parent = _transform;
        m_dragHelper = obj.AddComponent<DragHelper>();
    }

    /// <summary>
    /// 백경초기화
    /// </summary>
    void InitIngameBga(AudioClip playAudioClip, AudioClip feverAudioClip)
    {
        Utility.DestroyObjects<IngameBga>();

        GameObject obj = new GameObject("IngameBga");
        obj.transform.parent = _transform;
        m_ingameBga = obj.AddComponent<IngameBga>();
        m_ingameBga.Init(playAudioClip, feverAudioClip, this);

        // Game music starts when Ready begins and stops at Outro; fever music follows the start
        // and end of max fever.
        m_gameBase.AddEvent_Begin(GameBase.GameState.Ready, m_ingameBga.PlayGameAudio);
        m_gameBase.AddEvent_Begin(GameBase.GameState.Outro, m_ingameBga.StopGameAudio);

        feverSystem.AddEvent_BeginMaxFever(m_ingameBga.PlayFeverAudio);
        feverSystem.AddEvent_EndMaxFever(m_ingameBga.StopFeverAudio);
    }

    /// <summary>
    /// 게임 시간, 게임 난이도 변수 등등 정보 확인용
    /// </summary>
    /// <returns>정보 스트링</returns>
    public string GetInformation()
    {
        // The builder is reused, so it is cleared first to keep repeated calls from piling up
        // text.
        IngameUtility.Clear(m_strInformation);
        m_strInformation.AppendLine();
        foreach(KeyValuePair<string, string> info in BaseInstance.m_dictInformation)
        {
            // Each line prints the value before the key.
            m_strInformation.AppendFormat("{0} : {1}\n", info.Value, info.Key);
        }
        m_strInformation.AppendLine();
        return m_strInformation.ToString();
    }

    /// <summary>
    /// 점수 획득 이벤트 설정
    /// </summary>
    public void AddEvent_Score(Action<float, string> _onAction)
    {
        // Handlers are never removed here, and each call adds another subscription, duplicates
        // included.
        EventAddScore += _onAction;
    }

    /// <summary>
    /// 실패 이벤트 설정
    /// </summary>
    public void AddEvent_Miss(Action _onAction)
    {
        EventMiss += _onAction;
    }

    /// <summary>
    /// 실패는 아니지만 나빴을 때 이벤트 설정
    /// </summary>
    public void AddEvent_Bad(Action _onAction)
    {
        EventBad += _onAction;
    }
	/// <summary>
    /// 게임별 초기화 처리를 구현하는 함수입니다.
    /// </summary>
    protected abstract void OnInit();
	/// <summary>
    /// 성공했을때 콤보에 따른 보너스 점수를 전달합니다.
    /// </summary>
    protected abstract void OnComboScoreBonus();
	/// <summary>
    /// 마지막 보너스 계수를 구현한 함수입니다.
    /// </summary>
    protected abstract int OnCalcLastBonus();
}
