namespace SystemInfrastructure
{
	/// <summary>
	/// A page sent to a pager. It has only the common members.
	/// </summary>
	public interface IResponseSpecificationPage : IResponseSpecification
	{
	}
}
