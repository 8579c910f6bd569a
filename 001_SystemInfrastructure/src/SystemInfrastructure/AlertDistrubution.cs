/*
 * Round-trips an alert's message and sound text through an XML string with XmlSerializer.
 */
using System.IO;
using System.Xml.Serialization;

namespace SystemInfrastructure
{
	public class AlertDistrubution
	{
		public string AlertMessage = "";
		public string AlertSound = "";

		public AlertDistrubution()
		{
		}
		
	    public string WriteXMLString()
		{
			XmlSerializer Serializer = new XmlSerializer(typeof(AlertDistrubution));
			StringWriter writerSettings = new StringWriter();
			Serializer.Serialize(writerSettings, this);
			writerSettings.Close();
			return writerSettings.ToString();
		}     

		/// <summary>
		/// Deserializes into a temporary instance, then copies both fields onto this one. An
		/// element missing from the XML keeps its empty-string default, and a parse error
		/// propagates before anything is copied.
		/// </summary>
		public void ReadXMLString(string SettingsXML)
		{
			XmlSerializer Serializer = new XmlSerializer(typeof(AlertDistrubution));
			StringReader readerSettings = new StringReader(SettingsXML);
			AlertDistrubution FromXML = (AlertDistrubution)Serializer.Deserialize(readerSettings);
			readerSettings.Close();
			this.AlertMessage = FromXML.AlertMessage;
			this.AlertSound = FromXML.AlertSound;
		}
	}
}
