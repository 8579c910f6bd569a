namespace GEntitieLite;

/// <summary>An item of a fixed choice list: its key, its name and the name shown.</summary>
public class GGeneric
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public string NameFa { get; set; } = "";
}

/// <summary>The fixed lists of the country form: the world regions and their sub-regions (the UN geoscheme).</summary>
public static class Gis
{
    private static IEnumerable<GGeneric> List(params string[] names) =>
        names.Select((name, i) => new GGeneric { Id = i + 1, Name = name, NameFa = name });

    public static IEnumerable<GGeneric> Region() => List("Africa", "Americas", "Asia", "Europe", "Oceania", "Polar");

    public static IEnumerable<GGeneric> RegionSub() => List(
        "Northern Africa", "Eastern Africa", "Middle Africa", "Southern Africa", "Western Africa",
        "Caribbean", "Central America", "South America", "Northern America",
        "Central Asia", "Eastern Asia", "South-Eastern Asia", "Southern Asia", "Western Asia",
        "Eastern Europe", "Northern Europe", "Southern Europe", "Western Europe",
        "Australia and New Zealand", "Melanesia", "Micronesia", "Polynesia", "Antarctica");
}
