/*
 * Shows a modal message box whose visible buttons and their labels depend on a button type, and
 * sends a button click or the device back button to one of two stored callbacks. PlayPopup stores
 * the OK and Cancel actions, sets the message text, and passes the type to UpdateButton, which
 * shows or hides buttons and rewrites labels. Every button press, real or triggered by the back
 * button, goes through OnClickFunction. That method stops the panel and then runs the matching
 * callback. Awake saves the labels' authored text so the OKCancel layout can restore it after a
 * custom layout has overwritten it.
 */
using UnityEngine;
using System;

public class UIPopupPanelMessageBox : UIPopupPanel
{
    public GameObject btnOk;
    public GameObject btnCenterOk;
    public GameObject btnCancel;

    public UILabel labelText;
    public UILabel labelHead;

    public UILabel labelOk;
    public UILabel labelCenterOk;
    public UILabel labelCancel;

    private MessageBoxManager.ButtonType m_buttonType;
    private Action m_onOK;
    private Action m_onCancel;

    private string m_defaultOkText;
    private string m_defaultCancelText;

    private void Awake()
    {
        // Saved before any UpdateButton call, so these still hold the prefab's own text after
        // LINEGuest, UpdatePlay or SettingsExit replace the visible labels.
        m_defaultOkText = labelOk.text;
        m_defaultCancelText = labelCancel.text;
        // All three buttons share one handler, which tells them apart by comparing the clicked
        // object with each field.
        UIEventListener.Get(btnOk).onClick += OnClickFunction;
        UIEventListener.Get(btnCenterOk).onClick += OnClickFunction;
        UIEventListener.Get(btnCancel).onClick += OnClickFunction;
    }

    public void PlayPopup(MessageBoxManager.ButtonType buttonType, MessageBoxManager.HeadType headType,
												string msg, Action onOK, Action onCancel, Action onSend)
    {
        m_onOK = onOK;
        m_onCancel = onCancel;

        labelText.text = msg;

        UpdateButton(buttonType);
    }

    /// <summary>
    /// The back button acts only when this box is the top panel. It presses the first active button
    /// in the order Cancel, side OK, centre OK, which matches the layouts that UpdateButton
    /// produces.
    /// </summary>
    protected override void OnUpdate()
    {
        if (InputHelper.IsPressedBackButton)
        {
            // 최상위 UI Panel이면...
            if (UIPopupPanelManager.Instance.isTopPanel(this) == true)
            {
                if (btnCancel != null && btnCancel.activeSelf == true)
                {
                    UIPlaySound.TakeOutSound(btnCancel);
                    if (m_buttonType == MessageBoxManager.ButtonType.LINEGuest)
                    {
                        // For the LINEGuest layout, back closes the box without running the cancel
                        // action. The callback stays null until the next PlayPopup stores a new
                        // one.
                        m_onCancel = null;
                    }

                    OnClickFunction(btnCancel);
                }
                else if (btnOk != null && btnOk.activeSelf == true)
                {
                    UIPlaySound.TakeOutSound(btnOk);
                    OnClickFunction(btnOk);
                }
                else if (btnCenterOk != null && btnCenterOk.activeSelf == true)
                {
                    UIPlaySound.TakeOutSound(btnCenterOk);
                    OnClickFunction(btnCenterOk);
                }
            }
        }
    }

    void UpdateButton(MessageBoxManager.ButtonType buttonType)
    {
        // Labels are overwritten for the custom types; OKCancel restores the original OK and Cancel
        // text on the shared labels.
        m_buttonType = buttonType;

        // OK shows only the centred button, and SendCancel shows only Cancel. Every other listed
        // type shows the side OK and Cancel. A value not listed here leaves the buttons as the
        // previous popup set them.
        switch (buttonType)
        {
            case MessageBoxManager.ButtonType.OK:
                btnOk.SetActive(false);
                btnCenterOk.SetActive(true);
                btnCancel.SetActive(false);
                break;
            case MessageBoxManager.ButtonType.OKCancel:
                btnOk.SetActive(true);
                btnCenterOk.SetActive(false);
                btnCancel.SetActive(true);
                labelOk.text = m_defaultOkText;
                labelCancel.text = m_defaultCancelText;
                break;
            case MessageBoxManager.ButtonType.SendCancel:
                btnOk.SetActive(false);
                btnCenterOk.SetActive(false);
                btnCancel.SetActive(true);
                break;
            case MessageBoxManager.ButtonType.LINEGuest:
                btnOk.SetActive(true);
                btnCenterOk.SetActive(false);
                btnCancel.SetActive(true);
                labelOk.text = I2.Loc.LocalizationManager.GetTermTranslation("Login_Guest");
                labelCancel.text = I2.Loc.LocalizationManager.GetTermTranslation("Login_Line");
                break;
            case MessageBoxManager.ButtonType.UpdatePlay:
                btnOk.SetActive(true);
                btnCenterOk.SetActive(false);
                btnCancel.SetActive(true);
                labelOk.text = I2.Loc.LocalizationManager.GetTermTranslation("Login_Update");
                labelCancel.text = I2.Loc.LocalizationManager.GetTermTranslation("Login_Play");
                break;
            case MessageBoxManager.ButtonType.SettingsExit:
                btnOk.SetActive(true);
                btnCenterOk.SetActive(false);
                btnCancel.SetActive(true);
                labelOk.text = I2.Loc.LocalizationManager.GetTermTranslation("Option_Title");
                labelCancel.text = I2.Loc.LocalizationManager.GetTermTranslation("MedalAward_Button_Exit");
                break;
        }
    }

    void OnClickFunction(GameObject go)
    {
        // The panel is stopped on every click before any callback runs, even when the matching
        // callback is null.
        UIPopupPanelManager.Stop(this);

        if (go == btnCenterOk || go == btnOk)
        {
            if (m_onOK != null)
            {
                m_onOK();
            }
        }
        else if (go == btnCancel)
        {
            if (m_onCancel != null)
            {
                m_onCancel();
            }
        }
    }
}
