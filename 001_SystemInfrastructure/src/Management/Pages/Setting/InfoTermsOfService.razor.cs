/*
 * Runs a settings page where terms-of-service text is edited as raw HTML, with a button that
 * switches between a multiline editor and a rendered preview, and a button that saves the text.
 * The view reads the flags in gMessage (IsLoader, IsViewForm, IsSubmit, Step) and the text in
 * gInput, and each handler changes them and then calls StateHasChanged. On first render, a
 * permission check either loads the stored text through OnFill or hides the form. Saving runs
 * OnSubmit, then a confirmation, then OnSaved, then OnFill(true), which reloads the text and
 * clears the busy flags.
 */
using GEntitieLite;
using Management.Layout;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MudBlazor;
using System.Net.Http.Json;
using System.Net.Http.Headers;

namespace Management.Pages.Setting
{
    [Route("/Setting/InfoTermsOfService")]
    public class InfoTermsOfService : ComponentBase
    {
        /// <summary>
        /// The editor shows only when Step is 1 and the preview only when Step is 2, so any other
        /// Step value shows just the toggle button.
        /// </summary>
        private GMessage gMessage = new GMessage();
        
		/// <summary>
		/// The editor, the preview and the save call all use this one buffer, so switching views
		/// keeps unsaved edits.
		/// </summary>
		private string gInput = string.Empty;

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// Loading is always emitted first, so when IsViewForm is false the early return leaves
			// only the loader in the output.
			builder.OpenComponent<Loading>(0);
			builder.AddComponentParameter(1, "IsVisible", gMessage.IsLoader);
			builder.AddComponentParameter(2, "IsViewForm", gMessage.IsViewForm);
			builder.CloseComponent();
			if (gMessage.IsViewForm == false)
				return;

			// The sequence numbers are fixed literals that the renderer uses to diff; keep them
			// unique and stable when adding elements.
			builder.OpenComponent<MudCard>(3);
			builder.AddAttribute(4, "ChildContent", (RenderFragment)(card =>
			{
				card.OpenComponent<HeaderForm>(5);
				card.AddComponentParameter(6, "Title", ResourceBottom.TermsOfService);
				card.CloseComponent();
				card.AddMarkupContent(7, "\r\n\t\t");
				card.OpenComponent<MudCardContent>(8);
				card.AddAttribute(9, "ChildContent", (RenderFragment)(content =>
				{
					content.OpenComponent<MudGrid>(10);
					content.AddComponentParameter(11, "Spacing", 1);
					content.AddAttribute(12, "ChildContent", (RenderFragment)(grid =>
					{
						grid.OpenComponent<MudItem>(13);
						grid.AddComponentParameter(14, "xs", 12);
						grid.AddAttribute(15, "ChildContent", (RenderFragment)(item =>
						{
							item.OpenComponent<MudFab>(16);
							item.AddComponentParameter(17, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnShowHtml));
							// The icon follows Step, so the button shows one glyph in editor mode
							// and the other in preview mode.
							item.AddComponentParameter(18, "StartIcon", gMessage.Step == 1
								? "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M3.5,9H5v6H3.5v-2.5h-2V15H0V9h1.5v2h2V9z M17.5,9H13c-0.55,0-1,0.45-1,1v5h1.5v-4.5h1V14H16v-3.51h1V15h1.5v-5 C18.5,9.45,18.05,9,17.5,9z M11,9H6v1.5h1.75V15h1.5v-4.5H11V9z M24,15v-1.5h-2.5V9H20v6H24z\"/></g>"
								: "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M9.4 16.6L4.8 12l4.6-4.6L8 6l-6 6 6 6 1.4-1.4zm5.2 0l4.6-4.6-4.6-4.6L16 6l6 6-6 6-1.4-1.4z\"/>");
							item.AddComponentParameter(19, "DropShadow", false);
							item.AddComponentParameter(20, "Color", Color.Info);
							item.AddComponentParameter(21, "Size", Size.Small);
							item.CloseComponent();
							if (gMessage.Step == 1)
							{
								item.OpenComponent<MudTextField<string>>(22);
								item.AddComponentParameter(23, "Lines", 20);
								item.AddComponentParameter(24, "Variant", MudThemes._Variant);
								item.AddComponentParameter(25, "Margin", MudThemes._Margin);
								item.AddComponentParameter(26, "FullWidth", true);
								item.AddComponentParameter(27, "Class", "direction-ltr");
								item.AddComponentParameter(28, "Value", gInput);
								// Writing back to gInput here gives two-way binding without @bind.
								item.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { gInput = value; }));
								item.CloseComponent();
							}
							if (gMessage.Step == 2)
							{
								item.OpenComponent<MudPaper>(30);
								item.AddComponentParameter(31, "Elevation", 0);
								item.AddComponentParameter(32, "Height", "450px");
								item.AddComponentParameter(33, "Class", "pa-4 mt-2");
								item.AddComponentParameter(34, "Outlined", true);
								item.AddComponentParameter(35, "Style", "height:400px;overflow: auto;");
								item.AddAttribute(36, "ChildContent", (RenderFragment)(paper =>
								{
									// The cast to MarkupString makes the renderer output gInput as
									// HTML instead of escaped text, which is what makes this a
									// preview.
									paper.AddContent(37, (MarkupString)gInput);
								}));
								item.CloseComponent();
							}
						}));
						grid.CloseComponent();
						grid.AddMarkupContent(38, "\r\n\t\t\t\t");
						grid.OpenComponent<MudItem>(39);
						grid.AddComponentParameter(40, "xs", 12);
						grid.AddComponentParameter(41, "Class", "d-flex justify-center pt-2");
						grid.AddAttribute(42, "ChildContent", (RenderFragment)(item =>
						{
							item.OpenComponent<MudButton>(43);
							item.AddComponentParameter(44, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSubmit));
							item.AddComponentParameter(45, "ButtonType", ButtonType.Button);
							item.AddComponentParameter(46, "Variant", MudThemes._VariantButton);
							item.AddComponentParameter(47, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17 3H5c-1.11 0-2 .9-2 2v14c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2V7l-4-4zm-5 16c-1.66 0-3-1.34-3-3s1.34-3 3-3 3 1.34 3 3-1.34 3-3 3zm3-10H5V5h10v4z\"/>");
							item.AddComponentParameter(48, "Color", Color.Primary);
							// The button is disabled while IsSubmit is set, which covers the
							// confirmation dialog and the save call.
							item.AddComponentParameter(49, "Disabled", gMessage.IsSubmit);
							item.AddComponentParameter(50, "Style", "max-width:200px;");
							item.AddComponentParameter(51, "FullWidth", true);
							item.AddAttribute(52, "ChildContent", (RenderFragment)(button =>
							{
								button.AddContent(53, ResourceBottom.Ok);
							}));
							item.CloseComponent();
						}));
						grid.CloseComponent();
					}));
					content.CloseComponent();
				}));
				card.CloseComponent();
			}));
			builder.CloseComponent();
		}

		private async Task OnSubmit()
		{
			await Task.Delay(1);
			// A second click while a submit is pending returns here, so at most one save sequence
			// runs at a time.
			if (gMessage.IsSubmit == true)
				return;
			gMessage.IsSubmit = true;
			StateHasChanged();
			// If the confirmation returns false, IsSubmit is cleared again so the button
			// re-enables.
			if (await CGeneral.MsgBox(GActions.Save, "") == false)
			{
				gMessage.IsSubmit = false;
				StateHasChanged();
				return;
			}
			await OnSaved(gInput, GApiType.SaveTermsOfService, string.Empty);
		}

		private async Task OnSaved(string obj, GApiType apiType, string Success)
		{
			await Task.Delay(1);
			gMessage.IsLoader = true;
			gMessage.IsSubmit = true;
			StateHasChanged();
			await Task.Delay(1);
			// On failure both flags are reset here; on success OnFill(true) clears them after
			// reloading the stored text.
			if (await CGeneral.SaveAll(obj, apiType, Success) == false)
			{
				gMessage.IsLoader = false;
				gMessage.IsSubmit = false;
				StateHasChanged();
				await Task.Delay(1);
				return;
			}
			await OnFill(true);
		}

		private async Task OnShowHtml()
		{
			await Task.Delay(1);
			// Step 1 becomes 2, and any other value, including 2, becomes 1.
			if (gMessage.Step == 1)
			{
				gMessage.Step = 2;
				StateHasChanged();
			}
			else
			{
				gMessage.Step = 1;
				StateHasChanged();
			}
		}


		protected override async Task OnAfterRenderAsync(bool FirstRender)
		{
			await Task.Delay(1);
			// Loading happens only on the first render, because StateHasChanged triggers later
			// renders that must not reload.
			if (FirstRender == true)
			{
				if (await CGeneral.UserFormPermission() == true)
				{
					await OnFill(false);
				}
				else
				{
					// Clearing IsViewForm makes BuildRenderTree stop after the loader, so a user
					// without permission sees no card.
					gMessage.IsLoader = false;
					gMessage.IsViewForm = false;
					StateHasChanged();
				}
			}
			base.OnAfterRender(FirstRender);
		}

		private async Task OnFill(bool Reload)
		{
			await Task.Delay(1);
			// Reload is false on the first load and true after a save.
			await CGeneral.GetInfo(Reload);
			// If SetInfo is null, gInput keeps its previous value, but the flags are still cleared
			// and the form is shown.
			if (CGeneral.SetInfo != null)
			{
				gInput = CGeneral.SetInfo.TermsOfService;
			}
			gMessage.IsSubmit = false;
			gMessage.IsLoader = false;
			gMessage.IsViewForm = true;
			StateHasChanged();
		}

	}
}
