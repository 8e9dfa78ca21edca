/*
 * Pause menu with restart, resume and main-menu buttons whose actions are supplied through Init.
 * Each button press runs the matching action, if one is set, and then stops the panel, so the
 * action runs while the panel is still open. The device back button is treated as a press of
 * Resume, including its sound.
 */
using UnityEngine;
using Olympic.Common;

public class UIPopupPanelPause : UIPopupPanel
{
    public GameObject btnRestart;
    public GameObject btnResume;
    public GameObject btnMainmenu;

    System.Action onRestart;
    System.Action onResume;
    System.Action onMainmenu;

    void Awake()
    {
        UIEventListener.Get(btnRestart).onClick += OnClickFunction;
        UIEventListener.Get(btnResume).onClick += OnClickFunction;
        UIEventListener.Get(btnMainmenu).onClick += OnClickFunction;
    }

    protected override void OnIn(bool isFirstCall)
    {
    }

    protected override void OnUpdate()
    {
        // The back button is handled only while the manager's isOutPanel check returns true for
        // this panel.
        if(InputHelper.IsPressedBackButton && UIPopupPanelManager.Instance.isOutPanel(this) == true)
        {
            UIPlaySound.TakeOutSound(btnResume);
            OnClickFunction(btnResume);
            return;
        }
    }

    /// <summary>
    /// Should be called before the player can click. An action left null is skipped, but the panel
    /// still closes.
    /// </summary>
    public void Init(System.Action _onRestart, System.Action _onResume, System.Action _onMainMenu)
    {
        onRestart = _onRestart;
        onResume = _onResume;
        onMainmenu = _onMainMenu;
    }

    void OnClickFunction(GameObject go)
    {
        if (go == btnRestart)
        {
            if (onRestart != null)
                onRestart();
        }
        else if (go == btnResume)
        {
            if (onResume != null)
                onResume();
        }
        else if (go == btnMainmenu)
        {
            if (onMainmenu != null)
                onMainmenu();
        }

        UIPopupPanelManager.Stop(this);
    }
}
