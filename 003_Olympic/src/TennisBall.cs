using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The tennis ball, the counterpart of TableBall. A toss flies as a thrown body under gravity; a
/// shot flies the three-point Catmull-Rom arc a TennisEnemy hands it, in flightTime / speed seconds,
/// lands on its last point and then hops on in the same direction, each hop bounceRate times the one
/// before. The ball judges the point: a shot landing outside the receiver's court half (its near,
/// far and shot areas; the service area for a serve) is out and wins the point for the receiver; a
/// ball that bounces a second time wins it for its hitter. The point ends stopDelay seconds after
/// the ball dies, with Owner set to the winner. It moves on scaled time, so a pause and the smash
/// slow motion hold it.
/// </summary>
public class TennisBall : MonoBehaviourObject
{
	private enum Phase
	{
		None,
		Toss,
		Flight,
		Hop,
	}

	/// <summary>
	/// Set in Awake; the last TennisBall to wake becomes Instance.
	/// </summary>
	private static TennisBall m_instance;

	public GameObject ballObject = null;			// the model, spun in flight (optional)
	public TrailRenderer trailRenderer = null;		// optional

	public AudioClip[] shotAudioClip = null;
	public AudioClip[] bounceAudioClip = null;

	public float gravity = 9.8f;					// pulls the toss down
	public float flightTime = 1.5f;					// seconds of a shot's arc at speed 1
	public float bounceRate = 0.5f;					// a hop keeps this share of the time, length and height before it
	public float stopDelay = 1f;					// seconds from the ball's death to the end of the point

	private Phase m_phase = Phase.None;
	private float m_time;							// seconds into the current toss, arc or hop

	private Vector3 m_tossStart;
	private Vector3 m_tossVelocity;

	private Vector3[] m_points = new Vector3[3];
	private TennisCourtInformation.AreaInfomation m_targetArea;
	private float m_flightDuration;
	private bool m_isTossed;						// the next shot is the serve

	private Vector3 m_hopStart;
	private Vector3 m_hopEnd;
	private float m_hopHeight;
	private float m_hopDuration;
	private int m_bounceCount;

	private float m_netSide;						// side of the net the shot started from
	private bool m_isDead;
	private float m_deadTime;

	private List<Vector3> m_contectRecord = new List<Vector3>();

	public Action onEventStop;
	public Action<TennisDefine.CourtType> onEventOut;

	public static TennisBall Instance
	{
		get { return m_instance; }
	}

	/// <summary>
	/// The last hitter; when the point ends, the side that won it.
	/// </summary>
	public TennisEnemy Owner { get; set; }

	public bool IsPlay { get; private set; }			// the ball is live (tossed or hit, not dead)
	public bool IsReturn { get; private set; }			// a live shot the receiver may go for
	public bool IsNetOver { get; private set; }			// the shot has crossed the net
	public bool IsOut { get; private set; }				// the shot lands outside the receiver's court
	public bool IsSmash { get; private set; }
	public bool IsServe { get; set; }					// the server's toss is in the air (set by TennisEnemy)
	public bool IsShot { get; set; }					// a shot was played and the receiver has not set off yet
	public bool CantReturn { get; set; }
	public bool IsCheckTarget { get; set; }				// the first bounce is checked against TennisTarget

	/// <summary>
	/// The ground points of the current shot: its landing point and the bounce after it, where the
	/// ball dies. The receiver runs to the first one inside its move area.
	/// </summary>
	public List<Vector3> ContectRecord
	{
		get { return m_contectRecord; }
	}

	void Awake()
	{
		m_instance = this;
	}

	void Update()
	{
		if (m_phase == Phase.None && false == m_isDead)
			return;

		float deltaTime = Time.deltaTime;
		m_time += deltaTime;

		switch (m_phase)
		{
			case Phase.Toss:
				UpdateToss();
				break;

			case Phase.Flight:
				UpdateFlight();
				break;

			case Phase.Hop:
				UpdateHop();
				break;
		}

		if (null != ballObject && m_phase != Phase.None)
		{
			ballObject.transform.localRotation *= Quaternion.AngleAxis(1080f * deltaTime, Vector3.right);
		}

		if (m_isDead)
		{
			m_deadTime += deltaTime;
			if (m_deadTime >= stopDelay)
			{
				m_isDead = false;
				Stop();
			}
		}
	}

	public void Reset()
	{
		m_phase = Phase.None;
		m_time = 0f;
		m_isTossed = false;
		m_isDead = false;
		m_bounceCount = 0;
		m_contectRecord.Clear();

		IsPlay = false;
		IsReturn = false;
		IsNetOver = false;
		IsOut = false;
		IsSmash = false;
		IsServe = false;
		IsShot = false;
		CantReturn = false;
		IsCheckTarget = false;

		if (null != trailRenderer)
		{
			trailRenderer.Clear();
			trailRenderer.enabled = false;
		}
	}

	/// <summary>
	/// The toss: thrown from pos with velocity, under gravity, once Play is called.
	/// </summary>
	public void Settings(Vector3 pos, Vector3 velocity)
	{
		m_phase = Phase.None;
		m_tossStart = pos;
		m_tossVelocity = velocity;
		m_targetArea = null;
	}

	/// <summary>
	/// A shot along catmullrom (start, top, landing point) into targetArea, the receiver's court, at
	/// speed (1 = flightTime seconds), once Play is called. rotDegree, the launch angle off the
	/// hitter's facing, is not needed: the points give the direction.
	/// </summary>
	public void Settings(Vector3[] catmullrom, float rotDegree, TennisCourtInformation.AreaInfomation targetArea, float speed)
	{
		m_phase = Phase.None;
		m_points[0] = catmullrom[0];
		m_points[1] = catmullrom[1];
		m_points[2] = catmullrom[2];
		m_targetArea = targetArea;
		m_flightDuration = flightTime / Mathf.Max(speed, 0.01f);
	}

	/// <summary>
	/// Starts what the last Settings set: the toss when isShot is false, else the shot.
	/// </summary>
	public void Play(bool isSmash, bool isShot)
	{
		if (false == _activeSelf)
			SetActive(true);

		m_time = 0f;
		m_isDead = false;
		m_bounceCount = 0;
		m_contectRecord.Clear();

		IsPlay = true;
		IsSmash = isSmash;
		IsShot = isShot;
		IsNetOver = false;
		IsOut = false;

		if (false == isShot || null == m_targetArea)
		{
			// The toss: nobody can return it, and the shot that follows is the serve.
			m_phase = Phase.Toss;
			m_isTossed = true;
			IsReturn = false;
			_position = m_tossStart;
			return;
		}

		bool isServe = m_isTossed;
		m_isTossed = false;
		m_phase = Phase.Flight;

		// The serve must land in the service area, any other shot in the court half.
		Vector3 landing = m_points[2];
		IsOut = isServe ? false == IsInArea(m_targetArea.serve, landing)
			: false == (IsInArea(m_targetArea.near, landing) || IsInArea(m_targetArea.far, landing) || IsInArea(m_targetArea.shot, landing));

		// The landing point and the next bounce, where the ball dies unless it is returned.
		Vector3 length = (m_points[2] - m_points[0]).GetXZ();
		m_contectRecord.Add(landing);
		m_contectRecord.Add(landing + length * bounceRate);

		m_netSide = GetNetSide(m_points[0]);
		IsReturn = true;
		_position = m_points[0];

		if (null != trailRenderer)
		{
			trailRenderer.Clear();
			trailRenderer.enabled = true;
		}

		PlayRandomClip(shotAudioClip);
	}

	private void UpdateToss()
	{
		Vector3 pos = m_tossStart + m_tossVelocity * m_time + Vector3.down * (0.5f * gravity * m_time * m_time);

		// A toss that is never hit comes to rest on the ground.
		if (pos.y <= 0f && m_time > 0f)
		{
			pos.y = 0f;
			m_phase = Phase.None;
		}

		_position = pos;
	}

	private void UpdateFlight()
	{
		float u = m_time / m_flightDuration;
		if (u >= 1f)
		{
			_position = m_points[2];
			Land();
			return;
		}

		Vector3 pos;
		if (u < 0.5f)
			pos = CatmullRom(u * 2f, m_points[0] * 2f - m_points[1], m_points[0], m_points[1], m_points[2]);
		else
			pos = CatmullRom(u * 2f - 1f, m_points[0], m_points[1], m_points[2], m_points[2] * 2f - m_points[1]);

		pos.y = Mathf.Max(pos.y, m_points[2].y);
		_position = pos;

		if (false == IsNetOver && GetNetSide(pos) * m_netSide < 0f)
		{
			IsNetOver = true;
		}
	}

	/// <summary>
	/// The first bounce, on the arc's landing point.
	/// </summary>
	private void Land()
	{
		m_bounceCount = 1;
		PlayRandomClip(bounceAudioClip);

		if (IsCheckTarget && false == IsOut)
		{
			TennisTarget.Instance.Hit(m_points[2]);
		}

		// The first hop carries on at the arc's pace, bounceRate of its time, length and height.
		m_hopStart = m_points[2];
		m_hopEnd = m_contectRecord[1];
		m_hopDuration = m_flightDuration * bounceRate;
		m_hopHeight = Mathf.Max(m_points[1].y - m_points[2].y, 0f) * bounceRate;
		m_phase = Phase.Hop;
		m_time = 0f;

		if (IsOut)
		{
			// Out: the receiver wins the point.
			TennisEnemy receiver = GetReceiver();
			if (null != receiver)
			{
				Owner = receiver;
			}

			Die();

			if (null != onEventOut && null != Owner)
			{
				onEventOut(Owner.courtType);
			}
		}
	}

	private void UpdateHop()
	{
		float f = m_time / m_hopDuration;
		if (f >= 1f)
		{
			_position = m_hopEnd;
			Bounce();
			return;
		}

		Vector3 pos = Vector3.Lerp(m_hopStart, m_hopEnd, f);
		pos.y += 4f * m_hopHeight * f * (1f - f);
		_position = pos;
	}

	/// <summary>
	/// A bounce after the first. The second bounce of a live ball ends the rally for its hitter.
	/// </summary>
	private void Bounce()
	{
		++m_bounceCount;
		PlayRandomClip(bounceAudioClip);

		if (IsPlay && m_bounceCount >= 2)
		{
			Die();
		}

		// The ball hops on, smaller each time, until it rests.
		Vector3 step = (m_hopEnd - m_hopStart) * bounceRate;
		m_hopStart = m_hopEnd;
		m_hopEnd = m_hopStart + step;
		m_hopDuration *= bounceRate;
		m_hopHeight *= bounceRate;
		m_time = 0f;

		if (m_hopDuration < 0.05f)
		{
			m_phase = Phase.None;
		}
	}

	/// <summary>
	/// The point is decided: Owner is its winner. The end comes stopDelay later.
	/// </summary>
	private void Die()
	{
		IsPlay = false;
		IsReturn = false;

		m_isDead = true;
		m_deadTime = 0f;
	}

	private void Stop()
	{
		m_phase = Phase.None;

		if (null != trailRenderer)
		{
			trailRenderer.Clear();
			trailRenderer.enabled = false;
		}

		if (null != onEventStop)
		{
			onEventStop();
		}
	}

	private TennisEnemy GetReceiver()
	{
		if (null == Owner)
			return null;

		TennisEnemy[] enemies = FindObjectsOfType<TennisEnemy>();
		for (int i = 0; i < enemies.Length; ++i)
		{
			if (enemies[i].courtType != Owner.courtType)
				return enemies[i];
		}

		return null;
	}

	private static bool IsInArea(TennisArea area, Vector3 pos)
	{
		if (null == area)
			return false;

		return area.Intersect(new Ray(pos.GetXZ() + Vector3.up * 0.5f, Vector3.down));
	}

	/// <summary>
	/// Which side of the net line pos is on: positive on one side, negative on the other.
	/// </summary>
	private static float GetNetSide(Vector3 pos)
	{
		TennisCourtInformation court = TennisCourtInformation.Instance;
		Vector3 net0 = court.netPoints[0].position.GetXZ();
		Vector3 net1 = court.netPoints[1].position.GetXZ();

		return Vector3.Cross(net1 - net0, pos.GetXZ() - net0).y;
	}

	private static Vector3 CatmullRom(float x, Vector3 v0, Vector3 v1, Vector3 v2, Vector3 v3)
	{
		return new Vector3(
			TennisMath.CatmullRomSpline(x, v0.x, v1.x, v2.x, v3.x),
			TennisMath.CatmullRomSpline(x, v0.y, v1.y, v2.y, v3.y),
			TennisMath.CatmullRomSpline(x, v0.z, v1.z, v2.z, v3.z));
	}

	private static void PlayRandomClip(AudioClip[] clips)
	{
		if (null != clips && clips.Length > 0)
		{
			AudioManager.Instance.PlayAudioClip(clips[UnityEngine.Random.Range(0, clips.Length)]);
		}
	}
}
