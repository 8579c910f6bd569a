/*
 * Six spatial relationship labels; the default value 0 is ANY, which comes before the distance
 * kinds and OVERLAP.
 */
namespace SystemInfrastructure
{
	#region SpatialRelationshipLabel (Enumeration Definition)
	public enum SpatialRelationshipLabel
	{
		ANY,
		BOUNDINGBOX_DISTANCE,
		PROJECTION_DISTANCE,
		BOUNDINGBOX_REL_DISTANCE,
		PROJECTION_REL_DISTANCE,
		OVERLAP
	}
	#endregion
}
