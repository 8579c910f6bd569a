/*
 * Three alert handling choices; console handling is the default value, zero.
 */
namespace SystemInfrastructure
{
	public enum AlertHandlingType
	{
		AlertHandlingType_CONSOLE,
		AlertHandlingType_LOG,
		AlertHandlingType_NULL
	}
}
