namespace Shared
{
	/// <summary>
	/// A change to the whole scene rather than to a target.
	/// </summary>
	public enum GrossChangeEventType
	{
		LIGHTS_ON,
		LIGHTS_OFF,
		CAMERA_MOVED,
		SIGNAL_LOST
	}
}
