/*
 * Server selection panel that routes the left, right and admission buttons to one click handler
 * and calls UpdateServerName each time it is shown.
 */
using UnityEngine;
using System;

public class UIPopupPanelSelectServer : UIPopupPanel
{
    public GameObject btnLeft;
    public GameObject btnRight;
    public GameObject btnAdmission;

    public UILabel labelSelectIndex;
    public UILabel labelServerName;

    private bool m_isAwake = false;
    private int m_selectServerIndex;

    Action<string, string> actionNextState;

    // Use this for initialization
    void Awake()
    {
        // Awake can run both from Unity and from OnIn when the panel is shown first; the flag
        // keeps the click handlers from being added twice.
        if (m_isAwake)
            return;
        m_isAwake = true;

        UIEventListener.Get(btnLeft).onClick += OnClickFunc;
        UIEventListener.Get(btnRight).onClick += OnClickFunc;
        UIEventListener.Get(btnAdmission).onClick += OnClickFunc;
    }

    protected override void OnIn(bool isFirstCall)
    {
        if (!m_isAwake)
        {
            Awake();
        }

        UpdateServerName();

    }


    void UpdateServerName()
    {

    }

    void UpdtaeServerIndex()
    {

    }

    void Admission()
    {

    }

    void OnClickFunc(GameObject go)
    {
    }
}
