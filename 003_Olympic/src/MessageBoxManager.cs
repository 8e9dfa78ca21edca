using System;
using UnityEngine;

/// <summary>
/// Opens the message box (the "PanelMsgBox" popup, a UIPopupPanelMessageBox) through the popup
/// manager with a button layout and the actions of its buttons. The ...I2 variants take an I2
/// localization term instead of the text.
/// </summary>
public class MessageBoxManager
{
    public enum ButtonType
    {
        OK,
        OKCancel,
        SendCancel,
        LINEGuest,
        UpdatePlay,
        SettingsExit,
    }

    public enum HeadType
    {
        Notice,
    }

    private const string PANEL_NAME = "PanelMsgBox";

    /// <summary>
    /// Text of the retry popup (OK = retry, Cancel = the other choice).
    /// </summary>
    private const string TERM_RETRY = "Msg_Network_Disconnected";

    private static MessageBoxManager m_instance;
    public static MessageBoxManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new MessageBoxManager();
            }
            return m_instance;
        }
    }

    public void PlayOkPopup(string _message, Action _onOK = null)
    {
        Play(ButtonType.OK, _message, _onOK, null);
    }

    public void PlayOkPopupI2(string _term, Action _onOK = null)
    {
        Play(ButtonType.OK, Translate(_term), _onOK, null);
    }

    public void PlayOkCancelPopup(string _message, Action _onOK, Action _onCancel = null)
    {
        Play(ButtonType.OKCancel, _message, _onOK, _onCancel);
    }

    public void PlayOkCancelPopupI2(string _term, Action _onOK, Action _onCancel = null)
    {
        Play(ButtonType.OKCancel, Translate(_term), _onOK, _onCancel);
    }

    /// <summary>
    /// A failed network step: OK runs it again, Cancel takes the other way (e.g. offline mode).
    /// </summary>
    public void PlayRetryPopup(Action _onRetry, Action _onCancel)
    {
        Play(ButtonType.OKCancel, Translate(TERM_RETRY), _onRetry, _onCancel);
    }

    /// <summary>
    /// OK ("Update") runs _onUpdate, Cancel ("Play") runs _onPlay.
    /// </summary>
    public void PlayUpdatePopupI2(string _term, Action _onUpdate, Action _onPlay)
    {
        Play(ButtonType.UpdatePlay, Translate(_term), _onUpdate, _onPlay);
    }

    /// <summary>
    /// OK ("Settings") runs _onSettings, Cancel ("Exit") runs _onExit.
    /// </summary>
    public void PlaySettingsPopupI2(string _term, Action _onSettings, Action _onExit)
    {
        Play(ButtonType.SettingsExit, Translate(_term), _onSettings, _onExit);
    }

    private string Translate(string _term)
    {
        return I2.Loc.LocalizationManager.GetTermTranslation(_term);
    }

    private void Play(ButtonType _buttonType, string _message, Action _onOK, Action _onCancel)
    {
        UIPopupPanelMessageBox messageBox = UIPopupPanelManager.PlayPopup(PANEL_NAME, PopupAttribute.Top) as UIPopupPanelMessageBox;
        if (messageBox == null)
        {
            // The popup's prefab is missing: nothing to show and no button to press.
            Debug.LogError("MessageBoxManager: no message box for \"" + _message + "\"");
            return;
        }

        messageBox.PlayPopup(_buttonType, HeadType.Notice, _message, _onOK, _onCancel, null);
    }
}
