/*
 * Holds a checklist response: a recipient and an array of items, with the flags common to response
 * specifications. ResponseType is preset to ResponseType_CHECKLIST, snapshots are off and both
 * markup flags are on by default.
 */
using System.Collections;
using System.Xml.Serialization;

namespace SystemInfrastructure
{
	public class ResponseSpecificationCheckList : IResponseSpecificationCheckList
	{
		#region fields.

		#region protected
		protected string mName;
		protected ResponseType mResponseType = ResponseType.ResponseType_CHECKLIST;
		protected bool mSaveSnapShots = false;
		protected bool mMarkupPrimitive = true;
		protected bool mMarkupDiscriminator = true;
		protected ArrayList mEventSnapShots = new ArrayList();
		protected string mCheckListRecipient = null;
		/// <summary>
		/// Null until set; XmlSerializer omits a null array and otherwise writes a wrapper element
		/// with one child per string.
		/// </summary>
		protected string[] mItemList = null;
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
		/// Excluded from XML and read-only, so snapshots live only in memory on this instance and
		/// cannot be swapped for another list.
		/// </summary>
		[XmlIgnore]
		public ArrayList EventSnapShots
		{
			get { return mEventSnapShots; }
		}
		#endregion
		#region IResponseSpecificationCheckList
		public string CheckListRecipient
		{
			get { return mCheckListRecipient; }
			set { mCheckListRecipient = value; }
		}

		public string[] ItemList
		{
			get { return mItemList; }
			set { mItemList = value; }
		}
		#endregion
		#endregion
		#endregion
	}
}
