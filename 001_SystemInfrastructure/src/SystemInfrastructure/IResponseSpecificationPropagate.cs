namespace SystemInfrastructure
{
	/// <summary>
	/// Passes the event on to other components. It has only the common members.
	/// </summary>
	public interface IResponseSpecificationPropagate : IResponseSpecification
	{
	}
}
