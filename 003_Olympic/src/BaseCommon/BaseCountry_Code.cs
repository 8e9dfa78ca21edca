/*
 * Holds one country row from XML attributes. GameData.SetRankUserData fetches rows through the
 * country table's GetCode2 and copies their CountryCode3 into ranking entries.
 */
using System.Xml.Serialization;

namespace BaseCommon
{
	public class BaseCountry_Code 
	{
		[XmlAttribute("Continental")]
		public string Continental;

		[XmlAttribute("CountryCode3")]
		public string CountryCode3;

		[XmlAttribute("CountryCode2")]
		public string CountryCode2;

		[XmlAttribute("OfficialLanguage")]
		public int OfficialLanguage;

        [XmlAttribute("Anthem")]
        public string Anthem;

        [XmlAttribute("CountryNameKR")]
        public string CountryNameKR;

        [XmlAttribute("CountryNameEN")]
        public string CountryNameEN;
	}
}
