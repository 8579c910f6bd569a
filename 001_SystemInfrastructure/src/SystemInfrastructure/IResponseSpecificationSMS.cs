namespace SystemInfrastructure
{
	/// <summary>
	/// A text message sent to a phone. It has only the common members.
	/// </summary>
	public interface IResponseSpecificationSMS : IResponseSpecification
	{
	}
}
