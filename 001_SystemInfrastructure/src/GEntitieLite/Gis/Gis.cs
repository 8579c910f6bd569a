/*
 * Data shapes for places, arranged as country, state and city, and for price plans. Each View type
 * adds a count or a composed place id to its table row. A row points to its parent by number: a
 * state by CountryId, and a city by CountryId and StatesId, with CityId as its own id. The last
 * partial adds the price plans to MainInfo, so they travel with the other start-up settings.
 */
namespace GEntitieLite;

/// <summary>A country.</summary>
public class TableCounties
{
    public int Id { get; set; }
    public int BankCode { get; set; }
    public int CurrencyFormat { get; set; }
    public string Region { get; set; } = "";
    public string Regionsub { get; set; } = "";
    public string RegionFa { get; set; } = "";
    public string RegionsubFa { get; set; } = "";
    public string Name { get; set; } = "";
    public string NameFa { get; set; } = "";
    public string Capital { get; set; } = "";
    public string CapitalFa { get; set; } = "";
    public string DomainId { get; set; } = "";
    public string Iso2 { get; set; } = "";
    public string Iso3 { get; set; } = "";
    public string PhoneCode { get; set; } = "";
    public string Currency { get; set; } = "";
    public string CurrencyName { get; set; } = "";
    public string CurrencySymbol { get; set; } = "";
    public string LatLon { get; set; } = "";
    public string Emoji { get; set; } = "";
    public string TaxArz { get; set; } = "";
    public string TaxSalary { get; set; } = "";
    public string Bime { get; set; } = "";
    public string ShaparakCode { get; set; } = "";
    public bool IsDisplay { get; set; }
}
/// <summary>A country with the number of its states.</summary>
public class ViewCounties : TableCounties
{
    /// <summary>
    /// Held as a value, not counted from any state list here; it is only as current as the row that
    /// filled it.
    /// </summary>
    public int StatesCounts { get; set; }
}

/// <summary>A state (province) of a country.</summary>
public class TableStates
{
    public int CountryId { get; set; }
    /// <summary>
    /// States are numbered by StatesId, and a city refers to its state with CountryId and StatesId
    /// together.
    /// </summary>
    public int StatesId { get; set; }
    public string Name { get; set; } = "";
    public string NameFa { get; set; } = "";
    public string LatLon { get; set; } = "";
}
/// <summary>A state with the number of its cities.</summary>
public class ViewStates : TableStates
{
    /// <summary>
    /// As with StatesCounts, this is a stored number, not computed from TableCity rows.
    /// </summary>
    public int CityCounts { get; set; }
}

/// <summary>A city of a state.</summary>
public class TableCity
{
    public int CountryId { get; set; }
    public int StatesId { get; set; }
    public int CityId { get; set; }
    public string Name { get; set; } = "";
    public string NameFa { get; set; } = "";
    public string LatLon { get; set; } = "";
    public string ShaparakCode { get; set; } = "";
    public bool IsDisplay { get; set; }
}
/// <summary>A city with its place id ("country.state.city") and name ("country|state|city").</summary>
public class ViewCity : TableCity
{
    /// <summary>
    /// With GGeneral.DefaultCountryId 98, DefaultProvinceId 8 and a city with CityId 1, GisId reads
    /// "98.8.1".
    /// </summary>
    public string GisId { get; set; } = "";
    public string GisName { get; set; } = "";
}

/// <summary>A price plan.</summary>
public class GPricePlan
{
    public string UniqId { get; set; } = "";
    public string Title { get; set; } = "";
    public string ProductId { get; set; } = "";
    public int PlanId { get; set; }
    public int Quantity { get; set; }
    public int Vat { get; set; }
    public int Duration { get; set; }
    /// <summary>
    /// Fee, Discount and Total are separate stored values. Nothing here derives Total from Fee,
    /// Discount or Vat, so changing one does not change the others.
    /// </summary>
    public double Fee { get; set; }
    public double Discount { get; set; }
    public double Total { get; set; }
}

public partial class MainInfo
{
    /// <summary>
    /// Because MainInfo is partial, this set joins the members declared elsewhere and arrives with
    /// the GetManagementInfo settings.
    /// </summary>
    public HashSet<GPricePlan> PricePlan { get; set; } = new HashSet<GPricePlan>();
}
