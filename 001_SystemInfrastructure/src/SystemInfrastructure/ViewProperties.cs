/*
 * Describes a camera view: its id, name and description, and who created or last modified it and
 * when. Besides XML conversion, it defines value equality over all seven instance fields, a hash
 * built from the same text ToString prints, and a field-by-field copy.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using AldeVex.Util;

namespace SystemInfrastructure
{
	/// <summary>
	/// Summary description for ViewProperties.
	/// </summary>
	public class ViewProperties
	{
        static public Guid NullViewId;
        static public Guid DefaultSingleViewId;
		
		public Guid ID = System.Guid.Empty;
		public string Name = String.Empty;
		public string Description = String.Empty;
		/// <summary>
		/// Both timestamps default to the UTC time when the object is built; Equals compares them
		/// exactly.
		/// </summary>
		public DateTime CreationTimestamp = DateTime.UtcNow;
		public string CreationUser = string.Empty;
		public DateTime ModificationTimestamp = DateTime.UtcNow;
		public string ModificationUser = string.Empty;

		public ViewProperties()
		{}

		public string WriteXMLString()
		{
			XmlSerializer writer = new XmlSerializer(typeof(ViewProperties));
			StringWriter sw = new StringWriter();
			sw.NewLine = "\n";
			writer.Serialize(sw,this);
			sw.Close(); 
			return sw.ToString();
		}

		/// <summary>
		/// Convenience method to read settings from XML string.
		/// </summary>
		/// <param name="SettingsXML"></param>
		public void ReadXMLString(string SettingsXML)
		{
			ViewProperties temp;

			XmlSerializer reader = new XmlSerializer(typeof(ViewProperties));
			StringReader sr = new StringReader(SettingsXML);
			temp = (ViewProperties)reader.Deserialize(sr);
			sr.Close();

			// All seven fields are copied unconditionally. Any field missing from the XML takes
			// the default of a newly built object, including a fresh UtcNow timestamp.
			this.CreationUser = temp.CreationUser;
			this.Description = temp.Description;
			this.ModificationUser = temp.ModificationUser;
			this.Name = temp.Name;
			this.CreationTimestamp = temp.CreationTimestamp;
			this.ID = temp.ID;
			this.ModificationTimestamp = temp.ModificationTimestamp;
		}


		public override string ToString()
		{
			return String.Join(", ",
				new String[] {
					Name,
					ID.ToString(),
					Description,
					CreationTimestamp.ToString(),
					CreationUser,
					ModificationTimestamp.ToString(),
					ModificationUser
				}
			);		
		}

        public override bool Equals(object obj)
        {
            //Check for null/wrong type
            if(obj == null)
                return false;

            // Requires an exact type match, so an instance of a derived class never equals a base
            // instance, in either direction.
            if (this.GetType() != obj.GetType())
                return false;

            ViewProperties other = obj as ViewProperties;
            if (other == null)
                return false;

            //Check all member variables
            return this.CreationTimestamp.Equals(other.CreationTimestamp)
                   && this.CreationUser.Equals(other.CreationUser)        
                   && this.Description.Equals(other.Description)          
                   && this.ID.Equals(other.ID)                            
                   && this.ModificationTimestamp.Equals(other.ModificationTimestamp)
                   && this.ModificationUser.Equals(other.ModificationUser)        
                   && this.Name.Equals(other.Name);
        }

        /// <summary>
        /// ToString covers the same seven fields that Equals compares, so equal objects give equal
        /// strings and therefore equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }

        public ViewProperties Clone()
        {
            // A shallow copy is enough here: the fields are immutable strings and value types, so
            // the copy shares nothing that can change.
            return (ViewProperties)this.MemberwiseClone();
        }
	}
}
