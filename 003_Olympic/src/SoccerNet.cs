/*
 * Plays the net animation for the region a ball hits, at most once per ball. The flag blocks
 * repeats until Init, which SoccerMainGame calls for each new ball, and clip names are "Net" plus
 * the region name.
 */
using UnityEngine;

public class SoccerNet : MonoBehaviourObject
{
	public enum NetRegion
	{
		None = -1,
		LeftTop = 0,
		CenterTop,
		RightTop,
		LeftBottom,
		CenterBottom,
		RightBottom,
		LeftSideIn,
		LeftSideOut,
		RightSideIn,
		RightSideOut,
		Count
	}

	public SoccerGoalPost soccerGoalPost;
	private bool isPlayAnimation = false;

	public void Play(NetRegion _netRegion)
	{
		if (isPlayAnimation || _netRegion == NetRegion.None)
		{
			return;
		}

		isPlayAnimation = true;
		_animation.Stop();
		_animation.Play("Net" + _netRegion.ToString());
		soccerGoalPost.PlayGoalAnimation();
	}

	public void Init()
	{
		isPlayAnimation = false;
	}
}
