/*
 * Holds one consumable item row, with each field read from the XML attribute of the same name.
 */
using System.Xml.Serialization;

namespace BaseCommon
{
	public class BaseConsumableitem 
	{
		[XmlAttribute("ItemKey")]
		public int ItemKey;

		[XmlAttribute("Effect")]
		public string Effect;

		[XmlAttribute("EffectValue")]
		public int EffectValue;

		[XmlAttribute("BuyCost")]
		public int BuyCost;

		[XmlAttribute("AssetID")]
		public string AssetID;

	}
}
