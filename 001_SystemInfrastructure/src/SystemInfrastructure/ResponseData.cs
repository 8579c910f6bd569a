/*
 * Moves one response record to and from XML with XmlSerializer. WriteXMLString has every snapshot
 * export its frame and then serializes the object. ReadXMLString deserializes into a temporary
 * instance, copies each public field onto this one, then has every snapshot import its frame.
 * Dispose disposes the snapshots once, guarded by a flag.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Collections;
using AldeVex.Util;

namespace SystemInfrastructure
{
	public class ResponseData : IDisposable
	{
		public ResponseType		ResponseType		= ResponseType.ResponseType_UNKNOWN;
		public string			ResponseDefinitionName;
		public string			Message;
		public XmlSerializableNameValueCollection AdditionalProperties = new XmlSerializableNameValueCollection();

		//Alert Type Responses
		public AlertCameraInformation CameraInformation;
		public TargetInformation TargetInfo;
		public AlertInformation AlertInfo;
		public EmailInformation EmailInfo;
		public string RuleID;
		public string RuleName;
		/// <summary>
		/// Tells XmlSerializer that the untyped ArrayList holds SnapShot items, so each one
		/// round-trips as a SnapShot element.
		/// </summary>
		[XmlElement(typeof(Util.SnapShot))]
		public ArrayList SnapShots = new ArrayList();

		public ResponseData(string xml)
		{
			ReadXMLString(xml);
		}

		/// <summary>
		/// XmlSerializer needs this public parameterless constructor to create instances while
		/// deserializing.
		/// </summary>
		public ResponseData()
		{
		}

		public string WriteXMLString()
		{
			// ExportFrame is called on each snapshot before Serialize, so the written XML reflects
			// its effect.
			if (SnapShots.Count > 0)
			{
				foreach (Util.SnapShot ss in SnapShots)
				{
					ss.ExportFrame();
				}
			}

			XmlSerializer s = new XmlSerializer(typeof(ResponseData));
				
			// Take a ResponseData object and return it as an XML string.
			string strXML = null;
			using (StringWriter w = new StringWriter())
			{
				s.Serialize(w, this);
				strXML = w.ToString();
			}
			return strXML;
		}

		public void ReadXMLString(string xml)
		{
			ResponseData newResponse;
			XmlSerializer s = new XmlSerializer(typeof(ResponseData));

			// Take an XML string that represents a ResponseData object and copy its values into this object
			StringReader reader = new StringReader(xml);
			// Deserialize cannot fill an existing object, so a temporary is built and every
			// serialized field is copied across below; a new public field must be added to this
			// list or it is lost on read.
			newResponse = (ResponseData)s.Deserialize(reader);
			reader.Close();

			ResponseType = newResponse.ResponseType;
			ResponseDefinitionName = newResponse.ResponseDefinitionName;
			Message = newResponse.Message;
			SnapShots = newResponse.SnapShots;
			CameraInformation = newResponse.CameraInformation;
			TargetInfo = newResponse.TargetInfo;
			AlertInfo = newResponse.AlertInfo;
			EmailInfo = newResponse.EmailInfo;
			RuleID = newResponse.RuleID;
			RuleName = newResponse.RuleName;
			AdditionalProperties = newResponse.AdditionalProperties;

			// ImportFrame runs only after SnapShots has been replaced, so it acts on the
			// deserialized snapshots and mirrors ExportFrame in WriteXMLString.
			if (SnapShots.Count > 0)
			{
				foreach (Util.SnapShot ss in SnapShots)
				{
					ss.ImportFrame();
				}
			}

		}

		bool disposed = false;

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// The flag makes repeated Dispose calls no-ops, and finally sets it even if a
			// snapshot's Dispose throws.
			if (!this.disposed)
			{
				try
				{
					if (disposing)
					{
						// Code to dispose the managed resources of the class
						if (this.SnapShots.Count > 0)
						{
							foreach (Util.SnapShot ss in SnapShots)
							{
								ss.Dispose();
							}
						}
					}
				}
				finally
				{
					this.disposed = true;
				}
			}
		}

		~ResponseData() 
		{
			// From the finalizer, disposing is false, so the managed snapshots are left alone.
			Dispose(false);
		}

		public override string ToString() {
			string[] s = new string[] {
										  Convert.ToString(AlertInfo),
										  Convert.ToString(CameraInformation),
										  Convert.ToString(EmailInfo),
										  Message,
										  ResponseDefinitionName,
										  ResponseType.ToString(),
										  Convert.ToString(TargetInfo),
										  RuleID,
										  RuleName,
										  Helper.ConvertArrayToString(SnapShots)
									  };
			return string.Join(", ", s);
		}
	}
}
