using UnityEngine;

/// <summary>
/// NGUI 버튼 표시 파티클 예시 스크립트
/// </summary>
[AddComponentMenu("GALNEVEX/UTIL/NGUI Button Particle")]
public class NGUIButtonParticle : MonoBehaviour
{
    public ParticleSystem[] particles;      // 실행시킬 파티클 시스템 객체
    public float delayTime;                 // 클릭 후 딜레이 타임

    private float m_fPlayTime;              // 파티클을 실행할 시간 저장 변수

    void Start()
    {
        UIEventListener.Get(gameObject).onClick += Play;
    }

    void Update()
    {
        // Zero means nothing is pending. A second click before playback restarts the delay instead
        // of queueing another play.
        if (m_fPlayTime > 0)
        {
            if (TimeHelper.time >= m_fPlayTime)
            {
                PlayParticles();
                m_fPlayTime = 0;
            }
        }
    }

    void Play(GameObject go)
    {
        // e.g. a click at time 10.0 with delayTime 0.5 plays the particles on the first frame at
        // or after 10.5.
        m_fPlayTime = TimeHelper.time + delayTime;
    }

    void PlayParticles()
    {
        if (particles != null)
        {
            foreach(ParticleSystem pr in particles)
            {
                pr.Play();
            }
        }
    }
}
