namespace SystemInfrastructure
{
	/// <summary>
	/// Which way a target must cross a tripwire, seen looking from its start to its end.
	/// </summary>
	public enum LineCrossDirection
	{
		LEFT_TO_RIGHT,
		RIGHT_TO_LEFT,
		ANY_DIRECTION
	}
}
