using System.Net.Http;

/// <summary>Calls to services outside the API.</summary>
public class PublicApis
{
    private static readonly HttpClient Client = new HttpClient();

    /// <summary>The tgju price list (JSON of CategoryRoot items) from the address the ApiWeb setting names; "" when it can't be had.</summary>
    public static async Task<string> GetTgju(string Service)
    {
        if (string.IsNullOrWhiteSpace(Service))
            return string.Empty;
        try
        {
            return await Client.GetStringAsync(Service);
        }
        catch
        {
            return string.Empty;
        }
    }
}
