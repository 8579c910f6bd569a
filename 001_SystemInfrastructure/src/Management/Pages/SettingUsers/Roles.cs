/*
 * Blazor page at /SettingUsers/Roles that shows user roles in a filterable MudBlazor table beside
 * a form for creating or editing one role, including which admin and client menu nodes it grants.
 * After the first render a permission check gates OnFill, which loads shared data through
 * CGeneral, prepares both menu trees and clears the form. A row's edit button copies that row into
 * the form and re-marks the trees from its pipe-separated menu ids. Submitting validates the
 * fields, joins the selected menu ids, asks for confirmation and sends a serialized GData through
 * OnSaved, which reloads everything on success; deleting takes the same save path. The gMessage
 * flags and the single gUsersRoles model are the state shared between the handlers and the
 * hand-written render methods.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Management.Pages.SettingUsers
{
	[Route("/SettingUsers/Roles")]
	public class Roles : ComponentBase
	{
		#region Settings
		/// <summary>
		/// Prefix joined with nameof of a gUsersRoles property to build each input's id, for
		/// example "UsersRoles_Name"; RenderForm assigns these ids and SetFocus targets them, so
		/// both sides must use this one field.
		/// </summary>
		string InputProperty = "UsersRoles_";
		/// <summary>
		/// Page flags: IsEdit locks the Id field and picks Edit over New, IsSubmit disables the
		/// submit button and blocks re-entry, IsLoader and IsViewForm drive the Loading component,
		/// and Search holds the table filter text.
		/// </summary>
		GMessage gMessage = new GMessage();
		/// <summary>
		/// One reused form model bound two-way by RenderForm; OnRowEdit overwrites it and OnFill
		/// resets it to Id 0 and empty strings.
		/// </summary>
		TableUsersRoles gUsersRoles = new TableUsersRoles();
		/// <summary>
		/// Assigned from CGeneral.SetInfo.UsersRoles in OnFill; it feeds the table and the
		/// duplicate Id and Name checks in OnSubmit.
		/// </summary>
		HashSet<TableUsersRoles> gUsersRolesList = new HashSet<TableUsersRoles>();
		HashSet<GMenuTree> gMenuAdmin { get; set; } = new HashSet<GMenuTree>();
		/// <summary>
		/// Selected sets are replaced wholesale by the RenderMenuTree callbacks, and OnSubmit reads
		/// them to build the MenuAdmin and MenuClient strings.
		/// </summary>
		HashSet<GMenuTree> gMenuAdminSelect { get; set; } = new HashSet<GMenuTree>();
		HashSet<GMenuTree> gMenuClient { get; set; } = new HashSet<GMenuTree>();
		HashSet<GMenuTree> gMenuClientSelect { get; set; } = new HashSet<GMenuTree>();
		#endregion

		#region Component Property
		/// <summary>
		/// Adapts OnFilters to the Func&lt;TableUsersRoles, bool&gt; that MudTable expects,
		/// supplying the current search text on each call.
		/// </summary>
		bool OnFilterFunc(TableUsersRoles element)
		{
			return OnFilters(element, gMessage.Search);
		}
		/// <summary>
		/// Returns true when the text is blank, otherwise when it occurs in Name, NameFa or the
		/// Id's decimal text. string.Contains is ordinal and case-sensitive, so because OnSubmit
		/// upper-cases Name, searching "admin" does not match a Name of "ADMIN". Searching "1"
		/// matches Ids 1, 10 and 12.
		/// </summary>
		bool OnFilters(TableUsersRoles element, string searchString)
		{
			if (string.IsNullOrWhiteSpace(searchString))
			{
				return true;
			}

			if (element.Name!.Contains(searchString))
			{
				return true;
			}

			if (element.NameFa!.Contains(searchString))
			{
				return true;
			}

			if (element.Id.ToString()!.Contains(searchString))
			{
				return true;
			}

			return false;
		}
		#endregion

		#region Component Action
		/// <summary>
		/// Receives the row's values rather than the row object, so typing in the form does not
		/// change the table row until a save reloads the list. An Id of 0 puts the form in New mode
		/// and any other value in Edit mode.
		/// </summary>
		async Task OnRowEdit(int _ID, string _Name, string _NameFa, string _MenuAdmin, string _MenuClient)
		{
			// Awaiting a short delay makes the method yield before it touches state; the same
			// pattern opens the other handlers.
			await Task.Delay(1);

			gMessage.IsEdit = _ID == 0 ? false : true;
			gUsersRoles.Id = _ID;
			gUsersRoles.Name = _Name;
			gUsersRoles.NameFa = _NameFa;

			// Both selection sets are emptied before the trees are re-marked, so nothing stays
			// selected from the previously edited role.
			gMenuAdminSelect.Clear();
			gMenuClientSelect.Clear();

			#region Admin
			if (_MenuAdmin.Length > 0)
			{
				// Turns a stored string such as "7|3|12" into the set {3, 7, 12}. int.Parse throws
				// on any empty or non-numeric piece, and the OrderBy has no effect once the values
				// are in a HashSet. An empty string is skipped by the Length check.
				var Admin = new HashSet<int>(_MenuAdmin.Split("|").Select(P => int.Parse(P)).OrderBy(P => P));
				foreach (var _tree in gMenuAdmin)
				{
					CGeneral.Tree(_tree, false, Admin);
				}
			}
			#endregion

			#region Client
			if (_MenuClient.Length > 0)
			{
				var Client = new HashSet<int>(_MenuClient.Split("|").Select(P => int.Parse(P)).OrderBy(P => P));
				foreach (var _tree in gMenuClient)
				{
					CGeneral.Tree(_tree, false, Client);
				}
			}
			#endregion

			// Rendering first applies the new IsEdit state to the Id field's Disabled parameter.
			// In edit mode that field is disabled, so focus goes to Name instead.
			StateHasChanged();

			if (gMessage.IsEdit)
			{
				await CGeneral.SetFocus(InputProperty + nameof(gUsersRoles.Name));
			}
			else
			{
				await CGeneral.SetFocus(InputProperty + nameof(gUsersRoles.Id));
			}
		}
		/// <summary>
		/// Validates in a fixed order, stopping and focusing the first failing field: Id nonzero,
		/// Id at most 99, Id unused when creating, Name not empty, upper-cased Name not held by
		/// another Id, and NameFa not empty. For example, editing Id 4 to the name "admin" fails
		/// when Id 3 already has "ADMIN".
		/// </summary>
		async Task OnSubmit()
		{
			await Task.Delay(1);

			// Ignores a second submit while a confirmation or save is already in progress.
			if (gMessage.IsSubmit)
			{
				return;
			}

			// Clearing both menu strings first means an early return leaves them empty; they are
			// filled only after every check passes.
			gUsersRoles.MenuClient = string.Empty;
			gUsersRoles.MenuAdmin = string.Empty;

			if (gUsersRoles.Id == 0)
			{
				await CGeneral.SetFocus(InputProperty + nameof(gUsersRoles.Id));
				return;
			}

			// Matches the two-digit MaxLength on the Id field. The message template has its "@@"
			// replaced by the limit and its "##" by the field label.
			if (gUsersRoles.Id > 99)
			{
				CGeneral.OnSnackbar(ResourceMessage.AlertNumberFieldLen.Replace("@@", "99").Replace("##", ResourceLabel.Id), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + nameof(gUsersRoles.Id));
				return;
			}

			// The duplicate Id check applies only to new roles, because an edited role keeps its
			// Id and would otherwise always match itself.
			if (!gMessage.IsEdit && gUsersRolesList.Any(P => P.Id == gUsersRoles.Id))
			{
				CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Id), Severity.Warning);
				await Task.Delay(1);
				await CGeneral.SetFocus(InputProperty + nameof(gUsersRoles.Id));
				return;
			}

			if (gUsersRoles.Name.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + nameof(gUsersRoles.Name));
				return;
			}

			gUsersRoles.Name = gUsersRoles.Name.ToUpper();

			// Excluding the same Id lets an edited role keep its own name while still rejecting a
			// name owned by any other role.
			if (gUsersRolesList.Any(P => P.Name == gUsersRoles.Name && P.Id != gUsersRoles.Id))
			{
				CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", gUsersRoles.Name), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + nameof(gUsersRoles.Name));
				return;
			}

			if (gUsersRoles.NameFa.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + nameof(gUsersRoles.NameFa));
				return;
			}

			// Produces the format that OnRowEdit parses back. Selected nodes with Ids 2 and 5 give
			// "2|5", and an empty selection gives an empty string.
			gUsersRoles.MenuAdmin = string.Join("|", gMenuAdminSelect.Select(x => x.Id));
			gUsersRoles.MenuClient = string.Join("|", gMenuClientSelect.Select(x => x.Id));

			// IsSubmit is set before the confirmation dialog so the button stays disabled while it
			// is open; a cancel clears the flag again.
			gMessage.IsSubmit = true;
			StateHasChanged();

			if (!await CGeneral.MsgBox(gMessage.IsEdit ? GActions.Edit : GActions.New, string.Empty))
			{
				gMessage.IsSubmit = false;
				StateHasChanged();
				return;
			}

			GData _data = new GData();
			_data.Actions = gMessage.IsEdit ? GActions.Edit : GActions.New;
			// The role is serialized to JSON, wrapped in GData with its action, and the wrapper is
			// serialized again. Passing null options selects the System.Text.Json defaults.
			_data.Data = JsonSerializer.Serialize(gUsersRoles, (JsonSerializerOptions?)null);

			await OnSaved(JsonSerializer.Serialize(_data, (JsonSerializerOptions?)null), GApiType.Roles, string.Empty);
		}
		/// <summary>
		/// Shows the loader and locks the submit button, then calls CGeneral.SaveAll. On failure it
		/// restores both flags and keeps the form contents for correction. On success OnFill(true)
		/// reloads the data and resets the form. The Success argument is passed through unchanged.
		/// </summary>
		async Task OnSaved(string obj, GApiType apiType, string Success)
		{
			await Task.Delay(1);
			gMessage.IsLoader = true;
			gMessage.IsSubmit = true;
			StateHasChanged();
			await Task.Delay(1);

			if (!await CGeneral.SaveAll(obj, apiType, Success))
			{
				gMessage.IsLoader = false;
				gMessage.IsSubmit = false;
				StateHasChanged();
				await Task.Delay(1);
				return;
			}

			await OnFill(true);
		}
		/// <summary>
		/// Asks for confirmation using the row's name, then sends a Delete action with the list
		/// entry whose Id matches. If no entry matches, FirstOrDefault yields null, which
		/// serializes as JSON null. Unlike OnSubmit, it does not consult IsSubmit.
		/// </summary>
		async Task OnRemove(int _Id, string _Name)
		{
			if (!await CGeneral.MsgBox(GActions.Delete, _Name))
			{
				return;
			}

			GData _data = new GData();
			_data.Actions = GActions.Delete;
			_data.Data = JsonSerializer.Serialize(gUsersRolesList.FirstOrDefault(P => P.Id == _Id), (JsonSerializerOptions?)null);

			await OnSaved(JsonSerializer.Serialize(_data, (JsonSerializerOptions?)null), GApiType.Roles, string.Empty);
		}
		#endregion

		#region Component Event
		/// <summary>
		/// Work is done only on the first render: with permission the page loads its data, without
		/// it the loader and form are hidden. Later renders only reach the base call.
		/// </summary>
		protected override async Task OnAfterRenderAsync(bool FirstRender)
		{
			await Task.Delay(1);

			if (FirstRender)
			{
				if (await CGeneral.UserFormPermission())
				{
					await OnFill(false);
				}
				else
				{
					gMessage.IsLoader = false;
					gMessage.IsViewForm = false;
					StateHasChanged();
				}
			}

			base.OnAfterRender(FirstRender);
		}
		#endregion

		#region Component Function
		/// <summary>
		/// Reload is true after a save and false on first load and on the form's close button; it
		/// is passed straight to CGeneral.GetInfo. The trees and role list are taken by reference
		/// from SetInfo, and each root is passed to CGeneral.Tree with an empty id set. When
		/// SetInfo is null the previous lists stay in place, but the form is still reset and shown.
		/// </summary>
		async Task OnFill(bool Reload)
		{
			await Task.Delay(1);

			await CGeneral.GetInfo(Reload);

			gMenuAdminSelect.Clear();
			gMenuClientSelect.Clear();

			if (CGeneral.SetInfo != null)
			{
				gMenuAdmin = CGeneral.SetInfo.MenuAdminTree;
				foreach (var _tree in gMenuAdmin)
				{
					CGeneral.Tree(_tree, false, new HashSet<int>());
				}

				gMenuClient = CGeneral.SetInfo.MenuClientTree;
				foreach (var _tree in gMenuClient)
				{
					CGeneral.Tree(_tree, false, new HashSet<int>());
				}

				gUsersRolesList = CGeneral.SetInfo.UsersRoles;
			}

			gUsersRoles.Id = 0;
			gUsersRoles.Name = string.Empty;
			gUsersRoles.NameFa = string.Empty;
			gUsersRoles.MenuAdmin = string.Empty;
			gUsersRoles.MenuClient = string.Empty;

			gMessage.IsEdit = false;
			gMessage.IsSubmit = false;
			gMessage.IsLoader = false;
			gMessage.IsViewForm = true;
			// The render runs before SetFocus so the Id input exists and is enabled when it is
			// focused.
			StateHasChanged();
			await CGeneral.SetFocus(InputProperty + nameof(gUsersRoles.Id));
		}
		#endregion

		#region Component Render
		/// <summary>
		/// On the Xs breakpoint the table stacks its cells, so no width is forced. From Sm up the
		/// action and Id columns are held at 100px. The breakpoint value comes from MudThemes,
		/// which the provider in BuildRenderTree updates.
		/// </summary>
		string ColumnStyle => MudThemes._BreakpointStart == Breakpoint.Xs ? string.Empty : "width:100px;";

		/// <summary>
		/// Sequence numbers are hand-assigned and must stay constant and unique within each builder
		/// or fragment, because the renderer diffs by them. The Loading component is always
		/// emitted, while the card appears only when IsViewForm is true.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MudBreakpointProvider>(0);
			builder.AddComponentParameter(1, "OnBreakpointChanged", EventCallback.Factory.Create<Breakpoint>(this, (Breakpoint e) => MudThemes.BreakpointChanged(e)));
			builder.CloseComponent();

			builder.OpenComponent<Management.Layout.Loading>(2);
			builder.AddComponentParameter(3, "IsVisible", gMessage.IsLoader);
			builder.AddComponentParameter(4, "IsViewForm", gMessage.IsViewForm);
			builder.CloseComponent();

			if (gMessage.IsViewForm)
			{
				builder.OpenComponent<MudCard>(5);
				builder.AddAttribute(6, "ChildContent", (RenderFragment)(card =>
				{
					card.OpenComponent<Management.Layout.HeaderForm>(7);
					card.AddComponentParameter(8, "Title", ResourceLabel.RoleForm);
					card.CloseComponent();

					card.OpenComponent<MudCardContent>(9);
					card.AddAttribute(10, "ChildContent", (RenderFragment)(content =>
					{
						content.OpenComponent<MudGrid>(11);
						content.AddComponentParameter(12, "Spacing", 1);
						content.AddAttribute(13, "ChildContent", (RenderFragment)(grid =>
						{
							grid.OpenComponent<MudItem>(14);
							grid.AddComponentParameter(15, "xs", 12);
							grid.AddComponentParameter(16, "sm", 12);
							grid.AddComponentParameter(17, "md", 6);
							// The order classes put the form above the table below md, and the
							// table on the left from md up.
							grid.AddComponentParameter(18, "Class", "order-last order-sm-last order-md-first order-lg-first");
							grid.AddAttribute(19, "ChildContent", (RenderFragment)RenderTable);
							grid.CloseComponent();

							grid.OpenComponent<MudItem>(20);
							grid.AddComponentParameter(21, "xs", 12);
							grid.AddComponentParameter(22, "sm", 12);
							grid.AddComponentParameter(23, "md", 6);
							grid.AddComponentParameter(24, "Class", "order-first order-sm-first order-md-last order-lg-last");
							grid.AddAttribute(25, "ChildContent", (RenderFragment)RenderForm);
							grid.CloseComponent();
						}));
						content.CloseComponent();
					}));
					card.CloseComponent();
				}));
				builder.CloseComponent();
			}

			// Removes the fixed height of the input slot, so content wrapped in MudField, such as
			// the menu trees, can take its own height.
			builder.AddMarkupContent(26, "<style>\r\n\t.mud-input-control.mud-field .mud-input-slot {\r\n\t\theight: auto !important\r\n\t}\r\n</style>");
		}

		/// <summary>
		/// The search field is Immediate, so each keystroke updates gMessage.Search and the table
		/// re-applies OnFilterFunc. Rows open in ascending Id order through the InitialDirection on
		/// the Id sort label.
		/// </summary>
		void RenderTable(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MudTable<TableUsersRoles>>(0);
			builder.AddComponentParameter(1, "Items", (IEnumerable<TableUsersRoles>)gUsersRolesList);
			builder.AddComponentParameter(2, "Loading", MudThemes.Table_Loading);
			builder.AddComponentParameter(3, "LoadingProgressColor", Color.Inherit);
			builder.AddComponentParameter(4, "FixedHeader", true);
			builder.AddComponentParameter(5, "Breakpoint", Breakpoint.Sm);
			builder.AddComponentParameter(6, "Dense", MudThemes._Dense);
			builder.AddComponentParameter(7, "Hover", true);
			builder.AddComponentParameter(8, "ReadOnly", true);
			builder.AddComponentParameter(9, "CanCancelEdit", true);
			builder.AddComponentParameter(10, "SortLabel", ResourceLabel.Sort);
			builder.AddComponentParameter(11, "Filter", new Func<TableUsersRoles, bool>(OnFilterFunc));

			builder.AddAttribute(12, "ToolBarContent", (RenderFragment)(toolbar =>
			{
				toolbar.OpenComponent<MudTextField<string>>(13);
				toolbar.AddComponentParameter(14, "Label", ResourceLabel.SearchDot);
				toolbar.AddComponentParameter(15, "Immediate", true);
				toolbar.AddComponentParameter(16, "Variant", MudThemes._Variant);
				toolbar.AddComponentParameter(17, "Margin", MudThemes._Margin);
				toolbar.AddComponentParameter(18, "Adornment", Adornment.End);
				toolbar.AddComponentParameter(19, "AdornmentIcon", Icons.Material.Filled.Search);
				toolbar.AddComponentParameter(20, "IconSize", MudThemes._Size);
				toolbar.AddComponentParameter(21, "Value", gMessage.Search);
				toolbar.AddComponentParameter(22, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { gMessage.Search = value; }));
				toolbar.CloseComponent();
			}));

			builder.AddAttribute(23, "HeaderContent", (RenderFragment)(header =>
			{
				// This header column has no text; it sits above the edit and delete buttons of
				// each row.
				header.OpenComponent<MudTh>(24);
				header.AddComponentParameter(25, "Style", ColumnStyle);
				header.CloseComponent();

				header.OpenComponent<MudTh>(26);
				header.AddComponentParameter(27, "Style", ColumnStyle);
				header.AddAttribute(28, "ChildContent", (RenderFragment)(cell =>
				{
					cell.OpenComponent<MudTableSortLabel<TableUsersRoles>>(29);
					cell.AddComponentParameter(30, "SortBy", new Func<TableUsersRoles, object>(x => x.Id));
					cell.AddComponentParameter(31, "InitialDirection", SortDirection.Ascending);
					cell.AddAttribute(32, "ChildContent", (RenderFragment)(label => label.AddContent(33, ResourceLabel.Id)));
					cell.CloseComponent();
				}));
				header.CloseComponent();

				header.OpenComponent<MudTh>(34);
				header.AddAttribute(35, "ChildContent", (RenderFragment)(cell =>
				{
					cell.OpenComponent<MudTableSortLabel<TableUsersRoles>>(36);
					cell.AddComponentParameter(37, "SortBy", new Func<TableUsersRoles, object>(x => x.Name));
					cell.AddAttribute(38, "ChildContent", (RenderFragment)(label => label.AddContent(39, ResourceLabel.RoleName)));
					cell.CloseComponent();
				}));
				header.CloseComponent();

				header.OpenComponent<MudTh>(40);
				header.AddAttribute(41, "ChildContent", (RenderFragment)(cell =>
				{
					cell.OpenComponent<MudTableSortLabel<TableUsersRoles>>(42);
					cell.AddComponentParameter(43, "SortBy", new Func<TableUsersRoles, object>(x => x.NameFa));
					cell.AddAttribute(44, "ChildContent", (RenderFragment)(label => label.AddContent(45, ResourceLabel.Title)));
					cell.CloseComponent();
				}));
				header.CloseComponent();
			}));

			builder.AddAttribute(46, "RowTemplate", (RenderFragment<TableUsersRoles>)(context => row =>
			{
				// The action cell uses MudTh rather than MudTd, matching the untitled header
				// column above it.
				row.OpenComponent<MudTh>(47);
				row.AddComponentParameter(48, "Style", ColumnStyle);
				row.AddAttribute(49, "ChildContent", (RenderFragment)(cell =>
				{
					cell.OpenElement(50, "div");
					cell.AddAttribute(51, "class", "d-flex justify-center");
					cell.AddAttribute(52, "style", "width:100%;");

					cell.OpenComponent<MudTooltip>(53);
					cell.AddComponentParameter(54, "Text", ResourceBottom.Edit);
					cell.AddComponentParameter(55, "Color", Color.Warning);
					cell.AddAttribute(56, "ChildContent", (RenderFragment)(tip =>
					{
						tip.OpenComponent<MudIconButton>(57);
						tip.AddComponentParameter(58, "Color", Color.Warning);
						tip.AddComponentParameter(59, "Size", MudThemes._Size);
						tip.AddComponentParameter(60, "Icon", Icons.Material.Filled.Edit);
						// The lambda captures the row's context, so each button acts on its own
						// row and not on whichever row rendered last.
						tip.AddComponentParameter(61, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnRowEdit(context.Id, context.Name, context.NameFa, context.MenuAdmin, context.MenuClient)));
						tip.CloseComponent();
					}));
					cell.CloseComponent();

					cell.OpenComponent<MudTooltip>(62);
					cell.AddComponentParameter(63, "Text", ResourceBottom.Delete);
					cell.AddComponentParameter(64, "Color", Color.Error);
					cell.AddAttribute(65, "ChildContent", (RenderFragment)(tip =>
					{
						tip.OpenComponent<MudIconButton>(66);
						tip.AddComponentParameter(67, "Color", Color.Error);
						tip.AddComponentParameter(68, "Size", MudThemes._Size);
						tip.AddComponentParameter(69, "Icon", Icons.Material.Filled.Delete);
						tip.AddComponentParameter(70, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnRemove(context.Id, context.Name)));
						tip.CloseComponent();
					}));
					cell.CloseComponent();

					cell.CloseElement();
				}));
				row.CloseComponent();

				row.OpenComponent<MudTd>(71);
				row.AddComponentParameter(72, "DataLabel", ResourceLabel.Id);
				row.AddAttribute(73, "ChildContent", (RenderFragment)(cell => cell.AddContent(74, context.Id)));
				row.CloseComponent();

				row.OpenComponent<MudTd>(75);
				row.AddComponentParameter(76, "DataLabel", ResourceLabel.RoleName);
				row.AddAttribute(77, "ChildContent", (RenderFragment)(cell => cell.AddContent(78, context.Name)));
				row.CloseComponent();

				row.OpenComponent<MudTd>(79);
				row.AddComponentParameter(80, "DataLabel", ResourceLabel.Title);
				row.AddAttribute(81, "ChildContent", (RenderFragment)(cell => cell.AddContent(82, context.NameFa)));
				row.CloseComponent();
			}));

			builder.AddAttribute(83, "NoRecordsContent", (RenderFragment)(empty =>
			{
				empty.OpenComponent<MudText>(84);
				empty.AddAttribute(85, "ChildContent", (RenderFragment)(text => text.AddContent(86, ResourceMessage.AlertGrid)));
				empty.CloseComponent();
			}));

			builder.AddAttribute(87, "PagerContent", (RenderFragment)(pager =>
			{
				pager.OpenComponent<MudTablePager>(88);
				pager.AddComponentParameter(89, "HorizontalAlignment", HorizontalAlignment.Center);
				pager.AddComponentParameter(90, "PageSizeOptions", MudThemes.TablePage_Size);
				pager.AddComponentParameter(91, "RowsPerPageString", "");
				pager.AddComponentParameter(92, "InfoFormat", MudThemes.TablePage_InfoFormat);
				pager.CloseComponent();
			}));

			builder.CloseComponent();
		}

		/// <summary>
		/// The submit button is of type Submit inside a form whose onsubmit runs OnSubmit, so
		/// pressing Enter in a field also submits. The "javascript:void(0)" action keeps the
		/// browser from navigating.
		/// </summary>
		void RenderForm(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MudPaper>(0);
			builder.AddComponentParameter(1, "Elevation", 0);
			builder.AddComponentParameter(2, "Outlined", true);
			builder.AddComponentParameter(3, "Class", "pa-2");
			builder.AddAttribute(4, "ChildContent", (RenderFragment)(paper =>
			{
				paper.OpenElement(5, "form");
				paper.AddAttribute<EventArgs>(6, "onsubmit", EventCallback.Factory.Create<EventArgs>(this, OnSubmit));
				paper.AddAttribute(7, "method", "post");
				paper.AddAttribute(8, "action", "javascript:void(0)");

				paper.OpenComponent<MudGrid>(9);
				paper.AddComponentParameter(10, "Spacing", 1);
				paper.AddAttribute(11, "ChildContent", (RenderFragment)(grid =>
				{
					grid.OpenComponent<MudItem>(12);
					grid.AddComponentParameter(13, "xs", 12);
					grid.AddComponentParameter(14, "sm", 6);
					grid.AddAttribute(15, "ChildContent", (RenderFragment)(item =>
					{
						item.OpenComponent<MudNumericField<int>>(16);
						item.AddComponentParameter(17, "id", InputProperty + nameof(gUsersRoles.Id));
						item.AddComponentParameter(18, "Label", ResourceLabel.Id);
						// The Id is locked while editing, because the saved record is matched and
						// de-duplicated by Id.
						item.AddComponentParameter(19, "Disabled", gMessage.IsEdit);
						item.AddComponentParameter(20, "AutoFocus", true);
						item.AddComponentParameter(21, "Required", true);
						item.AddComponentParameter(22, "RequiredError", string.Empty);
						item.AddComponentParameter(23, "MaxLength", 2);
						item.AddComponentParameter(24, "HideSpinButtons", true);
						item.AddComponentParameter(25, "Variant", MudThemes._Variant);
						item.AddComponentParameter(26, "Margin", MudThemes._Margin);
						item.AddComponentParameter(27, "FullWidth", true);
						item.AddComponentParameter(28, "Class", "direction-ltr");
						item.AddComponentParameter(29, "Value", gUsersRoles.Id);
						item.AddComponentParameter(30, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) => { gUsersRoles.Id = value; }));
						item.CloseComponent();
					}));
					grid.CloseComponent();

					grid.OpenComponent<MudItem>(31);
					grid.AddComponentParameter(32, "xs", 12);
					grid.AddComponentParameter(33, "sm", 6);
					grid.AddAttribute(34, "ChildContent", (RenderFragment)(item =>
					{
						item.OpenComponent<MudTextField<string>>(35);
						item.AddComponentParameter(36, "id", InputProperty + nameof(gUsersRoles.Name));
						item.AddComponentParameter(37, "Label", ResourceLabel.RoleName);
						item.AddComponentParameter(38, "Required", true);
						item.AddComponentParameter(39, "RequiredError", string.Empty);
						item.AddComponentParameter(40, "MaxLength", 70);
						item.AddComponentParameter(41, "Variant", MudThemes._Variant);
						item.AddComponentParameter(42, "Margin", MudThemes._Margin);
						item.AddComponentParameter(43, "FullWidth", true);
						item.AddComponentParameter(44, "Class", "direction-ltr");
						item.AddComponentParameter(45, "Value", gUsersRoles.Name);
						item.AddComponentParameter(46, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { gUsersRoles.Name = value; }));
						item.CloseComponent();
					}));
					grid.CloseComponent();

					grid.OpenComponent<MudItem>(47);
					grid.AddComponentParameter(48, "xs", 12);
					grid.AddAttribute(49, "ChildContent", (RenderFragment)(item =>
					{
						item.OpenComponent<MudTextField<string>>(50);
						item.AddComponentParameter(51, "id", InputProperty + nameof(gUsersRoles.NameFa));
						item.AddComponentParameter(52, "Label", ResourceLabel.Title);
						item.AddComponentParameter(53, "Required", true);
						item.AddComponentParameter(54, "RequiredError", string.Empty);
						item.AddComponentParameter(55, "MaxLength", 70);
						item.AddComponentParameter(56, "Variant", MudThemes._Variant);
						item.AddComponentParameter(57, "Margin", MudThemes._Margin);
						item.AddComponentParameter(58, "FullWidth", true);
						item.AddComponentParameter(59, "Value", gUsersRoles.NameFa);
						item.AddComponentParameter(60, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { gUsersRoles.NameFa = value; }));
						item.CloseComponent();
					}));
					grid.CloseComponent();

					grid.OpenComponent<MudItem>(61);
					grid.AddComponentParameter(62, "xs", 12);
					grid.AddComponentParameter(63, "sm", 6);
					// The setter lambdas replace the page's selection set, which is how the tree's
					// choices reach OnSubmit.
					grid.AddAttribute(64, "ChildContent", (RenderFragment)(item => RenderMenuTree(item, ResourceLabel.MenuAdmin, gMenuAdmin, gMenuAdminSelect, value => { gMenuAdminSelect = value; })));
					grid.CloseComponent();

					grid.OpenComponent<MudItem>(65);
					grid.AddComponentParameter(66, "xs", 12);
					grid.AddComponentParameter(67, "sm", 6);
					grid.AddAttribute(68, "ChildContent", (RenderFragment)(item => RenderMenuTree(item, ResourceLabel.MenuClient, gMenuClient, gMenuClientSelect, value => { gMenuClientSelect = value; })));
					grid.CloseComponent();

					grid.OpenComponent<MudItem>(69);
					grid.AddComponentParameter(70, "xs", 12);
					grid.AddAttribute(71, "ChildContent", (RenderFragment)(item =>
					{
						item.OpenComponent<MudDivider>(72);
						item.CloseComponent();
					}));
					grid.CloseComponent();

					grid.OpenComponent<MudItem>(73);
					grid.AddComponentParameter(74, "xs", 12);
					grid.AddComponentParameter(75, "Class", "d-flex justify-center flex-grow-1 gap-2");
					grid.AddAttribute(76, "ChildContent", (RenderFragment)(item =>
					{
						item.OpenComponent<MudButton>(77);
						item.AddComponentParameter(78, "ButtonType", ButtonType.Submit);
						item.AddComponentParameter(79, "Variant", MudThemes._VariantButton);
						item.AddComponentParameter(80, "StartIcon", gMessage.IsEdit ? Icons.Material.Filled.Edit : Icons.Material.Filled.Save);
						item.AddComponentParameter(81, "Color", Color.Primary);
						item.AddComponentParameter(82, "Disabled", gMessage.IsSubmit);
						item.AddComponentParameter(83, "FullWidth", true);
						item.AddAttribute(84, "ChildContent", (RenderFragment)(text => text.AddContent(85, ResourceBottom.Ok)));
						item.CloseComponent();

						item.OpenComponent<MudIconButton>(86);
						item.AddComponentParameter(87, "Variant", Variant.Filled);
						item.AddComponentParameter(88, "Color", Color.Warning);
						item.AddComponentParameter(89, "Icon", Icons.Material.Filled.Close);
						// Close discards the form by calling OnFill(false), which resets the model
						// and flags without forcing GetInfo to reload.
						item.AddComponentParameter(90, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFill(false)));
						item.CloseComponent();
					}));
					grid.CloseComponent();
				}));
				paper.CloseComponent();

				paper.CloseElement();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// Recursively converts the menu nodes into TreeItemData, building a new list on every
		/// render. Each item's Value is the original GMenuTree node, so selection compares against
		/// the same objects held in the selected sets.
		/// </summary>
		static List<TreeItemData<GMenuTree>> TreeItems(IEnumerable<GMenuTree> items) => items.Select(P => new TreeItemData<GMenuTree> { Value = P, Text = P.Text, Children = TreeItems(P.TreeItems) }).ToList();
		/// <summary>
		/// Renders a multi-select tree inside a scrollable field capped at 300px. Selection changes
		/// are copied into a new HashSet and handed to the caller's setter. The item template binds
		/// Expanded and Selected to the node's IsExpanded and IsChecked, so that state lives on the
		/// shared GMenuTree objects that OnFill and OnRowEdit pass to CGeneral.Tree.
		/// </summary>
		void RenderMenuTree(RenderTreeBuilder builder, string label, HashSet<GMenuTree> items, HashSet<GMenuTree> selected, Action<HashSet<GMenuTree>> selectedChanged)
		{
			builder.OpenComponent<MudField>(0);
			builder.AddComponentParameter(1, "Label", label);
			builder.AddComponentParameter(2, "Variant", MudThemes._Variant);
			builder.AddComponentParameter(3, "Margin", MudThemes._Margin);
			builder.AddComponentParameter(4, "FullWidth", true);
			builder.AddAttribute(5, "ChildContent", (RenderFragment)(field =>
			{
				field.OpenComponent<MudPaper>(6);
				field.AddComponentParameter(7, "MaxHeight", "300px");
				field.AddComponentParameter(8, "Class", "overflow-y-auto");
				field.AddComponentParameter(9, "Elevation", 0);
				field.AddAttribute(10, "ChildContent", (RenderFragment)(paper =>
				{
					paper.OpenComponent<MudTreeView<GMenuTree>>(11);
					paper.AddComponentParameter(12, "Items", TreeItems(items));
					paper.AddComponentParameter(13, "SelectionMode", SelectionMode.MultiSelection);
					paper.AddComponentParameter(14, "Hover", true);
					paper.AddComponentParameter(15, "SelectedValues", (IReadOnlyCollection<GMenuTree>)selected);
					paper.AddComponentParameter(16, "SelectedValuesChanged", EventCallback.Factory.Create<IReadOnlyCollection<GMenuTree>>(this, value => selectedChanged(value.ToHashSet())));
					paper.AddComponentParameter(17, "ItemTemplate", (RenderFragment<TreeItemData<GMenuTree>>)(item => tree =>
					{
						GMenuTree context = item.Value;
						tree.OpenComponent<MudTreeViewItem<GMenuTree>>(18);
						tree.AddComponentParameter(19, "Items", item.Children);
						tree.AddComponentParameter(20, "Value", context);
						tree.AddComponentParameter(21, "Text", context.Text);
						tree.AddComponentParameter(22, "Expanded", context.IsExpanded);
						tree.AddComponentParameter(23, "ExpandedChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { context.IsExpanded = value; }));
						tree.AddComponentParameter(24, "Selected", context.IsChecked);
						tree.AddComponentParameter(25, "SelectedChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { context.IsChecked = value; }));
						tree.CloseComponent();
					}));
					paper.CloseComponent();
				}));
				field.CloseComponent();
			}));
			builder.CloseComponent();
		}
		#endregion
	}
}
