namespace SystemInfrastructure
{
	/// <summary>
	/// The camera parameter data of a video sensor (IVideoSensor.ParameterModel).
	/// </summary>
	public class ParameterModel
	{
	}
}
