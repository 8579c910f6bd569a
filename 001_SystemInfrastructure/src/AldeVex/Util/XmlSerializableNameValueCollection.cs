/*
 * Lets a NameValueCollection round-trip through XmlSerializer. WriteXml emits one Item element for
 * each value of each key, and ReadXml Adds each child's Name and Value attributes back, so several
 * values under one name come back as one multi-valued key.
 */
using System.Collections.Specialized;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace AldeVex.Util
{
	/// <summary>
	/// A NameValueCollection that XmlSerializer can write and read, as Item elements with Name and
	/// Value attributes.
	/// </summary>
	public class XmlSerializableNameValueCollection : NameValueCollection, IXmlSerializable
	{
		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			// This must be read before ReadStartElement moves past the element, because an empty
			// element has no end tag for ReadEndElement.
			bool empty = reader.IsEmptyElement;
			reader.ReadStartElement();
			if (empty)
				return;
			while (reader.MoveToContent() == XmlNodeType.Element)
			{
				Add(reader.GetAttribute("Name"), reader.GetAttribute("Value"));
				reader.Skip();
			}
			reader.ReadEndElement();
		}

		public void WriteXml(XmlWriter writer)
		{
			foreach (string name in AllKeys)
			{
				string[] values = GetValues(name);
				// A key whose GetValues is null is written once with no Value attribute, and
				// GetAttribute then reads it back as a null value.
				foreach (string value in values == null ? new string[] { null } : values)
				{
					writer.WriteStartElement("Item");
					writer.WriteAttributeString("Name", name);
					if (value != null)
						writer.WriteAttributeString("Value", value);
					writer.WriteEndElement();
				}
			}
		}
	}
}
