/*
 * Holds one archery settings row filled from XML attributes; ArcheryLevelTable selects a row by
 * matching Difficulty to the requested level.
 */
using System.Xml.Serialization;

namespace BaseCommon
{
	public class BaseArchery 
	{
		[XmlAttribute("Difficulty")]
		public int Difficulty;

		[XmlAttribute("WindMin")]
		public float WindMin;

		[XmlAttribute("WinMinIncresement")]
		public float WinMinIncresement;

		[XmlAttribute("WindMax")]
		public float WindMax;

		[XmlAttribute("WinMaxIncresement")]
		public float WinMaxIncresement;

		[XmlAttribute("TargetDistance")]
		public int TargetDistance;

	}
}
