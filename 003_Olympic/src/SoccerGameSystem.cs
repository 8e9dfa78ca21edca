/*
 * Runs the football scoring rules on top of GameSystemBase. It counts the player's and the
 * opponent's goals, tracks whether each side has stayed perfect, and drives the background crowd
 * animation, goal particles and sounds. Goal, Miss and OtherGoal handle shot outcomes, and
 * PlayCount advances the ball count. Each of these reports score changes through the onPlayScore,
 * onPlayGoal and onPlayAudioGoal callbacks when they are set. OnInit must run before Goal, because
 * it builds the goal-sound picker and the list of background clip names.
 */
using UnityEngine;

public class SoccerGameSystem : GameSystemBase
{
    public SoccerManager soccerManager;
    public SoccerCamera aniCamera;
    public Camera uiCamera;
    public AudioClip ambAudioClip;
    public AudioClip[] goalAudioClip;
    public AudioClip[] missAudioClip;
    public SoccerDefenderManager defenderManager;
    public Animation BGAnimation;
    public ParticleSystem particleGaolEffect;

    /// <summary>
    /// Receives the sport, the side that scored (0 for the player and 1 for the opponent in this
    /// file), the player's score and the opponent's score after each counted goal.
    /// </summary>
    public System.Action<Olympic.Common.eSport, int, int, int> onPlayScore;
    public System.Action<System.Action, float> onPlayGoal;
    public System.Action onPlayAudioGoal;

    /// <summary>
    /// Casts the base class's shared instance, so this works only while the active game system is
    /// of this type.
    /// </summary>
    public static SoccerGameSystem Instance { get { return (SoccerGameSystem)m_instance; } }
    public bool IsGameOver { get; set; }
    public int MaxIndex { get; set; }

    public SoccerManager BallManager { get { return soccerManager; } }
    public Camera UiCamera { get { return uiCamera; } }
    public SoccerCamera AniCamera { get { return aniCamera; } }
    /// <summary>
    /// Goal sets this to true and PlayCount clears it; it starts as true.
    /// </summary>
    public bool GoginGudgment { get { return m_bGoinjudgment; } }

    public int MyScoer { get { return m_mySocer; } }
    public int OtherScoer { get { return m_otherSocer; } }
    public bool IsTie { get { return m_mySocer == m_otherSocer; } }
    public bool IsMyPerfect { get { return m_isMyPerfect; } }
    public bool IsOtherPerfect { get { return m_isOtherPerfect; } }

    /// <summary>
    /// Picks the goal sound. OnInit builds it from 0 and the goal clip count, and Goal indexes
    /// goalAudioClip with each number it returns.
    /// </summary>
    private UniqueNumber m_unigoal;
    private int m_coinCount;
    /// <summary>
    /// The first PlayCount at max fever sets this. The next PlayCount clears it and the fever gauge
    /// together.
    /// </summary>
    private bool m_isFeverPlaying;

    private int m_ballCount;
    private int m_mySocer;
    private int m_otherSocer;
    private string[] BGAnimationNames;
    /// <summary>
    /// Each perfect flag stays true until that side fails a shot, and ClearSocer sets it back to
    /// true.
    /// </summary>
    private bool m_bGoinjudgment = true;
    private bool m_isMyPerfect = true;
    private bool m_isOtherPerfect = true;

    public int CoinCount
    {
        get
        {
            return m_coinCount;
        }
        set
        {
            m_coinCount = value;
        }
    }

    protected override void OnInit()
    {
        // Fills BGAnimationNames. PlayCount uses entry 0, and Goal and FeverShotBGAnimation use
        // entry 1, so BGAnimation needs at least two clips.
        IngameUtility.FindAnimNames(BGAnimation, ref BGAnimationNames);
        // Starts the ambient clip, which AMBOff stops when this object is destroyed.
        AudioManager.Instance.PlayAudioClip(ambAudioClip, true, true);
        m_unigoal = new UniqueNumber(0, goalAudioClip.Length);
    }

    void OnDestroy()
    {
        AMBOff();
    }

    /// <summary>
    /// Football adds no combo bonus here and no final bonus in OnCalcLastBonus below.
    /// </summary>
    protected override void OnComboScoreBonus()
    {
    }

    protected override int OnCalcLastBonus()
    {
        return 0;
    }

    public void AMBOff()
    {
        if (AudioManager.Instance.IsPlaying(ambAudioClip))
        {
            AudioManager.Instance.StopAudioClip(ambAudioClip);
        }
    }

    /// <summary>
    /// Resets both scores and both perfect flags for a new match; the ball count restarts at 1, not
    /// 0.
    /// </summary>
    public void ClearSocer()
    {
        m_mySocer = 0;
        m_otherSocer = 0;
        m_ballCount = 1;
        m_isMyPerfect = true;
        m_isOtherPerfect = true;
    }

    public void OtherGoal(bool _isEndGame)
    {
        // Once the game has ended, an opponent's goal no longer changes the score or the perfect
        // flag.
        if (_isEndGame) { return; }

        // Counts only while the AI is shooting. A scoring shot adds one goal, and a shot that does
        // not score costs the opponent its perfect record.
        if (SoccerAISystem.Instance.IsShooting())
        {
            if (SoccerAISystem.Instance.IsAddScore())
            {
                m_otherSocer++;

                if (onPlayScore != null)
                {
                    onPlayScore(Olympic.Common.eSport.Football, 1, m_mySocer, m_otherSocer);
                }
            }
            else
            {
                m_isOtherPerfect = false;
            }
        }
    }

    public void PlayCount()
    {
        m_ballCount += 1;

        // While the gauge is full, the first call marks fever as running and the following call
        // ends it by clearing the gauge. A full gauge therefore lasts across one ball count step.
        if(IsMaxFever)
        {
            if(!m_isFeverPlaying)
            {
                m_isFeverPlaying = true;
            }
            else
            {
                m_isFeverPlaying = false;

                feverSystem.ClearFeverGauge();
            }
        }

        // Calling Stop first makes the crowd clip restart from the beginning even if it is already
        // playing.
        BGAnimation.Stop();
        BGAnimation.Play(BGAnimationNames[0]);

        // The goal judgement stays false until the next Goal sets it.
        m_bGoinjudgment = false;
    }

    /// <summary>
    /// Maps the three targets and Default onto the result screen's judgement values; any other goal
    /// type returns -1.
    /// </summary>
    private int ConvertJudication(SoccerDefine.GoalType goalType)
    {
        switch (goalType)
        {
            case SoccerDefine.GoalType.Target1:
                {
                    return (int)SoccerGameResultSystem.eFootballJudication.Left;
                }

            case SoccerDefine.GoalType.Target2:
                {
                    return (int)SoccerGameResultSystem.eFootballJudication.Center;
                }

            case SoccerDefine.GoalType.Target3:
                {
                    return (int)SoccerGameResultSystem.eFootballJudication.Right;
                }


            case SoccerDefine.GoalType.Default:
                {
                    return (int)SoccerGameResultSystem.eFootballJudication.AnyWhere;
                }
        }

        return -1;
    }

    public void Goal(Vector3 _pos, SoccerDefine.GoalType GoalType, bool isMaxFever)
    {
        // Each player goal increases the AI's shot counter before anything else runs.
        SoccerAISystem.Instance.ShotCount++;

        // Stop and Play restart the burst even if the previous one has not finished.
        particleGaolEffect.Stop();
        particleGaolEffect.Play();

        m_bGoinjudgment = true;

        BGAnimation.Stop();
        BGAnimation.Play(BGAnimationNames[1]);

        // During max fever the goal scores as a combo. Otherwise the last argument tells AddScore
        // whether a specific target, rather than Default, was hit.
        if (isMaxFever)
        {
            AddScore(1, false, "Combo");
        }
        else
        {
            AddScore(1, true, GoalType != SoccerDefine.GoalType.Default);
        }

        // The score rises before the callbacks run, so onPlayScore receives the new total, with 0
        // marking the player's side.
        m_mySocer++;

        if (onPlayScore != null)
        {
            onPlayScore(Olympic.Common.eSport.Football, 0, m_mySocer, m_otherSocer);
        }

        if (onPlayGoal != null)
        {
            // Passes no completion action and a value of 0.5 seconds.
            onPlayGoal(null, 0.5f);
        }

        if (onPlayAudioGoal != null)
        {
            onPlayAudioGoal();
        }

        // Goal sounds come from m_unigoal, while Miss picks its sound with plain Random.
        AudioManager.Instance.PlayAudioClip(goalAudioClip[m_unigoal.GetNumber()]);
    }

    public void SetDefenderManager(Transform _shotTransform)
    {
        defenderManager.DefenderSetting(_shotTransform);
    }

    /// <summary>
    /// Plays the goal crowd clip for a fever shot without scoring; it does nothing unless the gauge
    /// is full.
    /// </summary>
    public void FeverShotBGAnimation()
    {
        if (IsMaxFever)
        {
            BGAnimation.Stop();
            BGAnimation.Play(BGAnimationNames[1]);
        }
    }

    public void Miss()
    {
        // A miss sound plays in every case, chosen uniformly from the miss clips.
        AudioManager.Instance.PlayAudioClip(missAudioClip[UnityEngine.Random.Range(0, missAudioClip.Length)]);

        // During max fever a miss breaks neither the perfect record nor the combo.
        if (Instance.IsMaxFever) { return; }
        m_isMyPerfect = false;
        StopCombo();
        SetMiss();
    }
}
