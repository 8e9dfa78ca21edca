/*
 * Base for in-game HUD panels. It wires the pause button, enables the fever gauge when the game
 * system supports fever, and shows icons for the active consumable items. Subclasses extend it
 * through OnAwake and OnInit. Init must run before UpdateFever or a pause click, since both read
 * m_gameSystem.
 */
using UnityEngine;
using Olympic.Common;

public class UIPopupPanelIngameBase : UIPopupPanel
{
    public GameObject btnPause;
    public UIIngameChanceGauge uiIngameChanceGauge;
    public UISprite[] spriteItem;

    protected GameSystemBase m_gameSystem;

    void Awake()
    {
        UIEventListener.Get(btnPause).onClick += OnClickedPause;

        // Runs after the pause wiring, so subclasses can rely on it.
        OnAwake();
    }

    protected virtual void OnAwake()
    {
    }

    public void Init(GameSystemBase _gameSystem)
    {
        m_gameSystem = _gameSystem;

        if (null != uiIngameChanceGauge)
        {
            // The gauge's enabled state comes from the game system; UpdateFever only drives it
            // while enabled.
            uiIngameChanceGauge.SetEnable(m_gameSystem.IsFeverSystem);
        }

        ActiveItem();

        OnInit();
    }

    protected virtual void OnInit()
    {
    }

    protected void UpdateFever()
    {
        if (null != uiIngameChanceGauge && uiIngameChanceGauge.IsEnable)
        {
            uiIngameChanceGauge.Play(m_gameSystem.CurrentFever, m_gameSystem.FeverGauge, m_gameSystem.IsMaxFever);
        }
    }

    private void OnClickedPause(GameObject go)
    {
        m_gameSystem.PauseGame();
    }

    void ActiveItem()
    {
        // Fills slots in order, ChanceStart then ChanceUp, so spriteItem needs two entries when
        // both are active; unused slots are hidden.
        int itemCount = 0;

        if (EquipManager.Instance.IsChanceActivateItemUsing)
        {
            spriteItem[itemCount].spriteName = CommonSpriteName.GetConsumableItem((int)eConsumableItem.ChanceStart);
            itemCount++;
        }

        if (EquipManager.Instance.IsChanceUpItemUsing)
        {
            spriteItem[itemCount].spriteName = CommonSpriteName.GetConsumableItem((int)eConsumableItem.ChanceUp);
            itemCount++;
        }

        for (int i = 0; i < spriteItem.Length; ++i)
            spriteItem[i].gameObject.SetActive(itemCount > i ? true : false);
    }
}
