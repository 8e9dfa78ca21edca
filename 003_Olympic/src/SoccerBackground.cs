/*
 * Switches a background Animation between a default clip and a fever clip; the enum values index
 * the clip-name array.
 */
using UnityEngine;

public class SoccerBackground : MonoBehaviour
{
    // PlayAnimation
    private enum PlayAnimation
    {
        None = -1,
        Default,
        Fever,
        Count
    }

    public Animation animationObject;

    /// <summary>
    /// Order must match PlayAnimation: Default is 0 and Fever is 1.
    /// </summary>
    readonly string[] m_animationName =
        new string[] { "FootballDefault", "FootballFever" };

    public void DefaultPlay()
    {
        AnimationPlay((int)PlayAnimation.Default);
    }

    public void FeverPlay()
    {
        AnimationPlay((int)PlayAnimation.Fever);
    }

    private void AnimationPlay(int _index)
    {
        animationObject.Stop();
        animationObject.Play(m_animationName[_index]);
    }
}
