/*
 * Holds one shop product row from XML attributes. ProductID and AssetID are strings and Price is a
 * float; every other field, DisplayOrder included, is an integer.
 */
using System.Xml.Serialization;

namespace BaseCommon
{
	public class BaseShop 
	{
		[XmlAttribute("ShopID")]
		public int ShopID;

		[XmlAttribute("Store")]
		public int Store;

		[XmlAttribute("ProductID")]
		public string ProductID;

		[XmlAttribute("ItemType")]
		public int ItemType;

		[XmlAttribute("ItemKey")]
		public int ItemKey;

		[XmlAttribute("Amount")]
		public int Amount;

		[XmlAttribute("Price")]
		public float Price;

		[XmlAttribute("AssetType")]
		public int AssetType;

		[XmlAttribute("AssetID")]
		public string AssetID;

		[XmlAttribute("DisplayOrder")]
		public int DisplayOrder;

	}
}
