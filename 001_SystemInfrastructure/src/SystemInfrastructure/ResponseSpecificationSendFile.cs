/*
 * Holds a send-file response: a file name plus the common response members, with ResponseType
 * preset to ResponseType_SENDFILE, snapshots off and both markup flags on.
 */
using System.Collections;
using System.Xml.Serialization;

namespace SystemInfrastructure
{
	public class ResponseSpecificationSendFile : IResponseSpecificationSendFile
	{
		#region fields
		protected string mName;
		/// <summary>
		/// Qualified with the namespace; the unqualified ResponseType used in the other response
		/// classes names the same enum.
		/// </summary>
		protected ResponseType mResponseType = SystemInfrastructure.ResponseType.ResponseType_SENDFILE;
		protected bool mSaveSnapShots = false;
		protected bool mMarkupPrimitive = true;
		protected bool mMarkupDiscriminator = true;
		protected ArrayList mEventSnapShots = new ArrayList();
		/// <summary>
		/// No initializer, so FileName is null and left out of the XML until set.
		/// </summary>
		protected string mFileName;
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
		/// Not serialized and not settable from outside.
		/// </summary>
		[XmlIgnore]
		public ArrayList EventSnapShots
		{
			get { return mEventSnapShots; }
		}
		#endregion
		#region IResponseSpecificationSendFile
		public string FileName
		{
			get { return mFileName; }
			set { mFileName = value; }
		}
		#endregion
		#endregion
	}
}
