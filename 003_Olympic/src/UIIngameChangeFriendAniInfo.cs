/*
 * Plays a friend-change effect. Play stores a callback, and PlayAnimation restarts the change
 * animation and fires every clip in audioChangeEfffect together. EvtChangeFriend stops the friend
 * particle and then runs the stored callback.
 */
using UnityEngine;

public class UIIngameChangeFriendAniInfo : MonoBehaviourObject 
{  
    public Animation aniChange = null;
    public ParticleSystem particleFriend;
    public AudioClip[] audioChangeEfffect;

    public delegate void OnChangeFriend();

    private OnChangeFriend m_onChangeFriend = null;

    /// <summary>
    /// Only stores the callback; nothing starts until PlayAnimation is called.
    /// </summary>
    public void Play(OnChangeFriend onChangeFriend)
    {
        m_onChangeFriend = onChangeFriend;
    }

    public void PlayAnimation()
    {
        aniChange.Stop();
        aniChange.Play();

        for (int ii = 0; ii < audioChangeEfffect.Length; ++ii)
        {
            AudioManager.Instance.PlayAudioClip(audioChangeEfffect[ii]);
        }
    }

    private void EvtPlayFriendParticle()
    {
        particleFriend.Clear();
        particleFriend.Play();
    }

    /// <summary>
    /// If no callback was stored, this only stops the particle.
    /// </summary>
    private void EvtChangeFriend()
    {
        particleFriend.Clear();
        particleFriend.Stop();

        if (m_onChangeFriend != null)
        {       
            m_onChangeFriend();
        }
    }

    public bool IsPlayingAnimation()
    {
        return aniChange.isPlaying;
    }
}
