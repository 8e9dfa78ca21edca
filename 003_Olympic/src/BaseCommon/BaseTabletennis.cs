/*
 * Holds one table tennis settings row for a Difficulty, read from XML attributes. IsFinal is
 * stored as an int, and the speed increment comes as a float minimum and maximum pair.
 */
using System.Xml.Serialization;

namespace BaseCommon
{
	public class BaseTabletennis 
	{
		[XmlAttribute("Difficulty")]
		public int Difficulty;

		[XmlAttribute("IsFinal")]
		public int IsFinal;

		[XmlAttribute("MissRate")]
		public float MissRate;

		[XmlAttribute("SuddenSmash")]
		public float SuddenSmash;

		[XmlAttribute("BallSpeed")]
		public float BallSpeed;

		[XmlAttribute("SpeedIncrementMin")]
		public float SpeedIncrementMin;

		[XmlAttribute("SpeedIncrementMax")]
		public float SpeedIncrementMax;

	}
}
