/*
 * Five spatial directions; the default value 0 is INSIDE.
 */
namespace SystemInfrastructure {
	#region SpatialRelationDirection (Enumeration Definition)
	public enum SpatialRelationDirection
	{
		INSIDE,
		ABOVE,
		BELOW,
		LEFT_OF,
		RIGHT_OF
	}
	#endregion
}
