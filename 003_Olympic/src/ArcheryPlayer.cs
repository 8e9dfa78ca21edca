/*
 * Drives the player's bow as a per-frame state machine. m_updateState points at the Holding,
 * Drawing or Aiming method, and Update calls it each frame. m_state records which one has started,
 * so each method's entry block runs once. The main game calls SetUp once, then StartObject and
 * SetHolding for every arrow. Pressing draws the bow, a full draw moves to aiming, and releasing
 * fires and hands the arrow to the follow camera. A 15-second timer runs outside the Shooting and
 * None states and drives the timeout.
 */
using System.Collections;
using UnityEngine;

public class ArcheryPlayer : MonoBehaviourObject
{
	private enum State
	{
		None = -1,
		Holding,
		Drawing,
		Aiming,
		Shooting
	}

	//조준자 UI 카메라.
	public Camera uiCamera;
    public ParticleSystem particle;
	public ArcheryBow bow;

	public AudioClip readyAudio;
	public AudioClip shootAudio;
	public AudioClip audioReload;

	//활쏘기상승효과 독도법.
	public float controlReception;
	//바람세기
	public float windSpeedRatio;
	//바람세기 퍼센테이지
	public float distanceRatio;

	private ArcheryCamera m_standardCamera;
	private ArcheryFollowCamera m_followCamera;

	private delegate void UpdateState();
	private UpdateState m_updateState;

	private Vector3 m_touchPos;
	private State m_state;
	private float m_drawValue;
	private bool m_isPress;

	private float m_outTime;
	private bool m_isTimeOut;

	public System.Action<float> onOutTime;
	public System.Action<bool> onSetCrossHairShow;
	//타임아웃 액션
	public System.Action onActionTimeout;

	private Vector2 m_windSpeed;
	private float m_targetDistance;

	private ArcheryArrow m_arrow;

	public bool IsArrow
	{
		get { return (bow != null) ? bow.IsArrow : false; }
	}

	void Awake()
	{
		m_state = State.None;
		m_updateState = null;
        particle.startSize = 0.5f;
	}

	void Update()
	{
		// Nothing runs until SetUp has supplied both cameras.
		if (m_standardCamera == null || m_followCamera == null || bow == null)
			return;

		if (m_updateState != null)
			m_updateState();
			
		bow.HitPoint = m_standardCamera.HitPoint;

		// Before 15 s the timer reports the time left and uses the elapsed time as bow shake; at 4
		// s it reports 11. After 15 s it reports 0 and raises the timeout.
		if (m_state != State.Shooting && m_state != State.None)
		{
			m_outTime += Time.deltaTime;
			if (m_outTime > 15f)
			{
				if (onOutTime != null)
					onOutTime(0f);
				m_isTimeOut = true;
			}
			else
			{
				bow.ShakePower = m_outTime;
				if (onOutTime != null)
					onOutTime(15f - m_outTime);
			}
		}
		
		if (m_state == State.Aiming)
		{
			// The anchor is reset on a new press or on the first aiming frame. While the press is
			// held, the offset from the anchor moves the camera on every frame, so the size of the
			// drag sets how fast the aim moves.
			if (InputHelper.IsPressed == true || m_isPress == false)
			{
				m_touchPos = InputHelper.TouchPos;
				m_isPress = true;
			}
			else if(InputHelper.IsPress == true)
			{
				if (Camera.main != null)
				{
					Vector3 newPos = Camera.main.ScreenToViewportPoint(InputHelper.TouchPos - m_touchPos) * controlReception;
					newPos.z = 0f;
					m_standardCamera.Move(newPos * ArcheryTimer.Instance.DeltaTime * 60f * 4f, 1.5f);
				}
				bow.Drawing(m_drawValue);
			}
		}
		else
		{
			// Clearing the flag outside aiming makes the next aim start from a fresh anchor.
			m_isPress = false;
		}
	}

	public void SetUp(ArcheryCamera standardCam, ArcheryFollowCamera followCam)
	{
		m_standardCamera = standardCam;
		m_followCamera = followCam;
	}

	public void StartObject(ArcheryArrow arrow, Vector2 windSpeed ,float targetDistance)
	{
		// onSetCrossHairShow is called without a null check, so it must be assigned first, as
		// OnReadyGame does.
		onSetCrossHairShow(false);
		//바람세기.
		m_windSpeed = windSpeed;
		m_targetDistance = targetDistance;
		m_arrow = arrow;
	}

	/// <summary>
	/// Resets the timer to the full 15 s, mounts the arrow and returns to Holding.
	/// </summary>
	public void SetHolding()
	{
		if (onOutTime != null)
			onOutTime(15f);
		AudioManager.Instance.PlayAudioClip(audioReload);
		//화살을 쏘면 다시 장전을 이곳에서 한다. 장전준비상태 해제.
		bow.MountArrow(m_arrow);
		//게이지 초기화.
		m_outTime = 0f;
		m_isTimeOut = false;
		
		m_updateState = new UpdateState(UpdateHolding);
	}
	
	public void UpdateHolding()
	{
		if (m_state != State.Holding)
		{
			if (readyAudio != null && readyAudio.isReadyToPlay == true)
				AudioManager.Instance.StopAudioClip(readyAudio);

			m_state = State.Holding;
			m_drawValue = 0f;
		}

		bow.Holding();
		//활을 준비한 상태에서 화면을 누르면 조준상태로 진행한다.
		if(ArcheryGameSystem.Instance.IsPlaying == true && InputHelper.IsPressed)
		{
            //UI 플레이사운드 컴포넌트가 포함된 버튼 터치 시 조준 상태로 넘어가지 않도록 처리
            int mask = 1 << LayerMask.NameToLayer("GUI");
            Ray ray = uiCamera.ScreenPointToRay(InputHelper.TouchPos);
            if (IngameUtility.RaycastAllComponent2D<UIPlaySound>(ray, 10000.0f, mask)) return;

            onSetCrossHairShow(true);
            m_updateState = new UpdateState(UpdateDrawing);
		}

		//타임아웃이면 게임 종료.
		if (m_isTimeOut == true)
		{
			m_updateState = null;
			if(onActionTimeout != null)
				onActionTimeout();

			if (ArcheryGameSystem.Instance.IsMaxFever == true)
				ArcheryGameSystem.Instance.feverSystem.ClearFeverGauge();
			ArcheryGameSystem.Instance.PlayResultScore(bow.StopObject);

		}
	}

	public void UpdateDrawing()
	{
		if (m_state != State.Drawing)
		{
			if (readyAudio != null)
				AudioManager.Instance.PlayAudioClip(readyAudio);

			m_state = State.Drawing;
			m_drawValue = 0f;
		}
		
		// Releasing during the draw cancels it and returns to Holding.
		if (InputHelper.IsPress == false)
		{
			//화면을 누르지 않으니까 조준상태를 해제.
			onSetCrossHairShow(false);
			m_updateState = new UpdateState(UpdateHolding);
			bow.Drawing(0);
			
			m_standardCamera.ZoomOut();
		}
		else
		{
			// The draw grows by 15 per second of ArcheryTimer time. The state moves to Aiming when
			// bow.Drawing reports the draw as complete.
			m_drawValue += ArcheryTimer.Instance.DeltaTime * 15f;
			if (bow.Drawing(m_drawValue) == true)
			{
				m_updateState = new UpdateState(UpdateAiming);
			}
			m_standardCamera.ZoomIn(bow.Bending);
		}
	}

	public void UpdateAiming()
	{
		if (m_state != State.Aiming)
		{
			m_state = State.Aiming;
			ArcheryGameSystem.Instance.ZoomIn = true;
		}

		// Releasing the press or running out of time fires the arrow.
		if (InputHelper.IsPress == false || m_isTimeOut == true)
		{
			//피버 상태일때 조준선을 내리면 게이지 중단
			if (ArcheryGameSystem.Instance.IsMaxFever == true)
				ArcheryGameSystem.Instance.feverSystem.ClearFeverGauge();

			onSetCrossHairShow(false);
			m_updateState = null;
			m_state = State.Shooting;
			ArcheryGameSystem.Instance.ZoomIn = false;
			m_standardCamera.Shot();
			m_followCamera.StartObject(m_standardCamera, bow.Arrow);
			m_standardCamera.ZoomOut();
			if (readyAudio != null && AudioManager.Instance.IsPlaying(readyAudio) == true)
				AudioManager.Instance.StopAudioClip(readyAudio);

			if (shootAudio != null)
				AudioManager.Instance.PlayAudioClip(shootAudio);

			//화살 움직임시키기.
			Vector2 windSpeed = m_windSpeed * windSpeedRatio * (m_targetDistance * distanceRatio);
			bow.Shooting(m_standardCamera.HitPoint, windSpeed);

            // The particle is placed halfway between the bow's start position and its minimum draw
            // point.
            particle.transform.position = bow.StartPosition + (bow.MinDrawRange - bow.StartPosition) * 0.5f;
            particle.Play();
        }
	}

	private IEnumerator DelayNextRound()
	{
		yield return new WaitForSeconds(0.1f);
		ArcheryGameSystem.Instance.NextCount = true;
	}
}
