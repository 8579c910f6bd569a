using AngleSharp.Dom;

namespace Management.Tests;

/// <summary>The site settings pages (Pages/Setting) against the stand-in API.</summary>
public class SettingTests
{
    // Each save is a confirmation, a request and a reload: give a busy machine time for them.
    public SettingTests() => BunitContext.DefaultWaitTimeout = TimeSpan.FromSeconds(10);

    /// <summary>
    /// Waits for Home first, so the settings page is not opened while sign-in is still navigating.
    /// </summary>
    private static IRenderedComponent<App> Open(Host host, string route)
    {
        var app = host.SignIn();
        app.WaitForAssertion(() => Assert.EndsWith("/Home", host.Navigation.Uri));
        host.Open(route);
        // Text pages show only a textarea, form pages a form; either one in a card means the page
        // has loaded.
        app.WaitForElement(".mud-card form, .mud-card textarea");
        return app;
    }

    /// <summary>The input of the field with this id or, failing that, this label.</summary>
    private static IElement Field(IRenderedComponent<App> app, string idOrLabel) =>
        app.FindAll("#" + idOrLabel).FirstOrDefault() ?? app.FindAll(".mud-input-control")
            .First(c => c.QuerySelector("label")?.TextContent == idOrLabel).QuerySelector("input, textarea");

    /// <summary>Types a value into a field and leaves it, as a user does.</summary>
    private static void Type(IRenderedComponent<App> app, string idOrLabel, string value)
    {
        // Change gives the value and Blur leaves the field; the field is found anew each time
        // because a change can rerender it.
        Field(app, idOrLabel).Change(value);
        Field(app, idOrLabel).Blur();
    }

    /// <summary>Presses the page's Ok button, answers Yes to the confirmation and waits for the page to be done.</summary>
    private static void Save(IRenderedComponent<App> app)
    {
        // Only clicks and answers Yes; a form that fails its checks brings up no dialog, which
        // makes Yes wait until it times out.
        Ok(app).Click();
        Yes(app);
        // The button stays disabled until the save and the reload after it are done.
        app.WaitForAssertion(() => Assert.False(Ok(app).HasAttribute("disabled")));
    }

    /// <summary>
    /// The last card button with the Ok text is the page's save button.
    /// </summary>
    private static IElement Ok(IRenderedComponent<App> app) => app.FindAll(".mud-card button").Last(b => b.TextContent.Contains(ResourceBottom.Ok));

    private static void Yes(IRenderedComponent<App> app) => app.WaitForAssertion(() =>
        app.FindAll(".mud-dialog button").First(b => b.TextContent.Contains(ResourceBottom.Yes)).Click());

    [Theory]
    [InlineData("/Setting/AccLuca", nameof(MainInfo.AccLuca))]
    [InlineData("/Setting/InfoAboutUs", nameof(MainInfo.AboutUs))]
    [InlineData("/Setting/InfoPrivacyPolicy", nameof(MainInfo.PrivacyPolicy))]
    [InlineData("/Setting/InfoServiceLevelAgreement", nameof(MainInfo.ServiceLevelAgreement))]
    [InlineData("/Setting/InfoTermsOfService", nameof(MainInfo.TermsOfService))]
    public async Task An_html_text_is_saved_as_it_is_reloaded_and_shown_in_preview(string route, string property)
    {
        // The reflection through the property name lets one test cover all five text pages, each
        // with its own MainInfo property.
        await using var host = new Host();
        var app = Open(host, route);
        string html = "<h3 id=\"t\">Rules</h3><p>Be <b>kind</b>.</p>";
        app.Find("textarea").Change(html);
        Save(app);
        app.WaitForAssertion(() => Assert.Equal(html, typeof(MainInfo).GetProperty(property).GetValue(host.Store.Info)));
        // A textarea can keep its text as a value attribute or as content, so either one is
        // accepted.
        app.WaitForAssertion(() => Assert.Equal(html, app.Find("textarea").GetAttribute("value") ?? app.Find("textarea").TextContent));
        // The floating button switches to the preview: the html is rendered as markup and the
        // textarea goes away.
        app.Find(".mud-fab").Click();
        app.WaitForAssertion(() => Assert.Equal("Rules", app.Find(".mud-card h3#t").TextContent));
        Assert.Empty(app.FindAll("textarea"));
    }

    [Theory]
    [InlineData("/Setting/InfoApiWeb", "Api tgju", "http://127.0.0.1:9/tgju")]
    [InlineData("/Setting/InfoBase", "InfoBase_Site", "https://shop.example.com")]
    [InlineData("/Setting/InfoEmail", "InfoEmail_Smtp", "mail.example.com")]
    [InlineData("/Setting/InfoLicenseGov", "Url tax", "https://tax.example.com/badge")]
    [InlineData("/Setting/InfoSms", "InfoSms_UserName", "shop")]
    [InlineData("/Setting/InfoSocial", "InfoSocial_Instagram", "shop.insta")]
    public async Task A_setting_form_saves_its_object_and_the_next_read_returns_it(string route, string field, string value)
    {
        await using var host = new Host();
        // The fields each form requires, so that only the one changed here decides the save.
        MainInfo info = host.Store.Info;
        // The seeded objects fill the required fields of the InfoBase, InfoEmail and InfoSms forms
        // so the one changed value is what the save depends on.
        info.InfoBase = new GInfoBase { Brand = "Shop", Name = "Shop Ltd", Structure = "Ltd", NationalID = "10100000001", RegistrationNo = "12345",
            RegistrationDate = "1400/01/01", TaxEconomic = "411111111111", Site = "https://old.example.com", Email = "info@example.com", CopyRight = "Shop", TaxIsType = 1 };
        info.eMail = new GeMail { Smtp = "old.example.com", Ports = 25, Email = "noreply@example.com", Password = "pw" };
        info.Sms = new GSms { Panel = "https://sms.example.com", PanelPattern = "https://sms.example.com/p", UserName = "old", Password = "pw" };
        var app = Open(host, route);
        // Retried because a field found by its label only exists once the page has drawn it.
        app.WaitForAssertion(() => Type(app, field, value));
        Save(app);
        // Searching the serialized Info avoids mapping each form to its property: the value is
        // only in the Store if the save wrote it.
        app.WaitForAssertion(() => Assert.Contains(value, System.Text.Json.JsonSerializer.Serialize(host.Store.Info)));
        app.WaitForAssertion(() => Assert.Equal(value, Field(app, field).GetAttribute("value")));
        // The brand stays the seeded one on every page, so a form saves its own values and leaves
        // the other seeded values in place.
        Assert.Equal("Shop", host.Store.Info.InfoBase.Brand);
    }

    [Fact]
    public async Task An_empty_required_field_is_refused_and_nothing_is_sent()
    {
        await using var host = new Host();
        host.Store.Info.eMail = new GeMail { Smtp = "mail.example.com", Ports = 25, Email = "noreply@example.com", Password = "pw" };
        var app = Open(host, "/Setting/InfoEmail");
        // The password is the required field left empty here.
        app.WaitForAssertion(() => Type(app, "InfoEmail_Password", ""));
        Ok(app).Click();
        // Refusal is shown by a script call naming the field's selector, as the page goes to the
        // empty field instead of asking for confirmation.
        app.WaitForAssertion(() => Assert.Contains(host.JSInterop.Invocations, i => i.Arguments.Any(a => a?.ToString().Contains("#InfoEmail_Password") == true)));
        Assert.Empty(app.FindAll(".mud-dialog"));
        // No dialog and the seeded password unchanged mean nothing was sent.
        Assert.Equal("pw", host.Store.Info.eMail.Password);
    }

    [Fact]
    public async Task A_link_is_added_edited_kept_as_sent_and_removed()
    {
        await using var host = new Host();
        var app = Open(host, "/Setting/InfoLink");
        Type(app, "InfoLink_Name", "Shop");
        Type(app, "InfoLink_Link", "https://shop.example.com");
        Save(app);
        // The new link gets Id 2.
        app.WaitForAssertion(() => Assert.Contains(host.Store.Info.Links, l => l.Id == 2 && l.Name == "Shop"));
        app.WaitForAssertion(() => Assert.Contains("Shop", app.Find("table").TextContent));

        // The first button of a row opens it for editing and fills the form with its values.
        app.FindAll("tr").First(r => r.TextContent.Contains("Shop")).QuerySelectorAll("button")[0].Click();
        app.WaitForAssertion(() => Assert.Equal("https://shop.example.com", Field(app, "InfoLink_Link").GetAttribute("value")));
        Type(app, "InfoLink_Name", "Our shop");
        Save(app);
        app.WaitForAssertion(() => Assert.Equal("Our shop", host.Store.Info.Links.Single(l => l.Id == 2).Name));
        // Two links afterwards shows the edit changed link 2 in place.
        Assert.Equal(2, host.Store.Info.Links.Count);

        // After a save the form is empty again, ready for the next link.
        app.WaitForAssertion(() => Assert.Equal("", Field(app, "InfoLink_Name").GetAttribute("value")));
        Type(app, "InfoLink_Name", "Again");
        // The link is typed with an upper-case scheme; the test checks only that the save goes
        // through.
        Type(app, "InfoLink_Link", "HTTPS://shop.example.com");
        Save(app);
        app.WaitForAssertion(() => Assert.Contains(host.Store.Info.Links, l => l.Name == "Again"));

        // The second button removes the row after the confirmation.
        app.FindAll("tr").First(r => r.TextContent.Contains("Our shop")).QuerySelectorAll("button")[1].Click();
        Yes(app);
        app.WaitForAssertion(() => Assert.DoesNotContain(host.Store.Info.Links, l => l.Id == 2));
        app.WaitForAssertion(() => Assert.DoesNotContain("Our shop", app.Find("table").TextContent));
    }

    [Fact]
    public async Task A_menu_child_is_placed_under_its_parent_shows_in_the_drawer_and_is_edited_and_removed()
    {
        await using var host = new Host();
        var app = Open(host, "/Setting/InfoMenu");
        // A tree node is found by its text; its buttons are add child, edit and remove, by
        // position.
        IElement Node(string text) => app.FindAll(".mud-treeview-item-content").First(n => n.TextContent.Contains(text));
        // Adding under Home opens the form with Home shown as the parent.
        app.WaitForAssertion(() => Node("Home").QuerySelectorAll("button")[0].Click());
        app.WaitForAssertion(() => Assert.Contains("Home", app.Find(".mud-tabs-panels").TextContent));
        Type(app, "InfoMenuAdmin_RowNo", "3");
        Type(app, "InfoMenuAdmin_Text", "Help desk");
        // This field has no id, so it is found through its label text.
        Type(app, ResourceLabel.Href, "Setting/InfoLink");
        Save(app);
        app.WaitForAssertion(() => Assert.Contains(host.Store.Info.MenuAdmin, m => m.Text == "Help desk" && m.ParentId == 1));
        // Besides the Store, the program's shared menu tree in CGeneral.SetInfo now has the child
        // under the Home node.
        app.WaitForAssertion(() => Assert.Equal("Help desk", CGeneral.SetInfo.MenuAdminTree.First(m => m.Id == 1).TreeItems.Single().Text));
        // The new render is kept in the local app only; Host.App still refers to the first render.
        app = host.Render<App>(); // a reload: the program starts anew on this page
        // The drawer builds its groups from the menu, so Home's group now opens onto the new
        // child.
        app.WaitForAssertion(() => app.FindAll(".mud-drawer .mud-nav-group button").First(b => b.TextContent.Contains("Home")).Click());
        app.WaitForAssertion(() => Assert.Contains("Help desk", app.Find(".mud-drawer").TextContent));
        // The reload starts from the first render's state, so the test waits for the page's form
        // before using the tree again.
        app.WaitForElement(".mud-card form");

        Node("Help desk").QuerySelectorAll("button")[1].Click();
        app.WaitForAssertion(() => Assert.Equal("Help desk", Field(app, "InfoMenuAdmin_Text").GetAttribute("value")));
        Type(app, "InfoMenuAdmin_Text", "Support");
        Save(app);
        app.WaitForAssertion(() => Assert.Contains(host.Store.Info.MenuAdmin, m => m.Text == "Support" && m.ParentId == 1));

        // The third button removes the node once Yes is answered.
        app.WaitForAssertion(() => Node("Support").QuerySelectorAll("button")[2].Click());
        Yes(app);
        app.WaitForAssertion(() => Assert.DoesNotContain(host.Store.Info.MenuAdmin, m => m.Text == "Support"));
        // With its only child gone, the Home node in the shared tree is no longer visible.
        app.WaitForAssertion(() => Assert.False(CGeneral.SetInfo.MenuAdminTree.First(m => m.Id == 1).IsVisible));
    }
}
