namespace Management.Resources;

/// <summary>
/// Texts of the admin panel (English). Parts a caller splits are joined with "|"; "@@" and "##" are
/// the placeholders the callers replace.
/// </summary>
public static partial class ResourceLabel_Customer
{
    public static string CompanyPost = "Company post";
    public static string CompanyType = "Company type";
    public static string Detail = "Detail";
    public static string FormList = "Form list";
    public static string Individuals = "Individuals";
    public static string Legal = "Legal";
    public static string StepTab = "Details|Board members|Contact|Review";
    public static string TabPanel = "Board seats|Board members|Documents|Notes|App licences";
}
