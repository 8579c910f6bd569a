/*
 * Renders one level of the menu tree as a flat run of nav components with no wrapper element, so
 * it can sit directly inside a MudNavGroup. Each item with IsVisible true becomes a MudNavGroup
 * that holds a new MenuTree over its TreeItems. Recursion ends at items rendered as links or at an
 * empty TreeItems set.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using MudBlazor;

namespace Management.Layout
{
	public class MenuTree : ComponentBase
	{
		[Parameter] public int MenuId { get; set; }
		/// <summary>
		/// Defaults to an empty set, so the component renders nothing when the parent passes no
		/// list.
		/// </summary>
		[Parameter] public HashSet<GMenuTree> MenuList { get; set; } = [];

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// Only items with IsDisplay true are kept, and they are sorted by ascending RowNo.
			foreach (var item in MenuList.Where(P => P.IsDisplay == true).OrderBy(P => P.RowNo).ToArray())
			{
				if (item.IsVisible != true)
				{
					if (item.Icon.Length == 0)
					{
						builder.OpenComponent<MudNavLink>(0);
						builder.AddComponentParameter(1, "Match", NavLinkMatch.All);
						builder.AddComponentParameter(2, "Href", item.Href);
						builder.AddAttribute(3, "ChildContent", (RenderFragment)(link => link.AddContent(4, item.Text)));
						builder.CloseComponent();
					}
					else
					{
						builder.OpenComponent<MudNavLink>(5);
						builder.AddComponentParameter(6, "Match", NavLinkMatch.All);
						builder.AddComponentParameter(7, "Href", item.Href);
						// If the name is not a field of Icons.Material.Filled, GetField returns
						// null and the link renders without an icon.
						builder.AddComponentParameter(8, "Icon", typeof(Icons.Material.Filled).GetField(item.Icon)?.GetValue(null) as string);
						builder.AddAttribute(9, "ChildContent", (RenderFragment)(link => link.AddContent(10, item.Text)));
						builder.CloseComponent();
					}
				}
				else if (item.Icon.Length == 0)
				{
					builder.OpenComponent<MudNavGroup>(11);
					builder.AddComponentParameter(12, "Title", item.Text);
					builder.AddAttribute(13, "ChildContent", (RenderFragment)(group =>
					{
						// Each nested MenuTree is a separate component instance, so each level is
						// rendered and diffed on its own.
						group.OpenComponent<MenuTree>(14);
						group.AddComponentParameter(15, "MenuId", item.Id);
						group.AddComponentParameter(16, "MenuList", item.TreeItems);
						group.CloseComponent();
					}));
					builder.CloseComponent();
				}
				else
				{
					builder.OpenComponent<MudNavGroup>(17);
					builder.AddComponentParameter(18, "Title", item.Text);
					builder.AddComponentParameter(19, "Icon", typeof(Icons.Material.Filled).GetField(item.Icon)?.GetValue(null) as string);
					builder.AddAttribute(20, "ChildContent", (RenderFragment)(group =>
					{
						group.OpenComponent<MenuTree>(21);
						group.AddComponentParameter(22, "MenuId", item.Id);
						group.AddComponentParameter(23, "MenuList", item.TreeItems);
						group.CloseComponent();
					}));
					builder.CloseComponent();
				}
			}
		}
	}
}
