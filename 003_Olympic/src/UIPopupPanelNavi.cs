/*
 * Navigation bar panel whose five buttons ask the menu owner to switch menus and whose icons
 * animate to show the current menu. Mainmenu registers its StartPanel through RegisterEvent and
 * calls ExceptionBackButton after each switch. That method maps the menu to an icon, and
 * IconAnimation then drives every UINaviIcon. A selection made before the panel first comes in is
 * only recorded, and OnIn replays it. OnUpdateUI keeps the three notification badges in step with
 * equipment, mail and reward state.
 */
using System;
using UnityEngine;

public class UIPopupPanelNavi : UIPopupPanel
{

    public GameObject btnHome;
    public GameObject btnMailBox;
    public GameObject btnRewardCenter;
    public GameObject btnRanking;
    public GameObject btnEquipments;

    public UINaviIcon[] uiNaviIcon;
    public GameObject objectItemEquipBadge;
    public GameObject objectMailBoxBadge;
    public GameObject objectRewardCenterBadge;

    

    /// <summary>
    /// Set on the first OnIn and never cleared. Until then, IconAnimation only records the
    /// selection.
    /// </summary>
    bool m_isFirstCall;
    /// <summary>
    /// None until a menu with an icon is shown; otherwise it is used as an index into uiNaviIcon.
    /// </summary>
    UINaviIcon.IconOrder currentEnabledMenu = UINaviIcon.IconOrder.None;

    System.Action<Mainmenu.MenuType> onStartPanel;

    void Awake()
    {
        // All five buttons share one handler, which tells them apart by the clicked object.
        UIEventListener.Get(btnHome).onClick               = OnClickFunc;
        UIEventListener.Get(btnMailBox).onClick            = OnClickFunc;
        UIEventListener.Get(btnRewardCenter).onClick       = OnClickFunc;
        UIEventListener.Get(btnRanking).onClick            = OnClickFunc;
        UIEventListener.Get(btnEquipments).onClick         = OnClickFunc;
    }

    protected override void OnIn(bool isFirstCall)
    {
        if (isFirstCall)
            m_isFirstCall = true;
        // Replays the recorded selection on every icon once the bar is first shown.
        if (isFirstCall && currentEnabledMenu != UINaviIcon.IconOrder.None)
        {
            foreach (UINaviIcon icon in uiNaviIcon)
            {
                icon.Play(currentEnabledMenu);
            }
        }
    }

    protected override void OnUpdateUI()
    {
        // SetActive is called only when the wanted state differs from the current one.
        if (objectItemEquipBadge.activeSelf != EquipManager.Instance.IsEquipLeveledUp)
        {
            objectItemEquipBadge.SetActive(EquipManager.Instance.IsEquipLeveledUp);
        }

        if (objectMailBoxBadge.activeSelf != AccountManager.Instance.m_isMail)
        {
            objectMailBoxBadge.SetActive(AccountManager.Instance.m_isMail);
        }

        // The reward badge shows only when the cooldown has ended and a video ad is available.
        if (objectRewardCenterBadge.activeSelf != (AccountManager.Instance.RewardCenter.IsEndCooltime && PluginFyberManager.Instance.IsVideoAd))
        {
            objectRewardCenterBadge.SetActive(AccountManager.Instance.RewardCenter.IsEndCooltime && PluginFyberManager.Instance.IsVideoAd);
        }
    }

    public void RegisterEvent(System.Action<Mainmenu.MenuType> _onStartPanel)
    {
        onStartPanel = _onStartPanel;
    }

    public void ExceptionBackButton(Mainmenu.MenuType _menuType)
    {
        // Menus with no case, such as Shop or Welcome, leave the highlight as it is.
        switch (_menuType)
        {
            case Mainmenu.MenuType.SportSelect:
                IconAnimation(UINaviIcon.IconOrder.Home);
                break;
            case Mainmenu.MenuType.ItemEquip:
                IconAnimation(UINaviIcon.IconOrder.Equip);
                break;
            case Mainmenu.MenuType.RewardCenter:
                IconAnimation(UINaviIcon.IconOrder.Reward);
                break;
            case Mainmenu.MenuType.MailBox:
                IconAnimation(UINaviIcon.IconOrder.MailBox);
                break;
            case Mainmenu.MenuType.Ranking:
                IconAnimation(UINaviIcon.IconOrder.Rank);
                break;
        }
    }

    public void IconAnimation(UINaviIcon.IconOrder iconOrder)
    {
        // Choosing the icon that is already current only replays its enable clip. uiNaviIcon must
        // be ordered like IconOrder, because the value is used as the index.
        if (currentEnabledMenu == iconOrder)
        {
            uiNaviIcon[(int)currentEnabledMenu].PlayEndableAnimation();
            return;
        }

        currentEnabledMenu = iconOrder;

        // Before the first OnIn, the choice is only stored.
        if (m_isFirstCall)
        {
            foreach(UINaviIcon icon in uiNaviIcon)
            {
                icon.Play(currentEnabledMenu);
            }
        }
    }

    public void DisableCurrentAnimIconState()
    {
        // Count is guarded too, because as an index it would point past the five icons.
        if (currentEnabledMenu == UINaviIcon.IconOrder.None || currentEnabledMenu == UINaviIcon.IconOrder.Count)
            return;

        uiNaviIcon[(int)currentEnabledMenu].PlayDisableAnimation();
    }

    void OnClickFunc(GameObject go)
    {
        // Home still works in offline mode, while the other buttons return early when offline.
        if (go == btnHome)
        {
            if (onStartPanel != null)
            {
                onStartPanel(Mainmenu.MenuType.SportSelect);
            }
        }
        else if (go == btnMailBox)
        {
            if (AccountManager.Instance.IsOfflineMode) return;

            if (onStartPanel != null)
            {
                onStartPanel(Mainmenu.MenuType.MailBox);
            }
        }
        else if (go == btnRewardCenter)
        {
            if (AccountManager.Instance.IsOfflineMode) return;

            if (onStartPanel != null)
            {
                onStartPanel(Mainmenu.MenuType.RewardCenter);
            }
        }
        else if (go == btnRanking)
        {
            if (AccountManager.Instance.IsOfflineMode) return;

            onStartPanel(Mainmenu.MenuType.Ranking);
        }
        else if (go == btnEquipments)
        {
            if (AccountManager.Instance.IsOfflineMode) return;

            onStartPanel(Mainmenu.MenuType.ItemEquip);

            return;
        }
    }
}
