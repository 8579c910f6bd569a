/*
 * Card header placed at the top of forms: a title, an optional small round link button wrapped in
 * a tooltip, and a close icon that links away. Its colors depend on the static MudThemes._IsTheme
 * flag, which is read each time the header renders. On initialization the component stores its
 * Reload method in CGeneral.HeaderFormRefrash, so other code can invoke that callback to re-render
 * the header. Because that slot holds a single callback, the most recently initialized header is
 * the one that gets refreshed.
 */
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Management.Layout;

#pragma warning disable
public class HeaderForm : ComponentBase
{
	/// <summary>
	/// Where the close icon links. When it is empty, CGeneral.DefaultUrl is used instead.
	/// </summary>
	[Parameter]
	public string PageClose { get; set; } = string.Empty;

	[Parameter]
	public string Title { get; set; } = string.Empty;

	/// <summary>
	/// Target of the link button. An empty value leaves out both the button and its tooltip, and
	/// only the title is shown.
	/// </summary>
	[Parameter]
	public string PageName { get; set; } = string.Empty;

	[Parameter]
	public string ButtonIcon { get; set; } = string.Empty;

	[Parameter]
	public Color ButtonIconColor { get; set; } = Color.Success;

	[Parameter]
	public string TooltipText { get; set; } = string.Empty;

	[Parameter]
	public Color TooltipColor { get; set; } = Color.Success;

	#region Render
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudCardHeader>(0);
		// When _IsTheme is true, text and background both come from the MudBlazor app bar palette
		// variables. Otherwise the text is a fixed light orange and the background comes from a
		// site CSS variable.
		string textColor = MudThemes._IsTheme ? "var(--mud-palette-appbar-text)" : Colors.DeepOrange.Lighten5.ToString();
		string backgroundColor = MudThemes._IsTheme ? "var(--mud-palette-appbar-background)" : "var(--dalvevel-header-background)";
		builder.AddComponentParameter(1, "Style", $"color:{textColor}; background:{backgroundColor};");
		#region HeaderContent
		builder.AddComponentParameter(2, "CardHeaderContent", (RenderFragment)(header =>
		{
			header.OpenComponent<MudText>(3);
			header.AddComponentParameter(4, "Typo", Typo.body1);
			header.AddComponentParameter(5, "ChildContent", (RenderFragment)(text =>
			{
				// The button is rendered only when a page name is given. The title span that
				// follows is rendered either way.
				if (PageName.Length != 0)
				{
					text.OpenComponent<MudTooltip>(6);
					text.AddComponentParameter(7, "Text", TooltipText);
					text.AddComponentParameter(8, "Color", TooltipColor);
					text.AddComponentParameter(9, "ChildContent", (RenderFragment)(tooltip =>
					{
						tooltip.OpenComponent<MudFab>(10);
						tooltip.AddComponentParameter(11, "IconColor", ButtonIconColor);
						tooltip.AddComponentParameter(12, "StartIcon", ButtonIcon);
						tooltip.AddComponentParameter(13, "DropShadow", false);
						tooltip.AddComponentParameter(14, "Href", PageName);
						tooltip.AddComponentParameter(15, "Size", Size.Small);
						tooltip.CloseComponent();
					}));
					text.CloseComponent();
				}
				text.OpenElement(16, "span");
				text.AddAttribute(17, "class", "mr-2");
				text.AddContent(18, Title);
				text.CloseElement();
			}));
			header.CloseComponent();
		}));
		#endregion
		#region HeaderActions
		builder.AddComponentParameter(19, "CardHeaderActions", (RenderFragment)(actions =>
		{
			actions.OpenComponent<MudIconButton>(20);
			actions.AddComponentParameter(21, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
			actions.AddComponentParameter(22, "Color", Color.Inherit);
			// For example, PageClose "/Users" links there, while an empty PageClose falls back to
			// CGeneral.DefaultUrl.
			actions.AddComponentParameter(23, "Href", PageClose.Length != 0 ? PageClose : CGeneral.DefaultUrl);
			actions.CloseComponent();
		}));
		#endregion
		builder.CloseComponent();
	}
	#endregion

	#region Events
	#region OnInitializedAsync
	protected override async Task OnInitializedAsync()
	{
		await Task.Delay(1);//---Delay Show Loading
		#region RecivedEvents
		// EventCallback.Factory binds the callback to this component as its receiver, so invoking
		// it runs Reload against this instance.
		CGeneral.HeaderFormRefrash = EventCallback.Factory.Create(this, Reload);
		#endregion
		StateHasChanged();
	}
	#endregion
	#region Reload
	/// <summary>
	/// Yields once, then asks for a re-render so the header picks up current shared values such as
	/// the theme flag.
	/// </summary>
	public async Task Reload()
	{
		await Task.Delay(1);//---Delay Show Loading
		StateHasChanged();
	}
	#endregion
	#endregion
}
#pragma warning restore
