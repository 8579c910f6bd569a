/*
 * Plain data holders for alert and email response settings, shaped for XmlSerializer through
 * public fields and parameterless constructors; ToString joins the field values with ", ".
 */
using System;
using System.Collections;
using System.Xml.Serialization;

using AldeVex.Util;

namespace SystemInfrastructure
{
	public class AlertInformation
	{
		/// <summary>
		/// Naming the element type lets XmlSerializer read and write the untyped list; the field
		/// starts as null, not an empty list.
		/// </summary>
		[XmlElement(typeof(AlertHandlingType))]
		public ArrayList AlertHandlingType;
		public string AlertSound = "";
		public bool RequiresAcknowledgement = false;
		
		public AlertInformation()
		{
		}
		
		public override string ToString()
		{
			string[] strings = new string[]
			{
				AlertSound,
				RequiresAcknowledgement.ToString(),
				Helper.ConvertArrayToString(this.AlertHandlingType),
			};
			return string.Join(", ", strings);
		}
	}

	public class EmailInformation
	{
		public string To = "";
		public string From = "";
		public string Subject = "";
		public string Body = "";
		public ResponseEmailPriority Priority = ResponseEmailPriority.NONE;
		public bool FormatInHtml = true;
		public bool MarkupPrimitives = true;
		public bool MarkupEvent = true;

		[XmlElement(typeof(ImageAttachmentData))]
		public ArrayList ImageAttachmentDataList = new ArrayList();
		
		public void AddImageAttachmentData(string filename, DateTime timestamp)
		{
			// ToLocalTime and then ToString use the machine's time zone and current culture, so
			// the stored text depends on where and how the process runs when the attachment is
			// added.
			ImageAttachmentDataList.Add(new ImageAttachmentData(filename, timestamp.ToLocalTime().ToString())); 
		}

		public class ImageAttachmentData
		{
			private string mFilename = null;
			public string Filename 
			{ 
				get 
				{ 
					return mFilename; 
				}
				set 
				{ 
					mFilename = value; 
				} 
			}

			private string mTimestamp = null;
			public string Timestamp 
			{ 
				get 
				{ 
					return mTimestamp; 
				}
				set 
				{ 
					mTimestamp = value; 
				} 
			}
			
			/// <summary>
			/// XmlSerializer needs this parameterless constructor to rebuild items when reading.
			/// </summary>
			public ImageAttachmentData() {}
			public ImageAttachmentData(string filename, string timestamp) 
			{ 
				mFilename = filename; 
				mTimestamp = timestamp; 
			}
		}
		
		public override string ToString()
		{
			// Values appear in alphabetical order of field name, not declaration order, and the
			// attachment list is left out.
			string[] strings = new string[]
			{
				this.Body,
				this.FormatInHtml.ToString(),
				this.From,
				this.MarkupEvent.ToString(),
				this.MarkupPrimitives.ToString(),
				this.Priority.ToString(),
				this.Subject,
				this.To,
			};
			return string.Join(", ", strings);
		}
	}
}
