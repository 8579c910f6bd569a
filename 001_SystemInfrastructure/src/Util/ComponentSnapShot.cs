namespace Util
{
	/// <summary>
	/// A snapshot taken by one component (camera or view) of a sensor.
	/// </summary>
	public class ComponentSnapShot : SystemInfrastructure.Util.SnapShot
	{
	}
}
