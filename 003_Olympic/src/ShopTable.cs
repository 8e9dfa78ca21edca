/*
 * Filters the shop rows in Data by store and item type for the shop lists. Each list method runs
 * FindAll, which builds a new list, and most of them then sort that list in place by DisplayOrder,
 * lowest first. Callers can therefore change the returned list without touching Data. The
 * single-row lookups return the first match in list order.
 */
using UnityEngine;
using BaseCommon;
using System.Collections.Generic;
using Olympic.Common;

public class ShopTable : BaseTable {

	const int LINE_INDEX = 2;

	public ShopTable( )
	{
    }

	public List<BaseShop> GetShop(eStore _store)
	{
		var baseShops = Data.BaseShops.FindAll(data => (int)_store == data.Store);
		return baseShops;
	}

	public BaseShop GetBaseShop(int _shopID)
	{
		return Data.BaseShops.Find(data => _shopID == data.ShopID);
	}

	public int GetShopID(string _productID)
	{
		// ProductID is compared with ordinal, case-sensitive string equality.
		return Data.BaseShops.Find(data => string.Equals(_productID, data.ProductID)).ShopID;
	}

	public List<BaseShop> GetPebbleList(eStore _store)
	{
		var baseShops = Data.BaseShops.FindAll(data => data.Store == (int)_store && data.ItemType == (int)eItemType.Cash);
		if(baseShops != null)
		{
			// List.Sort is not stable, so rows with equal DisplayOrder may come back in any order
			// relative to each other.
			baseShops.Sort((lValue, rValue) => {
				if(lValue.DisplayOrder > rValue.DisplayOrder)
					return 1;
				else if(lValue.DisplayOrder < rValue.DisplayOrder)
					return -1;
				else
					return 0;
			});
		}
		return baseShops;
    }

	public List<BaseShop> GetPackageList(eStore _store)
	{
		var baseShops = Data.BaseShops.FindAll(data => data.Store == (int)_store && data.ItemType == (int)eItemType.Package);
		if(baseShops != null)
		{
			baseShops.Sort((lValue, rValue) => {
				if(lValue.DisplayOrder > rValue.DisplayOrder)
					return 1;
				else if(lValue.DisplayOrder < rValue.DisplayOrder)
					return -1;
				else
					return 0;
			});
		}
		return baseShops;
	}

	public List<BaseShop> GetStaminaList()
	{
		// This filter takes only the IGAWORKS store and ignores item type, unlike the cash and
		// package lists.
		var baseShops = Data.BaseShops.FindAll(data => eStore.IGAWORKS == (eStore)data.Store);
		if(baseShops != null)
		{
			baseShops.Sort((lValue, rValue) => {
				if(lValue.DisplayOrder > rValue.DisplayOrder)
					return 1;
				else if(lValue.DisplayOrder < rValue.DisplayOrder)
					return -1;
				else
					return 0;
			});
		}
		return baseShops;
	}
	
	public List<BaseShop> GetItemList()
	{
		// The store comes from CommonDefine.GetStore() instead of a parameter, and rows of every
		// item type in that store are kept.
		var baseShops = Data.BaseShops.FindAll(data => (int)CommonDefine.GetStore() == data.Store);
		if(baseShops != null)
		{
			baseShops.Sort((lValue, rValue) => {
				if(lValue.DisplayOrder > rValue.DisplayOrder)
					return 1;
				else if(lValue.DisplayOrder < rValue.DisplayOrder)
					return -1;
				else
					return 0;
			});
		}
		return baseShops;
	}
}
