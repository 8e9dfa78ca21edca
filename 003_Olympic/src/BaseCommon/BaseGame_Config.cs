/*
 * Holds one configuration entry made of Main, Sub and Value strings read from XML attributes.
 */
using System.Xml.Serialization;

namespace BaseCommon
{
	public class BaseGame_Config 
	{
		[XmlAttribute("Main")]
		public string Main;

		[XmlAttribute("Sub")]
		public string Sub;

		[XmlAttribute("Value")]
		public string Value;

	}
}
