using UnityEngine;

/// <summary>
/// 일정 시간마다 시작을 하거나 특정시간이 체크되었을때 실행할수 있는 타이머
/// </summary>
public class Timer : MonoBehaviourObject
{
	public float curTime = 0.0f;
	public float endTime = 1.0f;
	public float speed = 1.0f;
	public float delayTime = 0.0f;
	public bool isLoop = false;
	
	
	public System.Action onEventEnd;

	bool m_isPlay = false;

	public void Play()
	{
		Play(curTime, endTime, delayTime, speed, isLoop);
	}

	public void Play(float _initTime, float _endTime, float _delayTime = 0.0f, float _speed = 1.0f, bool _isLoop = false)
	{
		m_isPlay = true;
		
		curTime = _initTime;
		endTime = _endTime;
		delayTime = _delayTime;
		speed = _speed;
		isLoop = _isLoop;
	}

	/// <summary>
	/// Runs from _initTime to _endTime at _speed per second, without delay.
	/// </summary>
	public void Play(float _initTime, float _endTime, float _speed, bool _isLoop)
	{
		Play(_initTime, _endTime, 0.0f, _speed, _isLoop);
	}

	/// <summary>
	/// Resets curTime only; the delayTime of an earlier run is not restored.
	/// </summary>
	public void Stop()
	{ 
		m_isPlay = false;
		
		curTime = 0.0f;
	}

	private void Update()
	{
		Update(Time.deltaTime);
	}

	/// <summary>
	/// Advances by deltaTime; true on the step that reaches endTime.
	/// </summary>
	public bool Update(float deltaTime)
	{
		if (!m_isPlay)
			return false;

		// 딜레이 타임을 먼저 체크
		if (0.0f != delayTime)
		{
			delayTime -= deltaTime;
			// 딜레이 타임 오버되면 초기화
			if (delayTime <= 0.0f)
			{
				delayTime = 0.0f;
			}
			return false;
		}
		
		curTime += deltaTime * speed;

		if (curTime >= endTime)
		{
			if (isLoop)
				curTime -= endTime;
			else
				m_isPlay = false;
			
			if (null != onEventEnd)
				onEventEnd();

			return true;
		}

		return false;
	}

	/// <summary>
	/// Value
	/// </summary>
	public float Value
	{
		get
		{
			return curTime;
		}
	}

	/// <summary>
	/// End Value 0~1
	/// </summary>
	public float Value01
	{
		get
		{
			// endTime must be nonzero for this ratio.
			return curTime / endTime;
		}
	}

	/// <summary>
	/// IsPlay
	/// </summary>
	public bool IsPlay
	{
		get
		{
			return m_isPlay;
		}
	}
}
