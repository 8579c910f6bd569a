/*
 * Tests the pages that change a signed-in user's security settings, roles, units of measurement
 * and the cartable, each on a fresh Host whose Store stands in for the API. Codes that the pages
 * send are read back out of the Store's outbox, so the test types what a user would have received:
 * SMS texts are JSON with a Code property and e-mails carry the code in a bold six-digit number.
 * Authenticator codes are computed with OtpNet from a key the page shows or the test sets. Each
 * test checks the snackbar text for refusals and the Store for what was saved, removed or left
 * alone.
 */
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
    /// <summary>
    /// bunit's wait timeout is static; this class sets five seconds for the waits that use no
    /// timeout of their own.
    /// </summary>
    public SettingUsersTests() => BunitContext.DefaultWaitTimeout = TimeSpan.FromSeconds(5);

    /// <summary>
    /// Takes the first button holding the text anywhere on the page, so labels must be unique
    /// enough to pick the right one.
    /// </summary>
    private static IElement Button(IRenderedComponent<App> app, string text) =>
        app.FindAll("button").First(b => b.TextContent.Contains(text));

    private static void Yes(IRenderedComponent<App> app)
    {
        // The dialog is drawn after the click that opens it, so Yes waits for its buttons before
        // looking for the Yes text.
        app.WaitForAssertion(() => Assert.NotEmpty(app.FindAll(".mud-dialog button")));
        Button(app, ResourceBottom.Yes).Click();
    }

    /// <summary>The code of the newest SMS or e-mail in the outbox.</summary>
    private static string Code(Host host, string kind)
    {
        // Kind starts with "SMS" or "E-mail" followed by more text, so a prefix match finds the
        // newest message of either kind.
        DalvevelApi.OutboxItem item = host.Store.Outbox.Last(o => o.Kind.StartsWith(kind));
        // For an e-mail the regex takes the six digits between ">" and "</b>"; an e-mail without
        // them gives an empty string.
        return kind == "SMS" ? JsonDocument.Parse(item.Text).RootElement.GetProperty("Code").GetString() : Regex.Match(item.Text, @">(\d{6})</b>").Groups[1].Value;
    }

    /// <summary>Sends the SMS and e-mail codes and types what arrived, the SMS code spoiled when asked.</summary>
    private static void Verify(Host host, IRenderedComponent<App> app, bool wrongSms = false)
    {
        // Each code field is enabled once its code has been sent; waiting on that makes sure the
        // outbox already holds the new message.
        Button(app, ResourceBottom.ActiveationSendSms).Click();
        app.WaitForAssertion(() => Assert.False(app.Find("#SmsGetCode").HasAttribute("disabled")));
        Button(app, ResourceBottom.ActiveationSendEmail).Click();
        app.WaitForAssertion(() => Assert.False(app.Find("#EmailGetCode").HasAttribute("disabled")));
        string sms = Code(host, "SMS");
        // The spoiled code is "111111", or "222222" if the real code happens to be "111111", so it
        // never matches.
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
        // Navigation goes straight through the NavigationManager, leaving the waits for the page's
        // contents to each test.
        host.Navigation.NavigateTo(url);
        return app;
    }

    [Fact]
    public async Task Authenticator_registers_a_key_from_the_shown_secret_and_removes_it_after_the_sent_codes()
    {
        await using var host = new Host();
        var app = Open(host, "/SettingUsers/Authenticators");
        // The alert shows the new key as Base32 text, which OtpNet turns back into the bytes for
        // the codes.
        string secret = app.WaitForElement(".mud-alert-message").TextContent.Trim();
        var totp = new Totp(Base32Encoding.ToBytes(secret));

        // A code for two minutes ago is outside the accepted window, so it is refused and no key
        // is stored.
        app.Find("#Users_GetCode").Change(totp.ComputeTotp(DateTime.UtcNow.AddMinutes(-2)));
        app.Find("form").Submit();
        Says(app, host, "The Google authenticator code is not valid.");
        Assert.Equal("", host.Store.Users[0].GoogleKey);

        app.Find("#Users_GetCode").Change(totp.ComputeTotp());
        app.Find("form").Submit();
        app.WaitForAssertion(() => Assert.EndsWith("/Home", host.Navigation.Uri));
        // The accepted code stores the key for the user in both the Store and the signed-in user's
        // info, and an SMS with the ArDearUser pattern is sent.
        Assert.NotEqual("", host.Store.Users[0].GoogleKey);
        Assert.Equal(host.Store.Users[0].GoogleKey, CGeneral.UserInfo.GoogleKey);
        Assert.Contains(host.Store.Outbox, o => o.Kind == "SMS " + SmsPattern.ArDearUser);

        // With a key registered, the same page now asks for the SMS and e-mail codes to remove it.
        host.Navigation.NavigateTo("/SettingUsers/Authenticators");
        app.WaitForElement("#SmsGetCode");
        // Only the SMS code is wrong; the key stays in place.
        Verify(host, app, wrongSms: true);
        app.Find("form").Submit();
        Says(app, host, "The Mobile code is not valid.");
        Assert.NotEqual("", host.Store.Users[0].GoogleKey);

        Verify(host, app);
        app.Find("form").Submit();
        app.WaitForAssertion(() => Assert.Equal("", host.Store.Users[0].GoogleKey));
        Says(app, host, ResourceMessage.RemoveGoogleAuthenticator);
    }

    [Fact]
    public async Task ChangeEmail_refuses_a_taken_address_and_sends_the_email_code_to_the_new_address_and_changes_it()
    {
        await using var host = new Host();
        var app = Open(host, "/SettingUsers/ChangeEmail");
        app.WaitForElement("#Users_EmailNew");
        // The masked field reads keys through the browser's key interceptor, so the text is set on the field.
        var field = app.FindComponent<MudTextField<string>>();
        // The other user's address is refused; the running countdowns go on without an error.
        await app.InvokeAsync(() => field.Instance.SetText("operator@example.com"));
        Verify(host, app);
        app.Find("form").Submit();
        Says(app, host, "This e-mail address is already taken.");
        // Waiting past a second lets the countdown timers tick after the refusal; an unhandled
        // exception from them would complete this task.
        Thread.Sleep(1200);
        Assert.False(host.Renderer.UnhandledException.IsCompleted);
        await app.InvokeAsync(() => field.Instance.SetText("new.admin@example.com"));
        Verify(host, app);
        // The e-mail code went to the new address, not to the current one.
        Assert.Equal("new.admin@example.com", host.Store.Outbox.Last().To);
        app.Find("form").Submit();
        app.WaitForAssertion(() => Assert.EndsWith("/Home", host.Navigation.Uri));
        Assert.Equal("new.admin@example.com", host.Store.Users[0].Email);
        Assert.Equal("new.admin@example.com", CGeneral.UserInfo.Email);
        Says(app, host, "Your Email was changed.");
    }

    [Fact]
    public async Task ChangeUsername_refuses_a_short_or_taken_name_and_signs_in_again_under_the_new_one()
    {
        await using var host = new Host();
        var admin = host.Store.Users[0];
        // With no mobile or e-mail, each try is confirmed only with an authenticator code,
        // computed from the key's UTF-8 bytes rather than Base32 as on the Authenticators page.
        admin.Mobile = 0; admin.Email = ""; admin.GoogleKey = "authenticator-key";
        var app = Open(host, "/SettingUsers/ChangeUsername");
        // Three tries in order: too short, taken, then accepted; a null refusal marks the try that
        // goes through.
        foreach (var (name, refusal) in new[] { ("ab", "Username must be at least 3 characters long."), ("Operator", "This user name is already taken."), ("manager", null) })
        {
            app.WaitForElement("#Users_UsernameNew").Input(name);
            app.Find("#GoogleGetCode").Change(new Totp(System.Text.Encoding.UTF8.GetBytes(admin.GoogleKey)).ComputeTotp());
            app.Find("form").Submit();
            if (refusal != null)
                Says(app, host, refusal);
        }
        // A changed name sends the user back to Login, and the old password still works under the
        // new name.
        app.WaitForAssertion(() => Assert.EndsWith("/Login", host.Navigation.Uri));
        Assert.Equal("manager", admin.Username);
        app.WaitForElement("#LoginUsername").Change("manager");
        app.Find("#LoginPassword").Change(Host.Password);
        app.Find("form").Submit();
        app.WaitForAssertion(() => Assert.EndsWith("/Home", host.Navigation.Uri));
        Assert.Equal("manager", CGeneral.UserInfo.Username);
    }

    [Fact]
    public async Task Profile_shows_the_users_card()
    {
        await using var host = new Host();
        var app = Open(host, "/SettingUsers/Profile");
        // The card shows values from the seeded user.
        app.WaitForAssertion(() => Assert.Contains("0012345678", app.Find(".mud-main-content").TextContent));
        Assert.Contains("1402/01/15", app.Find(".mud-main-content").TextContent);
    }

    /// <summary>Changes a field and waits until the page has taken the value.</summary>
    private static void Type(IRenderedComponent<App> app, string field, string value)
    {
        app.Find(field).Change(value);
        // Waiting for the value attribute makes sure the page has taken the change before the form
        // is submitted.
        app.WaitForAssertion(() => Assert.Equal(value, app.Find(field).GetAttribute("value")));
    }

    /// <summary>Clicks the button of the table row that shows the text: 0 edit, 1 remove.</summary>
    private static void Row(IRenderedComponent<App> app, string text, int button) =>
        app.FindAll("tr").First(r => r.TextContent.Contains(text)).QuerySelectorAll("button")[button].Click();

    [Fact]
    public async Task Roles_refuses_a_code_out_of_range_or_taken_adds_a_role_with_its_menus_and_an_edit_keeps_them()
    {
        await using var host = new Host();
        var app = Open(host, "/SettingUsers/Roles");
        app.WaitForElement(".mud-treeview-item");
        // 100 is over the limit of 99 and 1 is an existing role's Id.
        foreach (var (id, refusal) in new[] { ("100", "Id can be at most 99."), ("1", "This Id is already taken.") })
        {
            Type(app, "#UsersRoles_Id", id);
            app.Find("form").Submit();
            Says(app, host, refusal);
        }
        Type(app, "#UsersRoles_Id", "3");
        app.Find("#UsersRoles_Name").Change("auditor");
        app.Find("#UsersRoles_NameFa").Change("Auditor");
        foreach (string menu in new[] { "Home", "Client home" })
            app.FindAll(".mud-treeview-item").First(i => i.QuerySelector(".mud-treeview-item-label").TextContent == menu).QuerySelector("input").Change(true);
        app.Find("form").Submit();
        Yes(app);
        // The name is stored upper case and each ticked menu goes to its own list: Home to
        // MenuAdmin as "1", Client home to MenuClient as "101".
        app.WaitForAssertion(() => Assert.Contains(host.Store.Info.UsersRoles, r => r.Id == 3 && r.Name == "AUDITOR" && r.MenuAdmin == "1" && r.MenuClient == "101"));

        app.WaitForAssertion(() => Assert.Contains("AUDITOR", app.Find("tbody").TextContent));
        // The first button of the OPERATOR row loads role 2 into the form.
        Row(app, "OPERATOR", 0);
        app.WaitForAssertion(() => Assert.Equal("2", app.Find("#UsersRoles_Id").GetAttribute("value")));
        Type(app, "#UsersRoles_NameFa", "Shop operator");
        app.Find("form").Submit();
        Yes(app);
        app.WaitForAssertion(() => Assert.Contains(host.Store.Info.UsersRoles, r => r.Id == 2 && r.NameFa == "Shop operator"));
        TableUsersRoles role = host.Store.Info.UsersRoles.First(r => r.Id == 2);
        // Editing only the Persian name keeps the role's menus; the ids are sorted because their
        // order in the stored string is not checked.
        Assert.Equal(new[] { "1", "42" }, role.MenuAdmin.Split('|').Order());
        Assert.Equal("", role.MenuClient);
    }

    [Fact]
    public async Task UnitMeasurements_refuses_a_taken_code_name_or_tax_id_adds_edits_and_removes_a_unit()
    {
        await using var host = new Host();
        var app = Open(host, "/SettingAcc/UnitMeasurements");
        app.WaitForAssertion(() => Assert.Contains("Kilogram", app.Find("tbody").TextContent));
        // Each tuple clashes with an existing unit on one value: row 1, title Hour, then tax id
        // 164.
        foreach (var (id, name, taxId, refusal) in new[] { ("1", "Box", "1700", "This Row is already taken."), ("4", "Hour", "1700", "This Title is already taken."), ("4", "Box", "164", "This Tax id is already taken.") })
        {
            Type(app, "#MeasurementUnit_Id", id);
            Type(app, "#MeasurementUnit_Name", name);
            Type(app, "#MeasurementUnit_TaxId", taxId);
            app.Find("form").Submit();
            Says(app, host, refusal);
        }
        // The fields still hold 4, Box and 164 from the last try; only the tax id is changed,
        // giving a unit with no clash.
        Type(app, "#MeasurementUnit_TaxId", "1700");
        app.Find("form").Submit();
        Yes(app);
        app.WaitForAssertion(() => Assert.Contains("Box", app.Find("tbody").TextContent));
        Assert.Contains(host.Store.Info.UnitMeasurement, u => u.Id == 4 && u.Name == "Box" && u.TaxId == "1700");

        // Button 0 edits and button 1 removes, as Row describes.
        Row(app, "Box", 0);
        app.WaitForAssertion(() => Assert.Equal("4", app.Find("#MeasurementUnit_Id").GetAttribute("value")));
        Type(app, "#MeasurementUnit_Name", "Carton");
        app.Find("form").Submit();
        Yes(app);
        app.WaitForAssertion(() => Assert.Contains("Carton", app.Find("tbody").TextContent));
        Assert.Equal("Carton", host.Store.Info.UnitMeasurement.Single(u => u.Id == 4).Name);

        Row(app, "Carton", 1);
        Yes(app);
        app.WaitForAssertion(() => Assert.DoesNotContain("Carton", app.Find("tbody").TextContent));
        Assert.DoesNotContain(host.Store.Info.UnitMeasurement, u => u.Id == 4);
    }

    [Fact]
    public async Task Cartable_refreshes_shared_data_and_lists_confirms_and_removes_purchases_by_year_and_payment()
    {
        await using var host = new Host();
        // The seed's newest purchases are of 1405: move them to this Persian year.
        int shift = (int.Parse(GPersionDate.FaTodays()[..4]) - 1405) * 10000;
        host.Store.Purchases.ForEach(p => p.RegDate += shift);
        var app = Open(host, "/Cartable");
        // The first list shows 5001 but not 5002 or 4001; refreshing the shared data leaves it
        // that way.
        app.WaitForAssertion(() => Assert.Contains("5001", app.Find("tbody").TextContent));
        Button(app, ResourceLabel.RefreshSharedData).Click();
        Says(app, host, ResourceMessage.Success);
        Assert.DoesNotContain("5002", app.Find("tbody").TextContent);
        Assert.DoesNotContain("4001", app.Find("tbody").TextContent);

        // In this list the first button confirms: the order leaves the list and is marked
        // confirmed in the Store.
        Row(app, "5001", 0);
        Yes(app);
        app.WaitForAssertion(() => Assert.DoesNotContain("5001", app.Find("tbody").TextContent));
        Assert.True(host.Store.Purchases.Single(p => p.OrderId == 5001).IsConfirm);

        // Turning the switch off lists 5002 and 5003 of the same year instead.
        app.Find(".mud-switch input").Change(false);
        app.WaitForAssertion(() => Assert.Contains("5002", app.Find("tbody").TextContent));
        Assert.Contains("5003", app.Find("tbody").TextContent);
        Assert.DoesNotContain("4002", app.Find("tbody").TextContent);
        // In this list the first button removes the purchase from the Store.
        Row(app, "5002", 0);
        Yes(app);
        app.WaitForAssertion(() => Assert.DoesNotContain("5002", app.Find("tbody").TextContent));
        Assert.DoesNotContain(host.Store.Purchases, p => p.OrderId == 5002);

        var year = app.FindComponent<MudSelect<int>>();
        // The year is changed by calling the select's ValueChanged with the previous year, which
        // lists 4002 and no longer 5003.
        await app.InvokeAsync(() => year.Instance.ValueChanged.InvokeAsync(year.Instance.Value - 1));
        app.WaitForAssertion(() => Assert.Contains("4002", app.Find("tbody").TextContent));
        Assert.DoesNotContain("5003", app.Find("tbody").TextContent);
    }
}
