/*
 * Shows a settings form of fourteen URL text fields bound to a GLicenseGov model, and saves it
 * through CGeneral. After the first render, OnAfterRenderAsync checks the user's form permission.
 * It then either calls OnFill to copy CGeneral.SetInfo.LicenseGov into the model or hides the
 * form. Submitting runs OnSubmit, which asks for confirmation, serializes the model to JSON and
 * hands it to OnSaved; a successful save refills the form with a reload. The gMessage flags
 * IsLoader, IsSubmit and IsViewForm are the shared state that drives the loading component, the
 * save button's disabled state and whether the card renders at all.
 */
using System.Text.Json;
using Management.Layout;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Management.Pages.Setting;

[Route("/Setting/InfoLicenseGov")]
public class InfoLicenseGov : ComponentBase
{
	/// <summary>
	/// SVG markup passed to the save button as its StartIcon.
	/// </summary>
	private const string SaveIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17 3H5c-1.11 0-2 .9-2 2v14c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2V7l-4-4zm-5 16c-1.66 0-3-1.34-3-3s1.34-3 3-3 3 1.34 3 3-1.34 3-3 3zm3-10H5V5h10v4z\"/>";

	/// <summary>
	/// Prefix for element ids. Combined with a property name, it gives the id that AddUrlItem
	/// assigns and that OnFill later focuses, so both places must build it the same way.
	/// </summary>
	private string InputProperty = "InfoLicenseGov_";
	/// <summary>
	/// Holds the page's UI flags; they keep their default values until OnFill or the permission
	/// check sets them.
	/// </summary>
	private GMessage gMessage = new GMessage();
	/// <summary>
	/// Form model edited by the text fields; OnFill overwrites its fields from the loaded settings
	/// and OnSubmit serializes it whole.
	/// </summary>
	private GLicenseGov gInfoLicenseGov = new GLicenseGov();
	/// <summary>
	/// Guards against double submission: a second click while IsSubmit is set returns at once.
	/// Calling StateHasChanged right after setting the flag re-renders, so the save button is
	/// disabled while the confirmation dialog is open.
	/// </summary>
	private async Task OnSubmit()
	{
		await Task.Delay(1);
		if (gMessage.IsSubmit)
			return;
		gMessage.IsSubmit = true;
		StateHasChanged();
		// If the confirmation returns false, the flag is cleared so the button works again.
		if (await CGeneral.MsgBox(GActions.Save, string.Empty) == false)
		{
			gMessage.IsSubmit = false;
			StateHasChanged();
			return;
		}
		await OnSaved(JsonSerializer.Serialize(gInfoLicenseGov), GApiType.UpdateLicenseGov, string.Empty);
	}
	/// <summary>
	/// Shows the loader and keeps submit blocked while CGeneral.SaveAll runs. On failure it clears
	/// both flags so the user can retry; on success OnFill(Reload: true) clears them after
	/// refreshing the data.
	/// </summary>
	private async Task OnSaved(
		string obj,
		GApiType apiType,
		string Success)
	{
		await Task.Delay(1);
		gMessage.IsLoader = true;
		gMessage.IsSubmit = true;
		StateHasChanged();
		// The short delay yields so the loader render can reach the browser before the save call
		// starts.
		await Task.Delay(1);
		if (await CGeneral.SaveAll(obj, apiType, Success) == false)
		{
			gMessage.IsLoader = false;
			gMessage.IsSubmit = false;
			StateHasChanged();
			await Task.Delay(1);
			return;
		}
		await OnFill(Reload: true);
	}
	/// <summary>
	/// Loading happens after the first render rather than during initialization; later renders skip
	/// it, so data is fetched once per visit unless a save triggers a reload.
	/// </summary>
	protected async override Task OnAfterRenderAsync(bool FirstRender)
	{
		await Task.Delay(1);
		if (FirstRender)
		{
			if (await CGeneral.UserFormPermission())
				await OnFill(Reload: false);
			else
			{
				// Without permission, the loader is hidden and the form stays hidden.
				gMessage.IsLoader = false;
				gMessage.IsViewForm = false;
				StateHasChanged();
			}
		}
		base.OnAfterRender(FirstRender);
	}
	/// <summary>
	/// Reload is passed on to CGeneral.GetInfo. When SetInfo stays null, the model keeps its
	/// previous values but the form is still shown and focused.
	/// </summary>
	private async Task OnFill(bool Reload)
	{
		await Task.Delay(1);
		await CGeneral.GetInfo(Reload);
		if (CGeneral.SetInfo is not null)
		{
			// Each property is copied one by one, so a property added to GLicenseGov needs a line
			// here as well as a field in RenderItems.
			var LicenseGov = CGeneral.SetInfo.LicenseGov;
			gInfoLicenseGov.EnamadVerify = LicenseGov.EnamadVerify;
			gInfoLicenseGov.EnamadLogo = LicenseGov.EnamadLogo;
			gInfoLicenseGov.SamandehiVerify = LicenseGov.SamandehiVerify;
			gInfoLicenseGov.SamandehiLogo = LicenseGov.SamandehiLogo;
			gInfoLicenseGov.InformaticsUrl = LicenseGov.InformaticsUrl;
			gInfoLicenseGov.DaneshbonyanUrl = LicenseGov.DaneshbonyanUrl;
			gInfoLicenseGov.NezamsenfiUrl = LicenseGov.NezamsenfiUrl;
			gInfoLicenseGov.ShaparakUrl = LicenseGov.ShaparakUrl;
			gInfoLicenseGov.ShetabUrl = LicenseGov.ShetabUrl;
			gInfoLicenseGov.BankMarkaziUrl = LicenseGov.BankMarkaziUrl;
			gInfoLicenseGov.TaxUrl = LicenseGov.TaxUrl;
			gInfoLicenseGov.PostUrl = LicenseGov.PostUrl;
			gInfoLicenseGov.IPMUrl1 = LicenseGov.IPMUrl1;
			gInfoLicenseGov.IPMUrl2 = LicenseGov.IPMUrl2;
		}
		gMessage.IsSubmit = false;
		gMessage.IsLoader = false;
		gMessage.IsViewForm = true;
		StateHasChanged();
		// Yields so the form is rendered before SetFocus looks for the field with that id.
		await Task.Delay(1);
		await CGeneral.SetFocus(InputProperty + nameof(GLicenseGov.EnamadVerify).ToString());
	}

	/// <summary>
	/// The loading component is rendered on every pass; the card is rendered only when IsViewForm
	/// is true.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<Loading>(0);
		builder.AddComponentParameter(1, "IsVisible", gMessage.IsLoader);
		builder.AddComponentParameter(2, "IsViewForm", gMessage.IsViewForm);
		builder.CloseComponent();
		if (gMessage.IsViewForm)
		{
			builder.OpenComponent<MudCard>(3);
			builder.AddAttribute(4, "ChildContent", (RenderFragment)RenderCard);
			builder.CloseComponent();
		}
	}

	private void RenderCard(RenderTreeBuilder builder)
	{
		builder.OpenComponent<HeaderForm>(0);
		builder.AddComponentParameter(1, "Title", ResourceLabel.LicenseGovForm);
		builder.CloseComponent();
		builder.OpenComponent<MudCardContent>(2);
		builder.AddAttribute(3, "ChildContent", (RenderFragment)RenderForm);
		builder.CloseComponent();
	}

	private void RenderForm(RenderTreeBuilder builder)
	{
		builder.OpenComponent<EditForm>(0);
		builder.AddComponentParameter(1, "Model", gInfoLicenseGov);
		builder.AddComponentParameter(2, "OnSubmit", EventCallback.Factory.Create<EditContext>(this, OnSubmit));
		builder.AddComponentParameter(3, "novalidate", true);
		builder.AddComponentParameter(4, "autocomplete", "off");
		// The EditContext argument is ignored; each render produces the same grid.
		builder.AddAttribute(5, "ChildContent", (RenderFragment<EditContext>)(context => RenderGrid));
		builder.CloseComponent();
	}

	private void RenderGrid(RenderTreeBuilder builder)
	{
		builder.OpenComponent<DataAnnotationsValidator>(0);
		builder.CloseComponent();
		builder.OpenComponent<MudGrid>(1);
		builder.AddComponentParameter(2, "Spacing", 1);
		builder.AddAttribute(3, "ChildContent", (RenderFragment)RenderItems);
		builder.CloseComponent();
	}

	/// <summary>
	/// The AddUrlItem calls take sequence numbers 0 to 13 for their regions, and the divider and
	/// button items start at 20 so they stay clear of them. Only the first field gets an id, and
	/// that is the one OnFill focuses. Both IPM fields share one label.
	/// </summary>
	private void RenderItems(RenderTreeBuilder builder)
	{
		AddUrlItem(builder, 0, ResourceLabel.UrlEnamadVerify, gInfoLicenseGov.EnamadVerify, value => gInfoLicenseGov.EnamadVerify = value, InputProperty + nameof(GLicenseGov.EnamadVerify));
		AddUrlItem(builder, 1, ResourceLabel.UrlEnamadLogo, gInfoLicenseGov.EnamadLogo, value => gInfoLicenseGov.EnamadLogo = value);
		AddUrlItem(builder, 2, ResourceLabel.UrlSamandehiVerify, gInfoLicenseGov.SamandehiVerify, value => gInfoLicenseGov.SamandehiVerify = value);
		AddUrlItem(builder, 3, ResourceLabel.UrlSamandehiLogo, gInfoLicenseGov.SamandehiLogo, value => gInfoLicenseGov.SamandehiLogo = value);
		AddUrlItem(builder, 4, ResourceLabel.UrlInformatics, gInfoLicenseGov.InformaticsUrl, value => gInfoLicenseGov.InformaticsUrl = value);
		AddUrlItem(builder, 5, ResourceLabel.UrlDaneshbonyan, gInfoLicenseGov.DaneshbonyanUrl, value => gInfoLicenseGov.DaneshbonyanUrl = value);
		AddUrlItem(builder, 6, ResourceLabel.UrlNezamsenfi, gInfoLicenseGov.NezamsenfiUrl, value => gInfoLicenseGov.NezamsenfiUrl = value);
		AddUrlItem(builder, 7, ResourceLabel.UrlBankMarkazi, gInfoLicenseGov.BankMarkaziUrl, value => gInfoLicenseGov.BankMarkaziUrl = value);
		AddUrlItem(builder, 8, ResourceLabel.UrlShaparak, gInfoLicenseGov.ShaparakUrl, value => gInfoLicenseGov.ShaparakUrl = value);
		AddUrlItem(builder, 9, ResourceLabel.UrlShetab, gInfoLicenseGov.ShetabUrl, value => gInfoLicenseGov.ShetabUrl = value);
		AddUrlItem(builder, 10, ResourceLabel.UrlTax, gInfoLicenseGov.TaxUrl, value => gInfoLicenseGov.TaxUrl = value);
		AddUrlItem(builder, 11, ResourceLabel.UrlPost, gInfoLicenseGov.PostUrl, value => gInfoLicenseGov.PostUrl = value);
		AddUrlItem(builder, 12, ResourceLabel.UrlIPM, gInfoLicenseGov.IPMUrl1, value => gInfoLicenseGov.IPMUrl1 = value);
		AddUrlItem(builder, 13, ResourceLabel.UrlIPM, gInfoLicenseGov.IPMUrl2, value => gInfoLicenseGov.IPMUrl2 = value);

		builder.OpenComponent<MudItem>(20);
		builder.AddComponentParameter(21, "xs", 12);
		builder.AddAttribute(22, "ChildContent", (RenderFragment)(divider =>
		{
			divider.OpenComponent<MudDivider>(0);
			divider.CloseComponent();
		}));
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(23);
		builder.AddComponentParameter(24, "xs", 12);
		builder.AddComponentParameter(25, "Class", "d-flex justify-center");
		builder.AddAttribute(26, "ChildContent", (RenderFragment)(buttons =>
		{
			buttons.OpenComponent<MudButton>(0);
			buttons.AddComponentParameter(1, "ButtonType", ButtonType.Submit);
			buttons.AddComponentParameter(2, "Variant", MudThemes._VariantButton);
			buttons.AddComponentParameter(3, "StartIcon", SaveIcon);
			buttons.AddComponentParameter(4, "Color", Color.Primary);
			// Bound to IsSubmit, so the button stays disabled while a confirmation or save is in
			// progress.
			buttons.AddComponentParameter(5, "Disabled", gMessage.IsSubmit);
			buttons.AddComponentParameter(6, "Style", "max-width:200px;");
			buttons.AddComponentParameter(7, "FullWidth", true);
			buttons.AddAttribute(8, "ChildContent", (RenderFragment)(text => text.AddContent(0, ResourceBottom.Ok)));
			buttons.CloseComponent();
		}));
		builder.CloseComponent();
	}

	/// <summary>
	/// Wraps each field in its own region, so the inner sequence numbers 0 to 9 can repeat across
	/// calls without clashing when the render tree is diffed. A non-null id also turns on
	/// AutoFocus. Through ValueChanged, setValue writes the typed text straight into the model.
	/// </summary>
	private void AddUrlItem(RenderTreeBuilder builder, int sequence, string label, string value, Action<string> setValue, string id = null)
	{
		builder.OpenRegion(sequence);
		builder.OpenComponent<MudItem>(0);
		builder.AddComponentParameter(1, "xs", 12);
		builder.AddComponentParameter(2, "sm", 12);
		builder.AddComponentParameter(3, "md", 6);
		builder.AddAttribute(4, "ChildContent", (RenderFragment)(field =>
		{
			field.OpenComponent<MudTextField<string>>(0);
			if (id is not null)
				field.AddComponentParameter(1, "id", id);
			field.AddComponentParameter(2, "Label", label);
			if (id is not null)
				field.AddComponentParameter(3, "AutoFocus", true);
			field.AddComponentParameter(4, "Variant", MudThemes._Variant);
			field.AddComponentParameter(5, "Margin", MudThemes._Margin);
			field.AddComponentParameter(6, "FullWidth", true);
			field.AddComponentParameter(7, "Class", "direction-ltr");
			field.AddComponentParameter(8, "Value", value);
			field.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
			field.CloseComponent();
		}));
		builder.CloseComponent();
		builder.CloseRegion();
	}
}
