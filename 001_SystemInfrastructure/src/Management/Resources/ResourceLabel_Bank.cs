namespace Management.Resources;

/// <summary>
/// Texts of the admin panel (English). Parts a caller splits are joined with "|"; "@@" and "##" are
/// the placeholders the callers replace.
/// </summary>
public static partial class ResourceLabel_Bank
{
    public static string CardFormat = "Card format";
    public static string CardNumber = "Card number";
    public static string IconName = "Icon name";
    public static string Id = "Id";
    public static string MerchantID = "Merchant id";
    public static string NameEn = "Name en";
    public static string NameFa = "Name fa";
    public static string Password = "Password";
    public static string TerminalID = "Terminal id";
    public static string UrlCallBack = "Url call back";
    public static string UrlForm = "Url form";
    public static string UrlRequest = "Url request";
    public static string UrlVerify = "Url verify";
    public static string UserName = "User name";
}
