/*
 * At Start this object hides itself when the screen's height-to-width ratio is at least 960/640 =
 * 1.5. It also exposes the screen positions of two cover transforms.
 */
using UnityEngine;

public class UICover : MonoBehaviourObject
{
	public const float DEFAULT_SCREEN_WIDTH = 640f;
	public const float DEFAULT_SCREEN_HEIGHT = 960f;
	
	public Camera camera;
	public Transform leftCover;
	public Transform rightCover;
	
	public Vector3 Left2DPosition
	{
		get
		{
			return camera.WorldToScreenPoint(leftCover.position);
		}
	}
	
	public Vector3 Right2DPosition
	{
		get
		{
			return camera.WorldToScreenPoint(rightCover.position);
		}
	}
	
	void Start()
	{
		float width = Screen.width;
		float height = Screen.height;
		float curRatio = height / width;
		float maxRatio = DEFAULT_SCREEN_HEIGHT / DEFAULT_SCREEN_WIDTH;
		
		// For example, 1080×1920 gives 1.78, so the object is hidden; 768×1024 gives 1.33, so it
		// stays.
		if(maxRatio <= curRatio) 
		{
			SetActive(false);
			return;
		}
	}
}
