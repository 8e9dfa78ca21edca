/*
 * Caches child particle systems and the animation clip names once, and plays a clip by index on
 * the object's animation.
 */
using UnityEngine;

public class UIIngameVerdict : MonoBehaviourObject
{
	public UISprite					spriteVerdict;
	public AudioClip				audioClip;
	public AudioClip				vcAudioClip;


	private ParticleSystem[]		m_effets;
	private string[]				m_animationNames;
	private bool					m_isAwake;
	

	void Awake()
	{
		if (!m_isAwake)
		{
			m_effets	= GetComponentsInChildren<ParticleSystem>();

			if( null != _animation )
			{
				IngameUtility.FindAnimNames(_animation, ref m_animationNames);
			}
			m_isAwake   = true;
		}
	}

	protected void PlayAnimation(int index)
	{
		// An index at or past the number of names plays nothing.
		if( index >= m_animationNames.Length )
		{
			return;
		}
		_animation.Stop();
        _animation.Play(m_animationNames[index]);
	}
}
