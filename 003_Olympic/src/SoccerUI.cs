/*
 * The soccer in-game 2D UI layer, holding a reference to the fever guide; its Init override does
 * nothing, so no setup runs here.
 */
using UnityEngine;

public class SoccerUI : Ingame2DUI
{
	public UIIngameFeverGuide uiIngameFeverGuide;

	//------------------------------------------------------------------------------------------------------------------------------------

	//========================================================================================
	#region Init

	public override void Init()
	{
	}

	#endregion
	//========================================================================================
}
