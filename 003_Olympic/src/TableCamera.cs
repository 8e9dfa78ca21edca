/*
 * Runs the table camera. It restores the cached starting pose on Ready, follows a scaled copy of
 * the ball's position during Play, and runs the smash sequence. The smash slows Time.timeScale,
 * fires the smash callback, then eases time back to normal.
 */
using UnityEngine;
using System.Collections;

public class TableCamera : IngameCamera
{
	public TableBackground background = null;			// 백그라운드 컨트롤

	public ParticleSystem 	ptcsSmash;					// 스매싱 파티클

	public AudioClip		audioChance;

	public float			minTimeScale;
	public Vector3			ratioRange;
	public Vector3			moveSpeed;

	private Quaternion		m_rotation			= Quaternion.identity;
	private Vector3			m_position			= Vector3.zero;

	private Vector3			m_followOffset			= Vector3.zero;

	private bool			isPlay		= false;

	void Awake()
	{
		// This pose is cached once and restored on every Ready state.
		m_position = transform.position;
		m_rotation = transform.rotation;
	}


	private System.Action	onEventShot;

	#region MonoBehaviour

	void Start()
	{
		// Registering in Start relies on TableMaingame.Instance already existing.
		TableMaingame.Instance.AddEvent_Begin(GameBase.GameState.Ready, OnReadyGame);
		TableMaingame.Instance.AddEvent_Begin(GameBase.GameState.Play, OnPlayGame);
		TableMaingame.Instance.AddEvent_LateUpdate(GameBase.GameState.Play, OnLateUpdatePlay);
	}

	void OnLateUpdatePlay()
	{
		if(isPlay == false)
			return;

		Vector3 pos = transform.position;
		
		// The ball position is scaled per axis by ratioRange, so each axis can follow fully,
		// partly or not at all.
		pos.x = TableBall.Instance._position.x * ratioRange.x;
		pos.y = TableBall.Instance._position.y * ratioRange.y;
		pos.z = TableBall.Instance._position.z * ratioRange.z;
		
		// Each frame closes a fraction of the gap, deltaTime × moveSpeed. With moveSpeed 5 at 0.02
		// s that is 10%, an exponential catch-up. Time.deltaTime is scaled, so following slows
		// during the smash.
		m_followOffset.x += (pos.x - m_followOffset.x) * Time.deltaTime * moveSpeed.x;
		m_followOffset.y += (pos.y - m_followOffset.y) * Time.deltaTime * moveSpeed.y;
		m_followOffset.z += (pos.z - m_followOffset.z) * Time.deltaTime * moveSpeed.z;
		
		transform.position = m_position + m_followOffset;
	}
	#endregion

	void OnReadyGame()
	{
		m_followOffset	= Vector3.zero;

		transform.position = m_position;
		transform.rotation = m_rotation;

		isPlay		= false;
	}

	void OnPlayGame()
	{
		isPlay = true;
	}

	// 스매싱 실행
	public void Smash(Vector3 target, System.Action onAction)
	{
		AudioManager.Instance.PlayAudioClip(audioChance);

		onEventShot	= onAction;

		ptcsSmash.transform.position = target;

		// The current timeScale is passed in so the coroutine can return to it afterwards.
		StartCoroutine("CoSmash", Time.timeScale);
	}

	// 스매싱 실행
	private IEnumerator CoSmash(float timeScale)
	{
		// The timer ignores time scale, so the slow motion does not stretch its own duration.
		IngameUtility.IgnoreTimeScale timer = new IngameUtility.IgnoreTimeScale();
		timer.Reset();

		background.FeverMode();
		
		if (!ptcsSmash.gameObject.activeSelf)
			ptcsSmash.gameObject.SetActive(true);

		ptcsSmash.transform.position = TableBall.Instance._position;
		
		ptcsSmash.Play();

		do
		{
			timer.Update(1.25f);
			// RunningTime × 60 saturates the clamp early, so the slowdown reaches minTimeScale
			// fast and then holds until RunningTime reaches 1.
			float easeDelta = IngameUtility.easeOutQuint(0f, 1f, Mathf.Clamp01(timer.RunningTime * 60f));
			Time.timeScale = IngameUtility.linear(timeScale, minTimeScale, easeDelta);

			ptcsSmash.transform.position = TableBall.Instance._position;
			yield return null;
		}
		while(timer.RunningTime < 1f);

		// The public minimum is overwritten with the scale actually reached, and the return phase
		// blends from that.
		minTimeScale	= Time.timeScale;
		ptcsSmash.Stop();

		background.DefaultMode();

		// The shot callback runs only after the slow-motion hold, while time is still slowed.
		if (null != onEventShot)
		{
			onEventShot();
		}

		timer.Reset();
		
		do
		{
			timer.Update(3f);
			// The reversed ease bounds make the factor run back from 1 to 0, returning timeScale
			// toward the saved value.
			float easeDelta = IngameUtility.easeOutQuint(1f, 0f, Mathf.Clamp01(timer.RunningTime));
			Time.timeScale = IngameUtility.linear(timeScale, minTimeScale, easeDelta);

			yield return null;
		}
		while(timer.RunningTime < 1f);

		// The saved scale is set exactly at the end, whatever the last eased step produced.
		Time.timeScale = timeScale;
	}
}
