/*
 * Drives the customer pages end to end in a bUnit-rendered App that Host signs in, checking both
 * the rendered markup and host.Store, which the tests read as the saved data. Each page test opens
 * a route through Open, fills fields with Type and Choose, submits, and confirms through Yes. The
 * helpers handle timing: Until retries an assertion for up to ten seconds, Press retries a click
 * until its element exists, Yes waits for the dialog to settle, and Snack reads the newest
 * snackbar. The last two tests call CGeneral and GPersionDate directly, without opening a page.
 */
using AngleSharp.Dom;
using MudBlazor;

namespace Management.Tests;

/// <summary>
/// WaitForAssertion reruns the assertion after each render until it passes, and fails the test once
/// ten seconds have passed, which allows for the first render after sign-in and navigation.
/// </summary>
internal static class CustomerWait
{
    /// <summary>WaitForAssertion with time for the first render of a page.</summary>
    public static void Until(this IRenderedComponent<App> app, Action assertion) => app.WaitForAssertion(assertion, TimeSpan.FromSeconds(10));
}

/// <summary>The customer pages through the program, CGeneral and the hosted stand-in (seed: people 1 and 2, company 3).</summary>
public class CustomerTests
{
    /// <summary>
    /// The url is opened only after sign-in has landed on /Home, so the target page is opened once
    /// sign-in's own navigation has finished; the ready selector names an element the page shows
    /// when loaded.
    /// </summary>
    private static IRenderedComponent<App> Open(Host host, string url, string ready)
    {
        var app = host.SignIn();
        app.Until(() => Assert.EndsWith("/Home", host.Navigation.Uri));
        host.Open(url);
        app.WaitForElement(ready, TimeSpan.FromSeconds(10));
        return app;
    }

    /// <summary>Types into the field; a masked field takes its text as its mask hands it on.</summary>
    private static void Type(IRenderedComponent<App> app, string id, string value)
    {
        // A masked MudTextField is found through the id in its UserAttributes. SetText runs on the
        // renderer's dispatcher so the mask shapes the text as typing would, and Wait blocks until
        // that is done. Fields without a mask get a plain change event instead.
        var masked = app.FindComponents<MudTextField<string>>().FirstOrDefault(c => c.Instance.Mask != null && c.Instance.UserAttributes.TryGetValue("id", out var v) && (string)v == id);
        if (masked == null)
            app.Find("#" + id).Change(value);
        else
            masked.InvokeAsync(() => masked.Instance.SetText(value)).Wait();
    }

    /// <summary>
    /// Collapses every whitespace run to one space, so text spread over several elements and lines
    /// can be matched as one phrase.
    /// </summary>
    private static string Text(IRenderedComponent<App> app, string selector) =>
        System.Text.RegularExpressions.Regex.Replace(app.Find(selector).TextContent, @"\s+", " ");

    /// <summary>
    /// Takes the first tab whose text contains the caption; Press retries until the tabs are
    /// rendered.
    /// </summary>
    private static void Tab(IRenderedComponent<App> app, string text) =>
        Press(app, () => app.FindAll(".mud-tab").First(t => t.TextContent.Contains(text)));

    /// <summary>Chooses a value in the select or autocomplete with the label, as picking it in its list does.</summary>
    private static void Choose<T, TC>(IRenderedComponent<App> app, string label, T value) where TC : MudBaseInput<T>
    {
        // First throws if no input has that Label, and with two matching inputs it takes the
        // first. Invoking ValueChanged on the dispatcher runs the page's handler as a pick in the
        // list would, without opening the popover.
        var input = app.FindComponents<TC>().First(c => c.Instance.Label == label);
        input.InvokeAsync(() => input.Instance.ValueChanged.InvokeAsync(value)).Wait();
    }

    /// <summary>Clicks the element once it is there, again if a render replaced it meanwhile.</summary>
    private static void Press(IRenderedComponent<App> app, Func<IElement> find) => app.Until(() => find().Click());

    /// <summary>
    /// The button must match the trimmed text exactly and is searched only under .mud-main-content.
    /// </summary>
    private static void Click(IRenderedComponent<App> app, string text) =>
        Press(app, () => app.FindAll(".mud-main-content button").First(b => b.TextContent.Trim() == text));

    /// <summary>Waits for the newest snackbar to say the text.</summary>
    private static void Snack(Host host, IRenderedComponent<App> app, string text)
    {
        // Reads the ISnackbar service the app uses. LastOrDefault gives the newest message, or
        // null before any is shown, so the assertion keeps retrying until the expected text
        // appears.
        var snackbar = (ISnackbar)host.Services.GetService(typeof(ISnackbar));
        app.Until(() => Assert.Equal(text, snackbar.ShownSnackbars.LastOrDefault()?.Message));
    }

    /// <summary>Answers Yes once the message box has settled (a click in its first moments is lost).</summary>
    private static void Yes(IRenderedComponent<App> app)
    {
        // The wait for the buttons ends as soon as the dialog exists, but a click in its first
        // moments is lost, so a fixed 300 ms pause follows before the click.
        app.Until(() => Assert.NotEmpty(app.FindAll(".mud-dialog button")));
        Thread.Sleep(300);
        // Contains is used, so any dialog button whose text includes the Yes caption is taken.
        Press(app, () => app.FindAll(".mud-dialog button").First(b => b.TextContent.Contains(ResourceBottom.Yes)));
    }

    /// <summary>
    /// First throws while CGeneral.SetCity is still null or lacks the name, which is why the
    /// callers wait for SetCity before calling this.
    /// </summary>
    private static ViewCity City(string name) => CGeneral.SetCity.First(c => c.Name == name);

    [Fact]
    public async Task List_searches_the_stored_customers_and_a_row_opens_View()
    {
        await using var host = new Host();
        var app = Open(host, "/Customer/List", "#CustomerList_FullName");
        // The table first shows the seeded rows, before any search is sent.
        app.Until(() => Assert.Contains("Pars Trading", Text(app, ".mud-table")));
        // With IsCustomer set to false and the name filter, the search below is expected to return
        // exactly one row.
        Choose<bool, MudSelect<bool>>(app, ResourceLabel.IsCustomer, false);
        Type(app, "CustomerList_FullName", "Ahmadi");
        app.Find("form").Submit();
        app.Until(() => Assert.Contains("Sara Ahmadi", Text(app, ".mud-table")));
        Assert.Single(app.FindAll(".mud-table tbody tr"));
        // The row's link carries the customer id 2 and the ListPage suffix.
        Assert.EndsWith("Customer/View/2/ListPage", app.Find(".mud-table a").GetAttribute("href"));
    }

    [Fact]
    public async Task View_shows_the_customer_its_board_and_Edit_and_Close_lead_to_the_wizard_and_the_list()
    {
        await using var host = new Host();
        var app = Open(host, "/Customer/View/3/ListPage", ".mud-card-header");
        // Customer 3 is a company, so its view shows the registration date and no birth date.
        app.Until(() => Assert.Contains("Limited liability", Text(app, ".mud-main-content")));
        Assert.Contains("Registration date", Text(app, ".mud-main-content"));
        Assert.DoesNotContain("Birth date", Text(app, ".mud-main-content"));
        // The board tab shows each member as post, national number and name.
        Assert.Contains("Chairman 0012345678 - Ali Rezaei", Text(app, ".mud-tabs"));
        var links = app.FindAll(".mud-card-header a").Select(a => a.GetAttribute("href")).ToList();
        // The header links lead, in this order, to the legal wizard for this customer and back to
        // the list.
        Assert.Equal(new[] { "Customer/Legal/3/ListPage", "Customer/List" }, links);

        host.Navigation.NavigateTo("/Home");
        // Passing through /Home makes the View page render again, this time for customer 1.
        host.Navigation.NavigateTo("/Customer/View/1/ListPage");
        app.Until(() => Assert.Contains("Mr. Ali Rezaei", Text(app, ".mud-card-header")));
        // The person's tabs show the board seat and the company it belongs to.
        Assert.Contains("Chairman", Text(app, ".mud-tabs"));
        Assert.Contains("Pars Trading", Text(app, ".mud-tabs"));
    }

    [Fact]
    public async Task ViewBusiness_adds_edits_and_removes_a_business_and_refuses_a_second_with_one_tax_number()
    {
        await using var host = new Host();
        var app = Open(host, "/Customer/View/1/ListPage", ".mud-tabs");
        // BusinessInfoTab holds several captions joined by '|', and index 1 is the tab's caption.
        Tab(app, ResourceLabel.BusinessInfoTab.Split("|")[1]);
        app.Until(() => Assert.Contains("Rezaei Bakery", Text(app, ".mud-tabs")));
        Type(app, "Business_TaxEconomic", "411111111111");
        Type(app, "Business_Title", "Second");
        Type(app, "Business_PostCode", "1");
        Type(app, "Business_Address", "a");
        app.Find("#Business_TaxEconomic").Closest("form").Submit();
        // Customer 1 already has a business with this tax number, so the submit is refused with
        // the duplicate message naming the TaxEconomic label.
        Snack(host, app, ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.TaxEconomic));
        // A tax number that is no whole number, as the browser's field hands it on, sends focus back to its field.
        Func<int> focused = () => host.JSInterop.Invocations["eval"].Count(i => ((string)i.Arguments[0]!).Contains("#Business_TaxEconomic"));
        // Choose pushes "12.5" straight into the numeric field's value, bypassing the field's own
        // parsing.
        Choose<string, MudNumericField<string>>(app, ResourceLabel.TaxEconomic, "12.5");
        Thread.Sleep(500);
        // The fixed pauses let the value and then the submit settle. Exactly one more eval call
        // naming the field shows that focus was sent back once.
        int before = focused();
        app.Find("#Business_TaxEconomic").Closest("form").Submit();
        Thread.Sleep(500);
        Assert.Equal(before + 1, focused());
        // The renderer's unhandled-exception task is still incomplete, so the fractional number
        // raised no exception.
        Assert.False(host.Renderer.UnhandledException.IsCompleted);

        Type(app, "Business_TaxEconomic", "422222222222");
        app.Find("#Business_TaxEconomic").Closest("form").Submit();
        Yes(app);
        // A fresh tax number passes, and after Yes the store holds two businesses.
        app.Until(() => Assert.Equal(2, host.Store.CustomerBusinesses.Count));

        // Button 0 of the row opens the business for edit; button 1, used further down, removes
        // it.
        Press(app, () => app.FindAll(".mud-tabs tbody tr").First(r => r.TextContent.Contains("Second")).QuerySelector("button"));
        Type(app, "Business_Title", "Second shop");
        app.Find("#Business_TaxEconomic").Closest("form").Submit();
        Yes(app);
        // The edit must keep the business on customer 1 while the title changes.
        app.Until(() => Assert.Contains(host.Store.CustomerBusinesses, b => b.Title == "Second shop" && b.CustomerId == 1));
        app.Until(() => Assert.Contains("Second shop", Text(app, ".mud-tabs")));

        Press(app, () => app.FindAll(".mud-tabs tbody tr").First(r => r.TextContent.Contains("Second shop")).QuerySelectorAll("button")[1]);
        Yes(app);
        app.Until(() => Assert.DoesNotContain(host.Store.CustomerBusinesses, b => b.TaxEconomic == "422222222222"));
    }

    /// <summary>The tier of Seed/settingbase.json's price plan.</summary>
    private const string Plan = "5b0c1d2e-0000-4000-8000-000000000002";

    [Fact]
    public async Task ViewAppLicense_adds_edits_removes_and_adds_again_a_licence_priced_from_the_plans()
    {
        await using var host = new Host();
        var app = Open(host, "/Customer/View/2/ListPage", ".mud-tabs");
        // TabPanel's captions are joined by '|', and index 4 is the licence tab.
        Tab(app, ResourceLabel_Customer.TabPanel.Split("|")[4]);
        void Add()
        {
            // Add waits for the form each time, so it serves both the first add and the add after
            // the removal.
            app.WaitForElement("#TableCustomersAppLicense_Quantity");
            Choose<int, MudSelect<int>>(app, ResourceLabel.Plan, 1);
            Thread.Sleep(200); // the plan's change clears the tier a moment later
            Choose<string, MudSelect<string>>(app, ResourceLabel.Title + " " + ResourceLabel.Plan, Plan);
            // The price of the chosen tier must show before the rest of the form is filled.
            app.Until(() => Assert.Contains("1,000,000", Text(app, ".mud-tabs")));
            // Quantity gets an input event, while the Persian dates go through Type, which also
            // handles masked fields.
            app.Find("#TableCustomersAppLicense_Quantity").Input("5");
            Type(app, "TableCustomersAppLicense_CreateDateView", "1403/09/01");
            Type(app, "TableCustomersAppLicense_ExpirationDateView", "1404/09/01");
            app.Find("#TableCustomersAppLicense_Quantity").Closest("form").Submit();
            Yes(app);
            // The row shows the plan and tier names followed by the quantity 5.
            app.Until(() => Assert.Contains("Basic - Basic, one year 5", Text(app, ".mud-tabs tbody")));
        }
        Add();
        var saved = host.Store.CustomerAppLicenses.Single(l => l.CustomerId == 2);
        // Persian dates are stored as yyyymmdd integers, so 1403/09/01 becomes 14030901.
        Assert.Equal((1, 5, 14030901, 14040901), (saved.PlanId, saved.Quantity, saved.CreateDate, saved.ExpirationDate));

        // After button 0 opens the licence for edit, the tier is chosen again and the quantity is
        // changed to 8.
        Press(app, () => app.FindAll(".mud-tabs tbody tr button")[0]);
        Choose<string, MudSelect<string>>(app, ResourceLabel.Title + " " + ResourceLabel.Plan, Plan);
        app.Find("#TableCustomersAppLicense_Quantity").Input("8");
        app.Find("#TableCustomersAppLicense_Quantity").Closest("form").Submit();
        Yes(app);
        app.Until(() => Assert.Equal(8, host.Store.CustomerAppLicenses.Single(l => l.CustomerId == 2).Quantity));

        app.Until(() => Assert.Contains("Basic - Basic, one year 8", Text(app, ".mud-tabs tbody")));
        // Button 1 of the first row removes the licence once Yes is answered.
        Press(app, () => app.FindAll(".mud-tabs tbody tr button")[1]);
        Yes(app);
        app.Until(() => Assert.DoesNotContain(host.Store.CustomerAppLicenses, l => l.CustomerId == 2));
        // After an edit the form adds again.
        app.Until(() => Assert.DoesNotContain("Basic - Basic", Text(app, ".mud-tabs")));
        Add();
        // Exactly one licence for customer 2 exists after the second add.
        Assert.Single(host.Store.CustomerAppLicenses, l => l.CustomerId == 2);
    }

    [Fact]
    public async Task Legal_adds_a_company_with_board_members_found_by_national_number_and_refuses_wrong_members()
    {
        await using var host = new Host();
        var app = Open(host, "/Customer/Legal", "#CustomerLegal_NationalNumber");
        // Fills the company's first step and submits once without a company type to get the
        // missing-field message. It then sets type 3 and retries the submit until it goes through.
        void Details(string nationalNumber, string name)
        {
            Type(app, "CustomerLegal_NationalNumber", nationalNumber);
            Type(app, "CustomerLegal_LastName", name);
            Type(app, "CustomerLegal_BRDateView", "1395/03/01");
            Type(app, "CustomerLegal_RegisterNo", "778899");
            Type(app, "CustomerLegal_Mobile", "02122334455");
            // SetCity is filled after sign-in, and City would throw while it is still null.
            app.Until(() => Assert.NotNull(CGeneral.SetCity));
            Choose<ViewCity, MudAutocomplete<ViewCity>>(app, "City of birth", City("Tehran"));
            app.Find("form").Submit();
            Snack(host, app, ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel_Customer.CompanyType));
            Choose<int, MudSelect<int>>(app, ResourceLabel_Customer.CompanyType, 3);
            app.Until(() => app.Find("form").Submit());
        }
        Details("10109876543", "Zagros Mining");

        // The members step appears once the details are accepted.
        app.WaitForElement("#CustomerLegal_MembersNationalNumber");
        // Chooses a board post, types the national number and submits, so the page looks the
        // person up by that number.
        void Member(int post, string nationalNumber)
        {
            Choose<int, MudSelect<int>>(app, ResourceLabel_Customer.CompanyPost, post);
            Type(app, "CustomerLegal_MembersNationalNumber", nationalNumber);
            app.Find("form").Submit();
        }
        // A seeded person in post 1 is accepted.
        Member(1, "0012345678");
        app.Until(() => Assert.Contains("0012345678 - Ali Rezaei", Text(app, ".mud-table")));
        // An unknown national number is refused as not found. The message joins the first '|'
        // caption of NationalNumber with the number.
        Member(4, "0099999999");
        Snack(host, app, ResourceMessage.AlertCustomerFind.Replace("@@", ResourceLabel.NationalNumber.Split("|")[0] + " 0099999999"));
        // A second member in post 1 is refused as a duplicate post.
        Member(1, "0023456789");
        Snack(host, app, ResourceMessage.DuplicateError.Replace("@@", ResourceLabel_Customer.CompanyPost));
        // The same person again, now in post 4, is refused as a duplicate national number.
        Member(4, "0012345678");
        Snack(host, app, ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.NationalNumber.Split("|")[0]));
        // A different seeded person in post 4 is accepted.
        Member(4, "0023456789");
        app.Until(() => Assert.Contains("Sara Ahmadi", Text(app, ".mud-table")));

        // Next leaves the members step, and Ok followed by Yes saves the company.
        Click(app, ResourceBottom.Next);
        Click(app, ResourceBottom.Ok);
        Yes(app);
        // The seed holds three customers, so the new company is the fourth.
        app.Until(() => Assert.Equal(4, host.Store.Customers.Count));
        var company = host.Store.CustomerInfo(host.Store.Customers.Last());
        Assert.True(company.Info.IsCustomer);
        // BRDate 1395/03/01 is stored as 13950301.
        Assert.Equal(("Zagros Mining", 13950301, "98.8.1", 3), (company.Info.FullName, company.Info.BRDate, company.Info.PlaceGisId, company.Info.CompanyType));
        Assert.Equal(new[] { "1 0012345678", "4 0023456789" }, company.Members.OrderBy(m => m.Post).Select(m => m.Post + " " + m.NationalNumber));

        // The blank form for the next company starts with no board members.
        app.Until(() => Assert.Equal("", app.Find("#CustomerLegal_NationalNumber").GetAttribute("value") ?? ""));
        Details("10101111111", "Alborz Trading");
        app.WaitForElement("#CustomerLegal_MembersNationalNumber");
        // The second company's members table starts without the first company's members.
        Assert.DoesNotContain("Ali Rezaei", Text(app, ".mud-table"));
    }

    [Fact]
    public async Task Legal_edits_a_company_and_saves_the_edited_limit_date()
    {
        await using var host = new Host();
        // Opening with id 3 loads the seeded company into the wizard, with its limit date field
        // shown.
        var app = Open(host, "/Customer/Legal/3/ListPage", "#CustomerLegal_LimitDateView");
        app.Until(() => Assert.Equal("Pars Trading", app.Find("#CustomerLegal_LastName").GetAttribute("value")));
        // The new limit date 1410/01/01 must be saved as 14100101.
        Type(app, "CustomerLegal_LimitDateView", "1410/01/01");
        app.Find("form").Submit();
        app.WaitForElement("#CustomerLegal_MembersNationalNumber");
        Click(app, ResourceBottom.Next);
        Click(app, ResourceBottom.Ok);
        Yes(app);
        // After the save the page returns to the company's View.
        app.Until(() => Assert.EndsWith("/Customer/View/3/ListPage", host.Navigation.Uri));
        var saved = host.Store.Customers.Single(c => c.Id == 3);
        Assert.Equal(14100101, saved.LimitDate);
        // The board still has its two members after the details are edited.
        Assert.Equal(2, DalvevelApi.Store.Board(saved).Count);
    }

    [Fact]
    public async Task Individuals_adds_a_person_and_edits_it()
    {
        await using var host = new Host();
        var app = Open(host, "/Customer/Individuals", "#TableCustomers_NationalNumber");
        // IsSex 2 gives the "Ms." title seen in the preview below.
        Choose<int, MudSelect<int>>(app, ResourceLabel.IsSex, 2);
        Type(app, "TableCustomers_NationalNumber", "0034567890");
        Type(app, "TableCustomers_BRDateView", "1370/05/12");
        Type(app, "TableCustomers_FirstName", "Mina");
        Type(app, "TableCustomers_LastName", "Karimi");
        Type(app, "TableCustomers_FatherName", "Javad");
        Type(app, "TableCustomers_TaxEconomic", "0034567890");
        Type(app, "TableCustomers_Mobile", "09351234567");
        app.Until(() => Assert.NotNull(CGeneral.SetCity));
        Choose<ViewCity, MudAutocomplete<ViewCity>>(app, "City Location", City("Isfahan"));
        // The first submit shows a preview of the entered person; the second submit, answered with
        // Yes, saves it.
        app.Find("form").Submit();
        app.Until(() => Assert.Contains("Ms. / Mina Karimi", Text(app, ".mud-main-content")));
        app.Find("form").Submit();
        Yes(app);
        Snack(host, app, ResourceMessage.SuccessCustomer);
        var person = host.Store.CustomerView(host.Store.Customers.Last());
        // BRDateView gives back the Persian date as typed, PlaceGisName joins three place names by
        // '|', and IsCustomer is false for a person.
        Assert.Equal(("Mina Karimi", "1370/05/12", "Iran|Isfahan|Isfahan", false), (person.FullName, person.BRDateView, person.PlaceGisName, person.IsCustomer));

        host.Navigation.NavigateTo("/Home");
        // Passing through /Home makes the Individuals page load again with the new person's id.
        host.Navigation.NavigateTo($"/Customer/Individuals/{person.Id}/ListPage");
        app.Until(() => Assert.Equal("Mina", app.Find("#TableCustomers_FirstName").GetAttribute("value")));
        Type(app, "TableCustomers_Mobile", "09359999999");
        app.Find("form").Submit();
        app.Until(() => Assert.Contains("09359999999", Text(app, ".mud-main-content")));
        // As when adding, the first submit previews the change and the second, with Yes, saves it
        // and returns to View.
        app.Find("form").Submit();
        Yes(app);
        app.Until(() => Assert.EndsWith($"/Customer/View/{person.Id}/ListPage", host.Navigation.Uri));
        Assert.Equal("09359999999", host.Store.Customers.Single(c => c.Id == person.Id).Mobile);
    }

    [Fact]
    public async Task The_list_filters_each_criterion_on_the_stored_rows()
    {
        await using var host = new Host();
        host.SignIn().Until(() => Assert.EndsWith("/Home", host.Navigation.Uri));
        // Posts the search as JSON to the CustomersList API and joins the ids of the returned rows
        // with commas.
        async Task<string> Ids(CustomerSearch search)
        {
            var reply = await CGeneral.PostData(System.Text.Json.JsonSerializer.Serialize(search), GApiType.CustomersList, GDataType.String);
            return string.Join(",", System.Text.Json.JsonSerializer.Deserialize<HashSet<View_Customers>>(reply.Data).Select(c => c.Id));
        }
        // An empty search is expected to return people 1 and 2 but not company 3.
        Assert.Equal("1,2", await Ids(new CustomerSearch()));
        Assert.Equal("3", await Ids(new CustomerSearch { IsCustomer = true, CompanyType = 3 }));
        // No seeded company has type 1, so the result is empty.
        Assert.Equal("", await Ids(new CustomerSearch { IsCustomer = true, CompanyType = 1 }));
        // The test expects NationalNumber to match a part of the number and FullName to match "ali
        // rez" in lower case.
        Assert.Equal("2", await Ids(new CustomerSearch { NationalNumber = "00234" }));
        Assert.Equal("1", await Ids(new CustomerSearch { FullName = "ali rez" }));
        // RegisterDate takes a Persian date.
        Assert.Equal("2", await Ids(new CustomerSearch { RegisterDate = "1403/02/10" }));
        Assert.Equal("1", await Ids(new CustomerSearch { IsKYC = 2 }));
    }

    [Fact]
    public void Persian_and_Gregorian_dates_convert_both_ways_and_a_wrong_date_gives_nothing()
    {
        // 1403/01/15 in the Persian calendar is 2024/04/03 in the Gregorian.
        Assert.Equal("2024/04/03", GPersionDate.ConvertToEn("1403/01/15"));
        Assert.Equal("1403/01/15", GPersionDate.ConvertToFa("2024/04/03"));
        // Persian digits in the input are accepted, and the round trip returns Latin digits.
        Assert.Equal("1370/05/12", GPersionDate.ConvertToFa(GPersionDate.ConvertToEn("۱۳۷۰/۰۵/۱۲")));
        // Month 13 and 30 February are not dates, so each conversion gives an empty string.
        Assert.Equal("", GPersionDate.ConvertToEn("1403/13/01"));
        Assert.Equal("", GPersionDate.ConvertToFa("2023/02/30"));
    }
}
