/*
 * Holds one medal point row: a Type string and an integer Value, read from XML.
 */
using System;
using System.Xml.Serialization;

namespace BaseCommon
{
	public class BaseMedal_Point 
	{
		[XmlAttribute("Type")]
		public string Type;

		[XmlAttribute("Value")]
		public int Value;

	}
}
