/*
 * Drives the paddle prop: it polls the fever flag each frame to show or hide the fever object,
 * picks the hit sound by fever, and switches state objects through a dictionary lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public class TableEquipment : MonoBehaviour
{
	private enum State
	{
		NONE = -1,
		IDLE = 0,
		FEVERIDLE,
	}

	public GameObject feverObject;

	public ParticleSystem hitParticle;
	public AudioClip hitAudio;
	public AudioClip feverHitAudio;

	private bool m_isAwake = false;
	private bool m_isFever = false;

	private State m_currentState = State.NONE;

	private Dictionary<State, GameObject> m_dictStateObject = new Dictionary<State, GameObject>();

	private void Awake()
	{
		// The guard lets ChangeState call Awake itself when it runs first, without repeating the
		// setup.
		if(m_isAwake)
			return;

		m_isAwake = true;
	}
	private void Start()
	{
		UpdateFeverState(TableGameSystem.Instance.IsMaxFever);
	}

	private void Update()
	{
		// The flag is polled every frame, and the fever object changes only when its value differs
		// from the cached one.
		bool isFever = TableGameSystem.Instance.IsMaxFever;
		if(isFever != m_isFever)
			UpdateFeverState(isFever);
	}

	public void OnStart()
	{
		SetActiveObject(feverObject, false);

		bool isFever = TableGameSystem.Instance.IsMaxFever;
		ChangeState(isFever ? State.FEVERIDLE : State.IDLE);
	}

	public void OnHit()
	{
		// The clip follows the cached fever state as of the last Update.
		AudioClip hitAudioClip = m_isFever ? feverHitAudio : hitAudio;
			
		AudioManager.Instance.PlayAudioClip(hitAudioClip);

		if(hitParticle != null)
			hitParticle.Play();
	}

	private void UpdateFeverState(bool isFever)
	{
		m_isFever = isFever;
		SetActiveObject(feverObject, isFever);
	}

	private void ChangeState(State state)
	{
		if(m_currentState == state)
			return;

		if(!m_isAwake)
			Awake();

		// Only states with an entry in the dictionary show or hide an object; others just change
		// the current state.
		if(m_dictStateObject.ContainsKey(m_currentState))
			SetActiveObject(m_dictStateObject[m_currentState], false);

		if (m_dictStateObject.ContainsKey(state))
			SetActiveObject(m_dictStateObject[state], true);

		m_currentState = state;
	}

	private void SetActiveObject(GameObject gameObject, bool isActive)
	{
		if(gameObject != null)
			gameObject.SetActive(isActive);
	}
}
