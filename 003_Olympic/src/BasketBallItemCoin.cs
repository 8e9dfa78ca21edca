/*
 * Animates a coin every frame. When idle it sways up to 15 degrees about the up axis. After a
 * collision it shrinks with an elastic ease while spinning four turns per second. When the timer
 * ends it restores its transform and stops.
 */
using UnityEngine;

public class BasketBallItemCoin : IngameItemCoinEffect {

	protected override void DoUpdate () {
		if( !_gameObject.activeSelf ) {
			return;
		}

		if( isCollision ) {
			if( m_timer.Update( Time.deltaTime ) ) {
				m_timer.Stop();
				isCollision = false;

				transform.localPosition = m_position;
				transform.localRotation = m_rotation;
				transform.localScale = m_scale;

				Stop();
				return;
			}

			transform.localScale = m_scale * IngameUtility.easeInElastic( 1.0f, 0, m_timer.Value01 );
			transform.localRotation *= Quaternion.AngleAxis( Time.deltaTime * Mathf.PI * 2 * 4 * Mathf.Rad2Deg, Vector3.up );
		} else {
			m_timer.Update( Time.deltaTime );
			transform.localRotation = m_rotation * Quaternion.AngleAxis( 15.0f * Mathf.Sin( m_timer.Value ), Vector3.up );
		}
	}
}
