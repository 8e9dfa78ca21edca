/*
 * Tracks the player's equipment and consumable items and which chance items are active. A single
 * component is found in the scene or created on demand. UpdateEquipInfo copies a level result into
 * the matching equipment entry and sets its level-up flag, which InitLevelupIndicator clears
 * again. CheckItemActive rebuilds both item flags from a used-item list, syncing stored amounts
 * and restarting the free-item cooldown when an amount runs out.
 */
using System.Collections.Generic;
using Olympic.Common;
using UnityEngine;
using BaseCommon;

/// <summary>
/// Equipment data plus a flag marking that this entry's equipment just leveled up.
/// </summary>
public class EquipDataAddLevelUp : EquipData
{
    public bool bLevelUp;
}

public class EquipManager : MonoBehaviour
{
    private static EquipManager m_instance = null;
    /// <summary>
    /// An EquipManager already in the scene is reused first. Otherwise a new object is built that
    /// survives scene loads; a found instance is not marked DontDestroyOnLoad here.
    /// </summary>
    public static EquipManager Instance
    {
        get
        {
            if (null == m_instance)
            {
                m_instance = (EquipManager)GameObject.FindObjectOfType(typeof(EquipManager));

                if (null == m_instance)
                {
                    GameObject g = new GameObject();
                    m_instance = g.AddComponent<EquipManager>();
                    g.name = "EquipManager";

                    DontDestroyOnLoad(g);
                }
            }
            return m_instance;
        }
    }

    //아이템 사용 여부
    public bool IsChanceActivateItemUsing { get; set; }
    public bool IsChanceUpItemUsing { get; set; }

    public bool IsEquipLeveledUp { get; set; }
    public eSport LevelUpSportKey { get; set; }

    public List<EquipDataAddLevelUp> m_listPlayerEqups = new List<EquipDataAddLevelUp>();
	public List<ConsumableItemData> m_listPlayerItems = new List<ConsumableItemData>();

    void Awake()
    {
        IsChanceActivateItemUsing = false;
        IsChanceUpItemUsing = false;
        IsEquipLeveledUp = false;
    }

    void Update()
    {
    }

    public float GetRemainTimeToNextFreeChanceUp()
    {
        // Reads AccountManager's m_RemainTimeToChangeUpItem, which CheckItemActive resets to the
        // config cool time when the ChanceUp amount reaches zero.
        return AccountManager.Instance.m_RemainTimeToChangeUpItem;
    }

    public float GetRemainTimeToNextFreeChanceStart()
    {
        return AccountManager.Instance.m_RemainTimeToChanceStartItem;
    }

    public void ClearData()
    {
        // Resets both lists and all three flags but leaves LevelUpSportKey as it was.
        m_listPlayerEqups.Clear();
        m_listPlayerItems.Clear();

        IsChanceActivateItemUsing = false;
        IsChanceUpItemUsing = false;
        IsEquipLeveledUp = false;
    }

    public void UpdateEquipInfo(EquipData equipData, bool isLevelup)
    {
        // The flag and sport key are recorded even when no list entry has this sport.
        IsEquipLeveledUp = isLevelup;
        LevelUpSportKey = equipData.SportKey;

        for (int i = 0; i < m_listPlayerEqups.Count; i++)
        {
            // Only the first entry with this sport is updated, and its other fields keep their
            // values.
            if (m_listPlayerEqups[i].SportKey == equipData.SportKey)
            {
                m_listPlayerEqups[i].bLevelUp = isLevelup;
                m_listPlayerEqups[i].Level = equipData.Level;
                m_listPlayerEqups[i].Point = equipData.Point;
                break;
            }
        }
    }

    public void InitLevelupIndicator()
    {
        for (int i = 0; i < m_listPlayerEqups.Count; i++)
        {
            m_listPlayerEqups[i].bLevelUp = false;
        }
    }

    public EquipData GetEquip(eSport sport)
    {
        for (int i = 0; i < m_listPlayerEqups.Count; i++)
        {
            if (m_listPlayerEqups[i].SportKey == sport)
                return m_listPlayerEqups[i];
        }

        return null;
    }

	public ConsumableItemData GetConsumableItemData(eConsumableItem _consumableItem)
	{
		// Returns the first stored item with this key, or null when none is listed.
		return m_listPlayerItems.Find(data => data.ItemKey == _consumableItem);
	}

    public List<eConsumableItem> GetActiveItemKeyList()
    {
        List<eConsumableItem> activeItemKeyList = new List<eConsumableItem>();

        if (IsChanceActivateItemUsing)
        {
            activeItemKeyList.Add(eConsumableItem.ChanceStart);
        }
        if (IsChanceUpItemUsing)
        {
            activeItemKeyList.Add(eConsumableItem.ChanceUp);
        }

        return activeItemKeyList;
    }

    public void CheckItemActive(List<ConsumableItemData> _usedItems)
    {
        // Both flags start false, so an item missing from _usedItems is inactive after this call.
        IsChanceActivateItemUsing = false;
        IsChanceUpItemUsing = false;
        for (int i = 0; i < _usedItems.Count; i++)
        {
            switch (_usedItems[i].ItemKey)
            {
                case eConsumableItem.ChanceStart: 
                    // Needs a stored ChanceStart entry; that entry's amount is overwritten with
                    // the used item's amount.
                    ConsumableItemData chanceStartUsedItemData = GetConsumableItemData(eConsumableItem.ChanceStart);
                    chanceStartUsedItemData.Amount = _usedItems[i].Amount;
                    // At zero or below the cooldown restarts: an Amount of 0 sets
                    // m_RemainTimeToChanceStartItem to GetConsumableItemCoolTime().
                    if (chanceStartUsedItemData.Amount <= 0)
                    {
                        AccountManager.Instance.m_RemainTimeToChanceStartItem = TableManager.Instance.GameConfig.GetConsumableItemCoolTime();
                    }
                    // The item counts as active even when its amount has just reached zero.
                    IsChanceActivateItemUsing = true;
                    break;
                case eConsumableItem.ChanceUp:
                    // Same steps as ChanceStart, but on the ChanceUp entry and the
                    // m_RemainTimeToChangeUpItem countdown.
                    ConsumableItemData chanceUpUsedItemData = GetConsumableItemData(eConsumableItem.ChanceUp);
                    chanceUpUsedItemData.Amount = _usedItems[i].Amount;
                    if (chanceUpUsedItemData.Amount <= 0)
                    {
                        AccountManager.Instance.m_RemainTimeToChangeUpItem = TableManager.Instance.GameConfig.GetConsumableItemCoolTime();
                    }
                    IsChanceUpItemUsing = true;
                    break;
            }
        }
    }
}
