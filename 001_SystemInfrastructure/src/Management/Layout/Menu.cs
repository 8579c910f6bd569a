/*
 * Builds the side navigation drawer in code with RenderTreeBuilder: a fixed MudDrawer whose open
 * state is bound two ways to NavMenuOpen and which holds a MudNavMenu. Once CGeneral.SetInfo is
 * set, the menu shows the InfoBase brand and name, a divider, and then the displayed MenuAdminTree
 * roots. Each root becomes either a single MudNavLink or a MudNavGroup whose body is a MenuTree
 * fed with that root's TreeItems, so deeper levels are built by MenuTree recursion.
 */
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using MudBlazor;

namespace Management.Layout
{
	public class Menu : ComponentBase
	{
		/// <summary>
		/// The parent supplies this value, but the drawer's OpenChanged callback also overwrites
		/// it, so the drawer can change its own open state.
		/// </summary>
		[Parameter] public bool NavMenuOpen { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MudDrawer>(0);
			builder.AddComponentParameter(1, "Fixed", true);
			builder.AddComponentParameter(2, "ClipMode", DrawerClipMode.Always);
			builder.AddComponentParameter(3, "Elevation", 2);
			builder.AddComponentParameter(4, "PreserveOpenState", true);
			builder.AddComponentParameter(5, "Breakpoint", Breakpoint.Lg);
			builder.AddComponentParameter(6, "Open", NavMenuOpen);
			// The callback's receiver is this component, so invoking it re-renders the component,
			// and the new value goes back to the drawer as Open.
			builder.AddComponentParameter(7, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => NavMenuOpen = value));
			builder.AddAttribute(8, "ChildContent", (RenderFragment)(drawer =>
			{
				drawer.OpenComponent<MudNavMenu>(9);
				drawer.AddComponentParameter(10, "Class", "mud-width-full");
				drawer.AddComponentParameter(11, "Bordered", true);
				drawer.AddAttribute(12, "ChildContent", (RenderFragment)(nav =>
				{
					// Until SetInfo is available, only an empty nav menu is rendered.
					if (CGeneral.SetInfo != null)
					{
						nav.OpenComponent<MudText>(13);
						nav.AddComponentParameter(14, "Align", Align.Center);
						nav.AddComponentParameter(15, "Typo", Typo.h6);
						nav.AddComponentParameter(16, "Class", "px-4 mt-2");
						nav.AddAttribute(17, "ChildContent", (RenderFragment)(text => text.AddContent(18, CGeneral.SetInfo.InfoBase.Brand)));
						nav.CloseComponent();

						nav.OpenComponent<MudText>(20);
						nav.AddComponentParameter(21, "Align", Align.Center);
						nav.AddComponentParameter(22, "Typo", Typo.body2);
						nav.AddComponentParameter(23, "Class", "px-4 mud-text-secondary");
						nav.AddAttribute(24, "ChildContent", (RenderFragment)(text => text.AddContent(25, CGeneral.SetInfo.InfoBase.Name)));
						nav.CloseComponent();

						nav.OpenComponent<MudDivider>(27);
						nav.AddComponentParameter(28, "Class", "my-2");
						nav.CloseComponent();

						// Entries with IsDisplay false are dropped and the rest are sorted by
						// RowNo, so roots with RowNo 3, 1, 2 render in the order 1, 2, 3. Every
						// root reuses the same sequence numbers, which Blazor allows because they
						// mark source positions.
						foreach (var root in CGeneral.SetInfo.MenuAdminTree.Where(P => P.IsDisplay).OrderBy(P => P.RowNo).ToArray())
						{
							// A root whose IsVisible is anything but true becomes a plain link,
							// and only IsVisible true makes an expandable group.
							if (root.IsVisible != true)
							{
								if (root.Icon.Length == 0)
								{
									nav.OpenComponent<MudNavLink>(29);
									// NavLinkMatch.All highlights the link only when the URL
									// equals Href exactly.
									nav.AddComponentParameter(30, "Match", NavLinkMatch.All);
									nav.AddComponentParameter(31, "Href", root.Href);
									nav.AddAttribute(32, "ChildContent", (RenderFragment)(link => link.AddContent(33, root.Text)));
									nav.CloseComponent();
								}
								else
								{
									nav.OpenComponent<MudNavLink>(34);
									nav.AddComponentParameter(35, "Match", NavLinkMatch.All);
									nav.AddComponentParameter(36, "Href", root.Href);
									// Icon names a field of Icons.Material.Filled, and reflection
									// reads its string value. A name with no such field gives a
									// null icon.
									nav.AddComponentParameter(37, "Icon", typeof(Icons.Material.Filled).GetField(root.Icon)?.GetValue(null) as string);
									nav.AddAttribute(38, "ChildContent", (RenderFragment)(link => link.AddContent(39, root.Text)));
									nav.CloseComponent();
								}
							}
							else if (root.Icon.Length == 0)
							{
								nav.OpenComponent<MudNavGroup>(40);
								nav.AddComponentParameter(41, "Title", root.Text);
								nav.AddAttribute(42, "ChildContent", (RenderFragment)(group =>
								{
									// The group body applies the same link-or-group choice to this
									// root's children.
									group.OpenComponent<MenuTree>(43);
									group.AddComponentParameter(44, "MenuId", root.Id);
									group.AddComponentParameter(45, "MenuList", root.TreeItems);
									group.CloseComponent();
								}));
								nav.CloseComponent();
							}
							else
							{
								nav.OpenComponent<MudNavGroup>(46);
								nav.AddComponentParameter(47, "Title", root.Text);
								nav.AddComponentParameter(48, "Icon", typeof(Icons.Material.Filled).GetField(root.Icon)?.GetValue(null) as string);
								nav.AddAttribute(49, "ChildContent", (RenderFragment)(group =>
								{
									group.OpenComponent<MenuTree>(50);
									group.AddComponentParameter(51, "MenuId", root.Id);
									group.AddComponentParameter(52, "MenuList", root.TreeItems);
									group.CloseComponent();
								}));
								nav.CloseComponent();
							}
						}
					}
				}));
				drawer.CloseComponent();
			}));
			builder.CloseComponent();
		}
	}
}
