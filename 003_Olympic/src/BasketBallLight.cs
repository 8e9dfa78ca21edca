/*
 * Each frame, cross-fades to the animation indexed by the game system's current fever level
 * whenever that level changes. Level 0 is assumed at start and gets no cross-fade.
 */
using UnityEngine;

public class BasketBallLight : MonoBehaviourObject {
	public string[] animations;
	public float animationBlendTime = 0.5f;

	private int m_currentFever = 0;

	void Awake() {
		m_currentFever = 0;
	}

	void Update() {
		int currentFever = BasketBallGameSystem.Instance.CurrentFever;
		if( m_currentFever != currentFever ) {
			PlayFever( currentFever );
		}
		m_currentFever = currentFever;
	}

	void PlayFever( int currentFever ) {
		_animation.CrossFade( animations[currentFever], animationBlendTime );
	}
}
