/*
 * Holds a log response, whose only own setting is the message text, alongside the flags common to
 * response specifications. ResponseType is preset to ResponseType_LOG and snapshots are on by
 * default.
 */
using System.Xml.Serialization;
using System.Collections;

namespace SystemInfrastructure
{
	public class ResponseSpecificationLog : IResponseSpecificationLog
	{
		#region fields.

		#region protected
		protected string mName;
		protected ResponseType mResponseType = ResponseType.ResponseType_LOG;
		protected bool mSaveSnapShots = true;
		protected bool mMarkupPrimitive = true;
		protected bool mMarkupDiscriminator = true;
		protected ArrayList mEventSnapShots = new ArrayList();
		/// <summary>
		/// Null until set, and omitted from XML while null.
		/// </summary>
		protected string mMessage = null;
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
		/// XmlIgnore with a getter only: the snapshot list is never serialized and cannot be
		/// replaced through this property.
		/// </summary>
		[XmlIgnore]
		public ArrayList EventSnapShots
		{
			get { return mEventSnapShots; }
		}
		#endregion
		#region IResponseSpecificationLog

		public string Message
		{
			get { return mMessage; }
			set { mMessage = value; }
		}
		#endregion
		#endregion
		#endregion
	}
}
