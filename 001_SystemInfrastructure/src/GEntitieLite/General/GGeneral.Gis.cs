using System.Text.RegularExpressions;

namespace GEntitieLite;

public static partial class GGeneral
{
    /// <summary>The country and province forms open on.</summary>
    public static int DefaultCountryId = 98;
    public static int DefaultProvinceId = 8;

    /// <summary>A phone code: 1 to 4 digits, with an optional leading "+".</summary>
    public static bool IsValidPrePhoneNumber(string Value) =>
        !string.IsNullOrEmpty(Value) && Regex.IsMatch(Value, @"^\+?[0-9]{1,4}$");

    /// <summary>The choices of decimal places: the number and how it shows.</summary>
    public static Dictionary<int, string> Decimals()
    {
        Dictionary<int, string> result = new Dictionary<int, string>();
        for (int i = 0; i <= 8; i++)
            result.Add(i, i == 0 ? "0" : "0." + new string('0', i));
        return result;
    }
}
