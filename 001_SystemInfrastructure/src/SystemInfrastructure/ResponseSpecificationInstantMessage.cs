/*
 * Holds an instant-message response: the service, sign-in name, password, contact and message
 * text, plus the flags common to response specifications. ResponseType is preset to
 * ResponseType_INSTANTMESSAGE and snapshots are off by default.
 */
using System.Xml.Serialization;
using System.Collections;

namespace SystemInfrastructure
{
	public class ResponseSpecificationInstantMessage : IResponseSpecificationInstantMessage
	{
		#region fields.

		#region protected
		protected string mName;
		protected bool mSaveSnapShots = false;
		protected bool mMarkupPrimitive = true;
		protected bool mMarkupDiscriminator = true;
		protected ArrayList mEventSnapShots = new ArrayList();
		protected ResponseType mResponseType = ResponseType.ResponseType_INSTANTMESSAGE;
		/// <summary>
		/// No initializer, so the service is the enum's zero value until assigned or read from XML.
		/// </summary>
		protected ResponseInstantMessageService mImService;
		/// <summary>
		/// These strings start null and are omitted by XmlSerializer while null.
		/// </summary>
		protected string mSiginName = null;
		protected string mPassword = null;
		protected string mContactName = null;
		protected string mImMessage = null;
		#endregion
		#region properties

		#region IResponseSpecification
		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		public bool SaveSnapShots
		{
			get { return mSaveSnapShots; }
			set { mSaveSnapShots = value; }
		}

		public bool MarkupPrimitive
		{
			get { return mMarkupPrimitive; }
			set { mMarkupPrimitive = value; }
		}

		public bool MarkupDiscriminator
		{
			get { return mMarkupDiscriminator; }
			set { mMarkupDiscriminator = value; }
		}

		/// <summary>
		/// XmlIgnore plus a missing setter keep snapshots out of the XML; the list belongs to this
		/// instance from construction.
		/// </summary>
		[XmlIgnore]
		public ArrayList EventSnapShots
		{
			get { return mEventSnapShots; }
		}

		/// <summary>
		/// Only a preset; the setter or deserialized XML can replace ResponseType_INSTANTMESSAGE
		/// with any other value.
		/// </summary>
		public ResponseType ResponseType
		{
			get { return mResponseType; }
			set { mResponseType = value; }
		}
		#endregion
		#region IResponseSpecificationInstantMessage

		public ResponseInstantMessageService ImService
		{
			get { return mImService; }
			set { mImService = value; }
		}

		public string SiginName
		{
			get { return mSiginName; }
			set { mSiginName = value; }
		}

		public string Password
		{
			get { return mPassword; }
			set { mPassword = value; }
		}

		public string ContactName
		{
			get { return mContactName; }
			set { mContactName = value; }
		}

		public string ImMessage
		{
			get { return mImMessage; }
			set { mImMessage = value; }
		}
		#endregion
		#endregion
		#endregion
	}
}
