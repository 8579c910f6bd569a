/*
 * Renders a settings page, built entirely in code, that lists crypto records in a searchable,
 * paged table beside an editor form for one record. After the first render, OnAfterRenderAsync
 * checks the user's form permission and calls OnFill. OnFill loads the list from CGeneral and
 * resets the shared gCrypto model. A row's edit button copies that row into gCrypto, and its
 * delete button goes to OnRemove. OnSubmit validates gCrypto, rejects duplicates and asks for
 * confirmation, then hands the data to OnSaved, which saves through CGeneral and calls
 * OnFill(true) on success. The flags in gMessage (IsLoader, IsViewForm, IsEdit, IsSubmit) and its
 * Search text control what each render shows.
 */
using MudBlazor;
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Management.Layout;
using Google.Authenticator;

namespace Management.Pages.SettingService
{
    /// <summary>
    /// All markup comes from BuildRenderTree, so every field below is read again on each render.
    /// Handlers wired through EventCallback.Factory with this as receiver re-render the page after
    /// they run.
    /// </summary>
    [Route("/SettingService/ArzDigital")]
    public class ArzDigital : ComponentBase
    {

		#region Define
		/// <summary>
		/// Prefix for input element ids. The same string plus a field name is used both as an
		/// input's id and as the target of CGeneral.SetFocus; for example "TableCrypto_" + "RowNo"
		/// gives "TableCrypto_RowNo". Both uses must change together or focusing and the logo label
		/// link stop finding their element.
		/// </summary>
		private string InputProperty = "TableCrypto_";
		/// <summary>
		/// Selected type ids, as strings, bound to the multi-select. OnSubmit joins them with "|"
		/// into gCrypto.Permission, and OnRowEdit splits Permission back into this collection.
		/// </summary>
		private IEnumerable<string> gCryptoType { get; set; } = new HashSet<string>();
        /// <summary>
        /// Page flags and settings: loader and form visibility, edit mode, submit-in-progress, the
        /// table search text, and the file size and extension limits read by UploadFiles.
        /// </summary>
        private GMessage gMessage = new GMessage();
        /// <summary>
        /// The single editor model. Every input's ValueChanged writes into it, OnRowEdit and OnFill
        /// overwrite its fields in place, and OnSubmit serializes it. Because the instance is never
        /// replaced, the EditForm keeps the same model object across resets.
        /// </summary>
        private TableCrypto gCrypto = new TableCrypto();
        /// <summary>
        /// Table rows. OnFill assigns a new set each time, so the table receives a fresh Items
        /// reference after every load.
        /// </summary>
        private HashSet<TableCrypto> gCryptoList = new HashSet<TableCrypto>();

		/// <summary>
		/// Icon constants hold raw SVG inner markup, which the MudBlazor Icon, AdornmentIcon and
		/// StartIcon parameters accept directly.
		/// </summary>
		private const string IconSearch = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>";
		private const string IconEdit = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>";
		private const string IconDelete = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zM19 4h-3.5l-1-1h-5l-1 1H5v2h14V4z\"/>";
		private const string IconCheck = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M9 16.2L4.8 12l-1.4 1.4L9 19 21 7l-1.4-1.4L9 16.2z\"/>";
		private const string IconClose = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>";
		/// <summary>
		/// Used as the start adornment of the Symbol field.
		/// </summary>
		private const string IconSymbol = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M17.06,11.57C17.65,10.88,18,9.98,18,9c0-1.86-1.27-3.43-3-3.87L15,3h-2v2h-2V3H9v2H6v2h2v10H6v2h3v2h2v-2h2v2h2v-2 c2.21,0,4-1.79,4-4C19,13.55,18.22,12.27,17.06,11.57z M10,7h4c1.1,0,2,0.9,2,2s-0.9,2-2,2h-4V7z M15,17h-5v-4h5c1.1,0,2,0.9,2,2 S16.1,17,15,17z\"/></g>";
		/// <summary>
		/// Used as the icon of the button that opens the logo file picker.
		/// </summary>
		private const string IconImage = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M21 19V5c0-1.1-.9-2-2-2H5c-1.1 0-2 .9-2 2v14c0 1.1.9 2 2 2h14c1.1 0 2-.9 2-2zM8.5 13.5l2.5 3.01L14.5 12l4.5 6H5l3.5-4.5z\"/>";
		private const string IconSave = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17 3H5c-1.11 0-2 .9-2 2v14c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2V7l-4-4zm-5 16c-1.66 0-3-1.34-3-3s1.34-3 3-3 3 1.34 3 3-1.34 3-3 3zm3-10H5V5h10v4z\"/>";

        /// <summary>
        /// Text formatter for the multi-select (MultiSelectionTextFunc). It maps the selected id
        /// strings to the NameFa values in Category.CryptoType() and joins them with ", ". An empty
        /// selection gives an empty string.
        /// </summary>
        private string GetSelectCryptoType(List<string> selectedValues)
        {
			string Result = string.Empty;
			if (selectedValues.Count != 0)
			{
				// Filters the catalog rather than the selection, so names come out in catalog
				// order and ids without a catalog entry are dropped. For example, selecting "5"
				// then "2" shows the name for 2 before the name for 5 when the catalog lists 2
				// first.
				List<GGeneric> gGenerics = Category.CryptoType().Where(P => selectedValues.Any(x => int.Parse(x) == P.Id)).ToList();
				if (gGenerics.Count != 0)
				{
					Result = string.Join(", ", gGenerics.Select(x => x.NameFa)) ?? "";
				}
			}
			return Result;
		}
        /// <summary>
        /// OnChange handler of the hidden InputFile. It reads the chosen SVG file as text into
        /// gCrypto.Logo, which BuildGeneralTab shows as a preview and OnSubmit sends inside the
        /// JSON. Logo is cleared first, so a rejected or failed file leaves no logo, and OnSubmit
        /// then stops at its logo check.
        /// </summary>
        private async Task UploadFiles(InputFileChangeEventArgs e)
        {
			//-----------------
			await Task.Delay(1);
            //-----------------
			gCrypto.Logo = string.Empty;
			//-----------------
			var file = e.File;
			// Re-renders right away so the previous preview disappears before the new file is
			// read.
			StateHasChanged();
			try
            {
				// Compares the browser-reported size with gMessage.FileSizeMax. The warning text
				// replaces "@@" with the literal "100".
				if (file.Size <= gMessage.FileSizeMax)
				{
					// Normalises the extension for the comparison; for example "Logo.SVG" gives
					// ".SVG", then "SVG", then "svg". The value must exactly match an entry in
					// gMessage.ExtensionsSvg.
					string _Extension = Path.GetExtension(file.Name).Replace(".", "").ToLower().Trim();
					if (gMessage.ExtensionsSvg.Any(P => P == _Extension))
					{
						// OpenReadStream is limited to 500 * 1024 = 512000 bytes. A larger file
						// makes the read throw, and the catch below reports that as a snackbar.
						gCrypto.Logo = await new StreamReader(file.OpenReadStream(500 * 1024)).ReadToEndAsync();
						StateHasChanged();
					}
					else
						CGeneral.OnSnackbar(ResourceMessage.AlertFileSelect, Severity.Warning);
				}
				else
					CGeneral.OnSnackbar(ResourceMessage.AlertFileSize.Replace("@@", "100"), Severity.Warning);
			}
			catch (Exception ex)
            {
				// Any read error is shown as a warning message; Logo stays empty from the earlier
				// reset.
				CGeneral.OnSnackbar(ex.Message, Severity.Warning);
			}
        }
        /// <summary>
        /// Binds the table's Filter delegate to the current search text. The table calls it for
        /// each row on every render, so the rows change as gMessage.Search changes.
        /// </summary>
        private bool OnFilterFunc(TableCrypto element) => OnFilters(element, gMessage.Search);
		/// <summary>
		/// Returns true when searchString occurs in Name, NameFa, Symbol or the RowNo text.
		/// string.Contains(string) is ordinal and case-sensitive, so "BT" matches "BTC" but "bt"
		/// does not. RowNo is compared as text, so "12" matches 112 and 120. A null, empty or
		/// whitespace search keeps every row.
		/// </summary>
		private bool OnFilters(TableCrypto element, string searchString)
		{
			if (string.IsNullOrWhiteSpace(searchString))
				return true;
			if (element.Name.Contains(searchString))
				return true;
			if (element.NameFa.Contains(searchString))
				return true;
			if (element.Symbol.Contains(searchString))
				return true;
			if (element.RowNo.ToString().Contains(searchString))
				return true;
			return false;
		}
        #endregion

		#region Render

		/// <summary>
		/// The breakpoint provider and the loader are always rendered; the card is rendered only
		/// while IsViewForm is true. Sequence numbers are fixed constants because Blazor's diff
		/// pairs frames by them. Each source position needs its own stable number within its
		/// fragment. Separate fragment builders, such as BuildSwitch, may reuse small numbers
		/// because each one is diffed on its own.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MudBreakpointProvider>(0);
			// Passes breakpoint changes to MudThemes.BreakpointChanged; BuildRow reads
			// MudThemes._BreakpointStart to set the action column width.
			builder.AddComponentParameter(1, "OnBreakpointChanged", EventCallback.Factory.Create<Breakpoint>(this, (Breakpoint e) => MudThemes.BreakpointChanged(e)));
			builder.CloseComponent();
			//---
			builder.OpenComponent<Loading>(3);
			// The Loading component receives both flags, so it can act on form visibility as well
			// as the busy state.
			builder.AddComponentParameter(4, "IsVisible", gMessage.IsLoader);
			builder.AddComponentParameter(5, "IsViewForm", gMessage.IsViewForm);
			builder.CloseComponent();
			//---
			if (gMessage.IsViewForm)
			{
				builder.OpenComponent<MudCard>(6);
				builder.AddAttribute(7, "ChildContent", (RenderFragment)(card =>
				{
					card.OpenComponent<HeaderForm>(8);
					// Resource labels here pack several texts separated by "|" and are picked by
					// position. This one must have at least two segments, or the index throws
					// while rendering.
					card.AddComponentParameter(9, "Title", ResourceLabel.CategoryType.Split("|")[1]);
					card.CloseComponent();
					card.OpenComponent<MudCardContent>(11);
					card.AddAttribute(12, "ChildContent", (RenderFragment)(content =>
					{
						content.OpenComponent<MudGrid>(13);
						content.AddAttribute(14, "ChildContent", (RenderFragment)(grid =>
						{
							grid.OpenComponent<MudItem>(15);
							grid.AddComponentParameter(16, "xs", 12);
							grid.AddComponentParameter(17, "sm", 12);
							grid.AddComponentParameter(18, "md", 12);
							grid.AddComponentParameter(19, "lg", 6);
							// The order classes put the table first and the editor second at lg.
							// Below lg the editor comes first and the table after it.
							grid.AddComponentParameter(20, "Class", "order-last order-sm-last order-md-last order-lg-first");
							grid.AddAttribute(21, "ChildContent", new RenderFragment(BuildTable));
							grid.CloseComponent();
							//---
							grid.OpenComponent<MudItem>(113);
							grid.AddComponentParameter(114, "xs", 12);
							grid.AddComponentParameter(115, "sm", 12);
							grid.AddComponentParameter(116, "md", 12);
							grid.AddComponentParameter(117, "lg", 6);
							grid.AddComponentParameter(118, "Class", "order-first order-sm-first order-md-first order-lg-last");
							grid.AddAttribute(119, "ChildContent", new RenderFragment(BuildEditor));
							grid.CloseComponent();
						}));
						content.CloseComponent();
					}));
					card.CloseComponent();
				}));
				builder.CloseComponent();
			}
		}

		/// <summary>
		/// Builds a client-side MudTable over gCryptoList with a search toolbar, a row template, an
		/// empty-state text and a pager. ReadOnly is true, so rows are never edited inline; changes
		/// go through the editor panel.
		/// </summary>
		private void BuildTable(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MudTable<TableCrypto>>(22);
			builder.AddComponentParameter(23, "Items", (IEnumerable<TableCrypto>)gCryptoList);
			builder.AddComponentParameter(24, "Loading", MudThemes.Table_Loading);
			builder.AddComponentParameter(25, "LoadingProgressColor", Color.Inherit);
			builder.AddComponentParameter(26, "FixedHeader", true);
			builder.AddComponentParameter(27, "Breakpoint", Breakpoint.Xs);
			builder.AddComponentParameter(28, "Dense", MudThemes._Dense);
			builder.AddComponentParameter(29, "Hover", true);
			builder.AddComponentParameter(30, "ReadOnly", true);
			builder.AddComponentParameter(31, "CanCancelEdit", true);
			builder.AddComponentParameter(32, "SortLabel", ResourceLabel.Sort);
			// The filter runs over all Items before the pager splits them, so page counts reflect
			// the search.
			builder.AddComponentParameter(33, "Filter", new Func<TableCrypto, bool>(OnFilterFunc));
			builder.AddAttribute(34, "ToolBarContent", (RenderFragment)(toolbar =>
			{
				toolbar.OpenComponent<MudTextField<string>>(35);
				toolbar.AddComponentParameter(36, "Label", ResourceLabel.SearchDot);
				toolbar.AddComponentParameter(37, "Immediate", true);
				toolbar.AddComponentParameter(38, "Variant", MudThemes._Variant);
				toolbar.AddComponentParameter(39, "Margin", MudThemes._Margin);
				toolbar.AddComponentParameter(40, "Adornment", Adornment.End);
				toolbar.AddComponentParameter(41, "AdornmentIcon", IconSearch);
				toolbar.AddComponentParameter(42, "IconSize", MudThemes._Size);
				toolbar.AddComponentParameter(43, "Value", gMessage.Search);
				// Stores each keystroke (Immediate is true) into gMessage.Search. The callback's
				// re-render then makes the table call OnFilterFunc again.
				toolbar.AddComponentParameter(44, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { gMessage.Search = value; }));
				toolbar.CloseComponent();
			}));
			// BuildRow is wrapped as a RenderFragment<TableCrypto> and called once per visible
			// row.
			builder.AddAttribute(45, "RowTemplate", new RenderFragment<TableCrypto>(BuildRow));
			builder.AddAttribute(102, "NoRecordsContent", (RenderFragment)(empty =>
			{
				empty.OpenComponent<MudText>(103);
				empty.AddAttribute(104, "ChildContent", (RenderFragment)(text => text.AddContent(105, ResourceMessage.AlertGrid)));
				empty.CloseComponent();
			}));
			builder.AddAttribute(106, "PagerContent", (RenderFragment)(pager =>
			{
				pager.OpenComponent<MudTablePager>(107);
				pager.AddComponentParameter(108, "HorizontalAlignment", HorizontalAlignment.Center);
				pager.AddComponentParameter(109, "PageSizeOptions", MudThemes.TablePage_Size);
				// An empty string suppresses the rows-per-page caption.
				pager.AddComponentParameter(110, "RowsPerPageString", "");
				pager.AddComponentParameter(111, "InfoFormat", MudThemes.TablePage_InfoFormat);
				pager.CloseComponent();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// Builds one row: a MudTh cell holding edit and delete buttons, then a MudTd cell with the
		/// logo image, a display-state badge and the id, symbol and Persian name text.
		/// </summary>
		private RenderFragment BuildRow(TableCrypto context) => row =>
		{
			row.OpenComponent<MudTh>(46);
			// The action column is fixed at 110px except when the tracked breakpoint is Xs, where
			// the table's Breakpoint.Xs layout stacks the cells.
			row.AddComponentParameter(47, "Style", MudThemes._BreakpointStart == Breakpoint.Xs ? "" : "width:110px;");
			row.AddAttribute(48, "ChildContent", (RenderFragment)(cell =>
			{
				cell.OpenElement(49, "div");
				cell.AddAttribute(50, "class", "d-flex justify-center");
				cell.AddAttribute(51, "style", "width:100%;");
				//---
				cell.OpenComponent<MudTooltip>(52);
				cell.AddComponentParameter(53, "Text", ResourceBottom.Edit);
				cell.AddComponentParameter(54, "Color", Color.Warning);
				cell.AddAttribute(55, "ChildContent", (RenderFragment)(tip =>
				{
					tip.OpenComponent<MudIconButton>(56);
					tip.AddComponentParameter(57, "Color", Color.Warning);
					tip.AddComponentParameter(58, "Size", MudThemes._Size);
					tip.AddComponentParameter(59, "Icon", IconEdit);
					// The lambda captures this row's context, so the click always edits the record
					// it was rendered for.
					tip.AddComponentParameter(60, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnRowEdit(context)));
					tip.CloseComponent();
				}));
				cell.CloseComponent();
				//---
				cell.OpenComponent<MudTooltip>(62);
				cell.AddComponentParameter(63, "Text", ResourceBottom.Delete);
				cell.AddComponentParameter(64, "Color", Color.Error);
				cell.AddAttribute(65, "ChildContent", (RenderFragment)(tip =>
				{
					tip.OpenComponent<MudIconButton>(66);
					tip.AddComponentParameter(67, "Color", Color.Error);
					tip.AddComponentParameter(68, "Size", MudThemes._Size);
					tip.AddComponentParameter(69, "Icon", IconDelete);
					// Deletion goes through OnRemove, which asks for confirmation before sending
					// anything.
					tip.AddComponentParameter(70, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnRemove(context)));
					tip.CloseComponent();
				}));
				cell.CloseComponent();
				cell.CloseElement();
			}));
			row.CloseComponent();
			//---
			row.OpenComponent<MudTd>(72);
			row.AddAttribute(73, "ChildContent", (RenderFragment)(cell =>
			{
				cell.OpenComponent<MudStack>(74);
				cell.AddComponentParameter(75, "Row", true);
				cell.AddComponentParameter(76, "Spacing", 1);
				cell.AddComponentParameter(77, "Class", "pt-2");
				cell.AddAttribute(78, "ChildContent", (RenderFragment)(stack =>
				{
					stack.OpenComponent<MudBadge>(79);
					stack.AddComponentParameter(80, "Origin", Origin.TopRight);
					stack.AddComponentParameter(81, "Overlap", true);
					stack.AddComponentParameter(82, "Dot", false);
					stack.AddComponentParameter(83, "Bordered", false);
					// The badge shows a check in success color when IsDisplay is true and a close
					// icon in error color otherwise.
					stack.AddComponentParameter(84, "Icon", context.IsDisplay ? IconCheck : IconClose);
					stack.AddComponentParameter(85, "Color", context.IsDisplay ? Color.Success : Color.Error);
					stack.AddAttribute(86, "ChildContent", (RenderFragment)(badge =>
					{
						badge.OpenElement(87, "img");
						// The stored SVG text is turned into a base64 data URI by LogoSource and
						// used as the img source.
						badge.AddAttribute(88, "src", LogoSource(context.Logo));
						badge.AddAttribute(89, "alt", context.Symbol);
						badge.AddAttribute(90, "class", "mud-icon-root mud-svg-icon mud-icon-size-large");
						badge.CloseElement();
					}));
					stack.CloseComponent();
					//---
					stack.OpenComponent<MudText>(92);
					stack.AddComponentParameter(93, "Typo", Typo.body2);
					stack.AddAttribute(94, "ChildContent", (RenderFragment)(text =>
					{
						text.AddContent(95, ResourceLabel.Id);
						text.AddContent(96, " : ");
						text.AddContent(97, context.RowNo);
						text.AddMarkupContent(98, "<br>");
						text.AddContent(99, context.Symbol);
						text.AddContent(100, " / ");
						text.AddContent(101, context.NameFa);
					}));
					stack.CloseComponent();
				}));
				cell.CloseComponent();
			}));
			row.CloseComponent();
		};

		/// <summary>
		/// Builds the editor panel: an EditForm bound to gCrypto with tabs, a divider and the
		/// action buttons. It uses OnSubmit, not OnValidSubmit, so the DataAnnotationsValidator
		/// result does not block the handler; the real checks run inside OnSubmit.
		/// </summary>
		private void BuildEditor(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MudPaper>(120);
			builder.AddComponentParameter(121, "Elevation", 0);
			builder.AddComponentParameter(122, "Outlined", true);
			builder.AddComponentParameter(123, "Class", "pa-2");
			builder.AddAttribute(124, "ChildContent", (RenderFragment)(paper =>
			{
				paper.OpenComponent<EditForm>(125);
				paper.AddComponentParameter(126, "Model", (object)gCrypto);
				// The factory wraps the parameterless OnSubmit, so the EditContext argument is
				// ignored.
				paper.AddComponentParameter(127, "OnSubmit", EventCallback.Factory.Create<EditContext>(this, OnSubmit));
				paper.AddComponentParameter(128, "novalidate", true);
				paper.AddComponentParameter(129, "autocomplete", "off");
				paper.AddAttribute(130, "ChildContent", (RenderFragment<EditContext>)(context => form =>
				{
					form.OpenComponent<DataAnnotationsValidator>(131);
					form.CloseComponent();
					//---
					form.OpenComponent<MudTabs>(133);
					form.AddComponentParameter(134, "Elevation", 0);
					form.AddComponentParameter(135, "Rounded", true);
					form.AddComponentParameter(136, "PanelClass", "pa-2 mt-2");
					form.AddAttribute(137, "ChildContent", (RenderFragment)(tabs =>
					{
						tabs.OpenComponent<MudTabPanel>(138);
						// The tab titles are segments 0, 1 and 2 of one resource string. Only the
						// first tab has content, which is BuildGeneralTab.
						tabs.AddComponentParameter(139, "Text", ResourceLabel.ArzDigital.Split("|")[0]);
						tabs.AddComponentParameter(140, "ToolTip", ResourceLabel.ArzDigital.Split("|")[0]);
						tabs.AddAttribute(141, "ChildContent", new RenderFragment(BuildGeneralTab));
						tabs.CloseComponent();
						//---
						tabs.OpenComponent<MudTabPanel>(359);
						tabs.AddComponentParameter(360, "Text", ResourceLabel.ArzDigital.Split("|")[1]);
						tabs.AddComponentParameter(361, "ToolTip", ResourceLabel.ArzDigital.Split("|")[1]);
						tabs.CloseComponent();
						//---
						tabs.OpenComponent<MudTabPanel>(363);
						tabs.AddComponentParameter(364, "Text", ResourceLabel.ArzDigital.Split("|")[2]);
						tabs.AddComponentParameter(365, "ToolTip", ResourceLabel.ArzDigital.Split("|")[2]);
						tabs.CloseComponent();
					}));
					form.CloseComponent();
					//---
					form.OpenComponent<MudPaper>(367);
					form.AddComponentParameter(368, "Elevation", 0);
					form.AddComponentParameter(369, "Class", "pt-3");
					form.AddAttribute(370, "ChildContent", (RenderFragment)(divider =>
					{
						divider.OpenComponent<MudDivider>(371);
						divider.CloseComponent();
					}));
					form.CloseComponent();
					//---
					form.OpenComponent<MudPaper>(373);
					form.AddComponentParameter(374, "Class", "d-flex justify-center flex-grow-1 gap-4 mt-3");
					form.AddComponentParameter(375, "Elevation", 0);
					form.AddAttribute(376, "ChildContent", (RenderFragment)(buttons =>
					{
						buttons.OpenComponent<MudButton>(377);
						buttons.AddComponentParameter(378, "ButtonType", ButtonType.Submit);
						buttons.AddComponentParameter(379, "Variant", MudThemes._VariantButton);
						// The submit icon shows edit mode while a row is loaded and save mode for
						// a new record.
						buttons.AddComponentParameter(380, "StartIcon", gMessage.IsEdit ? IconEdit : IconSave);
						buttons.AddComponentParameter(381, "Color", Color.Primary);
						// Disabled while IsSubmit is true; OnSubmit also returns early on that
						// flag, which blocks a second submit during confirmation or saving.
						buttons.AddComponentParameter(382, "Disabled", gMessage.IsSubmit);
						buttons.AddComponentParameter(383, "FullWidth", true);
						buttons.AddAttribute(384, "ChildContent", (RenderFragment)(text => text.AddContent(385, ResourceBottom.Ok)));
						buttons.CloseComponent();
						//---
						buttons.OpenComponent<MudIconButton>(387);
						buttons.AddComponentParameter(388, "Variant", Variant.Filled);
						buttons.AddComponentParameter(389, "Color", Color.Warning);
						buttons.AddComponentParameter(390, "Icon", IconClose);
						// The close button discards the form by calling OnFill(false). That passes
						// false to CGeneral.GetCategory, unlike the OnFill(true) that follows a
						// save.
						buttons.AddComponentParameter(391, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFill(false)));
						buttons.CloseComponent();
					}));
					form.CloseComponent();
				}));
				paper.CloseComponent();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// Builds the general tab's inputs. Each input takes its Value from gCrypto and writes back
		/// through ValueChanged, and each id is InputProperty plus the field name so OnSubmit and
		/// OnFill can focus it.
		/// </summary>
		private void BuildGeneralTab(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MudGrid>(142);
			builder.AddComponentParameter(143, "Spacing", 1);
			builder.AddAttribute(144, "ChildContent", (RenderFragment)(grid =>
			{
				grid.OpenComponent<MudItem>(145);
				grid.AddComponentParameter(146, "xs", 12);
				grid.AddComponentParameter(147, "sm", 6);
				grid.AddComponentParameter(148, "md", 4);
				grid.AddAttribute(149, "ChildContent", (RenderFragment)(item =>
				{
					item.OpenComponent<MudNumericField<int>>(150);
					item.AddComponentParameter(151, "id", InputProperty + "RowNo");
					item.AddComponentParameter(152, "Label", ResourceLabel.Id);
					item.AddComponentParameter(153, "AutoFocus", true);
					item.AddComponentParameter(154, "Required", true);
					item.AddComponentParameter(155, "RequiredError", string.Empty);
					// Min, Max and MaxLength bound the entry to 0..999999 with at most 6
					// characters. OnSubmit checks 0 and values above 999999 again.
					item.AddComponentParameter(156, "Min", 0);
					item.AddComponentParameter(157, "Max", 999999);
					item.AddComponentParameter(158, "MaxLength", 6);
					item.AddComponentParameter(159, "HideSpinButtons", true);
					item.AddComponentParameter(160, "Variant", MudThemes._Variant);
					item.AddComponentParameter(161, "Margin", MudThemes._Margin);
					item.AddComponentParameter(162, "FullWidth", true);
					item.AddComponentParameter(163, "Class", "direction-ltr");
					item.AddComponentParameter(164, "Value", gCrypto.RowNo);
					item.AddComponentParameter(165, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) => { gCrypto.RowNo = value; }));
					item.CloseComponent();
				}));
				grid.CloseComponent();
				//---
				grid.OpenComponent<MudItem>(167);
				grid.AddComponentParameter(168, "xs", 12);
				grid.AddComponentParameter(169, "sm", 6);
				grid.AddComponentParameter(170, "md", 8);
				grid.AddAttribute(171, "ChildContent", (RenderFragment)(item =>
				{
					item.OpenComponent<MudTextField<string>>(172);
					item.AddComponentParameter(173, "id", InputProperty + "Symbol");
					item.AddComponentParameter(174, "Label", ResourceLabel.Symbol);
					item.AddComponentParameter(175, "Required", true);
					item.AddComponentParameter(176, "RequiredError", string.Empty);
					item.AddComponentParameter(177, "MaxLength", 20);
					item.AddComponentParameter(178, "Variant", MudThemes._Variant);
					item.AddComponentParameter(179, "Margin", MudThemes._Margin);
					item.AddComponentParameter(180, "Adornment", Adornment.Start);
					item.AddComponentParameter(181, "AdornmentIcon", IconSymbol);
					item.AddComponentParameter(182, "IconSize", MudThemes._Size);
					item.AddComponentParameter(183, "FullWidth", true);
					item.AddComponentParameter(184, "Class", "direction-ltr");
					item.AddComponentParameter(185, "Value", gCrypto.Symbol);
					item.AddComponentParameter(186, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { gCrypto.Symbol = value; }));
					item.CloseComponent();
				}));
				grid.CloseComponent();
				//---
				grid.OpenComponent<MudItem>(188);
				grid.AddComponentParameter(189, "xs", 12);
				grid.AddComponentParameter(190, "sm", 12);
				grid.AddComponentParameter(191, "md", 6);
				grid.AddAttribute(192, "ChildContent", (RenderFragment)(item =>
				{
					item.OpenComponent<MudTextField<string>>(193);
					item.AddComponentParameter(194, "id", InputProperty + "Name");
					// The label joins segment 0 with segment 1 of the Name resource; the NameFa
					// field below joins segment 0 with segment 2.
					item.AddComponentParameter(195, "Label", ResourceLabel.Name.Split("|")[0] + " " + ResourceLabel.Name.Split("|")[1]);
					item.AddComponentParameter(196, "Required", true);
					item.AddComponentParameter(197, "RequiredError", string.Empty);
					item.AddComponentParameter(198, "MaxLength", 70);
					item.AddComponentParameter(199, "Variant", MudThemes._Variant);
					item.AddComponentParameter(200, "Margin", MudThemes._Margin);
					item.AddComponentParameter(201, "FullWidth", true);
					item.AddComponentParameter(202, "Class", "direction-ltr");
					item.AddComponentParameter(203, "Value", gCrypto.Name);
					item.AddComponentParameter(204, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { gCrypto.Name = value; }));
					item.CloseComponent();
				}));
				grid.CloseComponent();
				//---
				grid.OpenComponent<MudItem>(206);
				grid.AddComponentParameter(207, "xs", 12);
				grid.AddComponentParameter(208, "sm", 12);
				grid.AddComponentParameter(209, "md", 6);
				grid.AddAttribute(210, "ChildContent", (RenderFragment)(item =>
				{
					item.OpenComponent<MudTextField<string>>(211);
					item.AddComponentParameter(212, "id", InputProperty + "NameFa");
					item.AddComponentParameter(213, "Label", ResourceLabel.Name.Split("|")[0] + " " + ResourceLabel.Name.Split("|")[2]);
					item.AddComponentParameter(214, "Required", true);
					item.AddComponentParameter(215, "RequiredError", string.Empty);
					item.AddComponentParameter(216, "MaxLength", 70);
					item.AddComponentParameter(217, "Variant", MudThemes._Variant);
					item.AddComponentParameter(218, "Margin", MudThemes._Margin);
					// Unlike its neighbours, this field has no direction-ltr class, so it keeps
					// the page's text direction.
					item.AddComponentParameter(219, "FullWidth", true);
					item.AddComponentParameter(220, "Value", gCrypto.NameFa);
					item.AddComponentParameter(221, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { gCrypto.NameFa = value; }));
					item.CloseComponent();
				}));
				grid.CloseComponent();
				//---
				grid.OpenComponent<MudItem>(223);
				grid.AddComponentParameter(224, "xs", 12);
				grid.AddAttribute(225, "ChildContent", (RenderFragment)(item =>
				{
					item.OpenComponent<MudSelect<string>>(226);
					item.AddComponentParameter(227, "id", InputProperty + "Permission");
					item.AddComponentParameter(228, "Label", ResourceLabel.Choose);
					item.AddComponentParameter(229, "MultiSelection", true);
					item.AddComponentParameter(230, "SelectAll", true);
					item.AddComponentParameter(231, "SelectAllText", ResourceLabel.SelectAll);
					item.AddComponentParameter(232, "MultiSelectionTextFunc", new Func<List<string>, string>(GetSelectCryptoType));
					item.AddComponentParameter(233, "Variant", MudThemes._Variant);
					item.AddComponentParameter(234, "Margin", MudThemes._Margin);
					item.AddComponentParameter(235, "FullWidth", true);
					// The selected values are catalog ids as strings, the same form stored in
					// Permission, so loaded selections match the options.
					item.AddComponentParameter(236, "SelectedValues", gCryptoType);
					item.AddComponentParameter(237, "SelectedValuesChanged", EventCallback.Factory.Create<IEnumerable<string>>(this, (IEnumerable<string> values) => { gCryptoType = values; }));
					item.AddAttribute(238, "ChildContent", (RenderFragment)(options =>
					{
						foreach (GGeneric type in Category.CryptoType())
						{
							options.OpenComponent<MudSelectItem<string>>(239);
							// Each option value is the catalog Id converted to text;
							// GetSelectCryptoType parses these strings back with int.Parse.
							options.AddComponentParameter(240, "Value", type.Id.ToString());
							options.AddAttribute(241, "ChildContent", (RenderFragment)(text => text.AddContent(242, type.NameFa)));
							options.CloseComponent();
						}
					}));
					item.CloseComponent();
				}));
				grid.CloseComponent();
				//---
				grid.OpenComponent<MudItem>(244);
				grid.AddComponentParameter(245, "xs", 12);
				grid.AddComponentParameter(246, "sm", 4);
				grid.AddAttribute(247, "ChildContent", (RenderFragment)(item =>
				{
					item.OpenComponent<MudSelect<int>>(248);
					item.AddComponentParameter(249, "id", InputProperty + "PrecisionPrice");
					// The price and amount precision selects share BuildDecimalItems, so both
					// offer the same keys from GGeneral.Decimals.
					item.AddComponentParameter(250, "Label", ResourceLabel.Precisions.Split("|")[0] + " " + ResourceLabel.Precisions.Split("|")[1] + " (" + ResourceLabel.Price + ") ");
					item.AddComponentParameter(251, "Variant", MudThemes._Variant);
					item.AddComponentParameter(252, "Margin", MudThemes._Margin);
					item.AddComponentParameter(253, "FullWidth", true);
					item.AddComponentParameter(254, "Value", gCrypto.PrecisionPrice);
					item.AddComponentParameter(255, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) => { gCrypto.PrecisionPrice = value; }));
					item.AddAttribute(256, "ChildContent", new RenderFragment(BuildDecimalItems));
					item.CloseComponent();
				}));
				grid.CloseComponent();
				//---
				grid.OpenComponent<MudItem>(262);
				grid.AddComponentParameter(263, "xs", 12);
				grid.AddComponentParameter(264, "sm", 4);
				grid.AddAttribute(265, "ChildContent", (RenderFragment)(item =>
				{
					item.OpenComponent<MudSelect<int>>(266);
					item.AddComponentParameter(267, "id", InputProperty + "PrecisionAmount");
					item.AddComponentParameter(268, "Label", ResourceLabel.Precisions.Split("|")[0] + " " + ResourceLabel.Precisions.Split("|")[1] + " (" + ResourceLabel.Quantity.Split("|")[0] + ") ");
					item.AddComponentParameter(269, "Variant", MudThemes._Variant);
					item.AddComponentParameter(270, "Margin", MudThemes._Margin);
					item.AddComponentParameter(271, "FullWidth", true);
					item.AddComponentParameter(272, "Value", gCrypto.PrecisionAmount);
					item.AddComponentParameter(273, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) => { gCrypto.PrecisionAmount = value; }));
					item.AddAttribute(274, "ChildContent", new RenderFragment(BuildDecimalItems));
					item.CloseComponent();
				}));
				grid.CloseComponent();
				//---
				grid.OpenComponent<MudItem>(280);
				grid.AddComponentParameter(281, "xs", 12);
				grid.AddComponentParameter(282, "sm", 4);
				grid.AddAttribute(283, "ChildContent", (RenderFragment)(item =>
				{
					item.OpenComponent<MudNumericField<int>>(284);
					item.AddComponentParameter(285, "id", InputProperty + "Ratio");
					item.AddComponentParameter(286, "Label", ResourceLabel.Ratio);
					item.AddComponentParameter(287, "Required", true);
					item.AddComponentParameter(288, "RequiredError", "");
					item.AddComponentParameter(289, "Min", 0);
					item.AddComponentParameter(290, "Max", 999999);
					item.AddComponentParameter(291, "MaxLength", 6);
					item.AddComponentParameter(292, "HideSpinButtons", true);
					item.AddComponentParameter(293, "Variant", MudThemes._Variant);
					item.AddComponentParameter(294, "Margin", MudThemes._Margin);
					item.AddComponentParameter(295, "FullWidth", true);
					item.AddComponentParameter(296, "Class", "direction-ltr");
					item.AddComponentParameter(297, "Value", gCrypto.Ratio);
					item.AddComponentParameter(298, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) => { gCrypto.Ratio = value; }));
					item.CloseComponent();
				}));
				grid.CloseComponent();
				//---
				grid.OpenComponent<MudItem>(300);
				grid.AddComponentParameter(301, "xs", 12);
				grid.AddComponentParameter(302, "sm", 4);
				grid.AddAttribute(303, "ChildContent", (RenderFragment)(item =>
					BuildSwitch(item, gCrypto.IsDisplay, ResourceLabel.IsDisplay, value => { gCrypto.IsDisplay = value; })));
				grid.CloseComponent();
				//---
				grid.OpenComponent<MudItem>(311);
				grid.AddComponentParameter(312, "xs", 12);
				grid.AddComponentParameter(313, "sm", 4);
				grid.AddAttribute(314, "ChildContent", (RenderFragment)(item =>
					BuildSwitch(item, gCrypto.IsDeposit, ResourceLabel.IsDeposit, value => { gCrypto.IsDeposit = value; })));
				grid.CloseComponent();
				//---
				grid.OpenComponent<MudItem>(322);
				grid.AddComponentParameter(323, "xs", 12);
				grid.AddComponentParameter(324, "sm", 4);
				grid.AddAttribute(325, "ChildContent", (RenderFragment)(item =>
					BuildSwitch(item, gCrypto.IsWithdraw, ResourceLabel.IsWithdraw, value => { gCrypto.IsWithdraw = value; })));
				grid.CloseComponent();
				//---
				grid.OpenComponent<MudItem>(333);
				grid.AddComponentParameter(334, "xs", 12);
				grid.AddComponentParameter(335, "sm", 6);
				grid.AddAttribute(336, "ChildContent", (RenderFragment)(item =>
				{
					item.OpenComponent<InputFile>(337);
					item.AddComponentParameter(338, "id", InputProperty + "Logo");
					item.AddComponentParameter(339, "hidden", true);
					// The accept attribute only guides the browser's file picker; UploadFiles does
					// the extension check.
					item.AddComponentParameter(340, "accept", "*.svg");
					item.AddComponentParameter(341, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, UploadFiles));
					item.CloseComponent();
					//---
					item.OpenComponent<MudFab>(343);
					// The MudFab is rendered as a label tag whose for points at the hidden
					// InputFile's id, so clicking it opens the file picker.
					item.AddComponentParameter(344, "for", InputProperty + "Logo");
					item.AddComponentParameter(345, "HtmlTag", "label");
					item.AddComponentParameter(346, "Color", Color.Info);
					item.AddComponentParameter(347, "Size", Size.Medium);
					item.AddComponentParameter(348, "StartIcon", IconImage);
					item.CloseComponent();
				}));
				grid.CloseComponent();
				//---
				grid.OpenComponent<MudItem>(350);
				grid.AddComponentParameter(351, "xs", 12);
				grid.AddComponentParameter(352, "sm", 6);
				grid.AddComponentParameter(353, "Class", "d-flex justify-center");
				grid.AddAttribute(354, "ChildContent", (RenderFragment)(item =>
				{
					// The preview appears only when Logo is non-empty. OnFill sets Logo to
					// string.Empty rather than null, so the Length check has a value to read.
					if (gCrypto.Logo.Length != 0)
					{
						item.OpenElement(355, "img");
						item.AddAttribute(356, "src", LogoSource(gCrypto.Logo));
						item.AddAttribute(357, "class", "mud-icon-root mud-svg-icon mud-icon-size-large");
						item.CloseElement();
					}
				}));
				grid.CloseComponent();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// Encodes the SVG text as UTF-8, converts it to base64 and prefixes the SVG data-URI
		/// header. For example "&lt;svg/&gt;" becomes "data:image/svg+xml;base64,PHN2Zy8+". A null
		/// input is treated as empty and yields just the header.
		/// </summary>
		private static string LogoSource(string svg)
		{
			return "data:image/svg+xml;base64," + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(svg ?? string.Empty));
		}

		/// <summary>
		/// Adds one select option per GGeneral.Decimals entry: the key is the option value and the
		/// dictionary value is its text. Reusing the same sequence numbers inside a loop is the
		/// normal pattern for repeated frames.
		/// </summary>
		private void BuildDecimalItems(RenderTreeBuilder builder)
		{
			foreach (KeyValuePair<int, string> item in GGeneral.Decimals())
			{
				builder.OpenComponent<MudSelectItem<int>>(0);
				builder.AddComponentParameter(1, "Value", item.Key);
				// foreach declares a new item for each pass, so each option's lambda shows its own
				// text.
				builder.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(3, item.Value)));
				builder.CloseComponent();
			}
		}

		/// <summary>
		/// Renders a bool switch whose label comes from a "|" pair: segment 0 when on, segment 1
		/// when off. For example "A|B" with value false shows "B". The thumb icon and color follow
		/// the same value, and setValue is wrapped with this as receiver so toggling re-renders the
		/// label.
		/// </summary>
		private void BuildSwitch(RenderTreeBuilder builder, bool value, string labels, Action<bool> setValue)
		{
			builder.OpenComponent<MudSwitch<bool>>(0);
			builder.AddComponentParameter(1, "Label", value ? labels.Split("|")[0] : labels.Split("|")[1]);
			builder.AddComponentParameter(2, "ThumbIcon", value ? IconCheck : IconClose);
			builder.AddComponentParameter(3, "ThumbIconColor", value ? Color.Success : Color.Error);
			builder.AddComponentParameter(4, "Value", value);
			builder.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<bool>(this, setValue));
			builder.CloseComponent();
		}

		#endregion

        #region Events

        /// <summary>
        /// Loads a table row into the editor by copying each field into gCrypto instead of
        /// replacing the object. Typing in the form therefore never changes the listed row before a
        /// save. IsEdit makes OnSubmit send an Edit action and switches the submit icon.
        /// </summary>
        private async Task OnRowEdit(TableCrypto _Crypto)
        {
			//-----------------
			await Task.Delay(1);
            //-----------------
			gMessage.IsEdit = true;
			//-----------------
			gCrypto.Id = _Crypto.Id;
			gCrypto.RowNo = _Crypto.RowNo;
			gCrypto.Symbol = _Crypto.Symbol;
			gCrypto.Name = _Crypto.Name;
			gCrypto.NameFa = _Crypto.NameFa;
			//-----------------
			gCrypto.NetworkAddress = _Crypto.NetworkAddress;
			gCrypto.NetworkCoin = _Crypto.NetworkCoin;
			//---
			gCrypto.Permission = _Crypto.Permission;
			// Permission "3|1|2" becomes ["1","2","3"], ordered numerically by int.Parse. An empty
			// Permission leaves an empty selection.
			gCryptoType = new HashSet<string>();
			if (gCrypto.Permission.Length != 0)
				gCryptoType = gCrypto.Permission.Split("|").OrderBy(P => int.Parse(P)).Select(P => P).ToList();
			//---
			gCrypto.PrecisionAmount = _Crypto.PrecisionAmount;
			gCrypto.PrecisionPrice = _Crypto.PrecisionPrice;
			//---
			gCrypto.Ratio = _Crypto.Ratio;
			gCrypto.IsDeposit = _Crypto.IsDeposit;
			gCrypto.IsWithdraw = _Crypto.IsWithdraw;
			gCrypto.IsDisplay = _Crypto.IsDisplay;
			gCrypto.Logo = _Crypto.Logo;
			//---
			StateHasChanged();
			// Focusing after StateHasChanged points the cursor at the Id field.
			await CGeneral.SetFocus(InputProperty + "RowNo");
		}

		/// <summary>
		/// Checks RowNo, Symbol, Name, NameFa, Ratio and Logo in that order. The first failure
		/// focuses its field, sometimes shows a message, and returns before IsSubmit is set. It
		/// then builds Permission, normalises the text fields, rejects duplicates and asks for
		/// confirmation before OnSaved.
		/// </summary>
		private async Task OnSubmit()
		{
			//-----------------
			await Task.Delay(1);
            //-----------------
			if (gMessage.IsSubmit)
				return;
			//-----------------
			if (gCrypto.RowNo == 0)
			{
				await CGeneral.SetFocus(InputProperty + "RowNo");
				return;
			}
			if (gCrypto.RowNo > 999999)
			{
				CGeneral.OnSnackbar(ResourceMessage.AlertNumberFieldLen.Replace("@@", "999999").Replace("##", ResourceLabel.Id), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + "RowNo");
				return;
			}
			if (gCrypto.Symbol.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + "Symbol");
				return;
			}
			if (gCrypto.Name.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + "Name");
				return;
			}
			if (gCrypto.NameFa.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + "NameFa");
				return;
			}
			//---
			if (gCrypto.Ratio == 0)
			{
				await CGeneral.SetFocus(InputProperty + "Ratio");
				return;
			}
			if (gCrypto.Ratio > 999999)
			{
				CGeneral.OnSnackbar(ResourceMessage.AlertNumberFieldLen.Replace("@@", "999999").Replace("##", ResourceLabel.Ratio), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + "Ratio");
				return;
			}
			if (gCrypto.Logo.Length == 0)
			{
				CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.Logo), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + "Logo");
				return;
			}
			//---
			gCrypto.Permission = string.Empty;
			// ["1","3"] is joined to "1|3"; an empty selection leaves Permission empty.
			if (gCryptoType.Count() != 0)
				gCrypto.Permission = string.Join("|", gCryptoType.Select(x => x));
			//-----------------
			gCrypto.Symbol = gCrypto.Symbol.Trim().ToUpper();
			gCrypto.Name = gCrypto.Name.Trim();
			gCrypto.NameFa = gCrypto.NameFa.Trim();
			//-----------------
			if (CGeneral.SetCategory != null)
			{
				// The duplicate checks read the cached CGeneral.SetCategory list and skip entries
				// with the same Id, so an edited record is not compared with its own stored copy.
				// If the cache is null, no duplicate check runs.
				if (CGeneral.SetCategory.Crypto.Any(P => P.Id != gCrypto.Id && P.RowNo == gCrypto.RowNo))
				{
					CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Id), Severity.Warning);
					await CGeneral.SetFocus(InputProperty + "RowNo");
					return;
				}
				if (CGeneral.SetCategory.Crypto.Any(P => P.Id != gCrypto.Id && P.Symbol == gCrypto.Symbol.Trim()))
				{
					CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", gCrypto.Symbol), Severity.Warning);
					await CGeneral.SetFocus(InputProperty + "Symbol");
					return;
				}
				// Name comparison is ordinal after trimming, so "Bitcoin" and "bitcoin" do not
				// count as duplicates, while Symbol collisions are already case-folded.
				if (CGeneral.SetCategory.Crypto.Any(P => P.Id != gCrypto.Id && P.Name == gCrypto.Name.Trim()))
				{
					CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", gCrypto.Name), Severity.Warning);
					await CGeneral.SetFocus(InputProperty + "Name");
					return;
				}
			}
			//-----------------
			gMessage.IsSubmit = true;
			StateHasChanged();
			//-----------------
			if (!await CGeneral.MsgBox(gMessage.IsEdit ? GActions.Edit : GActions.New, string.Empty))
			{
				gMessage.IsSubmit = false;
				StateHasChanged();
				return;
			}
			//-----------------
			GData myData = new GData();
			myData.Actions = gMessage.IsEdit ? GActions.Edit : GActions.New;
			// gCrypto is serialized to a JSON string stored in GData.Data, and GData is then
			// serialized as a whole. The payload is therefore JSON carrying a JSON string inside.
			myData.Data = JsonSerializer.Serialize(gCrypto);
			await OnSaved(JsonSerializer.Serialize(myData), GApiType.Setting_Crypto, string.Empty);
		}
		/// <summary>
		/// Shared save path for submit and remove. It shows the loader, calls CGeneral.SaveAll with
		/// the payload, the API type and the Success text, and on failure clears both flags while
		/// keeping the form contents for another try. On success, OnFill(true) reloads the list and
		/// resets the form.
		/// </summary>
		private async Task OnSaved(string obj, GApiType apiType, string Success)
		{
			//-----------------
			await Task.Delay(1);
            //-----------------
			gMessage.IsLoader = true;
			gMessage.IsSubmit = true;
			StateHasChanged();
			// Yielding after StateHasChanged lets the loader render before the save call runs.
			await Task.Delay(1);
			//-----------------
			if (!await CGeneral.SaveAll(obj, apiType, Success))
			{
				gMessage.IsLoader = false;
				gMessage.IsSubmit = false;
				StateHasChanged();
				// Yields so the re-enabled form renders before returning.
				await Task.Delay(1);
				return;
			}
			await OnFill(true);
		}
		/// <summary>
		/// Deletes after a confirmation that names the record's NameFa. It serializes the row
		/// object itself, not gCrypto, so an open edit in the form is untouched until OnSaved
		/// reloads. A cancelled dialog returns without changing any flag.
		/// </summary>
		private async Task OnRemove(TableCrypto _Category)
        {
			//-----------------
			await Task.Delay(1);
            //-----------------
			if (!await CGeneral.MsgBox(GActions.Remove, _Category.NameFa))
				return;
			//-----------------
			GData myData = new GData();
			myData.Actions = GActions.Remove ;
			myData.Data = JsonSerializer.Serialize(_Category);
			//---
			await OnSaved(JsonSerializer.Serialize(myData), GApiType.Setting_Crypto, string.Empty);
		}

		#endregion

		#region Override

		/// <summary>
		/// Loading starts after the first render rather than during initialisation;
		/// CGeneral.SetFocus is called from OnFill once the page is rendered. Later renders do no
		/// loading.
		/// </summary>
		protected override async Task OnAfterRenderAsync(bool FirstRender)
        {
			//-----------------
			await Task.Delay(1);
			//---
            if (FirstRender)
            {
                // If the permission check fails, the loader is hidden and IsViewForm is set to
                // false, so BuildRenderTree never draws the card.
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

        #endregion

        #region Function

        /// <summary>
        /// Loads the record list through CGeneral.GetCategory(Reload) and resets the editor to
        /// new-record defaults. It then clears edit and submit state, hides the loader and shows
        /// the form. It runs on first load, after every successful save and on the close button.
        /// </summary>
        private async Task OnFill(bool Reload)
        {
			//---------------
			await Task.Delay(1);
			//------------
			await CGeneral.GetCategory(Reload);
			//---------------
			gCryptoList.Clear();
			if (CGeneral.SetCategory != null)
				gCryptoList = CGeneral.SetCategory.Crypto.OrderByDescending(P => P.IsDisplay).ThenBy(P => P.RowNo).ToHashSet();
			//---
			gCrypto.Id = 0;
			gCrypto.RowNo = 0;
			gCrypto.Symbol = string.Empty;
			gCrypto.Name = string.Empty;
			gCrypto.NameFa = string.Empty;
			//---
			gCrypto.NetworkAddress = "[]";
			gCrypto.NetworkCoin = "[]";
			//---
			gCrypto.Permission = string.Empty;
			gCryptoType = new HashSet<string>();
			if (gCrypto.Permission.Length != 0)
				gCryptoType = gCrypto.Permission.Split("|").OrderBy(P => int.Parse(P)).Select(P => P).ToList();
			//---
			gCrypto.PrecisionAmount = 0;
			gCrypto.PrecisionPrice = 0;
			//---

			gCrypto.Ratio = 1;
			gCrypto.IsDeposit = true;
			gCrypto.IsWithdraw = true;
			gCrypto.IsDisplay = true;
			gCrypto.Logo = string.Empty;
			//---
			gMessage.IsEdit = false;
			// Clearing IsSubmit re-enables the submit button, and IsViewForm true lets
			// BuildRenderTree draw the card.
			gMessage.IsSubmit = false;
			gMessage.IsLoader = false;
			gMessage.IsViewForm = true;
			//---
			StateHasChanged();
			// Puts the cursor back on the Id field for the next entry.
			await CGeneral.SetFocus(InputProperty + "RowNo");
		}

		#endregion

	}
}
