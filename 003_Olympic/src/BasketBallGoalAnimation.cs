/*
 * Plays the goal animation and then queues the default one, on every frame where the game system's
 * combo rises above the last value seen.
 */
using UnityEngine;

public class BasketBallGoalAnimation : MonoBehaviourObject
{
	public string defaultAnimation;
	public string goalAnimation;

	private int m_lastCombo;

	void Awake()
	{
		m_lastCombo = 0;
	}

	void Update()
	{
		if (BasketBallGameSystem.Instance.Combo > m_lastCombo)
		{
			_animation.Stop();
			_animation.Play(goalAnimation);
			_animation.PlayQueued(defaultAnimation);
		}

		m_lastCombo = BasketBallGameSystem.Instance.Combo;
	}
}
