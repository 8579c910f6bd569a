/*
 * Renders a currency management page entirely in C#: a searchable, paged table of currency rows
 * beside a form that creates or edits one row at a time. After the first render it checks the
 * user's permission, and then OnFill loads the currency list and the category list through
 * CGeneral and resets the form. Editing a row copies it into the shared gArz model and splits its
 * pipe-joined ServiceCode into nine category picks. Submitting validates the fields, joins the
 * picks back into ServiceCode, asks for confirmation, serializes the model to JSON and hands it to
 * OnSaved, which saves it and reloads everything through OnFill. Deletes take the same OnSaved
 * path, and the flags in gMessage decide what renders and block repeated submits while a save is
 * pending.
 */
using System.Text.Json;
using Management.Layout;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Management.Pages.SettingService
{
	[Route("/SettingService/Arz")]
	public class Arz : ComponentBase
	{
		/// <summary>
		/// Prefix for the input element ids, so that CGeneral.SetFocus can target a field by the
		/// same string, e.g. "TableCurrencies_" + "RowNo" gives "TableCurrencies_RowNo".
		/// </summary>
		private string InputProperty = "TableCurrencies_";

		/// <summary>
		/// Holds the page's UI state: the loader and form-visibility flags, the edit and submit
		/// flags, and the table search text.
		/// </summary>
		private GMessage gMessage = new();
		/// <summary>
		/// The single form model for both create and edit; OnFill resets it to Id 0, and OnRowEdit
		/// copies a table row's values into it field by field.
		/// </summary>
		private TableCurrencies gArz = new();
		/// <summary>
		/// Rows shown in the table; OnFill replaces the whole set, and OnSubmit scans it for
		/// duplicate RowNo, Name and NameFa values.
		/// </summary>
		private HashSet<TableCurrencies> gArzList = [];
		/// <summary>
		/// Categories offered by every autocomplete and used to turn ServiceCode ids back into
		/// objects; it stays empty until OnFill obtains CGeneral.SetApiData.
		/// </summary>
		private HashSet<CategoryRoot> gCategoryList = [];

		/// <summary>
		/// These nine selections each fill one fixed slot of gArz.ServiceCode, in declaration order
		/// from HavalehPersonal (slot 0) to Melly_Sell (slot 8); null means no selection and is
		/// written as "0".
		/// </summary>
		private CategoryRoot HavalehPersonal;
		private CategoryRoot HavalehCo;
		private CategoryRoot Azad;
		private CategoryRoot Sana_Buy;
		private CategoryRoot Sana_Sell;
		private CategoryRoot Nima_Buy;
		private CategoryRoot Nima_Sell;
		private CategoryRoot Melly_Buy;
		private CategoryRoot Melly_Sell;

		/// <summary>
		/// Shared fragment that renders a plain MudDivider; BuildFields places it between groups of
		/// form fields.
		/// </summary>
		private static readonly RenderFragment Divider = builder =>
		{
			builder.OpenComponent<MudDivider>(0);
			builder.CloseComponent();
		};

		#region Layout
		/// <summary>
		/// Always renders the breakpoint provider and the Loading component, and renders the card
		/// with the table and the form only while gMessage.IsViewForm is true; every sequence
		/// number is a fixed literal so the renderer can match elements between renders.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MudBreakpointProvider>(0);
			// Passes breakpoint changes to MudThemes, whose _BreakpointStart is read by BuildRow
			// to size the action column.
			builder.AddComponentParameter(1, "OnBreakpointChanged", EventCallback.Factory.Create<Breakpoint>(this, e => MudThemes.BreakpointChanged(e)));
			builder.CloseComponent();

			builder.OpenComponent<Loading>(2);
			builder.AddComponentParameter(3, "IsVisible", gMessage.IsLoader);
			builder.AddComponentParameter(4, "IsViewForm", gMessage.IsViewForm);
			builder.CloseComponent();

			// OnAfterRenderAsync sets IsViewForm to false when the permission check fails, and
			// from then on only the loader part renders.
			if (!gMessage.IsViewForm) { return; }

			builder.OpenComponent<MudCard>(5);
			builder.AddAttribute(6, "ChildContent", (RenderFragment)(card =>
			{
				card.OpenComponent<HeaderForm>(0);
				// The resource strings pack several labels separated by "|"; the title is the
				// third part.
				card.AddComponentParameter(1, "Title", ResourceLabel.CategoryType.Split("|")[2]);
				card.CloseComponent();

				card.OpenComponent<MudCardContent>(2);
				card.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
				{
					content.OpenComponent<MudGrid>(0);
					content.AddComponentParameter(1, "Spacing", 1);
					content.AddAttribute(2, "ChildContent", (RenderFragment)(grid =>
					{
						// On large screens the table sits first and the form second; below lg the
						// order classes move the form above the table.
						AddColumn(grid, 0, "order-last order-sm-last order-md-last order-lg-first", BuildTable);
						AddColumn(grid, 1, "order-first order-sm-first order-md-first order-lg-last", BuildForm);
					}));
					content.CloseComponent();
				}));
				card.CloseComponent();
			}));
			builder.CloseComponent();
		}
		/// <summary>
		/// The region lets the inner sequence numbers start again at 0 for each column without
		/// clashing; the column is full width below lg and half width from lg.
		/// </summary>
		private static void AddColumn(RenderTreeBuilder builder, int sequence, string css, RenderFragment content)
		{
			builder.OpenRegion(sequence);
			builder.OpenComponent<MudItem>(0);
			builder.AddComponentParameter(1, "xs", 12);
			builder.AddComponentParameter(2, "sm", 12);
			builder.AddComponentParameter(3, "md", 12);
			builder.AddComponentParameter(4, "lg", 6);
			builder.AddComponentParameter(5, "Class", css);
			builder.AddAttribute(6, "ChildContent", content);
			builder.CloseComponent();
			builder.CloseRegion();
		}
		/// <summary>
		/// Wraps one form field in a grid item inside its own region; half puts two items per row
		/// from sm up, and css is added only when it is given.
		/// </summary>
		private static void AddFormItem(RenderTreeBuilder builder, int sequence, bool half, RenderFragment content, string css = null)
		{
			builder.OpenRegion(sequence);
			builder.OpenComponent<MudItem>(0);
			builder.AddComponentParameter(1, "xs", 12);
			if (half) { builder.AddComponentParameter(2, "sm", 6); }
			if (css != null) { builder.AddComponentParameter(3, "Class", css); }
			builder.AddAttribute(4, "ChildContent", content);
			builder.CloseComponent();
			builder.CloseRegion();
		}
		private void BuildTable(RenderTreeBuilder builder)
		{
			// The table binds directly to gArzList and runs OnFilterFunc on each row against
			// gMessage.Search, so clearing or replacing the set changes what it shows.
			builder.OpenComponent<MudTable<TableCurrencies>>(0);
			builder.AddComponentParameter(1, "Items", (IEnumerable<TableCurrencies>)gArzList);
			builder.AddComponentParameter(2, "Loading", MudThemes.Table_Loading);
			builder.AddComponentParameter(3, "LoadingProgressColor", Color.Inherit);
			builder.AddComponentParameter(4, "FixedHeader", true);
			builder.AddComponentParameter(5, "Breakpoint", Breakpoint.Xs);
			builder.AddComponentParameter(6, "Dense", MudThemes._Dense);
			builder.AddComponentParameter(7, "Hover", true);
			builder.AddComponentParameter(8, "ReadOnly", true);
			builder.AddComponentParameter(9, "CanCancelEdit", true);
			builder.AddComponentParameter(10, "SortLabel", ResourceLabel.Sort);
			builder.AddComponentParameter(11, "Filter", new Func<TableCurrencies, bool>(OnFilterFunc));
			builder.AddAttribute(12, "ToolBarContent", (RenderFragment)BuildSearch);
			// Each row item becomes a fragment built by BuildRow, which captures that item for its
			// buttons.
			builder.AddAttribute(13, "RowTemplate", (RenderFragment<TableCurrencies>)(item => row => BuildRow(row, item)));
			builder.AddAttribute(14, "NoRecordsContent", (RenderFragment)(empty => empty.AddContent(0, ResourceMessage.AlertGrid)));
			builder.AddAttribute(15, "PagerContent", (RenderFragment)BuildPager);
			builder.CloseComponent();
		}
		private void BuildSearch(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MudTextField<string>>(0);
			builder.AddComponentParameter(1, "Label", ResourceLabel.SearchDot);
			builder.AddComponentParameter(2, "Immediate", true);
			builder.AddComponentParameter(3, "Variant", MudThemes._Variant);
			builder.AddComponentParameter(4, "Margin", MudThemes._Margin);
			builder.AddComponentParameter(5, "Adornment", Adornment.End);
			builder.AddComponentParameter(6, "AdornmentIcon", Icons.Material.Filled.Search);
			builder.AddComponentParameter(7, "IconSize", MudThemes._Size);
			builder.AddComponentParameter(8, "Value", gMessage.Search);
			// With Immediate set, each keystroke updates gMessage.Search and the table filter runs
			// again.
			builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<string>(this, v => gMessage.Search = v));
			builder.CloseComponent();
		}
		private void BuildRow(RenderTreeBuilder builder, TableCurrencies item)
		{
			builder.OpenComponent<MudTh>(0);
			// The action column gets a fixed 110px width unless the breakpoint start is Xs, where
			// the width is left to the layout.
			builder.AddComponentParameter(1, "Style", MudThemes._BreakpointStart == Breakpoint.Xs ? "" : "width:110px;");
			builder.AddAttribute(2, "ChildContent", (RenderFragment)(cell =>
			{
				cell.OpenElement(0, "div");
				cell.AddAttribute(1, "class", "d-flex justify-center");
				cell.AddAttribute(2, "style", "width:100%;");
				// The lambdas capture this row's item, so Edit and Delete act on the row that was
				// clicked.
				AddRowButton(cell, 3, ResourceBottom.Edit, Color.Warning, Icons.Material.Filled.Edit, () => OnRowEdit(item));
				AddRowButton(cell, 4, ResourceBottom.Delete, Color.Error, Icons.Material.Filled.Delete, () => OnRemove(item));
				cell.CloseElement();
			}));
			builder.CloseComponent();

			builder.OpenComponent<MudTd>(3);
			builder.AddAttribute(4, "ChildContent", (RenderFragment)(cell =>
			{
				cell.OpenComponent<MudStack>(0);
				cell.AddComponentParameter(1, "Row", true);
				cell.AddComponentParameter(2, "Spacing", 1);
				cell.AddAttribute(3, "ChildContent", (RenderFragment)(stack =>
				{
					stack.OpenComponent<MudChip<string>>(0);
					// The chip shows RowNo, with a green check when the row is displayed and a red
					// cross when it is not.
					stack.AddComponentParameter(1, "Icon", item.IsDisplay ? Icons.Material.Filled.Check : Icons.Material.Filled.Close);
					stack.AddComponentParameter(2, "IconColor", item.IsDisplay ? Color.Success : Color.Error);
					stack.AddComponentParameter(3, "Size", MudThemes._Size);
					stack.AddComponentParameter(4, "Label", true);
					stack.AddComponentParameter(5, "Color", Color.Inherit);
					stack.AddAttribute(6, "ChildContent", (RenderFragment)(chip => chip.AddContent(0, item.RowNo)));
					stack.CloseComponent();

					stack.OpenComponent<MudText>(7);
					stack.AddAttribute(8, "ChildContent", (RenderFragment)(text =>
					{
						text.AddContent(0, item.Name);
						text.AddMarkupContent(1, "<br>");
						text.AddContent(2, item.NameFa);
					}));
					stack.CloseComponent();
				}));
				cell.CloseComponent();
			}));
			builder.CloseComponent();
		}
		/// <summary>
		/// Builds a tooltip-wrapped icon button inside its own region; the Func&lt;Task&gt; is
		/// wrapped in an EventCallback so the async handler is awaited and the component re-renders
		/// afterwards.
		/// </summary>
		private void AddRowButton(RenderTreeBuilder builder, int sequence, string text, Color color, string icon, Func<Task> onClick)
		{
			builder.OpenRegion(sequence);
			builder.OpenComponent<MudTooltip>(0);
			builder.AddComponentParameter(1, "Text", text);
			builder.AddComponentParameter(2, "Color", color);
			builder.AddAttribute(3, "ChildContent", (RenderFragment)(button =>
			{
				button.OpenComponent<MudIconButton>(0);
				button.AddComponentParameter(1, "Color", color);
				button.AddComponentParameter(2, "Size", MudThemes._Size);
				button.AddComponentParameter(3, "Icon", icon);
				button.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
				button.CloseComponent();
			}));
			builder.CloseComponent();
			builder.CloseRegion();
		}
		private void BuildPager(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MudTablePager>(0);
			builder.AddComponentParameter(1, "HorizontalAlignment", HorizontalAlignment.Center);
			builder.AddComponentParameter(2, "PageSizeOptions", MudThemes.TablePage_Size);
			// An empty string is passed so the pager shows no rows-per-page caption text.
			builder.AddComponentParameter(3, "RowsPerPageString", "");
			builder.AddComponentParameter(4, "InfoFormat", MudThemes.TablePage_InfoFormat);
			builder.CloseComponent();
		}
		/// <summary>
		/// Builds an EditForm over gArz whose OnSubmit goes to OnSubmit, where the required, range
		/// and duplicate checks are made by hand.
		/// </summary>
		private void BuildForm(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MudPaper>(0);
			builder.AddComponentParameter(1, "Elevation", 0);
			builder.AddComponentParameter(2, "Outlined", true);
			builder.AddComponentParameter(3, "Class", "pa-2");
			builder.AddAttribute(4, "ChildContent", (RenderFragment)(paper =>
			{
				paper.OpenComponent<EditForm>(0);
				paper.AddComponentParameter(1, "Model", gArz);
				paper.AddComponentParameter(2, "OnSubmit", EventCallback.Factory.Create<EditContext>(this, OnSubmit));
				paper.AddComponentParameter(3, "novalidate", true);
				paper.AddComponentParameter(4, "autocomplete", "off");
				// The EditContext argument is ignored, and the fields read and write gArz
				// directly.
				paper.AddAttribute(5, "ChildContent", (RenderFragment<EditContext>)(context => fields => BuildFields(fields)));
				paper.CloseComponent();
			}));
			builder.CloseComponent();
		}
		private void BuildFields(RenderTreeBuilder builder)
		{
			builder.OpenComponent<DataAnnotationsValidator>(0);
			builder.CloseComponent();

			builder.OpenComponent<MudGrid>(1);
			builder.AddComponentParameter(2, "Spacing", 1);
			builder.AddAttribute(3, "ChildContent", (RenderFragment)(grid =>
			{
				// Row number and precision share the first row, then the English and Persian
				// names, then the category pickers in groups split by dividers.
				AddFormItem(grid, 0, true, BuildRowNoField);
				AddFormItem(grid, 1, true, BuildPercentsField);
				// The label joins the first and second parts of the Name resource; the Persian
				// field below uses the first and third parts.
				AddFormItem(grid, 2, true, field => AddTextField(field, "Name", ResourceLabel.Name.Split("|")[0] + " " + ResourceLabel.Name.Split("|")[1], gArz.Name, v => gArz.Name = v, "direction-ltr"));
				AddFormItem(grid, 3, true, field => AddTextField(field, "NameFa", ResourceLabel.Name.Split("|")[0] + " " + ResourceLabel.Name.Split("|")[2], gArz.NameFa, v => gArz.NameFa = v, null));

				// The free-market picker is shown first, although its id is stored in slot 2 of
				// ServiceCode.
				AddFormItem(grid, 4, false, field => AddCategoryField(field, ResourceLabel.ServiceCode.Split("|")[0] + " " + ResourceLabel.ArzType.Split("|")[1], GCategoryType.Azad, Azad, v => Azad = v));
				AddFormItem(grid, 5, false, Divider);

				// Both transfer pickers search the same Havaleh category type but store into
				// separate fields, which fill slots 0 and 1.
				AddFormItem(grid, 6, true, field => AddCategoryField(field, ResourceLabel.ArzType.Split("|")[0] + " " + ResourceLabel.ArzPCType.Split("|")[0], GCategoryType.Havaleh, HavalehPersonal, v => HavalehPersonal = v));
				AddFormItem(grid, 7, true, field => AddCategoryField(field, ResourceLabel.ArzType.Split("|")[0] + " " + ResourceLabel.ArzPCType.Split("|")[1], GCategoryType.Havaleh, HavalehCo, v => HavalehCo = v));
				AddFormItem(grid, 8, false, Divider);

				AddFormItem(grid, 9, true, field => AddCategoryField(field, ResourceLabel.ArzType.Split("|")[2] + " (" + ResourceLabel.Buy + ")", GCategoryType.SanaBuy, Sana_Buy, v => Sana_Buy = v));
				AddFormItem(grid, 10, true, field => AddCategoryField(field, ResourceLabel.ArzType.Split("|")[2] + " (" + ResourceLabel.Sell + ")", GCategoryType.SanaSell, Sana_Sell, v => Sana_Sell = v));
				AddFormItem(grid, 11, false, Divider);

				AddFormItem(grid, 12, true, field => AddCategoryField(field, ResourceLabel.ArzType.Split("|")[3] + " (" + ResourceLabel.Buy + ")", GCategoryType.NimaBuy, Nima_Buy, v => Nima_Buy = v));
				AddFormItem(grid, 13, true, field => AddCategoryField(field, ResourceLabel.ArzType.Split("|")[3] + " (" + ResourceLabel.Sell + ")", GCategoryType.NimaSell, Nima_Sell, v => Nima_Sell = v));
				AddFormItem(grid, 14, false, Divider);

				AddFormItem(grid, 15, true, field => AddCategoryField(field, ResourceLabel.ArzType.Split("|")[4] + " (" + ResourceLabel.Buy + ")", GCategoryType.MellyBuy, Melly_Buy, v => Melly_Buy = v));
				AddFormItem(grid, 16, true, field => AddCategoryField(field, ResourceLabel.ArzType.Split("|")[4] + " (" + ResourceLabel.Sell + ")", GCategoryType.MellySell, Melly_Sell, v => Melly_Sell = v));
				AddFormItem(grid, 17, false, Divider);

				AddFormItem(grid, 18, false, BuildDisplaySwitch);
				AddFormItem(grid, 19, false, Divider);
				AddFormItem(grid, 20, false, BuildButtons, "d-flex justify-center flex-grow-1 gap-4 pt-3");
			}));
			builder.CloseComponent();
		}
		/// <summary>
		/// The RowNo input is limited to 0..9999 and four characters; OnSubmit checks again for 0
		/// and for values above 9999.
		/// </summary>
		private void BuildRowNoField(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MudNumericField<int>>(0);
			builder.AddComponentParameter(1, "id", InputProperty + "RowNo");
			builder.AddComponentParameter(2, "Label", ResourceLabel.Id);
			builder.AddComponentParameter(3, "AutoFocus", true);
			builder.AddComponentParameter(4, "Required", true);
			builder.AddComponentParameter(5, "RequiredError", string.Empty);
			builder.AddComponentParameter(6, "Min", 0);
			builder.AddComponentParameter(7, "Max", 9999);
			builder.AddComponentParameter(8, "MaxLength", 4);
			builder.AddComponentParameter(9, "HideSpinButtons", true);
			builder.AddComponentParameter(10, "Variant", MudThemes._Variant);
			builder.AddComponentParameter(11, "Margin", MudThemes._Margin);
			builder.AddComponentParameter(12, "FullWidth", true);
			builder.AddComponentParameter(13, "Class", "direction-ltr");
			builder.AddComponentParameter(14, "Value", gArz.RowNo);
			builder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<int>(this, v => gArz.RowNo = v));
			builder.CloseComponent();
		}
		private void BuildPercentsField(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MudSelect<int>>(0);
			builder.AddComponentParameter(1, "id", InputProperty + "Percents");
			// The label joins the first two parts of the Precisions resource.
			builder.AddComponentParameter(2, "Label", ResourceLabel.Precisions.Split("|")[0] + " " + ResourceLabel.Precisions.Split("|")[1]);
			builder.AddComponentParameter(3, "Variant", MudThemes._Variant);
			builder.AddComponentParameter(4, "Margin", MudThemes._Margin);
			builder.AddComponentParameter(5, "AdornmentIcon", Icons.Material.Filled.SelectAll);
			builder.AddComponentParameter(6, "AnchorOrigin", Origin.BottomCenter);
			builder.AddComponentParameter(7, "IconSize", MudThemes._Size);
			builder.AddComponentParameter(8, "FullWidth", true);
			builder.AddComponentParameter(9, "Value", gArz.Percents);
			builder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<int>(this, v => gArz.Percents = v));
			builder.AddAttribute(11, "ChildContent", (RenderFragment)(options =>
			{
				// Each Key/Value pair from GGeneral.Decimals() becomes one option, which stores
				// the Key in gArz.Percents and shows the Value.
				foreach (var item in GGeneral.Decimals())
				{
					options.OpenComponent<MudSelectItem<int>>(0);
					options.AddComponentParameter(1, "Value", item.Key);
					options.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, item.Value)));
					options.CloseComponent();
				}
			}));
			builder.CloseComponent();
		}
		/// <summary>
		/// Shared by the two name fields; key becomes the element id suffix so that OnSubmit and
		/// OnRowEdit can focus the field, and input is capped at 70 characters.
		/// </summary>
		private void AddTextField(RenderTreeBuilder builder, string key, string label, string value, Action<string> setValue, string css)
		{
			builder.OpenComponent<MudTextField<string>>(0);
			builder.AddComponentParameter(1, "id", InputProperty + key);
			builder.AddComponentParameter(2, "Label", label);
			builder.AddComponentParameter(3, "Required", true);
			builder.AddComponentParameter(4, "RequiredError", string.Empty);
			builder.AddComponentParameter(5, "MaxLength", 70);
			builder.AddComponentParameter(6, "Variant", MudThemes._Variant);
			builder.AddComponentParameter(7, "Margin", MudThemes._Margin);
			builder.AddComponentParameter(8, "FullWidth", true);
			if (css != null) { builder.AddComponentParameter(9, "Class", css); }
			builder.AddComponentParameter(10, "Value", value);
			builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
			builder.CloseComponent();
		}
		/// <summary>
		/// Builds an autocomplete over gCategoryList that is limited to one category type; the
		/// value is held in the caller's field through setValue.
		/// </summary>
		private void AddCategoryField(RenderTreeBuilder builder, string label, GCategoryType categoryType, CategoryRoot value, Action<CategoryRoot> setValue)
		{
			builder.OpenComponent<MudAutocomplete<CategoryRoot>>(0);
			builder.AddComponentParameter(1, "Label", label);
			// The cancellation token is not passed on; every search goes to CategorySearch with
			// this picker's type.
			builder.AddComponentParameter(2, "SearchFunc", new Func<string, CancellationToken, Task<IEnumerable<CategoryRoot>>>((e, token) => CategorySearch(categoryType, e)));
			// Shows the category Name, or an empty string when Name is null; a null selection maps
			// to null text.
			builder.AddComponentParameter(3, "ToStringFunc", new Func<CategoryRoot, string>(v => v != null ? v.Name ?? "" : null));
			builder.AddComponentParameter(4, "ShowProgressIndicator", true);
			// When the text is erased the value resets, so the field becomes null and OnSubmit
			// writes "0" for that slot.
			builder.AddComponentParameter(5, "ResetValueOnEmptyText", true);
			builder.AddComponentParameter(6, "CoerceText", true);
			builder.AddComponentParameter(7, "CoerceValue", false);
			builder.AddComponentParameter(8, "Variant", MudThemes._Variant);
			builder.AddComponentParameter(9, "Margin", MudThemes._Margin);
			builder.AddComponentParameter(10, "AdornmentIcon", Icons.Material.Filled.Search);
			builder.AddComponentParameter(11, "AnchorOrigin", Origin.BottomCenter);
			builder.AddComponentParameter(12, "IconSize", MudThemes._Size);
			builder.AddComponentParameter(13, "FullWidth", true);
			builder.AddComponentParameter(14, "Value", value);
			builder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<CategoryRoot>(this, setValue));
			builder.CloseComponent();
		}
		private void BuildDisplaySwitch(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MudSwitch<bool>>(0);
			// The label uses the first part of the IsDisplay resource when the row is displayed
			// and the second part when it is hidden.
			builder.AddComponentParameter(1, "Label", gArz.IsDisplay ? ResourceLabel.IsDisplay.Split("|")[0] : ResourceLabel.IsDisplay.Split("|")[1]);
			builder.AddComponentParameter(2, "ThumbIcon", gArz.IsDisplay ? Icons.Material.Filled.Check : Icons.Material.Filled.Close);
			builder.AddComponentParameter(3, "ThumbIconColor", gArz.IsDisplay ? Color.Success : Color.Error);
			builder.AddComponentParameter(4, "Value", gArz.IsDisplay);
			builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<bool>(this, v => gArz.IsDisplay = v));
			builder.CloseComponent();
		}
		private void BuildButtons(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MudButton>(0);
			builder.AddComponentParameter(1, "ButtonType", ButtonType.Submit);
			builder.AddComponentParameter(2, "Variant", MudThemes._VariantButton);
			// The icon shows edit while a row is being edited and save when a new row is being
			// created.
			builder.AddComponentParameter(3, "StartIcon", gMessage.IsEdit ? Icons.Material.Filled.Edit : Icons.Material.Filled.Save);
			builder.AddComponentParameter(4, "Color", Color.Primary);
			// Disabled while IsSubmit is set, which covers the confirmation dialog and the save in
			// progress.
			builder.AddComponentParameter(5, "Disabled", gMessage.IsSubmit);
			builder.AddComponentParameter(6, "FullWidth", true);
			builder.AddAttribute(7, "ChildContent", (RenderFragment)(text => text.AddContent(0, ResourceBottom.Ok)));
			builder.CloseComponent();

			builder.OpenComponent<MudIconButton>(8);
			builder.AddComponentParameter(9, "Variant", Variant.Filled);
			builder.AddComponentParameter(10, "Color", Color.Warning);
			builder.AddComponentParameter(11, "Icon", Icons.Material.Filled.Close);
			// The close button discards the form by calling OnFill(false), which clears all fields
			// and leaves edit mode; after a save, OnSaved passes true instead.
			builder.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFill(false)));
			builder.CloseComponent();
		}
		#endregion

		/// <summary>
		/// Returns the categories of the given type ordered by Name; an empty search text returns
		/// all of that type, and any other text keeps the names that contain it (case-sensitive).
		/// For example, Havaleh categories "B", "A", "C" with empty text come back as A, B, C.
		/// </summary>
		private async Task<IEnumerable<CategoryRoot>> CategorySearch(GCategoryType _CategoryType, string value)
		{
			// The one-millisecond delay makes the method yield before it does any work; the same
			// pattern begins the other async handlers.
			await Task.Delay(1);
			// An empty category list gives an empty result before any filtering.
			if (gCategoryList.Count == 0) { return gCategoryList.ToArray(); }
			if (string.IsNullOrEmpty(value)) { return gCategoryList.Where(P => P.Type == _CategoryType).OrderBy(P => P.Name).ToArray(); }
			return gCategoryList.Where(x => x.Type == _CategoryType && x.Name.Contains(value)).OrderBy(P => P.Name).ToArray();
		}
		private bool OnFilterFunc(TableCurrencies element)
		{
			return OnFilters(element, gMessage.Search);
		}
		/// <summary>
		/// Blank or whitespace-only search text matches every row; otherwise a row matches when
		/// Name, NameFa or the decimal text of RowNo contains the text, e.g. "12" matches RowNo 12
		/// and RowNo 112.
		/// </summary>
		private bool OnFilters(TableCurrencies element, string searchString)
		{
			if (string.IsNullOrWhiteSpace(searchString)) return true;
			if (element.Name.Contains(searchString)) return true;
			if (element.NameFa.Contains(searchString)) return true;
			if (element.RowNo.ToString().Contains(searchString)) return true;
			return false;
		}
		/// <summary>
		/// Copies the clicked row into gArz one field at a time, so the table row itself is not
		/// touched while the form is edited.
		/// </summary>
		private async Task OnRowEdit(TableCurrencies _Category)
		{
			await Task.Delay(1);
			gMessage.IsEdit = true;
			gArz.Id = _Category.Id;
			gArz.RowNo = _Category.RowNo;
			gArz.Name = _Category.Name;
			gArz.NameFa = _Category.NameFa;
			gArz.Percents = _Category.Percents;
			gArz.IsDisplay = _Category.IsDisplay;
			gArz.ServiceCode = _Category.ServiceCode;
			// Runs only when ServiceCode contains at least one "|"; a code with no separator
			// leaves the nine pickers as they are.
			if (gArz.ServiceCode.Split("|").Length - 1 != 0)
			{
				// Slots are read by position: 0 and 1 are the Havaleh pickers, 2 is Azad, then
				// buy/sell pairs for Sana (3, 4), Nima (5, 6) and Melly (7, 8); FirstOrDefault
				// gives null when no category has that id.
				HavalehPersonal = gCategoryList.FirstOrDefault(P => P.Id == int.Parse(gArz.ServiceCode.Split("|")[0]));
				HavalehCo = gCategoryList.FirstOrDefault(P => P.Id == int.Parse(gArz.ServiceCode.Split("|")[1]));
				Azad = gCategoryList.FirstOrDefault(P => P.Id == int.Parse(gArz.ServiceCode.Split("|")[2]));

				Sana_Buy = gCategoryList.FirstOrDefault(P => P.Id == int.Parse(gArz.ServiceCode.Split("|")[3]));
				Sana_Sell = gCategoryList.FirstOrDefault(P => P.Id == int.Parse(gArz.ServiceCode.Split("|")[4]));

				Nima_Buy = gCategoryList.FirstOrDefault(P => P.Id == int.Parse(gArz.ServiceCode.Split("|")[5]));
				Nima_Sell = gCategoryList.FirstOrDefault(P => P.Id == int.Parse(gArz.ServiceCode.Split("|")[6]));

				Melly_Buy = gCategoryList.FirstOrDefault(P => P.Id == int.Parse(gArz.ServiceCode.Split("|")[7]));
				Melly_Sell = gCategoryList.FirstOrDefault(P => P.Id == int.Parse(gArz.ServiceCode.Split("|")[8]));
			}
			// Re-renders so the form shows the copied values before focus moves to the Name field.
			StateHasChanged();
			await CGeneral.SetFocus(InputProperty + "Name");
		}
		/// <summary>
		/// Checks the fields in a fixed order and stops at the first failure by focusing that
		/// field; a snackbar appears only for a row number that is too large and for duplicates.
		/// </summary>
		private async Task OnSubmit()
		{
			await Task.Delay(1);
			// Returns at once while a previous submit is still awaiting confirmation or saving.
			if (gMessage.IsSubmit) { return; }

			if (gArz.RowNo == 0) {
				await CGeneral.SetFocus(InputProperty + "RowNo");
				return;
			}
			if (gArz.RowNo > 9999) {
				// The message template has "@@" replaced by the limit 9999 and "##" replaced by
				// the field label.
				CGeneral.OnSnackbar(ResourceMessage.AlertNumberFieldLen.Replace("@@", "9999").Replace("##", ResourceLabel.Id), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + "RowNo");
				return;
			}

			if (gArz.Name.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + "Name");
				return;
			}
			if (gArz.NameFa.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + "NameFa");
				return;
			}

			// Joins the nine picked ids in slot order, using "0" for any empty picker; e.g. only
			// Azad with id 15 and Sana_Buy with id 7 gives "0|0|15|7|0|0|0|0|0".
			gArz.ServiceCode =
				(HavalehPersonal != null ? HavalehPersonal.Id.ToString() : "0") + "|" +
				(HavalehCo != null ? HavalehCo.Id.ToString() : "0") + "|" +
				(Azad != null ? Azad.Id.ToString() : "0") + "|" +

				(Sana_Buy != null ? Sana_Buy.Id.ToString() : "0") + "|" +
				(Sana_Sell != null ? Sana_Sell.Id.ToString() : "0") + "|" +

				(Nima_Buy != null ? Nima_Buy.Id.ToString() : "0") + "|" +
				(Nima_Sell != null ? Nima_Sell.Id.ToString() : "0") + "|" +

				(Melly_Buy != null ? Melly_Buy.Id.ToString() : "0") + "|" +
				(Melly_Sell != null ? Melly_Sell.Id.ToString() : "0");

			// Every duplicate check skips the record with the same Id, so an edited row is not
			// compared with itself; RowNo must be unique among the other rows.
			if (gArzList.Any(P => P.Id != gArz.Id && P.RowNo == gArz.RowNo))
			{
				CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Id), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + "RowNo");
				return;
			}

			// The input name is trimmed before comparison, while stored names are compared as they
			// are, by exact case-sensitive equality.
			if (gArzList.Any(P => P.Id != gArz.Id && P.Name == gArz.Name.Trim()))
			{
				CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", gArz.Name), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + "Name");
				return;
			}
			if (gArzList.Any(P => P.Id != gArz.Id && P.NameFa == gArz.NameFa.Trim()))
			{
				CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", gArz.NameFa), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + "NameFa");
				return;
			}

			// The trimmed names are stored only after every check has passed.
			gArz.Name = gArz.Name.Trim();
			gArz.NameFa = gArz.NameFa.Trim();
			// Sets IsSubmit before the dialog opens, so the submit button is disabled and re-entry
			// is blocked while the user decides.
			gMessage.IsSubmit = true;
			StateHasChanged();

			// A declined confirmation clears IsSubmit and keeps the form as it is.
			if (!await CGeneral.MsgBox(gMessage.IsEdit ? GActions.Edit : GActions.Create, string.Empty))
			{
				gMessage.IsSubmit = false;
				StateHasChanged();
				return;
			}

			// The model is serialized to a JSON string and stored in Data, and then the whole
			// GData envelope is serialized again, so the payload holds JSON inside a JSON string.
			GData gData = new()
			{
				Actions = !gMessage.IsEdit ? GActions.Create : GActions.Edit,
				Data = JsonSerializer.Serialize(gArz, (JsonSerializerOptions)null)
			};
			await OnSaved(JsonSerializer.Serialize(gData, (JsonSerializerOptions)null), GApiType.Category, string.Empty);
		}
		/// <summary>
		/// Shared by save and delete: it shows the loader, locks submitting and calls
		/// CGeneral.SaveAll; on failure the flags are cleared and the form keeps its input, and on
		/// success OnFill(true) reloads the lists and resets the form.
		/// </summary>
		private async Task OnSaved(string obj, GApiType apiType, string Success)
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
		/// Asks for confirmation with the row's name, then sends the table row itself as the delete
		/// payload through OnSaved.
		/// </summary>
		private async Task OnRemove(TableCurrencies _Category)
		{
			await Task.Delay(1);
			if (!await CGeneral.MsgBox(GActions.Delete, _Category.Name))
			{
				return;
			}
			
			GData gData = new()
			{
				Actions = GActions.Delete,
				Data = JsonSerializer.Serialize(_Category, (JsonSerializerOptions)null)
			};
			await OnSaved(JsonSerializer.Serialize(gData, (JsonSerializerOptions)null), GApiType.Category, string.Empty);
		}
		#region Common
		/// <summary>
		/// Loading happens only after the first render: a user who passes the permission check gets
		/// OnFill, while any other user gets the loader hidden and the form removed.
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
		/// <summary>
		/// Reloads both lists and then puts the form back into create mode; it runs after the first
		/// render, after a successful save, and when the form is cancelled.
		/// </summary>
		private async Task OnFill(bool Reload)
		{
			await Task.Delay(1);
			// Reload is passed to GetCategory unchanged, as false from the first load and from
			// cancel and as true after a save.
			await CGeneral.GetCategory(Reload);
			// If CGeneral.SetCategory is null after loading, the table is left empty.
			gArzList.Clear();
			if (CGeneral.SetCategory != null)
			{
				// Displayed rows come first, and within each group the rows are ordered by RowNo
				// ascending.
				gArzList = CGeneral.SetCategory.Currency.OrderByDescending(P => P.IsDisplay).ThenBy(P => P.RowNo).ToHashSet();
			}
			// The category source is requested only when nothing is cached yet; if it stays null,
			// gCategoryList keeps its previous contents.
			if (CGeneral.SetApiData == null)
			{
				await CGeneral.GetTgju();
			}
			if (CGeneral.SetApiData != null)
			{
				gCategoryList = CGeneral.SetApiData;
			}

			// Resets the model for a new record: Id 0, empty names and service code, precision 0,
			// and displayed by default.
			gArz.Id = 0;
			gArz.RowNo = 0;
			gArz.Name = string.Empty;
			gArz.NameFa = string.Empty;
			gArz.Percents = 0;
			gArz.ServiceCode = string.Empty;
			gArz.IsDisplay = true;

			// Clears all nine pickers so that a later submit writes "0" in every slot unless the
			// user picks again.
			HavalehPersonal = null;
			HavalehCo = null;
			Azad = null;
			Sana_Buy = null;
			Sana_Sell = null;
			Nima_Buy = null;
			Nima_Sell = null;
			Melly_Buy = null;
			Melly_Sell = null;

			gMessage.IsEdit = false;
			gMessage.IsSubmit = false;
			gMessage.IsLoader = false;
			// Shows the form and moves focus to the row number, the first field of a new record.
			gMessage.IsViewForm = true;
			StateHasChanged();
			await CGeneral.SetFocus(InputProperty + "RowNo");
		}
		#endregion
	}
}
