namespace GEntitieLite;

/// <summary>A payment bank: its gateway addresses and credentials, card prefixes ("a|b") and icon (a field name of GIconBank).</summary>
public class GBanks
{
    public string UniqId { get; set; } = "";
    public int CountryId { get; set; }
    public string CountryName { get; set; } = "";
    public int Id { get; set; }
    public string NameEn { get; set; } = "";
    public string NameFa { get; set; } = "";
    public string UserName { get; set; } = "";
    public string Password { get; set; } = "";
    public string TerminalID { get; set; } = "";
    public string MerchantID { get; set; } = "";
    public string Keys { get; set; } = "";
    public string UrlForm { get; set; } = "";
    public string UrlRequest { get; set; } = "";
    public string UrlVerify { get; set; } = "";
    public string UrlCallBack { get; set; } = "";
    public string CardFormat { get; set; } = "";
    public string CardNumber { get; set; } = "";
    public string IconName { get; set; } = "";
    public bool IsActive { get; set; }
}

public partial class MainInfo
{
    public HashSet<GBanks> Banks { get; set; } = new HashSet<GBanks>();
}

/// <summary>
/// The bank icons: each public static field is the SVG content of one icon, looked up by its name
/// (GBanks.IconName) through reflection.
/// </summary>
public static class GIconBank
{
    public static string Bank = "<path d=\"M12 2 2 7v2h20V7zM4 11h3v7H4zm6.5 0h3v7h-3zM17 11h3v7h-3zM2 20h20v2H2z\"/>";
    public static string Card = "<path d=\"M3 5h18a1 1 0 0 1 1 1v12a1 1 0 0 1-1 1H3a1 1 0 0 1-1-1V6a1 1 0 0 1 1-1zm-1 4h20v3H2zm3 6h6v2H5z\"/>";
    public static string Coin = "<path d=\"M12 2a10 10 0 1 0 0 20 10 10 0 0 0 0-20zm0 3a7 7 0 1 1 0 14 7 7 0 0 1 0-14zm-1 3v8h2V8z\"/>";

    /// <summary>The icons to choose from: the field name and the name shown.</summary>
    public static IEnumerable<KeyValuePair<string, string>> BankIcons() =>
        typeof(GIconBank).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
            .Select(f => new KeyValuePair<string, string>(f.Name, f.Name));
}
