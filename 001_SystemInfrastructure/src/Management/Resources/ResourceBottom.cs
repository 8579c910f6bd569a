/*
 * Holds the English texts of the admin panel's buttons, links and sign-in steps as public static
 * fields. They are neither const nor readonly, so code may reassign them at run time, and every
 * later read then sees the new text.
 */
namespace Management.Resources;

/// <summary>
/// Texts of the admin panel (English). Parts a caller splits are joined with "|"; "@@" and "##" are
/// the placeholders the callers replace.
/// </summary>
public static partial class ResourceBottom
{
    public static string AboutUs = "About us";
    public static string AccLuca = "Luca accounting";
    public static string Accept = "Accept";
    /// <summary>
    /// The three Activeation fields label the code-delivery choices: authenticator, e-mail and SMS.
    /// </summary>
    public static string ActiveationGoogle = "Authenticator code";
    public static string ActiveationSendEmail = "Send e-mail code";
    public static string ActiveationSendSms = "Send SMS code";
    public static string AddList = "Add list";
    public static string Cancel = "Cancel";
    public static string Delete = "Delete";
    public static string Edit = "Edit";
    public static string Inquiry = "Inquiry";
    public static string Login = "Sign in";
    public static string New = "New";
    public static string Next = "Next";
    public static string No = "No";
    public static string Ok = "Ok";
    public static string Previous = "Previous";
    public static string PrivacyPolicy = "Privacy policy";
    public static string Reject = "Reject";
    public static string ServiceLevelAgreement = "Service level agreement";
    public static string TermsOfService = "Terms of service";
    /// <summary>
    /// The text is "Verify", although the field is named ValidationOk.
    /// </summary>
    public static string ValidationOk = "Verify";
    public static string Yes = "Yes";
}
