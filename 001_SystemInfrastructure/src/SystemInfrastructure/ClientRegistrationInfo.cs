/*
 * Public fields holding a client's registration details, starting empty or false;
 * ServerConnectionInfo copies the six string fields from them.
 */
namespace SystemInfrastructure{
	public class ClientRegistrationInfo
	{
		public bool mRegiteredWithServer = false;
		public string mRegisteredClientName = "";
		public string mRegisteredClientType = "";
		public string mRegisteredID = "";
		public string mRegisteredGroupID = "";
		public string mRegisteredClientSubType = string.Empty;
		public string mRegisteredDescription = string.Empty;

		public ClientRegistrationInfo()
		{
		}
	}
}
