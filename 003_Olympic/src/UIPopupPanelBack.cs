/*
 * Popup panel that Mainmenu plays behind menu panels as their backdrop.
 */
using UnityEngine;

public class UIPopupPanelBack : UIPopupPanel
{
    public enum BackType
    {
        Sky = 0,
        Wire,
    }

    BackType m_backType;
}
