/*
 * Holds a page response, which adds nothing to the common response members: name, ResponseType
 * preset to ResponseType_PAGE, snapshot and markup flags, and a snapshot list. Snapshots are off
 * and both markup flags on by default.
 */
using System.Xml.Serialization;
using System.Collections;

namespace SystemInfrastructure
{
	public class ResponseSpecificationPage : IResponseSpecificationPage
	{
		#region fields.

		#region protected
		/// <summary>
		/// Null until set, so an unnamed instance serializes without a Name element.
		/// </summary>
		protected string mName;
		protected ResponseType mResponseType = ResponseType.ResponseType_PAGE;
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
		/// Not serialized; the list exists only in memory.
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
