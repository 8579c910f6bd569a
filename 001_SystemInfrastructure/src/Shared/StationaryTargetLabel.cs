namespace Shared
{
	/// <summary>
	/// How a target that has stopped moving came to be there.
	/// </summary>
	public enum StationaryTargetLabel
	{
		INSERTED,
		REMOVED,
		STATIONARY
	}
}
