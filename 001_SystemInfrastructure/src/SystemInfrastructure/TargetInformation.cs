/*
 * Holds a list of target classification labels for XML serialization and renders it as text
 * through the shared Helper.
 */
using System.Collections;
using System.Xml.Serialization;

using AldeVex.Util;

namespace SystemInfrastructure
{
	public class TargetInformation
	{
		/// <summary>
		/// The field stays null until it is set.
		/// </summary>
		[XmlElement(typeof(Shared.TargetClassificationLabel))]
		public ArrayList ClassificationType;
		
		public TargetInformation()
		{
		}
		
		public override string ToString()
		{
			string[] strings = new string[]
			{
				Helper.ConvertArrayToString(ClassificationType),
			};
			return string.Join(", ", strings);
		}
	}
}
