namespace AldeVex.Framework.Ptz
{
	/// <summary>
	/// A Pan-Tilt-Zoom command sent to a sensor (IVideoSensor.DirectPtzCommand).
	/// </summary>
	public abstract class PtzCommand
	{
	}
}
