/*
 * Holds a relay response with only the common response members: name, ResponseType preset to
 * ResponseType_RELAY, snapshot and markup flags, and a snapshot list. Snapshots are off and both
 * markup flags on by default.
 */
using System.Xml.Serialization;
using System.Collections;

namespace SystemInfrastructure
{
	public class ResponseSpecificationRelay : IResponseSpecificationRelay
	{
		#region fields.

		#region protected
		/// <summary>
		/// Explicitly null, which is also the default for a string field, so Name is absent from
		/// the XML until set.
		/// </summary>
		protected string mName = null;
		protected ResponseType mResponseType = ResponseType.ResponseType_RELAY;
		protected bool mSaveSnapShots = false;
		protected bool mMarkupPrimitive = true;
		protected bool mMarkupDiscriminator = true;
		protected System.Collections.ArrayList mEventSnapShots = new System.Collections.ArrayList();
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
		/// XmlIgnore keeps snapshots out of the XML.
		/// </summary>
		[XmlIgnore]
		public System.Collections.ArrayList EventSnapShots
		{
			get { return mEventSnapShots; }
		}
		#endregion
		#endregion
		#endregion
	}
}
