/*
 * Shop popup with two tabs, pebble and stamina, where one tab's content plays and the other is
 * stopped. Play and the tab-button clicks both go through ChangeTap, which records the selected
 * tab and starts its content with the onStartPanel callback. The tab switch animation plays only
 * when moving to a different tab. OnIn restores the idle animation of the current tab when the
 * panel is shown.
 */
using UnityEngine;

public class UIPopupPanelShop : UIPopupPanel
{
    public enum ShopType
    {
        None = -1,
        Pebble,
        Stamina,
        Count,
    }

    public Animation animationTab;
    public GameObject btnPebble;
    public GameObject btnStamina;

    public UIShopPebble uiShopPebble;
    public UIShopStamina uiShopStamina;

    /// <summary>
    /// Stays None until the first tab is chosen, so the first Play skips the switch animation.
    /// </summary>
    private ShopType m_selectShopType = ShopType.None;

    public System.Action<Mainmenu.MenuType> onStartPanel;

    void Awake()
    {
        UIEventListener.Get(btnPebble).onClick = OnEventClick;
        UIEventListener.Get(btnStamina).onClick = OnEventClick;
    }

    override protected void OnIn(bool isFirstCall)
    {
        switch (m_selectShopType)
        {
            case ShopType.Pebble:
                // Pebble pairs with the ShopTab2 clips and Stamina with ShopTab1, here and in Play
                // and OnEventClick.
                animationTab.Play("ShopTab2Idle");
                break;

            case ShopType.Stamina:
                animationTab.Play("ShopTab1Idle");
                break;
        }
    }

    public void Play(ShopType _shopType)
    {
        if (m_selectShopType != ShopType.None && m_selectShopType != _shopType)
        {
            switch (_shopType)
            {
                case ShopType.Pebble:
                    animationTab.Play("ShopTab2On");
                    break;

                case ShopType.Stamina:
                    animationTab.Play("ShopTab1On");
                    break;
            }
        }

        ChangeTap(_shopType);
    }

    void ChangeTap(ShopType _shopType)
    {
        m_selectShopType = _shopType;

        switch (_shopType)
        {
            case ShopType.Pebble:
                // Only the stamina tab also gets OpenRewardCenter, which forwards the RewardCenter
                // menu to onStartPanel.
                uiShopPebble.Play(onStartPanel);
                uiShopStamina.Stop();
                break;

            case ShopType.Stamina:
                uiShopStamina.Play(OpenRewardCenter, onStartPanel);
                uiShopPebble.Stop();
                break;
        }
    }

    void OpenRewardCenter()
    {
        if (onStartPanel != null)
        {
            onStartPanel(Mainmenu.MenuType.RewardCenter);
        }
    }

    /// <summary>
    /// Unlike Play, a click animates even when no tab was selected yet; clicking the current tab
    /// restarts its content without animation.
    /// </summary>
    void OnEventClick(GameObject go)
    {
        if (btnPebble == go)
        {
            if (m_selectShopType != ShopType.Pebble)
                animationTab.Play("ShopTab2On");

            ChangeTap(ShopType.Pebble);
        }
        else if (btnStamina == go)
        {
            if (m_selectShopType != ShopType.Stamina)
                animationTab.Play("ShopTab1On");

            ChangeTap(ShopType.Stamina);
        }
    }
}
