/*
 * Item box placed at a random preset position when played. A ball entering it calls DoItem, stops
 * the box and plays the effect at the box position.
 */
using UnityEngine;

public class BasketBallItemBox : ItemBoxBase {
	public Transform[] boxPositions;
	public Transform boxObjectPosition;

	public ParticleSystem itemBoxEffect;
	
	public void OnTriggerEnter( Collider other ) {
		if( other.CompareTag( "ball" ) ) {
			Hit();
		}
	}

	private void Hit() {
		DoItem();
		Stop();
		itemBoxEffect.transform.position = boxObjectPosition.position;
		itemBoxEffect.Play();
	}

	protected override void OnPlay () {
		_gameObject.SetActive( true );

		boxObjectPosition.position = boxPositions[Random.Range(0, boxPositions.Length)].position;
	}

	protected override void OnStop () {
		_gameObject.SetActive( false );
	}
}
