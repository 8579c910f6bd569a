namespace GEntitieLite;

/// <summary>The fixed choice lists of the customer forms.</summary>
public static partial class CustomerData
{
    /// <summary>The plans a price plan or an app licence belongs to (0 is none).</summary>
    public static Dictionary<int, string> IsPricePlan() => new Dictionary<int, string>
    {
        { 1, "Basic" }, { 2, "Standard" }, { 3, "Professional" },
    };
}
