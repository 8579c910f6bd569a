namespace Management.Resources;

/// <summary>
/// Texts of the admin panel (English). Parts a caller splits are joined with "|"; "@@" and "##" are
/// the placeholders the callers replace.
/// </summary>
public static partial class ResourceLabel_Email
{
    public static string Body_Change = "Your verification code for the change of @@ is";
    public static string Body_General = "If you did not ask for this, please contact support.";
    public static string Body_LoginSuccess = "Dear user, your @@ was updated on Date at Time. Desc";
    public static string Body_Word = "was changed|was registered";
    public static string Color = "#1565c0";
    public static string Subject_Verification = "Verification: @@";
}
