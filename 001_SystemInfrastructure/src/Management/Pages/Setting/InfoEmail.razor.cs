/*
 * A routed Blazor page that loads the stored mail-server settings into a local model, lets the
 * user edit them in a MudBlazor form built by hand in BuildRenderTree, and saves them as JSON. On
 * the first render it checks form permission through CGeneral. If permission is granted, OnFill
 * copies CGeneral.SetInfo.eMail into geMail; otherwise the form stays hidden. Submitting checks
 * the four required fields, asks for confirmation, then OnSaved serializes geMail, sends it with
 * GApiType.SAVEMAIL and reloads through OnFill(true) on success. The gMessage flags IsLoader,
 * IsSubmit and IsViewForm are shared by all these steps and drive the loader, the submit button's
 * disabled state and whether the form renders at all.
 */
using System.Text.Json;
using Management.Layout;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Management.Pages.Setting;

[Route("/Setting/InfoEmail")]
public class InfoEmail : ComponentBase
{

	#region Property
	/// <summary>
	/// Prefix for element ids, so "InfoEmail_" plus "Smtp" gives "InfoEmail_Smtp"; the SetFocus
	/// calls and the id attributes in BuildFields must use the same suffixes or focusing finds
	/// nothing.
	/// </summary>
	private string InputProperty = "InfoEmail_";
	private GMessage gMessage = new();
	private GeMail geMail = new();
	#endregion
	
	#region Action
	private async Task OnSubmit()
	{ await Task.Delay(1);
		// Ignores repeated submits while a confirmation or save is already in progress.
		if (gMessage.IsSubmit) { return; }
		// The checks run in on-screen order, and the first empty field gets focus before
		// returning, so the user is sent to one missing field at a time.
		if (geMail.Smtp.Length == 0) { await CGeneral.SetFocus($"{InputProperty}Smtp"); return; }
		// A port of 0 counts as missing, because the int field has no empty state.
		if (geMail.Ports == 0) { await CGeneral.SetFocus($"{InputProperty}Ports"); return; }
		if (geMail.Email.Length == 0) { await CGeneral.SetFocus($"{InputProperty}Email"); return; }
		if (geMail.Password.Length == 0) { await CGeneral.SetFocus($"{InputProperty}Password"); return; }
		// IsSubmit is set before the confirmation dialog so the save button is already disabled
		// while it is open; cancelling clears it again.
		gMessage.IsSubmit = true; StateHasChanged();
		if (!await CGeneral.MsgBox(GActions.Submit)) { gMessage.IsSubmit = false; StateHasChanged(); return; }
		// The Success argument is passed as an empty string.
		await OnSaved(JsonSerializer.Serialize(geMail), GApiType.SAVEMAIL, string.Empty);
	}

	private async Task OnSaved(string obj, GApiType apiType, string Success)
	{ await Task.Delay(1);
		gMessage.IsLoader = true; gMessage.IsSubmit = true; StateHasChanged(); await Task.Delay(1);
		// On a failed save both flags are cleared so the user can retry; on success OnFill clears
		// them after reloading.
		if (!await CGeneral.SaveAll(obj, apiType, Success)) { gMessage.IsLoader = false; gMessage.IsSubmit = false; StateHasChanged(); await Task.Delay(1); return; }
		await OnFill(true);
	}
	#endregion


	#region Constructor
	/// <summary>
	/// All loading happens only on the first render; later re-renders skip straight to the base
	/// call.
	/// </summary>
	protected override async Task OnAfterRenderAsync(bool FirstRender)
	{ await Task.Delay(1);
		if (FirstRender)
		{
			if (await CGeneral.UserFormPermission()) { await OnFill(false); }
			else { gMessage.IsLoader = false; gMessage.IsViewForm = false; StateHasChanged(); }
		}
		base.OnAfterRender(FirstRender);
	}
	#endregion


	#region Fill
	private async Task OnFill(bool Reload)
	{ await Task.Delay(1);
		// Reload is false on the first load and true after a save.
		await CGeneral.GetInfo(Reload);
		// If no settings are available, geMail keeps its current values but the form is still
		// shown below.
		if (CGeneral.SetInfo != null)
		{ var iSet = CGeneral.SetInfo.eMail;
			geMail.Smtp = iSet.Smtp;
			geMail.Email = iSet.Email;
			geMail.Password = iSet.Password;
			geMail.Ports = iSet.Ports;
			geMail.SSL = iSet.SSL;
			geMail.Credentials = iSet.Credentials;
			geMail.Header = iSet.Header;
			geMail.Footer = iSet.Footer;
		}
		// The form must be visible and rendered before focusing, because the Smtp input only
		// exists once IsViewForm is true; the short delay gives that render time to happen.
		gMessage.IsSubmit = false; gMessage.IsLoader = false; gMessage.IsViewForm = true; StateHasChanged(); await Task.Delay(1);
		await CGeneral.SetFocus($"{InputProperty}Smtp");
	}
	#endregion


	#region Render
	/// <summary>
	/// The Loading component is always emitted first. When IsViewForm is false the method returns
	/// before the card, so nothing else is rendered.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<Loading>(0);
		builder.AddAttribute(1, "IsVisible", gMessage.IsLoader);
		builder.AddAttribute(2, "IsViewForm", gMessage.IsViewForm);
		builder.CloseComponent();
		if (!gMessage.IsViewForm) { return; }

		builder.OpenComponent<MudCard>(3);
		builder.AddAttribute(4, "ChildContent", (RenderFragment)(card =>
		{
			card.OpenComponent<HeaderForm>(0);
			card.AddAttribute(1, "Title", ResourceLabel.EmailForm);
			card.CloseComponent();
			card.OpenComponent<MudCardContent>(2);
			card.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
			{
				content.OpenComponent<EditForm>(0);
				content.AddAttribute(1, "Model", geMail);
				// EditForm's OnSubmit fires whatever the validation state is, so the
				// required-field checks are done by hand in OnSubmit.
				content.AddAttribute(2, "OnSubmit", EventCallback.Factory.Create<EditContext>(this, OnSubmit));
				content.AddAttribute(3, "novalidate", true);
				content.AddAttribute(4, "autocomplete", "off");
				content.AddAttribute(5, "ChildContent", (RenderFragment<EditContext>)(context => form =>
				{
					form.OpenComponent<DataAnnotationsValidator>(0);
					form.CloseComponent();
					form.OpenComponent<MudGrid>(1);
					form.AddAttribute(2, "Spacing", 1);
					// BuildFields supplies the grid's contents; it reads geMail and gMessage on
					// every render, so field values and the button state follow StateHasChanged.
					form.AddAttribute(3, "ChildContent", (RenderFragment)BuildFields);
					form.CloseComponent();
				}));
				content.CloseComponent();
			}));
			card.CloseComponent();
		}));
		builder.CloseComponent();
	}

	/// <summary>
	/// Each field is wrapped in its own MudItem by AddItem, with outer sequence numbers 0 to 10.
	/// Value and ValueChanged pairs write edits straight into geMail, which OnSubmit then reads and
	/// serializes.
	/// </summary>
	private void BuildFields(RenderTreeBuilder grid)
	{
		AddItem(grid, 0, 6, 6, 3, null, field =>
		{
			field.OpenComponent<MudTextField<string>>(0);
			field.AddAttribute(1, "id", $"{InputProperty}Smtp");
			field.AddAttribute(2, "Label", ResourceLabel.Smtp);
			field.AddAttribute(3, "AutoFocus", true);
			field.AddAttribute(4, "Required", true);
			field.AddAttribute(5, "RequiredError", ResourceMessage.FieldEmpty);
			field.AddAttribute(6, "Variant", MudThemes._Variant);
			field.AddAttribute(7, "Margin", MudThemes._Margin);
			field.AddAttribute(8, "FullWidth", true);
			field.AddAttribute(9, "Class", "direction-ltr");
			field.AddAttribute(10, "Value", geMail.Smtp);
			field.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<string>(this, value => geMail.Smtp = value));
			field.CloseComponent();
		});

		AddItem(grid, 1, 6, 6, 3, null, field =>
		{
			field.OpenComponent<MudTextField<int>>(0);
			field.AddAttribute(1, "id", $"{InputProperty}Ports");
			field.AddAttribute(2, "Label", ResourceLabel.Port);
			field.AddAttribute(3, "Required", true);
			field.AddAttribute(4, "RequiredError", ResourceMessage.FieldEmpty);
			field.AddAttribute(5, "InputType", InputType.Telephone);
			// The six-zero pattern lets only digits through, up to six of them, into the port
			// field.
			field.AddAttribute(6, "Mask", (IMask)new PatternMask("000000"));
			field.AddAttribute(7, "Variant", MudThemes._Variant);
			field.AddAttribute(8, "Margin", MudThemes._Margin);
			field.AddAttribute(9, "FullWidth", true);
			field.AddAttribute(10, "Value", geMail.Ports);
			field.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<int>(this, value => geMail.Ports = value));
			field.CloseComponent();
		});

		AddItem(grid, 2, 6, 6, 3, null, field =>
		{
			field.OpenComponent<MudTextField<string>>(0);
			field.AddAttribute(1, "id", $"{InputProperty}Email");
			field.AddAttribute(2, "Label", ResourceLabel.Email);
			field.AddAttribute(3, "Required", true);
			field.AddAttribute(4, "RequiredError", ResourceMessage.FieldEmpty);
			// Sequence 5 is skipped here. Numbers only need to stay unique and increasing inside
			// the item's region, so the gap is harmless.
			field.AddAttribute(6, "Mask", (IMask)RegexMask.Email("Ex. user@domain.com"));
			field.AddAttribute(7, "Variant", MudThemes._Variant);
			field.AddAttribute(8, "Margin", MudThemes._Margin);
			field.AddAttribute(9, "FullWidth", true);
			field.AddAttribute(10, "Value", geMail.Email);
			field.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<string>(this, value => geMail.Email = value));
			field.CloseComponent();
		});

		AddItem(grid, 3, 6, 6, 3, null, field =>
		{
			field.OpenComponent<MudTextField<string>>(0);
			field.AddAttribute(1, "id", $"{InputProperty}Password");
			field.AddAttribute(2, "Label", ResourceLabel.Password);
			field.AddAttribute(3, "Required", true);
			field.AddAttribute(4, "RequiredError", ResourceMessage.FieldEmpty);
			field.AddAttribute(5, "Variant", MudThemes._Variant);
			field.AddAttribute(6, "Margin", MudThemes._Margin);
			field.AddAttribute(7, "FullWidth", true);
			field.AddAttribute(8, "Class", "direction-ltr");
			field.AddAttribute(9, "Value", geMail.Password);
			field.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<string>(this, value => geMail.Password = value));
			field.CloseComponent();
		});

		AddItem(grid, 4, 6, 6, 3, null, field =>
		{
			field.OpenComponent<MudSwitch<bool>>(0);
			field.AddAttribute(1, "Label", ResourceLabel.SSL);
			// The icon and colour are recomputed from SSL on each render, so the switch thumb
			// shows its current state.
			field.AddAttribute(2, "ThumbIcon", geMail.SSL ? Icons.Material.Filled.Done : Icons.Material.Filled.Close);
			field.AddAttribute(3, "ThumbIconColor", geMail.SSL ? Color.Success : Color.Error);
			field.AddAttribute(4, "Value", geMail.SSL);
			field.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => geMail.SSL = value));
			field.CloseComponent();
		});

		AddItem(grid, 5, 6, 6, 3, null, field =>
		{
			field.OpenComponent<MudSwitch<bool>>(0);
			field.AddAttribute(1, "Label", ResourceLabel.Credentials);
			field.AddAttribute(2, "ThumbIcon", geMail.Credentials ? Icons.Material.Filled.Done : Icons.Material.Filled.Close);
			field.AddAttribute(3, "ThumbIconColor", geMail.Credentials ? Color.Success : Color.Error);
			field.AddAttribute(4, "Value", geMail.Credentials);
			field.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => geMail.Credentials = value));
			field.CloseComponent();
		});

		// An item with no content that serves as a spacer: full width up to md and half width at
		// lg.
		AddItem(grid, 6, 12, 12, 6, "pa-0", null);

		// With every breakpoint null, only xs=12 is set, so these items span the full row at all
		// sizes.
		AddItem(grid, 7, null, null, null, null, field =>
		{
			field.OpenComponent<MudTextField<string>>(0);
			field.AddAttribute(1, "Label", ResourceLabel.Header);
			field.AddAttribute(2, "Lines", 8);
			field.AddAttribute(3, "Variant", MudThemes._Variant);
			field.AddAttribute(4, "Margin", MudThemes._Margin);
			field.AddAttribute(5, "FullWidth", true);
			field.AddAttribute(6, "Class", "direction-ltr");
			field.AddAttribute(7, "Value", geMail.Header);
			field.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => geMail.Header = value));
			field.CloseComponent();
		});

		AddItem(grid, 8, null, null, null, null, field =>
		{
			field.OpenComponent<MudTextField<string>>(0);
			field.AddAttribute(1, "Label", ResourceLabel.Footer);
			field.AddAttribute(2, "Lines", 8);
			field.AddAttribute(3, "Variant", MudThemes._Variant);
			field.AddAttribute(4, "Margin", MudThemes._Margin);
			field.AddAttribute(5, "FullWidth", true);
			field.AddAttribute(6, "Class", "direction-ltr");
			field.AddAttribute(7, "Value", geMail.Footer);
			field.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => geMail.Footer = value));
			field.CloseComponent();
		});

		AddItem(grid, 9, null, null, null, null, field =>
		{
			field.OpenComponent<MudDivider>(0);
			field.CloseComponent();
		});

		AddItem(grid, 10, null, null, null, "d-flex justify-center", field =>
		{
			field.OpenComponent<MudButton>(0);
			field.AddAttribute(1, "ButtonType", ButtonType.Submit);
			field.AddAttribute(2, "Variant", MudThemes._VariantButton);
			field.AddAttribute(3, "StartIcon", Icons.Material.Filled.Save);
			field.AddAttribute(4, "Color", Color.Primary);
			// Disabled while IsSubmit is true, which covers the confirmation dialog and the save
			// call.
			field.AddAttribute(5, "Disabled", gMessage.IsSubmit);
			field.AddAttribute(6, "Style", "max-width:200px;");
			field.AddAttribute(7, "FullWidth", true);
			field.AddAttribute(8, "ChildContent", (RenderFragment)(text => text.AddContent(0, ResourceBottom.Ok)));
			field.CloseComponent();
		});
	}

	/// <summary>
	/// OpenRegion gives each item its own sequence space, so the inner numbers 0 to 6 can repeat
	/// across items without clashing. Breakpoint, class and content attributes are only added when
	/// given; a null content gives an empty item.
	/// </summary>
	private static void AddItem(RenderTreeBuilder builder, int sequence, int? sm, int? md, int? lg, string css, RenderFragment content)
	{
		builder.OpenRegion(sequence);
		builder.OpenComponent<MudItem>(0);
		builder.AddAttribute(1, "xs", 12);
		if (sm.HasValue) { builder.AddAttribute(2, "sm", sm.Value); }
		if (md.HasValue) { builder.AddAttribute(3, "md", md.Value); }
		if (lg.HasValue) { builder.AddAttribute(4, "lg", lg.Value); }
		if (css != null) { builder.AddAttribute(5, "Class", css); }
		if (content != null) { builder.AddAttribute(6, "ChildContent", content); }
		builder.CloseComponent();
		builder.CloseRegion();
	}
	#endregion

}
