/*
 * Blazor page code that lists, filters, adds, edits and removes price plans kept in a shared
 * settings object. On first render it checks form permission and calls OnFill, which reloads
 * settings, fills the list ordered by Total and resets the form. OnSubmit validates the form, asks
 * for confirmation, merges the form into the list by UniqId and sends the whole serialized list to
 * OnSaved. OnRemove sends the list without the chosen row. OnSaved calls SaveAll and reloads
 * through OnFill(true) on success, while the gMessage flags track edit, submit and loader state.
 */
using GEntitieLite;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System.Text.Json;

namespace Management.Pages.SettingBase
{
	public partial class PricePlan
	{
		/// <summary>
		/// Prefix joined with a field name to form the element id given to SetFocus, e.g.
		/// "gPricePlan_" + "Title" gives "gPricePlan_Title".
		/// </summary>
		private string InputProperty = "gPricePlan_";
		private GMessage gMessage = new GMessage();
		private GPricePlan gPricePlan = new GPricePlan();
		private HashSet<GPricePlan> gPricePlanList = new HashSet<GPricePlan>();

		private bool OnFilterFunc(GPricePlan element)
		{
			return OnFilters(element, gMessage.Search);
		}
		private bool OnFilters(GPricePlan element, string searchString)
		{
			if (string.IsNullOrWhiteSpace(searchString))
			{
				return true;
			}
			if (element.Title.Contains(searchString))
			{
				return true;
			}
			return false;
		}
		private async Task OnEdit(GPricePlan Value)
		{
			await Task.Delay(1);
			gMessage.IsEdit = true;

			// Values are copied field by field, so the list row itself stays unchanged until
			// OnSubmit replaces it.
			gPricePlan.UniqId = Value.UniqId;
			gPricePlan.Title = Value.Title;
			gPricePlan.PlanId = Value.PlanId;
			gPricePlan.Quantity = Value.Quantity;
			gPricePlan.Fee = Value.Fee;
			gPricePlan.Discount = Value.Discount;
			gPricePlan.Total = Value.Total;
			gPricePlan.Vat = Value.Vat;
			gPricePlan.Duration = Value.Duration;
			gPricePlan.ProductId = Value.ProductId;

			StateHasChanged();
			await CGeneral.SetFocus(InputProperty + "ProductId".ToString());
		}
		private async Task OnSubmit()
		{
			await Task.Delay(1);
			#region Message validation
			// Blocks a second submit while one is pending; the flag is cleared by a cancelled
			// confirm, a failed save or OnFill.
			if (gMessage.IsSubmit)
			{
				return;
			}

			if (gPricePlan.PlanId == 0)
			{
				CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.Plan), MudBlazor.Severity.Warning);
				await CGeneral.SetFocus(InputProperty + "PlanId".ToString());
				return;
			}

			if (gPricePlan.ProductId.Length == 0)
			{
				CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel_Products.Id), MudBlazor.Severity.Warning);
				await CGeneral.SetFocus(InputProperty + "ProductId".ToString());
				return;
			}

			// From here on, an empty Title or a zero Duration, Quantity or Fee only moves focus,
			// with no snackbar.
			if (gPricePlan.Title.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + "Title".ToString());
				return;
			}

			if (gPricePlan.Duration == 0)
			{
				await CGeneral.SetFocus(InputProperty + "Duration".ToString());
				return;
			}

			if (gPricePlan.Quantity == 0)
			{
				await CGeneral.SetFocus(InputProperty + "Quantity".ToString());
				return;
			}

			if (gPricePlan.Fee == 0)
			{
				await CGeneral.SetFocus(InputProperty + "Fee".ToString());
				return;
			}

			// Applied only to new entries: with an existing row PlanId 3, Duration 12, Quantity 1,
			// a new plan with those same three values is rejected whatever its Title or Fee.
			if (!gMessage.IsEdit &&
				gPricePlanList.Any(P => P.UniqId != gPricePlan.UniqId &&
										P.PlanId == gPricePlan.PlanId &&
										P.Duration == gPricePlan.Duration &&
										P.Quantity == gPricePlan.Quantity))
			{
				CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", gPricePlan.Title), MudBlazor.Severity.Warning);
				await CGeneral.SetFocus(InputProperty + "Title".ToString());
				return;
			}
			#endregion
			// A new entry gets a fresh Guid string, while an edit keeps its id so the replace step
			// below overwrites its row.
			gPricePlan.UniqId = gMessage.IsEdit ? gPricePlan.UniqId : Guid.NewGuid().ToString();
			gMessage.IsSubmit = true;
			StateHasChanged();

			if (!await CGeneral.MsgBox(gMessage.IsEdit ? GActions.Edit : GActions.New, ""))
			{
				gMessage.IsSubmit = false;
				StateHasChanged();
				return;
			}

			// Replace by UniqId: drop any entry with the same id, then add a copy of the form, so an
			// edit overwrites its row and a new plan is appended.
			gPricePlanList = gPricePlanList.Where(P => P.UniqId != gPricePlan.UniqId).ToHashSet();
			// A new object is added rather than gPricePlan itself, because OnFill later blanks
			// gPricePlan's fields in place.
			gPricePlanList.Add(new GPricePlan
			{
				UniqId = gPricePlan.UniqId,
				Title = gPricePlan.Title,
				PlanId = gPricePlan.PlanId,
				Quantity = gPricePlan.Quantity,
				Fee = gPricePlan.Fee,
				Discount = gPricePlan.Discount,
				Total = gPricePlan.Total,
				Vat = gPricePlan.Vat,
				Duration = gPricePlan.Duration,
				ProductId = gPricePlan.ProductId
			});
			gPricePlanList = gPricePlanList.ToHashSet();
			StateHasChanged();

			// The entire list is saved, not only the changed plan.
			await OnSaved(JsonSerializer.Serialize(gPricePlanList), GApiType.Save_Setting_PricePlan, string.Empty);
		}
		private async Task OnSaved(string obj, GApiType apiType, string Success)
		{
			await Task.Delay(1);
			gMessage.IsLoader = true;
			// Set again here because OnRemove reaches OnSaved without setting IsSubmit.
			gMessage.IsSubmit = true;
			StateHasChanged();
			await Task.Delay(1);

			if (!await CGeneral.SaveAll(obj, apiType, Success))
			{
				gMessage.IsLoader = false;
				gMessage.IsSubmit = false;
				StateHasChanged();
				await Task.Delay(1);
				return;
			}
			// Success reloads settings and resets the form; the local list is rebuilt from the
			// reloaded data.
			await OnFill(true);
		}
		private async Task OnRemove(GPricePlan Value)
		{
			await Task.Delay(1);

			if (!await CGeneral.MsgBox(GActions.Delete, Value.Title))
			{
				return;
			}

			// The local list keeps the removed row until a successful save triggers OnFill.
			await OnSaved(JsonSerializer.Serialize(gPricePlanList.Where(P => P.UniqId != Value.UniqId).ToHashSet()), GApiType.Save_Setting_PricePlan, string.Empty);
		}

		#region EVENTS --------------------------------------------------------
		protected override async Task OnAfterRenderAsync(bool FirstRender)
		{
			await Task.Delay(1);

			if (FirstRender)
			{
				if (await CGeneral.UserFormPermission())
				{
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
		#endregion ------------------------------------------------------------

		private async Task OnFill(bool Reload)
		{
			await Task.Delay(1);

			await CGeneral.GetInfo(Reload);

			// If SetInfo is null the list stays empty.
			gPricePlanList.Clear();
			if (CGeneral.SetInfo != null)
			{
				gPricePlanList = CGeneral.SetInfo.PricePlan.OrderBy(P => P.Total).ToHashSet();
			}

			// Clearing UniqId and IsEdit below makes the next submit count as a new entry.
			gPricePlan.UniqId = string.Empty;
			gPricePlan.Title = string.Empty;
			gPricePlan.PlanId = 0;
			gPricePlan.Quantity = 0;
			gPricePlan.Fee = 0;
			gPricePlan.Discount = 0;
			gPricePlan.Total = 0;
			gPricePlan.Vat = 0;
			gPricePlan.Duration = 0;
			gPricePlan.ProductId = string.Empty;

			gMessage.IsEdit = false;
			gMessage.IsSubmit = false;
			gMessage.IsLoader = false;
			gMessage.IsViewForm = true;
			StateHasChanged();

			await Task.Delay(1);
			await CGeneral.SetFocus(InputProperty + "Title".ToString());
		}
	}
}
