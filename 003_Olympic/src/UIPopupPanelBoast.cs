/*
 * A popup panel whose entry hook does nothing.
 */
using UnityEngine;

public class UIPopupPanelBoast : UIPopupPanel
{
	protected override void OnIn(bool isFirstCall)
	{
	}
}
