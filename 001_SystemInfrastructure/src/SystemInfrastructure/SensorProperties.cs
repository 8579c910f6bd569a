/*
 * Describes a sensor component by name, description, location, connected server address and
 * version, all public string fields that XmlSerializer writes and reads through WriteXMLString and
 * ReadXMLString.
 */
using System;
using System.Xml.Serialization;

namespace SystemInfrastructure
{
	public class SensorProperties
	{
		#region fields

		#region public
		public string ComponentName = "";
		public string ComponentDescription = "";
		public string ComponentLocation = "";
		public string ConnectedServerIPAddress = "";
		/// <summary>
		/// Filled at construction from Util.Version.CurrentVersion, so each new instance, the
		/// temporary in ReadXMLString included, carries it.
		/// </summary>
		public string ComponentVersion = Util.Version.CurrentVersion.ToString();
		#endregion

		#endregion

		#region methods

		#region constructors
		public SensorProperties()			{}
		#endregion

		#region misc
		public  string WriteXMLString()
		{
			XmlSerializer s = new XmlSerializer (typeof(SensorProperties));
			System.IO.StringWriter sw = new System.IO.StringWriter();
			s.Serialize (sw, this);
			sw.Close();
			return  sw.ToString();
		}

		public void ReadXMLString (string SettingsXML)
		{
			XmlSerializer s = new XmlSerializer (typeof(SensorProperties));
			System.IO.StringReader sr = new System.IO.StringReader (SettingsXML);
			SensorProperties temp = (SensorProperties)s.Deserialize(sr);
			sr.Close();

			// Only non-null parsed values are copied. A field missing from the XML gets the
			// temporary's initializer instead, so XML without ComponentVersion still resets it to
			// the current version and a missing name becomes an empty string.
			if (temp.ComponentName != null)
				ComponentName = temp.ComponentName;
			if (temp.ComponentDescription != null)
				ComponentDescription = temp.ComponentDescription;
			if (temp.ComponentLocation != null)
				ComponentLocation = temp.ComponentLocation;
			if (temp.ComponentVersion != null)
				ComponentVersion = temp.ComponentVersion;
			if (temp.ConnectedServerIPAddress != null)
				ConnectedServerIPAddress = temp.ConnectedServerIPAddress;
		}
		#endregion
		#endregion
	}
}
