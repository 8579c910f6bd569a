using System.Text.Json;
using System.Text.RegularExpressions;
using AngleSharp.Dom;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using OtpNet;

namespace Management.Tests;

/// <summary>The user settings pages, units of measurement and the cartable, through the program and the stand-in.</summary>
public class SettingUsersTests
{
    private static IElement Button(IRenderedComponent<App> app, string text) =>
        app.FindAll("button").First(b => b.TextContent.Contains(text));

    private static void Yes(IRenderedComponent<App> app)
    {
        app.WaitForAssertion(() => Assert.NotEmpty(app.FindAll(".mud-dialog button")));
        Button(app, ResourceBottom.Yes).Click();
    }

    /// <summary>The code of the newest SMS or e-mail in the outbox.</summary>
    private static string Code(Host host, string kind)
    {
        DalvevelApi.OutboxItem item = host.Store.Outbox.Last(o => o.Kind.StartsWith(kind));
        return kind == "SMS" ? JsonDocument.Parse(item.Text).RootElement.GetProperty("Code").GetString() : Regex.Match(item.Text, @">(\d{6})</b>").Groups[1].Value;
    }

    /// <summary>Sends the SMS and e-mail codes and types what arrived, the SMS code spoiled when asked.</summary>
    private static void Verify(Host host, IRenderedComponent<App> app, bool wrongSms = false)
    {
        Button(app, ResourceBottom.ActiveationSendSms).Click();
        app.WaitForAssertion(() => Assert.False(app.Find("#SmsGetCode").HasAttribute("disabled")));
        Button(app, ResourceBottom.ActiveationSendEmail).Click();
        app.WaitForAssertion(() => Assert.False(app.Find("#EmailGetCode").HasAttribute("disabled")));
        string sms = Code(host, "SMS");
        app.Find("#SmsGetCode").Change(wrongSms ? (sms == "111111" ? "222222" : "111111") : sms);
        app.Find("#EmailGetCode").Change(Code(host, "E-mail"));
    }

    /// <summary>Waits for the newest snackbar to say the text.</summary>
    private static void Says(IRenderedComponent<App> app, Host host, string text) =>
        app.WaitForAssertion(() => Assert.Equal(text, host.Services.GetRequiredService<ISnackbar>().ShownSnackbars.LastOrDefault()?.Message));

    private static IRenderedComponent<App> Open(Host host, string url)
    {
        var app = host.SignIn();
        app.WaitForAssertion(() => Assert.EndsWith("/Home", host.Navigation.Uri));
        host.Navigation.NavigateTo(url);
        return app;
    }

    [Fact]
    public async Task Authenticator_registers_a_key_from_the_shown_secret_and_removes_it_after_the_sent_codes()
    {
        await using var host = new Host();
        var app = Open(host, "/SettingUsers/Authenticators");
        string secret = app.WaitForElement(".mud-alert-message").TextContent.Trim();
        var totp = new Totp(Base32Encoding.ToBytes(secret));

        app.Find("#Users_GetCode").Change(totp.ComputeTotp(DateTime.UtcNow.AddMinutes(-2)));
        app.Find("form").Submit();
        Says(app, host, "The Google authenticator code is not valid.");
        Assert.Equal("", host.Store.Users[0].GoogleKey);

        app.Find("#Users_GetCode").Change(totp.ComputeTotp());
        app.Find("form").Submit();
        app.WaitForAssertion(() => Assert.EndsWith("/Home", host.Navigation.Uri));
        Assert.NotEqual("", host.Store.Users[0].GoogleKey);
        Assert.Equal(host.Store.Users[0].GoogleKey, CGeneral.UserInfo.GoogleKey);
        Assert.Contains(host.Store.Outbox, o => o.Kind == "SMS " + SmsPattern.ArDearUser);

        host.Navigation.NavigateTo("/SettingUsers/Authenticators");
        app.WaitForElement("#SmsGetCode");
        Verify(host, app, wrongSms: true);
        app.Find("form").Submit();
        Says(app, host, "The Mobile code is not valid.");
        Assert.NotEqual("", host.Store.Users[0].GoogleKey);

        Verify(host, app);
        app.Find("form").Submit();
        app.WaitForAssertion(() => Assert.Equal("", host.Store.Users[0].GoogleKey));
        Says(app, host, ResourceMessage.RemoveGoogleAuthenticator);
    }
}
