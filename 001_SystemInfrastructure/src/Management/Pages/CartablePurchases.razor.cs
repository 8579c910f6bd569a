/*
 * Code-behind for a Blazor page that lists customer purchases for one year, split by paid or
 * unpaid status, with a text search and actions to mark a purchase paid or remove it. The list
 * loads after the first render, and it reloads whenever the year or the paid status changes
 * through their bound properties. The pay and remove actions ask for confirmation, send their
 * payload through `CGeneral.SaveAll`, and refetch the list on success. The flags on `gMessage`
 * switch the page between loading, submitting and showing the form.
 */
using GEntitieLite;
using Management.Layout;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using System.Text.Json;

namespace Management.Pages
{
    public partial class CartablePurchases : ComponentBase
    {
        /// <summary>
        /// Loading waits until after the first render, so later renders do not fetch the list
        /// again.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool FirstRender)
        {
            await Task.Delay(1);
            if (FirstRender)
            {
                await OnFill();
            }
            base.OnAfterRender(FirstRender);
        }
        private GMessage gMessage = new GMessage();
        private bool IsPay = true;
        private async Task OnFill()
        {
            await Task.Delay(1);
            // A year of zero means none has been chosen yet. The first four characters of today's
            // date string from `GPersionDate.FaTodays` are parsed as the year.
            if (Years==0)
            {
                Years = int.Parse(GPersionDate.FaTodays().Substring(0, 4));
            }
            gPurchases = await CCustomer.GetPurchases(IsPay,Years);
            // Clearing the loader and showing the form here ends both the initial load and any
            // reload started by a setter or by `OnSaved`.
            gMessage.IsLoader = false;
            gMessage.IsViewForm = true;
            StateHasChanged();
        }
        private HashSet<View_CustomersPurchases> gPurchases = new HashSet<View_CustomersPurchases>();
        private int Years;
        private int YearsSelected
        {
            get { return Years; }
            set
            {
                Years = value;
                // Setting the year to zero stores it but does not trigger a reload.
                if (Years != 0)
                {
                    gMessage.IsLoader = true;
                    StateHasChanged();
                    OnFill();
                }
            }
        }
        private bool IsPaySelected
        {
            get { return IsPay; }
            set
            {
                IsPay = value;
                // A status change reloads only once a year is set; before that, `OnFill` picks the
                // year on its first run.
                if (Years != 0)
                {
                    gMessage.IsLoader = true;
                    StateHasChanged();
                    OnFill();
                }
            }
        }
        private bool OnFilterFunc(View_CustomersPurchases element) => OnFilters(element, gMessage.Search);
        /// <summary>
        /// A row is kept if any one of the listed fields, in text form, contains the search text. A
        /// blank search keeps every row. `string.Contains` compares ordinally, so the match is
        /// case-sensitive.
        /// </summary>
        private bool OnFilters(View_CustomersPurchases element, string searchString)
        {
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return true;
            }
            if (element.AutoId.ToString().Contains(searchString))
            {
                return true;
            }
            if (element.OrderId.ToString().Contains(searchString))
            {
                return true;
            }
            if (element.CustomerId.ToString().ToString().Contains(searchString))
            {
                return true;
            }
            if (element.FullName.Contains(searchString))
            {
                return true;
            }
            if (element.RegDate.ToString().Contains(searchString))
            {
                return true;
            }

            return false;
        }
        private async Task OnPay(View_CustomersPurchases Value)
        {
            await Task.Delay(1);
            // The confirmation text puts the order id in place of "@@", but the request itself
            // only sends the `AutoId` as text.
            if (await CGeneral.MsgBox(GActions.Save, ResourceMessage.Applying_Pay.Replace("@@", Value.OrderId.ToString())) == false)
            {
                return;
            }
            await OnSaved(Value.AutoId.ToString(), GApiType.CustomersPurchasesUpdatePay, string.Empty);
        }
        private async Task OnRemove(View_CustomersPurchases Value)
        {
            await Task.Delay(1);
            // Paid purchases cannot be removed here, and the method returns without a message.
            if (Value.IsPay)
            {
                return;
            }
            if (await CGeneral.MsgBox(GActions.Delete, Value.OrderId.ToString()) == false)
            {
                return;
            }
            GData gData = new GData();
            gData.Actions = GActions.Delete;
            // Only the identifying fields go into the delete row, which is wrapped in a `GData`
            // and then serialized a second time.
            gData.Data = JsonSerializer.Serialize<TableCustomersPurchases>(new TableCustomersPurchases() { AutoGUID = Value.AutoGUID, AutoId = Value.AutoId, CustomerId = Value.CustomerId });
            await OnSaved(JsonSerializer.Serialize(gData), GApiType.CustomersPurchasesRemove, string.Empty);
        }

        private async Task OnSaved(string obj, GApiType apiType, string Success)
        {
            await Task.Delay(1);
            gMessage.IsLoader = true;
			gMessage.IsSubmit = true;
            StateHasChanged(); await Task.Delay(1);
            // If the save fails, both flags are reset so the user can retry. If it succeeds,
            // `OnFill` refetches the list and clears the loader.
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
    }
}
