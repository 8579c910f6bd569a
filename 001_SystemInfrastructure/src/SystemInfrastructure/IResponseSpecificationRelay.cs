namespace SystemInfrastructure
{
	/// <summary>
	/// Switches a relay output. It has only the common members.
	/// </summary>
	public interface IResponseSpecificationRelay : IResponseSpecification
	{
	}
}
