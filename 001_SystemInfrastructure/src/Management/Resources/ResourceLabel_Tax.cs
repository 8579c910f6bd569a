namespace Management.Resources;

/// <summary>
/// Texts of the admin panel (English). Parts a caller splits are joined with "|"; "@@" and "##" are
/// the placeholders the callers replace.
/// </summary>
public static partial class ResourceLabel_Tax
{
    public static string IsSend = "Is send";
    public static string MemoryId = "Memory id";
    public static string TaxId = "Tax id";
}
