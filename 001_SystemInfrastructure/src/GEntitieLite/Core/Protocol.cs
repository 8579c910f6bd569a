namespace GEntitieLite;

/// <summary>The reply of the API. Data is the JSON text of the reply type.</summary>
public class GGet
{
    public bool IsSuccessStatus { get; set; }
    public string Error { get; set; } = "";
    public string Data { get; set; } = "";
    public string Token { get; set; } = "";
}

/// <summary>A save: the action, the JSON of the saved row, and the year and customer it belongs to.</summary>
public class GData
{
    public GActions Actions { get; set; }
    public string Data { get; set; } = "";
    public int Year { get; set; }
    public long CustomerId { get; set; }
}

/// <summary>The session token. ExpiresToken is in Unix seconds.</summary>
public class TokenGeneric
{
    public string Username { get; set; } = "";
    public string Token { get; set; } = "";
    public string RefreshToken { get; set; } = "";
    public long ExpiresToken { get; set; }

    /// <summary>True once the expiry second has been reached.</summary>
    public bool IsExpired() => ExpiresToken <= DateTimeOffset.UtcNow.ToUnixTimeSeconds();
}

/// <summary>The pattern data of an SMS with one value.</summary>
public class k<T>
{
    public k(T Value) { this.k1 = Value; }
    public T k1 { get; set; }
}
