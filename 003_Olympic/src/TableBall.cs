/*
 * Drives the table ball along timed arcs. Serve and Play set the owner, the hit time and a queue
 * of MovePoint segments through Shot. Update then calls UpdatePosition each frame, which walks the
 * queue by TableGameSystem's clock. It ends the rally through Stop, either when an AI shot goes
 * unanswered or through onEventTargetShot at the player's hit time. Stop plays a won or lose clip
 * and raises onEventStop.
 */
using UnityEngine;
using System.Collections.Generic;

public class TableBall : MonoBehaviourObject
{
	/// <summary>
	/// Set in Awake, so the last TableBall to wake is the one Instance returns.
	/// </summary>
	private static	TableBall		m_instance;

	public float defaultMaxHeight = 1.5f;
	public float readyMaxHeight = 3.0f;

	public float chanceBallSpeed = 3f;		// 스매시 타임

	public GameObject				ballObject 			= null;

	public TableDefaultSpeed		defaultSpeed		= null;
	public TableBallSpeed			ballSpeed			= null;

	public ParticleSystem			hitParticle			= null;
	public TrailRenderer			trailRenderer		= null;

	public Transform				ballStartPosition	= null;
	public Transform				ballEndPositionL	= null;
	public Transform				ballEndPositionR	= null;


	public AudioClip				serveAudioClip		= null;
	public AudioClip[]				shotAudioClip		= null;
	public AudioClip[]				bounceAudioClip		= null;
	public AudioClip[]				wonAudioClip		= null;
	public AudioClip[]				loseAudioClip		= null;

	// 공 움직임 상태
	private bool					m_isPlay			= false;

	private Transform				m_targetPosition	= null;

	/// <summary>
	/// Segments are consumed in order, and Shot always enqueues at least one before play starts, so
	/// Peek in UpdatePosition has data.
	/// </summary>
	private Queue<TableDefine.MovePoint>	m_qMovePointSet	= new Queue<TableDefine.MovePoint>();
	private Vector3					m_startPos			= Vector3.zero;
	private Vector3					m_endPos			= Vector3.zero;
	private Vector3					m_lastPos			= Vector3.zero;
	/// <summary>
	/// The spin axis, from Shot: perpendicular to the horizontal travel direction.
	/// </summary>
	private Vector3					m_right				= Vector3.right;


	// 출발시간 기록
	private float					m_fStartTime		= 0.0f;

	// 맞추는 시간 기록
	private float					m_fHitTime			= 0.0f;

	// 공 시작시간 endTime
	private float					m_fBallStartTime	= 0.0f;

	// 마무리 시간 startTime
	private float					m_fBallEndTime		= 0.0f;

	// 자신이 쳤을 경우 돌아온 횟수
	private int						m_returnCount		= 0;

	public bool	IsSmash			{ get; private set; }									// 강한샷
	public int Owner			{ get; private set; }										// 0 = 나자신, 1 = AI 되돌려줌
	public TableBall.Type ShotType { get; private set; }												// 0 = none, 1 = serve, 2 = shot

	// 내가 쳐야할 턴
	public bool IsHit
	{
		get
		{
			return Owner == 0;
		}
	}

	// 내가 쳐야할 시간
	public float HitTime
	{
		get
		{
			return m_fHitTime;
		}
	}

	public Vector3 StartBallPosition
	{
		get
		{
			return ballStartPosition.position;
		}
	}

	// 공 사운드를 랜덤으로 플레이 시키기 위한 것
	private UniqueNumber m_uniShot;
	private UniqueNumber m_uniBounce;

	public System.Action onEventStop;
	public System.Action<System.Action> onEventTargetShot;
	public System.Action<Vector3> onEventTargetMove;

	void Awake()
	{
		m_instance = this;

		trailRenderer.Clear();
		trailRenderer.enabled = false;

		hitParticle.gameObject.SetActive(false);
	}

	void Start()
	{
		// The shot and bounce arrays must be assigned before Start, since their lengths size the
		// number pickers.
		m_uniShot = new UniqueNumber(0, shotAudioClip.Length);
		m_uniBounce = new UniqueNumber(0, bounceAudioClip.Length);
	}

	void Update()
	{
		if (false == m_isPlay) return;

		UpdatePosition();
	}

	// 공 인스턴스 반환
	public static TableBall Instance
	{
		get
		{
			return m_instance;
		}
	}

	public void Stop()
	{
		m_isPlay = false;
		// SetActive is only called when the object is active, so a second Stop does not toggle it
		// again.
		if (gameObject.activeSelf)
			SetActive(false);

		trailRenderer.Clear();
		trailRenderer.enabled = false;

		// Owner 0 plays a won clip and any other owner a lose clip.
		if (Owner == 0)
		{
			AudioManager.Instance.PlayAudioClip(wonAudioClip[Random.Range(0, wonAudioClip.Length)]);
		}
		else
		{
			AudioManager.Instance.PlayAudioClip(loseAudioClip[Random.Range(0, loseAudioClip.Length)]);
		}

		if (null != onEventStop)
		{
			onEventStop();
		}
	}

	// 샷 날림 : 처음 서브
	public void Serve(Vector3 startPos, int owner, Transform target = null)
	{
		if (false == gameObject.activeSelf)
			SetActive(true);

		// 턴을 실행한 주체 0 = 나, 1 = AI
		Owner = owner;											
		IsSmash = false;
		ShotType = TableBall.Type.Serve;
		m_isPlay = true;

		m_returnCount = 0;

		m_targetPosition = target;

		m_fStartTime = TableGameSystem.Instance.CurrentTime;
		// A serve always lasts 0.5 s. Shot gets the same start and end point, so the ball rises
		// and falls in place unless target pins its x.
		m_fHitTime = m_fStartTime + 0.5f;

		Shot(startPos, startPos, m_fStartTime, m_fHitTime, false);
	}

	// 샷 날림 : 일반 공중에 쌔리기
	public void Play(Vector3 startPos, Vector3 endPos, int owner, bool isChance)
	{
		if (false == gameObject.activeSelf)
			SetActive(true);

		// This is read before ShotType is overwritten, so the first shot after a serve uses the
		// three-segment path and the serve clip.
		bool isServe = ShotType == TableBall.Type.Serve;
		// 턴을 실행한 주체 0 = 나, 1 = AI
		Owner = owner;
		IsSmash = isChance;
		ShotType = TableBall.Type.Shot;
		m_isPlay = true;

		m_fStartTime = TableGameSystem.Instance.CurrentTime;

		m_targetPosition = null;


		CommonDefine.TournamentType type = TableGameSystem.Instance.RankingSystem.TournamentType;
		int round = TableGameSystem.Instance.Round;
		float fSpeed = TableLevelManager.Instance.GetDefaultSpeed(round, type);
		float fAdd = TableLevelManager.Instance.GetAddBallSpeed(m_returnCount, type) - 1f;

		// The flight time is the inverse of the speed. For example, a default speed of 1 and an
		// added speed of 1.5 give fAdd 0.5, so the hit comes 1/1.5 ≈ 0.667 s later; the clamp caps
		// the bonus at +1.
		m_fHitTime = m_fStartTime + ( 1f / ((fSpeed) + Mathf.Clamp01(fAdd)) );

		if (isChance)
		{
			// A chance shot ignores the level speed. With chanceBallSpeed 3 the flight lasts about
			// 0.333 s.
			m_fHitTime = m_fStartTime + (1f / chanceBallSpeed);
		}

		Shot(startPos, endPos, m_fStartTime, m_fHitTime, isServe);

		// 옵저버가 있어야..
		if (Owner == 0 && null != onEventTargetMove)
		{
			// The return count grows only for the player's shots with a move listener attached,
			// and it feeds the added speed of the next shot.
			m_returnCount++;
			onEventTargetMove(endPos);
		}

		trailRenderer.Clear();
		trailRenderer.enabled = true;

		if (false == hitParticle.gameObject.activeSelf)
			hitParticle.gameObject.SetActive(true);

		hitParticle.transform.position = startPos;
		hitParticle.Play();

		if (isServe)
		{
			AudioManager.Instance.PlayAudioClip(serveAudioClip);
		}
		else
		{
			AudioManager.Instance.PlayAudioClip(shotAudioClip[m_uniShot.GetNumber()]);
		}
	}

	// 공을 쌔리기 위한 세팅 변수
	private void Shot(Vector3 startPos, Vector3 endPos, float ballStartTime, float ballEndTime, bool isServe)
	{
		m_lastPos = m_startPos = startPos;

		m_endPos = endPos;

		Vector3 distancePos = (startPos - endPos);

		if (distancePos.magnitude == 0)
		{
			m_right = Vector3.right;
		}
		else
		{
			// The cross product with up gives a horizontal axis across the path, used to spin the
			// ball forward.
			m_right = Vector3.Cross(Vector3.up, endPos - startPos);
		}

		m_fBallStartTime = ballStartTime;
		m_fBallEndTime = ballEndTime;

		float fDifferTime = m_fBallEndTime - m_fBallStartTime;
		
		float halfTime = fDifferTime * 0.5f;
		
		m_qMovePointSet.Clear();

		switch (ShotType)
		{
			case Type.Serve:
			{
				m_qMovePointSet.Enqueue(new TableDefine.MovePoint()
				{
					m_fStartTime = m_fBallStartTime,
					m_fEndTime = m_fBallEndTime,
					m_fStartPosition = 0f,
					m_fEndPosition = 1f,
					m_fMaxHeight = readyMaxHeight * 2f * (fDifferTime / 1f)
				} );
			}
			break;
			default:
			{
				// The return of a serve bounces twice: the segments cover 25%, 40% and 35% of the
				// time, and 0.2, 0.5 and 0.3 of the distance.
				if(isServe)
				{
					m_qMovePointSet.Enqueue(new TableDefine.MovePoint()
					{
						m_fStartTime = m_fBallStartTime,
						m_fEndTime = m_fBallStartTime + fDifferTime * 0.25f,
						m_fStartPosition = 0f,
						m_fEndPosition = 0.2f,
						m_fMaxHeight = defaultMaxHeight * (fDifferTime / 1f)
					});
					m_qMovePointSet.Enqueue(new TableDefine.MovePoint()
					{
						m_fStartTime = m_fBallStartTime + fDifferTime * 0.25f,
						m_fEndTime = m_fBallStartTime + fDifferTime * 0.65f,
						m_fStartPosition = 0.2f,
						m_fEndPosition = 0.7f,
						m_fMaxHeight = defaultMaxHeight * (fDifferTime / 1f)
					});
					m_qMovePointSet.Enqueue(new TableDefine.MovePoint()
					{
						m_fStartTime = m_fBallStartTime + fDifferTime * 0.65f,
						m_fEndTime = m_fBallEndTime,
						m_fStartPosition = 0.7f,
						m_fEndPosition = 1f,
						m_fMaxHeight = defaultMaxHeight * (fDifferTime / 1f)
					});
				}
				else
				{
					// A normal shot uses two equal-time halves whose distance follows a sine: 0 to
					// sin(π/4) ≈ 0.707, then to 1. The ball covers about 71% of the way before its
					// one bounce. Each arc peaks at defaultMaxHeight × duration.
					for(int i = 0; i < 2; i++)
					{
						m_qMovePointSet.Enqueue(new TableDefine.MovePoint() 
						{
							m_fStartTime = m_fBallStartTime + halfTime * i,
							m_fEndTime = m_fBallStartTime + halfTime * (i+1),
							m_fStartPosition = Mathf.Sin(Mathf.PI * 0.5f * (i / 2f)),
							m_fEndPosition = Mathf.Sin(Mathf.PI * 0.5f * ((i + 1) / 2f)),
							m_fMaxHeight = defaultMaxHeight * (fDifferTime / 1f)
						});
					}
				}
			}
			break;
		}
	}

	// 실제 공이 가는 위치값을 반환
	public void GetNextBallPosition(float pos, out Vector3 startPos, out Vector3 endPos)
	{
		// 공 시작 지점
		startPos = ballStartPosition.position;

		Vector3 posR = ballEndPositionR.position;
		Vector3 posL = ballEndPositionL.position;

		// 공 끝지점
		endPos = (posR - posL) * pos + posL;
	}

	// 되돌리기 실행시 귀환 위치 반환
	public Vector3 GetReturnPosition(float pos)
	{
		Vector3 posR = ballStartPosition.position;
		Vector3 posL = ballStartPosition.position;

		posR.x = ballEndPositionR.position.x;
		posL.x = ballEndPositionL.position.x;

		// Keeps the start point's y and z and blends only x between the left and right end
		// markers.
		return (posR - posL) * pos + posL;
	}

	public float Time01(float time)
	{
		// 0 at the ball's start time and 1 at its end time; times beyond them go outside 0 to 1.
		return (time - m_fBallStartTime) / (m_fBallEndTime - m_fBallStartTime);
	}

	// 공의 최종 위치 계산
	private void UpdatePosition()
	{
		TableDefine.MovePoint mp = m_qMovePointSet.Peek();

		// The last segment is never dequeued. After its end time t passes 1, so the ball keeps
		// moving along the line and sin makes the height negative until the rally stops.
		if (m_qMovePointSet.Count > 1)
		{
			// At most one segment is advanced per frame, and each advance plays a bounce clip.
			if (mp.IsOverTime(TableGameSystem.Instance.CurrentTime))
			{
				AudioManager.Instance.PlayAudioClip(bounceAudioClip[m_uniBounce.GetNumber()]);

				m_qMovePointSet.Dequeue();
				mp = m_qMovePointSet.Peek();
			}
		}

		// 자전
		ballObject.transform.localRotation *= Quaternion.AngleAxis(1080f * Time.deltaTime, m_right);

		float f, h;


		mp.GetPoint(TableGameSystem.Instance.CurrentTime, out f, out h);

		// 높이, 방향을 계산
		Vector3 pos = (m_endPos - m_startPos) * f + m_startPos;

		pos.y += h;

		// 타깃 되돌리기	
		if (null != m_targetPosition)
		{
			// A serve aimed at a target follows that transform's x live.
			pos.x = m_targetPosition.position.x;
		}

		_position = pos;

		// An AI shot ends once the clock is more than ballOutTime (0.3 s) past the hit time,
		// meaning the player did not return it.
		if (1 == Owner && TableDefine.IsOut(TableGameSystem.Instance.CurrentTime - m_fHitTime))
		{
			Stop();
		}
		else if (0 == Owner && m_fHitTime <= TableGameSystem.Instance.CurrentTime)
		{
			if (null != onEventTargetShot)
			{
				// For the player's own shot, Stop is handed to the listener, which decides when
				// the rally ends.
				onEventTargetShot(Stop);
			}
			else
			{
				Stop();
			}
		}

		m_lastPos = _position;

	}

	// 공 상황 녹일 상태
	public enum Type
	{
		None = 0,
		Serve = 1,
		Shot,
	};
}
