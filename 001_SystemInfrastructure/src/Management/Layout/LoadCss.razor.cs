/*
 * Emits inline style blocks that shrink MudBlazor input, switch, table cell and avatar font sizes.
 * A base block is always written. IsCss then adds a second block with slightly smaller input and
 * switch sizes, or, when it is false, a block that pads table cells by 10px.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Management.Layout;

#pragma warning disable

public class LoadCss : ComponentBase
{
	/// <summary>
	/// Defaults to true, so a parent that sets nothing gets the tighter input sizes rather than the
	/// table padding.
	/// </summary>
	[Parameter]
	public bool IsCss { get; set; } = true;

	#region Render
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.AddMarkupContent(0, "<style>\r\n\t.mud-input {font-size: .87rem !important;}\r\n\t.mud-input-control > .mud-input-control-input-container > .mud-input-label-inputcontrol {font-size: .87rem !important;}\r\n\t.mud-switch .mud-switch-label-medium {font-size: .83rem !important;}\r\n\t.mud-switch .mud-switch-label-large {font-size: .83rem !important;}\r\n\t.mud-input-control.mud-field .mud-input-slot {min-height:15px!important;height:0px!important}\r\n\t.mud-table-cell {font-size: .83rem !important;}\r\n\t.mud-input-control.mud-input-control-margin-normal{ padding:0px;margin:0px; }\r\n\t.mud-avatar { font-size: .87rem !important; }\r\n</style>");
		// Both blocks use !important with the same selectors, so the later block wins where they
		// overlap. With IsCss true, for example, inputs end at .83rem instead of the base .87rem.
		if (IsCss)
		{
			builder.AddMarkupContent(1, "<style>\r\n\t\t.mud-input {font-size: .83rem !important;}\r\n\t\t.mud-input-control > .mud-input-control-input-container > .mud-input-label-inputcontrol {font-size: .8rem !important;}\r\n\t\t.mud-switch .mud-switch-label-medium {font-size: .81rem !important;}\r\n\t\t.mud-switch .mud-switch-label-large {font-size: .81rem !important;}\r\n\t\t.mud-input-control.mud-field .mud-input-slot {min-height:15px!important;height:0px!important}\r\n\t</style>");
		}
		else
		{
			builder.AddMarkupContent(2, "<style>\r\n\t\t.mud-table-cell {padding:10px!important;}\r\n\t</style>");
		}
	}
	#endregion
}
#pragma warning restore
