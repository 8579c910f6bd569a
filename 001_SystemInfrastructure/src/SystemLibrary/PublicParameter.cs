namespace SystemLibrary
{
    /// <summary>Values the host program sets before it opens a dialog or a connection.</summary>
    public static class PublicParameter
    {
        /// <summary>The signed-in role: "SystemPower" (administrator) or "UserPower" (restricted).</summary>
        public static string SysPower = "";

        /// <summary>Connection string that SqlHelper uses in "remote" mode.</summary>
        public static string ServerConnectionString = "";

        /// <summary>Connection string that SqlHelper uses in "local" mode.</summary>
        public static string LocalConnectionString = "";
    }
}
