/*
 * A Blazor page for viewing, adding, editing and deleting the states of a chosen country. After
 * the first render and a permission check, it loads the countries, picks the default one and calls
 * OnFill, which loads that country's states and clears the form. Choosing another country reloads
 * the list through the CountryItemSelected setter. Saves and deletes wrap a TableStates record in
 * a GData envelope for CGeneral.SaveAll, and a successful call runs OnFill again. The gMessage
 * flags IsSubmit and IsLoader are shared across these methods to block repeat submits and show
 * loading.
 */
using GEntitieLite;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using MudBlazor;
using System.Text.Json;

namespace Management.Pages.SettingBase
{
	[Route("/SettingBase/States")]
	public partial class States
	{
		/// <summary>
		/// Prefix for element ids passed to CGeneral.SetFocus, e.g. "TableStates_" + "LatLon" gives
		/// "TableStates_LatLon".
		/// </summary>
		private string InputProperty = "TableStates_";

		private GMessage gMessage = new GMessage();

		/// <summary>
		/// Form model used for both new and edited entries; OnFill resets it after each successful
		/// save.
		/// </summary>
		private TableStates gStates = new TableStates();

		/// <summary>
		/// Holds the rows for the selected country; GetStates replaces it whole, and OnSubmit uses
		/// it for duplicate checks.
		/// </summary>
		private HashSet<ViewStates> gStatesList = new HashSet<ViewStates>();

		private HashSet<ViewCounties> gCountryList = new HashSet<ViewCounties>();

		private ViewCounties? CountryItem;

		/// <summary>
		/// Setting a non-null country reloads the states, while setting null only clears the
		/// selection; OnAfterRenderAsync writes the backing field directly, so that assignment
		/// loads nothing here.
		/// </summary>
		private ViewCounties? CountryItemSelected
		{
			get
			{
				return CountryItem;
			}
			set
			{
				CountryItem = value;
				if (CountryItem != null)
				{
					// GetStates is async void and not awaited, so the setter returns before the
					// list arrives; GetStates refreshes the view itself when done.
					GetStates(IsLoader: true);
					StateHasChanged();
				}
			}
		}

		/// <summary>
		/// Empty input returns every country; otherwise Name or NameFa must contain the text,
		/// ignoring case, and both paths sort by NameFa.
		/// </summary>
		private async Task<IEnumerable<ViewCounties>> CountrySearch(string value)
		{
			await Task.Delay(1);
			if (string.IsNullOrEmpty(value))
			{
				return gCountryList.OrderBy((ViewCounties P) => P.NameFa).ToArray();
			}
			return (from x in gCountryList
				where x.Name.Contains(value, StringComparison.InvariantCultureIgnoreCase) || x.NameFa.Contains(value, StringComparison.InvariantCultureIgnoreCase)
				select x).OrderBy((ViewCounties P) => P.NameFa).ToArray();
		}

		private bool OnFilterFunc(ViewStates element)
		{
			return OnFilters(element, gMessage.Search);
		}

		/// <summary>
		/// The match is case-sensitive against Name, NameFa or the id as text; for example, search
		/// "12" matches StatesId 112.
		/// </summary>
		private bool OnFilters(ViewStates element, string searchString)
		{
			if (string.IsNullOrWhiteSpace(searchString))
			{
				return true;
			}
			if (element.Name.Contains(searchString))
			{
				return true;
			}
			if (element.NameFa.Contains(searchString))
			{
				return true;
			}
			if (element.StatesId.ToString().Contains(searchString))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Opens the map dialog at zoom 12, or does nothing if CGeneral.DalvevelDialogs is null.
		/// </summary>
		private async Task OnLocation(string TitleName, string LatLon)
		{
			await Task.Delay(1);
			DialogParameters dialogParameters = new DialogParameters();
			dialogParameters.Add("TitleName", TitleName);
			dialogParameters.Add("Location", LatLon);
			dialogParameters.Add("LocationZoom", "12");
			DialogOptions options = new DialogOptions
			{
				CloseButton = true,
				MaxWidth = MaxWidth.Medium
			};
			if (CGeneral.DalvevelDialogs != null)
			{
				CGeneral.DalvevelDialogs.Show<Management.Layout.LocationMap>("", dialogParameters, options);
			}
		}

		/// <summary>
		/// Copies the row into gStates so the list row stays unchanged until a save; IsEdit makes
		/// OnSubmit skip its duplicate-id check.
		/// </summary>
		private async Task OnRowEdit(ViewStates _States)
		{
			await Task.Delay(1);
			gMessage.IsEdit = true;
			gStates.CountryId = _States.CountryId;
			gStates.StatesId = _States.StatesId;
			gStates.Name = _States.Name;
			gStates.NameFa = _States.NameFa;
			gStates.LatLon = _States.LatLon;
			StateHasChanged();
			await CGeneral.SetFocus(InputProperty + "LatLon");
		}

		private async Task OnSubmit()
		{
			await Task.Delay(1);
			// A confirmation or save is already running.
			if (gMessage.IsSubmit)
			{
				return;
			}
			if (CountryItemSelected == null)
			{
				CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.Country), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + "CountryItemSelected");
				return;
			}
			if (CountryItemSelected.Id == 0)
			{
				CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.Country), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + "CountryItemSelected");
				return;
			}
			// Zero is rejected without a message, and values above 9999 are rejected with one.
			if (gStates.StatesId == 0)
			{
				await CGeneral.SetFocus(InputProperty + "StatesId");
				return;
			}
			if (gStates.StatesId > 9999)
			{
				CGeneral.OnSnackbar(ResourceMessage.AlertNumberFieldLen.Replace("@@", "9999").Replace("##", ResourceLabel.Id), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + "StatesId");
				return;
			}
			// This runs only for new entries, because an edit keeps its existing id.
			if (!gMessage.IsEdit && gStatesList.Any((ViewStates P) => P.StatesId == gStates.StatesId))
			{
				CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Id), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + "StatesId");
				return;
			}
			if (gStates.LatLon.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + "LatLon");
				return;
			}
			if (gStates.Name.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + "Name");
				return;
			}
			if (gStates.NameFa.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + "NameFa");
				return;
			}
			gStates.CountryId = CountryItemSelected.Id;
			gStates.Name = gStates.Name.Trim();
			gStates.NameFa = gStates.NameFa.Trim();
			// Names are trimmed and compared in lower case, skipping the row with the same id so
			// an edit does not clash with itself; e.g. "Tehran " against another id's "tehran" is
			// rejected.
			if (gStatesList.Any((ViewStates P) => P.StatesId != gStates.StatesId && P.Name.ToLower() == gStates.Name.ToLower()))
			{
				CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", gStates.Name), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + "Name");
			}
			else if (gStatesList.Any((ViewStates P) => P.StatesId != gStates.StatesId && P.NameFa.ToLower() == gStates.NameFa.ToLower()))
			{
				CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", gStates.NameFa), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + "NameFa");
			}
			else
			{
				gMessage.IsSubmit = true;
				StateHasChanged();
				// If the user cancels, IsSubmit is cleared so the form can be submitted again.
				if (!(await CGeneral.MsgBox(gMessage.IsEdit ? GActions.Update : GActions.Save, "")))
				{
					gMessage.IsSubmit = false;
					StateHasChanged();
				}
				else
				{
					// gStates is serialized into GData.Data, and then the whole envelope is
					// serialized again.
					GData obj = new GData
					{
						Actions = ((!gMessage.IsEdit) ? GActions.Save : GActions.Update),
						Data = JsonSerializer.Serialize(gStates)
					};
					await OnSaved(JsonSerializer.Serialize(obj), GApiType.TableStates, string.Empty);
				}
			}
		}

		/// <summary>
		/// If the save fails, the flags are cleared so the user can retry; on success OnFill
		/// reloads the list and resets the flags and form.
		/// </summary>
		private async Task OnSaved(string obj, GApiType apiType, string Success)
		{
			await Task.Delay(1);
			gMessage.IsLoader = true;
			gMessage.IsSubmit = true;
			StateHasChanged();
			await Task.Delay(1);
			if (!(await CGeneral.SaveAll(obj, apiType, Success)))
			{
				gMessage.IsLoader = false;
				gMessage.IsSubmit = false;
				StateHasChanged();
				await Task.Delay(1);
			}
			else
			{
				await OnFill();
			}
		}

		private async Task OnRemove(ViewStates _States)
		{
			await Task.Delay(1);
			// A state that still has cities cannot be deleted; the city count replaces "@@" in the
			// warning.
			if (_States.CityCounts > 0)
			{
				CGeneral.OnSnackbar(ResourceMessage.AlertDelete + "<br />" + ResourceMessage.AlertDeleteDetail.Replace("##", ResourceLabel.City + ResourceLabel.WordsSum.Split("|", StringSplitOptions.None)[0] + ResourceLabel.WordsSum.Split("|", StringSplitOptions.None)[1]).Replace("@@", _States.CityCounts.ToString()), Severity.Warning);
				return;
			}
			if (!(await CGeneral.MsgBox(GActions.Delete, _States.NameFa)))
			{
				return;
			}
			// The delete payload is built from the row, not from gStates, so a half-edited form is
			// not affected.
			TableStates val = new TableStates();
			val.CountryId = _States.CountryId;
			val.StatesId = _States.StatesId;
			val.Name = _States.Name;
			val.NameFa = _States.NameFa;
			val.LatLon = _States.LatLon;
			GData obj = new GData
			{
				Actions = GActions.Delete,
				Data = JsonSerializer.Serialize(val)
			};
			await OnSaved(JsonSerializer.Serialize(obj), GApiType.TableStates, string.Empty);
		}

		protected override async Task OnAfterRenderAsync(bool FirstRender)
		{
			await Task.Delay(1);
			if (FirstRender)
			{
				// Without permission, the form is hidden and nothing is loaded.
				if (await CGeneral.UserFormPermission())
				{
					await CGeneral.GetGisCountry();
					if (CGeneral.SetCountry != null)
					{
						gCountryList = CGeneral.SetCountry.OrderBy((ViewCounties P) => P.Id).ToHashSet();
						// If no country has the default id, CountryItem stays null and states are
						// fetched for id 0.
						CountryItem = gCountryList.FirstOrDefault((ViewCounties P) => P.Id == GGeneral.DefaultCountryId);
						StateHasChanged();
					}
					await OnFill();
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
		/// GetStates is not awaited, so the form reset and focus happen while the list is still
		/// loading.
		/// </summary>
		private async Task OnFill()
		{
			await Task.Delay(1);
			GetStates(IsLoader: false);
			gStates.CountryId = ((CountryItemSelected != null) ? CountryItemSelected.Id : 0);
			gStates.StatesId = 0;
			gStates.Name = string.Empty;
			gStates.NameFa = string.Empty;
			gStates.LatLon = string.Empty;
			gMessage.IsEdit = false;
			gMessage.IsSubmit = false;
			gMessage.IsLoader = false;
			gMessage.IsViewForm = true;
			StateHasChanged();
			await CGeneral.SetFocus(InputProperty + "StatesId");
		}

		/// <summary>
		/// IsLoader true shows the loader around the fetch; OnFill passes false because it sets the
		/// loader flags itself.
		/// </summary>
		private async void GetStates(bool IsLoader)
		{
			if (IsLoader)
			{
				gMessage.IsLoader = true;
				StateHasChanged();
			}
			await Task.Delay(1);
			// The country id is passed as a string, with 0 when no country is selected.
			gStatesList = await CGeneral.GetGisStates(((CountryItemSelected != null) ? CountryItemSelected.Id : 0).ToString());
			if (IsLoader)
			{
				gMessage.IsLoader = false;
			}
			StateHasChanged();
		}
	}
}
