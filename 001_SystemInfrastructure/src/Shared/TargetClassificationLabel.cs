namespace Shared
{
	/// <summary>
	/// What a tracked target has been classified as.
	/// </summary>
	public enum TargetClassificationLabel
	{
		HUMAN,
		HUMAN_GROUP,
		VEHICLE,
		UNKNOWN,
		OTHER,
		UNIDENTIFIED_CLOSE,
		UNIDENTIFIED_DISTANT
	}
}
