using AngleSharp.Dom;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;

namespace Management.Tests;

/// <summary>The base settings pages (SettingBase) and the Definitions tabs, through the program against the hosted stand-in.</summary>
public class SettingBaseTests
{
    /// <summary>Signs in and opens the page once its form has loaded.</summary>
    private static IRenderedComponent<App> Open(Host host, string route, string field)
    {
        // Home is where sign-in lands; opening the settings route before that would race the
        // login's own navigation.
        var app = host.SignIn();
        Wait(app, () => Assert.EndsWith("/Home", host.Navigation.Uri));
        host.Open("/SettingBase/" + route);
        // The id of a field on the form is the sign that the page's data has arrived, so later
        // Finds see a filled form.
        app.WaitForElement("#" + field, TimeSpan.FromSeconds(10));
        return app;
    }

    /// <summary>Retries the check (or the click) until it passes: the pages load and save in the background.</summary>
    private static void Wait(IRenderedComponent<App> app, Action check) => app.WaitForAssertion(check, TimeSpan.FromSeconds(10));

    /// <summary>Finds the element anew and clicks it, until the page has settled enough to take the click.</summary>
    private static void Click(IRenderedComponent<App> app, Func<IElement> find) => Wait(app, () => find().Click());

    /// <summary>Waits for the page's newest message (not through Host.Snackbar: a wait inside a wait holds up the page).</summary>
    private static void Message(IRenderedComponent<App> app, Host host, string text) =>
        Wait(app, () => Assert.Equal(text, host.Services.GetRequiredService<ISnackbar>().ShownSnackbars.LastOrDefault()?.Message));

    /// <summary>
    /// Fills each field by its id, built as the prefix plus the field name, so "TableCounties_" and
    /// "Id" find the element "#TableCounties_Id"; numbers are sent as their ToString text.
    /// </summary>
    private static void Fill(IRenderedComponent<App> app, string prefix, params (string Field, object Value)[] values)
    {
        foreach (var (field, value) in values)
        {
            // Fields marked Immediate take their value as it is typed, the others when it is changed.
            app.Find("#" + prefix + field).Input(value.ToString());
            // The element is found again after Input, since the rerender from Input can replace
            // the node the first Find returned.
            app.Find("#" + prefix + field).Change(value.ToString());
        }
    }

    /// <summary>Opens the select of the field and picks the item with the text.</summary>
    private static void Pick(IRenderedComponent<App> app, string id, string text)
    {
        // The select's popover only exists once the field is clicked, so the item is searched for
        // inside the wait that follows.
        Click(app, () => app.Find("#" + id));
        Wait(app, () => app.FindAll(".mud-popover-open .mud-list-item").First(i => i.TextContent.Contains(text)).Click());
    }

    /// <summary>
    /// With no field the page's single form is submitted; pages with several forms, such as the
    /// Definitions tabs, pass a field id and submit the form around it.
    /// </summary>
    private static void Submit(IRenderedComponent<App> app, string field = null) =>
        Wait(app, () => (field == null ? app.Find("form") : app.Find("#" + field).Closest("form")).Submit());

    /// <summary>Submits the form and answers Yes to the question that follows.</summary>
    private static void SubmitAndConfirm(IRenderedComponent<App> app, string field = null)
    {
        Submit(app, field);
        Confirm(app);
    }

    /// <summary>
    /// Picks the dialog button whose text holds ResourceBottom.Yes, retrying until the question has
    /// been rendered.
    /// </summary>
    private static void Confirm(IRenderedComponent<App> app) =>
        Wait(app, () => app.FindAll(".mud-dialog button").First(b => b.TextContent.Contains(ResourceBottom.Yes)).Click());

    /// <summary>
    /// Throws while no row holds the text, which lets Wait and Click retry it until the table has
    /// reloaded.
    /// </summary>
    private static IElement Row(IRenderedComponent<App> app, string text) =>
        app.FindAll(".mud-table-body tr").First(r => r.TextContent.Contains(text));

    [Fact]
    public async Task Country_is_added_after_its_checks_and_a_country_with_states_is_not_removed()
    {
        await using var host = new Host();
        // The id Country table field only appears after the form has loaded.
        var app = Open(host, "Country", "TableCounties_Id");
        Fill(app, "TableCounties_", ("Id", 49));
        // With only the Id filled, the first check to fail is the missing region.
        Submit(app);
        Message(app, host, "Choose Region.");

        Pick(app, "TableCounties_Region", "Europe");
        Pick(app, "TableCounties_Regionsub", "Western Europe");
        // The values are typed in mixed case ("de", ".DE") so the stored record can show how they
        // were normalized.
        Fill(app, "TableCounties_", ("Name", "Germany"), ("NameFa", "Almaan"), ("Capital", "Berlin"), ("CapitalFa", "Berlin"), ("DomainId", ".DE"),
            ("Iso2", "de"), ("Iso3", "deu"), ("BankCode", 276), ("Currency", "EUR"), ("CurrencyName", "Euro"), ("CurrencySymbol", "EUR"),
            ("PhoneCode", "49-1"), ("LatLon", "52.52,13.40"));
        // "49-1" is not taken as a phone code; the next submit changes only this field.
        Submit(app);
        Message(app, host, ResourceMessage.AlertPrePhone);

        Fill(app, "TableCounties_", ("PhoneCode", "+49"));
        SubmitAndConfirm(app);
        // The phone code "+49" is shown in the table as "0049".
        Wait(app, () => Assert.Contains("Germany", Row(app, "0049").TextContent));
        TableCounties added = host.Store.Countries.Single(c => c.Id == 49);
        // Iso codes come back upper case and the domain lower case, and the picked sub-region
        // lands in RegionsubFa.
        Assert.Equal(("Europe", "Western Europe", "DE", "DEU", ".de"), (added.Region, added.RegionsubFa, added.Iso2, added.Iso3, added.DomainId));

        // The second button of a row removes it; Iran (Id 98) has two states, so the removal is
        // refused and the country stays in the Store.
        Click(app, () => Row(app, "Iran").QuerySelectorAll("button")[1]);
        Message(app, host, ResourceMessage.AlertDelete + "<br />States's count is 2.");
        Assert.Contains(host.Store.Countries, c => c.Id == 98);
    }

    [Fact]
    public async Task Province_is_added_to_the_chosen_country_and_one_with_cities_is_not_removed()
    {
        await using var host = new Host();
        var app = Open(host, "States", "TableStates_StatesId");
        // Waiting for an existing row ensures the list is loaded before the form is used.
        Wait(app, () => Row(app, "Tehran"));
        Fill(app, "TableStates_", ("StatesId", 4), ("Name", "Fars"), ("NameFa", "Fars"));
        Submit(app);
        // Id 4 is taken; the name fields keep "Fars" for the next try.
        Message(app, host, "This Id is already taken.");

        Fill(app, "TableStates_", ("StatesId", 7), ("LatLon", "29.59,52.58"));
        SubmitAndConfirm(app);
        Wait(app, () => Row(app, "Fars"));
        // The new province is saved under country 98, the country the page is working on.
        Assert.Contains(host.Store.States, s => s.CountryId == 98 && s.StatesId == 7 && s.Name == "Fars");

        Click(app, () => Row(app, "Tehran").QuerySelectorAll("button")[1]);
        // Tehran still has a city, so its removal is refused with the count in the message; Fars
        // has none and goes after the confirmation.
        Message(app, host, ResourceMessage.AlertDelete + "<br />City's count is 1.");
        Click(app, () => Row(app, "Fars").QuerySelectorAll("button")[1]);
        Confirm(app);
        Wait(app, () => Assert.DoesNotContain(host.Store.States, s => s.StatesId == 7));
    }

    [Fact]
    public async Task City_is_added_to_the_chosen_province_and_a_name_taken_there_is_refused()
    {
        await using var host = new Host();
        var app = Open(host, "City", "TableCity_CityId");
        Pick(app, "TableCity_StatesItemSelected", "Tehran");
        Wait(app, () => Row(app, "0001"));
        // The name has spaces around it and a different case from the existing "Tehran", yet it is
        // refused, and the message shows it trimmed.
        Fill(app, "TableCity_", ("CityId", 5), ("Name", " tehran "), ("NameFa", "Rey"), ("LatLon", "35.59,51.43"));
        Submit(app);
        Message(app, host, "This tehran is already taken.");

        Fill(app, "TableCity_", ("Name", "Rey"));
        SubmitAndConfirm(app);
        Wait(app, () => Row(app, "0005"));
        // The city is stored under StatesId 8, the province picked at the start.
        Assert.Contains(host.Store.Cities, c => c.CountryId == 98 && c.StatesId == 8 && c.CityId == 5 && c.Name == "Rey");
    }

    [Fact]
    public async Task Bank_is_added_with_two_card_prefixes_and_removed()
    {
        await using var host = new Host();
        var app = Open(host, "Bank", "Banks_Id");
        Fill(app, "Banks_", ("Id", 1), ("NameFa", "Melli"), ("NameEn", "Melli Bank"));
        // Each prefix is put in the add field and added with the button inside the same input
        // control, then waits to appear in the list.
        foreach (string prefix in new[] { "603799", "170019" })
        {
            app.Find("#Banks_gBankCardAdd").Change(prefix);
            Click(app, () => app.Find("#Banks_gBankCardAdd").Closest(".mud-input-control").QuerySelector("button"));
            Wait(app, () => Assert.Contains(prefix, app.Find(".mud-list").TextContent));
        }
        Pick(app, "Banks_IconName", "Card");
        Submit(app);
        Message(app, host, "This Id is already taken.");

        Fill(app, "Banks_", ("Id", 2));
        SubmitAndConfirm(app);
        Wait(app, () => Row(app, "Melli Bank"));
        GBanks bank = host.Store.Info.Banks.Single(b => b.Id == 2);
        // The two prefixes are stored as one string joined by "|", in the order they were added,
        // and the bank belongs to country 98 and is active.
        Assert.Equal(("603799|170019", "Card", 98, true), (bank.CardNumber, bank.IconName, bank.CountryId, bank.IsActive));

        Click(app, () => Row(app, "Melli Bank").QuerySelectorAll("button")[1]);
        Confirm(app);
        Wait(app, () => Assert.DoesNotContain(host.Store.Info.Banks, b => b.Id == 2));
    }

    [Fact]
    public async Task Price_plan_total_is_quantity_times_fee_less_discount_and_the_whole_list_is_saved()
    {
        await using var host = new Host();
        var app = Open(host, "PricePlan", "gPricePlan_Title");
        Wait(app, () => Row(app, "Basic, one year"));
        Pick(app, "gPricePlan_PlanId", "Standard");
        Fill(app, "gPricePlan_", ("ProductId", "P-200"), ("Title", "Half year"), ("Duration", 6), ("Quantity", 3), ("Fee", 250000), ("Discount", 50000.75));
        // Total is quantity times fee less the discount: 3 × 250000 − 50000.75 = 699999.25, shown
        // as 699999 with N0 formatting.
        Wait(app, () => Assert.Contains(699999.ToString("N0"), app.FindAll(".mud-field").Last().TextContent));
        SubmitAndConfirm(app);
        // The save sends the whole list, so the existing plan and the new one are both checked,
        // sorted by title.
        Wait(app, () => Assert.Equal(new[] { ("Basic, one year", 1000000d), ("Half year", 699999d) },
            host.Store.Info.PricePlan.OrderBy(p => p.Title).Select(p => (p.Title, p.Total))));
    }

    [Fact]
    public async Task Each_definitions_tab_saves_to_its_own_list()
    {
        await using var host = new Host();
        var app = Open(host, "Definitions", "Degree_Id");
        string[] prefixes = { "Degree_", "Study_", "Job_" };
        // The three tabs share the same steps; each uses its own field prefix, and Submit picks
        // the tab's form through its Id field.
        for (int tab = 0; tab < 3; tab++)
        {
            Click(app, () => app.FindAll(".mud-tab")[tab]);
            // A row with "001" shows the tab's list has loaded before filling its form.
            Wait(app, () => Assert.Contains("001", app.Find(".mud-tabs-panels .mud-table-body").TextContent));
            Fill(app, prefixes[tab], ("Id", 1), ("Name", "Entry " + tab), ("Tax", "1002"), ("Bime", "2002"));
            Submit(app, prefixes[tab] + "Id");
            Message(app, host, "This Id is already taken.");
            Fill(app, prefixes[tab], ("Id", 2));
            SubmitAndConfirm(app, prefixes[tab] + "Id");
            Wait(app, () => Assert.Contains("Entry " + tab, app.Find(".mud-tabs-panels .mud-table-body").TextContent));
        }
        MainInfo info = host.Store.Info;
        // Each list got only its own tab's entry with Id 2, so no tab wrote into another tab's
        // list.
        Assert.Equal(new[] { "Entry 0", "Entry 1", "Entry 2" },
            new IEnumerable<GDefinitions>[] { info.Degree, info.Study, info.Job }.Select(list => list.Single(d => d.Id == 2).Name));
    }
}
