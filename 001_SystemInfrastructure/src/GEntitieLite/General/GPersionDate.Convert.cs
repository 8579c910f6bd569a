/*
 * Converts "year/month/day" text between the Persian and Gregorian calendars. Both directions
 * split the text with TryParts. They return "" instead of throwing when the text does not parse or
 * names a date the calendar does not have.
 */
using System.Globalization;

namespace GEntitieLite;

public static partial class GPersionDate
{
    private static bool TryParts(string Date, out int y, out int m, out int d)
    {
        y = m = d = 0;
        // DigitsToLatin runs first so that Persian digits parse, and both '/' and '-' act as
        // separators, so "۱۴۰۳-۰۱-۱۵" works. Only exactly three integer parts pass.
        string[] parts = GGeneral.DigitsToLatin(Date ?? "").Trim().Split('/', '-');
        return parts.Length == 3 && int.TryParse(parts[0], out y) && int.TryParse(parts[1], out m) && int.TryParse(parts[2], out d);
    }

    /// <summary>A Persian date "1403/01/15" as the Gregorian "2024/04/03"; "" when it is no valid Persian date.</summary>
    public static string ConvertToEn(string Date)
    {
        if (!TryParts(Date, out int y, out int m, out int d))
            return string.Empty;
        try
        {
            // An impossible month or day, such as 1403/13/01, makes ToDateTime throw
            // ArgumentOutOfRangeException, which the catch below turns into "".
            DateTime date = Persian.ToDateTime(y, m, d, 0, 0, 0, 0);
            return date.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
        }
        catch (ArgumentOutOfRangeException)
        {
            return string.Empty;
        }
    }

    /// <summary>A Gregorian date "2024/04/03" as the Persian "1403/01/15"; "" when it is no valid Gregorian date.</summary>
    public static string ConvertToFa(string Date)
    {
        if (!TryParts(Date, out int y, out int m, out int d))
            return string.Empty;
        try
        {
            return ToFa(new DateTime(y, m, d));
        }
        catch (ArgumentOutOfRangeException)
        {
            return string.Empty;
        }
    }
}
