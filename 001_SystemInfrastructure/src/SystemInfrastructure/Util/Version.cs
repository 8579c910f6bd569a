namespace SystemInfrastructure.Util
{
	/// <summary>
	/// The version that components write into their properties: this library's assembly version.
	/// </summary>
	public class Version
	{
		public static System.Version CurrentVersion
		{
			get { return typeof(Version).Assembly.GetName().Version; }
		}
	}
}
