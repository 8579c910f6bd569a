/*
 * Holds an SMS response that defines no settings of its own, only the common members: name,
 * ResponseType preset to ResponseType_SMS, snapshot and markup flags, and a snapshot list.
 */
using System.Xml.Serialization;
using System.Collections;

namespace SystemInfrastructure
{
	public class ResponseSpecificationSMS : IResponseSpecificationSMS
	{
		#region fields.

		#region protected
		protected string mName;
		protected ResponseType mResponseType = ResponseType.ResponseType_SMS;
		protected bool mSaveSnapShots = false;
		protected bool mMarkupPrimitive = true;
		protected bool mMarkupDiscriminator = true;
		protected ArrayList mEventSnapShots = new ArrayList();
		#endregion
		#region properties

		#region IResponseSpecification
		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		/// <summary>
		/// Only a preset; setting or deserializing another ResponseType replaces it.
		/// </summary>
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
		/// Never serialized and has no setter; the list is created with the instance.
		/// </summary>
		[XmlIgnore]
		public ArrayList EventSnapShots
		{
			get { return mEventSnapShots; }
		}
		#endregion
		#endregion
		#endregion
	}
}
