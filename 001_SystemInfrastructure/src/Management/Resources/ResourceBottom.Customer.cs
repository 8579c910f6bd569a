/*
 * Adds the Search button text to the partial ResourceBottom class.
 */
namespace Management.Resources;

public static partial class ResourceBottom
{
    public static string Search = "Search";
}
