using UnityEngine;

/// <summary>
/// 안전불감증 로직.
/// </summary>
public class InteractiveClothTimeCrashSafer : MonoBehaviour
{
	public Cloth interactiveCloth;

	IngameUtility.Timer m_wakeup = new IngameUtility.Timer();

	/// <summary>
	/// 재우시겠습니까? 넹
	/// </summary>
	bool m_isStop;
	
	void Awake()
	{
		// in case to unspecified.
		if(interactiveCloth == null) interactiveCloth = GetComponent<Cloth>(); // 순회 방지 (누가 넣어줄 수도 있으니 Get needed)
		
		// Ticks every half second so friction is nudged while the cloth runs.
		m_wakeup.Play(0, 0.5f, 1, true);
	}

	void Update()
	{
		// 권고 사항을 절대 어길 수 없게 만든다.
		if(m_isStop == true && TimeHelper.timeScale > 0)
		{
			Play();
		}
		else if(m_isStop == false && TimeHelper.timeScale == 0)
		{
			Stop ();
		}

		// Only runs while enabled; the tiny random friction change appears to keep the cloth
		// awake.
		if(m_isStop == false && m_wakeup.Update(Time.deltaTime))
		{
			if(interactiveCloth != null)
			{
				interactiveCloth.friction = Random.Range(0.5f,0.51f);
			}
		}
	}
	
	void Play()
	{
		m_isStop = false;
		interactiveCloth.enabled = true;
	}
	
	void Stop()
	{
		m_isStop = true;
		interactiveCloth.enabled = false;
	}
}
