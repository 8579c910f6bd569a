namespace SystemInfrastructure
{
	/// <summary>
	/// A response that does nothing but record that the rule fired. It has only the common members.
	/// </summary>
	public interface IResponseSpecificationNoAction : IResponseSpecification
	{
	}
}
