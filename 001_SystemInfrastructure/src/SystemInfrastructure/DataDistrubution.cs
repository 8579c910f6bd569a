using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace SystemInfrastructure
{
	/// <summary>
	/// Addressed data payload carried as XML. DataSize is a string and is not checked against Data.
	/// </summary>
	public class DataDistrubution
	{
		public String DestinationName = "UNDEFINED"; // AlertViewer, AlertViewerController, AlertDB
		public String DestinationID = "UNDEFINED"; // Unique ID
		public String DestinationType = "UNDEFINED"; // AlertReceiver / AlertController / AlertDB

		public string MessageID = "UNDEFINED";
		public string DataSize = "UNDEFINED";
		public string Data = "UNDEFINED";

		public DataDistrubution()
		{

		}
		
	    /// <summary>
	    /// Serialization errors are not caught here; ReadXMLString logs a parse error, then throws it on.
	    /// </summary>
	    public string WriteXMLString()
		{
			XmlSerializer Serializer = new XmlSerializer(typeof(DataDistrubution));
			StringWriter writerSettings = new StringWriter();

			Serializer.Serialize(writerSettings, this);
			writerSettings.Close();
			return writerSettings.ToString();
		}     

		/// <summary>
		/// A parse failure is logged and thrown on, and this instance keeps its old values. The
		/// finally block closes the reader on both paths.
		/// </summary>
		public void ReadXMLString(string SettingsXML)
		{
			XmlSerializer Serializer = new XmlSerializer(typeof(DataDistrubution));
			StringReader readerSettings = new StringReader(SettingsXML);
			try
			{
				DataDistrubution FromXML = (DataDistrubution)Serializer.Deserialize(readerSettings);
				this.DestinationName = FromXML.DestinationName;
				this.DestinationID = FromXML.DestinationID; // Unique ID
				this.DestinationType = FromXML.DestinationType; // AlertReceiver / AlertController / AlertDB

				this.DataSize = FromXML.DataSize;
				this.MessageID = FromXML.MessageID;
				this.Data = FromXML.Data;
			}
			catch (Exception e)
			{
				mLog.Info("this = " + this);	
				mLog.Info("e.StackTrace = " + e.StackTrace);
				throw;
			}
			finally
			{
				readerSettings.Close();
			}
		}
		private static readonly log4net.ILog mLog = log4net.LogManager.GetLogger(
			MethodBase.GetCurrentMethod().DeclaringType);
	}
}
