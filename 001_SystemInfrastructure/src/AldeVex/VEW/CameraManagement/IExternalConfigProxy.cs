/*
 * Exposes a sensor's type name and its capabilities as read-only values.
 */
using System.Collections;

namespace AldeVex.VEW.CameraManagement
{
	public interface IExternalConfigProxy
	{
		string SensorType{get;}
		Hashtable Capabilities{get;}
	}
}
