/*
 * Runs the equipment popup, which has six equipment slots, one per sport, and two consumable
 * boosts keyed ChanceStart and ChanceUp. For each boost it shows the table price, either the owned
 * amount or a countdown to the next free one, and a check mark. When the mark is set, the boost is
 * flagged for use in EquipManager and in the options. OnIn rebuilds the display and may show a
 * level-up message, and OnUpdate ticks the countdowns every frame. Buying goes through a confirm
 * box and a server request, and OnOut saves the options.
 */
using UnityEngine;
using I2.Loc;

public class UIPanelPopupEquipItem : UIPopupPanel
{
    /// <summary>
    /// Seconds per hour and per minute, used to split a countdown. For example, 3725 s gives 3725 /
    /// 3600 = 1 hour, 3725 % 3600 / 60 = 2 minutes and 3725 % 60 = 5 seconds.
    /// </summary>
    private const int HOUR = 60 * 60;
    private const int MINUTE = 60;
    public UIScrollView uiScrollView;

    [SerializeField]
    private GameObject objectChanceActivated;
    [SerializeField]
    private GameObject objectChanceGuageUp;
    [SerializeField]
    private GameObject objectPurchaseChanceActivateItem;
    [SerializeField]
    private GameObject objectPurchaseChanceGuageUpItem;

    [SerializeField]
    private GameObject checkedChanceActivated;
    [SerializeField]
    private GameObject checkChanceGuageUp;

    [SerializeField]
    private UILabel labelChanceActivateItemCost;
    [SerializeField]
    private UILabel labelChanceGuageUpItemCost;

    [SerializeField]
    private UILabel labelChangeActivateItemCount;
    [SerializeField]
    private UILabel labelChangeUpItemCount;

    [SerializeField]
    private UILabel labelChangeActivateItemRemainTime;
    [SerializeField]
    private UILabel labelChangeUpItemRemainTime;

    [SerializeField]
    private EquipSlotContent[] arrObjectSlotContent;

    [SerializeField]
    private AudioClip audioCheck;
    [SerializeField]
    private AudioClip audioCancel;
    [SerializeField]
    private AudioClip audioBuy;

    /// <summary>
    /// Boost picked by a purchase click. It is kept in a field because the confirm callback takes
    /// no arguments.
    /// </summary>
    Olympic.Common.eConsumableItem m_eSelectedItemToPurchase;

    void Awake()
    {
        // Items are found by their Effect text. The "#,###" format adds group separators, so 1500
        // shows as "1,500" and a cost of 0 shows as an empty string. With no matching row, the
        // label keeps its existing text.
        var _consumableData_ChanceStart = TableManager.Instance.BaseConsumableitems.Find(x => x.Effect.Equals("Chance Start"));
        if (_consumableData_ChanceStart != null)
        {
            labelChanceActivateItemCost.text = _consumableData_ChanceStart.BuyCost.ToString("#,###");
        }

        var _consumableData_ChanceUp = TableManager.Instance.BaseConsumableitems.Find(x => x.Effect.Equals("Chance Up"));
        if (_consumableData_ChanceUp != null)
        {
            labelChanceGuageUpItemCost.text = _consumableData_ChanceUp.BuyCost.ToString("#,###");
        }

        // All four clickable objects share one handler, which tells them apart by the sender.
        UIEventListener.Get(objectChanceActivated.gameObject).onClick += OnClickFunction;
        UIEventListener.Get(objectChanceGuageUp.gameObject).onClick += OnClickFunction;
        UIEventListener.Get(objectPurchaseChanceActivateItem.gameObject).onClick += OnClickFunction;
        UIEventListener.Get(objectPurchaseChanceGuageUpItem.gameObject).onClick += OnClickFunction;
    }

    protected override void OnIn(bool IsFirstCall)
    {
        InitItemCountsDisplay();

        InitEquipList();

        // A check mark shows only when the use flag is set and at least one of the item is owned,
        // so a flag left on with none owned appears unchecked.
        checkedChanceActivated.SetActive(EquipManager.Instance.IsChanceActivateItemUsing && EquipManager.Instance.GetConsumableItemData(Olympic.Common.eConsumableItem.ChanceStart).Amount > 0);
        checkChanceGuageUp.SetActive(EquipManager.Instance.IsChanceUpItemUsing && EquipManager.Instance.GetConsumableItemData(Olympic.Common.eConsumableItem.ChanceUp).Amount > 0);

        // Both branches reset the medal counter and show the level-up message for EquipManager's
        // LevelUpSportKey. The first branch fires only on the panel's first opening, and only once
        // per level-up because it clears the flag.
        if (IsFirstCall && EquipManager.Instance.IsEquipLeveledUp)
        {
            EquipManager.Instance.IsEquipLeveledUp = false;
            SportRankingDataManager.Instance.m_medalNotAcquredCount = 0;
            MessageBoxManager.Instance.PlayOkPopup(LocalizationManager.GetTermTranslationArgs("EquipMsg_LevelUp", LocalizationManager.GetTermTranslation(EquipManager.Instance.LevelUpSportKey.ToString())));
        }
        else if (SportRankingDataManager.Instance.m_medalNotAcquredCount >= CommonDefine.medalNotAcquiredCountToPopup)
        {
            SportRankingDataManager.Instance.m_medalNotAcquredCount = 0;
            MessageBoxManager.Instance.PlayOkPopup(LocalizationManager.GetTermTranslationArgs("EquipMsg_LevelUp", LocalizationManager.GetTermTranslation(EquipManager.Instance.LevelUpSportKey.ToString())));
        }
    }

    protected override void OnOut()
    {
        // Options are saved on close, after any SetChanceStartItem or SetChanceUpItem calls made
        // by the check toggles.
        OptionManager.Instance.Save();

        EquipManager.Instance.InitLevelupIndicator();
    }

    private void InitEquipList()
    {
        // Slot i gets sport value i + 1, so the array needs at least six entries and the sports
        // used are values 1 to 6.
        for (int i = 0; i < 6; i++)
        {
            arrObjectSlotContent[i].InitInfo((Olympic.Common.eSport)(i + 1), this);
        }
    }

    private void InitItemCountsDisplay()
    {
        // The top bar's player data is refreshed only when a top bar exists in the scene.
        UIPopupPanelTopBar uiPopupPanelTopBar = GameObject.FindObjectOfType<UIPopupPanelTopBar>();
        if (uiPopupPanelTopBar != null)
            uiPopupPanelTopBar.RefreshPlayerData();

        // Every item that is not ChanceStart is shown in the ChanceUp labels. An amount above zero
        // shows the count, exactly zero shows the countdown, and a negative amount hides both.
        for (int i = 0; i < EquipManager.Instance.m_listPlayerItems.Count; i++)
        {
            Olympic.Common.ConsumableItemData itemData = EquipManager.Instance.m_listPlayerItems[i];

            if (itemData.ItemKey.Equals(Olympic.Common.eConsumableItem.ChanceStart))
            {
                labelChangeActivateItemCount.text = itemData.Amount.ToString();

                if(itemData.Amount > 0){
                    labelChangeActivateItemCount.text = itemData.Amount.ToString();
                } else {
                    // The cast applies to the returned time before the division, so fractions of a
                    // second are dropped first.
                    int nHour = (int)EquipManager.Instance.GetRemainTimeToNextFreeChanceStart() / HOUR;
                    int nMinute = (int) EquipManager.Instance.GetRemainTimeToNextFreeChanceStart() % HOUR / MINUTE;
                    int nSecond = (int) EquipManager.Instance.GetRemainTimeToNextFreeChanceStart() % MINUTE;

                    labelChangeActivateItemRemainTime.text = LocalizationManager.GetTermTranslationArgs("Reward_Time_Message", nHour, nMinute, nSecond);
                }

                this.labelChangeActivateItemCount.gameObject.SetActive(itemData.Amount > 0);
                this.labelChangeActivateItemRemainTime.gameObject.SetActive(itemData.Amount == 0);
            }
            else
            {
                if(itemData.Amount > 0) {
                    labelChangeUpItemCount.text = itemData.Amount.ToString();
                } else {
                    int nHour = (int)EquipManager.Instance.GetRemainTimeToNextFreeChanceUp() / HOUR;
                    int nMinute = (int)EquipManager.Instance.GetRemainTimeToNextFreeChanceUp() % HOUR / MINUTE;
                    int nSecond = (int)EquipManager.Instance.GetRemainTimeToNextFreeChanceUp() % MINUTE;

                    labelChangeUpItemRemainTime.text = LocalizationManager.GetTermTranslationArgs("Reward_Time_Message", nHour, nMinute, nSecond);
                }

                this.labelChangeUpItemCount.gameObject.SetActive(itemData.Amount > 0);
                this.labelChangeUpItemRemainTime.gameObject.SetActive(itemData.Amount == 0);
            }
        }

    }

    protected override void OnUpdate()
    {
        // Runs every frame while the countdown is visible. Once the remaining time is no longer
        // above zero, the countdown is swapped for the count label showing 1, without re-reading
        // the owned amount.
        if(EquipManager.Instance.GetRemainTimeToNextFreeChanceUp() > 0 && labelChangeUpItemRemainTime.gameObject.activeSelf)
        {
            int nHour = (int)EquipManager.Instance.GetRemainTimeToNextFreeChanceUp() / HOUR;
            int nMinute = (int)EquipManager.Instance.GetRemainTimeToNextFreeChanceUp() % HOUR / MINUTE;
                    int nSecond = (int)EquipManager.Instance.GetRemainTimeToNextFreeChanceUp() % MINUTE;

            labelChangeUpItemRemainTime.text = LocalizationManager.GetTermTranslationArgs("Reward_Time_Message", nHour, nMinute, nSecond);
        }
        else if(labelChangeUpItemRemainTime.gameObject.activeSelf)
        {
            labelChangeUpItemRemainTime.gameObject.SetActive(false);
            labelChangeUpItemCount.gameObject.SetActive(true);
            labelChangeUpItemCount.text = "1";
        }

        if(EquipManager.Instance.GetRemainTimeToNextFreeChanceStart() > 0 && labelChangeActivateItemRemainTime.gameObject.activeSelf)
        {
            int nHour = (int) EquipManager.Instance.GetRemainTimeToNextFreeChanceStart() / HOUR;
            int nMinute = (int) EquipManager.Instance.GetRemainTimeToNextFreeChanceStart() % HOUR / MINUTE;
                    int nSecond = (int) EquipManager.Instance.GetRemainTimeToNextFreeChanceStart() % MINUTE;

            labelChangeActivateItemRemainTime.text = LocalizationManager.GetTermTranslationArgs("Reward_Time_Message", nHour, nMinute, nSecond);
        }
        else if(labelChangeActivateItemRemainTime.gameObject.activeSelf)
        {
            labelChangeActivateItemRemainTime.gameObject.SetActive(false);
            labelChangeActivateItemCount.gameObject.SetActive(true);
            labelChangeActivateItemCount.text = "1";
        }
    }

    private void OnUpdateSlot(GameObject _objectSlot, int _index, bool isUpdate)
    {
        EquipSlotContent content = _objectSlot.GetComponent<EquipSlotContent>();
        // Indexes past the six sports are ignored, which matches the mapping in InitEquipList.
        if (content != null && _index < 6)
            content.InitInfo((Olympic.Common.eSport)(_index + 1), this);
    }

    /// <summary>
    /// Slots and counts are refreshed before the message, so the panel is current when the box
    /// appears.
    /// </summary>
    public void RequestEquipLevelup(Olympic.Common.EquipLevelUpNotify notify)
    {
        InitEquipList();
        InitItemCountsDisplay();

        string sportName = LocalizationManager.GetTermTranslation(notify.Equip.SportKey.ToString());
        string message = LocalizationManager.GetTermTranslationArgs("EquipMsg_LevelUp", sportName);

        MessageBoxManager.Instance.PlayOkPopup(message);
    }

    private void OnClickFunction(GameObject go)
    {
        if (go == objectChanceActivated.gameObject)
        {
            // The check mark's visible state is the toggle state. Unchecking always works.
            // Checking needs at least one item owned; otherwise nothing changes and no sound
            // plays.
            if (checkedChanceActivated.activeSelf)
            {
                checkedChanceActivated.SetActive(false);
                EquipManager.Instance.IsChanceActivateItemUsing = false;
                OptionManager.Instance.SetChanceStartItem(false);

                AudioManager.Instance.PlayAudioClip(audioCancel);
            }
            else
            {
                if (EquipManager.Instance.GetConsumableItemData(Olympic.Common.eConsumableItem.ChanceStart).Amount > 0)
                {
                    checkedChanceActivated.SetActive(true);
                    EquipManager.Instance.IsChanceActivateItemUsing = true;
                    OptionManager.Instance.SetChanceStartItem(true);

                    AudioManager.Instance.PlayAudioClip(audioCheck);
                }
            }
        }
        else if (go == objectChanceGuageUp.gameObject)
        {
            if (checkChanceGuageUp.activeSelf)
            {
                checkChanceGuageUp.SetActive(false);
                EquipManager.Instance.IsChanceUpItemUsing = false;
                OptionManager.Instance.SetChanceUpItem(false);

                AudioManager.Instance.PlayAudioClip(audioCancel);
            }
            else
            {
                if (EquipManager.Instance.GetConsumableItemData(Olympic.Common.eConsumableItem.ChanceUp).Amount > 0)
                {
                    checkChanceGuageUp.SetActive(true);
                    EquipManager.Instance.IsChanceUpItemUsing = true;
                    OptionManager.Instance.SetChanceUpItem(true);

                    AudioManager.Instance.PlayAudioClip(audioCheck);
                }
            }
        }
        else if (go == objectPurchaseChanceActivateItem)
        {
            var _consumableData_ChanceStart = TableManager.Instance.BaseConsumableitems.Find(x => x.Effect.Equals("Chance Start"));
            int nCostPebble = _consumableData_ChanceStart.BuyCost;

            // An item the player cannot afford shows the failure box and returns before the
            // selection is stored. Having enough pebbles only opens the confirm box; the purchase
            // itself starts in OnOKtoPurchaseItem.
            if (nCostPebble > AccountManager.Instance.m_Pebble)
            {
                MessageBoxManager.Instance.PlayOkPopup(LocalizationManager.GetTermTranslation("Fail"));
                return;
            }

            m_eSelectedItemToPurchase = Olympic.Common.eConsumableItem.ChanceStart;
            string szItemName = LocalizationManager.GetTermTranslation("ChanceStart");
            string szConfirmMessage = LocalizationManager.GetTermTranslationArgs("ItemMsg_ConfirmPurchase",
                szItemName, nCostPebble.ToString("#,###"));
            MessageBoxManager.Instance.PlayOkCancelPopup(
                szConfirmMessage,
                OnOKtoPurchaseItem);
        }
        else if (go == objectPurchaseChanceGuageUpItem)
        {
            var _consumableData_ChanceUp = TableManager.Instance.BaseConsumableitems.Find(x => x.Effect.Equals("Chance Up"));
            int nCostPebble = _consumableData_ChanceUp.BuyCost;

            if (nCostPebble > AccountManager.Instance.m_Pebble)
            {
                MessageBoxManager.Instance.PlayOkPopup(LocalizationManager.GetTermTranslation("Fail"));
                return;
            }
            m_eSelectedItemToPurchase = Olympic.Common.eConsumableItem.ChanceUp;
            string szItemName = LocalizationManager.GetTermTranslation("ChanceUp");
            string szConfirmMessage = LocalizationManager.GetTermTranslationArgs("ItemMsg_ConfirmPurchase",
                szItemName, nCostPebble.ToString("#,###"));
            MessageBoxManager.Instance.PlayOkCancelPopup(
                szConfirmMessage,
                OnOKtoPurchaseItem);
        }
    }

    /// <summary>
    /// This function sends a request to purchase a consumable item to the server.
    /// </summary>
    private void OnOKtoPurchaseItem()
    {
        AudioManager.Instance.PlayAudioClip(audioBuy);

        // The response handler is set before the request is sent. It stops the loading indicator
        // under the same key that starts it below, reads the reply as a purchase notice, shows the
        // success box and rebuilds the counts.
        PacketManager.Instance.ResponseCallback = delegate (GarmeLia.Common.BaseNotify _notify)
        {
            NetworkLoading.Stop("RequestConsumableItemPurchase");

            Olympic.Common.ConsumableItemPurchaseNotify notify = (Olympic.Common.ConsumableItemPurchaseNotify)_notify;
            string itemName = LocalizationManager.GetTermTranslation(notify.Item.ItemKey.ToString());
            string message = LocalizationManager.GetTermTranslationArgs("ItemPurcahseSuccess", itemName);

            MessageBoxManager.Instance.PlayOkPopup(message);
            InitItemCountsDisplay();

            return;
        };

        PacketManager.Instance.RequestConsumableItemPurchase(m_eSelectedItemToPurchase);
        NetworkLoading.Play("RequestConsumableItemPurchase");
    }
}
