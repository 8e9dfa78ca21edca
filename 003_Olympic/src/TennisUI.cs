/*
 * Tennis in-game 2D UI whose Init override does nothing.
 */
using UnityEngine;

public class TennisUI : Ingame2DUI
{
    public override void Init()
	{

	}
}
