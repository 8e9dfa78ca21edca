/*
 * Holds one football settings row from XML attributes. Attribute names must match the data
 * exactly, including the DefenDerTwo spelling.
 */
using System.Xml.Serialization;

namespace BaseCommon
{
	public class BaseFootball 
	{
		[XmlAttribute("Difficulty")]
		public int Difficulty;

		[XmlAttribute("DefenderOne")]
		public int DefenderOne;

		[XmlAttribute("DefenDerTwo")]
		public int DefenDerTwo;

		[XmlAttribute("KeeperMistake")]
		public float KeeperMistake;

		[XmlAttribute("KeeperSpeed")]
		public float KeeperSpeed;

		[XmlAttribute("ShootPosition")]
		public int ShootPosition;

	}
}
