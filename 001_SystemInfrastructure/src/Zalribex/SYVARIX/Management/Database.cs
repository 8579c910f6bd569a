namespace Zalribex.SYVARIX.Management
{
    /// <summary>
    /// The same base class under the name the SYVARIX data access classes use.
    /// </summary>
    public class Database : Zalribex.NFC.Management.Database
    {
    }
}
