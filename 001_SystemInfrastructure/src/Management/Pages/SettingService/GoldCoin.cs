/*
 * A Blazor page at /SettingService/GoldCoin, built by hand with RenderTreeBuilder, that shows gold
 * coin settings in a searchable table next to an add/edit form. On the first render,
 * OnAfterRenderAsync checks permission and then calls OnFill. OnFill loads the rows from
 * CGeneral.SetCategory and the selectable Coin categories from CGeneral.SetApiData, then resets
 * the form. Editing a row copies it into the single form model gGoldCoin. Submit and delete both
 * wrap the data in a GData envelope and send it through OnSaved, which calls CGeneral.SaveAll and
 * reloads through OnFill(true). The gMessage flags are shared by all handlers and decide what
 * renders.
 */
#pragma warning disable CS8618
#pragma warning disable CS8601
#pragma warning disable CS8619
#pragma warning disable CS8602

using System.Text.Json;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using Management.Layout;

using MudBlazor;

namespace Management.Pages.SettingService
{
	[Route("/SettingService/GoldCoin")] public class GoldCoin : ComponentBase
	{
		#region "Property"

		/// <summary>
		/// The category picked in the autocomplete, or null when none is picked. On submit its Id
		/// is stored as text in gGoldCoin.ServiceCode, and OnRowEdit finds it again by parsing
		/// ServiceCode back to an int.
		/// </summary>
		private CategoryRoot ServiceGoldCoin;

		/// <summary>
		/// Prefix for element ids, joined with a property name, as in "TableGoldCoin_RowNo". The
		/// fields use the same ids as CGeneral.SetFocus, so both sides must build them the same
		/// way.
		/// </summary>
		private string InputProperty = "TableGoldCoin_";
		/// <summary>
		/// Shared UI state: loader and form visibility, edit mode, the submit lock and the table
		/// search text.
		/// </summary>
		private GMessage gMessage = new GMessage();
		/// <summary>
		/// The one model instance bound to the EditForm. Handlers change its fields in place rather
		/// than replacing it, so the form keeps the same Model reference.
		/// </summary>
		private TableGoldCoin gGoldCoin = new TableGoldCoin();
		/// <summary>
		/// Rows shown in the table. OnFill clears this set and then replaces it with a freshly
		/// sorted set.
		/// </summary>
		private HashSet<TableGoldCoin> gGoldCoinList = new HashSet<TableGoldCoin>();
		/// <summary>
		/// Source list for the service autocomplete. It holds only Coin-type entries, sorted by
		/// Name in OnFill.
		/// </summary>
		private HashSet<CategoryRoot> gCategoryList = new HashSet<CategoryRoot>();

		#endregion

		#region Render

		/// <summary>
		/// Renders the Loading overlay first and then, only when the form is visible, a card whose
		/// grid holds the table and the form. Each nested RenderFragment has its own builder, so
		/// sequence numbers start again at 0 inside every lambda.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<Loading>(0);
			builder.AddComponentParameter(1, "IsVisible", gMessage.IsLoader);
			builder.AddComponentParameter(2, "IsViewForm", gMessage.IsViewForm);
			builder.CloseComponent();

			// While IsViewForm is false, for example after permission is refused, only the Loading
			// component is emitted.
			if (gMessage.IsViewForm == false)
				return;

			builder.OpenComponent<MudCard>(3);
			builder.AddAttribute(4, "ChildContent", (RenderFragment)(card =>
			{
				card.OpenComponent<HeaderForm>(0);
				// Takes the fifth pipe-separated segment of the resource string, so that string
				// needs at least five segments.
				card.AddComponentParameter(1, "Title", ResourceLabel.CategoryType.Split("|")[4]);
				card.CloseComponent();

				card.OpenComponent<MudCardContent>(2);
				card.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
				{
					content.OpenComponent<MudGrid>(0);
					content.AddComponentParameter(1, "Spacing", 1);
					content.AddAttribute(2, "ChildContent", (RenderFragment)(grid =>
					{
						grid.OpenComponent<MudItem>(0);
						grid.AddComponentParameter(1, "xs", 12);
						grid.AddComponentParameter(2, "sm", 12);
						grid.AddComponentParameter(3, "md", 12);
						grid.AddComponentParameter(4, "lg", 6);
						// On large screens the table sits first; on smaller screens these order
						// classes put it after the form.
						grid.AddComponentParameter(5, "Class", "order-last order-sm-last order-md-last order-lg-first");
						grid.AddAttribute(6, "ChildContent", (RenderFragment)RenderTable);
						grid.CloseComponent();

						grid.OpenComponent<MudItem>(7);
						grid.AddComponentParameter(8, "xs", 12);
						grid.AddComponentParameter(9, "sm", 12);
						grid.AddComponentParameter(10, "md", 12);
						grid.AddComponentParameter(11, "lg", 6);
						grid.AddComponentParameter(12, "Class", "order-first order-sm-first order-md-first order-lg-last");
						grid.AddAttribute(13, "ChildContent", (RenderFragment)RenderForm);
						grid.CloseComponent();
					}));
					content.CloseComponent();
				}));
				card.CloseComponent();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// Builds a read-only MudTable over gGoldCoinList. Rows are filtered on the client by
		/// OnFilterFunc, which reads gMessage.Search.
		/// </summary>
		private void RenderTable(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MudTable<TableGoldCoin>>(0);
			builder.AddComponentParameter(1, "Items", gGoldCoinList);
			builder.AddComponentParameter(2, "Loading", MudThemes.Table_Loading);
			builder.AddComponentParameter(3, "LoadingProgressColor", Color.Inherit);
			builder.AddComponentParameter(4, "FixedHeader", true);
			builder.AddComponentParameter(5, "Breakpoint", Breakpoint.Xs);
			builder.AddComponentParameter(6, "Dense", MudThemes._Dense);
			builder.AddComponentParameter(7, "Hover", true);
			builder.AddComponentParameter(8, "ReadOnly", true);
			builder.AddComponentParameter(9, "CanCancelEdit", true);
			builder.AddComponentParameter(10, "SortLabel", ResourceLabel.Sort);
			builder.AddComponentParameter(11, "Filter", new Func<TableGoldCoin, bool>(OnFilterFunc));

			builder.AddAttribute(12, "ToolBarContent", (RenderFragment)(toolbar =>
			{
				toolbar.OpenComponent<MudTextField<string>>(0);
				toolbar.AddComponentParameter(1, "Label", ResourceLabel.SearchDot);
				toolbar.AddComponentParameter(2, "Immediate", true);
				toolbar.AddComponentParameter(3, "Variant", MudThemes._Variant);
				toolbar.AddComponentParameter(4, "Margin", MudThemes._Margin);
				toolbar.AddComponentParameter(5, "Adornment", Adornment.End);
				toolbar.AddComponentParameter(6, "AdornmentIcon", Icons.Material.Filled.Search);
				toolbar.AddComponentParameter(7, "IconSize", MudThemes._Size);
				toolbar.AddComponentParameter(8, "Value", gMessage.Search);
				// Immediate is true, so each keystroke updates gMessage.Search, re-renders, and
				// runs the table filter again.
				toolbar.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<string>(this, value => gMessage.Search = value));
				toolbar.CloseComponent();
			}));

			// Each row has an action cell with edit and delete buttons bound to that row's
			// context, then a cell showing RowNo in a chip and NameFa as text.
			builder.AddAttribute(13, "RowTemplate", (RenderFragment<TableGoldCoin>)(context => row =>
			{
				row.OpenComponent<MudTh>(0);
				// A fixed 110px width applies only when the start breakpoint is not Xs.
				row.AddComponentParameter(1, "Style", MudThemes._BreakpointStart == Breakpoint.Xs ? "" : "width:110px;");
				row.AddAttribute(2, "ChildContent", (RenderFragment)(cell =>
				{
					cell.OpenElement(0, "div");
					cell.AddAttribute(1, "class", "d-flex justify-center");
					cell.AddAttribute(2, "style", "width:100%;");

					cell.OpenComponent<MudTooltip>(3);
					cell.AddComponentParameter(4, "Text", ResourceBottom.Edit);
					cell.AddComponentParameter(5, "Color", Color.Warning);
					cell.AddAttribute(6, "ChildContent", (RenderFragment)(tip =>
					{
						tip.OpenComponent<MudIconButton>(0);
						tip.AddComponentParameter(1, "Color", Color.Warning);
						tip.AddComponentParameter(2, "Size", MudThemes._Size);
						tip.AddComponentParameter(3, "Icon", Icons.Material.Filled.Edit);
						tip.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnRowEdit(context)));
						tip.CloseComponent();
					}));
					cell.CloseComponent();

					cell.OpenComponent<MudTooltip>(7);
					cell.AddComponentParameter(8, "Text", ResourceBottom.Delete);
					cell.AddComponentParameter(9, "Color", Color.Error);
					cell.AddAttribute(10, "ChildContent", (RenderFragment)(tip =>
					{
						tip.OpenComponent<MudIconButton>(0);
						tip.AddComponentParameter(1, "Color", Color.Error);
						tip.AddComponentParameter(2, "Size", MudThemes._Size);
						tip.AddComponentParameter(3, "Icon", Icons.Material.Filled.Delete);
						tip.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnRemove(context)));
						tip.CloseComponent();
					}));
					cell.CloseComponent();

					cell.CloseElement();
				}));
				row.CloseComponent();

				row.OpenComponent<MudTd>(3);
				row.AddAttribute(4, "ChildContent", (RenderFragment)(cell =>
				{
					cell.OpenComponent<MudStack>(0);
					cell.AddComponentParameter(1, "Row", true);
					cell.AddComponentParameter(2, "Spacing", 1);
					cell.AddAttribute(3, "ChildContent", (RenderFragment)(stack =>
					{
						stack.OpenComponent<MudChip<string>>(0);
						// The chip icon and its colour show the row's IsDisplay state: a green
						// check or a red close.
						stack.AddComponentParameter(1, "Icon", context.IsDisplay ? Icons.Material.Filled.Check : Icons.Material.Filled.Close);
						stack.AddComponentParameter(2, "IconColor", context.IsDisplay ? Color.Success : Color.Error);
						stack.AddComponentParameter(3, "Size", MudThemes._Size);
						stack.AddComponentParameter(4, "Label", true);
						stack.AddComponentParameter(5, "Color", Color.Inherit);
						stack.AddAttribute(6, "ChildContent", (RenderFragment)(chip => chip.AddContent(0, context.RowNo)));
						stack.CloseComponent();

						stack.OpenComponent<MudText>(7);
						stack.AddComponentParameter(8, "Typo", Typo.body2);
						stack.AddComponentParameter(9, "Class", "pt-3");
						stack.AddAttribute(10, "ChildContent", (RenderFragment)(text => text.AddContent(0, context.NameFa)));
						stack.CloseComponent();
					}));
					cell.CloseComponent();
				}));
				row.CloseComponent();
			}));

			builder.AddAttribute(14, "NoRecordsContent", (RenderFragment)(empty => empty.AddContent(0, ResourceMessage.AlertGrid)));

			builder.AddAttribute(15, "PagerContent", (RenderFragment)(pager =>
			{
				pager.OpenComponent<MudTablePager>(0);
				pager.AddComponentParameter(1, "HorizontalAlignment", HorizontalAlignment.Center);
				pager.AddComponentParameter(2, "PageSizeOptions", MudThemes.TablePage_Size);
				// An empty string removes the rows-per-page label text from the pager.
				pager.AddComponentParameter(3, "RowsPerPageString", "");
				pager.AddComponentParameter(4, "InfoFormat", MudThemes.TablePage_InfoFormat);
				pager.CloseComponent();
			}));

			builder.CloseComponent();
		}

		/// <summary>
		/// The form edits gGoldCoin. It uses EditForm's OnSubmit rather than OnValidSubmit, so the
		/// DataAnnotationsValidator does not block the handler; OnSubmit does its own checks in
		/// order.
		/// </summary>
		private void RenderForm(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MudPaper>(0);
			builder.AddComponentParameter(1, "Elevation", 0);
			builder.AddComponentParameter(2, "Outlined", true);
			builder.AddComponentParameter(3, "Class", "pa-2");
			builder.AddAttribute(4, "ChildContent", (RenderFragment)(paper =>
			{
				paper.OpenComponent<EditForm>(0);
				paper.AddComponentParameter(1, "Model", gGoldCoin);
				paper.AddComponentParameter(2, "OnSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(OnSubmit)));
				paper.AddComponentParameter(3, "novalidate", true);
				paper.AddComponentParameter(4, "autocomplete", "off");
				paper.AddAttribute(5, "ChildContent", (RenderFragment<EditContext>)(editContext => form =>
				{
					form.OpenComponent<DataAnnotationsValidator>(0);
					form.CloseComponent();

					form.OpenComponent<MudGrid>(1);
					form.AddComponentParameter(2, "Spacing", 1);
					form.AddAttribute(3, "ChildContent", (RenderFragment)(grid =>
					{
						grid.OpenComponent<MudItem>(0);
						grid.AddComponentParameter(1, "xs", 12);
						grid.AddComponentParameter(2, "sm", 6);
						grid.AddAttribute(3, "ChildContent", (RenderFragment)(item =>
						{
							// The Min, Max and MaxLength limits here only guide input. OnSubmit
							// checks 0 and values above 9999 again before saving.
							item.OpenComponent<MudNumericField<int>>(0);
							item.AddComponentParameter(1, "id", InputProperty + nameof(TableGoldCoin.RowNo));
							item.AddComponentParameter(2, "Label", ResourceLabel.Id);
							item.AddComponentParameter(3, "AutoFocus", true);
							item.AddComponentParameter(4, "Required", true);
							item.AddComponentParameter(5, "RequiredError", string.Empty);
							item.AddComponentParameter(6, "Min", 0);
							item.AddComponentParameter(7, "Max", 9999);
							item.AddComponentParameter(8, "MaxLength", 4);
							item.AddComponentParameter(9, "HideSpinButtons", true);
							item.AddComponentParameter(10, "Variant", MudThemes._Variant);
							item.AddComponentParameter(11, "Margin", MudThemes._Margin);
							item.AddComponentParameter(12, "FullWidth", true);
							item.AddComponentParameter(13, "Class", "direction-ltr");
							item.AddComponentParameter(14, "Value", gGoldCoin.RowNo);
							item.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<int>(this, value => gGoldCoin.RowNo = value));
							item.CloseComponent();
						}));
						grid.CloseComponent();

						grid.OpenComponent<MudItem>(4);
						grid.AddComponentParameter(5, "xs", 12);
						grid.AddComponentParameter(6, "sm", 6);
						grid.AddAttribute(7, "ChildContent", (RenderFragment)(item =>
						{
							item.OpenComponent<MudAutocomplete<CategoryRoot>>(0);
							item.AddComponentParameter(1, "Label", ResourceLabel.ServiceCode.Split("|")[1] + " " + ResourceLabel.GoldCoin);
							// The cancellation token is ignored; the search runs over
							// gCategoryList in memory.
							item.AddComponentParameter(2, "SearchFunc", new Func<string, CancellationToken, Task<IEnumerable<CategoryRoot>>>((value, token) => ServiceSearch(value)));
							// Returns null for a null value; otherwise returns Name, or "" when
							// Name is null.
							item.AddComponentParameter(3, "ToStringFunc", new Func<CategoryRoot, string>(v => v != null ? v.Name ?? "" : null));
							item.AddComponentParameter(4, "ShowProgressIndicator", true);
							// Clearing the text resets ServiceGoldCoin to null. CoerceText puts
							// the selected item's text back when typing does not end in a
							// selection.
							item.AddComponentParameter(5, "ResetValueOnEmptyText", true);
							item.AddComponentParameter(6, "CoerceText", true);
							item.AddComponentParameter(7, "CoerceValue", false);
							item.AddComponentParameter(8, "Variant", MudThemes._Variant);
							item.AddComponentParameter(9, "Margin", MudThemes._Margin);
							item.AddComponentParameter(10, "AdornmentIcon", Icons.Material.Filled.Search);
							item.AddComponentParameter(11, "AnchorOrigin", Origin.BottomCenter);
							item.AddComponentParameter(12, "IconSize", MudThemes._Size);
							item.AddComponentParameter(13, "FullWidth", true);
							item.AddComponentParameter(14, "Value", ServiceGoldCoin);
							item.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<CategoryRoot>(this, value => ServiceGoldCoin = value));
							item.CloseComponent();
						}));
						grid.CloseComponent();

						grid.OpenComponent<MudItem>(8);
						grid.AddComponentParameter(9, "xs", 12);
						grid.AddComponentParameter(10, "sm", 6);
						grid.AddAttribute(11, "ChildContent", (RenderFragment)(item =>
						{
							item.OpenComponent<MudTextField<string>>(0);
							item.AddComponentParameter(1, "id", InputProperty + nameof(TableGoldCoin.Name));
							item.AddComponentParameter(2, "Label", ResourceLabel.Name.Split("|")[0] + " " + ResourceLabel.Name.Split("|")[1]);
							item.AddComponentParameter(3, "Required", true);
							item.AddComponentParameter(4, "RequiredError", string.Empty);
							item.AddComponentParameter(5, "MaxLength", 70);
							item.AddComponentParameter(6, "Variant", MudThemes._Variant);
							item.AddComponentParameter(7, "Margin", MudThemes._Margin);
							item.AddComponentParameter(8, "FullWidth", true);
							item.AddComponentParameter(9, "Class", "direction-ltr");
							item.AddComponentParameter(10, "Value", gGoldCoin.Name);
							item.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<string>(this, value => gGoldCoin.Name = value));
							item.CloseComponent();
						}));
						grid.CloseComponent();

						grid.OpenComponent<MudItem>(12);
						grid.AddComponentParameter(13, "xs", 12);
						grid.AddComponentParameter(14, "sm", 6);
						grid.AddAttribute(15, "ChildContent", (RenderFragment)(item =>
						{
							item.OpenComponent<MudTextField<string>>(0);
							item.AddComponentParameter(1, "id", InputProperty + nameof(TableGoldCoin.NameFa));
							item.AddComponentParameter(2, "Label", ResourceLabel.Name.Split("|")[0] + " " + ResourceLabel.Name.Split("|")[2]);
							item.AddComponentParameter(3, "Required", true);
							item.AddComponentParameter(4, "RequiredError", string.Empty);
							item.AddComponentParameter(5, "MaxLength", 70);
							item.AddComponentParameter(6, "Variant", MudThemes._Variant);
							item.AddComponentParameter(7, "Margin", MudThemes._Margin);
							item.AddComponentParameter(8, "FullWidth", true);
							item.AddComponentParameter(9, "Value", gGoldCoin.NameFa);
							item.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<string>(this, value => gGoldCoin.NameFa = value));
							item.CloseComponent();
						}));
						grid.CloseComponent();

						grid.OpenComponent<MudItem>(16);
						grid.AddComponentParameter(17, "xs", 12);
						grid.AddAttribute(18, "ChildContent", (RenderFragment)(item =>
						{
							item.OpenComponent<MudSwitch<bool>>(0);
							// The label uses the first segment of IsDisplay when true and the
							// second when false.
							item.AddComponentParameter(1, "Label", gGoldCoin.IsDisplay ? ResourceLabel.IsDisplay.Split("|")[0] : ResourceLabel.IsDisplay.Split("|")[1]);
							item.AddComponentParameter(2, "ThumbIcon", gGoldCoin.IsDisplay ? Icons.Material.Filled.Check : Icons.Material.Filled.Close);
							item.AddComponentParameter(3, "ThumbIconColor", gGoldCoin.IsDisplay ? Color.Success : Color.Error);
							item.AddComponentParameter(4, "Value", gGoldCoin.IsDisplay);
							item.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => gGoldCoin.IsDisplay = value));
							item.CloseComponent();
						}));
						grid.CloseComponent();

						grid.OpenComponent<MudItem>(19);
						grid.AddComponentParameter(20, "xs", 12);
						grid.AddAttribute(21, "ChildContent", (RenderFragment)(item =>
						{
							item.OpenComponent<MudDivider>(0);
							item.CloseComponent();
						}));
						grid.CloseComponent();

						grid.OpenComponent<MudItem>(22);
						grid.AddComponentParameter(23, "xs", 12);
						grid.AddComponentParameter(24, "Class", "d-flex justify-center flex-grow-1 gap-4 pt-3");
						grid.AddAttribute(25, "ChildContent", (RenderFragment)(item =>
						{
							item.OpenComponent<MudButton>(0);
							// Submitting fires OnSubmit. The button is disabled while IsSubmit is
							// set, which blocks double submits during the confirmation and the
							// save.
							item.AddComponentParameter(1, "ButtonType", ButtonType.Submit);
							item.AddComponentParameter(2, "Variant", MudThemes._VariantButton);
							item.AddComponentParameter(3, "StartIcon", gMessage.IsEdit ? Icons.Material.Filled.Edit : Icons.Material.Filled.Save);
							item.AddComponentParameter(4, "Color", Color.Primary);
							item.AddComponentParameter(5, "Disabled", gMessage.IsSubmit);
							item.AddComponentParameter(6, "FullWidth", true);
							item.AddAttribute(7, "ChildContent", (RenderFragment)(button => button.AddContent(0, ResourceBottom.Ok)));
							item.CloseComponent();

							item.OpenComponent<MudIconButton>(8);
							item.AddComponentParameter(9, "Variant", Variant.Filled);
							item.AddComponentParameter(10, "Color", Color.Warning);
							item.AddComponentParameter(11, "Icon", Icons.Material.Filled.Close);
							// Cancel calls OnFill(false), which clears the form, leaves edit mode
							// and loads the lists again without asking for a reload.
							item.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFill(false)));
							item.CloseComponent();
						}));
						grid.CloseComponent();
					}));
					form.CloseComponent();
				}));
				paper.CloseComponent();
			}));
			builder.CloseComponent();
		}

		#endregion

		#region srv

		/// <summary>
		/// An empty query returns every category in its stored Name order. Otherwise it matches
		/// Name case-insensitively and sorts by Name, so "gold" matches "Gold Coin". Task.Delay(1)
		/// only makes the method yield.
		/// </summary>
		private async Task<IEnumerable<CategoryRoot>> ServiceSearch(string value)
		{
			await Task.Delay(1);

			if (string.IsNullOrEmpty(value))
				return gCategoryList.ToArray();

			return gCategoryList.Where(x => x.Name.Contains(value, StringComparison.InvariantCultureIgnoreCase)).OrderBy(P => P.Name).ToArray();
		}

		#endregion

		#region "Send and Get"

		private bool OnFilterFunc(TableGoldCoin element) => OnFilters(element, gMessage.Search);

		/// <summary>
		/// A blank or whitespace search shows every row. Name and NameFa use the default
		/// case-sensitive Contains, unlike ServiceSearch. RowNo is matched as text, so "12" matches
		/// 12, 120 and 312.
		/// </summary>
		private bool OnFilters(TableGoldCoin element, string searchString)
		{
			if (string.IsNullOrWhiteSpace(searchString))
				return true;

			if (element.Name.Contains(searchString))
				return true;

			if (element.NameFa.Contains(searchString))
				return true;

			if (element.RowNo.ToString().Contains(searchString))
				return true;

			return false;
		}

		#endregion

		#region OnEvent
		/// <summary>
		/// Copies the row into the existing form model field by field and sets IsEdit, so OnSubmit
		/// sends Edit and keeps the row's Id for the duplicate checks.
		/// </summary>
		private async Task OnRowEdit(TableGoldCoin _Category)
		{
			await Task.Delay(1);

			gMessage.IsEdit = true;

			gGoldCoin.Id = _Category.Id;
			gGoldCoin.RowNo = _Category.RowNo;
			gGoldCoin.Name = _Category.Name;
			gGoldCoin.NameFa = _Category.NameFa;
			gGoldCoin.IsDisplay = _Category.IsDisplay;
			gGoldCoin.ServiceCode = _Category.ServiceCode;

			// Clears the selection first, so an empty ServiceCode, or an Id not found in
			// gCategoryList, leaves the autocomplete empty. The user must then pick a service
			// before submitting.
			ServiceGoldCoin = null;
			if (gGoldCoin.ServiceCode.Length != 0)
				ServiceGoldCoin = gCategoryList.FirstOrDefault(P => P.Id == int.Parse(gGoldCoin.ServiceCode));

			// Re-renders before moving focus so the fields show the copied values when the Name
			// input gets focus.
			StateHasChanged();
			await CGeneral.SetFocus(InputProperty + nameof(TableGoldCoin.Name));
		}

		/// <summary>
		/// Checks run in order, and the first failure returns. A zero RowNo, an empty Name or an
		/// empty NameFa only moves focus to that field; the other failures also show a snackbar.
		/// </summary>
		async Task OnSubmit()
		{
			await Task.Delay(1);

			if (gMessage.IsSubmit == true)
				return;

			if (gGoldCoin.RowNo == 0)
			{
				await CGeneral.SetFocus(InputProperty + nameof(TableGoldCoin.RowNo));
				return;
			}

			if (gGoldCoin.RowNo > 9999)
			{
				CGeneral.OnSnackbar(ResourceMessage.AlertNumberFieldLen.Replace("@@", "9999").Replace("##", ResourceLabel.Id), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + nameof(TableGoldCoin.RowNo));
				return;
			}

			if (ServiceGoldCoin == null)
			{
				CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.ServiceCode.Split("|")[1]), Severity.Warning);
				return;
			}

			if (gGoldCoin.Name.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + nameof(TableGoldCoin.Name));
				return;
			}

			if (gGoldCoin.NameFa.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + nameof(TableGoldCoin.NameFa));
				return;
			}

			// ServiceCode must be set before the duplicate checks, because the second check
			// compares it.
			gGoldCoin.ServiceCode = ServiceGoldCoin.Id.ToString();

			// Rows with the model's own Id are skipped, so an edited row never clashes with
			// itself. When adding, Id is 0, so any row with the same RowNo counts as a duplicate.
			if (gGoldCoinList.Any(P => P.Id != gGoldCoin.Id && P.RowNo == gGoldCoin.RowNo))
			{
				CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Id), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + nameof(TableGoldCoin.RowNo));
				return;
			}

			if (gGoldCoinList.Any(P => P.Id != gGoldCoin.Id && P.ServiceCode == gGoldCoin.ServiceCode))
			{
				CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.ServiceCode.Split("|")[1] + " " + ResourceLabel.GoldCoin), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + nameof(ServiceGoldCoin));
				return;
			}

			gGoldCoin.Name = gGoldCoin.Name.Trim();
			gGoldCoin.NameFa = gGoldCoin.NameFa.Trim();

			// The submit lock is set before the confirmation dialog so the button stays disabled
			// while it is open; a cancel clears the lock again.
			gMessage.IsSubmit = true;
			StateHasChanged();

			if (await CGeneral.MsgBox(gMessage.IsEdit ? GActions.Edit : GActions.Add) == false)
			{
				gMessage.IsSubmit = false;
				StateHasChanged();

				return;
			}

			// Data carries the model as a JSON string, and the whole envelope is serialized again,
			// so the payload is JSON nested as a string inside JSON.
			var Result = new GData();

			Result.Actions = gMessage.IsEdit == false ? GActions.Add : GActions.Edit;
			Result.Data = JsonSerializer.Serialize(gGoldCoin);

			await OnSaved(JsonSerializer.Serialize(Result), GApiType.SaveSettingGoldCoin, string.Empty);
		}

		/// <summary>
		/// Shows the loader, locks submit and re-renders, then yields once so the overlay can paint
		/// before calling CGeneral.SaveAll. On failure the flags are restored and the form keeps
		/// its values for a retry. On success OnFill(true) reloads the data and resets the form.
		/// </summary>
		async Task OnSaved(string obj, GApiType apiType, string Success)
		{
			await Task.Delay(1);

			gMessage.IsLoader = true;
			gMessage.IsSubmit = true;

			StateHasChanged();

			await Task.Delay(1);

			if (await CGeneral.SaveAll(obj, apiType, Success) == false)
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
		/// Asks for confirmation, showing the row's Name, then sends that row itself with a Delete
		/// action. The form model is not touched, and the save and reload go through OnSaved as for
		/// add and edit.
		/// </summary>
		async Task OnRemove(TableGoldCoin _Category)
		{
			await Task.Delay(1);

			if (await CGeneral.MsgBox(GActions.Delete, _Category.Name) == false)
				return;

			var Result = new GData();

			Result.Actions = GActions.Delete;
			Result.Data = JsonSerializer.Serialize(_Category);

			await OnSaved(JsonSerializer.Serialize(Result), GApiType.SaveSettingGoldCoin, string.Empty);
		}

		#endregion

		#region "FirstRender"

		/// <summary>
		/// Runs its logic only on the first render. When UserFormPermission is false, it hides both
		/// the loader and the form, so the page stays empty.
		/// </summary>
		protected override async Task OnAfterRenderAsync(bool FirstRender)
		{
			await Task.Delay(1);

			if (FirstRender == true)
			{
				if (await CGeneral.UserFormPermission() == true)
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

		#endregion

		#region FillRecords

		/// <summary>
		/// Reload is passed through to CGeneral.GetCategory: OnSaved passes true, while the first
		/// load and cancel pass false. If SetCategory is null, the table stays empty after the
		/// Clear.
		/// </summary>
		async Task OnFill(bool Reload)
		{
			await Task.Delay(1);

			gGoldCoinList.Clear();

			await CGeneral.GetCategory(Reload);

			if (CGeneral.SetCategory != null)
				gGoldCoinList = CGeneral.SetCategory.GoldCoin.OrderByDescending(P => P.IsDisplay).ThenBy(P => P.RowNo).ToHashSet();

			// API data is fetched only while SetApiData is null, so later calls reuse what is
			// already loaded. If it stays null, gCategoryList keeps its previous contents.
			if (CGeneral.SetApiData == null)
				await CGeneral.GetTgju();

			if (CGeneral.SetApiData != null)
				gCategoryList = CGeneral.SetApiData.Where(P => P.Type == GCategoryType.Coin).OrderBy(P => P.Name).ToHashSet();

			// Resets the shared model in place for a new entry; new rows default to IsDisplay
			// true.
			gGoldCoin.Id = 0;
			gGoldCoin.RowNo = 0;
			gGoldCoin.Name = string.Empty;
			gGoldCoin.NameFa = string.Empty;
			gGoldCoin.IsDisplay = true;
			gGoldCoin.ServiceCode = string.Empty;

			ServiceGoldCoin = null;

			// Leaves edit mode, releases the submit lock and the loader, and shows the form. Focus
			// then moves to the RowNo field.
			gMessage.IsEdit = false;
			gMessage.IsSubmit = false;
			gMessage.IsLoader = false;
			gMessage.IsViewForm = true;
			StateHasChanged();

			await CGeneral.SetFocus(InputProperty + nameof(TableGoldCoin.RowNo));
		}

		#endregion
	}
}
