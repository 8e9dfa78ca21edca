using UnityEngine;

/// <summary>
/// Item box in front of the archery target: shown while an item plays, used once when an arrow
/// strikes its collider (a child tagged "item").
/// </summary>
public class ArcheryItemBox : ItemBoxBase
{
	public ParticleSystem itemBoxEffect;

	/// <summary>
	/// Places the box for the set; it stays hidden until an item plays.
	/// </summary>
	public void SetUp(Vector3 position)
	{
		_position = position;

		if (is_play() == false)
		{
			_gameObject.SetActive(false);
		}
	}

	public void Hit()
	{
		DoItem();
		Stop();

		if (itemBoxEffect != null)
		{
			itemBoxEffect.transform.position = _position;
			itemBoxEffect.Play();
		}
	}

	protected override void OnPlay()
	{
		_gameObject.SetActive(true);
	}

	protected override void OnStop()
	{
		_gameObject.SetActive(false);
	}
}
