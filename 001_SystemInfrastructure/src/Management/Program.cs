/*
 * Starts the Blazor WebAssembly admin panel. It mounts App on #app and HeadOutlet after the head,
 * sets the API base address, and registers an HttpClient, the MudBlazor services and AuthService
 * as ServiceIAuthentication before running the host.
 */
using Management;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using MudBlazor.Services;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
builder.RootComponents.Add<App>("#app");
builder.RootComponents.Add<HeadOutlet>("head::after");

// The API base address: the setting "DefaultApi" of wwwroot/appsettings.json, else the app's own origin.
string api = builder.Configuration["DefaultApi"];
// A configured "api" or "api/" both become "api/", ending in exactly one slash.
GGeneral.DefaultApi = string.IsNullOrEmpty(api) ? builder.HostEnvironment.BaseAddress : api.TrimEnd('/') + "/";

// This client's base is always the app's own origin, whatever DefaultApi holds.
builder.Services.AddScoped(sp => new HttpClient { BaseAddress = new Uri(builder.HostEnvironment.BaseAddress) });
builder.Services.AddMudServices();
builder.Services.AddScoped<ServiceIAuthentication, AuthService>();

await builder.Build().RunAsync();
