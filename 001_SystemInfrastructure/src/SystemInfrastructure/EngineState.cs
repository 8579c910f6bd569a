/*
 * Three engine states; the default value 0 is Started, not Shutdown.
 */
namespace SystemInfrastructure {
	public enum EngineState {
		Started,
		Suspended,
		Shutdown
	}
}
