using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds through AudioSources on one persistent object, on two channels:
/// background music (BGA) and effects. Each channel can be switched off (muted), as the option
/// screen does; the starting state is the saved option. A BGA clip already playing is not
/// restarted; effects overlap, up to MAX_EFFECT_SOURCES at once (then the oldest is reused).
/// </summary>
public class AudioManager : MonoBehaviour
{
    private const int MAX_EFFECT_SOURCES = 16;

    private class Channel
    {
        public AudioSource source;
        public bool isBGA;
        public bool isPause;
        public int playOrder;

        public bool IsFree
        {
            get { return !isPause && (source.clip == null || !source.isPlaying); }
        }
    }

    private static AudioManager m_instance = null;
    public static AudioManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType(typeof(AudioManager)) as AudioManager;
                if (m_instance == null)
                {
                    GameObject container = new GameObject("AudioManager");
                    m_instance = container.AddComponent<AudioManager>();
                    DontDestroyOnLoad(container);
                }
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Whether the manager exists (false during teardown, so callers do not create it again).
    /// </summary>
    public static bool IsInstance()
    {
        return m_instance != null;
    }

    private List<Channel> m_listChannel = new List<Channel>();
    private bool m_isBGAOn = true;
    private bool m_isEffectOn = true;
    private int m_playCount = 0;

    void Awake()
    {
        m_instance = this;

        m_isBGAOn = OptionManager.Instance.IsBgm;
        m_isEffectOn = OptionManager.Instance.IsEffect;
    }

    void OnDestroy()
    {
        if (m_instance == this)
        {
            m_instance = null;
        }
    }

    public void PlayAudioClip(AudioClip _clip)
    {
        PlayAudioClip(_clip, false, true);
    }

    /// <summary>
    /// Plays _clip on the effect channel, or on the BGA channel when _isEffect is false.
    /// </summary>
    public void PlayAudioClip(AudioClip _clip, bool _isLoop, bool _isEffect)
    {
        if (_clip == null)
        {
            return;
        }

        bool isBGA = !_isEffect;
        if (isBGA && IsPlaying(_clip))
        {
            return;
        }

        Channel channel = GetChannel(isBGA);
        channel.source.Stop();
        channel.source.clip = _clip;
        channel.source.loop = _isLoop;
        channel.source.mute = isBGA ? !m_isBGAOn : !m_isEffectOn;
        channel.isPause = false;
        channel.playOrder = ++m_playCount;
        channel.source.Play();
    }

    public void PlayBGAClip(AudioClip _clip, bool _isLoop = true)
    {
        PlayAudioClip(_clip, _isLoop, false);
    }

    public bool IsPlaying(AudioClip _clip)
    {
        if (_clip == null)
        {
            return false;
        }

        for (int i = 0; i < m_listChannel.Count; i++)
        {
            Channel channel = m_listChannel[i];
            if (channel.source.clip == _clip && !channel.isPause && channel.source.isPlaying)
            {
                return true;
            }
        }
        return false;
    }

    public void StopAudioClip(AudioClip _clip)
    {
        if (_clip == null)
        {
            return;
        }

        for (int i = 0; i < m_listChannel.Count; i++)
        {
            if (m_listChannel[i].source.clip == _clip)
            {
                StopChannel(m_listChannel[i]);
            }
        }
    }

    public void StopBGA()
    {
        for (int i = 0; i < m_listChannel.Count; i++)
        {
            if (m_listChannel[i].isBGA)
            {
                StopChannel(m_listChannel[i]);
            }
        }
    }

    public void PauseBGA(AudioClip _clip)
    {
        for (int i = 0; i < m_listChannel.Count; i++)
        {
            Channel channel = m_listChannel[i];
            if (channel.isBGA && !channel.isPause && channel.source.clip == _clip && channel.source.isPlaying)
            {
                channel.source.Pause();
                channel.isPause = true;
            }
        }
    }

    /// <summary>
    /// Goes on with a paused BGA clip; a clip that is no longer held is played again.
    /// </summary>
    public void ResumeBGA(AudioClip _clip)
    {
        if (_clip == null)
        {
            return;
        }

        for (int i = 0; i < m_listChannel.Count; i++)
        {
            Channel channel = m_listChannel[i];
            if (channel.isBGA && channel.isPause && channel.source.clip == _clip)
            {
                // Play on a paused source goes on from where it was paused.
                channel.source.Play();
                channel.isPause = false;
                return;
            }
        }

        PlayBGAClip(_clip);
    }

    public void BGAOnOff(bool _isOn)
    {
        m_isBGAOn = _isOn;
        SetMute(true, !_isOn);
    }

    public void EffectOnOff(bool _isOn)
    {
        m_isEffectOn = _isOn;
        SetMute(false, !_isOn);
    }

    private void SetMute(bool _isBGA, bool _isMute)
    {
        for (int i = 0; i < m_listChannel.Count; i++)
        {
            if (m_listChannel[i].isBGA == _isBGA)
            {
                m_listChannel[i].source.mute = _isMute;
            }
        }
    }

    private void StopChannel(Channel _channel)
    {
        _channel.source.Stop();
        _channel.source.clip = null;
        _channel.isPause = false;
    }

    private Channel GetChannel(bool _isBGA)
    {
        Channel oldest = null;
        int count = 0;
        for (int i = 0; i < m_listChannel.Count; i++)
        {
            Channel channel = m_listChannel[i];
            if (channel.isBGA != _isBGA)
            {
                continue;
            }

            if (channel.IsFree)
            {
                return channel;
            }

            count++;
            if (!_isBGA && (oldest == null || channel.playOrder < oldest.playOrder))
            {
                oldest = channel;
            }
        }

        if (oldest != null && count >= MAX_EFFECT_SOURCES)
        {
            return oldest;
        }

        Channel newChannel = new Channel();
        newChannel.source = gameObject.AddComponent<AudioSource>();
        newChannel.isBGA = _isBGA;
        m_listChannel.Add(newChannel);
        return newChannel;
    }
}
