/*
 * Moves the hoop stand's two parts with iTween: a vertical moving object and a sideways ring.
 * Awake records their base local positions, derives top, bottom, left and right targets, and
 * queues scheduled animation events. Start launches event 0 and plays its sound. SetITween stops
 * both tweens, then starts moves chosen by the event index, and its event move calls
 * OnCompleteHoopStand when done. That callback starts ping-pong loops for the current event index.
 * At max fever both parts return to their base positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public partial class BasketBallHoopStand : MonoBehaviourObject {
	/// <summary>
	/// Moved vertically between m_topPosition and m_bottomPosition.
	/// </summary>
	public GameObject moveObject;
	public GameObject ringObject;

	public AudioClip moveStartAudioClip;

	private float defaultRingHeight;
	private bool m_isFever = false;

	private int m_iAnimationEventIndex = 0;

	private int m_iCurrentEventIndex = 0;
	
	int[] levelType = new int[] { 0, 3 };
	float[] levelSpeed = new float[] { 
		1, 
		0.75f,
		0.5f,
		0.25f
	};

	float[] levelDelay = new float[] {
		2.5f, 
		5.0f, 
		10.0f 
	};

	//장중 기본 이벤트 애니메이션 위치값
	Vector3 m_baseMoveObject = Vector3.zero, m_topPosition = Vector3.zero, m_bottomPosition = Vector3.zero;
	Vector3 m_baseRingObject = Vector3.zero, m_leftPosition = Vector3.zero, m_rightPosition = Vector3.zero;

	/// <summary>
	/// Kept in insertion order; a position in this list is the index that selects the branch in
	/// SetITween and OnCompleteHoopStand.
	/// </summary>
	List<AnimEvent> m_vAnimationEvents = new List<AnimEvent>();

	private float m_prevScale, m_prevHeight;

	/// <summary>
	/// Game time when the current phase ends: ten seconds after Start, or the remaining fever time
	/// after StartFeverEvent.
	/// </summary>
	private float m_fCustomAnimationEndTime = 0f;

	/// <summary>
	/// One scheduled move: target object, start time in seconds, iTween speed, destination, easing,
	/// loop mode and an optional sound.
	/// </summary>
	class AnimEvent
	{
		public GameObject targetObject;
		public float time;
		public float speed;
		public Vector3 targetPosition;
		public iTween.EaseType easeType;
		public iTween.LoopType loopType;
		public AudioClip audioClip;
	}


	/// <summary>
	/// A value of -1 means unset; SetITween seeds it from the first event it receives.
	/// </summary>
	private float m_prevSpeed = -1;
	void Awake()
	{
		//초기 포지션 기억
		m_baseMoveObject = moveObject.transform.localPosition;
		m_baseRingObject = ringObject.transform.localPosition;

		m_topPosition = m_baseMoveObject;
		// Bottom is 1.2 units below the base; left is +1 on local x from the ring's base and right
		// is -1.
		m_bottomPosition = m_baseMoveObject + new Vector3(0, -1.2f, 0);
		m_leftPosition = ringObject.transform.localPosition + new Vector3(1, 0, 0);
		m_rightPosition = ringObject.transform.localPosition + new Vector3(-1, 0, 0);


		//장중 기본 이벤트 애니메이션 생성
		AddAnimationEvent(moveObject, 0, 1, m_topPosition, iTween.EaseType.easeInOutSine, iTween.LoopType.none, null);		//0초에 이동 대상 오브젝트를 탑으로 이동
		AddAnimationEvent(moveObject, 20, .5f, m_bottomPosition, iTween.EaseType.easeInOutSine, iTween.LoopType.none, moveStartAudioClip);		//20초에 이동 대상 오브젝트를 바텀으로 이동
		AddAnimationEvent(moveObject, 30, .5f, m_bottomPosition, iTween.EaseType.easeInOutSine, iTween.LoopType.none, moveStartAudioClip);
		// These left targets are replaced in SetITween by right or left, depending on the ring's
		// current side.
		AddAnimationEvent(ringObject, 40, .25f, m_leftPosition, iTween.EaseType.easeInOutSine, iTween.LoopType.none, moveStartAudioClip);
		AddAnimationEvent(ringObject, 50, .5f, m_leftPosition, iTween.EaseType.easeInOutSine, iTween.LoopType.none, moveStartAudioClip);

		//초기 스케일과 높이 값 기억
		m_prevScale = 1;
		defaultRingHeight = m_baseRingObject.y;
		m_prevHeight = defaultRingHeight;

		//초기 인덱스는 0으로
		m_iAnimationEventIndex = 0;
	}

	void Start()
	{
		BasketBallMainGame.Instance.AddEvent_Update(GameBase.GameState.Play, OnUpdate);

		float time = BasketBallGameSystem.Instance.CurrentTime;
		float min = 10.0f;
		m_fCustomAnimationEndTime = time + min;

		m_iAnimationEventIndex = 0;

		AnimEvent _event = m_vAnimationEvents[m_iAnimationEventIndex];
		// Overwrites the stored speed with 1 for the opening move.
		_event.speed = 1;
		SetITween(m_iAnimationEventIndex, _event);
		AudioManager.Instance.PlayAudioClip(_event.audioClip);

		m_iCurrentEventIndex = m_iAnimationEventIndex;
	}

	public void StartFeverEvent() {
		// Repeated fever starts are ignored until FinishFeverEvent clears the flag.
		if( m_isFever ) {
			return;
		}

		m_fCustomAnimationEndTime = BasketBallGameSystem.Instance.CurrentTime + BasketBallGameSystem.Instance.FeverRemainTime;

		// Both tweens are stopped before the returns at speed 10, which pass no completion
		// callback, so OnCompleteHoopStand does not fire.
		iTween.Stop( moveObject );
		iTween.Stop( ringObject );
		iTween.MoveTo( moveObject, SetHashTable( m_topPosition, 10.0f, iTween.EaseType.easeOutSine, iTween.LoopType.none, false, false ) );
		iTween.MoveTo( ringObject, SetHashTable( m_baseRingObject, 10.0f, iTween.EaseType.easeOutSine, iTween.LoopType.none, false, false ) );
		m_isFever = true;
	}

	public void FinishFeverEvent() {
		m_isFever = false;
	}

	private void AddAnimationEvent(GameObject targetObject, float time, float speed, Vector3 position, iTween.EaseType easeType, iTween.LoopType loopType, AudioClip audioClip) {
		AnimEvent _event = new AnimEvent();
		_event.targetObject = targetObject;
		_event.time = time;
		_event.speed = speed;
		_event.easeType = easeType;
		_event.loopType = loopType;

		_event.audioClip = audioClip;
		_event.targetPosition = position;
		m_vAnimationEvents.Add( _event );
	}

	private void SetITween(int index, AnimEvent _event) {
		iTween.Stop(moveObject);
		iTween.Stop(ringObject);

		if( m_prevSpeed < 0 ) {
			m_prevSpeed = _event.speed;
		}

		bool isDelay = false;
		switch( index ) {
		case 0:
		case 1:
		case 2:
			iTween.MoveTo( ringObject, SetHashTable( m_baseRingObject, 10.0f, iTween.EaseType.easeOutSine, iTween.LoopType.none, false, false ) );
			m_prevSpeed = _event.speed;
			break;
		case 3:
		case 4:
			if( index == 3 ) {
				m_prevSpeed = _event.speed;
			}

			iTween.Stop(moveObject);
			iTween.MoveTo(moveObject, SetHashTable(m_topPosition, 3.0f, iTween.EaseType.easeOutSine, iTween.LoopType.none, false, false));

			// A ring at positive local x, or with zero x scale, goes to m_rightPosition (base x -
			// 1); otherwise it goes to m_leftPosition (base x + 1).
			_event.targetPosition = CalcRingPosition() >= 0 ? m_rightPosition : m_leftPosition;
			isDelay = true;
			break;
		}

		// The speed comes from m_prevSpeed, so event 4 moves at the speed left by the previous
		// call, e.g. 0.25 from event 3 rather than its own 0.5.
		iTween.MoveTo( _event.targetObject, SetHashTable( _event.targetPosition, m_prevSpeed, _event.easeType, _event.loopType, isDelay: isDelay) );

		m_prevSpeed = _event.speed;
	}

	/// <summary>
	/// Builds MoveTo arguments in local space. A speed of 0 adds no speed key, and isComplete
	/// registers OnCompleteHoopStand on this object.
	/// </summary>
	private Hashtable SetHashTable(Vector3 targetPosition, float speed, iTween.EaseType easeType, iTween.LoopType loopType, bool isComplete = true, bool isDelay = false) {
		Hashtable hash = new Hashtable();
		hash.Add("islocal", true);
		hash.Add("position", targetPosition);
		hash.Add("easetype", easeType);
		hash.Add("looptype", loopType);
		if (speed != 0)
		{
			hash.Add("speed", speed);
		}

		if (isComplete) {
			hash.Add("oncompletetarget", gameObject);
			hash.Add("oncomplete", "OnCompleteHoopStand");
		}
		return hash;
	}

	/// <summary>
	/// Invoked by iTween after an event move. Event 2 then ping-pongs the moving object toward the
	/// top. Events 3 and 4 ping-pong the ring toward the side opposite its position. Both loops use
	/// the event's own speed.
	/// </summary>
	public void OnCompleteHoopStand()
    {
		AnimEvent _event = m_vAnimationEvents[m_iCurrentEventIndex];
		switch ( m_iCurrentEventIndex )
        {
			case 2:
				iTween.Stop(moveObject);
				iTween.MoveTo(moveObject, SetHashTable(m_topPosition, _event.speed, iTween.EaseType.easeInOutSine, iTween.LoopType.pingPong, false, true));
				break;

			case 3:
			case 4:
				Vector3 targetPosition = CalcRingPosition() >= 0 ? m_rightPosition : m_leftPosition;
				iTween.Stop(ringObject);
				iTween.MoveTo(ringObject, SetHashTable(targetPosition, _event.speed, iTween.EaseType.easeInOutSine, iTween.LoopType.pingPong, false, true));
				break;
		}
	}

	/// <summary>
	/// Returns 0 for a missing ring or zero x scale, 1 for positive local x, and -1 otherwise, e.g.
	/// x = 0 gives -1.
	/// </summary>
	private int CalcRingPosition() {
		if (null != ringObject) {
			if (ringObject.transform.localScale.x == 0) {
				return 0;
			} else if (ringObject.transform.localPosition.x > 0) {
				return 1;
			} else {
				return -1;
			}
		} else {
			return 0;
		}
	}
}
