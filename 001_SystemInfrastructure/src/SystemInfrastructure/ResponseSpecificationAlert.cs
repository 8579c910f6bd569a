/*
 * Holds the settings of an alert response: recipient, message, sound, whether acknowledgement is
 * required and a list of handling types, plus the flags shared by the response specifications.
 * ResponseType starts as ResponseType_ALERT but stays settable. Fields are protected and
 * initialised inline, so a new instance already carries its defaults, with snapshots and both
 * markup flags on.
 */
using System.Collections;
using System.Xml;
using System.Xml.Serialization;

namespace SystemInfrastructure
{
	public class ResponseSpecificationAlert : IResponseSpecificationAlert
	{
		#region fields.

		#region protected
		protected string mName;
		protected ResponseType mResponseType = ResponseType.ResponseType_ALERT;
		protected bool mSaveSnapShots = true;
		protected bool mMarkupPrimitive = true;
		protected bool mMarkupDiscriminator = true;
		protected bool mRequiresAcknowledgement = false;
		protected ArrayList mHandlingType = new ArrayList();
		protected ArrayList mEventSnapShots = new ArrayList();
		protected string mAlertRecipient = null;
		protected string mAlertMessage = null;
		protected string mAlertSound = null;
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

		#endregion
		#region IResponseSpecificationAlert
		/// <summary>
		/// Tells XmlSerializer the list holds AlertHandlingType items and writes each as a repeated
		/// element with no wrapper; items of any other type make serialization fail.
		/// </summary>
		[XmlElement(typeof(AlertHandlingType))]
		public ArrayList AlertHandlingType
		{
			get { return mHandlingType; }
			set { mHandlingType = value; }
		}

		/// <summary>
		/// Getter only and XmlIgnore, so the list is never written to or read from XML; callers
		/// fill the instance created at construction.
		/// </summary>
		[XmlIgnore]
		public ArrayList EventSnapShots
		{
			get { return mEventSnapShots; }
		}

		public string AlertRecipient
		{
			get { return mAlertRecipient; }
			set { mAlertRecipient = value; }
		}

		public string AlertMessage
		{
			get { return mAlertMessage; }
			set { mAlertMessage = value; }
		}

		public string AlertSound
		{
			get { return mAlertSound; }
			set { mAlertSound = value; }
		}

		public bool RequiresAcknowledgement
		{
			get { return mRequiresAcknowledgement; }
			set { mRequiresAcknowledgement = value; }
		}
		#endregion
		#endregion
		#endregion
	}
}
