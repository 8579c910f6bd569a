using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

using log4net;
using AldeVex.Util;

namespace SystemInfrastructure
{
	/// <summary>
	/// Envelope for messages between alert components, carried as XML. Every string field starts as
	/// "UNDEFINED" except ObjectType, which starts as "String".
	/// </summary>
	public class CommServerCommandPacket 
	{
		public String PacketType = "UNDEFINED"; // Server to Consumer or Producer to Server
		public String Command = "UNDEFINED";
		public String MessageID="UNDEFINED";
		

		public String DestinationName = "UNDEFINED"; // AlertViewer, AlertViewerController, AlertDB
		public String DestinationID = "UNDEFINED"; // Unique ID
		public String DestinationType = "UNDEFINED"; // AlertReceiver / AlertController / AlertDB
		
		public String SourceName = "UNDEFINED";
		public String SourceID = "UNDEFINED";
		public String SourceType = "UNDEFINED"; // AlertViewer, AlertViewerController, AlertDB, 

		public String ObjectType = "String"; // Bitmap, XMLString, CommandString
		public String DataType = "UNDEFINED"; // For display should contain zipped or unzipped
		public String PacketData = "UNDEFINED"; // Letting the server know how to handle PacketData
		

		public CommServerCommandPacket()
		{

		}

		/// <summary>
		/// Field-by-field copy; the strings are shared with the source packet, not duplicated.
		/// </summary>
		public CommServerCommandPacket(CommServerCommandPacket commandPacket)
		{			
			this.PacketType = commandPacket.PacketType;
			this.Command = commandPacket.Command;
			this.MessageID = commandPacket.MessageID;

			this.DestinationName = commandPacket.DestinationName;
			this.DestinationID = commandPacket.DestinationID; // Unique ID
			this.DestinationType = commandPacket.DestinationType; // AlertReceiver / AlertController / AlertDB
			
			this.SourceName = commandPacket.SourceName;
			this.SourceID = commandPacket.SourceID;
			this.SourceType = commandPacket.SourceType; // AlertViewer, AlertViewerController, AlertDB, 

			this.ObjectType = commandPacket.ObjectType; // Bitmap, XMLString, CommandString
			this.DataType = commandPacket.DataType; // For display should contain zipped or unzipped
			this.PacketData = commandPacket.PacketData; // Letting the server know how to handle PacketData
		}

		
	    /// <summary>
	    /// Serialization errors are only logged, and whatever the writer holds at that point is
	    /// returned, which may be empty or partial XML.
	    /// </summary>
	    public string WriteXMLString()
		{
			XmlSerializer Serializer = new XmlSerializer(typeof(CommServerCommandPacket));
			using (StringWriter writerSettings = new StringWriter())
			{
			    try 
				{
					Serializer.Serialize(writerSettings, this);
			    } 
				catch (Exception e)
				{
					mLog.Info("this = " + this);	
					mLog.Info("e.StackTrace = " + e.StackTrace);

				}
				return writerSettings.ToString();
			}
		}     

		/// <summary>
		/// Copies every field from the parsed XML into this instance. If parsing fails the error is
		/// logged and thrown on, and this instance keeps its earlier values.
		/// </summary>
		public void ReadXMLString(string SettingsXML)
		{			
			XmlSerializer Serializer = new XmlSerializer(typeof(CommServerCommandPacket));
			using (StringReader readerSettings = new StringReader(SettingsXML))
			{
			    try 
				{
					CommServerCommandPacket FromXML = (CommServerCommandPacket)Serializer.Deserialize(readerSettings);
					this.PacketType = FromXML.PacketType;
					this.Command = FromXML.Command;
					this.MessageID = FromXML.MessageID;
			
					this.DestinationName = FromXML.DestinationName;
					this.DestinationID = FromXML.DestinationID; // Unique ID
					this.DestinationType = FromXML.DestinationType; // AlertReceiver / AlertController / AlertDB
			
					this.SourceName = FromXML.SourceName;
					this.SourceID = FromXML.SourceID;
					this.SourceType = FromXML.SourceType; // AlertViewer, AlertViewerController, AlertDB, 

					this.ObjectType = FromXML.ObjectType; // Bitmap, XMLString, CommandString
					this.DataType = FromXML.DataType; // For display should contain zipped or unzipped
					this.PacketData = FromXML.PacketData; // Letting the server know how to handle PacketData
			    } 
				catch (Exception e)
				{
					mLog.Info("this = " + this);	
					mLog.Info("e.StackTrace = " + e.StackTrace);
					throw;
				}
			}
		}

		public override string ToString() 
		{
			return PropertyStringReflector.PropertiesToStrings(this, "\t");
		}

		private static readonly ILog mLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	

	}
}
