namespace SystemInfrastructure
{
	/// <summary>
	/// Starts a search for the event in stored data. It has only the common members.
	/// </summary>
	public interface IResponseSpecificationSearchForEvent : IResponseSpecification
	{
	}
}
