/*
 * Plays an Animation on a MonoBehaviourObject, activating the object first, and can deactivate it
 * once playback ends.
 */
using UnityEngine;

public class AnimationObject : MonoBehaviourObject
{
	public Animation animationObject;
    public bool deactiveWhenAnimationEnd;

    bool m_isInitAnimation = false;
	
    void Update()
    {
        // This is polled every frame. With the flag set, the object is deactivated as soon as
        // nothing is playing, including before PlayAnimation is ever called.
        if (deactiveWhenAnimationEnd && animationObject != null)
        {
            if (!animationObject.isPlaying)
            {
                SetActive(false);
            }
        }
    }

	public void PlayAnimation()
	{
		// Runs once, on the first play, to fall back to _animation when none was assigned.
		if ( m_isInitAnimation == false )
        {
            InitAnimation();
        }
        
        if (animationObject != null)
        {
            if (_activeSelf == false)
            {
                SetActive(true);
            }
            // Stop before Play restarts the default clip from the beginning even if it is already
            // playing.
            animationObject.Stop();
			animationObject.Play();
        }
    }

	void InitAnimation()
	{
        if ( animationObject == null )
        {
            animationObject = _animation;
        }
        m_isInitAnimation = true;
	}
}
