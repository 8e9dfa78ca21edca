/*
 * On Start, opens a message box popup by type, then one named PanelMsgBoxQuit.
 */
using UnityEngine;

public class TestPopup : MonoBehaviourObject 
{
    void Start () 
    {
        Init();
	}
	
    void Update()
    {

    }

    void Init()
    {
        UIPopupPanelManager.PlayPopup<UIPopupPanelMessageBox>( PopupAttribute.None );
        UIPopupPanelManager.PlayPopup( "PanelMsgBoxQuit", PopupAttribute.None );
    }
}
