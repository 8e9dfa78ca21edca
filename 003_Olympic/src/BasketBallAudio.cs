/*
 * Plays the start-of-game clip once, when the game system first reports IsPlaying. On each frame
 * the combo rises it plays the goal clip, adding the cheer when the new combo is a multiple of
 * comboEffectGap; a drop in combo only resyncs the stored value. Example: combo 4 to 5 with gap 5
 * plays both clips.
 */
using UnityEngine;

public class BasketBallAudio : MonoBehaviour {
    public AudioClip goalAudioClip;
    public AudioClip cheerAudioClip;
    public AudioClip startGameAudioClip;

    public int comboEffectGap = 5;

    private bool m_isStartGame = false;
    private int m_curCombo;
    
    void Awake()
    {
        m_curCombo = 0;
    }

    void Update()
    {
        UpdateStartGameAudio();
        UpdateComboAudio();
    }

    void UpdateComboAudio()
    {
        if (m_curCombo < BasketBallGameSystem.Instance.Combo)
        {
            AudioManager.Instance.PlayAudioClip(goalAudioClip);

            if (BasketBallGameSystem.Instance.Combo % comboEffectGap == 0)
                AudioManager.Instance.PlayAudioClip(cheerAudioClip);
        }

        m_curCombo = BasketBallGameSystem.Instance.Combo;
    }

    void UpdateStartGameAudio()
    {
        if (!m_isStartGame)
        {
            if (BasketBallGameSystem.Instance.IsPlaying)
            {
                AudioManager.Instance.PlayAudioClip(startGameAudioClip);
                m_isStartGame = true;
            }
        }
    }
}
