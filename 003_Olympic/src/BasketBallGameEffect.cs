/*
 * Plays particle effects for scoring on each frame the game system's combo rises. A clean goal
 * plays the clean-shot effect, and any other goal plays the combo effect for the current combo
 * tier. Each effect is stopped before it plays, so a running one restarts.
 */
using UnityEngine;

public class BasketBallGameEffect : MonoBehaviour
{
    public ParticleSystem[] comboEffects;
    public ParticleSystem feverStartEffect;
    public ParticleSystem cleanShotEffect;

    public int comboEffectGap = 5;

    public enum EffectType
	{
		None,
        ComboEffect,
        FeverStartEffect,
        CleanShotEffect
	}

    private int m_curCombo;

	void Awake()
	{
        m_curCombo = 0;
	}

    void Update()
    {
        if (BasketBallGameSystem.Instance.Combo > m_curCombo)
        {
            PlayEffect();
        }

        m_curCombo = BasketBallGameSystem.Instance.Combo;
    }

    public void PlayEffect(EffectType type)
    {
        ParticleSystem effect = GetEffect(type);

        if (effect != null)
        {
            effect.Stop();
            effect.Play();
        }
    }

    public void PlayEffect()
    {
        if (BasketBallGameSystem.Instance.LastGoalType == BasketBallDefine.GoalType.Clean)
            PlayEffect(EffectType.CleanShotEffect);
        else
            PlayEffect(EffectType.ComboEffect);
    }

    private ParticleSystem GetEffect(EffectType type)
    {
        ParticleSystem ps = null;

        switch (type)
        {
            case EffectType.ComboEffect:
                ps = ComboToEffectType(BasketBallGameSystem.Instance.Combo);
                break;
            case EffectType.CleanShotEffect:
                ps = cleanShotEffect;
                break;
            case EffectType.FeverStartEffect:
                ps = feverStartEffect;
                break;
        }

        return ps;
    }

    /// <summary>
    /// Scans from the highest tier down and takes the first index i where combo is at least i *
    /// comboEffectGap. With gap 5 and four effects, combo 12 gives index 2 and combo 0 gives index
    /// 0; null comes only from an empty array.
    /// </summary>
    private ParticleSystem ComboToEffectType(int combo)
    {
        for (int i = comboEffects.Length - 1; i >= 0; --i)
        {
            if (combo >= i * comboEffectGap)
            {
                return comboEffects[i];
            }
        }

        return null;
    }
}
