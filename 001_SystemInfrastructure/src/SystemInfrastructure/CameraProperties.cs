/*
 * Holds one camera's descriptive settings, frame size, view and rule limits, its views and its
 * sensor application configuration, and moves them to and from XML. WriteXMLString serializes the
 * whole object. ReadXMLString deserializes a string into a temporary instance and copies its
 * values onto this one, so anything holding a reference sees the update in place. ToString
 * flattens most values into one comma-separated line.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace SystemInfrastructure
{
	/// <summary>
	/// Summary description for CameraProperties.
	/// </summary>
	public class CameraProperties
	{
		/// <summary>
		/// Views defined on this camera; null until assigned or read from XML that holds a
		/// CameraViews element.
		/// </summary>
		public ViewProperties[] CameraViews;
				
		/// <summary>
		/// Set to the current version at construction; ReadXMLString replaces it with any non-null
		/// version from the XML.
		/// </summary>
		public string ComponentVersion = Util.Version.CurrentVersion.ToString();
		public string ComponentName = "UNDEFINED";
		public string ComponentGroupID = "UNDEFINED";
		public string ComponentDescription = "UNDEFINED";
		public string ComponentLocation = "UNDEFINED";
		public string ComponentView = "UNDEFINED";
		public string ComponentMake = "UNDEFINED";
		public string ComponentModel = "UNDEFINED";
		public string ComponentType = "UNDEFINED";
		public string ComponentMount = "UNDEFINED";
		public string ComponentStatus = "UNDEFINED";
		public string ComponentVideoSourceList = "UNDEFINED";
		public string ComponentVideoSourceDef = "UNDEFINED";
		public string ComponentIsPTZ = "UNDEFINED";
		public int FrameWidth = 0;
		public int FrameHeight = 0;
		/// <summary>
		/// Default limits are 12 views and 50 rules; ReadXMLString always overwrites both with the
		/// deserialized values.
		/// </summary>
		public int ViewCapacity = 12;
		public int RuleCapacity = 50;
		/// <summary>
		/// Created eagerly; ToString calls its ToString directly, so a freshly built object can be
		/// printed.
		/// </summary>
		public SensorApplicationConfigProperties ApplicationConfiguration = new SensorApplicationConfigProperties();	
		
		public CameraProperties()
		{
		}

		public string WriteXMLString()
		{
			XmlSerializer writer = new XmlSerializer(typeof(CameraProperties));
			StringWriter sw = new StringWriter();
			// Line feed only, so line breaks written into the XML do not depend on the platform's
			// default newline.
			sw.NewLine = "\n";
			writer.Serialize(sw,this);
			sw.Close(); 
			// A StringWriter keeps its text after Close, so the serialized XML can still be read
			// here.
			return sw.ToString();
		}

		/// <summary>
		/// Convenience method to read settings from XML string.
		/// </summary>
		/// <param name="SettingsXML"></param>
		public void ReadXMLString(string SettingsXML)
		{
			CameraProperties temp;

			XmlSerializer reader = new XmlSerializer(typeof(CameraProperties));
			StringReader sr = new StringReader(SettingsXML);
			// XmlSerializer builds temp with the parameterless constructor. Any element missing
			// from the XML therefore arrives with the defaults above, for example ComponentName as
			// UNDEFINED, and that default overwrites this object's value.
			temp = (CameraProperties)reader.Deserialize(sr);
			sr.Close();

			// The four integers are copied unconditionally: XML without FrameWidth gives 0, and
			// XML without ViewCapacity gives 12, whatever this object held before.
			this.FrameHeight = temp.FrameHeight;
			this.FrameWidth = temp.FrameWidth;
			this.ViewCapacity = temp.ViewCapacity;
			this.RuleCapacity = temp.RuleCapacity;

			// Each reference field is copied only when the deserialized copy holds a non-null
			// value; a null there leaves this object's current value in place.
			if (temp.ComponentName!=null)
				this.ComponentName = temp.ComponentName;

			if (temp.ComponentGroupID!=null)
				this.ComponentGroupID = temp.ComponentGroupID;	

			if (temp.ComponentDescription!=null)
				this.ComponentDescription = temp.ComponentDescription;	

			if (temp.ComponentLocation!=null)
				this.ComponentLocation = temp.ComponentLocation;

			if (temp.ComponentView!=null)
				this.ComponentView = temp.ComponentView;

			if (temp.ComponentMake!=null)
				this.ComponentMake = temp.ComponentMake;

			if (temp.ComponentModel!=null)
				this.ComponentModel = temp.ComponentModel;

			if (temp.ComponentType!=null)
				this.ComponentType = temp.ComponentType;

			if (temp.ComponentMount!=null)
				this.ComponentMount = temp.ComponentMount;

			if (temp.ComponentIsPTZ!=null)
				this.ComponentIsPTZ = temp.ComponentIsPTZ;
	
			if (temp.ComponentStatus!=null)
				this.ComponentStatus = temp.ComponentStatus;

			if (temp.ComponentVideoSourceList!=null)
				this.ComponentVideoSourceList = temp.ComponentVideoSourceList;

			if (temp.ComponentVideoSourceDef!=null)
				this.ComponentVideoSourceDef = temp.ComponentVideoSourceDef;	

			if (temp.ApplicationConfiguration!=null)
				this.ApplicationConfiguration = temp.ApplicationConfiguration;	
			
			if (temp.CameraViews!=null)
				this.CameraViews = temp.CameraViews;	
			
			if (temp.ComponentVersion!=null)
				this.ComponentVersion = temp.ComponentVersion;
		}

		public override string ToString()
		{
			// The order differs from the field order: FrameHeight comes before FrameWidth, and
			// ViewCapacity and RuleCapacity are left out.
			return String.Join(", ",
				new String[] {
					ComponentVersion,
					ComponentName,
					ComponentGroupID,
					ComponentDescription,
					ComponentLocation,
					ComponentView,
					ComponentMake,
					ComponentModel,
					ComponentType,
					ComponentMount,
					ComponentIsPTZ,				
					ComponentStatus,
					FrameHeight.ToString(),
					FrameWidth.ToString(),					
					ComponentVideoSourceList,		
					ComponentVideoSourceDef,		
					ApplicationConfiguration.ToString(),
					AldeVex.Util.Helper.ConvertArrayToString(CameraViews)
				}
			);		

		}
	}
}
