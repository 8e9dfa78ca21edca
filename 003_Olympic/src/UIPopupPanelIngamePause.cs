/*
 * Pause menu with tutorial, resume and quit buttons. Init must supply the game system and the
 * tutorial popup name before any click.
 */
using UnityEngine;

public class UIPopupPanelIngamePause : UIPopupPanel
{
    public GameObject BtnTutorial;
    public GameObject BtnBackToGame;
    public GameObject BtnQuit;

    GameSystemBase m_gameSystem;
    string m_tutorialName;

    public void Awake()
    {
        UIEventListener.Get(BtnTutorial).onClick += OnClickEvent;
        UIEventListener.Get(BtnBackToGame).onClick += OnClickEvent;
        UIEventListener.Get(BtnQuit).onClick += OnClickEvent;
    }

    public void Init(GameSystemBase gameSystem, string tutorialName)
    {
        m_gameSystem = gameSystem;
        m_tutorialName = tutorialName;
    }

    private void UnlockButton()
    {
        BtnTutorial.SetActive(true);
        BtnBackToGame.SetActive(true);
        BtnQuit.SetActive(true);
    }

    private void LockButton()
    {
        BtnTutorial.SetActive(false);
        BtnBackToGame.SetActive(false);
        BtnQuit.SetActive(false);
    }

    private void OnClickEvent(GameObject go)
    {
        if (go == BtnTutorial)
        {
            LockButton();
            // All buttons are hidden while the tutorial popup is open, and its onCloseEvent shows
            // them again.
            UIPopupPanel popupPanel =  UIPopupPanelManager.PlayPopup(m_tutorialName, PopupAttribute.Reservation);
            popupPanel.onCloseEvent = UnlockButton;
        }
        else if(go == BtnBackToGame)
        {
            m_gameSystem.ResumeGame();
            Out();
        }
        else if(go == BtnQuit)
        {
            // Quitting skips ResumeGame, so time is resumed directly before the main menu loads.
            TimeHelper.Resume();
            SceneManager.Instance.ChangeSceneAsync(SceneManager.Scene.MainMenu);
            Out();
        }
    }
}
