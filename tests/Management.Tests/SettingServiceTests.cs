/*
 * Tests the service settings pages (currencies, crypto assets, gold, coins, wallets), the feed
 * list and the Home price tables through the rendered App, and checks host.Store after each save.
 * Page signs in once per Host, reuses host.App on later calls, navigates, and waits for a table
 * row with the given text. Save and Remove lead into Confirm, which clears the snackbar, answers
 * Yes, waits for a success message, then waits for the list to reload with or without the row.
 * Refused submits and returns the message shown instead. Pick and Feed drive the feed
 * autocompletes by label, and Select clicks items in a select's open list.
 */
using AngleSharp.Dom;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using System.Text;

namespace Management.Tests;

/// <summary>The service settings pages, the TGJU feed and the Home price tables, through the program against the stand-in.</summary>
public class SettingServiceTests
{
    /// <summary>A save goes to the server and the list reloads from it: give it time.</summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

    /// <summary>Opens the page (signing in first) and waits for its list to show the text.</summary>
    private static IRenderedComponent<App> Page(Host host, string route, string text)
    {
        // host.App is null until the first sign-in, so a later call on the same host only
        // navigates.
        var app = host.App;
        if (app == null)
        {
            app = host.SignIn();
            app.WaitForAssertion(() => Assert.EndsWith("/Home", host.Navigation.Uri));
        }
        host.Navigation.NavigateTo(route);
        // Only rows in the main content's table body count, and Wait allows the list time to load
        // from the server.
        app.WaitForAssertion(() => Assert.Contains(app.FindAll(".mud-main-content .mud-table-body tr"), r => r.TextContent.Contains(text)), Wait);
        return app;
    }

    /// <summary>Clicks the n-th button (0 edit, 1 remove) of the table row that shows the text.</summary>
    private static void RowButton(IRenderedComponent<App> app, string text, int n) =>
        app.InvokeAsync(() => app.FindAll(".mud-table-body tr").First(r => r.TextContent.Contains(text)).QuerySelectorAll("button")[n].Click()).Wait();

    /// <summary>Answers yes to the confirmation, waits for the server's success and for the list to reload with or without the text.</summary>
    private static void Confirm(Host host, string text, bool listed)
    {
        var snackbar = host.Services.GetRequiredService<ISnackbar>();
        // Clearing first means the success found below belongs to this save and not to an earlier
        // one.
        snackbar.Clear();
        // The click is retried until the dialog and its Yes button exist.
        host.App.WaitForAssertion(() => host.App.FindAll(".mud-dialog button").First(b => b.TextContent.Contains(ResourceBottom.Yes)).Click());
        host.App.WaitForAssertion(() => Assert.Contains(snackbar.ShownSnackbars, s => s.Severity == Severity.Success), Wait);
        host.App.WaitForAssertion(() =>
        {
            // The list counts as reloaded only once no loading logo remains in the main content.
            // Only then must the row's presence equal listed.
            Assert.Empty(host.App.FindAll(".mud-main-content .logo-loading-form"));
            Assert.Equal(listed, host.App.FindAll(".mud-table-body tr").Any(r => r.TextContent.Contains(text)));
        }, Wait);
    }

    private static void Save(Host host, string text)
    {
        // Save expects the row with the text to be listed after the reload.
        host.App.Find(".mud-main-content form").Submit();
        Confirm(host, text, true);
    }

    private static void Remove(Host host, string text)
    {
        // Button 1 of the row is remove, and Remove expects the row to be gone after the reload.
        RowButton(host.App, text, 1);
        Confirm(host, text, false);
    }

    /// <summary>Submits the form and returns the message it gives.</summary>
    private static string Refused(Host host)
    {
        var snackbar = host.Services.GetRequiredService<ISnackbar>();
        // Clearing first means the message read afterwards comes from this submit.
        snackbar.Clear();
        host.App.Find(".mud-main-content form").Submit();
        return host.Snackbar();
    }

    /// <summary>Opens the select of the field and clicks the items.</summary>
    private static void Select(IRenderedComponent<App> app, string field, params string[] items)
    {
        // Clicking the input control opens the popover. Each item is then clicked in order, with
        // retries until it renders, so a multi-select can take several items.
        app.Find(field).Closest(".mud-input-control").Click();
        foreach (string item in items)
            app.WaitForAssertion(() => app.FindAll(".mud-popover-open .mud-list-item").First(i => i.TextContent.Trim() == item).Click());
    }

    /// <summary>
    /// With no label the first feed autocomplete is taken, which serves the gold and coin pages,
    /// each with one feed field.
    /// </summary>
    private static IRenderedComponent<MudAutocomplete<CategoryRoot>> Feed(IRenderedComponent<App> app, string label = null) =>
        app.FindComponents<MudAutocomplete<CategoryRoot>>().First(c => label == null || c.Instance.Label == label);

    /// <summary>Types into the TGJU feed field and picks the item the search offers.</summary>
    private static void Pick(IRenderedComponent<App> app, string label, string item)
    {
        // Typing the name starts the search. The matching item is clicked, and the component's
        // Value must then carry that name.
        Feed(app, label).Find("input").Input(item);
        app.WaitForAssertion(() => app.FindAll(".mud-popover-open .mud-list-item").First(i => i.TextContent.Trim() == item).Click());
        app.WaitForAssertion(() => Assert.Equal(item, Feed(app, label).Instance.Value?.Name));
    }

    /// <summary>
    /// Returns the input inside the string numeric field with the label; the wallet test uses it
    /// for the account codes.
    /// </summary>
    private static IElement Field(IRenderedComponent<App> app, string label) =>
        app.FindComponents<MudNumericField<string>>().First(c => c.Instance.Label == label).Find("input");

    [Fact]
    public async Task Arz_links_a_currency_to_nine_feeds_and_reads_them_back_on_edit()
    {
        await using var host = new Host();
        var app = Page(host, "/SettingService/Arz", "US dollar");
        // The field labels are built from '|'-joined resource captions: the personal transfer
        // field, the free-market field and the Melli sell field.
        string personal = ResourceLabel.ArzType.Split("|")[0] + " " + ResourceLabel.ArzPCType.Split("|")[0];
        string free = ResourceLabel.ServiceCode.Split("|")[0] + " " + ResourceLabel.ArzType.Split("|")[1];
        string melliSell = ResourceLabel.ArzType.Split("|")[4] + " (" + ResourceLabel.Sell + ")";
        app.Find("#TableCurrencies_RowNo").Change("2");
        app.Find("#TableCurrencies_Name").Change("EUR");
        app.Find("#TableCurrencies_NameFa").Change("Euro");
        Pick(app, personal, "US dollar transfer personal");
        Pick(app, free, "Euro free market");
        Pick(app, melliSell, "US dollar Melli sell");
        Save(host, "Euro");
        TableCurrencies euro = host.Store.Category.Currency.Single(c => c.Name == "EUR");
        // ServiceCode joins nine feed ids by '|' and puts 0 in each empty slot. The personal
        // transfer feed 523746 comes first, the free-market feed 137205 third, and the Melli sell
        // feed 523811 ninth.
        Assert.Equal("523746|0|137205|0|0|0|0|0|523811", euro.ServiceCode);

        RowButton(app, "Euro", 0);
        // Opening the row for edit reads ServiceCode back into the feed fields. An empty slot
        // leaves its field's Value null.
        app.WaitForAssertion(() => Assert.Equal(137205, Feed(app, free).Instance.Value?.Id));
        Assert.Equal(523746, Feed(app, personal).Instance.Value.Id);
        Assert.Equal(523811, Feed(app, melliSell).Instance.Value.Id);
        Assert.Null(Feed(app, ResourceLabel.ArzType.Split("|")[2] + " (" + ResourceLabel.Buy + ")").Instance.Value);
        app.Find("#TableCurrencies_NameFa").Change("Euro note");
        Save(host, "Euro note");
        // Editing only the name leaves all nine ids unchanged.
        Assert.Equal("523746|0|137205|0|0|0|0|0|523811", host.Store.Category.Currency.Single(c => c.Id == euro.Id).ServiceCode);

        Remove(host, "Euro note");
        Assert.DoesNotContain(host.Store.Category.Currency, c => c.Name == "EUR");
    }

    [Fact]
    public async Task ArzDigital_adds_a_crypto_asset_with_permissions_and_a_logo_edits_and_removes_it()
    {
        await using var host = new Host();
        var app = Page(host, "/SettingService/ArzDigital", "USDT");
        app.Find("#TableCrypto_RowNo").Change("2");
        // The symbol is typed in lower case, but the row and the store are looked up as "BTC"
        // below.
        app.Find("#TableCrypto_Symbol").Change("btc");
        app.Find("#TableCrypto_Name").Change("Bitcoin");
        app.Find("#TableCrypto_NameFa").Change("Bitcoin coin");
        app.Find("#TableCrypto_Ratio").Change("1");
        // Buy and Deposit are saved as Permission "1|3".
        Select(app, "#TableCrypto_Permission", "Buy", "Deposit");
        app.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText("<svg><circle r=\"5\"/></svg>", "btc.svg"));
        // The page shows the uploaded logo as a base64 string in its markup.
        app.WaitForAssertion(() => Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("<svg><circle r=\"5\"/></svg>")), app.Markup));
        Save(host, "BTC");
        TableCrypto btc = host.Store.Category.Crypto.Single(c => c.Symbol == "BTC");
        // Logo is stored as the SVG text itself, not as base64.
        Assert.Equal(("1|3", "<svg><circle r=\"5\"/></svg>"), (btc.Permission, btc.Logo));

        RowButton(app, "BTC", 0);
        app.WaitForAssertion(() => Assert.Equal("Bitcoin coin", app.Find("#TableCrypto_NameFa").GetAttribute("value")));
        app.Find("#TableCrypto_NameFa").Change("Bitcoin edited");
        Save(host, "Bitcoin edited");
        Assert.Equal(("1|3", "Bitcoin edited"), (host.Store.Category.Crypto.Single(c => c.Id == btc.Id).Permission, host.Store.Category.Crypto.Single(c => c.Id == btc.Id).NameFa));

        Remove(host, "BTC");
        Assert.DoesNotContain(host.Store.Category.Crypto, c => c.Symbol == "BTC");
    }

    [Fact]
    public async Task ArzDigital_checks_the_logo_file_and_refuses_a_missing_logo_or_a_taken_symbol()
    {
        await using var host = new Host();
        var app = Page(host, "/SettingService/ArzDigital", "USDT");
        app.Find("#TableCrypto_RowNo").Change("2");
        app.Find("#TableCrypto_Symbol").Change("usdt");
        app.Find("#TableCrypto_Name").Change("Tether two");
        app.Find("#TableCrypto_NameFa").Change("Tether two");
        app.Find("#TableCrypto_Ratio").Change("1");
        // The logo is checked before the symbol, so this submit is refused for the missing logo
        // although the symbol is also taken.
        Assert.Equal(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.Logo), Refused(host));

        // The newest snackbar is read without host.Snackbar(), whose own wait would block inside this one.
        var snackbar = host.Services.GetRequiredService<ISnackbar>();
        // A .png name is refused although its content is SVG markup, so the check goes by
        // extension.
        app.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText("<svg/>", "logo.png"));
        app.WaitForAssertion(() => Assert.Equal(ResourceMessage.AlertFileSelect, snackbar.ShownSnackbars.LastOrDefault()?.Message), Wait);
        // More than 100 * 1024 bytes exceeds FileSizeMax, and AlertFileSize gets 100 in place of
        // @@.
        app.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText("<svg>" + new string(' ', 100 * 1024) + "</svg>", "big.svg"));
        app.WaitForAssertion(() => Assert.Equal(ResourceMessage.AlertFileSize.Replace("@@", "100"), snackbar.ShownSnackbars.LastOrDefault()?.Message), Wait);
        // The upper-case .SVG extension is accepted.
        app.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText("<svg><rect id=\"small\"/></svg>", "small.SVG"));
        app.WaitForAssertion(() => Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("<svg><rect id=\"small\"/></svg>")), app.Markup));
        // "usdt" clashes with the existing USDT, and the message names the symbol in upper case.
        Assert.Equal(ResourceMessage.DuplicateError.Replace("@@", "USDT"), Refused(host));
        // Nothing was saved, so the seeded asset is the only one.
        Assert.Single(host.Store.Category.Crypto);
    }

    [Fact]
    public async Task Gold_adds_an_item_linked_to_a_gold_feed_edits_and_removes_it()
    {
        await using var host = new Host();
        var app = Page(host, "/SettingService/Gold", "Gold 18 carat");
        app.Find("#TableGold_RowNo").Change("2");
        app.Find("#TableGold_Name").Change("Gold24");
        app.Find("#TableGold_NameFa").Change("Gold 24 carat");
        Pick(app, null, "Gold 24 carat");
        Save(host, "Gold 24 carat");
        TableGold gold = host.Store.Category.Gold.Single(c => c.Name == "Gold24");
        // A gold item stores the id of its single feed as the text of ServiceCode.
        Assert.Equal("137122", gold.ServiceCode);

        RowButton(app, "Gold 24 carat", 0);
        // On edit, the feed field is set again from the stored id.
        app.WaitForAssertion(() => Assert.Equal(137122, Feed(app).Instance.Value?.Id));
        app.Find("#TableGold_NameFa").Change("Pure gold");
        Save(host, "Pure gold");
        Assert.Equal(("Pure gold", "137122"), (host.Store.Category.Gold.Single(c => c.Id == gold.Id).NameFa, host.Store.Category.Gold.Single(c => c.Id == gold.Id).ServiceCode));

        Remove(host, "Pure gold");
        Assert.DoesNotContain(host.Store.Category.Gold, c => c.Id == gold.Id);
    }

    [Fact]
    public async Task GoldCoin_adds_a_coin_linked_to_a_coin_feed_edits_and_removes_it()
    {
        await using var host = new Host();
        var app = Page(host, "/SettingService/GoldCoin", "Emami coin");
        app.Find("#TableGoldCoin_RowNo").Change("2");
        app.Find("#TableGoldCoin_Name").Change("Half");
        app.Find("#TableGoldCoin_NameFa").Change("Half coin");
        Pick(app, null, "Half coin");
        Save(host, "Half coin");
        TableGoldCoin coin = host.Store.Category.GoldCoin.Single(c => c.Name == "Half");
        // A coin stores its feed id the same way as a gold item.
        Assert.Equal("137138", coin.ServiceCode);

        RowButton(app, "Half coin", 0);
        app.WaitForAssertion(() => Assert.Equal(137138, Feed(app).Instance.Value?.Id));
        app.Find("#TableGoldCoin_NameFa").Change("Half Bahar coin");
        Save(host, "Half Bahar coin");
        Assert.Equal("Half Bahar coin", host.Store.Category.GoldCoin.Single(c => c.Id == coin.Id).NameFa);

        Remove(host, "Half Bahar coin");
        Assert.DoesNotContain(host.Store.Category.GoldCoin, c => c.Id == coin.Id);
    }

    [Fact]
    public async Task An_unlinked_row_opens_for_edit_and_asks_for_its_feed_and_a_one_digit_link_is_found()
    {
        await using var host = new Host();
        // A feed with the one-digit id 7 and a row with ServiceCode "7" check that a short id is
        // still found on edit. The row with an empty ServiceCode has no feed at all.
        host.Store.Tgju.Add(new CategoryRoot { Id = 7, Name = "Gold 21 carat", Type = GCategoryType.Gold });
        host.Store.Category.Gold.Add(new TableGold { Id = 8, RowNo = 8, Name = "Unlinked", NameFa = "Unlinked gold", ServiceCode = "", IsDisplay = true });
        host.Store.Category.Gold.Add(new TableGold { Id = 9, RowNo = 9, Name = "Gold21", NameFa = "Gold 21 carat", ServiceCode = "7", IsDisplay = true });
        var app = Page(host, "/SettingService/Gold", "Gold 18 carat");
        RowButton(app, "Gold 21 carat", 0);
        app.WaitForAssertion(() => Assert.Equal(7, Feed(app).Instance.Value?.Id));

        app.Find(".mud-main-content form button[type=button]").Click();
        RowButton(app, "Unlinked gold", 0);
        app.WaitForAssertion(() => Assert.Equal("Unlinked gold", app.Find("#TableGold_NameFa").GetAttribute("value")));
        // The unlinked row opens with its names, but no feed is chosen.
        Assert.Null(Feed(app).Instance.Value);
        // Saving it is refused until a feed is chosen, and the message uses index 1 of the
        // ServiceCode captions.
        Assert.Equal(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.ServiceCode.Split("|")[1]), Refused(host));
    }

    [Fact]
    public async Task Wallet_adds_a_loan_with_its_codes_edits_and_removes_it_and_needs_a_type()
    {
        await using var host = new Host();
        var app = Page(host, "/SettingService/Wallet", "Rial wallet");
        app.Find("#Wallets_RowNo").Change("2");
        app.Find("#Wallets_Title").Change("Loans");
        app.Find("#Wallets_Name").Change("Car loan");
        // Without a type the submit is refused before anything else is checked.
        Assert.Equal(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.Type), Refused(host));

        // Loan is saved as Type 6 and Yearly as RateType 1.
        Select(app, "#Wallets_Type", "Loan");
        Select(app, "#Wallets_RateType", "Yearly");
        app.Find("#Wallets_Rate").Change("18");
        app.Find("#Wallets_Months").Change("36");
        // The account codes go into the numeric fields labelled with the ResourceLabel_Acc
        // captions.
        Field(app, ResourceLabel_Acc.Loan).Change("1101");
        Field(app, ResourceLabel_Acc.LoanOverdue).Change("1105");
        Save(host, "Car loan");
        TableWallets loan = host.Store.Category.Wallets.Single(w => w.Name == "Car loan");
        Assert.Equal((6, 1, 18f, 36, "1101", "1105"), (loan.Type, loan.RateType, loan.Rate, loan.Months, loan.AccLoan, loan.AccLoanOverdue));

        RowButton(app, "Car loan", 0);
        app.WaitForAssertion(() => Assert.Equal("Car loan", app.Find("#Wallets_Name").GetAttribute("value")));
        app.Find("#Wallets_Name").Change("Home loan");
        Save(host, "Home loan");
        // Renaming the loan keeps its account codes.
        Assert.Equal(("Home loan", "1101"), (host.Store.Category.Wallets.Single(w => w.Id == loan.Id).Name, host.Store.Category.Wallets.Single(w => w.Id == loan.Id).AccLoan));

        Remove(host, "Home loan");
        Assert.DoesNotContain(host.Store.Category.Wallets, w => w.Id == loan.Id);
    }

    [Fact]
    public async Task Wallet_keeps_only_the_fields_of_its_type()
    {
        await using var host = new Host();
        // Seeds a term deposit, Type 3, with months, a rate and deposit account codes.
        host.Store.Category.Wallets.Add(new TableWallets { Id = 5, RowNo = 5, Type = 3, Title = "Deposits", Name = "Term deposit", Months = 12, Rate = 20, AccDeposit = "2101", AccDepositFee = "2102", IsDisplay = true });
        var app = Page(host, "/SettingService/Wallet", "Rial wallet");
        RowButton(app, "Term deposit", 0);
        app.WaitForAssertion(() => Assert.Equal("Term deposit", app.Find("#Wallets_Name").GetAttribute("value")));
        Select(app, "#Wallets_Type", "Loan");
        Save(host, "Term deposit");
        TableWallets saved = host.Store.Category.Wallets.Single(w => w.Id == 5);
        // Switching to Loan, Type 6, keeps Months 12 and Rate 20 but empties both deposit codes.
        Assert.Equal((6, 12, 20f, "", ""), (saved.Type, saved.Months, saved.Rate, saved.AccDeposit, saved.AccDepositFee));

        RowButton(app, "Term deposit", 0);
        // The edit form reads Type back as 6.
        app.WaitForAssertion(() => Assert.Equal("6", app.Find("#Wallets_Type").GetAttribute("value")));
        Select(app, "#Wallets_Type", "Wallet");
        Save(host, "Term deposit");
        saved = host.Store.Category.Wallets.Single(w => w.Id == 5);
        // Switching to Wallet, Type 1, resets months, rate and rate type to 0.
        Assert.Equal((1, 0, 0f, 0), (saved.Type, saved.Months, saved.Rate, saved.RateType));
    }

    [Fact]
    public async Task Duplicate_row_numbers_and_names_are_refused()
    {
        await using var host = new Host();
        var app = Page(host, "/SettingService/GoldCoin", "Emami coin");
        // RowNo 1 is taken by the seeded coin, so the submit is refused with the Id label as the
        // duplicate.
        app.Find("#TableGoldCoin_RowNo").Change("1");
        app.Find("#TableGoldCoin_Name").Change("Half");
        app.Find("#TableGoldCoin_NameFa").Change("Half coin");
        Pick(app, null, "Half coin");
        Assert.Equal(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Id), Refused(host));

        app = Page(host, "/SettingService/Arz", "US dollar");
        app.Find("#TableCurrencies_RowNo").Change("3");
        // "USD " with a trailing space still clashes with the seeded currency, and the message
        // shows the name as typed, space included.
        app.Find("#TableCurrencies_Name").Change("USD ");
        app.Find("#TableCurrencies_NameFa").Change("Dollar");
        Assert.Equal(ResourceMessage.DuplicateError.Replace("@@", "USD "), Refused(host));
        // Neither refused row reached the store.
        Assert.Single(host.Store.Category.Currency);
        Assert.Single(host.Store.Category.GoldCoin);
    }

    [Fact]
    public async Task GetTgju_reads_the_list_the_setting_names_once_and_again_only_when_it_is_empty()
    {
        await using var host = new Host();
        var app = host.SignIn();
        app.WaitForAssertion(() => Assert.EndsWith("/Home", host.Navigation.Uri));
        // The feed address comes from CGeneral.SetInfo once sign-in is done.
        Assert.Equal("http://localhost/tgju", CGeneral.SetInfo.ApiWeb.TgjuService);
        await CGeneral.GetTgju();
        // The first call loads every feed in the store.
        Assert.Equal(host.Store.Tgju.Count, CGeneral.SetApiData.Count);
        Assert.Contains(CGeneral.SetApiData, t => t.Id == 137121 && t.Type == GCategoryType.Gold);

        host.Store.Tgju.Add(new CategoryRoot { Id = 1, Name = "New feed", Type = GCategoryType.Azad });
        await CGeneral.GetTgju();
        // A feed added after the first load is not fetched while SetApiData still holds items.
        Assert.DoesNotContain(CGeneral.SetApiData, t => t.Id == 1);
        CGeneral.SetApiData.Clear();
        // Once the list has been cleared, GetTgju reads the feeds again and picks up the new one.
        await CGeneral.GetTgju();
        Assert.Contains(CGeneral.SetApiData, t => t.Id == 1);
    }

    [Fact]
    public async Task Home_shows_the_price_tables_of_the_servers_category_service()
    {
        await using var host = new Host();
        // Adds a second coin so the coin table has a row to check.
        host.Store.Category.GoldCoin.Add(new TableGoldCoin { Id = 2, RowNo = 2, Name = "Half", NameFa = "Half coin", ServiceCode = "137138", IsDisplay = true });
        var app = host.SignIn();
        // Home renders seven price tables once the category service data arrives.
        app.WaitForAssertion(() => Assert.Equal(7, app.FindAll(".mud-main-content .mud-table").Count));
        var tables = app.FindAll(".mud-main-content .mud-table");
        // TextContent runs cell texts together without spaces, so the name and the price read as
        // one string.
        Assert.Contains("Gold 18 carat45,200,000", tables[0].TextContent);
        Assert.Contains("Half coin280,000,000", tables[1].TextContent);
        // The coin table must hold no gold item. The fifth CategoryType caption is removed first,
        // since it contains the word.
        Assert.DoesNotContain("Gold", tables[1].TextContent.Replace(ResourceLabel.CategoryType.Split("|")[4], ""));
        Assert.Contains("US dollar82,000", tables[2].TextContent);
        // The seventh table shows two prices for the currency, matched with any whitespace between
        // them.
        Assert.Matches(@"US dollar\s*28,000\s*28,500", tables[6].TextContent);
    }

    [Fact]
    public async Task Home_follows_a_feed_changed_and_an_item_hidden_on_the_settings_pages()
    {
        await using var host = new Host();
        var app = Page(host, "/SettingService/Gold", "Gold 18 carat");
        RowButton(app, "Gold 18 carat", 0);
        app.WaitForAssertion(() => Assert.Equal(137121, Feed(app).Instance.Value?.Id));
        // Links the 18-carat item to the 24-carat feed.
        Pick(app, null, "Gold 24 carat");
        Save(host, "Gold 18 carat");
        app = Page(host, "/SettingService/Arz", "US dollar");
        RowButton(app, "US dollar", 0);
        app.WaitForAssertion(() => Assert.Equal("US dollar", app.Find("#TableCurrencies_NameFa").GetAttribute("value")));
        // Turns off the currency's display switch.
        app.FindComponent<MudSwitch<bool>>().Find("input").Change(false);
        Save(host, "US dollar");

        host.Navigation.NavigateTo("/Home");
        // Home now shows the 24-carat feed's price under the 18-carat name, and the hidden
        // currency no longer appears.
        app.WaitForAssertion(() => Assert.Contains("Gold 18 carat60,260,000", app.FindAll(".mud-main-content .mud-table")[0].TextContent), Wait);
        Assert.DoesNotContain("US dollar", app.Find(".mud-main-content").TextContent);
    }
}
