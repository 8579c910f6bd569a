/*
 * Holds a response specification with no settings of its own, only the members common to the
 * response kinds: a name, a ResponseType preset to ResponseType_NOACTION, the snapshot and markup
 * flags, and an in-memory snapshot list.
 */
using System.Collections;
using System.Xml.Serialization;

namespace SystemInfrastructure
{
	public class ResponseSpecificationNoAction : IResponseSpecificationNoAction
	{
		#region fields.

		#region protected
		protected string mName;
		protected ResponseType mResponseType = ResponseType.ResponseType_NOACTION;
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
		/// The preset is a default only; assigning or deserializing another value changes it.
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
		/// XmlIgnore keeps the snapshot list out of the XML.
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
