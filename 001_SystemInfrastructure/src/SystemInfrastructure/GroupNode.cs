/*
 * Converts a group node's name, description and two ID strings to and from an XML string with
 * XmlSerializer.
 */
using System.IO;
using System.Xml.Serialization;

namespace SystemInfrastructure
{
	public class GroupNode
	{
		public string Name = "";
		public string Description = "";
		public string NodeID = "";
		public string ParentID = "";

		public GroupNode()
		{
		}
		
	    public string WriteXMLString()
		{
			XmlSerializer Serializer = new XmlSerializer(typeof(GroupNode));
			StringWriter writerSettings = new StringWriter();
			Serializer.Serialize(writerSettings, this);
			writerSettings.Close();
			return writerSettings.ToString();
		}     

		/// <summary>
		/// Parses into a new GroupNode and copies all four fields onto this instance, so fields
		/// absent from the XML become empty strings. On malformed input the exception propagates
		/// and this instance is left untouched.
		/// </summary>
		public void ReadXMLString(string SettingsXML)
		{
			XmlSerializer Serializer = new XmlSerializer(typeof(GroupNode));
			StringReader readerSettings = new StringReader(SettingsXML);
			GroupNode FromXML = (GroupNode)Serializer.Deserialize(readerSettings);
			readerSettings.Close();
			this.Name = FromXML.Name;
			this.Description = FromXML.Description;
			this.NodeID = FromXML.NodeID;
			this.ParentID = FromXML.ParentID;
		}
	}
}
