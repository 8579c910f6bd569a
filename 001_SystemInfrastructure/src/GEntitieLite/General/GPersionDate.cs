using System.Globalization;

namespace GEntitieLite;

/// <summary>Dates in the Persian (solar hijri) calendar, written "yyyy/MM/dd".</summary>
public static partial class GPersionDate
{
    private static readonly PersianCalendar Persian = new PersianCalendar();

    /// <summary>Today, for example "1403/01/15".</summary>
    public static string FaTodays() => ToFa(DateTime.Now);

    public static string ToFa(DateTime Date) =>
        $"{Persian.GetYear(Date):0000}/{Persian.GetMonth(Date):00}/{Persian.GetDayOfMonth(Date):00}";

    /// <summary>The tax years to choose from: this Persian year and the four before it, newest first.</summary>
    public static IEnumerable<KeyValuePair<int, string>> TaxYear()
    {
        int year = Persian.GetYear(DateTime.Now);
        for (int i = 0; i < 5; i++)
            yield return new KeyValuePair<int, string>(year - i, (year - i).ToString());
    }
}
