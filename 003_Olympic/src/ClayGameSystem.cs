/*
 * Extends the shared game system with clay-specific scoring: a combo bonus that grows every five
 * hits, and an end bonus from the combo and fever points. It also keeps a list of live targets
 * that ClayFire checks shots against, and counts broken pigeons, passing each hit to the AI
 * system. An ambient loop starts on init and is stopped on destroy.
 */
using System.Collections.Generic;

public class ClayGameSystem : GameSystemBase
{
	// amb
	public UnityEngine.AudioClip ambAudioClip;
    private int m_pigeonCount = 0;
    public int PigeonCount { get { return m_pigeonCount; } }

    public int TargetLevel
    {
        get;
        set;
    }

    private System.Action OnHitPigeon;

    // Target
    private List<ClayTarget> m_targetList = new List<ClayTarget>();
    public List<ClayTarget> TargetList{ get { return m_targetList; } }

	// LevelManager
	ClayLevelManager m_levelManager = new ClayLevelManager();
	public ClayLevelManager LevelManager { get { return m_levelManager; } }

	/// <summary>
	/// Casts the base class's single instance, so it is only valid when that instance is a
	/// ClayGameSystem.
	/// </summary>
	public static ClayGameSystem Instance
	{
		get { return (ClayGameSystem)m_instance; }
	}

	override protected void OnInit()
	{
        AudioManager.Instance.PlayAudioClip(ambAudioClip, true, true);
    }

    private void OnDestroy()
    {
        AMBOff();
    }

    /// <summary>
    /// The bonus grows by 0.1 at combos 6, 11, 16 and so on, when Combo − 1 is a multiple of 5, and
    /// it is clamped at 3.
    /// </summary>
    protected override void OnComboScoreBonus()
    {
        if (1 < Combo && (Combo - 1) % ClayDefine.TargetComboNextColor == 0)
            ComboScoreBonus = UnityEngine.Mathf.Clamp(ComboScoreBonus + 0.1f, 0f, 3f);
    }

    /// <summary>
    /// Resets the running bonus, then returns whole-number bonuses; for example, combo 12 and fever
    /// 65 give 12 / 5 + 65 / 30 = 2 + 2 = 4.
    /// </summary>
    protected override int OnCalcLastBonus()
    {
        ComboScoreBonus = 0.0f;

        int comboBonus = Combo / ClayDefine.TargetComboNextColor;
        int feverBonus = (int)(feverSystem.CurrentFeverPoint / 30);
        return comboBonus + feverBonus;
    }

	public void AMBOff()
    {
        if (AudioManager.Instance.IsPlaying(ambAudioClip))
        {
            AudioManager.Instance.StopAudioClip(ambAudioClip);
        }
    }

    /// <summary>
    /// Counts pigeons apart from the score and bumps the AI system's hit counter, so the AI side
    /// tracks the same hits.
    /// </summary>
    public void HitPigeon()
    {
        ++m_pigeonCount;

        ClayAISystem.Instance.TargetHitCount++;
    }

    /// <summary>
    /// Points for one broken pigeon, before bonuses.
    /// </summary>
    public const float PigeonScore = 1f;

    /// <summary>
    /// Scores a broken pigeon: the combo goes up (its bonus every five), then the pigeon's points
    /// with the combo and item bonuses. The fever point is ClayFire's.
    /// </summary>
    public void AddPigeonScore()
    {
        Combo++;
        OnComboScoreBonus();
        AddScore(PigeonScore, false, string.Empty);
    }

    public void ClearPigeonCount()
    {
        m_pigeonCount = 0;
    }

	/// <summary>
	/// The combo is stopped before the miss is recorded.
	/// </summary>
	public void FailedFire()
    {
        int prev = Combo;
        StopCombo();
        SetMiss();
    }

    public void AddTarget(ClayTarget target)
    {
        m_targetList.Add(target);
    }

    public void RemoveTarget(ClayTarget target)
    {
        m_targetList.Remove(target);
    }

    /// <summary>
    /// A linear scan over the live target list, counting entries of the given type.
    /// </summary>
    public int GetTargetNumber(ClayDefine.TargetType _targetType)
    {
        int TargetCount = 0;

        for (int i = 0; i < TargetList.Count; ++i)
        {
            if (_targetType == TargetList[i].targetType)
            {
                ++TargetCount;
            }
        }

        return TargetCount;
    }
}
