/*
 * Renders a settings form with eight text fields, each bound to one string property of a GApiWeb
 * model, and saves the model as JSON through CGeneral. On the first render, OnAfterRenderAsync
 * checks the user's form permission. It then either loads the stored values through OnFill or
 * hides the form. The form's submit runs OnSubmit, which asks for confirmation and passes the
 * serialized model to OnSaved. OnSaved calls CGeneral.SaveAll and, on success, reloads through
 * OnFill. All steps share the gMessage flags IsLoader, IsSubmit and IsViewForm, which drive the
 * loading overlay, the submit button and whether the form is drawn.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Management.Pages.Setting;
/// <summary>
/// Makes the component a routable page at this path, so navigation to it creates a fresh instance
/// with new gMessage and gInfoApiWeb objects.
/// </summary>
[Route("/Setting/InfoApiWeb")]
public class InfoApiWeb : ComponentBase
{
	/// <summary>
	/// Builds the markup in code. Each integer passed to the builder is a sequence number that
	/// Blazor's diffing uses to match frames between renders, so each must stay a unique constant
	/// at its position and must not be computed or reused.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder __builder)
	{
		// The loading component is always emitted, even when the form is hidden. It receives both
		// IsLoader and IsViewForm, so it can reflect the state when no permission was granted.
		__builder.OpenComponent<Management.Layout.Loading>(0);
		__builder.AddComponentParameter(1, "IsVisible", (object)gMessage.IsLoader);
		__builder.AddComponentParameter(2, "IsViewForm", (object)gMessage.IsViewForm);
		__builder.CloseComponent();
		// Until IsViewForm is true, the card and form are not rendered at all. Only OnFill sets it
		// to true, and the no-permission path in OnAfterRenderAsync sets it to false.
		if (!gMessage.IsViewForm)
		{
			return;
		}
		__builder.OpenComponent<MudCard>(3);
		__builder.AddAttribute(4, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder2)
		{
			__builder2.OpenComponent<Management.Layout.HeaderForm>(5);
			__builder2.AddComponentParameter(6, "Title", (object)ResourceLabel.ApiWebForm);
			__builder2.CloseComponent();
			__builder2.AddMarkupContent(7, "\r\n\t\t");
			__builder2.OpenComponent<MudCardContent>(8);
			__builder2.AddAttribute(9, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder3)
			{
				// The form's Model is the same gInfoApiWeb instance that OnFill writes into and
				// OnSubmit serializes, so edits and reloads all act on that one object.
				__builder3.OpenComponent<EditForm>(10);
				__builder3.AddComponentParameter(11, "Model", (object)gInfoApiWeb);
				// OnSubmit is wired to the form's OnSubmit rather than OnValidSubmit, so the
				// handler runs on every submit whatever the validation state. The parameterless
				// method is accepted through the factory's Func<Task> overload.
				__builder3.AddComponentParameter(12, "OnSubmit", EventCallback.Factory.Create<EditContext>(this, OnSubmit));
				// EditForm has no parameters with these names; they are captured as extra
				// attributes and rendered onto the form element to switch off browser validation
				// and autofill.
				__builder3.AddComponentParameter(13, "novalidate", (object)true);
				__builder3.AddComponentParameter(14, "autocomplete", (object)"off");
				__builder3.AddAttribute(15, "ChildContent", (RenderFragment<EditContext>)((EditContext context) => delegate(RenderTreeBuilder __builder4)
				{
					// Adds data-annotation validation for gInfoApiWeb to the form's EditContext,
					// so any annotations on GApiWeb show in the fields.
					__builder4.OpenComponent<DataAnnotationsValidator>(16);
					__builder4.CloseComponent();
					__builder4.AddMarkupContent(17, "\r\n\t\t\t\t");
					// Each field item below spans 12 columns at xs and sm, 6 at md and 4 at lg.
					// That gives one field per row on small screens, two on medium and three on
					// large.
					__builder4.OpenComponent<MudGrid>(18);
					__builder4.AddComponentParameter(19, "Spacing", (object)1);
					__builder4.AddAttribute(20, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder5)
					{
						__builder5.OpenComponent<MudItem>(21);
						__builder5.AddComponentParameter(22, "xs", (object)12);
						__builder5.AddComponentParameter(23, "sm", (object)12);
						__builder5.AddComponentParameter(24, "md", (object)6);
						__builder5.AddComponentParameter(25, "lg", (object)4);
						__builder5.AddAttribute(26, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder6)
						{
							__builder6.OpenComponent<MudTextField<string>>(27);
							// Only this field gets an id. OnFill later passes the same string,
							// "ApiWeb_" + "CryptoCompare", to CGeneral.SetFocus, so renaming
							// InputProperty or this suffix must keep both sides equal.
							__builder6.AddComponentParameter(28, "id", (object)(InputProperty + "CryptoCompare"));
							__builder6.AddComponentParameter(29, "Label", (object)ResourceLabel.Api_CryptoCompare);
							// AutoFocus only applies when the field is first rendered; focus after
							// a reload comes from the SetFocus call in OnFill.
							__builder6.AddComponentParameter(30, "AutoFocus", (object)true);
							__builder6.AddComponentParameter(31, "Variant", (object)MudThemes._Variant);
							__builder6.AddComponentParameter(32, "Margin", (object)MudThemes._Margin);
							__builder6.AddComponentParameter(33, "FullWidth", (object)true);
							// Forces left-to-right text in the input whatever the page direction,
							// since these values are typed as plain strings.
							__builder6.AddComponentParameter(34, "Class", (object)"direction-ltr");
							__builder6.AddComponentParameter(35, "Value", (object)gInfoApiWeb.CryptoCompare);
							// Writing back into gInfoApiWeb keeps the model as the single source
							// of truth for binding. Because the callback is created with this as
							// receiver, the page re-renders after each change. The other seven
							// fields follow the same pattern for their own properties.
							__builder6.AddComponentParameter(36, "ValueChanged", EventCallback.Factory.Create<string>(this, (Action<string>)delegate(string __value)
							{
								gInfoApiWeb.CryptoCompare = __value;
							}));
							__builder6.CloseComponent();
						});
						__builder5.CloseComponent();
						__builder5.AddMarkupContent(37, "\r\n\t\t\t\t\t");
						__builder5.OpenComponent<MudItem>(38);
						__builder5.AddComponentParameter(39, "xs", (object)12);
						__builder5.AddComponentParameter(40, "sm", (object)12);
						__builder5.AddComponentParameter(41, "md", (object)6);
						__builder5.AddComponentParameter(42, "lg", (object)4);
						__builder5.AddAttribute(43, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder6)
						{
							__builder6.OpenComponent<MudTextField<string>>(44);
							__builder6.AddComponentParameter(45, "Label", (object)ResourceLabel.Api_Tgju);
							__builder6.AddComponentParameter(46, "Variant", (object)MudThemes._Variant);
							__builder6.AddComponentParameter(47, "Margin", (object)MudThemes._Margin);
							__builder6.AddComponentParameter(48, "FullWidth", (object)true);
							__builder6.AddComponentParameter(49, "Class", (object)"direction-ltr");
							__builder6.AddComponentParameter(50, "Value", (object)gInfoApiWeb.TgjuService);
							__builder6.AddComponentParameter(51, "ValueChanged", EventCallback.Factory.Create<string>(this, (Action<string>)delegate(string __value)
							{
								gInfoApiWeb.TgjuService = __value;
							}));
							__builder6.CloseComponent();
						});
						__builder5.CloseComponent();
						__builder5.AddMarkupContent(52, "\r\n\r\n\t\t\t\t\t");
						__builder5.OpenComponent<MudItem>(53);
						__builder5.AddComponentParameter(54, "xs", (object)12);
						__builder5.AddComponentParameter(55, "sm", (object)12);
						__builder5.AddComponentParameter(56, "md", (object)6);
						__builder5.AddComponentParameter(57, "lg", (object)4);
						__builder5.AddAttribute(58, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder6)
						{
							__builder6.OpenComponent<MudTextField<string>>(59);
							__builder6.AddComponentParameter(60, "Label", (object)ResourceLabel.Api_Wallex);
							__builder6.AddComponentParameter(61, "Variant", (object)MudThemes._Variant);
							__builder6.AddComponentParameter(62, "Margin", (object)MudThemes._Margin);
							__builder6.AddComponentParameter(63, "FullWidth", (object)true);
							__builder6.AddComponentParameter(64, "Class", (object)"direction-ltr");
							__builder6.AddComponentParameter(65, "Value", (object)gInfoApiWeb.WallexService);
							__builder6.AddComponentParameter(66, "ValueChanged", EventCallback.Factory.Create<string>(this, (Action<string>)delegate(string __value)
							{
								gInfoApiWeb.WallexService = __value;
							}));
							__builder6.CloseComponent();
						});
						__builder5.CloseComponent();
						__builder5.AddMarkupContent(67, "\r\n\t\t\t\t\t");
						__builder5.OpenComponent<MudItem>(68);
						__builder5.AddComponentParameter(69, "xs", (object)12);
						__builder5.AddComponentParameter(70, "sm", (object)12);
						__builder5.AddComponentParameter(71, "md", (object)6);
						__builder5.AddComponentParameter(72, "lg", (object)4);
						__builder5.AddAttribute(73, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder6)
						{
							__builder6.OpenComponent<MudTextField<string>>(74);
							__builder6.AddComponentParameter(75, "Label", (object)ResourceLabel.Api_OKEX);
							__builder6.AddComponentParameter(76, "Variant", (object)MudThemes._Variant);
							__builder6.AddComponentParameter(77, "Margin", (object)MudThemes._Margin);
							__builder6.AddComponentParameter(78, "FullWidth", (object)true);
							__builder6.AddComponentParameter(79, "Class", (object)"direction-ltr");
							__builder6.AddComponentParameter(80, "Value", (object)gInfoApiWeb.OKEXService);
							__builder6.AddComponentParameter(81, "ValueChanged", EventCallback.Factory.Create<string>(this, (Action<string>)delegate(string __value)
							{
								gInfoApiWeb.OKEXService = __value;
							}));
							__builder6.CloseComponent();
						});
						__builder5.CloseComponent();
						__builder5.AddMarkupContent(82, "\r\n\r\n\t\t\t\t\t");
						__builder5.OpenComponent<MudItem>(83);
						__builder5.AddComponentParameter(84, "xs", (object)12);
						__builder5.AddComponentParameter(85, "sm", (object)12);
						__builder5.AddComponentParameter(86, "md", (object)6);
						__builder5.AddComponentParameter(87, "lg", (object)4);
						__builder5.AddAttribute(88, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder6)
						{
							__builder6.OpenComponent<MudTextField<string>>(89);
							__builder6.AddComponentParameter(90, "Label", (object)ResourceLabel.Api_Tetherland);
							__builder6.AddComponentParameter(91, "Variant", (object)MudThemes._Variant);
							__builder6.AddComponentParameter(92, "Margin", (object)MudThemes._Margin);
							__builder6.AddComponentParameter(93, "FullWidth", (object)true);
							__builder6.AddComponentParameter(94, "Class", (object)"direction-ltr");
							__builder6.AddComponentParameter(95, "Value", (object)gInfoApiWeb.TetherlandService);
							__builder6.AddComponentParameter(96, "ValueChanged", EventCallback.Factory.Create<string>(this, (Action<string>)delegate(string __value)
							{
								gInfoApiWeb.TetherlandService = __value;
							}));
							__builder6.CloseComponent();
						});
						__builder5.CloseComponent();
						__builder5.AddMarkupContent(97, "\r\n\t\t\t\t\t");
						__builder5.OpenComponent<MudItem>(98);
						__builder5.AddComponentParameter(99, "xs", (object)12);
						__builder5.AddComponentParameter(100, "sm", (object)12);
						__builder5.AddComponentParameter(101, "md", (object)6);
						__builder5.AddComponentParameter(102, "lg", (object)4);
						__builder5.AddAttribute(103, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder6)
						{
							__builder6.OpenComponent<MudTextField<string>>(104);
							__builder6.AddComponentParameter(105, "Label", (object)ResourceLabel.Api_Tax);
							__builder6.AddComponentParameter(106, "Variant", (object)MudThemes._Variant);
							__builder6.AddComponentParameter(107, "Margin", (object)MudThemes._Margin);
							__builder6.AddComponentParameter(108, "FullWidth", (object)true);
							__builder6.AddComponentParameter(109, "Class", (object)"direction-ltr");
							__builder6.AddComponentParameter(110, "Value", (object)gInfoApiWeb.TaxApi);
							__builder6.AddComponentParameter(111, "ValueChanged", EventCallback.Factory.Create<string>(this, (Action<string>)delegate(string __value)
							{
								gInfoApiWeb.TaxApi = __value;
							}));
							__builder6.CloseComponent();
						});
						__builder5.CloseComponent();
						__builder5.AddMarkupContent(112, "\r\n\r\n\t\t\t\t\t");
						__builder5.OpenComponent<MudItem>(113);
						__builder5.AddComponentParameter(114, "xs", (object)12);
						__builder5.AddComponentParameter(115, "sm", (object)12);
						__builder5.AddComponentParameter(116, "md", (object)6);
						__builder5.AddComponentParameter(117, "lg", (object)4);
						__builder5.AddAttribute(118, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder6)
						{
							__builder6.OpenComponent<MudTextField<string>>(119);
							__builder6.AddComponentParameter(120, "Label", (object)ResourceLabel.Api_ClientIP);
							__builder6.AddComponentParameter(121, "Variant", (object)MudThemes._Variant);
							__builder6.AddComponentParameter(122, "Margin", (object)MudThemes._Margin);
							__builder6.AddComponentParameter(123, "FullWidth", (object)true);
							__builder6.AddComponentParameter(124, "Class", (object)"direction-ltr");
							__builder6.AddComponentParameter(125, "Value", (object)gInfoApiWeb.ClientIP);
							__builder6.AddComponentParameter(126, "ValueChanged", EventCallback.Factory.Create<string>(this, (Action<string>)delegate(string __value)
							{
								gInfoApiWeb.ClientIP = __value;
							}));
							__builder6.CloseComponent();
						});
						__builder5.CloseComponent();
						__builder5.AddMarkupContent(127, "\r\n\t\t\t\t\t");
						__builder5.OpenComponent<MudItem>(128);
						__builder5.AddComponentParameter(129, "xs", (object)12);
						__builder5.AddComponentParameter(130, "sm", (object)12);
						__builder5.AddComponentParameter(131, "md", (object)6);
						__builder5.AddComponentParameter(132, "lg", (object)4);
						__builder5.AddAttribute(133, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder6)
						{
							__builder6.OpenComponent<MudTextField<string>>(134);
							__builder6.AddComponentParameter(135, "Label", (object)ResourceLabel.Api_ClientLocation);
							__builder6.AddComponentParameter(136, "Variant", (object)MudThemes._Variant);
							__builder6.AddComponentParameter(137, "Margin", (object)MudThemes._Margin);
							__builder6.AddComponentParameter(138, "FullWidth", (object)true);
							__builder6.AddComponentParameter(139, "Class", (object)"direction-ltr");
							__builder6.AddComponentParameter(140, "Value", (object)gInfoApiWeb.ClientLocation);
							__builder6.AddComponentParameter(141, "ValueChanged", EventCallback.Factory.Create<string>(this, (Action<string>)delegate(string __value)
							{
								gInfoApiWeb.ClientLocation = __value;
							}));
							__builder6.CloseComponent();
						});
						__builder5.CloseComponent();
						__builder5.AddMarkupContent(142, "\r\n\t\t\t\t\t");
						// Empty spacer after the eighth field. At lg the eight fields plus this
						// 4-column item fill three rows of three. At md the fields take four rows
						// of two, and this item's 12 columns take a row of its own. The pa-0 class
						// removes its padding.
						__builder5.OpenComponent<MudItem>(143);
						__builder5.AddComponentParameter(144, "xs", (object)12);
						__builder5.AddComponentParameter(145, "sm", (object)12);
						__builder5.AddComponentParameter(146, "md", (object)12);
						__builder5.AddComponentParameter(147, "lg", (object)4);
						__builder5.AddComponentParameter(148, "Class", (object)"pa-0");
						__builder5.CloseComponent();
						__builder5.AddMarkupContent(149, "\r\n\t\t\t\t\t");
						__builder5.OpenComponent<MudItem>(150);
						__builder5.AddComponentParameter(151, "xs", (object)12);
						__builder5.AddAttribute(152, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder6)
						{
							__builder6.OpenComponent<MudDivider>(153);
							__builder6.CloseComponent();
						});
						__builder5.CloseComponent();
						__builder5.AddMarkupContent(154, "\r\n\t\t\t\t\t");
						// The full-width item with justify-center centres the submit button, which
						// is capped at 200px wide.
						__builder5.OpenComponent<MudItem>(155);
						__builder5.AddComponentParameter(156, "xs", (object)12);
						__builder5.AddComponentParameter(157, "Class", (object)"d-flex justify-center");
						__builder5.AddAttribute(158, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder6)
						{
							__builder6.OpenComponent<MudButton>(159);
							// A submit-type button triggers the EditForm's submit, which raises
							// the OnSubmit handler rather than any click handler here.
							__builder6.AddComponentParameter(160, "ButtonType", (object)ButtonType.Submit);
							__builder6.AddComponentParameter(161, "Variant", (object)MudThemes._VariantButton);
							__builder6.AddComponentParameter(162, "StartIcon", (object)"<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17 3H5c-1.11 0-2 .9-2 2v14c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2V7l-4-4zm-5 16c-1.66 0-3-1.34-3-3s1.34-3 3-3 3 1.34 3 3-1.34 3-3 3zm3-10H5V5h10v4z\"/>");
							__builder6.AddComponentParameter(163, "Color", (object)Color.Primary);
							// The button is disabled while IsSubmit is true. This works together
							// with the IsSubmit check in OnSubmit to stop a second save starting
							// while one is pending.
							__builder6.AddComponentParameter(164, "Disabled", (object)gMessage.IsSubmit);
							__builder6.AddComponentParameter(165, "Style", (object)"max-width:200px;");
							__builder6.AddComponentParameter(166, "FullWidth", (object)true);
							__builder6.AddAttribute(167, "ChildContent", (RenderFragment)delegate(RenderTreeBuilder __builder7)
							{
								__builder7.AddContent(168, (object)ResourceBottom.Ok);
							});
							__builder6.CloseComponent();
						});
						__builder5.CloseComponent();
					});
					__builder4.CloseComponent();
				}));
				__builder3.CloseComponent();
			});
			__builder2.CloseComponent();
		});
		__builder.CloseComponent();
	}

	/// <summary>
	/// Guards against re-entry with IsSubmit, asks CGeneral.MsgBox for confirmation and only then
	/// serializes and saves. Cancelling clears the flag again.
	/// </summary>
	private async Task OnSubmit()
	{
		// Awaiting a short delay first makes the rest of the handler run as a continuation, after
		// the current event dispatch has returned.
		await Task.Delay(1);
		// A second submit while IsSubmit is still set does nothing, because the whole body is
		// skipped.
		if (!gMessage.IsSubmit)
		{
			gMessage.IsSubmit = true;
			// Re-renders right away so the button shows as disabled while the confirmation is
			// awaited.
			StateHasChanged();
			if (!await CGeneral.MsgBox(GActions.Changed, ""))
			{
				// On a false answer the flag is cleared and the page re-rendered, making the
				// button usable again. Nothing is sent.
				gMessage.IsSubmit = false;
				StateHasChanged();
			}
			else
			{
				// The whole model is serialized with default JsonSerializer options, using
				// property names as they are declared. An empty string is passed as the Success
				// argument.
				await OnSaved(JsonSerializer.Serialize(gInfoApiWeb), GApiType.ApiWeb, string.Empty);
			}
		}
	}

	/// <summary>
	/// Shows the loader, calls CGeneral.SaveAll with the JSON, the API type and the Success text,
	/// and then takes one of two paths. On true it reloads through OnFill(true), which clears both
	/// flags itself. On false it clears IsLoader and IsSubmit here.
	/// </summary>
	private async Task OnSaved(string obj, GApiType apiType, string Success)
	{
		await Task.Delay(1);
		gMessage.IsLoader = true;
		gMessage.IsSubmit = true;
		// The render and the following one-millisecond await give the page a chance to show the
		// loader and the disabled button before SaveAll starts.
		StateHasChanged();
		await Task.Delay(1);
		if ((await CGeneral.SaveAll(obj, apiType, Success)))
		{
			// Returning here skips the flag reset below, because OnFill already sets IsSubmit and
			// IsLoader to false and shows the form.
			await OnFill(true);
			return;
		}
		// Reached only when SaveAll returns false. The values the user typed stay in gInfoApiWeb,
		// so they can be corrected and submitted again.
		gMessage.IsLoader = false;
		gMessage.IsSubmit = false;
		StateHasChanged();
		await Task.Delay(1);
	}

	/// <summary>
	/// Loading starts after the first render rather than in OnInitializedAsync, so the first paint
	/// shows only what the initial gMessage state allows. Later renders only pass through to the
	/// base call.
	/// </summary>
	protected override async Task OnAfterRenderAsync(bool FirstRender)
	{
		await Task.Delay(1);
		if (FirstRender)
		{
			// Without permission the loader is turned off and IsViewForm is set to false, so
			// BuildRenderTree stops after the loading component. With permission the data loads
			// without forcing a reload.
			if (await CGeneral.UserFormPermission())
			{
				await OnFill(Reload: false);
			}
			else
			{
				gMessage.IsLoader = false;
				gMessage.IsViewForm = false;
				StateHasChanged();
			}
		}
		// Calls the synchronous base OnAfterRender with the same flag.
		base.OnAfterRender(FirstRender);
	}

	/// <summary>
	/// Has CGeneral.GetInfo load the settings, passing Reload through: false on first load, true
	/// after a save. It copies the eight ApiWeb values field by field into the existing gInfoApiWeb
	/// and then shows the form.
	/// </summary>
	private async Task OnFill(bool Reload)
	{
		await Task.Delay(1);
		await CGeneral.GetInfo(Reload);
		// When SetInfo is null the copy is skipped, and the form still opens with whatever
		// gInfoApiWeb already holds. On first load that is a freshly constructed GApiWeb.
		if (CGeneral.SetInfo != null)
		{
			// Values are copied one by one rather than replacing gInfoApiWeb, so the EditForm
			// keeps the same Model instance. Reads of ApiWeb assume SetInfo.ApiWeb is non-null.
			GApiWeb ApiWeb = CGeneral.SetInfo.ApiWeb;
			gInfoApiWeb.CryptoCompare = ApiWeb.CryptoCompare;
			gInfoApiWeb.TgjuService = ApiWeb.TgjuService;
			gInfoApiWeb.WallexService = ApiWeb.WallexService;
			gInfoApiWeb.OKEXService = ApiWeb.OKEXService;
			gInfoApiWeb.TetherlandService = ApiWeb.TetherlandService;
			gInfoApiWeb.TaxApi = ApiWeb.TaxApi;
			gInfoApiWeb.ClientIP = ApiWeb.ClientIP;
			gInfoApiWeb.ClientLocation = ApiWeb.ClientLocation;
		}

		// These flags are reset in every case, so both the first load and the post-save reload end
		// with an enabled button, no loader and a visible form.
		gMessage.IsSubmit = false;
		gMessage.IsLoader = false;
		gMessage.IsViewForm = true;
		StateHasChanged();
		// Runs after StateHasChanged so the field with this id can exist in the page before
		// CGeneral.SetFocus is asked to focus it.
		await CGeneral.SetFocus(InputProperty + "CryptoCompare");
	}

	/// <summary>
	/// Prefix for element ids on this page. It is combined with a field suffix both in the render
	/// and in the focus call.
	/// </summary>
	private string InputProperty = "ApiWeb_";

	/// <summary>
	/// Per-instance UI state that is read during rendering and changed by every async step. The
	/// four methods coordinate only through these flags.
	/// </summary>
	private GMessage gMessage = new GMessage();

	/// <summary>
	/// The bound form model. It is filled by OnFill, changed by the fields' ValueChanged callbacks,
	/// and serialized whole by OnSubmit.
	/// </summary>
	private GApiWeb gInfoApiWeb = new GApiWeb();
}
