/*
 * Holds one package row from XML attributes: a PackageID with an item type and an amount.
 */
using System.Xml.Serialization;

namespace BaseCommon
{
	public class BaseShop_Package 
	{
		[XmlAttribute("PackageID")]
		public int PackageID;

		[XmlAttribute("ItemType")]
		public int ItemType;

		[XmlAttribute("Amount")]
		public int Amount;

	}
}
