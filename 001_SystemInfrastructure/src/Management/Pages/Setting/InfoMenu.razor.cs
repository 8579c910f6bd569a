/*
 * Shows a settings page for editing two menu trees, admin and client, and saves changes through
 * CGeneral. The render tree is built by hand: BuildRenderTree draws one tab per menu, and each tab
 * holds a tree on one side and an edit form on the other. Clicking Add or Edit on a tree node
 * makes OnAddEdit load the node into gMenuAdmin or gMenuClient. Submitting the form checks the
 * input, asks for confirmation and sends a serialized GData through OnSaved. After a successful
 * save, OnFill reloads the info and clears both forms. On the first render a permission check
 * decides whether OnFill runs or the form stays hidden. Both tabs share the gMessage flags for the
 * loader, the form's visibility and the submit lock.
 */
using System;
using System.Linq;
using System.Data;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using GEntitieLite;
using Management;
using Management.Layout;


namespace Management.Pages.Setting
{
	/// <summary>
	/// Page component with no markup file; everything it shows comes from BuildRenderTree and the
	/// helper builders below it.
	/// </summary>
	[Route("/Setting/InfoMenu")]
	public class InfoMenu : ComponentBase
	{

		#region StateHasChanged, FocusOnErrorFields

		/// <summary>
		/// Holds the flags read on every render: IsLoader drives the Loading overlay, IsViewForm
		/// decides whether the card is drawn at all, and IsSubmit disables the save buttons and
		/// blocks a second submit.
		/// </summary>
		private GMessage gMessage = new GMessage();

		#endregion StateHasChanged, FocusOnErrorFields



		#region Variables

		/// <summary>
		/// Model bound to the admin form (Type 1). _IsEditAdmin chooses Update over Insert when
		/// saving. _TitleAdmin is the node text shown read-only above the form, and it is empty
		/// until Add or Edit is clicked on a node.
		/// </summary>
		private GMenuAdmin gMenuAdmin = new GMenuAdmin();
		private bool _IsEditAdmin = false;
		private string _TitleAdmin = string.Empty;


		/// <summary>
		/// Same trio for the client form (Type 2), filled and cleared by the same methods when
		/// their Type is 2.
		/// </summary>
		private GMenuClient gMenuClient = new GMenuClient();
		private bool _IsEditClient = false;
		private string _TitleClient = string.Empty;
		#endregion Variables


		#region Layout

		/// <summary>
		/// The Loading component is always emitted, so the overlay can still show while IsViewForm
		/// is false, for example during the first load or after a failed permission check.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<Loading>(0);
			builder.AddComponentParameter(1, "IsVisible", gMessage.IsLoader);
			builder.AddComponentParameter(2, "IsViewForm", gMessage.IsViewForm);
			builder.CloseComponent();

			if (gMessage.IsViewForm)
			{
				builder.OpenComponent<MudCard>(3);
				// Each nested RenderFragment has its own sequence space, so numbering restarts at
				// 0 inside every lambda.
				builder.AddAttribute(4, "ChildContent", (RenderFragment)(card =>
				{
					card.OpenComponent<HeaderForm>(0);
					// The whole ResourceLabel.Menu string is used as the header, while
					// BuildMenuTab splits the same string on "|" to get the tab captions.
					card.AddComponentParameter(1, "Title", ResourceLabel.Menu);
					card.CloseComponent();

					card.OpenComponent<MudCardContent>(2);
					card.AddAttribute(3, "ChildContent", (RenderFragment)(cardContent =>
					{
						cardContent.OpenComponent<MudTabs>(0);
						cardContent.AddComponentParameter(1, "Elevation", 0);
						cardContent.AddComponentParameter(2, "Rounded", true);
						cardContent.AddComponentParameter(3, "ApplyEffectsToContainer", true);
						cardContent.AddComponentParameter(4, "PanelClass", "pa-6");
						cardContent.AddAttribute(5, "ChildContent", (RenderFragment)(tabs =>
						{
							// Both tabs are written into the same builder, so they need separate
							// sequence ranges. Each call uses sequence, sequence+1 and sequence+2,
							// which gives 0–2 for admin and 10–12 for client.
							BuildMenuTab(tabs, 0, 1);
							BuildMenuTab(tabs, 10, 2);
						}));
						cardContent.CloseComponent();
					}));
					card.CloseComponent();
				}));
				builder.CloseComponent();
			}

			// Sequence 5 follows the card's 3 and 4 at the top level. The style lets MudBlazor
			// field slots grow to fit their content instead of keeping a fixed height.
			builder.AddMarkupContent(5, "<style>\r\n\t.mud-input-control.mud-field .mud-input-slot {\r\n\t\theight: auto !important\r\n\t}\r\n</style>");
		}

		/// <summary>
		/// Builds one tab panel. Type 1 means admin and Type 2 means client, and every branch below
		/// decides between the two by that value.
		/// </summary>
		private void BuildMenuTab(RenderTreeBuilder builder, int sequence, int Type)
		{
			builder.OpenComponent<MudTabPanel>(sequence);
			// The caption is part Type-1 of ResourceLabel.Menu split on "|". Type 2 therefore
			// needs at least two parts, or indexing throws.
			builder.AddComponentParameter(sequence + 1, "Text", ResourceLabel.Menu.Split("|", StringSplitOptions.None)[Type - 1]);
			builder.AddAttribute(sequence + 2, "ChildContent", (RenderFragment)(panel =>
			{
				panel.OpenComponent<MudGrid>(0);
				if (Type == 1)
					panel.AddComponentParameter(1, "Spacing", 1);
				panel.AddAttribute(2, "ChildContent", (RenderFragment)(grid =>
				{
					grid.OpenComponent<MudItem>(0);
					grid.AddComponentParameter(1, "xs", 12);
					grid.AddComponentParameter(2, "sm", 12);
					grid.AddComponentParameter(3, "md", 6);
					grid.AddComponentParameter(4, "lg", 7);
					// The order classes put the tree after the form on xs and sm screens and
					// before it from md upward. The second MudItem carries the opposite classes.
					grid.AddComponentParameter(5, "Class", "order-last order-sm-last order-md-first order-lg-first");
					grid.AddAttribute(6, "ChildContent", (RenderFragment)(item =>
					{
						// If no info has been loaded yet, the tree column renders empty and only
						// the form appears.
						if (CGeneral.SetInfo is not null)
						{
							if (Type == 1)
								BuildMenuTree(item, Type, CGeneral.SetInfo.MenuAdminTree, false, "  ");
							else
								BuildMenuTree(item, Type, CGeneral.SetInfo.MenuClientTree, true, " ");
						}
					}));
					grid.CloseComponent();

					grid.OpenComponent<MudItem>(7);
					grid.AddComponentParameter(8, "xs", 12);
					grid.AddComponentParameter(9, "sm", 12);
					grid.AddComponentParameter(10, "md", 6);
					grid.AddComponentParameter(11, "lg", 5);
					grid.AddComponentParameter(12, "Class", "order-first order-sm-first order-md-last order-lg-last");
					grid.AddAttribute(13, "ChildContent", (RenderFragment)(item =>
					{
						item.OpenComponent<MudPaper>(0);
						item.AddComponentParameter(1, "Elevation", 0);
						item.AddComponentParameter(2, "Outlined", true);
						item.AddComponentParameter(3, "Class", "pa-2");
						item.AddAttribute(4, "ChildContent", (RenderFragment)(paper =>
						{
							// BuildMenuForm works with either model by taking each field's current
							// value together with a setter lambda. The setter writes back into
							// gMenuAdmin or gMenuClient, so the form never has to know the
							// concrete type.
							if (Type == 1)
								BuildMenuForm(paper, Type, gMenuAdmin, _TitleAdmin,
									gMenuAdmin.IsDisplay, value => gMenuAdmin.IsDisplay = value,
									gMenuAdmin.RowNo, value => gMenuAdmin.RowNo = value,
									gMenuAdmin.Text, value => gMenuAdmin.Text = value,
									gMenuAdmin.Href, value => gMenuAdmin.Href = value,
									gMenuAdmin.Icon, value => gMenuAdmin.Icon = value,
									OnSubmitAdmin);
							else
								BuildMenuForm(paper, Type, gMenuClient, _TitleClient,
									gMenuClient.IsDisplay, value => gMenuClient.IsDisplay = value,
									gMenuClient.RowNo, value => gMenuClient.RowNo = value,
									gMenuClient.Text, value => gMenuClient.Text = value,
									gMenuClient.Href, value => gMenuClient.Href = value,
									gMenuClient.Icon, value => gMenuClient.Icon = value,
									OnSubmitCleint);
						}));
						item.CloseComponent();
					}));
					grid.CloseComponent();
				}));
				panel.CloseComponent();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// TreeItems rebuilds the wrapper list on every render. Each node's expanded state lives on
		/// the GMenuTree itself through IsExpanded, so it survives those rebuilds.
		/// </summary>
		private void BuildMenuTree(RenderTreeBuilder builder, int Type, IEnumerable<GMenuTree> items, bool hover, string separator)
		{
			builder.OpenComponent<MudTreeView<GMenuTree>>(0);
			builder.AddComponentParameter(1, "Items", TreeItems(items));
			builder.AddComponentParameter(2, "Hover", hover);
			builder.AddComponentParameter(3, "ItemTemplate", (RenderFragment<TreeItemData<GMenuTree>>)(item => treeItem =>
			{
				GMenuTree context = item.Value;
				treeItem.OpenComponent<MudTreeViewItem<GMenuTree>>(0);
				treeItem.AddComponentParameter(1, "Items", item.Children);
				treeItem.AddComponentParameter(2, "Expanded", context.IsExpanded);
				treeItem.AddComponentParameter(3, "ExpandedChanged", EventCallback.Factory.Create<bool>(this, value => { context.IsExpanded = value; }));
				treeItem.AddComponentParameter(4, "Content", (RenderFragment)(node => BuildMenuNode(node, Type, context, separator)));
				treeItem.CloseComponent();
			}));
			builder.CloseComponent();
		}

		// MudBlazor 7 takes a tree as TreeItemData: each node wraps its GMenuTree and its children.
		private static List<TreeItemData<GMenuTree>> TreeItems(IEnumerable<GMenuTree> tree) => tree.Select(P => new TreeItemData<GMenuTree> { Value = P, Children = TreeItems(P.TreeItems) }).ToList();

		/// <summary>
		/// Draws one node's row: three action buttons, an optional expand toggle, an optional icon,
		/// and the text, wrapped in a count badge when Counts is nonzero.
		/// </summary>
		private void BuildMenuNode(RenderTreeBuilder builder, int Type, GMenuTree context, string separator)
		{
			builder.OpenComponent<MudIconButton>(0);
			builder.AddComponentParameter(1, "Color", Color.Info);
			builder.AddComponentParameter(2, "Size", MudThemes._Size);
			builder.AddComponentParameter(3, "Icon", Icons.Material.Filled.Add);
			// Add prepares an insert under this node: Id and RowNo are 0, ParentId is this node's
			// Id, the heading shows this node's text, and IsDisplay starts true.
			builder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAddEdit(Type, false, 0, 0, context.Id, context.Text, string.Empty, string.Empty, string.Empty, true)));
			builder.CloseComponent();

			builder.OpenComponent<MudIconButton>(5);
			builder.AddComponentParameter(6, "Color", Color.Warning);
			builder.AddComponentParameter(7, "Size", MudThemes._Size);
			builder.AddComponentParameter(8, "Icon", Icons.Material.Filled.Edit);
			// Edit copies the node's own values into the form, so its text appears both as the
			// heading and in the Text field.
			builder.AddComponentParameter(9, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnAddEdit(Type, true, context.RowNo, context.Id, context.ParentId, context.Text, context.Text, context.Href, context.Icon, context.IsDisplay)));
			builder.CloseComponent();

			builder.OpenComponent<MudIconButton>(10);
			builder.AddComponentParameter(11, "Color", Color.Error);
			builder.AddComponentParameter(12, "Size", MudThemes._Size);
			builder.AddComponentParameter(13, "Icon", Icons.Material.Filled.Delete);
			// Delete is disabled exactly when IsVisible is true, which is the same flag that shows
			// the expand toggle below.
			builder.AddComponentParameter(14, "Disabled", context.IsVisible);
			builder.AddComponentParameter(15, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnRemove(Type, context.Id, context.Text)));
			builder.CloseComponent();

			if (context.IsVisible)
			{
				builder.OpenComponent<MudTreeViewItemToggleButton>(16);
				builder.AddComponentParameter(17, "Visible", context.IsVisible);
				builder.AddComponentParameter(18, "Expanded", context.IsExpanded);
				builder.AddComponentParameter(19, "ExpandedChanged", EventCallback.Factory.Create<bool>(this, value => { context.IsExpanded = value; }));
				builder.CloseComponent();
			}

			if (context.Icon.Length != 0)
			{
				builder.OpenComponent<MudIcon>(20);
				builder.AddComponentParameter(21, "Size", MudThemes._Size);
				// The icon name is resolved by reflection as a public static field of
				// Icons.Material.Filled; "Home", for example, gives Icons.Material.Filled.Home. A
				// name with no matching field gives null, so MudIcon receives no icon.
				// context.Icon must not be null, because its Length is read.
				builder.AddComponentParameter(22, "Icon", typeof(Icons.Material.Filled).GetField(context.Icon)?.GetValue(null) as string);
				builder.AddComponentParameter(23, "Class", "ml-1 mr-1");
				builder.AddComponentParameter(24, "Color", Color.Inherit);
				builder.CloseComponent();
			}

			if (context.Counts != 0)
			{
				builder.OpenComponent<MudBadge>(25);
				builder.AddComponentParameter(26, "Content", (object)context.Counts);
				builder.AddComponentParameter(27, "Origin", Origin.TopLeft);
				builder.AddComponentParameter(28, "Color", Color.Info);
				builder.AddComponentParameter(29, "Class", "mx-1 my-4");
				builder.AddAttribute(30, "ChildContent", MenuNodeText(context, separator));
				builder.CloseComponent();
				// The text has already been placed inside the badge, so returning here keeps it
				// from being rendered a second time.
				return;
			}

			builder.AddContent(31, MenuNodeText(context, separator));
		}

		/// <summary>
		/// The label is the row number, the separator, "- ", a space and the text. For RowNo 3 with
		/// the admin separator "  " this gives "3  -  Text", and with the client separator " " it
		/// gives "3 -  Text".
		/// </summary>
		private static RenderFragment MenuNodeText(GMenuTree context, string separator) => builder =>
		{
			builder.OpenComponent<MudText>(0);
			builder.AddAttribute(1, "ChildContent", (RenderFragment)(text =>
			{
				text.AddContent(0, context.RowNo);
				text.AddContent(1, separator);
				text.AddContent(2, "- ");
				text.AddContent(3, " ");
				text.AddContent(4, context.Text);
			}));
			builder.CloseComponent();
		};

		private void BuildMenuForm(RenderTreeBuilder builder, int Type, object model, string title,
			bool isDisplay, Action<bool> isDisplayChanged,
			int rowNo, Action<int> rowNoChanged,
			string text, Action<string> textChanged,
			string href, Action<string> hrefChanged,
			string icon, Action<string> iconChanged,
			Func<Task> onSubmit)
		{
			// The prefix keeps element ids unique across the two tabs. It must also match the
			// literal strings that OnSubmitAdmin, OnSubmitCleint, OnAddEdit and OnCancel pass to
			// CGeneral.SetFocus, such as "InfoMenuAdmin_RowNo".
			string idPrefix = Type == 1 ? "InfoMenuAdmin_" : "InfoMenuClient_";

			builder.OpenComponent<EditForm>(0);
			builder.AddComponentParameter(1, "Model", model);
			// OnSubmit, not OnValidSubmit, is used, so the handler runs whatever the validator
			// reports. The RowNo and Text checks are done inside the submit handlers themselves.
			builder.AddComponentParameter(2, "OnSubmit", EventCallback.Factory.Create<EditContext>(this, onSubmit));
			builder.AddComponentParameter(3, "novalidate", true);
			builder.AddComponentParameter(4, "autocomplete", "off");
			builder.AddAttribute(5, "ChildContent", (RenderFragment<EditContext>)(editContext => form =>
			{
				form.OpenComponent<DataAnnotationsValidator>(0);
				form.CloseComponent();

				form.OpenComponent<MudGrid>(1);
				form.AddComponentParameter(2, "Spacing", 1);
				form.AddAttribute(3, "ChildContent", (RenderFragment)(grid =>
				{
					// The heading field appears only while a title is set, which is after Add or
					// Edit. OnCancel and OnFill clear it again.
					if (title.Length != 0)
					{
						BuildItem(grid, 0, null, null, item =>
						{
							item.OpenComponent<MudField>(0);
							item.AddComponentParameter(1, "Label", ResourceLabel.Menu_Up);
							item.AddComponentParameter(2, "Variant", Variant.Filled);
							item.AddComponentParameter(3, "Margin", Margin.Dense);
							item.AddAttribute(4, "ChildContent", (RenderFragment)(field =>
							{
								field.OpenComponent<MudText>(0);
								field.AddComponentParameter(1, "Typo", Typo.subtitle1);
								field.AddAttribute(2, "ChildContent", (RenderFragment)(content => content.AddContent(0, title)));
								field.CloseComponent();
							}));
							item.CloseComponent();
						});
					}

					BuildItem(grid, 10, 6, "d-flex justify-center", item =>
					{
						item.OpenComponent<MudSwitch<bool>>(0);
						// ResourceLabel.IsDisplay holds two "|"-separated captions: part 0 is
						// shown while the switch is on and part 1 while it is off.
						item.AddComponentParameter(1, "Label", isDisplay ? ResourceLabel.IsDisplay.Split("|", StringSplitOptions.None)[0] : ResourceLabel.IsDisplay.Split("|", StringSplitOptions.None)[1]);
						item.AddComponentParameter(2, "ThumbIcon", isDisplay ? Icons.Material.Filled.Check : Icons.Material.Filled.Close);
						item.AddComponentParameter(3, "ThumbIconColor", isDisplay ? Color.Success : Color.Error);
						// The top padding is added only when the theme is not dense.
						item.AddComponentParameter(4, "Class", MudThemes._Dense ? string.Empty : "pt-3");
						item.AddComponentParameter(5, "Value", isDisplay);
						item.AddComponentParameter(6, "ValueChanged", EventCallback.Factory.Create<bool>(this, isDisplayChanged));
						item.CloseComponent();
					});

					BuildItem(grid, 20, 6, null, item =>
					{
						item.OpenComponent<MudNumericField<int>>(0);
						item.AddComponentParameter(1, "id", idPrefix + "RowNo");
						item.AddComponentParameter(2, "Label", ResourceLabel.Row);
						item.AddComponentParameter(3, "AutoFocus", true);
						item.AddComponentParameter(4, "Required", true);
						// An empty RequiredError marks the field as required without showing a
						// message. A RowNo of 0 is what the submit handler treats as missing.
						item.AddComponentParameter(5, "RequiredError", string.Empty);
						// MaxLength 2 limits how many characters can be typed.
						item.AddComponentParameter(6, "MaxLength", 2);
						item.AddComponentParameter(7, "HideSpinButtons", true);
						item.AddComponentParameter(8, "Variant", MudThemes._Variant);
						item.AddComponentParameter(9, "Margin", MudThemes._Margin);
						item.AddComponentParameter(10, "FullWidth", true);
						item.AddComponentParameter(11, "Class", "direction-ltr");
						item.AddComponentParameter(12, "Value", rowNo);
						item.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<int>(this, rowNoChanged));
						item.CloseComponent();
					});

					BuildItem(grid, 30, null, null, item =>
					{
						item.OpenComponent<MudTextField<string>>(0);
						item.AddComponentParameter(1, "id", idPrefix + "Text");
						item.AddComponentParameter(2, "Label", ResourceLabel.Title);
						// In the client form, Text also gets AutoFocus. In the admin form only
						// RowNo has it.
						if (Type == 2)
							item.AddComponentParameter(3, "AutoFocus", true);
						item.AddComponentParameter(4, "Required", true);
						item.AddComponentParameter(5, "RequiredError", string.Empty);
						item.AddComponentParameter(6, "Variant", MudThemes._Variant);
						item.AddComponentParameter(7, "Margin", MudThemes._Margin);
						item.AddComponentParameter(8, "FullWidth", true);
						item.AddComponentParameter(9, "Value", text);
						item.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<string>(this, textChanged));
						item.CloseComponent();
					});

					BuildItem(grid, 40, 6, null, item => BuildLtrTextField(item, ResourceLabel.Href, href, hrefChanged));

					// Icon is free text, but BuildMenuNode draws an icon only when it names a
					// field of Icons.Material.Filled.
					BuildItem(grid, 50, 6, null, item => BuildLtrTextField(item, ResourceLabel.Icon, icon, iconChanged));

					BuildItem(grid, 60, null, "d-flex justify-center flex-grow-1 gap-4 pt-3", item =>
					{
						item.OpenComponent<MudButton>(0);
						item.AddComponentParameter(1, "ButtonType", ButtonType.Submit);
						item.AddComponentParameter(2, "Variant", MudThemes._VariantButton);
						item.AddComponentParameter(3, "StartIcon", Icons.Material.Filled.Save);
						item.AddComponentParameter(4, "Color", Color.Primary);
						// The save button stays disabled while a submit or save is in progress,
						// and OnSaved or the confirmation path clears that lock again.
						item.AddComponentParameter(5, "Disabled", gMessage.IsSubmit);
						item.AddComponentParameter(6, "FullWidth", true);
						item.AddAttribute(7, "ChildContent", (RenderFragment)(content => content.AddContent(0, ResourceBottom.Ok)));
						item.CloseComponent();

						item.OpenComponent<MudIconButton>(8);
						item.AddComponentParameter(9, "Variant", Variant.Filled);
						item.AddComponentParameter(10, "Color", Color.Warning);
						item.AddComponentParameter(11, "Icon", Icons.Material.Filled.Close);
						// The close button discards the form's contents through OnCancel for this
						// tab's Type.
						item.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnCancel(Type)));
						item.CloseComponent();
					});
				}));
				form.CloseComponent();
			}));
			builder.CloseComponent();
		}

		private void BuildLtrTextField(RenderTreeBuilder builder, string label, string value, Action<string> valueChanged)
		{
			builder.OpenComponent<MudTextField<string>>(0);
			builder.AddComponentParameter(1, "Label", label);
			builder.AddComponentParameter(2, "Variant", MudThemes._Variant);
			builder.AddComponentParameter(3, "Margin", MudThemes._Margin);
			builder.AddComponentParameter(4, "FullWidth", true);
			builder.AddComponentParameter(5, "Class", "direction-ltr");
			builder.AddComponentParameter(6, "Value", value);
			builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
			builder.CloseComponent();
		}

		/// <summary>
		/// Shared wrapper for one form cell. Optional parameters that are left out leave gaps in
		/// the sequence numbers, and callers space their sequences 10 apart so the five numbers
		/// each cell can use never overlap.
		/// </summary>
		private static void BuildItem(RenderTreeBuilder builder, int sequence, int? sm, string? cssClass, RenderFragment content)
		{
			builder.OpenComponent<MudItem>(sequence);
			builder.AddComponentParameter(sequence + 1, "xs", 12);
			if (sm.HasValue)
				builder.AddComponentParameter(sequence + 2, "sm", sm.Value);
			if (cssClass is not null)
				builder.AddComponentParameter(sequence + 3, "Class", cssClass);
			builder.AddAttribute(sequence + 4, "ChildContent", content);
			builder.CloseComponent();
		}

		#endregion Layout


		#region Button

		/// <summary>
		/// The IsSubmit check stops a second click while one save is running. A missing RowNo or
		/// Text moves focus to that field and stops without saving.
		/// </summary>
		private async Task OnSubmitAdmin()
		{
			await Task.Delay(1);
			if (gMessage.IsSubmit) { return; }
			if (gMenuAdmin.RowNo == 0) { await CGeneral.SetFocus("InfoMenuAdmin_" + nameof(gMenuAdmin.RowNo)); return; }
			if (gMenuAdmin.Text.Length == 0) { await CGeneral.SetFocus("InfoMenuAdmin_" + nameof(gMenuAdmin.Text)); return; }

			gMessage.IsSubmit = true;
			StateHasChanged();

			// If the user declines the confirmation, the lock is released and the form keeps its
			// values so it can be edited and submitted again.
			if (!await CGeneral.MsgBox(_IsEditAdmin ? GActions.Update : GActions.Insert))
			{
				gMessage.IsSubmit = false;
				StateHasChanged();
				return;
			}

			// The model is serialized into Data, and then the whole GData is serialized again, so
			// the payload carries the model as a JSON string inside JSON.
			GData _GData = new()
			{
				Actions = !_IsEditAdmin ? GActions.Insert : GActions.Update,
				Data = JsonSerializer.Serialize(gMenuAdmin)
			};

			await OnSaved(JsonSerializer.Serialize(_GData), GApiType.EditMenuAdmin, string.Empty);
		}

		/// <summary>
		/// Mirrors OnSubmitAdmin for the client model, its "InfoMenuClient_" field ids and the
		/// EditMenuClient API type.
		/// </summary>
		private async Task OnSubmitCleint()
		{
			await Task.Delay(1);
			if (gMessage.IsSubmit) { return; }
			if (gMenuClient.RowNo == 0) { await CGeneral.SetFocus("InfoMenuClient_" + nameof(gMenuClient.RowNo)); return; }
			if (gMenuClient.Text.Length == 0) { await CGeneral.SetFocus("InfoMenuClient_" + nameof(gMenuClient.Text)); return; }

			gMessage.IsSubmit = true;
			StateHasChanged();

			if (!await CGeneral.MsgBox(_IsEditClient ? GActions.Update : GActions.Insert))
			{
				gMessage.IsSubmit = false;
				StateHasChanged();
				return;
			}

			GData _GData = new()
			{
				Actions = !_IsEditClient ? GActions.Insert : GActions.Update,
				Data = JsonSerializer.Serialize(gMenuClient)
			};

			await OnSaved(JsonSerializer.Serialize(_GData), GApiType.EditMenuClient, string.Empty);
		}

		/// <summary>
		/// Shared save path for insert, update and delete. The Success argument is passed unchanged
		/// to CGeneral.SaveAll.
		/// </summary>
		private async Task OnSaved(string obj, GApiType apiType, string Success)
		{
			await Task.Delay(1);

			gMessage.IsLoader = true;
			gMessage.IsSubmit = true;
			StateHasChanged();
			await Task.Delay(1);

			// If SaveAll returns false, the overlay and lock are cleared but the form is not
			// reset, so the user's input stays for another attempt.
			if (!await CGeneral.SaveAll(obj, apiType, Success))
			{
				gMessage.IsLoader = false;
				gMessage.IsSubmit = false;
				StateHasChanged();
				await Task.Delay(1);
				return;
			}

			// After a successful save, the info is reloaded and both forms return to an empty
			// insert state.
			await OnFill(true);
		}

		/// <summary>
		/// Only Type 1 or 2 changes any state, and any other value does nothing. StateHasChanged
		/// runs before SetFocus so the form is rendered with the new values before focus moves.
		/// </summary>
		private async Task OnAddEdit(int Type, bool _IsEdit, int _RowNo, int _Id, int _ParentId, string _TextSub, string _Text, string _Href, string _Icon, bool _IsDisplay)
		{
			await Task.Delay(1);

			if (Type == 1)
			{
				_IsEditAdmin = _IsEdit;
				_TitleAdmin = _TextSub;

				gMenuAdmin.RowNo = _RowNo;
				gMenuAdmin.Id = _Id;
				gMenuAdmin.ParentId = _ParentId;
				gMenuAdmin.Text = _Text;
				gMenuAdmin.Href = _Href;
				gMenuAdmin.Icon = _Icon;
				gMenuAdmin.IsDisplay = _IsDisplay;
				StateHasChanged();

				await CGeneral.SetFocus("InfoMenuAdmin_" + nameof(gMenuAdmin.RowNo));
			}

			if (Type == 2)
			{
				_IsEditClient = _IsEdit;
				_TitleClient = _TextSub;

				gMenuClient.RowNo = _RowNo;
				gMenuClient.Id = _Id;
				gMenuClient.ParentId = _ParentId;
				gMenuClient.Text = _Text;
				gMenuClient.Href = _Href;
				gMenuClient.Icon = _Icon;
				gMenuClient.IsDisplay = _IsDisplay;
				StateHasChanged();

				await CGeneral.SetFocus("InfoMenuClient_" + nameof(gMenuClient.RowNo));
			}
		}

		/// <summary>
		/// Returns this tab's form to a blank insert. Unlike OnFill, it also sets IsDisplay back to
		/// true.
		/// </summary>
		private async Task OnCancel(int Type)
		{
			await Task.Delay(1);

			if (Type == 1)
			{
				_IsEditAdmin = false;
				_TitleAdmin = string.Empty;

				gMenuAdmin.Id = 0;
				gMenuAdmin.ParentId = 0;
				gMenuAdmin.RowNo = 0;
				gMenuAdmin.Text = string.Empty;
				gMenuAdmin.Href = string.Empty;
				gMenuAdmin.Icon = string.Empty;
				gMenuAdmin.IsDisplay = true;
				StateHasChanged();

				await CGeneral.SetFocus("InfoMenuAdmin_" + nameof(gMenuAdmin.RowNo));
			}

			if (Type == 2)
			{
				_IsEditClient = false;
				_TitleClient = string.Empty;

				gMenuClient.Id = 0;
				gMenuClient.ParentId = 0;
				gMenuClient.RowNo = 0;
				gMenuClient.Text = string.Empty;
				gMenuClient.Href = string.Empty;
				gMenuClient.Icon = string.Empty;
				gMenuClient.IsDisplay = true;
				StateHasChanged();

				await CGeneral.SetFocus("InfoMenuClient_" + nameof(gMenuClient.RowNo));
			}
		}

		/// <summary>
		/// Deletion is confirmed with the node's text. The full record is then looked up by Id in
		/// the flat MenuAdmin or MenuClient list, and First throws if no entry has that Id.
		/// </summary>
		private async Task OnRemove(int Type, int _Id, string _Text)
		{
			await Task.Delay(1);

			if (CGeneral.SetInfo is null) { return; }
			if (Type != 1 && Type != 2) { return; }

			if (!await CGeneral.MsgBox(GActions.Delete, _Text)) { return; }
			GData _GData = new GData();

			if (Type == 1)
			{
				_GData.Actions = GActions.Delete;
				_GData.Data = JsonSerializer.Serialize(CGeneral.SetInfo.MenuAdmin.First(P => P.Id == _Id));
				await OnSaved(JsonSerializer.Serialize(_GData), GApiType.EditMenuAdmin, string.Empty);
			}

			if (Type == 2)
			{
				_GData.Actions = GActions.Delete;
				_GData.Data = JsonSerializer.Serialize(CGeneral.SetInfo.MenuClient.First(P => P.Id == _Id));
				await OnSaved(JsonSerializer.Serialize(_GData), GApiType.EditMenuClient, string.Empty);
			}
		}

		#endregion Button


		#region Load and Fills

		/// <summary>
		/// Only the first render loads data. Without form permission, the loader is cleared and the
		/// card stays hidden, so only the Loading component remains.
		/// </summary>
		protected override async Task OnAfterRenderAsync(bool FirstRender)
		{
			await Task.Delay(1);
			if (FirstRender)
			{
				if (await CGeneral.UserFormPermission())
					await OnFill(false);
				else
				{
					gMessage.IsLoader = false;
					gMessage.IsViewForm = false;
					StateHasChanged();
				}
			}


			base.OnAfterRender(FirstRender);
		}

		/// <summary>
		/// Reload is false on the first load and true after a save, and it is passed to
		/// CGeneral.GetInfo. The trees read CGeneral.SetInfo during rendering, so the final
		/// StateHasChanged redraws them from whatever GetInfo loaded.
		/// </summary>
		private async Task OnFill(bool Reload)
		{
			await Task.Delay(1);
			await CGeneral.GetInfo(Reload);


			// Both forms are cleared to an insert with no parent. IsDisplay is left unchanged
			// here, so after a save it keeps its last value until OnCancel or OnAddEdit sets it.
			gMenuAdmin.Id = 0;
			gMenuAdmin.ParentId = 0;
			gMenuAdmin.RowNo = 0;
			gMenuAdmin.Text = string.Empty;
			gMenuAdmin.Href = string.Empty;
			gMenuAdmin.Icon = string.Empty;

			gMenuClient.Id = 0;
			gMenuClient.ParentId = 0;
			gMenuClient.RowNo = 0;
			gMenuClient.Text = string.Empty;
			gMenuClient.Href = string.Empty;
			gMenuClient.Icon = string.Empty;

			_IsEditAdmin = false;
			_TitleAdmin = string.Empty;
			_IsEditClient = false;
			_TitleClient = string.Empty;

			// Releases the submit lock and shows the form. On the first load this is what first
			// makes the card visible.
			gMessage.IsSubmit = false;
			gMessage.IsLoader = false;
			gMessage.IsViewForm = true;
			StateHasChanged();
		}

		#endregion Load and Fills
	}
}
