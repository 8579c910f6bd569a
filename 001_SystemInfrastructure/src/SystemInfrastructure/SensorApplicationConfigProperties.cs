/*
 * Lists the action types a sensor application accepts and rejects, along with its sensor type, in
 * a form XmlSerializer can write and read.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace SystemInfrastructure
{
	/// <summary>
	/// Summary description for SensorApplicationConfigProperties.
	/// </summary>
	public class SensorApplicationConfigProperties
	{
		/// <summary>
		/// Tells the serializer each item is a string and writes the items as repeated elements
		/// without a wrapper element.
		/// </summary>
		[XmlElement(typeof(String))]
		public ArrayList AcceptedActionTypes = new ArrayList(); 
		[XmlElement(typeof(String))]
		public ArrayList NotAcceptedActionTypes = new ArrayList(); 
		public string SensorType = String.Empty;
		
		public SensorApplicationConfigProperties()
		{}

		public override string ToString()
		{
			return this.SensorType + ": " + String.Join(", ",
				new String[] {
					AldeVex.Util.Helper.ConvertArrayToString(AcceptedActionTypes),
					AldeVex.Util.Helper.ConvertArrayToString(NotAcceptedActionTypes)
				}
			);		

		}
	}
}
