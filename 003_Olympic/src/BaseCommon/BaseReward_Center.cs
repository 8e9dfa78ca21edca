/*
 * Holds one reward row from XML attributes; every field is an integer, including the ItemType and
 * ItemKey codes.
 */
using System.Xml.Serialization;

namespace BaseCommon
{
	public class BaseReward_Center 
	{
		[XmlAttribute("FreeSet")]
		public int FreeSet;

		[XmlAttribute("ItemType")]
		public int ItemType;

		[XmlAttribute("ItemKey")]
		public int ItemKey;

		[XmlAttribute("Amount")]
		public int Amount;

		[XmlAttribute("Distribution")]
		public int Distribution;

	}
}
