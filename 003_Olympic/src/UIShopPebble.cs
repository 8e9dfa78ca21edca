/*
 * Pebble shop tab. Play loads the store's package and pebble lists from the shop table, and
 * rebuilds the wrap-content list with one slot per package. It then fills the fixed pebbleSlot
 * array in order, stopping any slot beyond the pebble count. List slots are filled when needed in
 * OnUpdateSlot, from m_packageList by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIShopPebble : MonoBehaviourObject
{
    /// <summary>
    /// The slot classes compare these values with BaseShop.AssetType to choose badges.
    /// </summary>
    public enum ProductType
    {
        None = -1,
        Normal,
        Popularity,
        Recommend,
        Count
    }

    private const int SLOT_ITEM_COUNT = 3;
    private const int TEXT_MAX_COUNT = 7;

    public UIWrapContentsList uiWrapContentsList;
    public UIShopPebbleSlot[] pebbleSlot;

    private bool m_isAwake = false;
    private List<BaseCommon.BaseShop> m_packageList = new List<BaseCommon.BaseShop>();
    private System.Action<Mainmenu.MenuType> onStartPanel;

    void Awake()
    {
        m_isAwake = true;
        uiWrapContentsList.onMakeObject = OnMake;
        uiWrapContentsList.onUpdateSlot = OnUpdateSlot;
    }

    /// <summary>
    /// Awake runs here if needed, so the list callbacks are in place before the list is played.
    /// </summary>
    public void Play(System.Action<Mainmenu.MenuType> _onStartPanel)
    {
        if (m_isAwake == false)
        {
            Awake();
        }

        _gameObject.SetActive(true);
        var shopTable = TableManager.Instance.ShopTable;
        m_packageList = shopTable.GetPackageList(CommonDefine.GetStore());
        List<BaseCommon.BaseShop> pebbleList = shopTable.GetPebbleList(CommonDefine.GetStore());
        uiWrapContentsList.AllDelete();
        uiWrapContentsList.Play(m_packageList.Count);

        for (int i = 0; i < pebbleSlot.Length; ++i)
        {
            if (i < pebbleList.Count)
            {
                pebbleSlot[i].Play(pebbleList[i], _onStartPanel);
            }
            else
            {
                pebbleSlot[i].Stop();
            }
        }

        // Stored for OnUpdateSlot, which hands it to each package slot it fills.
        onStartPanel = _onStartPanel;
    }

    public void Stop()
    {
        _gameObject.SetActive(false);
    }

    void OnMake(GameObject _objectSlot)
    {

    }

    void OnUpdateSlot(GameObject _objectSlot, int _index, bool _isUpdate)
    {
        var slot = _objectSlot.GetComponent<UIShopPackageSlot>();
        slot.Play(m_packageList[_index], onStartPanel);
    }
}
