/*
 * Blazor page that captures an individual customer's details in a two-step form and saves them
 * through the shared API helper. On first render it checks permission, loads countries and then
 * fills the model, either from an existing record or with blank defaults. Step 1 collects the
 * entry fields and moves on only when OnInput accepts them. Step 2 shows a review with a few
 * editable flags and submits. Submitting validates again, asks for confirmation, builds a
 * TableCustomers record and saves it. The layout is built by hand in BuildRenderTree from small
 * render helpers that all share gCustomer and gMessage.
 */
using GEntitieLite;
using Management.Layout;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System.Text.Json;

namespace Management.Pages.Customer
{
    /// <summary>
    /// The first route opens a blank form. The second loads the customer whose id is in CustomerId
    /// and keeps CustomerPage so the page can return to the view it came from.
    /// </summary>
    [Route("/Customer/Individuals")]
    [Route("/Customer/Individuals/{CustomerId}/{CustomerPage}")]

    public class Individuals : ComponentBase
    {
        /// <summary>
        /// Route text for the customer id. OnFill parses it only when GGeneral.IsValidNumber
        /// accepts it; any other value, including empty, gives id 0, which means a new customer.
        /// </summary>
        [Parameter] public string CustomerId { get; set; } = "";
        [Parameter] public string CustomerPage { get; set; } = "";
        /// <summary>
        /// Copied from CustomerPage in OnFill, with null read as empty. It becomes the last segment
        /// of the Customer/View link that the header's close target and the post-save navigation
        /// both use.
        /// </summary>
        public string CustomerPageBack { get; set; } = "";
        /// <summary>
        /// Prefix for every input's element id. AddSelect, AddInput and AddAutocomplete set id to
        /// this plus the field name, and CGeneral.SetFocus is called with the same concatenation,
        /// so the two must stay in step for focus to land on the right control.
        /// </summary>
        private string InputProperty = "TableCustomers_";
        /// <summary>
        /// Shared page state: Step picks which form renders, IsLoader drives the Loading overlay,
        /// IsSubmit disables the save button, IsEdit records whether a stored customer was loaded,
        /// and IsViewForm hides the whole card when false.
        /// </summary>
        private GMessage gMessage = new GMessage();
        /// <summary>
        /// Bound model for both steps. Every input writes straight into it through ValueChanged,
        /// and OnSubmit copies it into a TableCustomers record.
        /// </summary>
        private View_Customers gCustomer = new View_Customers();

        /// <summary>
        /// Backing field for the selected country. OnAfterRenderAsync and OnFill write it directly
        /// so that the setter below does not trigger a city reload.
        /// </summary>
        private ViewCounties CountryItem;
        /// <summary>
        /// Choosing a new, non-null country through the autocomplete clears the chosen city and
        /// reloads the city list with the loader shown. GetCity is not awaited here, so the setter
        /// returns before the list is refilled. Setting null leaves both the city and the list as
        /// they are.
        /// </summary>
        private ViewCounties CountryItemSelected { get => CountryItem; set { CountryItem = value; if (CountryItem != null) { CityItem = null; GetCity(CountryItem.Id, true); } } }
        private ViewCity CityItem { get; set; }
        /// <summary>
        /// City options for the current country. GetCity replaces this set only when the helper
        /// returns a list; CitySearch reads it and OnFill looks up the stored city in it.
        /// </summary>
        private HashSet<ViewCity> gCityList = new HashSet<ViewCity>();

        /// <summary>
        /// SVG path markup constants used as icon attributes on inputs, adornments, buttons and the
        /// online switch.
        /// </summary>
        private const string IconCalendar = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 3h-1V1h-2v2H7V1H5v2H4c-1.1 0-2 .9-2 2v16c0 1.1.9 2 2 2h16c1.1 0 2-.9 2-2V5c0-1.1-.9-2-2-2zm0 18H4V8h16v13z\"/>";
        private const string IconSearch = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>";
        private const string IconEmail = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 4H4c-1.1 0-1.99.9-1.99 2L2 18c0 1.1.9 2 2 2h16c1.1 0 2-.9 2-2V6c0-1.1-.9-2-2-2zm0 4l-8 5-8-5V6l8 5 8-5v2z\"/>";
        private const string IconNext = "<path d=\"M14 7l-5 5 5 5V7z\"/><path d=\"M24 0v24H0V0h24z\" fill=\"none\"/>";
        private const string IconPrevious = "<path d=\"M10 17l5-5-5-5v10z\"/><path d=\"M0 24V0h24v24H0z\" fill=\"none\"/>";
        private const string IconSave = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17 3H5c-1.11 0-2 .9-2 2v14c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2V7l-4-4zm-5 16c-1.66 0-3-1.34-3-3s1.34-3 3-3 3 1.34 3 3-1.34 3-3 3zm3-10H5V5h10v4z\"/>";
        private const string IconOnline = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M1 9l2 2c4.97-4.97 13.03-4.97 18 0l2-2C16.93 2.93 7.08 2.93 1 9zm8 8l3 3 3-3c-1.65-1.66-4.34-1.66-6 0zm-4-4l2 2c2.76-2.76 7.24-2.76 10 0l2-2C15.14 9.14 8.87 9.14 5 13z\"/>";
        private const string IconOffline = "<path d=\"M24 .01c0-.01 0-.01 0 0L0 0v24h24V.01zM0 0h24v24H0V0zm0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M22.99 9C19.15 5.16 13.8 3.76 8.84 4.78l2.52 2.52c3.47-.17 6.99 1.05 9.63 3.7l2-2zm-4 4c-1.29-1.29-2.84-2.13-4.49-2.56l3.53 3.53.96-.97zM2 3.05L5.07 6.1C3.6 6.82 2.22 7.78 1 9l1.99 2c1.24-1.24 2.67-2.16 4.2-2.77l2.24 2.24C7.81 10.89 6.27 11.73 5 13v.01L6.99 15c1.36-1.36 3.14-2.04 4.92-2.06L18.98 20l1.27-1.26L3.29 1.79 2 3.05zM9 17l3 3 3-3c-1.65-1.66-4.34-1.66-6 0z\"/>";

        /// <summary>
        /// Search callback for the city autocomplete. It filters only the in-memory list and never
        /// calls the server.
        /// </summary>
        public async Task<IEnumerable<ViewCity>> CitySearch(string value)
        {
            // Yields once so the method stays truly asynchronous even though all its work is in
            // memory.
            await Task.Delay(1);
            // No cities loaded, for example before any country is chosen, gives an empty result
            // instead of an error.
            if (gCityList.Count == 0)
            {
                return new HashSet<ViewCity>().ToArray();
            }
            else
            {
                // Empty text lists every city. Otherwise a city matches when Name or NameFa
                // contains the text, using string.Contains, which is ordinal and case-sensitive.
                // Both cases are sorted by NameFa.
                if (string.IsNullOrEmpty(value))
                    return gCityList.OrderBy(P => P.NameFa).ToArray();
                else
                    return gCityList.Where(x => x.Name.Contains(value) || x.NameFa.Contains(value)).OrderBy(P => P.NameFa).ToArray();
            }
        }

        /// <summary>
        /// Handler for the search adornment on the home (Type 1) and office (Type 2) postcode
        /// fields. For nationals it focuses an empty postcode, and warns and focuses when the
        /// postcode is not exactly 10 characters. A valid code simply returns.
        /// </summary>
        private async Task OnAddressApi(int Type)
        {
            await Task.Delay(1);
            // Non-nationals have no adornment, because PostCodeAdornment is attached only when
            // IsNationality is true, and this guard returns at once for them as well.
            if (!gCustomer.IsNationality) return;
            //Type Values 1:Home 2:Office
            if (Type == 1)
            {
                // An empty postcode only moves focus, with no snackbar. Any other length than 10
                // shows a warning; for example "12345" fails and "1234567890" passes.
                if (gCustomer.HomePostCode.Length == 0)
                {
                    await CGeneral.SetFocus(InputProperty + "HomePostCode".ToString());
                    return;
                }
                if (gCustomer.IsNationality)
                {
                    if (gCustomer.HomePostCode.Length != 10)
                    {
                        CGeneral.OnSnackbar(ResourceMessage.AlertId.Replace("@@", ResourceLabel.PostCodeHome), Severity.Warning);
                        await CGeneral.SetFocus(InputProperty + "HomePostCode".ToString());
                        return;
                    }
                }
            }
            // Office branch, with the same rules as the home branch but for OfficePostCode and its
            // label.
            if (Type == 2)
            {
                if (gCustomer.OfficePostCode.Length == 0)
                {
                    await CGeneral.SetFocus(InputProperty + "OfficePostCode".ToString());
                    return;
                }
                if (gCustomer.IsNationality)
                {
                    if (gCustomer.OfficePostCode.Length != 10)
                    {
                        CGeneral.OnSnackbar(ResourceMessage.AlertId.Replace("@@", ResourceLabel.PostCodeOffice), Severity.Warning);
                        await CGeneral.SetFocus(InputProperty + "OfficePostCode".ToString());
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Submit handler of the step-1 form, wired as OnNext(2). It advances only after the entry
        /// fields validate.
        /// </summary>
        private async Task OnNext(int Step)
        {
            await Task.Delay(1);
            // When OnInput fails it has already put the stepper back on step 1 and focused the bad
            // field, so returning here leaves the page unchanged.
            if (!await OnInput(1)) return;
            gMessage.Step = Step;
            StateHasChanged();
        }

        /// <summary>
        /// Moves to the given step without any validation. The review's Previous button uses it to
        /// return to step 1, and the entered values are kept in gCustomer.
        /// </summary>
        private async Task OnBack(int Step)
        {
            await Task.Delay(1);
            gMessage.Step = Step;
            StateHasChanged();
        }

        /// <summary>
        /// Submit handler of the review form. It validates, asks for confirmation, builds the
        /// record and hands it to OnSaved.
        /// </summary>
        private async Task OnSubmit()
        {
            await Task.Delay(1);
            // The step-1 fields are checked again because step 2 can be reached with values that
            // were changed later. On failure OnInput switches the page back to step 1.
            if (!await OnInput(1)) return;
            // Setting IsSubmit before the dialog disables the Ok button, so the form cannot be
            // submitted twice while the confirmation is open.
            gMessage.IsSubmit = true;
            StateHasChanged();

            // The dialog action is Insert for id 0 and Update otherwise. A declined dialog turns
            // the button back on and stops without saving.
            bool IsForm = await CGeneral.MsgBox(gCustomer.Id == 0 ? GActions.Insert : GActions.Update, string.Empty);
            if (!IsForm)
            {
                gMessage.IsSubmit = false;
                StateHasChanged();
                return;
            }

            // Copies gCustomer into the storage record. Digit fields go through
            // GGeneral.DigitsToLatin and name fields through GGeneral.ArToFaChars, so stored text
            // does not depend on how the user typed it.
            TableCustomers rsCustomers = new TableCustomers();
            rsCustomers.Id = gCustomer.Id;
            rsCustomers.IsNationality = gCustomer.IsNationality;
            rsCustomers.IsCustomer = false;//if gCustomer.IsCustomer  => False
            // The national number is upper-cased before the digit pass, so letters in a
            // non-national number are stored in upper case.
            rsCustomers.NationalNumber = GGeneral.DigitsToLatin(gCustomer.NationalNumber.ToUpper());
            rsCustomers.FirstName = GGeneral.ArToFaChars(gCustomer.FirstName);
            rsCustomers.LastName = GGeneral.ArToFaChars(gCustomer.LastName);
            rsCustomers.FatherName = GGeneral.ArToFaChars(gCustomer.FatherName);
            // The birth date is stored as an integer of its digits. For example "1370/05/12"
            // becomes "13700512" and then 13700512. OnInput has already required eight characters
            // once the slashes are removed. int.Parse throws if what remains is not all digits.
            rsCustomers.BRDate = int.Parse(GGeneral.DigitsToLatin(gCustomer.BRDateView).Replace("/", ""));
            rsCustomers.RegisterNo = GGeneral.DigitsToLatin(gCustomer.RegisterNo);
            // The place of birth comes from the selected city's GisId and GisName. Without a city
            // both are stored as empty strings.
            rsCustomers.PlaceGisId = CityItem != null ? CityItem.GisId : string.Empty;
            rsCustomers.PlaceGisName = CityItem != null ? CityItem.GisName : string.Empty;
            rsCustomers.TaxEconomic = GGeneral.DigitsToLatin(gCustomer.TaxEconomic);
            rsCustomers.IsSex = gCustomer.IsSex;
            rsCustomers.IsAlive = gCustomer.IsAlive;
            rsCustomers.CompanyType = 0;// Send Default
            rsCustomers.LimitDate = 0;//if gCustomer.CompanyType == 2 => 0
            rsCustomers.Members = gCustomer.Members;// Send Default
            rsCustomers.HomePostCode = GGeneral.DigitsToLatin(gCustomer.HomePostCode);
            rsCustomers.HomeAddress = gCustomer.HomeAddress;
            rsCustomers.OfficePostCode = GGeneral.DigitsToLatin(gCustomer.OfficePostCode);
            rsCustomers.OfficeAddress = gCustomer.OfficeAddress;
            rsCustomers.Email = gCustomer.Email;
            rsCustomers.Mobile = gCustomer.Mobile;
            rsCustomers.IsKYC = gCustomer.IsKYC;
            rsCustomers.IsOnline = gCustomer.IsOnline;

            // Envelope sent to the API: the action plus the customer serialized to JSON as a
            // string, so the record is serialized twice, once as Data and once with the envelope.
            GData rsG = new GData();
            // The envelope's action follows IsEdit, which OnFill set, and not gCustomer.Id as the
            // dialog above does.
            rsG.Actions = gMessage.IsEdit ? GActions.Update : GActions.Insert;
            rsG.Data = JsonSerializer.Serialize(rsCustomers);

            StateHasChanged();
            // A success text is passed only for a new customer; an update passes an empty string.
            await OnSaved(JsonSerializer.Serialize(rsG), GApiType.Customer, gCustomer.Id == 0 ? ResourceMessage.SuccessCustomer : string.Empty);
        }

        /// <summary>
        /// Common exit of every failed check in OnInput. It switches the stepper to the given step
        /// when it is not already there and returns Result unchanged, which is always false at the
        /// current call sites.
        /// </summary>
        private async Task<bool> OnBackInput(int Step, bool Result)
        {
            if (gMessage.Step != Step)
            {
                await Task.Delay(1);
                gMessage.Step = Step;
                StateHasChanged();
            }
            return Result;
        }

        /// <summary>
        /// Checks the step-1 fields in a fixed order and stops at the first failure. Each failure
        /// focuses that field, some also show a snackbar, and then control goes back to step Step
        /// through OnBackInput. Only a full pass returns true.
        /// </summary>
        private async Task<bool> OnInput(int Step)
        {
            await Task.Delay(1);
            bool Result = false;

            // IsSex 0 means no sex chosen. New records start at 1, so this fires only when the
            // stored or selected value is 0.
            if (gCustomer.IsSex == 0)
            {
                CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.IsSex), Severity.Warning);
                await CGeneral.SetFocus(InputProperty + "IsSex".ToString());
                return await OnBackInput(Step, Result);
            }

            // Nationals need exactly 10 characters in the national number. Others only need it not
            // to be empty.
            if (gCustomer.NationalNumber.Length == 0)
            {
                await CGeneral.SetFocus(InputProperty + "NationalNumber".ToString());
                return await OnBackInput(Step, Result);
            }
            if (gCustomer.IsNationality)
            {
                if (gCustomer.NationalNumber.Length != 10)
                {
                    await CGeneral.SetFocus(InputProperty + "NationalNumber".ToString());
                    return await OnBackInput(Step, Result);
                }
            }
            // The birth date must be non-empty and must convert: through GPersionDate.ConvertToEn
            // for nationals and ConvertToFa otherwise. An empty conversion result is treated as an
            // invalid date.
            if (gCustomer.BRDateView.Length == 0)
            {
                await CGeneral.SetFocus(InputProperty + "BRDateView".ToString());
                return await OnBackInput(Step, Result);
            }
            //check date
            if (gCustomer.IsNationality)
            {
                // The AlertId text has its "@@" placeholder replaced with the first "|"-separated
                // part of the BRDate label.
                if (GPersionDate.ConvertToEn(gCustomer.BRDateView).Length == 0)
                {
                    CGeneral.OnSnackbar(ResourceMessage.AlertId.Replace("@@", ResourceLabel.BRDate.Split("|")[0]), Severity.Warning);
                    await CGeneral.SetFocus(InputProperty + "BRDateView".ToString());
                    return await OnBackInput(Step, Result);
                }
            }
            else
            {
                if (GPersionDate.ConvertToFa(gCustomer.BRDateView).Length == 0)
                {
                    CGeneral.OnSnackbar(ResourceMessage.AlertId.Replace("@@", ResourceLabel.BRDate.Split("|")[0]), Severity.Warning);
                    await CGeneral.SetFocus(InputProperty + "BRDateView".ToString());
                    return await OnBackInput(Step, Result);
                }
            }
            // Whatever the calendar, the date must hold eight characters without slashes.
            // "1370/05/12" passes, while "1370/5/12" gives 7 and fails. This is the shape that
            // OnSubmit later parses into an integer.
            if (gCustomer.BRDateView.Replace("/", "").Length != 8)
            {
                CGeneral.OnSnackbar(ResourceMessage.AlertId.Replace("@@", ResourceLabel.BRDate.Split("|")[0]), Severity.Warning);
                await CGeneral.SetFocus(InputProperty + "BRDateView".ToString());
                return await OnBackInput(Step, Result);
            }
            //check date
            if (gCustomer.FirstName.Length == 0)
            {
                await CGeneral.SetFocus(InputProperty + "FirstName".ToString());
                return await OnBackInput(Step, Result);
            }
            if (gCustomer.LastName.Length == 0)
            {
                await CGeneral.SetFocus(InputProperty + "LastName".ToString());
                return await OnBackInput(Step, Result);
            }
            if (gCustomer.FatherName.Length == 0)
            {
                await CGeneral.SetFocus(InputProperty + "FatherName".ToString());
                return await OnBackInput(Step, Result);
            }

            // A country is required: null and a country with Id 0 both fail with the same message.
            if (CountryItemSelected == null)
            {
                CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.Country), Severity.Warning);
                await CGeneral.SetFocus(InputProperty + "CountryItemSelected".ToString());
                return await OnBackInput(Step, Result);
            }
            if (CountryItemSelected.Id == 0)
            {
                CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.Country), Severity.Warning);
                await CGeneral.SetFocus(InputProperty + "CountryItemSelected".ToString());
                return await OnBackInput(Step, Result);
            }

            // A city is required in the same way: null and a city with CityId 0 both fail.
            if (CityItem == null)
            {
                CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.City), Severity.Warning);
                await CGeneral.SetFocus(InputProperty + "CityItem".ToString());
                return await OnBackInput(Step, Result);
            }
            if (CityItem.CityId == 0)
            {
                CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.City), Severity.Warning);
                await CGeneral.SetFocus(InputProperty + "CityItem".ToString());
                return await OnBackInput(Step, Result);
            }

            // The economic tax number must have at least 10 characters. The input caps it at 14,
            // so 10 to 14 characters pass.
            if (gCustomer.TaxEconomic.Length == 0)
            {
                await CGeneral.SetFocus(InputProperty + "TaxEconomic".ToString());
                return await OnBackInput(Step, Result);
            }
            if (gCustomer.TaxEconomic.Length < 10)
            {
                await CGeneral.SetFocus(InputProperty + "TaxEconomic".ToString());
                return await OnBackInput(Step, Result);
            }

            // The mobile number only has to be non-empty. Email, register number, postcodes and
            // addresses are not checked in this method.
            if (gCustomer.Mobile.Length == 0)
            {
                await CGeneral.SetFocus(InputProperty + "Mobile".ToString());
                return await OnBackInput(Step, Result);
            }

            return true;
        }

        //SaveAll
        private async Task OnSaved(string obj, GApiType apiType, string Success)
        {
            // Shows the loader, keeps the save button disabled and calls CGeneral.SaveAll. The
            // extra delays let each StateHasChanged render before the next await.
            await Task.Delay(1);
            gMessage.IsLoader = true;
            gMessage.IsSubmit = true;
            StateHasChanged();
            await Task.Delay(1);
            bool IsSaved = await CGeneral.SaveAll(obj, apiType, Success);
            // A failed save removes the loader and turns the button back on, so the user can try
            // again with the same values.
            if (!IsSaved)
            {
                gMessage.IsLoader = false;
                gMessage.IsSubmit = false;
                StateHasChanged();
                await Task.Delay(1);
                return;
            }
            // After updating an existing customer the page navigates back to that customer's view,
            // using the saved CustomerPageBack segment.
            if (gCustomer.Id != 0)
            {
                await CGeneral.OnNavigation($"Customer/View/{gCustomer.Id.ToString()}/{CustomerPageBack}", false);
            }
            else
            {
                // After inserting a new customer the form is refilled so another one can be
                // entered. With no route id, OnFill takes the blank-defaults path.
                await OnFill(true);
            }
        }

        //Main
        #region [Main]

        protected override async Task OnAfterRenderAsync(bool FirstRender)
        {
            // Work runs only on the first render, after the component is interactive, so the
            // permission and data calls happen once per page instance.
            await Task.Delay(1);
            if (FirstRender)
            {
                // Without form permission the loader is turned off and IsViewForm is false, so
                // BuildRenderTree shows only the Loading component and the spacer.
                bool IsAction = await CGeneral.UserFormPermission();
                if (IsAction)
                {
                    // Countries must be loaded before OnFill, which looks up a stored country in
                    // CGeneral.SetCountry. The default country set here is used when no country is
                    // stored.
                    await CGeneral.GetGisCountry();
                    if (CGeneral.SetCountry != null)
                    {
                        // Assigns the backing field, not CountryItemSelected, so no city load
                        // starts here. OnFill loads the cities itself.
                        CountryItem = CGeneral.SetCountry.FirstOrDefault(P => P.Id == GGeneral.DefaultCountryId);
                    }
                    StateHasChanged();
                    await OnFill(false);
                }
                else
                {
                    gMessage.IsLoader = false;
                    gMessage.IsViewForm = false;
                    StateHasChanged();
                }
            }
            base.OnAfterRender(FirstRender);
        }

        /// <summary>
        /// Loads the record named by the route or resets the model to blank defaults, makes sure a
        /// city list matches the chosen country, then shows step 1 and focuses the national number.
        /// The Reload argument is not read.
        /// </summary>
        private async Task OnFill(bool Reload)
        {
            await Task.Delay(1);
            // The city and edit flag are cleared first so nothing from a previous fill survives.
            // IsEdit becomes true again only when a stored record is copied.
            CityItem = null;
            gMessage.IsEdit = false;

            // Null or non-numeric CustomerId gives 0, which goes straight to the blank path below.
            long rsId = CustomerId == null ? 0 : (GGeneral.IsValidNumber(CustomerId) ? long.Parse(CustomerId) : 0);
            CustomerPageBack = CustomerPage == null ? string.Empty : CustomerPage;

            if (rsId != 0)
            {
                // A returned Info with Id 0 means no record was found. The blank defaults then
                // apply even though an id was given.
                CustomerInfo rsInfo = await CCustomer.GetInfo(rsId);
                if (rsInfo.Info.Id != 0)
                {
                    gCustomer.Id = rsInfo.Info.Id;
                    gCustomer.IsNationality = rsInfo.Info.IsNationality;
                    gCustomer.IsCustomer = rsInfo.Info.IsCustomer;
                    gCustomer.NationalNumber = rsInfo.Info.NationalNumber;
                    gCustomer.FirstName = rsInfo.Info.FirstName;
                    gCustomer.LastName = rsInfo.Info.LastName;
                    gCustomer.FatherName = rsInfo.Info.FatherName;
                    gCustomer.BRDate = rsInfo.Info.BRDate;
                    gCustomer.BRDateView = rsInfo.Info.BRDateView;
                    gCustomer.RegisterNo = rsInfo.Info.RegisterNo;
                    gCustomer.PlaceGisId = rsInfo.Info.PlaceGisId;
                    gCustomer.PlaceGisName = rsInfo.Info.PlaceGisName;
                    // A stored PlaceGisId holds three dot-separated numbers: country, state and
                    // city. For example "1.8.120" gives country 1, state 8 and city 120. int.Parse
                    // throws if a part is not a number, and fewer than three parts throws on
                    // indexing.
                    if (rsInfo.Info.PlaceGisId.Length != 0)
                    {
                        int rsCountryId = int.Parse(rsInfo.Info.PlaceGisId.Split(".")[0]);
                        int rsStateId = int.Parse(rsInfo.Info.PlaceGisId.Split(".")[1]);
                        int rsCityId = int.Parse(rsInfo.Info.PlaceGisId.Split(".")[2]);
                        if (CGeneral.SetCountry != null)
                        {
                            // The stored country replaces the default. If it is not in SetCountry,
                            // FirstOrDefault leaves CountryItem null.
                            CountryItem = CGeneral.SetCountry.FirstOrDefault(P => P.Id == rsCountryId);
                        }
                        if (rsCountryId != 0)
                        {
                            // Cities are fetched only when the list is still empty. The city is
                            // then found by comparing the full GisId string, so a stored city
                            // missing from the list leaves CityItem null.
                            if (gCityList.Count == 0) await GetCity(rsCountryId, false);
                        }
                        if (rsCityId != 0)
                        {
                            CityItem = gCityList.FirstOrDefault(P => P.GisId == rsInfo.Info.PlaceGisId);
                        }
                    }
                    else
                    {
                        // A record with no stored place still needs a city list for the current
                        // country, so the autocomplete can offer options.
                        if (CountryItem != null)
                            await GetCity(CountryItem.Id, false);
                    }
                    gCustomer.TaxEconomic = rsInfo.Info.TaxEconomic;
                    gCustomer.IsSex = rsInfo.Info.IsSex;
                    gCustomer.IsAlive = rsInfo.Info.IsAlive;
                    gCustomer.CompanyType = rsInfo.Info.CompanyType;
                    gCustomer.LimitDate = rsInfo.Info.LimitDate;
                    gCustomer.LimitDateView = rsInfo.Info.LimitDateView;
                    gCustomer.Members = rsInfo.Info.Members;
                    gCustomer.HomePostCode = rsInfo.Info.HomePostCode;
                    gCustomer.HomeAddress = rsInfo.Info.HomeAddress;
                    gCustomer.OfficePostCode = rsInfo.Info.OfficePostCode;
                    gCustomer.OfficeAddress = rsInfo.Info.OfficeAddress;
                    gCustomer.Email = rsInfo.Info.Email;
                    gCustomer.Mobile = rsInfo.Info.Mobile;
                    gCustomer.IsKYC = rsInfo.Info.IsKYC;
                    gCustomer.IsOnline = rsInfo.Info.IsOnline;
                    gMessage.IsEdit = true;
                }
            }
            // Blank defaults: national, sex 1, KYC 1 and online. IsAlive and Members are not reset
            // here, so they keep whatever values they already had.
            if (!gMessage.IsEdit)
            {
                if (CountryItem != null)
                    await GetCity(CountryItem.Id, false);
                gCustomer.Id = 0;
                gCustomer.IsNationality = true;
                gCustomer.IsCustomer = false;
                gCustomer.NationalNumber = string.Empty;
                gCustomer.FirstName = string.Empty;
                gCustomer.LastName = string.Empty;
                gCustomer.FatherName = string.Empty;
                gCustomer.BRDate = 0;
                gCustomer.BRDateView = string.Empty;
                gCustomer.RegisterNo = string.Empty;
                gCustomer.PlaceGisId = string.Empty;
                gCustomer.PlaceGisName = string.Empty;
                gCustomer.TaxEconomic = string.Empty;
                gCustomer.IsSex = 1;
                gCustomer.CompanyType = 0;// Send Default
                gCustomer.LimitDate = 0;
                gCustomer.LimitDateView = string.Empty;
                gCustomer.HomeAddress = string.Empty;
                gCustomer.HomePostCode = string.Empty;
                gCustomer.OfficeAddress = string.Empty;
                gCustomer.OfficePostCode = string.Empty;
                gCustomer.Email = string.Empty;
                gCustomer.Mobile = string.Empty;
                gCustomer.IsKYC = 1;
                gCustomer.IsOnline = true;
            }
            // Every fill ends on step 1 with the loader off, the save button on and the form
            // visible.
            gMessage.Step = 1;
            gMessage.IsLoader = false;
            gMessage.IsSubmit = false;
            gMessage.IsViewForm = true;
            StateHasChanged();
            // The delay lets the render that shows the form finish, so the NationalNumber element
            // exists when focus is set.
            await Task.Delay(1);
            await CGeneral.SetFocus(InputProperty + "NationalNumber".ToString());
        }

        /// <summary>
        /// Fetches the cities of CountryId through CGeneral and keeps them sorted by NameFa.
        /// IsLoader shows the overlay during the fetch; OnFill passes false, and the country setter
        /// passes true.
        /// </summary>
        private async Task GetCity(int CountryId, bool IsLoader)
        {
            await Task.Delay(1);
            if (IsLoader)
            {
                gMessage.IsLoader = true;
                StateHasChanged();
            }
            await CGeneral.GetGisCity(CountryId);
            // When the helper's list is null the previous gCityList is kept as it was.
            if (CGeneral.SetCity != null)
            {
                gCityList = CGeneral.SetCity.OrderBy(P => P.NameFa).ToHashSet();
            }
            if (IsLoader)
            {
                gMessage.IsLoader = false;
            }
            // Renders once more in both cases, so the new list, or the loader being turned off,
            // shows up.
            StateHasChanged();
        }

        #endregion [Main]

        #region [Layout]

        /// <summary>
        /// Builds the page by hand. The Loading component always renders; the card, header, stepper
        /// and the form for the current step render only while IsViewForm is true, and the spacer
        /// div always closes the page.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Loading>(0);
            builder.AddAttribute(1, "IsVisible", gMessage.IsLoader);
            builder.AddAttribute(2, "IsViewForm", gMessage.IsViewForm);
            builder.CloseComponent();
            if (gMessage.IsViewForm)
            {
                builder.OpenComponent<MudCard>(3);
                builder.AddAttribute(4, "ChildContent", (RenderFragment)(card =>
                {
                    card.OpenComponent<HeaderForm>(5);
                    card.AddAttribute(6, "Title", ResourceLabel_Customer.Individuals);
                    // The header's close target is empty for a new customer and, for an existing
                    // one, the view page with the saved back segment, the same link OnSaved uses.
                    card.AddAttribute(7, "PageClose", gCustomer.Id == 0 ? string.Empty : $"Customer/View/{gCustomer.Id}/{CustomerPageBack}");
                    card.CloseComponent();
                    card.OpenComponent<MudCardContent>(8);
                    card.AddAttribute(9, "ChildContent", (RenderFragment)(content =>
                    {
                        RenderStepper(content);
                        // Only one form renders at a time. Each uses its own sequence range (20
                        // for step 1, 30 for step 2) inside this fragment, after the stepper's 0
                        // to 13, so the frames never share numbers.
                        if (gMessage.Step == 1)
                        {
                            // Submitting step 1 runs OnNext(2); the EditContext argument is
                            // dropped.
                            RenderForm(content, 20, EventCallback.Factory.Create<EditContext>(this, _ => OnNext(2)), RenderEntryFields, RenderEntryActions);
                        }
                        if (gMessage.Step == 2)
                        {
                            RenderForm(content, 30, EventCallback.Factory.Create<EditContext>(this, OnSubmit), RenderReviewFields, RenderReviewActions);
                        }
                    }));
                    card.CloseComponent();
                }));
                builder.CloseComponent();
            }
            builder.AddMarkupContent(10, "<div style=\"height:50px; width:100%;\"></div>");
        }

        private void RenderStepper(RenderTreeBuilder builder)
        {
            string[] steps = ResourceLabel_Customer.StepTab.Split("|");
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "Stepper-wrapper");
            builder.OpenElement(2, "div");
            // Stepper classes: on step 1 the first item is "active" and the second plain; on step
            // 2 both items are "completed".
            builder.AddAttribute(3, "class", gMessage.Step > 1 ? "Stepper-item completed" : gMessage.Step == 1 ? "Stepper-item active" : "Stepper-item");
            builder.AddMarkupContent(4, "<div class=\"Step-counter\">1</div>");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "Step-name");
            builder.AddContent(7, steps[0]);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(8, "div");
            // The label of the second item is part 3 of the "|"-separated StepTab text, so StepTab
            // needs at least four parts or this indexing throws.
            builder.AddAttribute(9, "class", gMessage.Step == 2 ? "Stepper-item completed" : "Stepper-item");
            builder.AddMarkupContent(10, "<div class=\"Step-counter\">2</div>");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "Step-name");
            builder.AddContent(13, steps[3]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Wraps a fields fragment and an actions fragment in an EditForm bound to gCustomer.
        /// Attribute sequences are offset from the given start so two calls with different starts
        /// do not clash.
        /// </summary>
        private void RenderForm(RenderTreeBuilder builder, int sequence, EventCallback<EditContext> onSubmit, RenderFragment fields, RenderFragment actions)
        {
            builder.OpenComponent<EditForm>(sequence);
            builder.AddAttribute(sequence + 1, "Model", gCustomer);
            // OnSubmit, not OnValidSubmit, is used, so the handler runs whether or not the
            // DataAnnotations validator passes, and the field checks are done by OnInput instead.
            builder.AddAttribute(sequence + 2, "OnSubmit", onSubmit);
            builder.AddAttribute(sequence + 3, "novalidate", true);
            builder.AddAttribute(sequence + 4, "autocomplete", "off");
            builder.AddAttribute(sequence + 5, "ChildContent", (RenderFragment<EditContext>)(context => form =>
            {
                form.OpenComponent<DataAnnotationsValidator>(0);
                form.CloseComponent();
                form.OpenComponent<MudCard>(1);
                form.AddAttribute(2, "Outlined", true);
                form.AddAttribute(3, "ChildContent", (RenderFragment)(card =>
                {
                    card.OpenComponent<MudCardContent>(4);
                    card.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
                    {
                        content.OpenComponent<MudGrid>(6);
                        content.AddAttribute(7, "Spacing", 1);
                        content.AddAttribute(8, "ChildContent", fields);
                        content.CloseComponent();
                    }));
                    card.CloseComponent();
                    card.OpenComponent<MudCardActions>(9);
                    card.AddAttribute(10, "Class", "d-flex justify-center flex-grow-1 gap-4");
                    card.AddAttribute(11, "ChildContent", actions);
                    card.CloseComponent();
                }));
                form.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Entry grid for step 1. Each AddItem gives the breakpoint widths xs, sm, md and lg, where
        /// 0 leaves that breakpoint unset, and then a fragment that draws one control bound to
        /// gCustomer.
        /// </summary>
        private void RenderEntryFields(RenderTreeBuilder grid)
        {
            // The nationality select maps the option keys to bool with key != 0, so key 0 gives
            // false and any other key gives true.
            AddItem(grid, 12, 6, 3, 0, item => AddSelect<bool>(item, "IsNationality", ResourceLabel.Nationality, true, CustomerData.IsNationality(), key => key != 0, gCustomer.IsNationality, v => gCustomer.IsNationality = v));
            AddItem(grid, 12, 6, 3, 0, item => AddSelect<int>(item, "IsSex", ResourceLabel.IsSex, false, CustomerData.IsSex(), key => key, gCustomer.IsSex, v => gCustomer.IsSex = v));
            // For nationals the national number is a numeric field of at most 10 characters; for
            // others it is a text field of at most 15. This matches the length rules in OnInput.
            AddItem(grid, 12, 6, 3, 0, item => AddInput(item, gCustomer.IsNationality, "NationalNumber", ResourceLabel.NationalNumber.Split("|")[0], gCustomer.IsNationality ? 10 : 15, true, true, gCustomer.NationalNumber, v => gCustomer.NationalNumber = v,
                input => input.AddAttribute(20, "AutoFocus", true)));
            // The date input uses a 0000/00/00 mask with y, M and d as the part letters, so typed
            // digits come out in the yyyy/MM/dd shape that OnInput and OnSubmit expect.
            AddItem(grid, 12, 6, 3, 0, item => AddInput(item, false, "BRDateView", ResourceLabel.BRDate.Split("|")[0], 10, true, true, gCustomer.BRDateView, v => gCustomer.BRDateView = v,
                input =>
                {
                    input.AddAttribute(21, "Format", "yyyy/MM/dd");
                    input.AddAttribute(22, "Placeholder", "yyyy/mm/dd");
                    input.AddAttribute(23, "InputType", InputType.Telephone);
                    input.AddAttribute(24, "Mask", (IMask)new DateMask("0000/00/00", 'y', 'M', 'd'));
                    input.AddAttribute(25, "Adornment", Adornment.Start);
                    input.AddAttribute(26, "AdornmentIcon", IconCalendar);
                    input.AddAttribute(27, "IconSize", MudThemes._Size);
                }));
            AddItem(grid, 12, 6, 3, 0, item => AddInput(item, false, "FirstName", ResourceLabel.FirstName, 50, true, false, gCustomer.FirstName, v => gCustomer.FirstName = v));
            AddItem(grid, 12, 6, 3, 0, item => AddInput(item, false, "LastName", ResourceLabel.LastName, 50, true, false, gCustomer.LastName, v => gCustomer.LastName = v));
            AddItem(grid, 12, 6, 3, 0, item => AddInput(item, false, "FatherName", ResourceLabel.FatherName, 50, false, false, gCustomer.FatherName, v => gCustomer.FatherName = v));
            AddItem(grid, 12, 6, 3, 0, item => AddInput(item, false, "RegisterNo", ResourceLabel.RegisterNo.Split("|")[0], 15, false, true, gCustomer.RegisterNo, v => gCustomer.RegisterNo = v));
            // Country text is NameFa when it is not empty and Name otherwise. Selecting a country
            // goes through CountryItemSelected, which resets the city and reloads the list.
            AddItem(grid, 12, 6, 3, 0, item => AddAutocomplete<ViewCounties>(item, "CountryItemSelected", ResourceLabel.Country + " " + ResourceLabel.PlaceGis.Split("|")[0], CGeneral.CountrySearch,
                v => v == null ? null : (v.NameFa.Length != 0 ? v.NameFa : v.Name) ?? "", CountryItemSelected, v => CountryItemSelected = v));
            // City text is part 1 of the "|"-separated GisName, then " / ", then NameFa or Name.
            // For example GisName "A|B|C" with NameFa "X" shows "B / X".
            AddItem(grid, 12, 6, 3, 0, item => AddAutocomplete<ViewCity>(item, "CityItem", ResourceLabel.City + " " + ResourceLabel.PlaceGis.Split("|")[0], CitySearch,
                v => v == null ? null : v.GisName.Split("|")[1] + " / " + (v.NameFa.Length != 0 ? v.NameFa : v.Name), CityItem, v => CityItem = v));
            AddItem(grid, 12, 6, 3, 0, item => AddInput(item, true, "TaxEconomic", ResourceLabel.TaxEconomic, 14, true, true, gCustomer.TaxEconomic, v => gCustomer.TaxEconomic = v));
            AddItem(grid, 12, 6, 3, 0, item => AddInput(item, true, "Mobile", ResourceLabel.Mobile, 15, true, true, gCustomer.Mobile, v => gCustomer.Mobile = v));
            AddItem(grid, 12, 12, 3, 0, item => AddInput(item, false, "Email", ResourceLabel.Email, 80, false, false, gCustomer.Email, v => gCustomer.Email = v,
                input =>
                {
                    input.AddAttribute(23, "InputType", InputType.Text);
                    input.AddAttribute(24, "Mask", (IMask)RegexMask.Email("Ex. user@domain.com"));
                    input.AddAttribute(25, "Adornment", Adornment.Start);
                    input.AddAttribute(26, "AdornmentIcon", IconEmail);
                    input.AddAttribute(27, "IconSize", MudThemes._Size);
                }));
            // An empty item with class pa-0 and no content that only takes up grid space before
            // the address rows.
            AddItem(grid, 12, 12, 9, 0, null, "pa-0");
            // Postcodes are numeric and get the search adornment only for nationals; for others
            // they are plain text inputs.
            AddItem(grid, 12, 4, 3, 2, item => AddInput(item, gCustomer.IsNationality, "HomePostCode", ResourceLabel.PostCodeHome, 10, false, true, gCustomer.HomePostCode, v => gCustomer.HomePostCode = v,
                gCustomer.IsNationality ? PostCodeAdornment(1) : null));
            AddItem(grid, 12, 8, 9, 10, item => AddInput(item, false, "HomeAddress", ResourceLabel.AddressHome, 300, false, false, gCustomer.HomeAddress, v => gCustomer.HomeAddress = v));
            AddItem(grid, 12, 4, 3, 2, item => AddInput(item, gCustomer.IsNationality, "OfficePostCode", ResourceLabel.PostCodeOffice, 10, false, true, gCustomer.OfficePostCode, v => gCustomer.OfficePostCode = v,
                gCustomer.IsNationality ? PostCodeAdornment(2) : null));
            AddItem(grid, 12, 8, 9, 10, item => AddInput(item, false, "OfficeAddress", ResourceLabel.AddressOffice, 300, false, false, gCustomer.OfficeAddress, v => gCustomer.OfficeAddress = v));
        }

        /// <summary>
        /// Returns extra attributes for a postcode input: a search adornment whose click calls
        /// OnAddressApi with Type (1 for home, 2 for office). Its sequences 25 to 28 sit between
        /// AddInput's fixed attributes and its Value at 30.
        /// </summary>
        private Action<RenderTreeBuilder> PostCodeAdornment(int Type)
        {
            return input =>
            {
                input.AddAttribute(25, "Adornment", Adornment.Start);
                input.AddAttribute(26, "AdornmentIcon", IconSearch);
                input.AddAttribute(27, "IconSize", MudThemes._Size);
                input.AddAttribute(28, "OnAdornmentClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAddressApi(Type)));
            };
        }

        /// <summary>
        /// Step-1 buttons. The Next button is a submit button, so clicking it fires the EditForm's
        /// OnSubmit, which is OnNext(2).
        /// </summary>
        private void RenderEntryActions(RenderTreeBuilder actions)
        {
            // The Inquiry button appears only for nationals. It has no click handler and is not a
            // submit button.
            if (gCustomer.IsNationality)
            {
                actions.OpenComponent<MudButton>(0);
                actions.AddAttribute(1, "Variant", Variant.Text);
                actions.AddAttribute(2, "Color", Color.Tertiary);
                actions.AddAttribute(3, "Style", "max-width:120px;");
                actions.AddAttribute(4, "FullWidth", true);
                actions.AddAttribute(5, "ChildContent", (RenderFragment)(text => text.AddContent(6, ResourceBottom.Inquiry)));
                actions.CloseComponent();
            }
            actions.OpenComponent<MudButton>(7);
            actions.AddAttribute(8, "ButtonType", ButtonType.Submit);
            actions.AddAttribute(9, "Variant", MudThemes._VariantButton);
            actions.AddAttribute(10, "EndIcon", IconNext);
            actions.AddAttribute(11, "Color", Color.Primary);
            actions.AddAttribute(12, "Style", "max-width:120px;");
            actions.AddAttribute(13, "FullWidth", true);
            actions.AddAttribute(14, "ChildContent", (RenderFragment)(text => text.AddContent(15, ResourceBottom.Next)));
            actions.CloseComponent();
        }

        /// <summary>
        /// Review grid for step 2. Most values show as read-only fields, but status, KYC and the
        /// online switch remain editable and write into gCustomer before saving.
        /// </summary>
        private void RenderReviewFields(RenderTreeBuilder grid)
        {
            // LookupText returns null for an unknown key, and the name line then shows only the
            // full name without a sex prefix.
            string sexText = LookupText(CustomerData.IsSex(), gCustomer.IsSex);
            string fullName = gCustomer.FirstName + " " + gCustomer.LastName;

            // The bool nationality is turned back into key 1 or 0 to find its option text.
            AddItem(grid, 12, 6, 3, 0, item => AddField(item, ResourceLabel.Nationality, false, LookupText(CustomerData.IsNationality(), gCustomer.IsNationality ? 1 : 0)));
            AddItem(grid, 6, 6, 3, 0, item => AddField(item, ResourceLabel.NationalNumber.Split("|")[0], true, gCustomer.NationalNumber));
            AddItem(grid, 6, 6, 3, 0, item => AddField(item, ResourceLabel.BRDate.Split("|")[0], true, gCustomer.BRDateView));
            AddItem(grid, 12, 6, 3, 0, item => AddField(item, ResourceLabel.TaxEconomic, true, gCustomer.TaxEconomic));
            AddItem(grid, 12, 12, 3, 0, item => AddField(item, ResourceLabel.FirstName, false, sexText != null ? sexText + " / " + fullName : fullName));
            AddItem(grid, 6, 6, 3, 0, item => AddField(item, ResourceLabel.FatherName, false, gCustomer.FatherName));
            AddItem(grid, 6, 6, 3, 0, item => AddField(item, ResourceLabel.RegisterNo.Split("|")[0], true, gCustomer.RegisterNo));
            // Place of birth shows parts 0, 1 and 2 of GisName joined by " / "; with no city the
            // field is empty.
            AddItem(grid, 12, 12, 3, 0, item => AddField(item, ResourceLabel.PlaceGis.Split("|")[0], false,
                CityItem != null ? CityItem.GisName.Split("|")[0] + " / " + CityItem.GisName.Split("|")[1] + " / " + CityItem.GisName.Split("|")[2] : null));
            AddItem(grid, 12, 4, 3, 0, item => AddField(item, ResourceLabel.PostCodeHome, false, gCustomer.HomePostCode));
            AddItem(grid, 12, 8, 9, 0, item => AddField(item, ResourceLabel.AddressHome, false, gCustomer.HomeAddress));
            AddItem(grid, 12, 4, 3, 0, item => AddField(item, ResourceLabel.PostCodeOffice, false, gCustomer.OfficePostCode));
            AddItem(grid, 12, 8, 9, 0, item => AddField(item, ResourceLabel.AddressOffice, false, gCustomer.OfficeAddress));
            AddItem(grid, 12, 6, 3, 0, item => AddField(item, ResourceLabel.Mobile, true, gCustomer.Mobile));
            AddItem(grid, 12, 6, 3, 0, item => AddField(item, ResourceLabel.Email, true, gCustomer.Email));
            // Status offers the options from CustomerData.IsAliveHoghogi and writes the chosen key
            // into IsAlive.
            AddItem(grid, 12, 6, 3, 0, item => AddSelect<int>(item, "IsAlive", ResourceLabel.Status, false, CustomerData.IsAliveHoghogi(), key => key, gCustomer.IsAlive, v => gCustomer.IsAlive = v));
            AddItem(grid, 12, 6, 3, 0, item => AddSelect<int>(item, "IsKYC", ResourceLabel.KYC, true, CustomerData.IsKYC(), key => key, gCustomer.IsKYC, v => gCustomer.IsKYC = v));
            // The online switch's label, thumb icon and colour all follow IsOnline; the first
            // label part is used when online and the second when offline.
            AddItem(grid, 12, 0, 0, 0, item =>
            {
                item.OpenComponent<MudSwitch<bool>>(0);
                item.AddAttribute(1, "Label", gCustomer.IsOnline ? ResourceLabel.IsOnline.Split("|")[0] : ResourceLabel.IsOnline.Split("|")[1]);
                item.AddAttribute(2, "ThumbIcon", gCustomer.IsOnline ? IconOnline : IconOffline);
                item.AddAttribute(3, "ThumbIconColor", gCustomer.IsOnline ? Color.Success : Color.Error);
                item.AddAttribute(4, "Value", gCustomer.IsOnline);
                item.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<bool>(this, v => gCustomer.IsOnline = v));
                item.CloseComponent();
            });
        }

        /// <summary>
        /// Step-2 buttons. Previous goes back to step 1 without validating; Ok submits the form,
        /// which runs OnSubmit.
        /// </summary>
        private void RenderReviewActions(RenderTreeBuilder actions)
        {
            actions.OpenComponent<MudButton>(0);
            actions.AddAttribute(1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnBack(1)));
            actions.AddAttribute(2, "Variant", MudThemes._VariantButton);
            actions.AddAttribute(3, "StartIcon", IconPrevious);
            actions.AddAttribute(4, "Color", Color.Warning);
            actions.AddAttribute(5, "Style", "max-width:120px;");
            actions.AddAttribute(6, "FullWidth", true);
            actions.AddAttribute(7, "ChildContent", (RenderFragment)(text => text.AddContent(8, ResourceBottom.Previous)));
            actions.CloseComponent();
            actions.OpenComponent<MudButton>(9);
            actions.AddAttribute(10, "ButtonType", ButtonType.Submit);
            actions.AddAttribute(11, "Variant", MudThemes._VariantButton);
            actions.AddAttribute(12, "StartIcon", IconSave);
            actions.AddAttribute(13, "Color", Color.Primary);
            // Disabled while IsSubmit is true, that is, from the confirmation dialog until the
            // save fails, the dialog is declined, or OnFill clears the flag.
            actions.AddAttribute(14, "Disabled", gMessage.IsSubmit);
            actions.AddAttribute(15, "Style", "max-width:120px;");
            actions.AddAttribute(16, "FullWidth", true);
            actions.AddAttribute(17, "ChildContent", (RenderFragment)(text => text.AddContent(18, ResourceBottom.Ok)));
            actions.CloseComponent();
        }

        /// <summary>
        /// Returns the text for a key, or null when no item has that key, so a missing key is told
        /// apart from an item whose text is empty.
        /// </summary>
        private static string LookupText(IEnumerable<KeyValuePair<int, string>> items, int key)
        {
            if (!items.Any(P => P.Key == key)) return null;
            return items.FirstOrDefault(P => P.Key == key).Value;
        }

        /// <summary>
        /// Opens one MudItem grid cell. Breakpoints sm, md and lg are added only when non-zero, and
        /// the class and content only when given, so a call with null content gives an empty cell.
        /// </summary>
        private static void AddItem(RenderTreeBuilder builder, int xs, int sm, int md, int lg, RenderFragment content, string cssClass = null)
        {
            builder.OpenComponent<MudItem>(0);
            builder.AddAttribute(1, "xs", xs);
            if (sm != 0) builder.AddAttribute(2, "sm", sm);
            if (md != 0) builder.AddAttribute(3, "md", md);
            if (lg != 0) builder.AddAttribute(4, "lg", lg);
            if (cssClass != null) builder.AddAttribute(5, "Class", cssClass);
            if (content != null) builder.AddAttribute(6, "ChildContent", content);
            builder.CloseComponent();
        }

        /// <summary>
        /// Read-only labelled field showing text. ltr adds the direction-ltr class, which is used
        /// for numbers, dates and email.
        /// </summary>
        private static void AddField(RenderTreeBuilder builder, string label, bool ltr, string text)
        {
            builder.OpenComponent<MudField>(0);
            builder.AddAttribute(1, "Label", label);
            builder.AddAttribute(2, "Variant", Variant.Text);
            builder.AddAttribute(3, "Margin", MudThemes._Margin);
            builder.AddAttribute(4, "FullWidth", true);
            if (ltr) builder.AddAttribute(5, "Class", "direction-ltr");
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(field => field.AddContent(7, text)));
            builder.CloseComponent();
        }

        /// <summary>
        /// Select built from int-keyed options. toValue turns each key into the select's value type
        /// T, and the chosen value goes to valueChanged. The id uses the InputProperty prefix so
        /// SetFocus can find it.
        /// </summary>
        private void AddSelect<T>(RenderTreeBuilder builder, string name, string label, bool autoFocus, IEnumerable<KeyValuePair<int, string>> items, Func<int, T> toValue, T value, Action<T> valueChanged)
        {
            builder.OpenComponent<MudSelect<T>>(0);
            builder.AddAttribute(1, "id", InputProperty + name);
            builder.AddAttribute(2, "Label", label);
            if (autoFocus) builder.AddAttribute(3, "AutoFocus", true);
            builder.AddAttribute(4, "Variant", MudThemes._Variant);
            builder.AddAttribute(5, "Margin", MudThemes._Margin);
            builder.AddAttribute(6, "AnchorOrigin", Origin.BottomCenter);
            builder.AddAttribute(7, "FullWidth", true);
            builder.AddAttribute(8, "Value", value);
            builder.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<T>(this, valueChanged));
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(options =>
            {
                // Every option is a MudSelectItem whose value is the converted key and whose text
                // is the option's string.
                foreach (KeyValuePair<int, string> item in items)
                {
                    options.OpenComponent<MudSelectItem<T>>(11);
                    options.AddAttribute(12, "Value", toValue(item.Key));
                    options.AddAttribute(13, "ChildContent", (RenderFragment)(text => text.AddContent(14, item.Value)));
                    options.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Text or numeric input bound to a string. The two kinds open at different sequences (0
        /// and 1), so switching nationality rebuilds the control instead of reusing the old one.
        /// </summary>
        private void AddInput(RenderTreeBuilder builder, bool numeric, string name, string label, int maxLength, bool required, bool ltr, string value, Action<string> valueChanged, Action<RenderTreeBuilder> extra = null)
        {
            if (numeric)
                builder.OpenComponent<MudNumericField<string>>(0);
            else
                builder.OpenComponent<MudTextField<string>>(1);
            builder.AddAttribute(2, "id", InputProperty + name);
            builder.AddAttribute(3, "Label", label);
            // RequiredError is set to an empty string, so a missing value marks the field without
            // a message. The real required-field checks are in OnInput.
            if (required)
            {
                builder.AddAttribute(4, "Required", true);
                builder.AddAttribute(5, "RequiredError", string.Empty);
            }
            builder.AddAttribute(6, "MaxLength", maxLength);
            if (numeric) builder.AddAttribute(7, "HideSpinButtons", true);
            builder.AddAttribute(8, "Variant", MudThemes._Variant);
            builder.AddAttribute(9, "Margin", MudThemes._Margin);
            builder.AddAttribute(10, "FullWidth", true);
            if (ltr) builder.AddAttribute(11, "Class", "direction-ltr");
            // Caller-specific attributes are added here, using sequences 20 to 28, between the
            // fixed ones (2 to 11) and Value/ValueChanged (30 and 31), so the sequence numbers
            // keep rising.
            extra?.Invoke(builder);
            builder.AddAttribute(30, "Value", value);
            builder.AddAttribute(31, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
            builder.CloseComponent();
        }

        /// <summary>
        /// Autocomplete for type T. Options come from search, the text of an item from toText, and
        /// the chosen item goes to valueChanged. The id uses the InputProperty prefix.
        /// </summary>
        private void AddAutocomplete<T>(RenderTreeBuilder builder, string name, string label, Func<string, Task<IEnumerable<T>>> search, Func<T, string> toText, T value, Action<T> valueChanged)
        {
            builder.OpenComponent<MudAutocomplete<T>>(0);
            builder.AddAttribute(1, "id", InputProperty + name);
            builder.AddAttribute(2, "Label", label);
            // Adapts a search that takes no token to the signature with a CancellationToken that
            // MudAutocomplete calls. The token is not passed on.
            builder.AddAttribute(3, "SearchFunc", (Func<string, CancellationToken, Task<IEnumerable<T>>>)((s, ct) => search(s)));
            builder.AddAttribute(4, "ToStringFunc", toText);
            builder.AddAttribute(5, "ShowProgressIndicator", true);
            // Clearing the text resets the value to default, which lets CountryItemSelected and
            // CityItem become null. The null checks in OnInput then report them as not selected.
            builder.AddAttribute(6, "ResetValueOnEmptyText", true);
            builder.AddAttribute(7, "CoerceText", true);
            builder.AddAttribute(8, "CoerceValue", false);
            builder.AddAttribute(9, "Variant", MudThemes._Variant);
            builder.AddAttribute(10, "Margin", MudThemes._Margin);
            builder.AddAttribute(11, "AdornmentIcon", IconSearch);
            builder.AddAttribute(12, "AnchorOrigin", Origin.BottomCenter);
            builder.AddAttribute(13, "IconSize", MudThemes._Size);
            builder.AddAttribute(14, "FullWidth", true);
            builder.AddAttribute(15, "Value", value);
            builder.AddAttribute(16, "ValueChanged", EventCallback.Factory.Create<T>(this, valueChanged));
            builder.CloseComponent();
        }

        #endregion [Layout]
    }
}
