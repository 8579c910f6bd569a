/*
 * Holds one sensor rule: identity, owner, event and response definitions, schedule, authoring
 * metadata, optional SDK-format rule text and a user agent with key/value attributes. All stored
 * values are plain read/write properties that XmlSerializer round-trips through WriteXMLString and
 * ReadXMLString. ReadXMLString parses into a temporary and copies its properties onto the current
 * object, so references held to it see the loaded values.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace SensorInfrastructure
{
	public class SensorRule : ISensorRule
	{
		#region fields

		#region private
		private SystemInfrastructure.EventSpecification mEventSpec;
		private SystemInfrastructure.ResponseDefinition mResponseDefinition;
		private Guid mId;
		private Guid mViewId;
		private bool mRuleActive;
		private Guid mRuleAssignee;
		private string mAuthor;
		private string mCreated;
		private string mModified;
		private string mEditor;
		private string mName;
		private string mDescription;
		private SystemInfrastructure.Util.Schedule mSchedule;
		/// <summary>
		/// Empty by default, which keeps IsSdkRule false until SDK text is assigned.
		/// </summary>
		private string mRuleInSdkFormat = String.Empty;
		private string mUserAgent = String.Empty;
		private SensorRule.RuleAgentAttribute[] mUserAgentAttribs = null;
	
		#endregion

		#endregion

		#region methods

		#region constructor

		public SensorRule()									{}

		#endregion

		#region public access

		#region ISensorRule implementation

		public SystemInfrastructure.Util.Schedule Schedule
		{
			get { return mSchedule; }
			set { mSchedule = value; }
		}

		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		public string Description
		{
			get { return mDescription; }
			set { mDescription = value; }
		}

		public string Author
		{
			get { return mAuthor; }
			set { mAuthor = value; }
		}

		public string Created
		{
			get { return mCreated; }
			set { mCreated = value; }
		}

		public string Modified
		{
			get { return mModified; }
			set { mModified = value; }
		}

		public string Editor
		{
			get { return mEditor; }
			set { mEditor = value; }
		}

		public Guid Id
		{
			get { return mId; }
			set { mId = value; }
		}
		
		public Guid ViewId
		{
			get { return mViewId; }
			set { mViewId = value; }
		}

		public bool RuleActive
		{
			get { return mRuleActive; }
			set { mRuleActive = value; }
		}

		public Guid RuleAssignee
		{
			get { return mRuleAssignee; }
			set { mRuleAssignee = value; }
		}

		public SystemInfrastructure.EventSpecification Event
		{
			get { return mEventSpec; }
			set { mEventSpec = value; }
		}
		
		public SystemInfrastructure.ResponseDefinition Response
		{
			get { return mResponseDefinition; }
			set { mResponseDefinition = value; }
		}

		public string RuleInSdkFormat
		{
			get { return mRuleInSdkFormat; }
			set { mRuleInSdkFormat = value; }
		}

		public string UserAgent
		{
			get { return mUserAgent; }
			set { mUserAgent = value; }
		}

		public SensorRule.RuleAgentAttribute[] UserAgentAttributes
		{
			get { return mUserAgentAttribs; }
			set { mUserAgentAttribs = value; }
		}

		/// <summary>
		/// Derived from RuleInSdkFormat: false when it is null or empty, true otherwise, so "x"
		/// gives true. The non-short-circuit | evaluates all three comparisons, which is harmless
		/// because string equality accepts null. XmlIgnore keeps this read-only value out of the
		/// XML.
		/// </summary>
		[XmlIgnore]
		public bool IsSdkRule
		{
			get 
			{
				if (mRuleInSdkFormat == null
					| mRuleInSdkFormat == ""
					| mRuleInSdkFormat == String.Empty)
					return false;
				else
					return true;
			}
		}

		/// <summary>
		/// Serializes every public read/write property, nested objects included; StringWriter keeps
		/// its text after Close, and because it reports UTF-16 the XML declaration names that
		/// encoding.
		/// </summary>
		public string WriteXMLString()
		{
			XmlSerializer s = new XmlSerializer (typeof(SensorRule));
			StringWriter sw = new StringWriter();
			s.Serialize (sw, this);
			sw.Close();
			return sw.ToString();
		}

		/// <summary>
		/// Malformed XML makes Deserialize throw before anything is copied, leaving this object
		/// unchanged. Properties absent from the XML take the temporary's defaults, such as an
		/// empty RuleInSdkFormat or Guid.Empty, and still overwrite current values. Event,
		/// Response, Schedule and the attribute array are assigned by reference, not cloned.
		/// </summary>
		public void ReadXMLString (string xml)
		{
			XmlSerializer s = new XmlSerializer(typeof(SensorRule));
			StringReader sr = new StringReader (xml);
			SensorRule temp = (SensorRule)s.Deserialize (sr);
			sr.Close();

			Id = temp.Id;
			ViewId = temp.ViewId;
			Event = temp.Event;
			Response = temp.Response;
			RuleAssignee = temp.RuleAssignee;
			RuleActive = temp.RuleActive;
			Author = temp.Author;
			Created = temp.Created;
			Modified = temp.Modified;
			Editor = temp.Editor;
			Name = temp.Name;
			Description = temp.Description;
			Schedule = temp.Schedule;
			RuleInSdkFormat = temp.RuleInSdkFormat;
			UserAgent = temp.UserAgent;
			UserAgentAttributes = temp.UserAgentAttributes;
		}

		#endregion

		#endregion

		#region public overrides

		/// <summary>
		/// Joins the values with ", " in a fixed order; null Event, Response or Schedule appear as
		/// "(null)", and null strings become empty entries, e.g. "..., (null), , ...".
		/// </summary>
		public override string ToString()
		{
			return string.Join
				(
					", "
					,
					new string[]  
					{
						Id.ToString(),
						RuleAssignee.ToString(),
						RuleActive.ToString(),
						(Event == null)? "(null)" : Event.ToString(),
						(Response == null)? "(null)" : Response.ToString(),
						(Schedule == null)? "(null)" : Schedule.ToString(),
						Name,
						Editor,
						Modified,
						Author,
						Description,
						Created
					}
				);
		}

		#endregion

		#endregion

		#region subclasses

		/// <summary>
		/// Key/value pair for the user agent attributes; the parameterless constructor lets
		/// XmlSerializer create instances, and both parts start as empty strings.
		/// </summary>
		public class RuleAgentAttribute
		{
			private string key = string.Empty;
			private string val = string.Empty;

			public RuleAgentAttribute()
			{
			}

			public RuleAgentAttribute(string key, string val)
			{
				this.key = key;
				this.val = val;
			}

			public string Key
			{
				get 
				{
					return key;
				}
				set
				{
					key = value;
				}
			}

			public string Value
			{
				get
				{
					return val;
				}
				set
				{
					val = value;
				}
			}
		}
		#endregion
	}
}
