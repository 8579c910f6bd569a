/*
 * Three target labels; the default value 0 is SAME, while ANY comes last at 2.
 */
namespace SystemInfrastructure
{
	#region TargetRelationshipLabel (Enumeration Definition)
	public enum TargetRelationshipLabel
	{
		SAME,
		DIFFERENT,
		ANY
	}
	#endregion
}
