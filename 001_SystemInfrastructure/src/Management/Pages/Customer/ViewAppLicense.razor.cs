/*
 * Manages one customer's app licenses: it lists them, fills an add/edit form, checks that form and
 * sends create, update or delete requests. On first render, OnAfterRenderAsync calls OnFill, which
 * loads the price plans and the license rows and then resets the shared gAppLicense form model.
 * OnEdit copies a row into that model, and OnSubmit validates it. OnSubmit and OnRemove both wrap
 * the record as JSON inside a GData envelope and pass it to OnSaved, which refills everything
 * after a successful save. The gMessage flags IsEdit, IsSubmit and IsLoader carry the form's mode
 * and busy state between these steps.
 */
using Microsoft.AspNetCore.Components;
using Management.Pages.Customer;
using MudBlazor;
using System.Text.Json;

namespace Management.Pages.Customer;
/// <summary>
/// ViewAppLicense.razor partial | Post,Get,Put,Delete
/// </summary>
public partial class ViewAppLicense
{
    #region Property   
    /// <summary>
    /// Prefix joined to a field name to build the element id handed to CGeneral.SetFocus, for
    /// example "TableCustomersAppLicense_Quantity".
    /// </summary>
    private string InputProperty = "TableCustomersAppLicense_";
    /// <summary>
    /// CustomerLicense | Message
    /// </summary>
    private GMessage gMessage = new();
    /// <summary>
    /// Load | PricePlan
    /// </summary>
    public string gPricePlanUniqId { get; set; } = string.Empty;
    /// <summary>
    /// Filled by OnFill and ordered by Total; OnSubmit looks up the selected entry by UniqId to get
    /// its Title.
    /// </summary>
    private HashSet<GPricePlan> gPricePlanList = new HashSet<GPricePlan>();
    /// <summary>
    /// Load | CustomerLicense
    /// </summary>
    private View_CustomersAppLicense gAppLicense = new View_CustomersAppLicense();
    /// <summary>
    /// Rows shown for the customer, reloaded by OnFill; OnSubmit uses it to reject a new license
    /// whose PlanId is already listed.
    /// </summary>
    private HashSet<View_CustomersAppLicense> gAppLicenseList = new HashSet<View_CustomersAppLicense>();
    #endregion
    #region Parameter
    /// <summary>
    /// Select parameter | CustomerYear
    /// </summary>
    [Parameter]
    public int CustomerYear { get; set; }
    /// <summary>
    /// Select parameter | CustomerId
    /// </summary>
    [Parameter]
    public long CustomerId { get; set; }
    #endregion
    #region Event
    /// <summary>
    /// Sets IsEdit so OnSubmit sends PUT and skips the duplicate check. gPricePlanUniqId is not
    /// copied from the row, so it must be chosen again before OnSubmit passes.
    /// </summary>
    private async Task OnEdit(View_CustomersAppLicense Value)
    {
        await Task.Delay(1);

        gMessage.IsEdit = true;
        gAppLicense.CustomerId = Value.CustomerId;

        // PlanId stays 0 unless the row's plan is a key of CustomerData.IsPricePlan(); OnSubmit
        // then stops at its plan check.
        gAppLicense.PlanId = 0;
        if ((CustomerData.IsPricePlan().Any(P => P.Key == Value.PlanId)) == true)
        {
            gAppLicense.PlanId = Value.PlanId;
        }
        gAppLicense.Quantity = Value.Quantity;
        gAppLicense.CreateDate = Value.CreateDate;
        gAppLicense.CreateDateView = Value.CreateDateView;
        gAppLicense.ExpirationDate = Value.ExpirationDate;
        gAppLicense.ExpirationDateView = Value.ExpirationDateView;
        StateHasChanged();
        await CGeneral.SetFocus(InputProperty + "Quantity".ToString());
    }
    private async Task OnSubmit()
    {
        await Task.Delay(1);
        // IsSubmit is set while a confirmation or save is pending, so a repeated click returns
        // here.
        if (gMessage.IsSubmit == true)
        {
            return;
        }
        if (gAppLicense.CustomerId == 0)
        {
            CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.Customer), Severity.Warning);
            await CGeneral.SetFocus(InputProperty + "PlanId".ToString());
            return;
        }
        if (gAppLicense.PlanId == 0)
        {
            CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.Plan), Severity.Warning);
            await CGeneral.SetFocus(InputProperty + "PlanId".ToString());
            return;
        }
        if (gPricePlanUniqId.Length == 0)
        {
            CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.Title + " " + ResourceLabel.Plan), Severity.Warning);
            await CGeneral.SetFocus(InputProperty + "gPricePlanUniqId".ToString());
            return;
        }
        // A zero quantity or an empty date field only moves focus and shows no snackbar.
        if (gAppLicense.Quantity == 0)
        {
            await CGeneral.SetFocus(InputProperty + "Quantity".ToString());
            return;
        }
        if (gAppLicense.CreateDateView.Length == 0)
        {
            await CGeneral.SetFocus(InputProperty + "CreateDateView".ToString());
            return;
        }
        // An empty result from ConvertToEn is treated as an invalid date.
        if (GPersionDate.ConvertToEn(gAppLicense.CreateDateView).Length == 0)
        {
            CGeneral.OnSnackbar(ResourceMessage.AlertId.Replace("@@", ResourceLabel.CreateDate), Severity.Warning);
            await CGeneral.SetFocus(InputProperty + "CreateDateView".ToString());
            return;
        }
        if (gAppLicense.ExpirationDateView.Length == 0)
        {
            await CGeneral.SetFocus(InputProperty + "ExpirationDateView".ToString());
            return;
        }
        if (GPersionDate.ConvertToEn(gAppLicense.ExpirationDateView).Length == 0)
        {
            CGeneral.OnSnackbar(ResourceMessage.AlertId.Replace("@@", ResourceLabel.ExpirationDate), Severity.Warning);
            await CGeneral.SetFocus(InputProperty + "ExpirationDateView".ToString());
            return;
        }

        // Runs only when adding, because an edited row would always match its own PlanId.
        if (gMessage.IsEdit == false && (gAppLicenseList.Any(P => P.PlanId == gAppLicense.PlanId) == true))
        {
            CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Plan), Severity.Warning);
            await CGeneral.SetFocus(InputProperty + "PlanId".ToString());
            return;
        }
        // PlanName is built as the IsPricePlan value, then " - ", then the price plan Title.
        string _Plan = CustomerData.IsPricePlan().First(P => P.Key == gAppLicense.PlanId).Value + " - " + gPricePlanList.First(P => P.UniqId == gPricePlanUniqId).Title;
        gAppLicense.PlanName = _Plan;        
        // Removing the slashes turns the view text into the stored integer; for example,
        // "1234/56/78" becomes 12345678.
        gAppLicense.CreateDate = int.Parse(gAppLicense.CreateDateView.Replace("/", ""));
        gAppLicense.ExpirationDate = int.Parse(gAppLicense.ExpirationDateView.Replace("/", ""));
        // Set before the confirmation box so the form is locked while it is open, and cleared
        // again if the user declines.
        gMessage.IsSubmit = true;
        StateHasChanged();
        if (!await CGeneral.MsgBox(GActions.POST, ""))
        {
            gMessage.IsSubmit = false;
            StateHasChanged();
            return;
        }
        // The customer id is always taken from the page parameter at send time, not from the form.
        gAppLicense.CustomerId = CustomerId;
        GData dt = new();
        // IsEdit is the only thing that selects PUT over POST.
        dt.Actions = (gMessage.IsEdit == false ? GActions.POST : GActions.PUT);
        dt.Year = CustomerYear;
        dt.CustomerId = CustomerId;
        // Only the table fields are serialized; the view text fields are left out. The record is
        // nested as a JSON string inside GData, which is serialized again below.
        dt.Data = JsonSerializer.Serialize(new TableCustomersAppLicense() { CustomerId = gAppLicense.CustomerId, PlanId = gAppLicense.PlanId, PlanName = gAppLicense.PlanName, Quantity = gAppLicense.Quantity, CreateDate = gAppLicense.CreateDate, ExpirationDate = gAppLicense.ExpirationDate });
        await OnSaved(JsonSerializer.Serialize(dt), GApiType.CustomerAppLicense_POST_PUT_DELETE, string.Empty);
    }
    /// <summary>
    /// The PlanId is passed to the confirmation box. The request uses the row's own CustomerId and
    /// field values rather than the form's.
    /// </summary>
    private async Task OnRemove(View_CustomersAppLicense _Remove)
    {
        if (!await CGeneral.MsgBox(GActions.DELETE, _Remove.PlanId.ToString()))
        {
            return;
        }
        GData dt = new();
        dt.Actions = GActions.DELETE;
        dt.Year = CustomerYear;
        dt.CustomerId = _Remove.CustomerId;
        dt.Data = JsonSerializer.Serialize(new TableCustomersAppLicense() { CustomerId = _Remove.CustomerId, PlanId = _Remove.PlanId, PlanName = _Remove.PlanName, Quantity = _Remove.Quantity, CreateDate = _Remove.CreateDate, ExpirationDate = _Remove.ExpirationDate });
        await OnSaved(JsonSerializer.Serialize(dt), GApiType.CustomerAppLicense_POST_PUT_DELETE, string.Empty);
    }
    /// <summary>
    /// Shared save path for add, edit and delete. If SaveAll returns false, the flags are cleared
    /// so the form can be used again. On success, OnFill reloads the list and resets the form and
    /// the flags. Both callers pass an empty Success.
    /// </summary>
    private async Task OnSaved(string obj, GApiType apiType, string Success)
    {
        await Task.Delay(1);
        gMessage.IsLoader = true;
        gMessage.IsSubmit = true;
        StateHasChanged();
        // Yields once so the loader state set above can render before the save call.
        await Task.Delay(1);
        if ((await CGeneral.SaveAll(obj, apiType, Success)) == false)
        {
            gMessage.IsLoader = false;
            gMessage.IsSubmit = false;
            StateHasChanged();
            await Task.Delay(1);
            return;
        }
        await OnFill();
    }
    #endregion
    #region Method
    protected override async Task OnAfterRenderAsync(bool FirstRender)
    {
        await Task.Delay(1);
        // The data is loaded only once, after the first render; later renders do nothing here.
        if (FirstRender == true)
        {
            await OnFill();
        }
        base.OnAfterRender(FirstRender);
    }
    private async Task OnFill()
    {
        await Task.Delay(1);
        // When SetInfo is null, the previously loaded price plans are kept.
        if (CGeneral.SetInfo is not null)
        {
            gPricePlanList = CGeneral.SetInfo.PricePlan.OrderBy(P => P.Total).ToHashSet();
        }        
        gAppLicenseList = await CCustomer.GetAppLicense(CustomerId);
        // Resets the form to add mode with empty values after every load or successful save.
        gAppLicense.CustomerId = CustomerId;
        gAppLicense.PlanId = 0;
        gAppLicense.Quantity = 0;
        gAppLicense.CreateDate = 0;
        gAppLicense.CreateDateView = string.Empty;
        gAppLicense.ExpirationDate = 0;
        gAppLicense.ExpirationDateView = string.Empty;
        gPricePlanUniqId = string.Empty;
        gMessage.IsEdit = false;
        gMessage.IsSubmit = false;
        gMessage.IsLoader = false;
        gMessage.IsViewForm = true;
        StateHasChanged();
        await CGeneral.SetFocus(InputProperty + "Quantity".ToString());
    }
    /// <summary>
    /// Clears the price plan choice whenever the plan changes, so a new Title has to be picked
    /// before OnSubmit accepts the form.
    /// </summary>
    private async Task OnPlanChanged()
    {
        await Task.Delay(1);
        gPricePlanUniqId = string.Empty;
        StateHasChanged();
    }
    #endregion
}
