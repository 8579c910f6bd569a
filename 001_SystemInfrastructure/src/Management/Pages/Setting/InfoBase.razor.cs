/*
 * Holds the settings page's state and actions. After the first render it checks the user's
 * permission, then either loads the stored settings into gInfoBase or hides the form. On submit it
 * checks the required fields, asks for confirmation, serialises gInfoBase to JSON and saves it,
 * and after a successful save reloads through OnFill(true). The gMessage flags IsLoader,
 * IsViewForm and IsSubmit are what the render code reads, and each step sets them and then calls
 * StateHasChanged.
 */
using GEntitieLite;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using System.Text.Json;
using System.Threading.Tasks;

namespace Management.Pages.Setting
{
	[Route("/Setting/InfoBase")]
	public partial class InfoBase : ComponentBase
	{
		/// <summary>
		/// Every input id in the render code starts with this prefix, so each SetFocus call here
		/// must use the field name exactly as BuildFields does.
		/// </summary>
		private string InputProperty = "InfoBase_";
		private GMessage gMessage = new();
		/// <summary>
		/// A single instance is kept for the page's life. OnFill copies values into it instead of
		/// replacing it, so the EditForm keeps the same model object.
		/// </summary>
		private GInfoBase gInfoBase = new();

		/// <summary>
		/// The permission check and the first load run only after the first render, so the loading
		/// component is already on screen while they run.
		/// </summary>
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

		/// <summary>
		/// Reload is passed straight to CGeneral.GetInfo; it is false on the first load and true
		/// after a save. If SetInfo is null, the fields keep their current values but the form is
		/// still shown. The delay after StateHasChanged gives the form a chance to render before
		/// focus moves to the Brand input.
		/// </summary>
		private async Task OnFill(bool Reload)
		{
			await Task.Delay(1);
			await CGeneral.GetInfo(Reload);
			if (CGeneral.SetInfo != null)
			{
				GInfoBase d = CGeneral.SetInfo.InfoBase;
				gInfoBase.Brand = d.Brand;
				gInfoBase.Name = d.Name;
				gInfoBase.Structure = d.Structure;
				gInfoBase.RegistrationNo = d.RegistrationNo;
				gInfoBase.RegistrationDate = d.RegistrationDate;
				gInfoBase.NationalID = d.NationalID;
				gInfoBase.TaxEconomic = d.TaxEconomic;
				gInfoBase.MemoryId = d.MemoryId;
				gInfoBase.TaxIsType = d.TaxIsType;
				gInfoBase.TaxIsSend = d.TaxIsSend;
				gInfoBase.Site = d.Site;
				gInfoBase.Email = d.Email;
				gInfoBase.Motto = d.Motto;
				gInfoBase.MottoHtml = d.MottoHtml;
				gInfoBase.Address1 = d.Address1;
				gInfoBase.PostCode1 = d.PostCode1;
				gInfoBase.Address2 = d.Address2;
				gInfoBase.PostCode2 = d.PostCode2;
				gInfoBase.TelPhone1 = d.TelPhone1;
				gInfoBase.TelPhone2 = d.TelPhone2;
				gInfoBase.Mobile1 = d.Mobile1;
				gInfoBase.Mobile2 = d.Mobile2;
				gInfoBase.CopyRight = d.CopyRight;
				gInfoBase.Invoice = d.Invoice;
				gInfoBase.StimulsoftLicense = d.StimulsoftLicense;
				gInfoBase.DataBaseName = d.DataBaseName;
				gInfoBase.Version = d.Version;
				gInfoBase.VersionDataBase = d.VersionDataBase;
			}
			gMessage.IsSubmit = false;
			gMessage.IsLoader = false;
			gMessage.IsViewForm = true;
			StateHasChanged();
			await Task.Delay(1);
			await CGeneral.SetFocus(InputProperty + "Brand");
		}

		private async Task OnSubmit()
		{
			await Task.Delay(1);
			if (gMessage.IsSubmit)
			{
				return;
			}
			// Required fields are checked in the order they appear on the form. The first empty
			// one gets focus and the submit stops without a message.
			if (gInfoBase.Brand.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + "Brand");
				return;
			}
			if (gInfoBase.Name.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + "Name");
				return;
			}
			if (gInfoBase.Structure.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + "Structure");
				return;
			}
			if (gInfoBase.NationalID.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + "NationalID");
				return;
			}
			if (gInfoBase.RegistrationNo.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + "RegistrationNo");
				return;
			}
			if (gInfoBase.RegistrationDate.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + "RegistrationDate");
				return;
			}
			if (gInfoBase.TaxEconomic.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + "TaxEconomic");
				return;
			}
			if (gInfoBase.Site.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + "Site");
				return;
			}
			if (gInfoBase.Email.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + "Email");
				return;
			}
			if (gInfoBase.CopyRight.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + "CopyRight");
				return;
			}

			// These four values are passed through GGeneral.DigitsToLatin and the results written
			// back, so the saved JSON carries the returned text.
			gInfoBase.NationalID = GGeneral.DigitsToLatin(gInfoBase.NationalID);
			gInfoBase.RegistrationNo = GGeneral.DigitsToLatin(gInfoBase.RegistrationNo);
			gInfoBase.RegistrationDate = GGeneral.DigitsToLatin(gInfoBase.RegistrationDate);
			gInfoBase.TaxEconomic = GGeneral.DigitsToLatin(gInfoBase.TaxEconomic);

			// IsSubmit is set before the confirmation so the button is disabled and the guard
			// above ignores repeat submits. Declining the confirmation clears the flag again.
			gMessage.IsSubmit = true;
			StateHasChanged();
			if (!await CGeneral.MsgBox(GActions.Save, ""))
			{
				gMessage.IsSubmit = false;
				StateHasChanged();
				return;
			}
			await OnSaved(JsonSerializer.Serialize(gInfoBase), GApiType.InfoBase, string.Empty);
		}

		/// <summary>
		/// If the save fails, the flags are reset and the edited values stay in gInfoBase for
		/// another attempt. If it succeeds, OnFill(true) reloads the settings and clears IsSubmit
		/// and IsLoader.
		/// </summary>
		private async Task OnSaved(string obj, GApiType apiType, string Success)
		{
			await Task.Delay(1);
			gMessage.IsLoader = true;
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
			await OnFill(true);
		}
	}
}
