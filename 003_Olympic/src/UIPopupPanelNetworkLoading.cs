/*
 * Popup panel that holds a loading animation and does nothing when it opens.
 */
using UnityEngine;

public class UIPopupPanelNetworkLoading : UIPopupPanel
{
    public Animation loadingAnimation;

    protected override void OnIn(bool isFirstCall)
    {
    }
}
