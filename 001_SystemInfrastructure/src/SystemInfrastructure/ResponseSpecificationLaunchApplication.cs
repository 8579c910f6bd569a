/*
 * Holds a launch-application response: a command and its arguments string, plus the flags common
 * to response specifications. ResponseType is preset to ResponseType_LAUNCHAPPLICATION; snapshots
 * are off and markup flags on by default.
 */
using System.Collections;
using System.Xml.Serialization;

namespace SystemInfrastructure
{
	public class ResponseSpecificationLaunchApplication : IResponseSpecificationLaunchApplication
	{
		#region fields.

		#region protected
		protected string mName;
		protected ResponseType mResponseType = ResponseType.ResponseType_LAUNCHAPPLICATION;
		protected bool mSaveSnapShots = false;
		protected bool mMarkupPrimitive = true;
		protected bool mMarkupDiscriminator = true;
		protected ArrayList mEventSnapShots = new ArrayList();
		/// <summary>
		/// Command and Arguements have no initializer and stay null until set; null values are left
		/// out of the serialized XML.
		/// </summary>
		protected string mCommand;
		protected string mArguements;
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
		/// Not serialized and not replaceable; the list is created with the instance.
		/// </summary>
		[XmlIgnore]
		public ArrayList EventSnapShots
		{
			get { return mEventSnapShots; }
		}
		#endregion
		#region IResponseSpecificationLaunchApplication

		public string Command
		{
			get { return mCommand; }
			set { mCommand = value; }
		}

		/// <summary>
		/// The XML element carries the property name as spelled, Arguements, so stored documents
		/// must use that name.
		/// </summary>
		public string Arguements
		{
			get { return mArguements; }
			set { mArguements = value; }
		}
		#endregion
		#endregion
		#endregion
	}
}
