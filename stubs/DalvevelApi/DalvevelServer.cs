// Stand-in for the Management backend API, which is not in this repository. It speaks the protocol
// of CGeneral.PostApi (POST Dalvevel/GetManagement, a Base64 token and a hex-wrapped request) and of
// AuthService (POST Users/GetAccount), keeps its data in memory seeded from Seed/*.json, writes every
// SMS and e-mail it is asked to send to an outbox log, serves the TGJU price list at /tgju and serves
// the built Management app, so one process on one origin runs the whole program.
using System.Text.Json;
using GEntitieLite;

namespace DalvevelApi;

public static class DalvevelServer
{
    /// <summary>The client reads replies with PascalCase names.</summary>
    private static readonly JsonSerializerOptions Plain = new JsonSerializerOptions();

    /// <summary>The app, its store seeded from Seed/ beside the program; configure lets a test swap the server.</summary>
    public static WebApplication Create(string[] args, Action<WebApplicationBuilder> configure = null)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory, WebRootPath = null });
        builder.WebHost.UseStaticWebAssets();
        configure?.Invoke(builder);
        Store store = Store.Load(Path.Combine(AppContext.BaseDirectory, "Seed"), builder.Configuration["Outbox"] ?? Path.Combine(AppContext.BaseDirectory, "outbox.log"));
        builder.Services.AddSingleton(store);
        var app = builder.Build();

        app.MapPost("/Dalvevel/GetManagement", async (HttpRequest request) => await Handle(store, request));
        app.MapPost("/Users/GetAccount", async (HttpRequest request) => await Handle(store, request));
        app.MapGet("/tgju", () => Results.Json(store.Tgju, Plain));
        app.MapGet("/", () => Results.Redirect("/Home"));
        app.UseBlazorFrameworkFiles();
        app.UseStaticFiles();
        app.MapFallbackToFile("index.html");
        return app;
    }

    private static async Task<IResult> Handle(Store store, HttpRequest request)
    {
        Dictionary<string, string> body = await JsonSerializer.DeserializeAsync<Dictionary<string, string>>(request.Body);
        string[] parts = JsonSerializer.Deserialize<string[]>(GCompress.Decrypt(body?.GetValueOrDefault("Data") ?? ""));
        string bearer = request.Headers.Authorization.ToString();
        bearer = bearer.StartsWith("Bearer ") ? bearer.Substring(7) : "";
        GGet reply;
        Session session;
        lock (store)
        {
            // An empty TGJU setting names this server's own list, at the origin the app reached it by.
            if (store.Info.ApiWeb.TgjuService.Length == 0)
                store.Info.ApiWeb.TgjuService = $"{request.Scheme}://{request.Host}/tgju";
            session = store.Session(bearer);
            reply = parts == null || parts.Length < 3
                ? Api.Fail("Bad request.")
                : new Api(store, session, parts[0], parts[1], parts[2]).Run(out session);
        }
        reply.Token = GCompress.Encrypt64(JsonSerializer.Serialize(session?.Token ?? new TokenGeneric()));
        return Results.Json(reply, Plain);
    }
}
