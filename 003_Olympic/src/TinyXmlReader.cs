using System;

/// <summary>
/// XML을 읽어드리는 Extention
/// </summary>
public class TinyXmlReader
{
	private int idx = 0; // The index of the next character to read from XmlString.
	private string xmlString = string.Empty;

	public bool isOpeningTag = false;
	public string tagName = string.Empty;
	public string content = string.Empty;

	public TinyXmlReader(string newXmlString)
	{
		xmlString = newXmlString;
	}

	/// <summary>
	/// Reads the next tag and its content and stores them in tagName and content.
	/// </summary>
	public bool Read()
	{
		// Find the next tag.
		idx = xmlString.IndexOf("<", idx);
		if (idx == -1)
		{
			return false;
		}
		// idx now points past "<", at the first character of the tag name.
		idx++;

		int endIndex = xmlString.IndexOf(">", idx);
		if (endIndex == -1)
		{
			return false;
		}

		// Initialize these vars for our new tag.
		tagName = xmlString.Substring(idx, endIndex - idx);
		// idx is left on ">", so content is searched from just after the tag.
		idx = endIndex;

		// Determine whether this is an opening tag or an ending tag.
		if (tagName.StartsWith("/"))
		{
			// Attributes and self-closing tags are not split: "<a x='1'/>" gives the opening tag
			// name "a x='1'/".
			isOpeningTag = false;
			tagName = tagName.Remove(0, 1);
		}
		else
		{
			isOpeningTag = true;
		}

		// If it's an opening tag, grab the content of the tag. If it's ending tag, don't grab anything.
		// In short, the below code block should execute only if this is an opening tag.
		if (isOpeningTag)
		{
			// Returns false when nothing follows an opening tag, even though tagName is already
			// set.
			int openingTagEndIndex = xmlString.IndexOf("<", idx);
			if (openingTagEndIndex == -1)
			{
				return false;
			}

			// Text between ">" and the next "<", trimmed: "<a> hi </a>" gives "hi". Closing tags
			// leave the previous content in place.
			content = xmlString.Substring(idx + 1, (openingTagEndIndex - idx) - 1);
			content = content.Trim();
		}

		return true;
	}

	/// <summary>
	/// Same as Read(), with one exception. If the next tag equals the ending tag
	/// that was passed in, this will return false.
	/// </summary>
	public bool Read(string endingTag)
	{
		bool readNextTag = Read();
		// Also returns false at the end of input, so a loop stops either way.
		if (tagName == endingTag && isOpeningTag == false)
		{
			readNextTag = false;
		}

		return readNextTag;
	}

}
