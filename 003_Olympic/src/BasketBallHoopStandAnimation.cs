/*
 * Samples looping, piecewise-linear position and scale curves from evenly spaced keys once
 * PlayAnimation records a start time. Before that, or with no keys, it returns zero position and
 * unit scale.
 */
using UnityEngine;

public class BasketBallHoopStandAnimation : MonoBehaviour {
	public float animationTime = 1.0f;

	public Vector3[] animationPositionKeys;
	public Vector3[] animationScaleKeys;

	private bool m_isPlaying = false;
	private float m_fStartTime = 0.0f;

	public void PlayAnimation() {
		m_fStartTime = BasketBallGameSystem.Instance.CurrentTime;
		m_isPlaying = true;
	}

	public Vector3 CurrentPosition {
		get {
			return GetCurrentValue( animationPositionKeys, Vector3.zero );
		}
	}

	public Vector3 CurrentScale {
		get {
			return GetCurrentValue( animationScaleKeys, Vector3.one );
		}
	}

	private Vector3 GetCurrentValue(Vector3[] keys, Vector3 defaultValue) {
		if( !m_isPlaying ) {
			return defaultValue;
		}
		if( keys == null ) {
			return defaultValue;
		}
		int length = keys.Length - 1 ;
		if( length < 0 ) {
			return defaultValue;
		}
		if( length == 0 || animationTime == 0.0f ) {
			return keys[0];
		}
		// With 3 keys and animationTime 1, an elapsed time of 0.75 gives segment 1, interval 0.5
		// and param 0.5: halfway between keys 1 and 2.
		float timer = (BasketBallGameSystem.Instance.DurationTime( m_fStartTime ) % animationTime);
		float perTime = timer / animationTime;
		int perLength = (int)(length * perTime);
		float interval = 1.0f / length;
		float param = (perTime - perLength * interval) / interval;
		return (keys[ perLength + 1 ] - keys[ perLength ]) * param + keys[ perLength ];
	}
}
