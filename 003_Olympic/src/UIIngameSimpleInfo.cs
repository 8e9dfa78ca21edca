/*
 * Plays a one-shot info effect by restarting the object's animation, every cached child particle
 * system and two audio clips.
 */
using UnityEngine;

public class UIIngameSimpleInfo : MonoBehaviourObject
{
    public AudioClip audioClip;
    public AudioClip vcAudioClip;



    private ParticleSystem[]    m_effets;
    private bool                m_isAwake;
    

    void Awake()
    {
        // The flag makes the caching run only once, whether Unity or Play calls Awake.
        if (!m_isAwake)
        {
            m_effets    = GetComponentsInChildren<ParticleSystem>();

            m_isAwake   = true;
        }
    }

    public void Play()
    {
        if( !_gameObject.activeSelf)
        {
            SetActive( true );
            // Makes sure the particles are cached if activation did not already run Awake.
            if( !m_isAwake )
                Awake();
        }

        _animation.Stop();
        _animation.Play();

        foreach ( ParticleSystem sys in m_effets )
        {
            sys.Play();
        }

        AudioManager.Instance.PlayAudioClip(audioClip);
        AudioManager.Instance.PlayAudioClip(vcAudioClip);
    }
}
