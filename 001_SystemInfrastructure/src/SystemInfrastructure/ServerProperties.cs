/*
 * Carries a server's settings, all held as strings, and converts them to and from XML. The string
 * constructor builds an instance straight from XML by running ReadXMLString over the default
 * values.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace SystemInfrastructure
{
	/// <summary>
	/// Summary description for ServerProperties.
	/// </summary>
	public class ServerProperties
	{
		/// <summary>
		/// Set to the current version at construction; replaced by any non-null version read from
		/// XML.
		/// </summary>
		public string Version = Util.Version.CurrentVersion.ToString();

		/// <summary>
		/// Ports and the reaping time are kept here as text, not numbers; an empty string is the
		/// unset default.
		/// </summary>
		public string ServerPort = String.Empty;
		public string ServerWebServerPort = String.Empty;
		public string ServerWebRoot = String.Empty;
		public string ServerLocalRoot = String.Empty;
		public string EmailFromAddress = String.Empty;
		public string EmailSmtpServer = String.Empty;
		public string ImageReapingTimeInMinutes = String.Empty;		
		public string ObjectStoreConnectionString = String.Empty;		
		public ServerProperties()
		{
		}

		public ServerProperties(string ServerProperties)
		{
			ReadXMLString(ServerProperties);
		}

		public string WriteXMLString()
		{
			// Unlike the other property classes, NewLine keeps the platform default here, so line
			// endings in this XML can differ between platforms.
			XmlSerializer writer = new XmlSerializer(typeof(ServerProperties));
			StringWriter sw = new StringWriter();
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
			ServerProperties temp;

			XmlSerializer reader = new XmlSerializer(typeof(ServerProperties));
			StringReader sr = new StringReader(SettingsXML);
			// temp is built with the parameterless constructor, so elements missing from the XML
			// come through as empty strings and overwrite this object's values. Only fields that
			// are null are skipped.
			temp = (ServerProperties)reader.Deserialize(sr);
			sr.Close();

			if (temp.Version != null)
				this.Version = temp.Version;

			if (temp.ServerPort!=null)
				this.ServerPort = temp.ServerPort;

			if (temp.ServerWebServerPort!=null)
				this.ServerWebServerPort = temp.ServerWebServerPort;

			if (temp.ServerWebRoot!=null)
				this.ServerWebRoot = temp.ServerWebRoot;			

			if (temp.ServerLocalRoot!=null)
				this.ServerLocalRoot = temp.ServerLocalRoot;			

			if (temp.EmailFromAddress!=null)
				this.EmailFromAddress = temp.EmailFromAddress;			

			if (temp.EmailSmtpServer!=null)
				this.EmailSmtpServer = temp.EmailSmtpServer;							

			if (temp.ImageReapingTimeInMinutes!=null)
				this.ImageReapingTimeInMinutes = temp.ImageReapingTimeInMinutes;		

			if (temp.ObjectStoreConnectionString!=null)
				this.ObjectStoreConnectionString = temp.ObjectStoreConnectionString;		
		}
	}
}
