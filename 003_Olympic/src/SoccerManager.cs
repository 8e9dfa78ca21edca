/*
 * Draws balls from the object pool under "Ball". IsProcessed reports whether any live pooled ball
 * is hidden, scanning until the first null entry or the first entry without a SoccerBall.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoccerManager : MonoBehaviour
{
	public SoccerBall GetNextBall()
	{
		GameObject resGo = IngameObjectPool.Get("Ball", null);

		SoccerBall retGo = resGo.GetComponentInChildren<SoccerBall>();
		return retGo;
	}

	public bool IsProcessed()
	{
		List<GameObject> aliveBalls = IngameObjectPool.GetGotString("Ball", null, false);
		for(int i = 0; i < aliveBalls.Count; i++)
		{
			GameObject ball = aliveBalls[i];
			if (ball == null)
				break;
			var o = ball.GetComponentInChildren<SoccerBall>();
			if (o == null)
				break;
			if (o.IsHide)
				return true;
		}
		return false;
	}
}
