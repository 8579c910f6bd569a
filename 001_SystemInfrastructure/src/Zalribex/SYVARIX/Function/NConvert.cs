namespace Zalribex.SYVARIX.Function
{
    /// <summary>
    /// The same converter under the name the SYVARIX data access classes use.
    /// </summary>
    public class NConvert : Zalribex.NFC.Function.NConvert
    {
    }
}
