using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace GEntitieLite;

/// <summary>Settings and helpers shared by the admin panel and the API.</summary>
public static partial class GGeneral
{
    /// <summary>The API base address, with a trailing "/"; Program.cs sets it.</summary>
    public static string DefaultApi = "/";
    public static string DefaultCoinUSDT = "USDT";
    public static string DefaultCurrencySymbol = "IRR";
    public static string DefaultCurrencySymbolTMN = "Toman";
    public static string DefaultCurrencySymbolUSDTPersian = "Tether";
    /// <summary>Decimal places of amounts ("N" format).</summary>
    public static int DefaultCurrencyFormat = 0;
    /// <summary>Rials in a toman; prices are shown in tomans while IsFactorTMN is set.</summary>
    public static decimal DefaultFactorTMN = 10;
    public static bool IsFactorTMN = true;
    /// <summary>The phone code of mobiles that can get SMS.</summary>
    public static string DefaultPreCode = "98";

    public static bool IsValidEmail(string Email) =>
        !string.IsNullOrWhiteSpace(Email) && Regex.IsMatch(Email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");

    /// <summary>A user name: 5 to 30 Latin letters, digits, "_" or ".", starting with a letter.</summary>
    public static bool IsValidUsername(string Username) =>
        !string.IsNullOrEmpty(Username) && Regex.IsMatch(Username, @"^[A-Za-z][A-Za-z0-9_.]{4,29}$");

    /// <summary>True for a non-empty text of Latin digits only.</summary>
    public static bool IsValidNumber(string Value) =>
        !string.IsNullOrEmpty(Value) && Value.All(char.IsAsciiDigit);

    /// <summary>A code of Length random digits.</summary>
    public static string RandomText(int Length)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < Length; i++)
            sb.Append((char)('0' + RandomNumberGenerator.GetInt32(10)));
        return sb.ToString();
    }

    /// <summary>Persian and Arabic-Indic digits to Latin ones.</summary>
    public static string DigitsToLatin(string Value)
    {
        if (string.IsNullOrEmpty(Value)) return Value ?? string.Empty;
        StringBuilder sb = new StringBuilder(Value.Length);
        foreach (char c in Value)
        {
            if (c >= '\u06F0' && c <= '\u06F9') sb.Append((char)('0' + c - '\u06F0'));
            else if (c >= '\u0660' && c <= '\u0669') sb.Append((char)('0' + c - '\u0660'));
            else sb.Append(c);
        }
        return sb.ToString();
    }

    /// <summary>Arabic forms of yeh and kaf to the Persian ones.</summary>
    public static string ArToFaChars(string Value) =>
        string.IsNullOrEmpty(Value) ? Value ?? string.Empty : Value.Replace('\u064A', '\u06CC').Replace('\u0649', '\u06CC').Replace('\u0643', '\u06A9');
}
