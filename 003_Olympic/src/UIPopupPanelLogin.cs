/*
 * Shows a login button that calls the action passed to RegisterEvent; a click before any
 * registration does nothing.
 */
using UnityEngine;
using System;

public class UIPopupPanelLogin : UIPopupPanel
{
    public GameObject loginButton;

    public UILabel labelGuestLogin;

    Action onLogin;

    // Use this for initialization
    void Awake ()
    {
        UIEventListener.Get(loginButton).onClick += OnClickFunction;
    }

    public void RegisterEvent(Action _onLogin)
    {
        // Registering replaces any earlier action instead of adding to it.
        onLogin = _onLogin;
    }

    void OnClickFunction(GameObject go)
    {
        if (go == loginButton)
        {
            if( onLogin  != null )
            {
                onLogin();
            }
        }
    }
}
