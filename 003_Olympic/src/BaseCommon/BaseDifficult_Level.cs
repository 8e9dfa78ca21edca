/*
 * Holds one row with a Level and its Start and End integers, read from XML attributes.
 */
using System.Xml.Serialization;

namespace BaseCommon
{
	public class BaseDifficult_Level 
	{
		[XmlAttribute("Level")]
		public int Level;

		[XmlAttribute("Start")]
		public int Start;

		[XmlAttribute("End")]
		public int End;

	}
}
