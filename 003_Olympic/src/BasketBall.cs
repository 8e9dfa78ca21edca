/*
 * Drives one pooled basketball from spawn to removal. StartObject resets its state and starts a
 * lift from 2 units below the spawn point. When the lift ends, onUpdateEffect switches to a
 * bobbing idle until CatchBall clears it, and ThrowBall unfreezes the rigidbody and launches the
 * ball. Physics callbacks record every touched collider tag and count exits from paired goal-line
 * triggers, reporting goals and misses to BasketBallGameSystem. Processed is called when the ball
 * hits "bottom" or when UpdateForceProcess times out, and Update deactivates the ball
 * throwLifeTime seconds later.
 */
using UnityEngine;
using System.Collections.Generic;
using static IngameUtility;

public class BasketBall : MonoBehaviourObject
{
	/// <summary>
	/// Seconds that must pass after Processed before IsDoneBall lets Update deactivate the ball.
	/// </summary>
	protected float throwLifeTime = 0.5f;
	/// <summary>
	/// Seconds allowed since the ball was last inside the balldeadline trigger, or since the throw,
	/// before UpdateForceProcess marks it processed.
	/// </summary>
	protected float forceProcessedTime = 2.0f;
	public Transform parentTransform;
	public GameObject objectBall;

	public AudioClip[] audioBounceSound;
	public AudioClip audioBallCollisionSound;

	/// <summary>
	/// Current per-frame animation step: UpdateLiftBall from StartObject, replaced by
	/// UpdateBreathing when the lift ends, and cleared by CatchBall.
	/// </summary>
	protected System.Action onUpdateEffect;

	private bool m_isActive;
	private bool m_isThorwing;
	private bool m_isProcessed;
	private float m_fProcessedTime;
	private float m_fBallDeadLineTime;
	private float m_thorwingTime;
	/// <summary>
	/// Tags of every collider hit since StartObject, with duplicates kept so GetCollisionTagCount
	/// can count repeated ring touches.
	/// </summary>
	private List<string> m_vCollision = new List<string>();

	private Timer m_animBall = new Timer();

	/// <summary>
	/// A pair scores when both of its counts are above zero, and scoring takes one from each, so
	/// one pass through both triggers gives one goal.
	/// </summary>
	private int m_goalLine1Count;
	private int m_goalLine2Count;
	private int m_goalLineOnlyScore1Count;
	private int m_goalLineOnlyScore2Count;

	private int m_bounceSoundIndex = 0;
	private bool m_isGoal;
	private bool m_isStart;
	private bool m_isFever;

	private Vector3 m_startPosition;
	private Vector3 m_finishPosition;
	private Vector3 m_breathingLocalPosition;
	private Vector3 m_randomRotation;

	protected BasketBallEquipment m_basketBallEquipment;

	private bool IsGoal { get { return m_isGoal; } }
	/// <summary>
	/// Backboard contact wins over ring count: tags {ring, ring} give Normal, {ring} or none give
	/// Clean, and {ring, backboard} give Backboard.
	/// </summary>
	private BasketBallDefine.GoalType CurrentGoalType
	{
		get
		{
			BasketBallDefine.GoalType type = BasketBallDefine.GoalType.Normal;

			if (GetCollisionTagCount("backboard") > 0)
				type = BasketBallDefine.GoalType.Backboard;
			else if (GetCollisionTagCount("ring") <= 1)
				type = BasketBallDefine.GoalType.Clean;

			return type;
		}
	}

	public bool IsThrowing { get { return m_isThorwing; } }
	public bool IsProcessed { get { return m_isProcessed; } }
	public bool IsActive { get { return m_isActive; } }
	public bool IsFever { get { return m_isFever; } }

	void Awake()
	{
		// Holds the ball in place until ThrowBall lifts the constraints.
		_rigidbody.constraints = RigidbodyConstraints.FreezePosition;
	}

	void Start()
	{
		// StartObject may call Start before Unity does, and the flag turns the later call into a
		// no-op.
		if (m_isStart)
			return;		

		if (null == m_basketBallEquipment)
		{
			m_basketBallEquipment = objectBall.GetComponent<BasketBallEquipment>();

			// The player's basketball equipment level picks the ball texture; with no entry, the
			// material keeps its own texture.
			EquipDataAddLevelUp equip = EquipManager.Instance.m_listPlayerEqups.Find(x => x.SportKey.Equals(Olympic.Common.eSport.Basketball));
			if (equip != null)
			{
				MeshRenderer mesh = m_basketBallEquipment.GetComponent<MeshRenderer>();
				BaseCommon.BaseEquip equipMap = TableManager.Instance.Equip.GetEquip(Olympic.Common.eSport.Basketball, equip.Level);
				mesh.material.mainTexture = AssetBundleManager.Instance.GetEquipmentMap(equipMap.AssetID);
			}
		}

		m_isStart = true;
	}

	// Update is called once per frame
	void Update ()
	{
		if (IsDoneBall())
			StopObject();

		if (onUpdateEffect != null)
			onUpdateEffect();

		UpdateForceProcess();			
	}

	void UpdateLiftBall()
	{
		m_animBall.Update(Time.deltaTime);

		_position = m_startPosition + ((m_finishPosition - m_startPosition) * IngameUtility.easeOutBack(0.0f, 1.0f, m_animBall.Value));

		// Quaternion.AngleAxis takes degrees, so this spins the ball about the random axis at
		// about 94 degrees per second.
		_rotation *= Quaternion.AngleAxis( Mathf.PI * Time.deltaTime * 30.0f, m_randomRotation);

		// When the lift timer stops, the timer is restarted for the sine bob, and the current
		// local position becomes the centre of the bob.
		if(!m_animBall.IsPlay)
		{
			m_animBall.Play
			(
				0.0f,
				Mathf.PI * 2f,
				Mathf.PI,
				true
			);

			onUpdateEffect = UpdateBreathing;
			m_breathingLocalPosition = _localPosition;
		}
	}

	void UpdateBreathing()
	{
		m_animBall.Update(Time.deltaTime);

		// The sine keeps the offset between 0.1 above and 0.1 below the centre.
		_localPosition = m_breathingLocalPosition - Vector3.up * Mathf.Sin(m_animBall.Value) * 0.1f;

		_rotation *= Quaternion.AngleAxis( Mathf.PI * Time.deltaTime * 30.0f, m_randomRotation);
	}

	void OnCollisionEnter( Collision collision )
	{
		if(null != collision.collider)
		{
			m_vCollision.Add(collision.collider.tag);

			// Landing on "bottom" ends the throw; the bounce clip index was picked in StartObject.
			if(collision.collider.CompareTag("bottom"))
			{
				Processed();
				AudioManager.Instance.PlayAudioClip(audioBounceSound[m_bounceSoundIndex]);
			}
			else if(collision.collider.CompareTag("ball"))
				AudioManager.Instance.PlayAudioClip(audioBallCollisionSound);
		}

		if(null != m_basketBallEquipment)
			m_basketBallEquipment.OnCollision(collision);
	}

	void OnTriggerStay(Collider other)
	{
		// This is refreshed every frame while the ball is inside the trigger, so the
		// force-processing timeout counts from when the ball left it.
		if(other.CompareTag("balldeadline"))
			m_fBallDeadLineTime = BasketBallGameSystem.Instance.CurrentTime;
	}

	void OnTriggerExit(Collider other)
	{
		// The balldeadline miss check sees only goals from earlier exits, and the goal checks
		// below run after every exit. Example: leaving goalline1 and then goalline2 leaves both
		// counts at 1, so ProcessGoal runs and returns both to 0.
		switch (other.tag) {
		case "goalline1":
			m_goalLine1Count++;
			break;
		case "goalline2":
			m_goalLine2Count++;
			break;
		case "goallineonlyscore1":
			m_goalLineOnlyScore1Count++;
			break;
		case "goallineonlyscore2":
			m_goalLineOnlyScore2Count++;
			break;
		case "balldeadline":
			if(!IsGoal)
				BasketBallGameSystem.Instance.NoGoal(IsFever);
			break;
		}

		if(0 < m_goalLine1Count && 0 < m_goalLine2Count)
			ProcessGoal();
		else if(0 < m_goalLineOnlyScore1Count && 0 < m_goalLineOnlyScore2Count)
			ProcessOnlyScoreGoal();
	}

	void ProcessGoal()
	{
		m_goalLine1Count--;
		m_goalLine2Count--;

		float nowScore = BasketBallGameSystem.Instance.GameScore;

		BasketBallGameSystem.Instance.Goal(IsFever, CurrentGoalType);

		nowScore = BasketBallGameSystem.Instance.GameScore - nowScore;

		if(null != m_basketBallEquipment)
			m_basketBallEquipment.OnGoal();

		m_isGoal = true;
	}

	void ProcessOnlyScoreGoal()
	{
		m_goalLineOnlyScore1Count--;
		m_goalLineOnlyScore2Count--;

		float nowScore = BasketBallGameSystem.Instance.GameScore;

		BasketBallGameSystem.Instance.GoalOnlyScore( IsFever );

		nowScore = BasketBallGameSystem.Instance.GameScore - nowScore;

		m_isGoal = true;
	}

	/// <summary>
	/// True once the ball is processed and more than throwLifeTime has passed since the processed
	/// timestamp.
	/// </summary>
	bool IsDoneBall()
	{
		if(IsProcessed)
		{
			float durationTime = BasketBallGameSystem.Instance.DurationTime(m_fProcessedTime);

			if(throwLifeTime < durationTime)
				return true;
		}

		return false;
	}

	void UpdateForceProcess()
	{
		if(IsThrowing)
		{
			// Frame time since the throw, zeroed in StartObject.
			m_thorwingTime += Time.deltaTime;

			// Only while not yet processed: 2 s past the dead line or more than 10 s in flight.
			if(!IsProcessed && (forceProcessedTime < BasketBallGameSystem.Instance.DurationTime(m_fBallDeadLineTime) || 10.0f <m_thorwingTime))
				Processed();
		}
	}


	// interface
	public void StartObject(Vector3 position)
	{
		// Resets all per-throw state so a pooled ball can be reused, and runs Start first so the
		// equipment reference exists before OnStart.
		if(false == m_isStart)
			Start();

		gameObject.SetActive(true);
		
		_rigidbody.constraints = RigidbodyConstraints.FreezePosition;
		_rigidbody.velocity = Vector3.zero;
		_rigidbody.angularVelocity = Vector3.zero;

		m_isActive = true;
		m_isThorwing = false;
		m_isProcessed = false;

		m_goalLine1Count = 0;
		m_goalLine2Count = 0;
		m_goalLineOnlyScore1Count = 0;
		m_goalLineOnlyScore2Count = 0;
		m_isGoal = false;
		// Fever is captured at spawn, so scoring uses the fever state from when the ball appeared.
		m_isFever = BasketBallGameSystem.Instance.IsMaxFever;

		m_vCollision.Clear();

		if(null != m_basketBallEquipment)
			m_basketBallEquipment.OnStart();

		// A spawn position of (0, 5, 0) starts the lift at (0, 3, 0).
		m_startPosition = position - Vector3.up * 2.0f;
		m_finishPosition = position;

		// Two random angles of 1 to 360 degrees tilt Vector3.up into the spin axis used by both
		// animation steps.
		Quaternion rotation = Quaternion.AngleAxis( UnityEngine.Random.Range(1.0f, 360.0f), Vector3.up) * Quaternion.AngleAxis( UnityEngine.Random.Range(1.0f, 360.0f), Vector3.forward);
		m_randomRotation = rotation * Vector3.up;

		m_animBall.Play
		(
			0.0f,
			1.0f,
			1.0f,
			false
		);

		onUpdateEffect = UpdateLiftBall;

		_position = m_startPosition;
		_rotation = Quaternion.identity;

		m_thorwingTime = 0.0f;

		// The integer Random.Range excludes its upper bound, which gives an index from 0 to Length
		// - 1.
		m_bounceSoundIndex = UnityEngine.Random.Range(0, audioBounceSound.Length);
	}

	public void StopObject()
	{
		m_isActive = false;

		gameObject.SetActive(false);
	}

	public void CatchBall()
	{
		_rigidbody.Sleep();

		_localPosition = m_finishPosition;

		if(null != m_basketBallEquipment)
			m_basketBallEquipment.OnTouch();

		onUpdateEffect = null;
	}

	public void UnCatchBall()
	{
		_rigidbody.velocity = Vector3.zero;
		_rigidbody.constraints = RigidbodyConstraints.FreezePosition;
	}

	public void ThrowBall(Vector3 force)
	{
		// Every throw raises ShotMaxCount, the denominator of BasketBallAISystem.Capacity.
		BasketBallAISystem.Instance.ShotMaxCount++;

		_rigidbody.WakeUp();
		_rigidbody.constraints = RigidbodyConstraints.None;

		// Velocities are zeroed so the launch depends only on the given force; the spin torque
		// about x is ten times that force's magnitude.
		_rigidbody.velocity = Vector3.zero;
		_rigidbody.angularVelocity = Vector3.zero;
		_rigidbody.AddForce(force);
		_rigidbody.AddTorque( Vector3.right * force.magnitude * 10.0f);

		// Starts the balldeadline timeout from the moment of release.
		m_fBallDeadLineTime = BasketBallGameSystem.Instance.CurrentTime;
		m_isThorwing = true;

		if(null != m_basketBallEquipment)
			m_basketBallEquipment.OnFly();
	}

	public int GetCollisionTagCount(string tag)
	{
		int cnt = 0;

		foreach(string element in m_vCollision)
		{
			if(tag.Equals(element))
				cnt++;
		}

		return cnt;
	}

	public void Processed()
	{
		m_isProcessed = true;
		m_fProcessedTime = BasketBallGameSystem.Instance.CurrentTime;
	}

	public void ReturnToParent()
	{
		transform.parent = parentTransform;
	}
}
