/*
 * Plays a list of clip names in order on one Animation. The first clip starts at once and the rest
 * are queued behind it; this happens on every enable when PlayAutomatically is set.
 */
using UnityEngine;

/// <summary>
/// Animation queue.
/// 애니메이션이 순서대로 재생될 수 있도록 호출해 주는 컴포넌트
/// </summary>
[AddComponentMenu("PNIX/UTIL/Animation Queue")]
public class AnimationQueue : MonoBehaviour
{
	public Animation animationObject;
	public string[] animations;
	public bool	PlayAutomatically = true;
	
	void Awake()
	{
		if( animationObject == null )
			animationObject = GetComponent<Animation>();
	}
	
	void OnEnable()
	{
		if( PlayAutomatically )
			Play();
	}
	
	public void Play()
	{
		// The animations array must not be null, and an empty list plays nothing.
		if( animationObject != null && animations.Length > 0 )
		{
			animationObject.Play( animations[0] );
			
			for( int i = 1; i < animations.Length; ++i )
			{
				animationObject.PlayQueued( animations[i] );
			}
		}
	}
}
