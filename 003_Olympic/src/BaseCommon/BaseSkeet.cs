/*
 * Holds one skeet settings row for a Difficulty, read from XML attributes. IsFinal is stored as an
 * int, and speeds and delay times come as float minimum and maximum pairs.
 */
using System.Xml.Serialization;

namespace BaseCommon
{
	public class BaseSkeet 
	{
		[XmlAttribute("Difficulty")]
		public int Difficulty;

		[XmlAttribute("IsFinal")]
		public int IsFinal;

		[XmlAttribute("TaegetCount")]
		public int TaegetCount;

		[XmlAttribute("MinSpeed")]
		public float MinSpeed;

		[XmlAttribute("MaxSpeed")]
		public float MaxSpeed;

		[XmlAttribute("NextSpeed")]
		public float NextSpeed;

		[XmlAttribute("DelayTimeMin")]
		public float DelayTimeMin;

		[XmlAttribute("DelayTimeMax")]
		public float DelayTimeMax;

	}
}
