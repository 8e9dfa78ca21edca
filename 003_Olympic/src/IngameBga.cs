/*
 * Controls a game's background track and a fever track through the shared AudioManager. Init
 * records the clips, resets state and stops any background track. Later calls play, pause, resume
 * or stop the main clip. Starting fever plays the fever clip and then pauses the main one, so
 * stopping fever can resume the main clip instead of restarting it.
 */
using UnityEngine;

using Olympic.Common;

public class IngameBga : MonoBehaviour
{
    public AudioClip playAudioClip;
    public AudioClip feverAudioClip;

    public GameSystemBase gameSystemBase;

    bool m_isApplicationQuit;
    bool m_isPlaying;
    bool m_isFever;	

    /// <summary>
    /// Records that the main clip has been started once. Later plays then resume it rather than
    /// restart it, and pause and stop only act after that start.
    /// </summary>
    bool m_isPlayBga;
    bool m_isLoop;
    AudioClip m_playAudioClip;
    AudioClip m_feverAudioClip;

    public void PlayGameAudio()
    {
        PlayBga(m_isLoop);
    }

    public void StopGameAudio()
    {
        StopBGA();
    }

    public void PlayFeverAudio()
    {
        AudioManager.Instance.PlayBGAClip(m_feverAudioClip);

        PauseBGA();
    }

    public void StopFeverAudio()
    {
        AudioManager.Instance.StopAudioClip(m_feverAudioClip);
        PlayBga(m_isLoop);
    }

    /// <summary>
    /// OnApplicationQuit sets the flag first, so the background track is stopped only when this
    /// object is destroyed outside application shutdown.
    /// </summary>
    void OnDestroy()
    {
        if (false == m_isApplicationQuit)
        {
            AudioManager.Instance.StopBGA();
        }
    }

    public void Init(AudioClip playAudioClip, AudioClip feverAudioClip, GameSystemBase gameSystemBase)
    {
        this.playAudioClip = playAudioClip;
        this.feverAudioClip = feverAudioClip;
        this.gameSystemBase = gameSystemBase;

        m_playAudioClip = playAudioClip;
        m_feverAudioClip = feverAudioClip;
        m_isPlayBga = false;
        m_isLoop = true;

        AudioManager.Instance.StopBGA();
    }


    void PlayBga(bool isLoop)
    {
        if (AudioManager.Instance.IsPlaying(m_playAudioClip))
        {
            m_isPlayBga = true;
        }
        else
        {
            if (m_isPlayBga)
            {
                AudioManager.Instance.ResumeBGA(m_playAudioClip);
            }
            else
            {
                AudioManager.Instance.PlayBGAClip(m_playAudioClip, isLoop);
                m_isPlayBga = true;
            }
        }
    }

    void PauseBGA()
    {
        if(m_isPlayBga)
            AudioManager.Instance.PauseBGA(m_playAudioClip);
    }

    void StopBGA()
    {
        if (m_isPlayBga)
            AudioManager.Instance.StopBGA();
    }

    void OnApplicationQuit()
    {
        m_isApplicationQuit = true;
    }
}
