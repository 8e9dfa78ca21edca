/*
 * Holds one ranking row from XML attributes; BaseDate stays a raw string and is never parsed into
 * a date here.
 */
using System.Xml.Serialization;

namespace BaseCommon
{
	public class BaseRanking 
	{
		[XmlAttribute("BaseDate")]
		public string BaseDate;

		[XmlAttribute("NextType")]
		public string NextType;

		[XmlAttribute("NextValue")]
		public int NextValue;

	}
}
