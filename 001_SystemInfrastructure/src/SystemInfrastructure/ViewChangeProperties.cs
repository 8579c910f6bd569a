/*
 * Names a camera and one of its views by Guid, and converts the pair to and from XML or a
 * comma-separated line.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace SystemInfrastructure
{
	/// <summary>
	/// Summary description for ViewChangeProperties.
	/// </summary>
	public class ViewChangeProperties
	{
		public Guid CameraID;
		public Guid ViewID;

		public string WriteXMLString()
		{
			XmlSerializer writer = new XmlSerializer(typeof(ViewChangeProperties));
			StringWriter sw = new StringWriter();
			sw.NewLine = "\n";
			writer.Serialize(sw,this);
			sw.Close(); 
			return sw.ToString();
		}

		/// <summary>
		/// Convenience method to read settings from XML string.
		/// </summary>
		/// <param name="SettingsXML"></param>
		public void ReadXMLString(string SettingsXML)
		{
			ViewChangeProperties temp;

			XmlSerializer reader = new XmlSerializer(typeof(ViewChangeProperties));
			StringReader sr = new StringReader(SettingsXML);
			// Both Guids are value types and are copied unconditionally; one missing from the XML
			// arrives as Guid.Empty.
			temp = (ViewChangeProperties)reader.Deserialize(sr);
			sr.Close();

			this.CameraID = temp.CameraID;
			this.ViewID = temp.ViewID;
		}

		public override string ToString()
		{
			// Produces the camera Guid, then the view Guid, joined by a comma and a space.
			return String.Join(", ",
				new String[] {
					CameraID.ToString(),
					ViewID.ToString()
				}
			);		
		}
	}
}
