// Part of the stand-in for the Management backend API: the data it keeps in memory.
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using GEntitieLite;

namespace DalvevelApi;

/// <summary>A user of the stand-in: what the account endpoint returns, plus the password.</summary>
public class StubUser : UserOnlineData
{
    public string Password { get; set; } = "";
}

/// <summary>A signed-in session.</summary>
public class Session
{
    public StubUser User { get; set; }
    public TokenGeneric Token { get; set; }
}

/// <summary>One SMS or e-mail the API was asked to send.</summary>
public class OutboxItem
{
    public string Kind { get; set; } = "";
    public string To { get; set; } = "";
    public string Text { get; set; } = "";
}

/// <summary>
/// Everything the stand-in keeps. It is read from every Seed/*.json file, merged: each file holds
/// some of these properties (objects of the same name are merged), so each area seeds its own file.
/// </summary>
public partial class Store
{
    public List<StubUser> Users { get; set; } = new List<StubUser>();
    public MainInfo Info { get; set; } = new MainInfo();
    public MainCategory Category { get; set; } = new MainCategory();
    public List<CategoryRoot> Tgju { get; set; } = new List<CategoryRoot>();
    /// <summary>Hours a session lasts.</summary>
    public int SessionHours { get; set; } = 5;

    public List<OutboxItem> Outbox { get; } = new List<OutboxItem>();
    public string OutboxPath { get; set; } = "";
    private readonly Dictionary<string, Session> Sessions = new Dictionary<string, Session>();

    public static Store Load(string seedFolder, string outboxPath)
    {
        JsonObject all = new JsonObject();
        foreach (string file in Directory.GetFiles(seedFolder, "*.json").OrderBy(f => f))
            Merge(all, JsonNode.Parse(File.ReadAllText(file)).AsObject());
        Store store = all.Deserialize<Store>() ?? new Store();
        store.OutboxPath = outboxPath;
        return store;
    }

    private static void Merge(JsonObject into, JsonObject from)
    {
        foreach (var (key, value) in from.ToList())
        {
            if (into[key] is JsonObject a && value is JsonObject b)
                Merge(a, b);
            else
                into[key] = value?.DeepClone();
        }
    }

    /// <summary>The session of a bearer token that has not expired, else null.</summary>
    public Session Session(string token)
    {
        if (string.IsNullOrEmpty(token) || !Sessions.TryGetValue(token, out Session session))
            return null;
        if (session.Token.IsExpired())
        {
            Sessions.Remove(token);
            return null;
        }
        return session;
    }

    /// <summary>A new session for the user; the old one of the same token is dropped.</summary>
    public Session Open(StubUser user, string oldToken = "")
    {
        if (!string.IsNullOrEmpty(oldToken))
            Sessions.Remove(oldToken);
        Session session = new Session
        {
            User = user,
            Token = new TokenGeneric
            {
                Username = user.Username,
                Token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)),
                RefreshToken = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)),
                ExpiresToken = DateTimeOffset.UtcNow.AddHours(SessionHours).ToUnixTimeSeconds(),
            }
        };
        Sessions[session.Token.Token] = session;
        return session;
    }

    public void Close(string token) => Sessions.Remove(token);

    /// <summary>Records a message and appends it to the outbox log.</summary>
    public void Send(string kind, string to, string text)
    {
        Outbox.Add(new OutboxItem { Kind = kind, To = to, Text = text });
        if (OutboxPath.Length > 0)
            File.AppendAllText(OutboxPath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {kind} to {to}: {text}{Environment.NewLine}");
    }
}
