namespace GEntitieLite;

/// <summary>An item of a fixed choice list.</summary>
public class GGeneric
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public string NameFa { get; set; } = "";
}
