/*
 * Shows the items of a shop package, with one icon and amount per configured slot, and closes when
 * OK is pressed.
 */
using UnityEngine;
using System;
using Olympic.Common;

public class UIPopupPanelPackagePopup : UIPopupPanel {
	[System.Serializable]
	public struct Item
	{
		public UISprite spriteIcon;
		public UILabel  labelCount;
	}

	public Item[]	 item;
	public GameObject objectOK;

	private void Awake() {
		UIEventListener.Get(objectOK).onClick = onClick;
	}

	public void Play(BaseCommon.BaseShop_Package[] _shopPackages ) {
		// The loop runs over the slots, not the package array, so _shopPackages needs at least
		// item.Length entries, and any extra entries are not shown.
		for( Int32 index = 0; index < item.Length; ++index ) {
			item[index].spriteIcon.spriteName	= CommonSpriteName.GetIconReward( _shopPackages[ index ].ItemType );
			item[index].labelCount.text			= _shopPackages[index].Amount.ToString();
		}
	}

	private void onClick( GameObject go )
	{
		if( go == objectOK )
		{
			Out();
		}
	}
}
