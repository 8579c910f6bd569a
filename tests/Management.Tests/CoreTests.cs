/*
 * Drives the Management app against an in-process Host: most tests sign in with host.SignIn, then
 * check the rendered markup, the navigation URI and the static CGeneral state (UserInfo,
 * TokenDalvevel). WaitForAssertion retries its check until the asynchronous renders and server
 * calls have settled. Edits to host.Store made before sign-in show up in what the app draws.
 */
using MudBlazor;

namespace Management.Tests;

public class CoreTests
{
    [Fact]
    public async Task SignIn_goes_through_Login_AuthService_and_CGeneral_and_a_wrong_password_is_refused()
    {
        await using var host = new Host();
        // A refused sign-in must leave UserId at 0. The same rendered form is then reused to retry
        // with the right password.
        var app = host.SignIn(Host.Admin, "wrong");
        Assert.Equal("The user name or the password is wrong.", host.Snackbar());
        Assert.Equal(0, CGeneral.UserInfo.UserId);

        app.Find("#LoginPassword").Change(Host.Password);
        app.Find("form").Submit();
        // Reaching /Home is what marks the sign-in as done. Only after that are the user and token
        // fields checked.
        app.WaitForAssertion(() => Assert.EndsWith("/Home", host.Navigation.Uri));
        Assert.Equal(1, CGeneral.UserInfo.UserId);
        Assert.False(CGeneral.TokenDalvevel.IsExpired());
        // The user's token and the CGeneral session token must be the same value after sign-in.
        Assert.Equal(CGeneral.UserInfo.Token, CGeneral.TokenDalvevel.Token);
    }

    [Fact]
    public async Task The_layout_draws_the_menu_from_the_servers_tree()
    {
        await using var host = new Host();
        // This is set before SignIn so that the menu fetched at sign-in carries it. First throws
        // if no item is named "Customers".
        host.Store.Info.MenuAdmin.First(m => m.Text == "Customers").Text = "Clients from the server";
        var app = host.SignIn();
        app.WaitForAssertion(() => Assert.Contains("Clients from the server", app.Find(".mud-drawer").TextContent));
        Assert.Contains("Dalvevel Management", app.Find(".mud-drawer").TextContent);
    }

    [Fact]
    public async Task UserFormPermission_lets_a_permitted_route_in_and_sends_others_away()
    {
        await using var host = new Host();
        var app = host.SignIn();
        app.WaitForAssertion(() => Assert.EndsWith("/Home", host.Navigation.Uri));
        Assert.True(CGeneral.UserFormPermission().Result);

        // With "Home" gone from the permission list, the current route is refused and the app
        // moves to /Error.
        CGeneral.UserInfo.Permission.Remove("Home");
        Assert.False(CGeneral.UserFormPermission().Result);
        app.WaitForAssertion(() => Assert.EndsWith("/Error", host.Navigation.Uri));

        // The Error page renews the session (and with it the permissions) before the next check.
        app.WaitForAssertion(() => Assert.Contains("Home", CGeneral.UserInfo.Permission));
        host.Navigation.NavigateTo("/Home");
        app.WaitForAssertion(() => Assert.Contains("Dalvevel Management", app.Find(".mud-main-content").TextContent));
        // An expiry of one second past the Unix epoch is long past. The next check sends the app
        // to /Login and clears UserId.
        CGeneral.TokenDalvevel.ExpiresToken = 1;
        Assert.False(CGeneral.UserFormPermission().Result);
        app.WaitForAssertion(() => Assert.EndsWith("/Login", host.Navigation.Uri));
        Assert.Equal(0, CGeneral.UserInfo.UserId);
    }

    [Fact]
    public async Task The_account_menu_opens_under_its_icon_and_an_address_without_a_page_shows_Error()
    {
        await using var host = new Host();
        var app = host.SignIn();
        app.WaitForAssertion(() => Assert.EndsWith("/Home", host.Navigation.Uri));
        app.Find(".mud-appbar .mud-menu button").Click();
        var menu = app.WaitForElement(".mud-popover-open");
        Assert.Contains("mud-popover-anchor-bottom-right", menu.ClassName);
        // The item is matched by the third '|'-separated part of the UserSetting label.
        var item = app.FindAll(".mud-popover-open .mud-list-item").First(i => i.TextContent.Contains(ResourceLabel.UserSetting.Split("|")[2]));
        host.Navigation.NavigateTo(item.GetAttribute("href"));
        app.WaitForAssertion(() => Assert.Contains(ResourceMessage.AlertAccessPage, app.Find(".mud-main-content").TextContent));
    }

    [Fact]
    public void WriteToken_keeps_a_whole_token_and_clears_a_partial_one()
    {
        CGeneral.WriteToken("{\"Username\":\"a\",\"Token\":\"t\",\"RefreshToken\":\"r\",\"ExpiresToken\":5}");
        Assert.Equal("t", CGeneral.TokenDalvevel.Token);
        // An empty RefreshToken counts as a partial token. The whole token is cleared, down to an
        // empty Username and an ExpiresToken of 0.
        CGeneral.WriteToken("{\"Username\":\"a\",\"Token\":\"t\",\"RefreshToken\":\"\",\"ExpiresToken\":5}");
        Assert.Equal("", CGeneral.TokenDalvevel.Username);
        Assert.Equal(0, CGeneral.TokenDalvevel.ExpiresToken);
    }

    [Fact]
    public async Task MsgBox_gives_one_title_and_text_to_both_spellings_of_an_action()
    {
        await using var host = new Host();
        var app = host.SignIn();
        app.WaitForAssertion(() => Assert.EndsWith("/Home", host.Navigation.Uri));
        foreach (GActions action in new[] { GActions.Delete, GActions.REMOVE })
        {
            Task<bool> answer = null;
            // MsgBox runs on the renderer's dispatcher. Its task completes only when a dialog
            // button is clicked, so Result is read after the Yes click.
            app.InvokeAsync(() => { answer = CGeneral.MsgBox(action, "the bank"); }).Wait();
            app.WaitForAssertion(() => Assert.Contains("Remove the bank?", app.Find(".mud-dialog").TextContent));
            Assert.Contains("Remove", app.Find(".mud-dialog-title").TextContent);
            app.FindAll(".mud-dialog button").First(b => b.TextContent.Contains(ResourceBottom.Yes)).Click();
            Assert.True(answer.Result);
        }
    }
}
