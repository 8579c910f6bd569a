/*
 * Records the states of six engines plus the current view status, with copy, XML and text
 * conversions. Every engine state starts as Shutdown, and the view status starts as a new default
 * object.
 */
using System.Xml.Serialization ;
using System.IO;
using AldeVex.Util;

namespace SystemInfrastructure
{
	/// <summary>    
	/// Summary description for SystemStatus.
	/// </summary>
	public class SystemStatus 
	{
		public EngineState CaEngineStatus = EngineState.Shutdown;
		public EngineState InferenceStatus = EngineState.Shutdown;
		public EngineState ResponseStatus = EngineState.Shutdown;
		public EngineState CommStatus = EngineState.Shutdown;
		public EngineState RulesStatus = EngineState.Shutdown;
		public EngineState VideoBufferStatus = EngineState.Shutdown;
		public ViewStatusProperties ViewStatus = new ViewStatusProperties();
		
		public SystemStatus()
		{}

		/// <summary>
		/// Engine states are copied by value, but ViewStatus is the same object in both. A change
		/// made through the clone's ViewStatus therefore shows in the original too.
		/// </summary>
		public object Clone()
		{
			SystemStatus clone = new SystemStatus();
			clone.CaEngineStatus = this.CaEngineStatus;
			clone.InferenceStatus = this.InferenceStatus;
			clone.ResponseStatus = this.ResponseStatus;
			clone.CommStatus = this.CommStatus;
			clone.RulesStatus = this.RulesStatus;
			clone.VideoBufferStatus = this.VideoBufferStatus;
			clone.ViewStatus = this.ViewStatus;
			return clone;
		}

		public override string ToString()
		{
			return PropertyStringReflector.PropertiesToStrings(this, "");
		}

		public string WriteXMLString()
		{
			XmlSerializer writer = new XmlSerializer(typeof(SystemStatus));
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
			SystemStatus temp;

			XmlSerializer reader = new XmlSerializer(typeof(SystemStatus));
			StringReader sr = new StringReader(SettingsXML);
			// Every field is copied without a null check. ViewStatus is replaced by the newly
			// deserialized object rather than updated in place, so references to the old one no
			// longer follow this status.
			temp = (SystemStatus)reader.Deserialize(sr);
			sr.Close();

			this.CaEngineStatus = temp.CaEngineStatus;
			this.InferenceStatus = temp.InferenceStatus;
			this.ResponseStatus = temp.ResponseStatus;
			this.CommStatus = temp.CommStatus;
			this.RulesStatus = temp.RulesStatus;
			this.VideoBufferStatus = temp.VideoBufferStatus;
			this.ViewStatus = temp.ViewStatus;
		}
	}
}
