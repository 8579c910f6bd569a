/*
 * Shows one of two loading indicators depending on IsViewForm, and renders nothing when IsVisible
 * is false.
 */
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Management.Layout;

#pragma warning disable

public class Loading : ComponentBase
{
	[Parameter]
	public bool IsVisible { get; set; } = true;

	[Parameter]
	public bool IsViewForm { get; set; } = true;

	#region Render
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// With IsViewForm false, the full application loader markup is written, and it is styled
		// only through its CSS classes.
		if (!IsViewForm && IsVisible)
		{
			builder.AddMarkupContent(0, "<div class=\"dalvevel-app-loading\"><div class=\"logo-loading\"></div></div>");
		}
		// With IsViewForm true, an absolutely positioned dark overlay holds a progress circle.
		// Indeterminate is false, so any motion has to come from the logo-loading-form class.
		if (IsViewForm && IsVisible)
		{
			builder.OpenComponent<MudOverlay>(1);
			builder.AddComponentParameter(2, "Visible", IsVisible);
			builder.AddComponentParameter(3, "DarkBackground", true);
			builder.AddComponentParameter(4, "Absolute", true);
			builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(overlay =>
			{
				overlay.OpenComponent<MudProgressCircular>(6);
				overlay.AddComponentParameter(7, "Color", Color.Error);
				overlay.AddComponentParameter(8, "Indeterminate", false);
				overlay.AddComponentParameter(9, "Class", "logo-loading-form");
				overlay.CloseComponent();
			}));
			builder.CloseComponent();
		}
	}
	#endregion
}
#pragma warning restore
