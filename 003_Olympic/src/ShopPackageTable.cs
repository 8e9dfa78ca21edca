/*
 * Looks up shop package rows in Data by package ID, where several rows can share one ID.
 * GetShopPackageAll returns all of them. GetShopPackage and the item type and amount getters use
 * only the first row in list order, and fall back to eItemType.None or 0 when the ID has no row.
 */
using UnityEngine;
using BaseCommon;
using System.Collections.Generic;
using Olympic.Common;

public class ShopPackageTable : BaseTable {

	public ShopPackageTable()
	{
	}

	public BaseShop_Package[] GetShopPackageAll(int _packageID)
	{
		List<BaseShop_Package> list = (Data.BaseShop_Packages.FindAll(data => data.PackageID == _packageID));
		// An ID with no rows yields an empty array, not null.
		return list.ToArray();
	}
	public BaseShop_Package GetShopPackage(int _packageID)
	{
		return Data.BaseShop_Packages.Find(data => data.PackageID == _packageID);
	}

	public eItemType GetItemType(int _packageID)
	{
		BaseShop_Package shoppackage = GetShopPackage(_packageID);
		if(shoppackage == null)
			return eItemType.None;
		return (eItemType)shoppackage.ItemType;
	}

	public int GetAmount(int _packageID)
	{
		BaseShop_Package shoppackage = GetShopPackage(_packageID);
		if(shoppackage == null)
			return 0;
		return shoppackage.Amount;
	}
}
