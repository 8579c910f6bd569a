/*
 * Two response specification types, one for scenario events and one for a PTZ leader-follower
 * action, each a set of settable properties XmlSerializer can write plus a runtime-only snapshot
 * list. Both carry the same name, description, snapshot and markup settings; the PTZ type adds
 * follower identity, a priority and two time limits.
 */
using System.Collections;
using System.Xml.Serialization;
using log4net;


namespace SystemInfrastructure
{
	/// <summary>
	/// Response action common properties.
	/// </summary>
	public class ResponseSpecificationScenarioEvent : IResponseSpecificationScenarioEvent
	{
		/// <summary>
		/// Defaults to the scenario-event type, but the setter lets deserialization or callers
		/// overwrite it.
		/// </summary>
		private ResponseType mResponseType = ResponseType.ResponseType_SCENARIOEVENT;
		public ResponseType ResponseType
		{
			get { return mResponseType; }
			set { mResponseType = value; }
		}

		private string mDescription;
		public string Description
		{
			get { return mDescription; }
			set { mDescription = value; }
		}

		private string mName;
		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		/// <summary>
		/// Snapshot saving and both markup options default to true.
		/// </summary>
		private bool mSaveSnapShots = true;
		public bool SaveSnapShots
		{
			get { return mSaveSnapShots; }
			set { mSaveSnapShots = value; }
		}

		private bool mMarkupPrimitive = true;
		public bool MarkupPrimitive
		{
			get { return mMarkupPrimitive; }
			set { mMarkupPrimitive = value; }
		}

		private bool mMarkupDiscriminator = true;
		public bool MarkupDiscriminator
		{
			get { return mMarkupDiscriminator; }
			set { mMarkupDiscriminator = value; }
		}

		private ArrayList mEventSnapShots = new ArrayList(); // this is only used at runtime, not across the wire
		/// <summary>
		/// XmlIgnore keeps the list out of the XML, and with no setter it can only be filled, not
		/// replaced; a deserialized object starts with an empty list.
		/// </summary>
		[XmlIgnore]
		public ArrayList EventSnapShots { get { return mEventSnapShots; } }
	}
	
	public class ResponseSpecificationPtzLeader : IResponseSpecificationPtzLeader
	{
		private ResponseType mResponseType = ResponseType.ResponseType_LEADERFOLLOWER;
		public ResponseType ResponseType
		{
			get { return mResponseType; }
			set { mResponseType = value; }
		}

		private string mDescription;
		public string Description
		{
			get { return mDescription; }
			set { mDescription = value; }
		}

		private string mName;
		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		private bool mSaveSnapShots = true;
		public bool SaveSnapShots
		{
			get { return mSaveSnapShots; }
			set { mSaveSnapShots = value; }
		}

		private bool mMarkupPrimitive = true;
		public bool MarkupPrimitive
		{
			get { return mMarkupPrimitive; }
			set { mMarkupPrimitive = value; }
		}

		private bool mMarkupDiscriminator = true;
		public bool MarkupDiscriminator
		{
			get { return mMarkupDiscriminator; }
			set { mMarkupDiscriminator = value; }
		}

		/// <summary>
		/// Follower fields default to empty strings rather than null, so XmlSerializer writes them
		/// as empty elements instead of leaving them out.
		/// </summary>
		private string mFollowerGuid = string.Empty;
		public string FollowerGuid
		{
			get { return mFollowerGuid; }
			set { mFollowerGuid = value; }
		}

		private string mFollowerComputerName = string.Empty;
		public string FollowerComputerName
		{
			get { return mFollowerComputerName; }
			set { mFollowerComputerName = value; }
		}

		private bool mFollowerShouldGoHomeAfterwards = true;
		public bool FollowerShouldGoHomeAfterwards
		{
			get { return mFollowerShouldGoHomeAfterwards; }
			set { mFollowerShouldGoHomeAfterwards = value; }
		}

		private string mFollowerCameraName = string.Empty;
		public string FollowerCameraName
		{
			get { return mFollowerCameraName; }
			set { mFollowerCameraName = value; }
		}

		/// <summary>
		/// No range is enforced on Priority, MaxTime or MinTime; whatever is set is stored as
		/// given.
		/// </summary>
		private int mPriority = 5;
		public int Priority
		{
			get { return mPriority; }
			set { mPriority = value; }
		}

		private double mMaxTime = 1000;
		public double MaxTime
		{
			get { return mMaxTime; }
			set { mMaxTime = value; }
		}

		private double mMinTime = 10;
		public double MinTime
		{
			get { return mMinTime; }
			set { mMinTime = value; }
		}

		/// <summary>
		/// Runtime-only snapshot list, excluded from XML exactly as in the scenario-event type.
		/// </summary>
		private ArrayList mEventSnapShots = new ArrayList(); // this is only used at runtime, not across the wire
		[XmlIgnore]
		public ArrayList EventSnapShots { get { return mEventSnapShots; } }
	}
}
