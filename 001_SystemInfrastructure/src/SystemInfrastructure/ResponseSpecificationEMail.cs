/*
 * Holds an email response: sender, recipient, subject, body, priority and an HTML flag, plus the
 * flags common to response specifications. Defaults are set inline: ResponseType_EMAIL, snapshots
 * on, priority NONE and HTML formatting on.
 */
using System.Xml.Serialization;
using System.Collections;

namespace SystemInfrastructure
{
	public class ResponseSpecificationEMail : IResponseSpecificationEMail
	{
		#region fields.

		#region protected
		protected string mName;
		protected ResponseType mResponseType = ResponseType.ResponseType_EMAIL;
		protected bool mSaveSnapShots = true;
		protected bool mMarkupPrimitive = true;
		protected bool mMarkupDiscriminator = true;
		protected ArrayList mEventSnapShots = new ArrayList();
		/// <summary>
		/// The address and text fields start null; XmlSerializer leaves null strings out of the
		/// XML, so they come back as null after a round trip.
		/// </summary>
		protected string mFrom = null;
		protected string mTo = null;
		protected string mSubject = null;
		protected string mBody = null;
		protected ResponseEmailPriority mPriority = ResponseEmailPriority.NONE;
		protected bool mFormatInHtml = true;
		#endregion
		#region properties

		#region IResponseSpecification
		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		public ResponseType ResponseType
		{
			get { return mResponseType; }
			set { mResponseType = value; }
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
		/// XmlIgnore and no setter keep the snapshot list out of serialization; it exists only on
		/// the live instance.
		/// </summary>
		[XmlIgnore]
		public ArrayList EventSnapShots
		{
			get { return mEventSnapShots; }
		}
		#endregion
		#region IResponseSpecificationEMail

		public string From
		{
			get { return mFrom; }
			set { mFrom = value; }
		}

		public string To
		{
			get { return mTo; }
			set { mTo = value; }
		}

		public string Subject
		{
			get { return mSubject; }
			set { mSubject = value; }
		}

		public string Body
		{
			get { return mBody; }
			set { mBody = value; }
		}

		public ResponseEmailPriority Priority
		{
			get { return mPriority; }
			set { mPriority = value; }
		}

		/// <summary>
		/// Defaults to true; a deserialized object keeps true when the XML has no FormatInHtml
		/// element.
		/// </summary>
		public bool FormatInHtml
		{
			get { return mFormatInHtml; }
			set { mFormatInHtml = value; }
		}
		#endregion
		#endregion
		#endregion
	}
}
