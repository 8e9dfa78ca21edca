/*
 * Takes a nickname from a text input. Submitting the input or pressing OK only stores the text as
 * a pending value. OnNickChange later copies that value to the account's player name and closes
 * the panel. Cancel stops the panel without saving anything.
 */
using UnityEngine;
using Olympic.Common;

public class UIPopupPanelNickName : UIPopupPanel
{
    private string m_changeNickName = string.Empty;

    public UIInput uiInput;

    public GameObject btnOk;
    public GameObject btnCancel;

    void Awake()
    {
        UIEventListener.Get(btnOk).onClick += OnClickFunc;
        UIEventListener.Get(btnCancel).onClick += OnClickFunc;

        EventDelegate.Add(uiInput.onSubmit, OnInputSubmit);
    }

    public void OnInputSubmit()
    {
        NickChange();
    }

    public void NickChange()
    {
        // The value is held here and does not reach the account until OnNickChange runs.
        m_changeNickName = uiInput.value;
    }

    public void OnNickChange()
    {
        AccountManager.Instance.m_playerName = m_changeNickName;
        Out();
    }

    void OnClickFunc(GameObject go)
    {
        if (go == btnOk)
        {
            NickChange();
        }
        else if (go == btnCancel)
        {
            UIPopupPanelManager.Stop(this);
        }
    }
}
