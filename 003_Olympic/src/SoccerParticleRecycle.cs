/*
 * Returns its object to the pool once its particle system stops after having been seen playing.
 * Before the first play, the object is left alone.
 */
using UnityEngine;

public class SoccerParticleRecycle : MonoBehaviour {
	private bool m_isPlaying;
	private ParticleSystem m_particleSystem;
	private void Awake()
	{
		m_particleSystem = GetComponent<ParticleSystem>();
	}

	void Update ()
	{
		if (m_particleSystem.isPlaying)
		{
			m_isPlaying = true;
		}
		else if (m_isPlaying && m_particleSystem.isPlaying == false)
		{
			this.gameObject.Recycle();
		}
	}
}
