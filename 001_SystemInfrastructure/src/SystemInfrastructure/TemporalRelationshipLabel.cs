/*
 * Six temporal labels; the default value 0 is ANY, unlike TargetRelationshipLabel, where ANY is 2.
 */
namespace SystemInfrastructure
{
	#region TemporalRelationshipLabel (Enumeration Definition)
	public enum TemporalRelationshipLabel
	{
		ANY,
		CONCURRENT,
		BEFORE,
		WITHIN_TIMESPAN,
		BEFORE_WITHIN_TIMESPAN,
		BEFORE_OUTSIDE_TIMESPAN
	}
	#endregion
}
