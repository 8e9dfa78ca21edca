/*
 * Holds one equipment row from XML attributes: a sport key and level, plus that level's level-up
 * point, cost, effect value and asset id.
 */
using System.Xml.Serialization;

namespace BaseCommon
{
	public class BaseEquip 
	{
		[XmlAttribute("SportKey")]
		public int SportKey;

		[XmlAttribute("Level")]
		public int Level;

		[XmlAttribute("LevelUpPoint")]
		public int LevelUpPoint;

		[XmlAttribute("LevelUpCost")]
		public int LevelUpCost;

		[XmlAttribute("EffectValue")]
		public int EffectValue;

		[XmlAttribute("AssetID")]
		public string AssetID;

	}
}
