/*
 * Dialog that embeds a Google Maps view of a location in an iframe, with the given name as its
 * title. Nothing renders when Location is empty. The iframe size is taken directly from
 * LocationWidth and LocationHeight, which default to the full width and 200px.
 */
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Management.Layout;

#pragma warning disable

public class LocationMap : ComponentBase
{
	[Parameter]
	public string TitleName { get; set; } = string.Empty;

	[Parameter]
	public string Location { get; set; } = string.Empty;

	[Parameter]
	public string LocationZoom { get; set; } = "13";

	[Parameter]
	public string LocationWidth { get; set; } = "100%";

	[Parameter]
	public string LocationHeight { get; set; } = "200px";

	#region Render
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// Returning before the dialog is opened means the parent gets no dialog at all, not even
		// an empty one.
		if (Location.Length == 0)
		{
			return;
		}
		builder.OpenComponent<MudDialog>(0);
		#region Title
		builder.AddComponentParameter(1, "TitleContent", (RenderFragment)(title =>
		{
			title.OpenComponent<MudText>(2);
			title.AddComponentParameter(3, "Typo", Typo.body1);
			title.AddComponentParameter(4, "Class", "pr-8 mt-1");
			title.AddComponentParameter(5, "ChildContent", (RenderFragment)(text =>
			{
				text.AddContent(6, "  ");
				text.AddContent(7, " ");
				text.AddContent(8, TitleName);
			}));
			title.CloseComponent();
		}));
		#endregion
		#region Map
		builder.AddComponentParameter(9, "DialogContent", (RenderFragment)(content =>
		{
			// Location and zoom are URL-escaped so spaces or ampersands in an address cannot break
			// the query string. For example, "Main St & 5th" becomes Main%20St%20%26%205th. A null
			// zoom produces an empty z value.
			string mapUrl = "https://maps.google.com/maps?q=" + Uri.EscapeDataString(Location)
				+ "&t=&z=" + Uri.EscapeDataString(LocationZoom ?? string.Empty)
				+ "&ie=UTF8&iwloc=near&output=embed";
			content.OpenElement(10, "iframe");
			content.AddAttribute(11, "src", mapUrl);
			content.AddAttribute(12, "frameborder", "0");
			content.AddAttribute(13, "scrolling", "no");
			// Width and height go into the style attribute without escaping, so they must be valid
			// CSS lengths such as 100% or 200px.
			content.AddAttribute(14, "style", "width:" + LocationWidth + ";height:" + LocationHeight + "; border: 0");
			content.CloseElement();
		}));
		#endregion
		builder.CloseComponent();
	}
	#endregion
}
#pragma warning restore
