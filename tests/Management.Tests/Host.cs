using DalvevelApi;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using MudBlazor.Services;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Management.Tests;

/// <summary>
/// One test's world: a fresh stand-in API in a test server, CGeneral's statics cleared and pointed at
/// it, and a bunit context with the program's services that renders the program's App.
/// </summary>
public class Host : BunitContext
{
    public const string Admin = "admin", Password = "Admin@1234";
    public readonly WebApplication Api;
    public Store Store => Api.Services.GetRequiredService<Store>();
    public IRenderedComponent<App> App { get; private set; }

    public Host()
    {
        Api = DalvevelServer.Create(new[] { "--Outbox=" }, b => b.WebHost.UseTestServer());
        Api.StartAsync().GetAwaiter().GetResult();
        CGeneral.DalvevelClient = Api.GetTestClient();
        GGeneral.DefaultApi = CGeneral.DalvevelClient.BaseAddress.ToString();
        CGeneral.UserInfo = null; CGeneral.TokenDalvevel = null; CGeneral.SetInfo = null; CGeneral.SetCategory = null;
        CGeneral.SetCountry = null; CGeneral.SetCity = null; CGeneral.SetApiData = null; CGeneral.DalvevelNavigation = null;
        CGeneral.DalvevelDialogs = null; CGeneral.DalvevelUserData = null; CGeneral.DalvevelJSRuntime = null; CGeneral.DalvevelSnackbar = null;
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddMudServices();
        Services.AddScoped<ServiceIAuthentication, AuthService>();
    }

    public NavigationManager Navigation => Services.GetRequiredService<NavigationManager>();

    /// <summary>Renders the program (App, Routes, MainLayout) at the url.</summary>
    public IRenderedComponent<App> Open(string url)
    {
        Navigation.NavigateTo(url);
        App ??= Render<App>();
        return App;
    }

    /// <summary>Signs in on the Login page as a user would.</summary>
    public IRenderedComponent<App> SignIn(string user = Admin, string password = Password)
    {
        var app = Open("/Login");
        app.WaitForElement("#LoginUsername").Change(user);
        app.Find("#LoginPassword").Change(password);
        app.Find("form").Submit();
        return app;
    }

    /// <summary>The text of the newest snackbar.</summary>
    public string Snackbar()
    {
        var snackbar = Services.GetRequiredService<ISnackbar>();
        App.WaitForAssertion(() => Assert.NotEmpty(snackbar.ShownSnackbars));
        return snackbar.ShownSnackbars.Last().Message;
    }

    /// <summary>Use with "await using": MudBlazor's services only dispose asynchronously.</summary>
    public new async ValueTask DisposeAsync()
    {
        await base.DisposeAsync();
        await Api.StopAsync();
    }
}
