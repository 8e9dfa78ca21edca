/*
 * Places the score popup where a goal happened: it turns on the object, effect and sprite, hides
 * the perfect bonus and positions itself by camera conversion.
 */
using UnityEngine;

public class SoccerUIScore : MonoBehaviourObject
{
	public UISprite spriteSocer;
	public GameObject objectCombo;

	public Animation animationUIScore;

	// 파티클 객체
	public GameObject	objectEffect;

	// 보너스 객체
	public GameObject objectBonusPerfect;

	// 3D 카메라
	public Camera mainCamera;

	// UI 카메라
	public Camera uiCamera;

	#region public method

	public void Play(Vector3 _position, bool _isFever)
	{
		if (!gameObject.activeSelf) gameObject.SetActive(true);
		
		if (!objectEffect.activeSelf) objectEffect.SetActive(true);
		
		objectBonusPerfect.SetActive(false);
		
		// In fever the popup sits at the origin; otherwise the world point is converted through
		// mainCamera and then uiCamera, with z flattened to 0.
		if (_isFever)
		{
			_position = Vector3.zero;
		}
		else
		{
			_position = IngameUtility.Convert3Dto2D(_position, mainCamera);
			_position = IngameUtility.Convert2Dto3D(_position, uiCamera, 0);
			_position.z = 0;
		}
		
		_transform.position = _position;
		
		if (!spriteSocer.gameObject.activeSelf) spriteSocer.gameObject.SetActive(true);

		spriteSocer.MakePixelPerfect();
	}

	#endregion
}
