using UnityEngine;

/// <summary>
/// A balloon that shows at a given spot and hides itself once m_Collision is set and the pop
/// particles have finished.
/// </summary>
public class BalloonBase : MonoBehaviourObject
{
    //기본정보.
    private float m_Timer;                  //타이머.
    public bool m_Collision;                //충돌체크변수.

    //애니매이션정보.

    public Animation m_Animation;           //애니매이션.

    public ParticleSystem m_Particle;       //파티클.

    public GameObject m_Mesh;               //메쉬정보.

    public AudioClip m_BombSound;

    public AudioClip m_BonusVoiceSound;

    void Awake()//컴포넌트생성시.
    {
        this.m_Collision = false;    //충돌상태해제.
    }
    //매프레임마다 수행하는함수.
    void Update()
    {
        // While the balloon is not yet hit, it counts up time; after a hit it waits for the
        // particles to finish before hiding.
        if (!this.m_Collision)//충돌체크변수가 false일때(즉 아직 충돌이 체크되어지지 않았을때 실행)
        {
            this.m_Timer += Time.deltaTime;//타이머에 체크시간을 적용시킨다.

            if (m_Animation.isPlaying)// 애니메이션이 재생중이면
            {
                m_Animation.Play();			// 애니메이션 재생
            }
        }
        else if (!this.m_Particle.isPlaying)//충돌체크변수가 false가 아니고 파티클효과가 재생중이지 않을때 실행.(즉. 충돌체크후 파티클효과가 끝났으면).
        {
            // Hide is called only once the particle has stopped, so the pop effect is never cut
            // off.
            this.Hide();//객체를 비활성화.
        }
    }

    //아이템 객체 출력.
    public void Show(Vector3 _StartPosition)
    {
        // Calling Show while the balloon is already visible does nothing, so it keeps its current
        // position.
        if (!this.gameObject.activeSelf)//오브젝트가 비활성화(객체가 보여지고 있지 않을때) 실행
        {
            this.gameObject.SetActive(true);//오브젝트를 활성화

            m_Animation.Play();		//애니매이션 실행

            _position = _StartPosition;//위치정보 적용
            this.m_Collision = false;//충돌상태해제.
        }
    }

    //오브젝트 비활성화 함수.
    public void Hide()
    {
        // Timer and animation are reset only on a real hide, so calling Hide twice is harmless.
        if (this.gameObject.activeSelf == true)//객체가 활성화(객체가 보여지는 상태)되어 있을때 실행.
        {
            this.gameObject.SetActive(false);//오브젝트를 비활성화.
            this.m_Timer = 0;//시간을 0으로 초기화.

            m_Animation.Stop();		//애니매이션 중지
        }
    }
}
