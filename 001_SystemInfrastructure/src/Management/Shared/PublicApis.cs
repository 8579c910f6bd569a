using System.Net.Http;

/// <summary>Calls to services outside the API.</summary>
public class PublicApis
{
    /// <summary>The tgju price list (JSON of CategoryRoot items) from the address the ApiWeb setting names; "" when it can't be had.</summary>
    public static async Task<string> GetTgju(string Service)
    {
        if (string.IsNullOrWhiteSpace(Service))
            return string.Empty;
        try
        {
            CGeneral.DalvevelClient ??= new HttpClient();
            return await CGeneral.DalvevelClient.GetStringAsync(Service);
        }
        catch
        {
            return string.Empty;
        }
    }
}
