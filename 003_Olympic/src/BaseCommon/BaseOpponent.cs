/*
 * Holds one opponent row from XML attributes: a profile index and name, plus separate character
 * names for tennis, table tennis and football.
 */
using System.Xml.Serialization;

namespace BaseCommon
{
	public class BaseOpponent 
	{
		[XmlAttribute("ProfileIndex")]
		public int ProfileIndex;

		[XmlAttribute("ProfileName")]
		public string ProfileName;

		[XmlAttribute("TennisCharName")]
		public string TennisCharName;

		[XmlAttribute("TableTennisCharName")]
		public string TableTennisCharName;

		[XmlAttribute("FootballCharName")]
		public string FootballCharName;

	}
}
