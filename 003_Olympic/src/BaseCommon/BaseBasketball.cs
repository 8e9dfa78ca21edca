/*
 * Holds one basketball settings row, with each field read from the XML attribute of the same name.
 */
using System.Xml.Serialization;

namespace BaseCommon
{
	public class BaseBasketball 
	{
		[XmlAttribute("Difficulty")]
		public int Difficulty;

		[XmlAttribute("MoveStartQuarter")]
		public int MoveStartQuarter;

		[XmlAttribute("MoveSpeed")]
		public float MoveSpeed;

	}
}
