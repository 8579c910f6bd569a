namespace SystemInfrastructure
{
	/// <summary>
	/// Signals a remote component. It has only the common members.
	/// </summary>
	public interface IResponseSpecificationSignalRemote : IResponseSpecification
	{
	}
}
