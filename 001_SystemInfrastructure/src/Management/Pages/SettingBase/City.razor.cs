/*
 * Code-behind for a Blazor page that lists, adds, edits and deletes cities within a selected
 * country and state. On first render, if the user has permission, it loads the countries, picks
 * the default country, loads that country's states and presets the default province, then `OnFill`
 * resets the form and loads the cities. Changing the country reloads its states and selects the
 * first one. That selection's setter then reloads the cities. `OnSubmit` and `OnRemove` wrap a
 * `TableCity` in a `GData` envelope and pass it to `OnSaved`; a successful save runs `OnFill`
 * again. The flags in `gMessage` are shared by every step to drive the loader, the submit lock,
 * edit mode and form visibility.
 */
using System.Text.Json;
using Management.Layout;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;

namespace Management.Pages.SettingBase;
[Route("/SettingBase/City")]
public partial class City
{
    /// <summary>
    /// Prefix for input element ids given to `SetFocus`, joined with a field name; for example,
    /// `"TableCity_" + "CityId"` gives `"TableCity_CityId"`.
    /// </summary>
    string InputProperty = "TableCity_";

    GMessage gMessage = new GMessage();
    /// <summary>
    /// Form model: `OnRowEdit` fills it, `OnFill` blanks it, and `OnSubmit` serializes it.
    /// </summary>
    TableCity gCity = new TableCity();

    /// <summary>
    /// Cities of the current country and state, replaced whenever `GetStatesCity` runs with action
    /// 2. `OnSubmit` checks for duplicates only against this list, so uniqueness is enforced per
    /// state.
    /// </summary>
    HashSet<ViewCity> gCityList = new HashSet<ViewCity>();
    HashSet<ViewCounties> gCountryList = new HashSet<ViewCounties>();
    HashSet<ViewStates> gStatesList = new HashSet<ViewStates>();

    /// <summary>
    /// Backing field, which `OnAfterRenderAsync` assigns directly so that the setter's reload chain
    /// does not run during the initial load.
    /// </summary>
    ViewCounties CountryItem;
    private ViewCounties CountryItemSelected
    {
        get { return CountryItem; }
        set
        {
            CountryItem = value;
            gCityList.Clear();
            gStatesList.Clear();
            gCity.StatesId = 0;
            StatesItem = 0;
            if (CountryItem != null)
            {
                // The default province holds only until the states arrive: `GetStatesCity` with
                // action 1 replaces it with the first loaded state whenever the list is not empty.
                if (CountryItem.Id == GGeneral.DefaultCountryId)
                {
                    StatesItem = GGeneral.DefaultProvinceId;
                }

                // `GetStatesCity` is `async void`, so this call is not awaited. The setter returns
                // while the states are still loading, and the city reload follows later through
                // `StatesItemSelected`.
                GetStatesCity(1, CountryItemSelected == null ? 0 : CountryItemSelected.Id, 0, true);
                StateHasChanged();
            }
            else
            {
                StateHasChanged();
            }
        }
    }

    /// <summary>
    /// Autocomplete source. An empty query returns every country sorted by `NameFa`. Otherwise a
    /// country matches when `Name` or `NameFa` contains the text, ignoring case.
    /// </summary>
    private async Task<IEnumerable<ViewCounties>> CountrySearch(string value)
    {
        await Task.Delay(1);
        if (string.IsNullOrEmpty(value))
        {
            return gCountryList.OrderBy(P => P.NameFa).ToArray();
        }

        return gCountryList.Where(x => x.Name.Contains(value, StringComparison.InvariantCultureIgnoreCase) || x.NameFa.Contains(value, StringComparison.InvariantCultureIgnoreCase)).OrderBy(P => P.NameFa).ToArray();
    }

    int StatesItem;
    /// <summary>
    /// Each assignment, including 0, reloads the cities for the current country and that state,
    /// with the loader shown.
    /// </summary>
    private int StatesItemSelected
    {
        get { return StatesItem; }
        set
        {
            StatesItem = value;
            GetStatesCity(2, CountryItemSelected == null ? 0 : CountryItemSelected.Id, StatesItem, true);
            StateHasChanged();
        }
    }

    private bool OnFilterFunc(ViewCity element) => OnFilters(element, gMessage.Search);

    /// <summary>
    /// Matching here is case-sensitive, unlike `CountrySearch`. The id is matched as text, so
    /// searching "12" matches CityId 1234.
    /// </summary>
    private bool OnFilters(ViewCity element, string searchString)
    {
        if (string.IsNullOrWhiteSpace(searchString))
            return true;
        if (element.Name.Contains(searchString))
            return true;
        if (element.NameFa.Contains(searchString))
            return true;
        if (element.CityId.ToString().Contains(searchString))
            return true;
        return false;
    }

    /// <summary>
    /// Opens the `LocationMap` dialog for a coordinate string at zoom 14. Nothing happens when the
    /// dialog service is null.
    /// </summary>
    private async Task OnLocation(string TitleName, string LatLon)
    {
        await Task.Delay(1);
        DialogParameters Parameters = new DialogParameters();
        Parameters.Add("TitleName", TitleName);
        Parameters.Add("Location", LatLon);
        Parameters.Add("LocationZoom", "14");
        DialogOptions _dialogOptions = new DialogOptions()
        {
            CloseButton = true,
            MaxWidth = MaxWidth.Medium
        };

        if (CGeneral.DalvevelDialogs != null)
        {
            CGeneral.DalvevelDialogs.Show<LocationMap>("", Parameters, _dialogOptions);
        }
    }

    /// <summary>
    /// Copies a grid row into the form and enters edit mode. Because `IsEdit` is set to true first,
    /// focus goes to `Name`.
    /// </summary>
    private async Task OnRowEdit(ViewCity _City)
    {
        await Task.Delay(1);
        gMessage.IsEdit = true;
        gCity.CountryId = _City.CountryId;
        gCity.StatesId = _City.StatesId;
        gCity.CityId = _City.CityId;
        gCity.Name = _City.Name;
        gCity.NameFa = _City.NameFa;
        gCity.LatLon = _City.LatLon;
        gCity.ShaparakCode = _City.ShaparakCode;
        gCity.IsDisplay = _City.IsDisplay;
        StateHasChanged();
        if (gMessage.IsEdit == false)
        {
            await CGeneral.SetFocus(InputProperty + nameof(_City.CityId).ToString());
        }
        else
        {
            await CGeneral.SetFocus(InputProperty + nameof(_City.Name).ToString());
        }
    }

    /// <summary>
    /// Checks run in a fixed order, and the first failure focuses its field and returns. The
    /// `IsSubmit` guard ignores clicks while a save or confirmation is pending.
    /// </summary>
    private async Task OnSubmit()
    {
        await Task.Delay(1);
        if (gMessage.IsSubmit) return;
        if (CountryItemSelected == null)
        {
            CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.Country), Severity.Warning);
            await CGeneral.SetFocus(InputProperty + nameof(CountryItemSelected).ToString());
            return;
        }
        if (CountryItemSelected.Id == 0)
        {
            CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.Country), Severity.Warning);
            await CGeneral.SetFocus(InputProperty + nameof(CountryItemSelected).ToString());
            return;
        }

        if (StatesItemSelected == 0)
        {
            CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.States), Severity.Warning);
            await CGeneral.SetFocus(InputProperty + nameof(StatesItemSelected).ToString());
            return;
        }

        // A zero id, or an empty name or coordinates below, only moves focus, with no message.
        if (gCity.CityId == 0)
        {
            await CGeneral.SetFocus(InputProperty + nameof(gCity.CityId).ToString());
            return;
        }
        // The id is limited to four digits, so 10000 is rejected.
        if (gCity.CityId > 9999)
        {
            CGeneral.OnSnackbar(ResourceMessage.AlertNumberFieldLen.Replace("@@", "9999").Replace("##", ResourceLabel.Id), Severity.Warning);
            await CGeneral.SetFocus(InputProperty + nameof(gCity.CityId).ToString());
            return;
        }
        // A duplicate id is checked only when adding. When editing, the same id identifies the row
        // being updated.
        if (gMessage.IsEdit == false)
        {
            if (gCityList.Any(P => P.CityId == gCity.CityId))
            {
                CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Id), Severity.Warning);
                await CGeneral.SetFocus(InputProperty + nameof(gCity.CityId).ToString());
                return;
            }
        }
        if (gCity.Name.Length == 0)
        {
            await CGeneral.SetFocus(InputProperty + nameof(gCity.Name).ToString());
            return;
        }
        if (gCity.NameFa.Length == 0)
        {
            await CGeneral.SetFocus(InputProperty + nameof(gCity.NameFa).ToString());
            return;
        }
        if (gCity.LatLon.Length == 0)
        {
            await CGeneral.SetFocus(InputProperty + nameof(gCity.LatLon).ToString());
            return;
        }

        gCity.CountryId = CountryItemSelected.Id;
        gCity.StatesId = StatesItemSelected;
        gCity.Name = gCity.Name.Trim();
        gCity.NameFa = gCity.NameFa.Trim();
        // Names are compared in lower case, and the row with the same CityId is excluded so that
        // an edited city does not clash with itself.
        if (gCityList.Any(P => P.CityId != gCity.CityId && P.Name.ToLower() == gCity.Name.ToLower()) == true)
        {
            CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", gCity.Name), Severity.Warning);
            await CGeneral.SetFocus(InputProperty + nameof(gCity.Name).ToString());
            return;
        }
        if (gCityList.Any(P => P.CityId != gCity.CityId && P.NameFa.ToLower() == gCity.NameFa.ToLower()) == true)
        {
            CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", gCity.NameFa), Severity.Warning);
            await CGeneral.SetFocus(InputProperty + nameof(gCity.NameFa).ToString());
            return;
        }

        // An empty `ShaparakCode` never counts as a duplicate, so many cities may leave it blank.
        if (gCityList.Any(P => P.CityId != gCity.CityId && P.ShaparakCode == gCity.ShaparakCode && gCity.ShaparakCode.Length > 0) == true)
        {
            CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.ShaparakCode), Severity.Warning);
            await CGeneral.SetFocus(InputProperty + nameof(gCity.ShaparakCode).ToString());
            return;
        }

        gCity.StatesId = StatesItemSelected;
        // The form is locked before the confirmation box is shown, and unlocked again if the user
        // declines.
        gMessage.IsSubmit = true;
        StateHasChanged();
        if (await CGeneral.MsgBox(gMessage.IsEdit ? GActions.Update : GActions.Add) == false)
        {
            gMessage.IsSubmit = false;
            StateHasChanged();
            return;
        }
        // The city is serialized to JSON inside the envelope, and `OnSaved` receives the envelope
        // serialized again.
        GData gData = new GData()
        {
            Actions = gMessage.IsEdit ? GActions.Update : GActions.Add,
            Data = JsonSerializer.Serialize<TableCity>(gCity)
        };

        await OnSaved(JsonSerializer.Serialize<GData>(gData), GApiType.Setting, string.Empty);

    }
    /// <summary>
    /// If `SaveAll` fails, the loader and lock are cleared and the form keeps what the user typed.
    /// If it succeeds, `OnFill` blanks the form and reloads the list.
    /// </summary>
    private async Task OnSaved(string obj, GApiType apiType, string Success)
    {
        await Task.Delay(1);
        gMessage.IsLoader = true;
        gMessage.IsSubmit = true;
        StateHasChanged();
        await Task.Delay(1);
        if (await CGeneral.SaveAll(obj, apiType, Success) == false)
        {
            gMessage.IsLoader = false;
            gMessage.IsSubmit = false;
            StateHasChanged();
            await Task.Delay(1);
            return;
        }
        else
        {
            CGeneral.CountryIdOld = 0;
            await OnFill(true);
        }
    }

    /// <summary>
    /// Asks for confirmation using the row's `NameFa`, then sends a `TableCity` copy of the row
    /// with a Delete action through the same save path.
    /// </summary>
    private async Task OnRemove(ViewCity _City)
    {
        await Task.Delay(1);
        if (await CGeneral.MsgBox(GActions.Delete, _City.NameFa) == false)
        {
            return;
        }

        TableCity gData = new TableCity();
        gData.CountryId = _City.CountryId;
        gData.StatesId = _City.StatesId;
        gData.CityId = _City.CityId;
        gData.Name = _City.Name;
        gData.NameFa = _City.NameFa;
        gData.LatLon = _City.LatLon;
        gData.ShaparakCode = _City.ShaparakCode;
        gData.IsDisplay = _City.IsDisplay;

        GData gR = new GData()
        {
            Actions = GActions.Delete,
            Data = JsonSerializer.Serialize<TableCity>(gData)
        };
        await OnSaved(JsonSerializer.Serialize<GData>(gR), GApiType.Setting, string.Empty);
    }
    /// <summary>
    /// Loading waits until after the first render, so the page is drawn before any data is fetched.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool FirstRender)
    {
        await Task.Delay(1);
        if (FirstRender)
        {
            if (await CGeneral.UserFormPermission() == true)
            {
                await CGeneral.GetGisCountry();
                if (CGeneral.SetCountry != null)
                {
                    gCountryList = CGeneral.SetCountry.OrderBy(P => P.NameFa).ToHashSet();
                    // If the default country is not in the list, `CountryItem` stays null and the
                    // states are still fetched for the default country id.
                    CountryItem = gCountryList.FirstOrDefault(P => P.Id == GGeneral.DefaultCountryId);
                    HashSet<ViewStates> StatesList = await CGeneral.GetGisStates((CountryItem == null ? GGeneral.DefaultCountryId : CountryItem.Id).ToString());
                    gStatesList = StatesList;
                    StateHasChanged();
                }

                if (CountryItem != null)
                {
                    // Assigned through the field, so the cities are loaded once by `OnFill` rather
                    // than by the setter.
                    StatesItem = GGeneral.DefaultProvinceId;
                }
                StateHasChanged();
                await OnFill(true);
            }
            else
            {
                // Without permission, the form is hidden and nothing is loaded.
                gMessage.IsLoader = false;
                gMessage.IsViewForm = false;
                StateHasChanged();
            }
        }
        base.OnAfterRender(FirstRender);
    }

    /// <summary>
    /// Returns the form to blank add mode while keeping the selected country and state. It reloads
    /// that state's cities, clears every `gMessage` flag and focuses the id field.
    /// </summary>
    private async Task OnFill(bool Reload)
    {
        await Task.Delay(1);
        gCity.CountryId = CountryItemSelected == null ? 0 : CountryItemSelected.Id;
        gCity.StatesId = StatesItemSelected == 0 ? 0 : StatesItemSelected;
        gCity.CityId = 0;
        gCity.Name = string.Empty;
        gCity.NameFa = string.Empty;
        gCity.LatLon = String.Empty;
        gCity.ShaparakCode = String.Empty;
        gCity.IsDisplay = true;
        GetStatesCity(2, gCity.CountryId, gCity.StatesId, Reload);
        gMessage.IsEdit = false;
        gMessage.IsSubmit = false;
        gMessage.IsLoader = false;
        gMessage.IsViewForm = true;
        StateHasChanged();
        await CGeneral.SetFocus(InputProperty + nameof(gCity.CityId).ToString());
    }

    /// <summary>
    /// Action 1 loads a country's states and selects the first one. That selection's setter calls
    /// this method again with action 2, which loads the cities for a country and state. When
    /// `IsLoader` is true, the loader is shown while fetching and hidden afterwards. The
    /// `StateHasChanged` call at the end runs in every case.
    /// </summary>
    private async void GetStatesCity(int Actions, int CountryId, int StatesId, bool IsLoader)
    {
        if (IsLoader == true)
        {
            gMessage.IsLoader = true;
            StateHasChanged();
        }
        await Task.Delay(1);
        if (Actions == 1)
        {
            gStatesList = await CGeneral.GetGisStates(CountryId.ToString());
            // With no states, the selection stays 0 and the city list stays empty, because the
            // country setter has already cleared both.
            if (gStatesList.Count > 0)
            {
                StatesItemSelected = gStatesList.First().StatesId;
            }
        }
        if (Actions == 2)
        {
            gCityList = await CGeneral.GetGisStatesCity(CountryId, StatesId);
        }
        if (IsLoader == true)
        {
            await Task.Delay(1);
            gMessage.IsLoader = false;
        }
        StateHasChanged();

    }
}
