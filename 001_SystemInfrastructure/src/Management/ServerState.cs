/*
 * Two server states; Offline is the enum's default value, zero.
 */
namespace Management
{
	public enum ServerState
	{
		Offline,
		Online
	}

}
