/*
 * Connects a mail row's read button so that a click opens the generic popup panel. The row's
 * icons, label and backgrounds are exposed as fields but are not filled here.
 */
using GarmeLia.Common;
using UnityEngine;
using I2.Loc;

public class UIMailBoxSlot : MonoBehaviourObject
{
    public UISprite spriteIcon;
    public UISprite spriteIconDetail;
    public UILabel labelMail;
    public GameObject objBack1;
    public GameObject objBack2;
    public GameObject btnRead;

    void Awake()
    {
        UIEventListener.Get(btnRead).onClick += OnClickFunc;
    }

    private void OnClickFunc(GameObject go)
    {
        if (go == btnRead)
        {
            UIPopupPanelOpenPopup _panel = UIPopupPanelManager.PlayPopup<UIPopupPanelOpenPopup>();
        }
    }
}
