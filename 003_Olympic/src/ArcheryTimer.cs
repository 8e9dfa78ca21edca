/*
 * Measures frame deltas against ArcheryGameSystem.Instance.CurrentTime instead of Unity's clock.
 * It keeps a separate delta for FixedUpdate, Update and LateUpdate and exposes the latest of each
 * through a singleton that Awake sets.
 */
using UnityEngine;

public class ArcheryTimer : MonoBehaviour
{
	private static ArcheryTimer m_instance = null;
	public static ArcheryTimer Instance
	{
		get { return m_instance; }
	}

	private float m_startTime = 0;
	private float m_duration = 0;

	private float m_prevFixedTime = 0;
	private float m_prevTime = 0;
	private float m_prevLateTime = 0;

	private float m_fixedDeltaTime = 0;
	public float FixedDeltaTime
	{
		get { return m_fixedDeltaTime; }
	}

	private float m_deltaTime = 0;
	public float DeltaTime
	{
		get { return m_deltaTime; }
	}

	private float m_lateDeltaTime = 0;
	public float LateDeltaTime
	{
		get { return m_lateDeltaTime; }
	}

	void Awake()
	{
		m_instance = this;
	}

	void Start()
	{
		// All three previous times start at the game clock, so the first delta of each loop counts
		// only the time since Start. ArcheryGameSystem.Instance must already exist when Start
		// runs.
		m_startTime = ArcheryGameSystem.Instance.CurrentTime;

		m_prevFixedTime = m_startTime;
		m_prevTime = m_startTime;
		m_prevLateTime = m_startTime;
	}

	void FixedUpdate()
	{
		m_fixedDeltaTime = ArcheryGameSystem.Instance.CurrentTime - m_prevFixedTime;
		m_prevFixedTime = ArcheryGameSystem.Instance.CurrentTime;
	}

	void Update()
	{
		m_deltaTime = ArcheryGameSystem.Instance.CurrentTime - m_prevTime;
		m_prevTime = ArcheryGameSystem.Instance.CurrentTime;
	}

	void LateUpdate()
	{
		m_lateDeltaTime = ArcheryGameSystem.Instance.CurrentTime - m_prevLateTime;
		m_prevLateTime = ArcheryGameSystem.Instance.CurrentTime;
	}
}
