/*
 * Purchase confirmation popup that shows a price and an icon. Settings fills in the display and
 * stores a confirm callback. Confirm runs the callback once and closes the popup, Cancel and Close
 * just close it, and Rule opens the rules page in a web view popup.
 */
using System;
using UnityEngine;

public class UIPopupPanelBuy : UIPopupPanel
{
    public GameObject btnConfirm;
    public GameObject btnCancel;
    public GameObject btnClose;
    public GameObject btnRule;

    public UISprite spriteIcon;
    public UILabel labelPrice;

    private Action onActionConfirm;

    void Awake()
    {
        UIEventListener.Get(btnConfirm).onClick += OnClickedEvent;
        UIEventListener.Get(btnCancel).onClick += OnClickedEvent;
        UIEventListener.Get(btnClose).onClick += OnClickedEvent;
        UIEventListener.Get(btnRule).onClick += OnClickedEvent;
    }

    public void Settings(string price, string icon, Action onAction)
    {
        labelPrice.text = price;
        onActionConfirm = onAction;
        spriteIcon.spriteName = icon;
        spriteIcon.MakePixelPerfect();
    }

    private void OnClickedEvent(GameObject go)
    {
        if (go == btnConfirm)
        {
            if (null != onActionConfirm)
                onActionConfirm();

            // Clearing the callback means a second Confirm click before the panel closes won't run
            // the action again.
            onActionConfirm = null;

            Out();
        }
        else if (go == btnCancel || go == btnClose)
        {
            Out();
        }
        else if (go == btnRule)
        {
            // Rule does not call Out, so this popup isn't closed here.
            UIPopupPanelWebView popupPanelWebView = UIPopupPanelManager.PlayPopup<UIPopupPanelWebView>(PopupAttribute.None);
            popupPanelWebView.SetUrl("http://www.portal.example/mobile/policies/tos/merge#rule17");
        }
    }
}
