/*
 * Holds one tennis settings row for a Difficulty, read from XML attributes. IsFinal is stored as
 * an int, ball speeds and sub ball speeds come as float minimum and maximum pairs, and
 * TargetPresetIndex is an integer.
 */
using System.Xml.Serialization;

namespace BaseCommon
{
	public class BaseTennis 
	{
		[XmlAttribute("Difficulty")]
		public int Difficulty;

		[XmlAttribute("IsFinal")]
		public int IsFinal;

		[XmlAttribute("SuddenSmash")]
		public float SuddenSmash;

		[XmlAttribute("MinBallSpeed")]
		public float MinBallSpeed;

		[XmlAttribute("MaxBallSpeed")]
		public float MaxBallSpeed;

		[XmlAttribute("ReceiveAreaDistribution")]
		public float ReceiveAreaDistribution;

		[XmlAttribute("SubBallSpeedMin")]
		public float SubBallSpeedMin;

		[XmlAttribute("SubBallSpeedMax")]
		public float SubBallSpeedMax;

		[XmlAttribute("TargetPresetIndex")]
		public int TargetPresetIndex;

	}
}
