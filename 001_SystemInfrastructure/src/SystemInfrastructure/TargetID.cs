namespace SystemInfrastructure
{
	/// <summary>
	/// Identifies a tracked target (SpatialRelationActionSpecification).
	/// </summary>
	public struct TargetID
	{
		public int Id;

		public TargetID(int id)
		{
			Id = id;
		}
	}
}
