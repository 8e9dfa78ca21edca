/*
 * Shows one sport's equipment card: the current level, its effect, progress toward the next level
 * and the pebble price to level up at once, and then runs that purchase. InitInfo joins the
 * player's equip record for the sport with the table rows for the current and next level, fills
 * the labels and caches the next level's point and cost targets. A click checks the next row and
 * the balance and asks for confirmation. OnOKToUpgrade then sends the request, and its response
 * handler recomputes the price from the cached fields, deducts it and hands the result to the
 * owning panel.
 */
using UnityEngine;
using System.Collections.Generic;
using BaseCommon;
using I2.Loc;

public class EquipSlotContent : MonoBehaviour {

    [SerializeField]
    UITexture texturePortrait;

    [SerializeField]
    UILabel labelCurrentLevel;

    [SerializeField]
    UILabel labelName;

    [SerializeField]
    UILabel labelDescription;

    [SerializeField]
    UILabel labelGuagePercent;

    [SerializeField]
    UISlider sliderGuagePercent;

    [SerializeField]
    UILabel labelNextLevel;

    [SerializeField]
    UILabel labelNextLevelDescription;

    [SerializeField]
    UILabel labelNextLevelCost;

    [SerializeField]
    GameObject btnLevelupImmedietly;

    [SerializeField]
    GameObject objectLeveledUpIndicate;

    [SerializeField]
    GameObject objLevelUpOBjects;

    [SerializeField]
    UILabel MaxLevelIndicator;

    [SerializeField]
    AudioClip audioBuy;

    /// <summary>
    /// Owning panel, set by InitInfo and handed the server result after a successful level-up.
    /// </summary>
    UIPanelPopupEquipItem m_panelEquipItem;
    /// <summary>
    /// Player points, the next level's point target and its base cost, cached so the response
    /// handler can recompute the price the player confirmed; zeroed targets mean there is no next
    /// level.
    /// </summary>
    int m_lastPoint;
    int m_lastLevelUpPoint;
    int m_lastLevelUpCost;

    /// <summary>
    /// Table rows for the current level and the one after it; a null next row marks the top of the
    /// table and blocks the level-up click.
    /// </summary>
    BaseEquip m_equipItemLevel;
    BaseEquip m_equipItemNextLevel;

    int m_maxEquipLevel;
    /// <summary>
    /// Discounted price shown on the card, checked against the pebble balance and quoted in the
    /// confirmation.
    /// </summary>
    int m_cost;

    void Awake()
    {
        // OnClickFunction compares the sender, so only this button triggers the level-up flow.
        UIEventListener.Get(btnLevelupImmedietly).onClick += OnClickFunction;
        m_maxEquipLevel = TableManager.Instance.GameConfig.GetMaxEquipLevel();
        this.Initialize();
    }

    void Initialize()
    {
        // Only the texture's name is cleared; the image itself stays assigned.
        texturePortrait.mainTexture.name = string.Empty;
        labelCurrentLevel.text = string.Empty;
        labelName.text = string.Empty;

        labelDescription.text = string.Empty;
        labelGuagePercent.text = "0%";
        sliderGuagePercent.value = 0;
        labelNextLevel.text = string.Empty;
        labelNextLevelDescription.text = string.Empty;
        labelNextLevelCost.text = string.Empty;
    }

    public void InitInfo(Olympic.Common.eSport sportType, UIPanelPopupEquipItem equipItem)
    {
        // Player record and every table row for the sport; without a player record the card is
        // reset to blanks instead.
        EquipDataAddLevelUp equipItemData = EquipManager.Instance.m_listPlayerEqups.Find(x=>x.SportKey.Equals(sportType));
        List<BaseCommon.BaseEquip> _basEquipLevel = TableManager.Instance.BaseEquips.FindAll(x => x.SportKey.Equals((int)sportType));

        if (null != equipItemData)
        {
            m_panelEquipItem = equipItem;

            m_lastPoint = equipItemData.Point;

            // With no table rows the method stops after caching the panel and points, leaving
            // labels and level rows from any earlier call.
            if (null == _basEquipLevel || _basEquipLevel.Count == 0)
                return;

            // The next row is matched by level + 1, so its LevelUpPoint and LevelUpCost are what
            // it takes to reach it.
            m_equipItemLevel = _basEquipLevel.Find(x => x.Level == equipItemData.Level);            
            m_equipItemNextLevel = _basEquipLevel.Find(x => x.Level == equipItemData.Level + 1);

            objectLeveledUpIndicate.SetActive(equipItemData.bLevelUp);

            texturePortrait.mainTexture = AssetBundleManager.Instance.GetEquipmentImg(m_equipItemLevel.AssetID);

            if (null != m_equipItemNextLevel)
            {
                m_lastLevelUpCost = m_equipItemNextLevel.LevelUpCost;
                m_lastLevelUpPoint = m_equipItemNextLevel.LevelUpPoint;

                labelCurrentLevel.text = "Lv." + equipItemData.Level.ToString();
                labelName.text = LocalizationManager.GetTermTranslation(sportType.ToString());
                labelDescription.text = LocalizationManager.GetTermTranslationArgs("EquipDescription_Current", m_equipItemLevel.EffectValue);

                // A zero point target counts as full: the gauge shows the max-level text and a
                // full bar, and no division by zero happens.
                if (m_equipItemNextLevel.LevelUpPoint == 0)
                {
                    labelGuagePercent.text = LocalizationManager.GetTermTranslation("EquipLevelMax");
                    sliderGuagePercent.value = 1;
                }
                else
                {
                    labelGuagePercent.text = equipItemData.Point + " / " + m_equipItemNextLevel.LevelUpPoint;
                    // Example: 30 points toward a target of 100 fills the bar to 0.3.
                    sliderGuagePercent.value = (equipItemData.Point == 0 ? 0 : ((float)equipItemData.Point / (float)m_equipItemNextLevel.LevelUpPoint));
                }

                // At or above the configured max level the next-level label stays empty, even when
                // the table has a higher row.
                labelNextLevel.text = equipItemData.Level >= m_maxEquipLevel ? string.Empty : "Lv." + m_equipItemNextLevel.Level.ToString();
                labelNextLevelDescription.text = LocalizationManager.GetTermTranslationArgs("EquipDescription_Current", m_equipItemNextLevel.EffectValue);

                // Collected points discount the price in proportion: cost 500 with 30 of 100
                // points gives 0.3, a discount of 150 and a price of 350.
                float percent = m_equipItemNextLevel.LevelUpPoint == 0 ? 0f : (float)equipItemData.Point / (float)m_equipItemNextLevel.LevelUpPoint;
                float costDiscountValue = m_equipItemNextLevel.LevelUpCost * percent;

                // A discount under one pebble is raised to one, so any progress lowers the price:
                // cost 10 with 1 of 50 points gives 0.2, raised to 1, price 9.
                if ((costDiscountValue > 0) && (costDiscountValue < 1))
                    costDiscountValue = 1;

                m_cost = m_equipItemNextLevel.LevelUpCost - Mathf.RoundToInt(costDiscountValue);
                labelNextLevelCost.text = m_cost.ToString();

                // Level-up controls and the max indicator exclude each other, chosen by the
                // configured max level rather than by the table.
                objLevelUpOBjects.SetActive(equipItemData.Level < m_maxEquipLevel);
                MaxLevelIndicator.gameObject.SetActive(equipItemData.Level >= m_maxEquipLevel);
            }

            else
            {
                // Without a next row the cached targets are zeroed, so a later recomputation gives
                // no discount.
                m_lastLevelUpCost = 0;
                m_lastLevelUpPoint = 0;

                labelCurrentLevel.text = "Lv." + equipItemData.Level.ToString();
                labelName.text = LocalizationManager.GetTermTranslation(sportType.ToString());
                labelDescription.text = LocalizationManager.GetTermTranslationArgs("EquipDescription_Current", m_equipItemLevel.EffectValue);
                labelGuagePercent.text = LocalizationManager.GetTermTranslation("EquipLevelMax");
                sliderGuagePercent.value = 1;
                labelNextLevel.text = string.Empty;
                labelNextLevelDescription.text = LocalizationManager.GetTermTranslation("EquipMsg_MaxLevel");
                objLevelUpOBjects.SetActive(false);
                MaxLevelIndicator.gameObject.SetActive(true);

            }

        }
        else
        {
            this.Initialize();
        }

    }

    void OnClickFunction(GameObject go)
    {
        if (go == btnLevelupImmedietly)
        {
            // A top-level item shows the max-level message, and an unaffordable price shows the
            // fail message; only then is confirmation asked.
            if (null == m_equipItemNextLevel)
            {
                MessageBoxManager.Instance.PlayOkPopup(LocalizationManager.GetTermTranslation("EquipMsg_MaxLevel"));
                return;
            }

            if (m_cost > AccountManager.Instance.m_Pebble)
            {
                MessageBoxManager.Instance.PlayOkPopup(LocalizationManager.GetTermTranslation("Fail"));
                return;
            }

            string itemName = LocalizationManager.GetTermTranslation(((Olympic.Common.eSport)m_equipItemNextLevel.SportKey).ToString());
            // With the '#,###' format a cost of 1234 shows as 1,234 and a cost of 0 shows as an
            // empty string.
            string msg = LocalizationManager.GetTermTranslationArgs("EquipMsg_ConfirmUpgrade", itemName, m_cost.ToString("#,###"));
            MessageBoxManager.Instance.PlayOkCancelPopup(msg, OnOKToUpgrade, null);
        }
    }

    void OnOKToUpgrade()
    {
        AudioManager.Instance.PlayAudioClip(audioBuy);

        // Runs when the server answers: it stops the loading indicator started below under the
        // same key, then on success charges the player.
        System.Action<GarmeLia.Common.BaseNotify> responseLevelUp = (_notify) =>
        {
            NetworkLoading.Stop("RequestEquipLevelUp");
            Olympic.Common.EquipLevelUpNotify notifyEquip = (Olympic.Common.EquipLevelUpNotify)_notify;

            if (notifyEquip.Result && notifyEquip.Equip != null)
            {
                // Same formula as InitInfo but from the cached fields, so the deducted amount
                // matches the confirmed price unless InitInfo ran again in between.
                float percent = m_lastLevelUpPoint == 0 ? 0f : (float)m_lastPoint / (float)m_lastLevelUpPoint;
                float costDiscountValue = m_lastLevelUpCost * percent;

                if ((costDiscountValue > 0) && (costDiscountValue < 1))
                    costDiscountValue = 1;

                m_cost = m_lastLevelUpCost - Mathf.RoundToInt(costDiscountValue);

                // The balance is reduced locally; the server result itself is only forwarded to
                // the panel.
                AccountManager.Instance.m_Pebble -= m_cost;

                m_panelEquipItem.RequestEquipLevelup(notifyEquip);                
            }
        };
        // The callback is set before the request is sent so the response can be routed to it.
        PacketManager.Instance.ResponseCallback = responseLevelUp;
        PacketManager.Instance.RequestEquipLevelUp((Olympic.Common.eSport)m_equipItemNextLevel.SportKey);
        NetworkLoading.Play("RequestEquipLevelUp", 0f);
    }
}
