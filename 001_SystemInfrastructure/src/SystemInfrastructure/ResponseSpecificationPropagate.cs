/*
 * Holds a propagate response with only the common response members: name, ResponseType preset to
 * ResponseType_PROPAGATE, snapshot and markup flags, and a snapshot list. Only
 * System.Xml.Serialization is imported, so the list type is written fully qualified.
 */
using System.Xml.Serialization;

namespace SystemInfrastructure
{
	public class ResponseSpecificationPropagate : IResponseSpecificationPropagate
	{
		#region fields.

		#region protected
		protected string mName;
		protected ResponseType mResponseType = ResponseType.ResponseType_PROPAGATE;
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

		/// <summary>
		/// Settable, so deserialized XML can replace the ResponseType_PROPAGATE preset.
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
		/// Getter only and XmlIgnore: the snapshot list never appears in the XML.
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
