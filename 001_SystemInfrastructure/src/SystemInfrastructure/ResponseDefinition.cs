/*
 * Holds a named, identified list of response specifications and serializes it with XmlSerializer,
 * which can only round-trip the specification types listed on the list property. ResponseTypes
 * collects each entry's type into an array.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace SystemInfrastructure
{
	public class ResponseDefinition : IResponseDefinition
	{
		private Guid mId = Guid.Empty;
		public Guid Id
		{
			get { return mId; }
			set { mId = value; }
		}
		
		private string mName = null;
		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}
		
		private ArrayList mResponseSpecifications = null;
		/// <summary>
		/// Each XmlElement entry lets XmlSerializer write an item under its type's element name and
		/// choose the type again from that name when reading; an object of a type not listed here
		/// makes serialization throw.
		/// </summary>
		[XmlElement(typeof(ResponseSpecificationSMS))]
		[XmlElement(typeof(ResponseSpecificationRS232))]
		[XmlElement(typeof(ResponseSpecificationAlert))]
		[XmlElement(typeof(ResponseSpecificationCheckList))]
		[XmlElement(typeof(ResponseSpecificationEMail))]
		[XmlElement(typeof(ResponseSpecificationInstantMessage))]
		[XmlElement(typeof(ResponseSpecificationLaunchApplication))]
		[XmlElement(typeof(ResponseSpecificationLog))]
		[XmlElement(typeof(ResponseSpecificationNoAction))]
		[XmlElement(typeof(ResponseSpecificationPage))]
		[XmlElement(typeof(ResponseSpecificationSignalRemote))]
		[XmlElement(typeof(ResponseSpecificationRelay))]
		[XmlElement(typeof(ResponseSpecificationSearchForEvent))]
		[XmlElement(typeof(ResponseSpecificationPropagate))]
		[XmlElement(typeof(ResponseSpecificationSendFile))]
		[XmlElement(typeof(ResponseSpecificationPtzLeader))]
		[XmlElement(typeof(ResponseSpecificationScenarioEvent))]
		public ArrayList ResponseSpecifications
		{
			get { return mResponseSpecifications; }
			set { mResponseSpecifications = value; }
		}

		public void AddResponseSpecification(object spec)
		{
			// Add and Remove accept any object, but only IResponseSpecification entries contribute
			// to ResponseTypes.
			mResponseSpecifications.Add(spec);
		}

		public void RemoveResponseSpecification(object spec)
		{
			mResponseSpecifications.Remove(spec);
		}

		public ResponseDefinition()
		{
			mResponseSpecifications = new ArrayList();
		}
		
		public ResponseType[] ResponseTypes
		{
			get
			{
				// Stays null, not an empty array, when there are no specifications.
				ResponseType[] rt = null;
				int count = mResponseSpecifications.Count;
				
				if (count > 0)
				{
					rt = new ResponseType[count];
					
					int i = 0;
					// The array is sized by the full count while i advances only for
					// IResponseSpecification items, so any other entries leave trailing slots at
					// the enum's default value.
					foreach (object o in mResponseSpecifications)
					{
						IResponseSpecification spec = o as IResponseSpecification;
						if (spec != null)
						{
							rt[i] = spec.ResponseType;
							i++;
						}
					}
				}
				
				return rt;
			}
		}
	}
}
