/*
 * Runs one match as a state machine over GameState and hands each phase to callbacks registered
 * per state. Awake builds five per-state delegate tables, initialises the game system and four
 * limit trackers (time, count, score, HP), then lets the subclass hook in through OnAwake. Unity's
 * FixedUpdate, Update and LateUpdate each run only the delegate stored for the current state,
 * unless updates are locked. Each public phase method calls ChangeState, which fires the old
 * state's End callbacks, and then fires the new state's Begin callbacks. During Play, a built-in
 * update drives the fever timer, the item box schedule and the game-money window, and IsEndGame
 * combines the game system's own end check with the four limits.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class GameBase : MonoBehaviourObject
{
    public enum GameState
    {
        None,
        Initialize,
        Intro,
        Versus,
        Tutorial,
        ItemView,
        Ready,
        Play,
        Pause,
        Resume,
        Finish,
        Ranking,
        Outro,
        Result,
        AwardCeremony,
        Exit
    }

    public enum EventState
    {
        Begin,
        FixedUpdate,
        Update,
        LateUpdate,
        End,
    }

    [HideInInspector] public string playTutorialNames;
    [SerializeField] public GameSystemBase gameSystem = null;
    [SerializeField] public Ingame2DUI inGame2DUI = null;
    [SerializeField] public ItemBoxBase itemBoxBase = null;
    [SerializeField] public IngameCamera gameCamera = null;
    [SerializeField] public UnityEngine.Camera uiCamera2D = null;
    [SerializeField] public UnityEngine.Camera uiCamera3D = null;

    /// <summary>
    /// Set in Awake, so when more than one GameBase wakes, the last one to wake is the one
    /// returned.
    /// </summary>
    protected static GameBase m_instance = null;
    public static GameBase BaseInstance { get { return m_instance; } }

    public bool IsTutorial { get; set; }

    private GameState m_prevGameState = GameState.None;
    public GameState CurrGameState { get { return m_currGameState; } }
    public GameState PrevGameState { get { return m_prevGameState; } }

    public ItemManager ItemManager { get { return gameSystem.ItemManager; } }
    public FeverSystem FeverSystem { get { return gameSystem.feverSystem; } }

    private GameState m_currGameState = GameState.None;
    private LimitGameTimer m_limitGameTimer = null;
    private LimitGameCount m_limitGameCount = null;
    private LimitGameScore m_limitGameScore = null;
    private LimitGameHP m_limitGameHP = null;

    /// <summary>
    /// Each limit getter returns 0 until Awake has created its tracker, so reading these early
    /// yields 0 rather than throwing.
    /// </summary>
    public float LimitTime { get { return m_limitGameTimer == null ? 0.0f : m_limitGameTimer.LimitTime; } }
    public float RemainTime { get { return m_limitGameTimer == null ? 0.0f : m_limitGameTimer.RemainTime; } }
    public float CurrentTime { get { return m_limitGameTimer == null ? 0.0f : m_limitGameTimer.CurrentTime; } }

    public int LimitCount { get { return m_limitGameCount == null ? 0 : m_limitGameCount.LimitCount; } }
    public int RemainCount { get { return m_limitGameCount == null ? 0 : m_limitGameCount.RemainCount; } }
    public int CurrentCount { get { return m_limitGameCount == null ? 0 : m_limitGameCount.CurrentCount; } }

    public float LimitScore { get { return m_limitGameScore == null ? 0.0f : m_limitGameScore.LimitScore; } }
    public float RemainScore { get { return m_limitGameScore == null ? 0.0f : m_limitGameScore.RemainScore; } }
    public float CurrentScore { get { return m_limitGameScore == null ? 0.0f : m_limitGameScore.CurrentScore; } }

    public float LimitHP { get { return m_limitGameHP == null ? 0.0f : m_limitGameHP.LimitHP; } }
    public float RemainHP { get { return m_limitGameHP == null ? 0.0f : m_limitGameHP.RemainHP; } }
    public float CurrentHP { get { return m_limitGameHP == null ? 0.0f : m_limitGameHP.CurrentHP; } }

    public bool IsPlaying { get { return m_currGameState == GameState.Play; } }
    /// <summary>
    /// True while the game-money window is open; once UpdatePlayBase resets the end time to 0, this
    /// is false as soon as CurrentTime is above 0.
    /// </summary>
    public bool IsGameMoney { get { return m_gameMoneyEndTime >= CurrentTime; } }
    public bool IsGameOver { get { return IsEndGame(); } }

    /// <summary>
    /// While true, the FixedUpdate, Update and LateUpdate callbacks are skipped; every actual state
    /// change clears it again.
    /// </summary>
    private bool m_isLockUpdate = false;

    //찬스시간 부터 적용받는 아이템 효과
    private bool m_isStartChance = false;
    //게임머니 정지 시간
    private float m_gameMoneyEndTime = 0.0f;
    private int m_gameMoneyCount = 0;

    private System.Action<ItemManager, ItemBoxBase> EventPlayItem = null;
    private System.Action<CommonDefine.ItemBoxItemType> EventDoItem = null;
    private System.Action EventPlayGameMoney = null;
    private System.Action EventStopGameMoney = null;
    private System.Action<int> EventUpdateGameMoney = null;

    /// <summary>
    /// Each table is keyed by state and filled for every state in Awake, so the indexer lookups in
    /// CallEvent and the Unity update methods always find a key; a value stays null until a
    /// callback is added.
    /// </summary>
    private Dictionary<GameState, System.Action> m_dictBeginEvent = new Dictionary<GameState, Action>();
    private Dictionary<GameState, System.Action> m_dictUpdateFixedEvent = new Dictionary<GameState, Action>();
    private Dictionary<GameState, System.Action> m_dictUpdateEvent = new Dictionary<GameState, Action>();
    private Dictionary<GameState, System.Action> m_dictUpdateLateEvent = new Dictionary<GameState, Action>();
    private Dictionary<GameState, System.Action> m_dictEndEvent = new Dictionary<GameState, Action>();

    private void Awake()
    {
        m_instance = this;

        // Walks all 16 values from None to Exit inclusive; adding a key twice would throw, so this
        // must run once per instance.
        for (GameState state = GameState.None; state < GameState.Exit + 1; ++state)
        {
            m_dictBeginEvent.Add(state, null);
            m_dictUpdateFixedEvent.Add(state, null);
            m_dictUpdateEvent.Add(state, null);
            m_dictUpdateLateEvent.Add(state, null);
            m_dictEndEvent.Add(state, null);
        }

        if (GameData.Instance.CurrentGame.Equals(Olympic.Common.eSport.None))
        {
            GameData.Instance.CurrentGame = CommonDefine.GetCurrentScene();
        }

        // The game system must be initialised before the limit getters below are read, and
        // ItemManager and FeverSystem are both read through it.
        gameSystem.Init(this);

        m_limitGameTimer = new LimitGameTimer();
        m_limitGameTimer.SetLimitTime(gameSystem.GetLimitTime());

        m_limitGameCount = new LimitGameCount();
        m_limitGameCount.SetLimitCount(gameSystem.GetLimitCount());

        m_limitGameScore = new LimitGameScore();
        m_limitGameScore.SetLimitScore(gameSystem.GetLimitScore());

        m_limitGameHP = new LimitGameHP();
        m_limitGameHP.SetLimitHP(gameSystem.GetLimitHP());

        if (null != inGame2DUI)
        {
            inGame2DUI.Init();
        }

        if (null != gameCamera)
        {
            gameCamera.Init(this, gameSystem);
        }

        // OnAwake runs after the limits, UI and camera are set up but before ItemManager.Init, so
        // subclass setup sees the limits but not an initialised item manager.
        OnAwake();

        ItemManager.Init(gameSystem, itemBoxBase);

        // Registers the shared Play logic as the first Update callback for Play; subclass
        // callbacks added later for Play run after it within the same delegate.
        AddEvent_Update(GameState.Play, UpdatePlayBase);
    }

    private void FixedUpdate()
    {
        if (null != m_dictUpdateFixedEvent && null != m_dictUpdateFixedEvent[CurrGameState] && false == m_isLockUpdate)
        {
            m_dictUpdateFixedEvent[CurrGameState]();
            
        }
    }

    private void Update()
    {
        // Pushes the game system's score into the score limit every frame, in every state and even
        // while updates are locked, so IsEndGame sees the current score.
        SetScore(gameSystem.GameScore);

        if (null != m_dictUpdateEvent && null != m_dictUpdateEvent[CurrGameState] && false == m_isLockUpdate)
        {
            m_dictUpdateEvent[CurrGameState]();
        }
    }

    private void LateUpdate()
    {
        if (null != m_dictUpdateLateEvent && null != m_dictUpdateLateEvent[CurrGameState] && false == m_isLockUpdate)
        {
            m_dictUpdateLateEvent[CurrGameState]();
        }
    }

    protected abstract void OnAwake();

    /// <summary>
    /// Play-state update shared by all games: it closes the game-money window, advances the fever
    /// timer, then either applies a pending item or offers the next scheduled item box.
    /// </summary>
    private void UpdatePlayBase()
    {
        //게임머니 정지
        if ((m_gameMoneyEndTime != 0.0f && m_gameMoneyEndTime < CurrentTime)
            || CommonDefine.item_coin_count <= m_gameMoneyCount)
        {
            m_gameMoneyEndTime = 0.0f;
            m_gameMoneyCount = 0;

            if (null != EventStopGameMoney)
            {
                EventStopGameMoney();                                
            }
        }

        if (null != FeverSystem)
        {
            FeverSystem.UpdateTime(CurrentTime);
        }

        if (null != ItemManager)
        {
            // A pending item is applied and cleared in this frame; only when none is pending is
            // the schedule checked, so both never happen in the same frame.
            if (ItemManager.IsDoItem)
            {
                if (null != EventDoItem)
                {
                    EventDoItem(ItemManager.DoItemType);
                }
                DoItem(ItemManager.DoItemType);
                ItemManager.ItemDone();
            }
            else if (ItemManager.IsItemTime(CurrentTime))
            {
                if(null != EventPlayItem)
                {
                    // The box is only shown when more than 5 seconds remain; at 4.2 seconds left
                    // it is skipped, but the next slot is still scheduled below.
                    if(RemainTime > 5.0f)
                    {
                        EventPlayItem(ItemManager, itemBoxBase);                        
                    }
                }
                ItemManager.NextItem(CurrentTime);
            }
        }
    }

    /// <summary>
    /// ChangeState runs before the tutorial flag is read, so the Initialize Begin callbacks already
    /// see IsTutorial; the gauge bonuses are applied after those callbacks.
    /// </summary>
    public void InitializeGame()
    {
        ChangeState(GameState.Initialize);

        IsTutorial = OptionManager.Instance.IsPlayTutorial(GameData.Instance.CurrentGame);

        if (IsTutorial)
        {
            OptionManager.Instance.PlayTutorial(GameData.Instance.CurrentGame);
        }

        CallEvent_Begin(GameState.Initialize);

        //찬스차지바 증가 보너스
        AddChanceGaugeBonusEffect(GameData.Instance.CurrentGame);

        //찬스시간 부터 적용받는 아이템 체크
        ChackStartChanceEffect();
    }

    public void IntroGame()
    {
        ChangeState(GameState.Intro);
        CallEvent_Begin(GameState.Intro);
    }
    public void VersusGame()
    {
        ChangeState(GameState.Versus);
        CallEvent_Begin(GameState.Versus);
    }
    public void TutorialGame()
    {
        ChangeState(GameState.Tutorial);

        // Cleared here so a later check of IsTutorial reports that the tutorial has already been
        // entered.
        IsTutorial = false;

        CallEvent_Begin(GameState.Tutorial);
    }
    public void ItemView()
    {
        ChangeState(GameState.ItemView);
        CallEvent_Begin(GameState.ItemView);
    }
    public void ReadyGame()
    {
        ChangeState(GameState.Ready);

        CallEvent_Begin(GameState.Ready);
    }

    public void PlayGame()
    {
        ChangeState(GameState.Play);

        // The limit timer starts only here; before Play, RemainTime and CurrentTime come from a
        // timer that has not been started.
        m_limitGameTimer.Play();
        // Schedules the first item box from a fixed point of 10 instead of from CurrentTime.
        ItemManager.NextItem(10.0f);

        CallEvent_Begin(GameState.Play);

        // A gauge already full when play begins, for example from the start bonuses, starts fever
        // music and fever straight away.
        if (FeverSystem.IsMaxFever)
        {
            gameSystem.BGA.PlayFeverAudio();
            FeverSystem.FeverPlay(true);
        }
    }

    public void PauseGame()
    {
        // Pausing is only allowed from Play; other states leave the timer and TimeHelper running.
        if (m_currGameState != GameState.Play)
            return;

        // The pause popup is opened and given the game system and tutorial names before the state
        // switches to Pause.
        UIPopupPanelIngamePause popPauseUI = UIPopupPanelManager.PlayPopup<UIPopupPanelIngamePause>(PopupAttribute.Top);
        popPauseUI.Init(gameSystem, playTutorialNames);

        ChangeState(GameState.Pause);

        m_limitGameTimer.Pause();
        TimeHelper.Pause();

        CallEvent_Begin(GameState.Pause);
    }

    public void ResumeGame()
    {
        // Timer and TimeHelper are resumed without checking the state.
        m_limitGameTimer.Resume();
        TimeHelper.Resume();

        if (CurrGameState == GameState.Pause)
        {
            // The state is written directly, so ChangeState below sees no change and returns at
            // once: no Pause End callbacks run, PrevGameState is not updated and the update lock
            // is not cleared. Only the Resume Begin callbacks are fired.
            m_currGameState = GameState.Play;
        }

        ChangeState(CurrGameState);

        CallEvent_Begin(GameState.Resume);
    }

    public void FinishGame()
    {
        ChangeState(GameState.Finish);

        // The timer is paused rather than stopped, so RemainTime and CurrentTime keep their final
        // values for the later result phases.
        m_limitGameTimer.Pause();
        TimeHelper.Reset();

        CallEvent_Begin(GameState.Finish);
    }

    public void RankingGame()
    {
        ChangeState(GameState.Ranking);
        CallEvent_Begin(GameState.Ranking);
    }

    public void OutroGame()
    {
        ChangeState(GameState.Outro);
        CallEvent_Begin(GameState.Outro);
    }

    public void ResultGame()
    {
        ChangeState(GameState.Result);
        CallEvent_Begin(GameState.Result);
    }

    public void AwardCeremonyGame()
    {
        ChangeState(GameState.AwardCeremony);
        CallEvent_Begin(GameState.AwardCeremony);
    }

    public void EndGame()
    {
        FinishGame();
    }

    public void ExitGame(bool isRestart)
    {
        // Stops the timer before the Exit state and callbacks run, then hands control to the main
        // menu, restarting when isRestart is true.
        m_limitGameTimer.Stop();

        ChangeState(GameState.Exit);

        TimeHelper.Reset();

        CallEvent_Begin(GameState.Exit);

        GameData.Instance.PlayMainMenu(false, isRestart);
    }

    /// <summary>
    /// Any state other than Play counts as ended. In Play, a limit of 0 means that limit is not in
    /// use: with LimitTime 60 and RemainTime 0 the game ends, while with LimitTime 0 the time check
    /// is skipped.
    /// </summary>
    protected bool IsEndGame()
    {
        if (IsPlaying == true)
        {
            if (gameSystem.IsEndGame() == true)
            {
                return true;
            }

            if (m_limitGameCount.LimitCount > 0 && m_limitGameCount.RemainCount <= 0)
            {
                return true;
            }

            if (m_limitGameTimer.LimitTime > 0.0f && m_limitGameTimer.RemainTime <= 0.0)
            {
                return true;
            }

            if (m_limitGameCount.LimitCount > 0 && m_limitGameCount.RemainCount <= 0)
            {
                return true;
            }

            if (m_limitGameScore.LimitScore > 0.0f && m_limitGameScore.RemainScore <= 0.0f)
            {
                return true;
            }

            if (m_limitGameHP.LimitHP > 0.0f && m_limitGameHP.RemainHP <= 0.0f)
            {
                return true;
            }

            return false;
        }

        return true;
    }

    protected virtual void OnChangeState(GameState state)
    {
    }

    protected void ChangeState(GameState state)
    {
        // Re-entering the current state is a no-op: no End callbacks, no OnChangeState and no
        // unlock.
        if (m_currGameState == state) return;

        m_isLockUpdate = false;

        m_prevGameState = m_currGameState;
        m_currGameState = state;

        // The old state's End callbacks run after the current state has moved on, so they see
        // CurrGameState already set to the new state.
        CallEvent_End(m_prevGameState);
        OnChangeState(state);
    }

    protected virtual void OnPlayFinalFever()
    {
    }

    protected virtual bool OnEndFinalFever()
    {
        return true;
    }

    /// <summary>
    /// The four methods below forward directly to the matching limit tracker, which Awake creates,
    /// so they must not be called before Awake.
    /// </summary>
    public void AddTime(float time)
    {
        m_limitGameTimer.AddLimitTime(time);
    }

    public void AddCount(int count)
    {
        m_limitGameCount.AddLimitCount(count);
    }

    public void SetCount(int count)
    {
        m_limitGameCount.SetLimitCount(count);
    }

    public void PlayRound()
    {
        m_limitGameCount.PlayRound();
    }

    /// <summary>
    /// Offers a box on demand without the 5-second check used by the scheduled path, and still
    /// moves the schedule on from CurrentTime.
    /// </summary>
    public void PlayItemBox()
    {
        if (null != EventPlayItem)
        {
            EventPlayItem(ItemManager, itemBoxBase);
        }

        ItemManager.NextItem(CurrentTime);
    }
    
    public void PlayGameMoney()
    {
        // Each collected coin counts toward item_coin_count; when it is reached, the next Play
        // update closes the money window and resets this to 0.
        m_gameMoneyCount++;

        if (null != EventUpdateGameMoney)
        {
            EventUpdateGameMoney(m_gameMoneyCount);
        }
    }

    public void ClearRound()
    {
        m_limitGameCount.ClearRound();
    }

    public void ClearTime()
    {
        m_limitGameTimer.ClearTime();
    }

    public void SetScore(float score)
    {
        m_limitGameScore.SetScore(score);
    }

    public void SetHP(float hp, bool unlock = false)
    {
        m_limitGameHP.SetHP(hp, unlock);
    }

    public void SetLockUpdate(bool _isLock)
    {
        m_isLockUpdate = _isLock;
    }

    //===========================================================
    //일시정지 버튼 Action
    //===========================================================
    private void OnPauseRestartEvent()
    {
        ExitGame(true);
    }

    private void OnPauseResumeEvent()
    {
        ResumeGame();
    }

    private void OnPauseMainmenuEvent()
    {
        ExitGame(false);
    }

    /// <summary>
    /// Only records whether the ChanceStart item is equipped; the effect itself is applied later by
    /// StartChanceEffect.
    /// </summary>
    private void ChackStartChanceEffect()
    {
        // Reset first, so a match without the item never inherits the flag from an earlier match.
        m_isStartChance = false;

        if (EquipManager.Instance.IsChanceActivateItemUsing)
        {
            for (int i = 0; i < EquipManager.Instance.m_listPlayerItems.Count; i++)
            {
                if (EquipManager.Instance.m_listPlayerItems[i].ItemKey == Olympic.Common.eConsumableItem.ChanceStart)
                {
                    m_isStartChance = true;
                    break;
                }
            }
        }
    }

    private void AddChanceGaugeBonusEffect(Olympic.Common.eSport sport)
    {        
        // Adds at most one 0.6 gauge bonus: the loop stops at the first ChanceUp item.
        if (EquipManager.Instance.IsChanceUpItemUsing)
        {
            for (int i = 0; i < EquipManager.Instance.m_listPlayerItems.Count; i++)
            {
                if (EquipManager.Instance.m_listPlayerItems[i].ItemKey == Olympic.Common.eConsumableItem.ChanceUp)
                {
                    FeverSystem.AddFeverGaugeBonus(0.6f);
                    break;
                }
            }
        }        

        // The sport's equipment adds its table EffectValue as a percentage; an EffectValue of 15
        // adds 0.15, on top of any ChanceUp bonus.
        Olympic.Common.EquipData equipData = EquipManager.Instance.GetEquip(sport);
        if (equipData != null)
        {
            BaseCommon.BaseEquip equip = TableManager.Instance.Equip.GetEquip(equipData.SportKey, equipData.Level);
            FeverSystem.AddFeverGaugeBonus((equip.EffectValue * 0.01f));
        }
    }

    /// <summary>
    /// Called by subclasses when their chance phase begins; it does nothing unless
    /// ChackStartChanceEffect found the item during InitializeGame.
    /// </summary>
    protected void StartChanceEffect()
    {
        if (m_isStartChance)
        {
            FeverSystem.SetFever(false);
        }
    }

    public void AddEvent_Begin(GameState _gameState, System.Action _onEvent)
    {
        AddEvent(EventState.Begin, _gameState, _onEvent);
    }

    public void AddEvent_Update(GameState _gameState, System.Action _onEvent)
    {
        AddEvent(EventState.Update, _gameState, _onEvent);
    }

    public void AddEvent_FixedUpdate(GameState _gameState, System.Action _onEvent)
    {
        AddEvent(EventState.FixedUpdate, _gameState, _onEvent);
    }

    public void AddEvent_LateUpdate(GameState _gameState, System.Action _onEvent)
    {
        AddEvent(EventState.LateUpdate, _gameState, _onEvent);
    }

    public void AddEvent_End(GameState _gameState, System.Action _onEvent)
    {
        AddEvent(EventState.End, _gameState, _onEvent);
    }

    public void AddEvent_PlayItem(System.Action<ItemManager, ItemBoxBase> _playItem)
    {
        EventPlayItem += _playItem;
    }

    public void AddEvent_DoItem(System.Action<CommonDefine.ItemBoxItemType> _doItem)
    {
        EventDoItem += _doItem;
    }

    public void AddEvent_PlayGameMoney(System.Action _onEvent)
    {
        EventPlayGameMoney += _onEvent;
    }

    public void AddEvent_StopGameMoney(System.Action _onEvent)
    {
        EventStopGameMoney += _onEvent;
    }

    public void AddEvent_UpdateGameMoney(System.Action<int> _onEvent)
    {
        EventUpdateGameMoney += _onEvent;
    }

    public void CallEvent_Begin(GameState _gameState)
    {
        CallEvent(EventState.Begin, _gameState);
    }

    public void CallEvent_Update(GameState _gameState)
    {
        CallEvent(EventState.Update, _gameState);
    }

    public void CallEvent_End(GameState _gameState)
    {
        CallEvent(EventState.End, _gameState);
    }

    /// <summary>
    /// Combines with any callbacks already stored, so adding the same handler twice makes it run
    /// twice; the ContainsKey checks always pass once Awake has filled the tables.
    /// </summary>
    public void AddEvent(EventState _eventState, GameState _gameState, System.Action _onEvent)
    {
        switch (_eventState)
        {
            case EventState.Begin:
                {
                    if (m_dictBeginEvent.ContainsKey(_gameState))
                    {
                        m_dictBeginEvent[_gameState] += _onEvent;
                    }
                }
                break;
            case EventState.Update:
                {
                    if (m_dictUpdateEvent.ContainsKey(_gameState))
                    {
                        m_dictUpdateEvent[_gameState] += _onEvent;
                    }
                }
                break;
            case EventState.FixedUpdate:
                {
                    if(m_dictUpdateFixedEvent.ContainsKey(_gameState))
                    {
                        m_dictUpdateFixedEvent[_gameState] += _onEvent;
                    }
                }
                break;
            case EventState.LateUpdate:
                {
                    if(m_dictUpdateLateEvent.ContainsKey(_gameState))
                    {
                        m_dictUpdateLateEvent[_gameState] += _onEvent;
                    }
                }
                break;
            case EventState.End:
                {
                    if (m_dictEndEvent.ContainsKey(_gameState))
                    {
                        m_dictEndEvent[_gameState] += _onEvent;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Removes the last matching registration only; removing a handler that was never added leaves
    /// the table unchanged.
    /// </summary>
    public void RemoveEvent(EventState _eventState, GameState _gameState, System.Action _onEvent)
    {
        switch (_eventState)
        {
            case EventState.Begin:
                {
                    if (m_dictBeginEvent.ContainsKey(_gameState))
                    {
                        m_dictBeginEvent[_gameState] -= _onEvent;
                    }
                }
                break;
            case EventState.Update:
                {
                    if (m_dictUpdateEvent.ContainsKey(_gameState))
                    {
                        m_dictUpdateEvent[_gameState] -= _onEvent;
                    }
                }
                break;
            case EventState.FixedUpdate:
                {
                    if (m_dictUpdateFixedEvent.ContainsKey(_gameState))
                    {
                        m_dictUpdateFixedEvent[_gameState] -= _onEvent;
                    }
                }
                break;
            case EventState.LateUpdate:
                {
                    if (m_dictUpdateLateEvent.ContainsKey(_gameState))
                    {
                        m_dictUpdateLateEvent[_gameState] -= _onEvent;
                    }
                }
                break;
            case EventState.End:
                {
                    if (m_dictEndEvent.ContainsKey(_gameState))
                    {
                        m_dictEndEvent[_gameState] -= _onEvent;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Runs every callback stored for the state in the order they were added; an empty entry is
    /// skipped.
    /// </summary>
    public void CallEvent(EventState _eventState, GameState _gameState)
    {
        switch (_eventState)
        {
            case EventState.Begin:
                {
                    if (null != m_dictBeginEvent[_gameState])
                    {
                        m_dictBeginEvent[_gameState]();
                    }
                }
                break;
            case EventState.Update:
                {
                    if (null != m_dictUpdateEvent[_gameState])
                    {
                        m_dictUpdateEvent[_gameState]();
                    }
                }
                break;
            case EventState.FixedUpdate:
                {
                    if (null != m_dictUpdateFixedEvent[_gameState])
                    {
                        m_dictUpdateFixedEvent[_gameState]();
                    }
                }
                break;
            case EventState.LateUpdate:
                {
                    if (null != m_dictUpdateLateEvent[_gameState])
                    {
                        m_dictUpdateLateEvent[_gameState]();
                    }
                }
                break;
            case EventState.End:
                {
                    if (null != m_dictEndEvent[_gameState])
                    {
                        m_dictEndEvent[_gameState]();
                    }
                }
                break;
        }
    }

    public void DoItem(CommonDefine.ItemBoxItemType itemType)
    {
        switch (itemType)
        {
            case CommonDefine.ItemBoxItemType.AddGameMoney:
                // Opens the money window for item_coin_time seconds from now and restarts the coin
                // count, even if a window is already open.
                m_gameMoneyEndTime = CurrentTime + CommonDefine.item_coin_time;
                m_gameMoneyCount = 0;
                if (null != EventPlayGameMoney)
                {
                    EventPlayGameMoney();
                }
                break;
            case CommonDefine.ItemBoxItemType.TimeUpSec:
                AddTime(CommonDefine.item_timeupbonus);
                break;
            case CommonDefine.ItemBoxItemType.AddScoreBonus:
                gameSystem.ScoreBonusItem(CommonDefine.item_scorebonus, CommonDefine.item_scorebonus_time);
                break;
            case CommonDefine.ItemBoxItemType.AddFeverPoint:
                gameSystem.AddFeverPoint(CommonDefine.item_feverpointbonus);
                break;
        }
    }

    /// <summary>
    /// Runs the call through a coroutine on this component, so it is stopped if the component's
    /// object is disabled or destroyed before the delay ends.
    /// </summary>
    public void DelayCall(System.Action function, float delayTime = 0f)
    {
        StartCoroutine(IngameUtility.DelayCall(function, delayTime));
    }
}
