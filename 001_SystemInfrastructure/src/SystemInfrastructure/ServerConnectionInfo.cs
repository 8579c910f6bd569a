/*
 * Holds a server's connection details as public fields and round-trips them through XmlSerializer
 * text. One constructor fills them from a ClientRegistrationInfo, and ReadXMLString overwrites the
 * current object's fields from XML.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace SystemInfrastructure
{
	/// <summary>
	/// Contains basic connection information for a server
	/// </summary>
	public class ServerConnectionInfo
	{
		public string Name = "UNDEFINED";
		public string Type = "UNDEFINED";
		public string ComponentID = "UNDEFINED";
		public bool Overt = true;
		public string ComponentGroupID = "";
		public string SubType = string.Empty;
		public string ComponentDescription = string.Empty;
		public ServerConnectionInfo()
		{
		}

		/// <summary>
		/// Overt is not copied and stays true; the registered flag has no counterpart here.
		/// </summary>
		public ServerConnectionInfo(ClientRegistrationInfo info)
		{
			Name = info.mRegisteredClientName;
			Type = info.mRegisteredClientType;
			ComponentID = info.mRegisteredID;
			ComponentGroupID = info.mRegisteredGroupID;
			SubType = info.mRegisteredClientSubType;
			ComponentDescription = info.mRegisteredDescription;
		}

		public string WriteXMLString()
		{
			XmlSerializer xs = new XmlSerializer(typeof(ServerConnectionInfo));
			StringWriter sw = new StringWriter();
			xs.Serialize(sw, this);
			sw.Close();

			// The writer's text stays readable after Close.
			return sw.ToString();
		}

		public void ReadXMLString(string SettingsXML)
		{
			ServerConnectionInfo info;

			XmlSerializer xs = new XmlSerializer(typeof(ServerConnectionInfo));
            StringReader sr = new StringReader(SettingsXML);
			// Deserializing into a separate instance first means malformed XML throws before any
			// field of this object changes.
			info = (ServerConnectionInfo) xs.Deserialize(sr);
			sr.Close();

			Name = info.Name;			
			Type = info.Type;
			ComponentID = info.ComponentID;
			Overt = info.Overt;
			ComponentGroupID = info.ComponentGroupID;			
			SubType = info.SubType;				
			ComponentDescription = info.ComponentDescription;				
		}
	}
}
