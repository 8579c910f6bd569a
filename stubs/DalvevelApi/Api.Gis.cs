// Part of the stand-in for the Management backend API: countries, states and cities (reads and saves).
using GEntitieLite;

namespace DalvevelApi;

public partial class Store
{
    public List<TableCounties> Countries { get; set; } = new List<TableCounties>();
    public List<TableStates> States { get; set; } = new List<TableStates>();
    public List<TableCity> Cities { get; set; } = new List<TableCity>();

    public IEnumerable<ViewCounties> CountryViews() => Countries.OrderBy(c => c.Id).Select(c =>
    {
        ViewCounties v = Copy<ViewCounties>(c);
        v.StatesCounts = States.Count(s => s.CountryId == c.Id);
        return v;
    });

    public IEnumerable<ViewStates> StateViews(int countryId) => States.Where(s => s.CountryId == countryId).OrderBy(s => s.StatesId).Select(s =>
    {
        ViewStates v = Copy<ViewStates>(s);
        v.CityCounts = Cities.Count(c => c.CountryId == s.CountryId && c.StatesId == s.StatesId);
        return v;
    });

    public IEnumerable<ViewCity> CityViews(int countryId, int statesId) => Cities
        .Where(c => c.CountryId == countryId && (statesId == 0 || c.StatesId == statesId)).OrderBy(c => c.CityId).Select(c =>
    {
        ViewCity v = Copy<ViewCity>(c);
        string country = Countries.FirstOrDefault(x => x.Id == c.CountryId)?.NameFa ?? "";
        string state = States.FirstOrDefault(x => x.CountryId == c.CountryId && x.StatesId == c.StatesId)?.NameFa ?? "";
        v.GisId = $"{c.CountryId}.{c.StatesId}.{c.CityId}";
        v.GisName = $"{country}|{state}|{c.NameFa}";
        return v;
    });

    /// <summary>A copy of a row as another type that has its properties (a view of a table row, or the row of a view).</summary>
    public static T Copy<T>(object row) =>
        System.Text.Json.JsonSerializer.Deserialize<T>(System.Text.Json.JsonSerializer.Serialize(row, row.GetType()));
}

public partial class Api
{
    public GGet GetManagementGetCountries() => Ok(Store.CountryViews().ToHashSet());

    public GGet GetManagementGetCountriesStates() => Ok(Store.StateViews(int.Parse(Value)).ToHashSet());

    /// <summary>Value is "country|state"; state 0 means every state of the country.</summary>
    public GGet GetManagementGetCountriesStatesCity()
    {
        string[] parts = Value.Split('|');
        return Ok(Store.CityViews(int.Parse(parts[0]), parts.Length > 1 ? int.Parse(parts[1]) : 0).ToHashSet());
    }
}

public partial class Api
{
    /// <summary>A country: no two share an id or a name; it is not removed while it has states.</summary>
    public GGet SettingGeneral() => Save(Store.Countries, (a, b) => a.Id == b.Id, (a, b) => SameText(a.Name, b.Name) || SameText(a.NameFa, b.NameFa),
        c => Store.States.Count(s => s.CountryId == c.Id));

    /// <summary>A state of an existing country: no two of one country share a name; it is not removed while it has cities.</summary>
    public GGet TableStates()
    {
        TableStates state = Read<TableStates>().Row;
        if (state != null && !Store.Countries.Any(c => c.Id == state.CountryId))
            return Fail("There is no such country.");
        return Save(Store.States, (a, b) => a.CountryId == b.CountryId && a.StatesId == b.StatesId,
            (a, b) => a.CountryId == b.CountryId && (SameText(a.Name, b.Name) || SameText(a.NameFa, b.NameFa)),
            s => Store.Cities.Count(c => c.CountryId == s.CountryId && c.StatesId == s.StatesId));
    }

    /// <summary>A city of an existing state: no two of one state share a name.</summary>
    public GGet Setting()
    {
        TableCity city = Read<TableCity>().Row;
        if (city != null && !Store.States.Any(s => s.CountryId == city.CountryId && s.StatesId == city.StatesId))
            return Fail("There is no such state.");
        return Save(Store.Cities, (a, b) => a.CountryId == b.CountryId && a.StatesId == b.StatesId && a.CityId == b.CityId,
            (a, b) => a.CountryId == b.CountryId && a.StatesId == b.StatesId && (SameText(a.Name, b.Name) || SameText(a.NameFa, b.NameFa)));
    }
}
