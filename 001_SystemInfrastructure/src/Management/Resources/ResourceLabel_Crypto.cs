namespace Management.Resources;

/// <summary>
/// Texts of the admin panel (English). Parts a caller splits are joined with "|"; "@@" and "##" are
/// the placeholders the callers replace.
/// </summary>
public static partial class ResourceLabel_Crypto
{
    public static string LastVolume = "Last volume";
    public static string LowerHigher24Hour = "Lower higher24 hour";
    public static string LowerHigherHour = "Lower higher hour";
    public static string Supply = "Supply";
    public static string TotalVolume24H = "Total volume24 h";
}
