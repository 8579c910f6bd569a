/*
 * Holds the admin panel's English alerts, confirmations and results as mutable static fields. A
 * caller fills "@@" and "##" with its own values before showing a text. AuthService shows
 * RequestError when a failed call returns no error text of its own.
 */
namespace Management.Resources;

/// <summary>
/// Texts of the admin panel (English). Parts a caller splits are joined with "|"; "@@" and "##" are
/// the placeholders the callers replace.
/// </summary>
public static partial class ResourceMessage
{
    public static string AlertAccessPage = "You have no access to this page.";
    public static string AlertCustomerFind = "No customer was found with @@.";
    public static string AlertDelete = "It cannot be removed.";
    /// <summary>
    /// Both placeholders appear here: "##" comes first in the sentence and "@@" second, so for the
    /// same value the two replacements cannot be swapped.
    /// </summary>
    public static string AlertDeleteDetail = "## is @@.";
    public static string AlertEmail = "The e-mail address is not valid.";
    public static string AlertFileSelect = "Choose a file of the allowed type.";
    /// <summary>
    /// "@@" takes a size. GMessage.FileSizeMax is 100 * 1024 bytes, and its summary reads it as 100
    /// KB.
    /// </summary>
    public static string AlertFileSize = "The file is larger than @@.";
    public static string AlertGoogleAuthenticator = "The authenticator code is not valid.";
    public static string AlertGrid = "Fill in the fields of the list.";
    public static string AlertId = "Enter a valid @@.";
    public static string AlertNationalNumber = "The national number @@ is not valid.";
    public static string AlertNotSelectedField = "Choose @@.";
    /// <summary>
    /// "##" names the field and "@@" gives the limit, so "Name" and 50 give "Name can be at most
    /// 50.".
    /// </summary>
    public static string AlertNumberFieldLen = "## can be at most @@.";
    public static string AlertNumberFieldMinLen = "## must be at least @@ characters long.";
    public static string AlertPrePhone = "The phone code is not valid.";
    public static string AlertSEA = "Enter the verification code.";
    public static string AlertUserChange = "Your @@ was changed.";
    public static string AlertUserIsActive = "Your account is not active.";
    public static string AlertUsername = "The user name is not valid.";
    public static string AlertVerification = "The @@ code is not valid.";
    public static string Applying_Add = "Add this item?";
    public static string Applying_Pay = "Confirm the payment of @@?";
    public static string Applying_Remove = "Remove @@?";
    /// <summary>
    /// The text is split on "|" into four titles in the order Add, Edit, Remove, Confirm. Index 2
    /// is Remove, so reordering the parts changes every title a caller picks by index.
    /// </summary>
    public static string Applying_Title = "Add|Edit|Remove|Confirm";
    public static string Applying_Update = "Save the changes to this item?";
    public static string DuplicateError = "This @@ is already taken.";
    public static string FieldEmpty = "Fill in the required fields.";
    public static string PublicExceptions = "Something went wrong. Please try again.";
    public static string RemoveGoogleAuthenticator = "The authenticator was removed.";
    /// <summary>
    /// AuthService shows this text when a sign-in or session call fails and the response carries no
    /// error text.
    /// </summary>
    public static string RequestError = "The server could not be reached.";
    public static string Success = "Saved.";
    public static string SuccessCustomer = "The customer was saved.";
    public static string SuccessGoogleAuthenticator = "The authenticator was registered.";
}
