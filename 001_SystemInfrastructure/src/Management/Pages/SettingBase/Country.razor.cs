/*
 * Shows a page for maintaining country records: a searchable, paged table of countries beside an
 * edit form, both built by hand in BuildRenderTree. The form edits one shared model, gCountry,
 * which OnRowEdit fills from a table row and OnFill resets to defaults. OnSubmit validates and
 * normalises that model, checks it against the loaded list for duplicates, and asks for
 * confirmation. OnSaved then sends it, wrapped in a GData envelope, through CGeneral.SaveAll.
 * OnRemove follows the same route with a Delete action. After any successful save OnFill reloads
 * the list and clears the form, and the first render runs a permission check before any data is
 * loaded.
 */
using Management.Layout;
using MudBlazor;
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
namespace Management.Pages.SettingBase
{
	/// <summary>
	/// Routable component whose markup is written directly against RenderTreeBuilder. Every
	/// fragment below reads the fields at render time, so changing a field and calling
	/// StateHasChanged is how the page updates.
	/// </summary>
	[Route("/SettingBase/Country")]
	public class Country : ComponentBase
	{
		/// <summary>
		/// Prefix for every input's id. SetFocus calls rebuild the same id from this prefix plus
		/// the property name, such as the prefix followed by "Name", so renaming a property or this
		/// prefix changes which element receives focus.
		/// </summary>
		private string InputProperty = "TableCounties_";
		/// <summary>
		/// Shared page state. IsLoader and IsViewForm drive the Loading overlay and whether the
		/// card renders, IsEdit switches the form between add and edit, IsSubmit blocks repeated
		/// submits, and Search holds the table filter text.
		/// </summary>
		private GMessage gMessage = new();
		/// <summary>
		/// The single model bound to the EditForm. It is mutated in place by OnRowEdit, OnFill and
		/// the input callbacks, and is never replaced.
		/// </summary>
		private TableCounties gCountry = new();
		/// <summary>
		/// Rows shown in the table, and also the set OnSubmit checks for duplicates. OnFill
		/// replaces it only when CGeneral.SetCountry is non-null.
		/// </summary>
		private HashSet<ViewCounties> gCountryList = [];
		/// <summary>
		/// Passed to MudTable as its Filter, so each row is tested against whatever gMessage.Search
		/// holds at the time the table filters.
		/// </summary>
		private bool OnFilterFunc(ViewCounties element) => OnFilters(element, gMessage.Search);

		/// <summary>
		/// The breakpoint provider and the loading overlay always render. The card holding the
		/// table and form renders only while IsViewForm is true, which OnAfterRenderAsync turns off
		/// when permission is refused.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MudBreakpointProvider>(0);
			builder.AddAttribute(1, "OnBreakpointChanged", EventCallback.Factory.Create<Breakpoint>(this, (Breakpoint e) => MudThemes.BreakpointChanged(e)));
			builder.CloseComponent();
			builder.OpenComponent<Loading>(2);
			builder.AddAttribute(3, "IsVisible", gMessage.IsLoader);
			builder.AddAttribute(4, "IsViewForm", gMessage.IsViewForm);
			builder.CloseComponent();
			if (gMessage.IsViewForm)
			{
				builder.OpenComponent<MudCard>(5);
				builder.AddAttribute(6, "ChildContent", (RenderFragment)(card =>
				{
					card.OpenComponent<HeaderForm>(0);
					card.AddAttribute(1, "Title", ResourceLabel.Country);
					card.CloseComponent();
					card.OpenComponent<MudCardContent>(2);
					card.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
					{
						content.OpenComponent<MudGrid>(0);
						content.AddAttribute(1, "Spacing", 1);
						content.AddAttribute(2, "ChildContent", (RenderFragment)(grid =>
						{
							// Both items span 12 columns below lg and 6 at lg. The order classes
							// put the form first on narrower screens and move the table to the
							// left at lg and above, even though the table comes first in markup.
							grid.AddContent(0, GridItem(CountryTable, 12, 12, 12, 6, "order-last order-sm-last order-md-last order-lg-first"));
							grid.AddContent(1, GridItem(CountryForm, 12, 12, 12, 6, "order-first order-sm-first order-md-first order-lg-last"));
						}));
						content.CloseComponent();
					}));
					card.CloseComponent();
				}));
				builder.CloseComponent();
			}
		}

		/// <summary>
		/// Wraps content in a MudItem and adds sm, md, lg and Class only when they are given. Each
		/// optional attribute keeps its own fixed sequence number, so leaving one out does not
		/// disturb diffing. For example, GridItem(x, 12) emits only xs=12 and the child content.
		/// </summary>
		private RenderFragment GridItem(RenderFragment content, int xs, int? sm = null, int? md = null, int? lg = null, string? itemClass = null) => builder =>
		{
			builder.OpenComponent<MudItem>(0);
			builder.AddAttribute(1, "xs", xs);
			if (sm.HasValue)
				builder.AddAttribute(2, "sm", sm.Value);
			if (md.HasValue)
				builder.AddAttribute(3, "md", md.Value);
			if (lg.HasValue)
				builder.AddAttribute(4, "lg", lg.Value);
			if (itemClass != null)
				builder.AddAttribute(5, "Class", itemClass);
			builder.AddAttribute(6, "ChildContent", content);
			builder.CloseComponent();
		};

		/// <summary>
		/// Read-only table over gCountryList, with a search box, one row template, an empty-state
		/// message and a pager.
		/// </summary>
		private RenderFragment CountryTable => builder =>
		{
			builder.OpenComponent<MudTable<ViewCounties>>(0);
			builder.AddAttribute(1, "Items", gCountryList);
			builder.AddAttribute(2, "Loading", MudThemes.Table_Loading);
			builder.AddAttribute(3, "LoadingProgressColor", Color.Inherit);
			builder.AddAttribute(4, "FixedHeader", true);
			builder.AddAttribute(5, "Breakpoint", Breakpoint.Xs);
			builder.AddAttribute(6, "Dense", MudThemes._Dense);
			builder.AddAttribute(7, "Hover", true);
			builder.AddAttribute(8, "ReadOnly", true);
			builder.AddAttribute(9, "CanCancelEdit", true);
			builder.AddAttribute(10, "SortLabel", ResourceLabel.Sort);
			// Filtering runs on the client over the whole list before paging.
			builder.AddAttribute(11, "Filter", new Func<ViewCounties, bool>(OnFilterFunc));
			builder.AddAttribute(12, "ToolBarContent", (RenderFragment)(toolbar =>
			{
				toolbar.OpenComponent<MudTextField<string>>(0);
				toolbar.AddAttribute(1, "Label", ResourceLabel.SearchDot);
				// Immediate makes ValueChanged fire on each keystroke, so the filter updates while
				// the user types.
				toolbar.AddAttribute(2, "Immediate", true);
				toolbar.AddAttribute(3, "Variant", MudThemes._Variant);
				toolbar.AddAttribute(4, "Margin", MudThemes._Margin);
				toolbar.AddAttribute(5, "Adornment", Adornment.End);
				toolbar.AddAttribute(6, "AdornmentIcon", Icons.Material.Filled.Search);
				toolbar.AddAttribute(7, "IconSize", MudThemes._Size);
				toolbar.AddAttribute(8, "Value", gMessage.Search);
				toolbar.AddAttribute(9, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => gMessage.Search = value));
				toolbar.CloseComponent();
			}));
			// Each row has an action cell with edit and delete buttons, plus a data cell with a
			// chip and a text summary of the country.
			builder.AddAttribute(13, "RowTemplate", (RenderFragment<ViewCounties>)(context => row =>
			{
				row.OpenComponent<MudTh>(0);
				// On the extra-small breakpoint the action cell drops its fixed 110px width.
				row.AddAttribute(1, "Style", MudThemes._BreakpointStart == Breakpoint.Xs ? "" : "width:110px;");
				row.AddAttribute(2, "ChildContent", (RenderFragment)(cell =>
				{
					cell.OpenElement(0, "div");
					cell.AddAttribute(1, "class", "d-flex justify-center");
					cell.AddAttribute(2, "style", "width:100%;");
					cell.AddContent(3, RowButton(ResourceBottom.Edit, Color.Warning, Icons.Material.Filled.Edit, () => OnRowEdit(context)));
					cell.AddContent(4, RowButton(ResourceBottom.Delete, Color.Error, Icons.Material.Filled.Delete, () => OnRemove(context)));
					cell.CloseElement();
				}));
				row.CloseComponent();
				row.OpenComponent<MudTd>(3);
				row.AddAttribute(4, "ChildContent", (RenderFragment)(cell =>
				{
					cell.OpenComponent<MudStack>(0);
					cell.AddAttribute(1, "Row", true);
					cell.AddAttribute(2, "Spacing", 1);
					cell.AddAttribute(3, "ChildContent", (RenderFragment)(stack =>
					{
						stack.OpenComponent<MudChip<string>>(0);
						// A LatLon of more than two characters counts as having a location and
						// gets the on icon. Anything shorter, including empty, shows the off icon
						// in the error colour.
						stack.AddAttribute(1, "Icon", context.LatLon.Length > 2 ? Icons.Material.Filled.LocationOn : Icons.Material.Filled.LocationOff);
						stack.AddAttribute(2, "IconColor", context.LatLon.Length > 2 ? Color.Info : Color.Error);
						stack.AddAttribute(3, "Size", MudThemes._Size);
						stack.AddAttribute(4, "Label", true);
						// Chip colour shows IsDisplay. Clicking the chip opens the map dialog for
						// the row's coordinates.
						stack.AddAttribute(5, "Color", context.IsDisplay ? Color.Success : Color.Error);
						stack.AddAttribute(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnLocation(context.NameFa, context.LatLon)));
						// Id padded to four digits, for example 7 becomes "0007".
						stack.AddAttribute(7, "ChildContent", (RenderFragment)(chip => chip.AddContent(0, context.Id.ToString().PadLeft(4, '0'))));
						stack.CloseComponent();
						stack.OpenComponent<MudText>(8);
						stack.AddAttribute(9, "Typo", Typo.body2);
						stack.AddAttribute(10, "ChildContent", (RenderFragment)(text =>
						{
							text.AddContent(0, ResourceLabel.States);
							text.AddContent(1, "  :  ");
							text.AddContent(2, context.StatesCounts);
							text.AddMarkupContent(3, "<br>");
							text.AddContent(4, context.RegionFa);
							// The regional subdivision, the Fa name and the Fa capital are each
							// printed with their " / " separator only when non-empty, so an empty
							// value leaves no stray slash.
							if (context.RegionsubFa.Length != 0)
								text.AddContent(5, " / " + context.RegionsubFa);
							text.AddMarkupContent(6, "<br>");
							if (context.NameFa.Length != 0)
								text.AddContent(7, context.NameFa + " / ");
							text.AddContent(8, context.Name);
							text.AddMarkupContent(9, "<br>");
							if (context.CapitalFa.Length != 0)
								text.AddContent(10, context.CapitalFa + " / ");
							text.AddContent(11, context.Capital);
							text.AddMarkupContent(12, "<br>");
							text.AddContent(13, $"{context.Currency} , {context.DomainId} , {context.Iso2} , {context.Iso3} , {context.PhoneCode}");
						}));
						stack.CloseComponent();
					}));
					cell.CloseComponent();
				}));
				row.CloseComponent();
			}));
			// Shown when the list is empty or the filter leaves no rows.
			builder.AddAttribute(14, "NoRecordsContent", (RenderFragment)(empty =>
			{
				empty.OpenComponent<MudText>(0);
				empty.AddAttribute(1, "ChildContent", (RenderFragment)(text => text.AddContent(0, ResourceMessage.AlertGrid)));
				empty.CloseComponent();
			}));
			builder.AddAttribute(15, "PagerContent", (RenderFragment)(pager =>
			{
				pager.OpenComponent<MudTablePager>(0);
				pager.AddAttribute(1, "HorizontalAlignment", HorizontalAlignment.Center);
				pager.AddAttribute(2, "PageSizeOptions", MudThemes.TablePage_Size);
				// An empty string hides the rows-per-page caption.
				pager.AddAttribute(3, "RowsPerPageString", "");
				pager.AddAttribute(4, "InfoFormat", MudThemes.TablePage_InfoFormat);
				pager.CloseComponent();
			}));
			builder.CloseComponent();
		};

		/// <summary>
		/// Icon button wrapped in a tooltip, with both sharing the same colour. onClick is passed
		/// as an EventCallback bound to this component, so the component re-renders after the
		/// handler completes.
		/// </summary>
		private RenderFragment RowButton(string tooltip, Color color, string icon, Func<Task> onClick) => builder =>
		{
			builder.OpenComponent<MudTooltip>(0);
			builder.AddAttribute(1, "Text", tooltip);
			builder.AddAttribute(2, "Color", color);
			builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
			{
				content.OpenComponent<MudIconButton>(0);
				content.AddAttribute(1, "Color", color);
				content.AddAttribute(2, "Size", MudThemes._Size);
				content.AddAttribute(3, "Icon", icon);
				content.AddAttribute(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
				content.CloseComponent();
			}));
			builder.CloseComponent();
		};

		/// <summary>
		/// Edit form for gCountry. The fields are laid out in a grid, and submission goes to
		/// OnSubmit rather than relying on validation-gated handlers.
		/// </summary>
		private RenderFragment CountryForm => builder =>
		{
			builder.OpenComponent<MudPaper>(0);
			builder.AddAttribute(1, "Elevation", 0);
			builder.AddAttribute(2, "Outlined", true);
			builder.AddAttribute(3, "Class", "pa-2");
			builder.AddAttribute(4, "ChildContent", (RenderFragment)(paper =>
			{
				paper.OpenComponent<EditForm>(0);
				paper.AddAttribute(1, "Model", gCountry);
				// OnSubmit, not OnValidSubmit, is used, so the form's validity does not gate the
				// call. All checks that stop a save are done by hand inside OnSubmit.
				paper.AddAttribute(2, "OnSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(OnSubmit)));
				paper.AddAttribute(3, "novalidate", true);
				paper.AddAttribute(4, "autocomplete", "off");
				paper.AddAttribute(5, "ChildContent", (RenderFragment<EditContext>)(context => form =>
				{
					form.OpenComponent<DataAnnotationsValidator>(0);
					form.CloseComponent();
					form.OpenComponent<MudGrid>(1);
					form.AddAttribute(2, "Spacing", 1);
					form.AddAttribute(3, "ChildContent", (RenderFragment)(fields =>
					{
						// Field order here decides the visual order. Several widths stop at md
						// (for example 12, 6, 3), so above md those fields keep the md width.
						fields.AddContent(0, GridItem(DisplaySwitch, 12, 6, 6, itemClass: "d-flex justify-center"));
						fields.AddContent(1, GridItem(NumberInput(nameof(gCountry.Id), ResourceLabel.Id, true, gCountry.Id, value => gCountry.Id = value), 12, 6, 6));
						fields.AddContent(2, GridItem(SelectInput(nameof(gCountry.Region), ResourceLabel.Region, gCountry.Region, value => gCountry.Region = value, Gis.Region()), 12, 6, 6));
						fields.AddContent(3, GridItem(SelectInput(nameof(gCountry.Regionsub), ResourceLabel.Regionsub, gCountry.Regionsub, value => gCountry.Regionsub = value, Gis.RegionSub()), 12, 6, 6));
						// Labels are built from a pipe-separated resource string: part 0 followed
						// by part 1 or part 2. These resources must therefore hold at least three
						// parts, or the indexing throws during render.
						fields.AddContent(4, GridItem(TextInput(nameof(gCountry.Name), ResourceLabel.Name.Split("|")[0] + " " + ResourceLabel.Name.Split("|")[1], 50, true, true, gCountry.Name, value => gCountry.Name = value), 12, 6, 6));
						fields.AddContent(5, GridItem(TextInput(nameof(gCountry.NameFa), ResourceLabel.Name.Split("|")[0] + " " + ResourceLabel.Name.Split("|")[2], 50, true, false, gCountry.NameFa, value => gCountry.NameFa = value), 12, 6, 6));
						fields.AddContent(6, GridItem(TextInput(nameof(gCountry.Capital), ResourceLabel.Capital.Split("|")[0] + " " + ResourceLabel.Name.Split("|")[1], 70, true, true, gCountry.Capital, value => gCountry.Capital = value), 12, 6, 6));
						fields.AddContent(7, GridItem(TextInput(nameof(gCountry.CapitalFa), ResourceLabel.Capital.Split("|")[0] + " " + ResourceLabel.Name.Split("|")[2], 70, true, false, gCountry.CapitalFa, value => gCountry.CapitalFa = value), 12, 6, 6));
						fields.AddContent(8, GridItem(TextInput(nameof(gCountry.DomainId), ResourceLabel.DomainId, 4, true, true, gCountry.DomainId, value => gCountry.DomainId = value), 6, 6, 3));
						fields.AddContent(9, GridItem(TextInput(nameof(gCountry.Iso2), ResourceLabel.Iso2, 3, true, true, gCountry.Iso2, value => gCountry.Iso2 = value), 6, 6, 3));
						fields.AddContent(10, GridItem(TextInput(nameof(gCountry.Iso3), ResourceLabel.Iso3, 3, true, true, gCountry.Iso3, value => gCountry.Iso3 = value), 6, 6, 3));
						fields.AddContent(11, GridItem(NumberInput(nameof(gCountry.BankCode), ResourceLabel.BankCode, false, gCountry.BankCode, value => gCountry.BankCode = value), 6, 6, 3));
						fields.AddContent(12, GridItem(TextInput(nameof(gCountry.Currency), ResourceLabel.Currency, 4, true, true, gCountry.Currency, value => gCountry.Currency = value), 12, 6, 3));
						fields.AddContent(13, GridItem(TextInput(nameof(gCountry.CurrencyName), ResourceLabel.CurrencyName, 40, true, true, gCountry.CurrencyName, value => gCountry.CurrencyName = value), 12, 6, 3));
						fields.AddContent(14, GridItem(TextInput(nameof(gCountry.CurrencySymbol), ResourceLabel.CurrencySymbol, 5, true, true, gCountry.CurrencySymbol, value => gCountry.CurrencySymbol = value), 6, 6, 3));
						// Currency format uses its own select because its value is an int key
						// rather than a string.
						fields.AddContent(15, GridItem(CurrencyFormatSelect, 6, 6, 3));
						// PhoneCode is not marked required here. OnSubmit checks it with
						// IsValidPrePhoneNumber instead.
						fields.AddContent(16, GridItem(TextInput(nameof(gCountry.PhoneCode), ResourceLabel.PhoneCode, 20, false, false, gCountry.PhoneCode, value => gCountry.PhoneCode = value, InputType.Telephone), 6, 6, 4));
						fields.AddContent(17, GridItem(TextInput(nameof(gCountry.Emoji), ResourceLabel.Flag, 5, false, true, gCountry.Emoji, value => gCountry.Emoji = value), 6, 6, 4));
						fields.AddContent(18, GridItem(TextInput(nameof(gCountry.LatLon), ResourceLabel.LatLon, 50, false, true, gCountry.LatLon, value => gCountry.LatLon = value), 12, 12, 4));
						// These four code fields are optional. Only ShaparakCode is later checked
						// for duplicates, and only when it is non-empty.
						fields.AddContent(19, GridItem(CodeInput(nameof(gCountry.ShaparakCode), ResourceLabel.ShaparakCode, 6, gCountry.ShaparakCode, value => gCountry.ShaparakCode = value), 6, 6, 3));
						fields.AddContent(20, GridItem(CodeInput(nameof(gCountry.TaxArz), ResourceLabel.TaxArz, 7, gCountry.TaxArz, value => gCountry.TaxArz = value), 6, 6, 3));
						fields.AddContent(21, GridItem(CodeInput(nameof(gCountry.TaxSalary), ResourceLabel.TaxSalary, 7, gCountry.TaxSalary, value => gCountry.TaxSalary = value), 6, 6, 3));
						fields.AddContent(22, GridItem(CodeInput(nameof(gCountry.Bime), ResourceLabel.Bime, 7, gCountry.Bime, value => gCountry.Bime = value), 6, 6, 3));
						fields.AddContent(23, GridItem(divider =>
						{
							divider.OpenComponent<MudDivider>(0);
							divider.CloseComponent();
						}, 12));
						// Holds the submit button and the reset button.
						fields.AddContent(24, GridItem(FormButtons, 12, itemClass: "d-flex justify-center flex-grow-1 gap-4 pt-3"));
					}));
					form.CloseComponent();
				}));
				paper.CloseComponent();
			}));
			builder.CloseComponent();
		};

		/// <summary>
		/// Toggle for gCountry.IsDisplay. The label, icon and colour all follow the current value.
		/// </summary>
		private RenderFragment DisplaySwitch => builder =>
		{
			builder.OpenComponent<MudSwitch<bool>>(0);
			// The resource holds two pipe-separated labels: the first is shown when on and the
			// second when off.
			builder.AddAttribute(1, "Label", gCountry.IsDisplay ? ResourceLabel.IsDisplay.Split("|")[0] : ResourceLabel.IsDisplay.Split("|")[1]);
			builder.AddAttribute(2, "ThumbIcon", gCountry.IsDisplay ? Icons.Material.Filled.Done : Icons.Material.Filled.Close);
			builder.AddAttribute(3, "ThumbIconColor", gCountry.IsDisplay ? Color.Success : Color.Error);
			// Extra top padding lines the switch up with non-dense inputs and is dropped in dense
			// mode.
			builder.AddAttribute(4, "Class", MudThemes._Dense ? string.Empty : "pt-3");
			builder.AddAttribute(5, "Value", gCountry.IsDisplay);
			builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => gCountry.IsDisplay = value));
			builder.CloseComponent();
		};

		/// <summary>
		/// Integer input limited to 0..9999 and four characters. Required is set with an empty
		/// RequiredError, so the field is flagged without a message text.
		/// </summary>
		private RenderFragment NumberInput(string field, string label, bool isKey, int value, Action<int> valueChanged) => builder =>
		{
			builder.OpenComponent<MudNumericField<int>>(0);
			builder.AddAttribute(1, "id", InputProperty + field);
			builder.AddAttribute(2, "Label", label);
			// A key field is disabled while editing, so an existing record's Id cannot change, and
			// it takes focus when the form renders.
			if (isKey)
			{
				builder.AddAttribute(3, "Disabled", gMessage.IsEdit);
				builder.AddAttribute(4, "AutoFocus", true);
			}
			builder.AddAttribute(5, "Required", true);
			builder.AddAttribute(6, "RequiredError", string.Empty);
			builder.AddAttribute(7, "Min", 0);
			builder.AddAttribute(8, "Max", 9999);
			builder.AddAttribute(9, "MaxLength", 4);
			builder.AddAttribute(10, "HideSpinButtons", true);
			builder.AddAttribute(11, "Variant", MudThemes._Variant);
			builder.AddAttribute(12, "Margin", MudThemes._Margin);
			builder.AddAttribute(13, "FullWidth", true);
			builder.AddAttribute(14, "Class", "direction-ltr");
			builder.AddAttribute(15, "Value", value);
			builder.AddAttribute(16, "ValueChanged", EventCallback.Factory.Create<int>(this, valueChanged));
			builder.CloseComponent();
		};

		/// <summary>
		/// General string input. Required, the InputType override and left-to-right styling are
		/// each added only when requested, and plain text is left as the component default.
		/// </summary>
		private RenderFragment TextInput(string field, string label, int maxLength, bool required, bool leftToRight, string value, Action<string> valueChanged, InputType inputType = InputType.Text) => builder =>
		{
			builder.OpenComponent<MudTextField<string>>(0);
			builder.AddAttribute(1, "id", InputProperty + field);
			builder.AddAttribute(2, "Label", label);
			if (required)
			{
				builder.AddAttribute(3, "Required", true);
				builder.AddAttribute(4, "RequiredError", string.Empty);
			}
			builder.AddAttribute(5, "MaxLength", maxLength);
			// Only non-text types, such as the telephone type used for PhoneCode, are set
			// explicitly.
			if (inputType != InputType.Text)
				builder.AddAttribute(6, "InputType", inputType);
			builder.AddAttribute(7, "Variant", MudThemes._Variant);
			builder.AddAttribute(8, "Margin", MudThemes._Margin);
			builder.AddAttribute(9, "FullWidth", true);
			if (leftToRight)
				builder.AddAttribute(10, "Class", "direction-ltr");
			builder.AddAttribute(11, "Value", value);
			builder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
			builder.CloseComponent();
		};

		/// <summary>
		/// Numeric-style field bound to a string value. It has no Required flag, so an empty value
		/// passes through OnSubmit.
		/// </summary>
		private RenderFragment CodeInput(string field, string label, int maxLength, string value, Action<string> valueChanged) => builder =>
		{
			builder.OpenComponent<MudNumericField<string>>(0);
			builder.AddAttribute(1, "id", InputProperty + field);
			builder.AddAttribute(2, "Label", label);
			builder.AddAttribute(3, "MaxLength", maxLength);
			builder.AddAttribute(4, "HideSpinButtons", true);
			builder.AddAttribute(5, "Variant", MudThemes._Variant);
			builder.AddAttribute(6, "Margin", MudThemes._Margin);
			builder.AddAttribute(7, "FullWidth", true);
			builder.AddAttribute(8, "Class", "direction-ltr");
			builder.AddAttribute(9, "Value", value);
			builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
			builder.CloseComponent();
		};

		/// <summary>
		/// Dropdown whose stored value is each item's Name while the visible text is its NameFa.
		/// OnSubmit later maps the stored Name back to NameFa for the *Fa fields.
		/// </summary>
		private RenderFragment SelectInput(string field, string label, string value, Action<string> valueChanged, IEnumerable<GGeneric> items) => builder =>
		{
			builder.OpenComponent<MudSelect<string>>(0);
			builder.AddAttribute(1, "id", InputProperty + field);
			builder.AddAttribute(2, "Label", label);
			builder.AddAttribute(3, "Variant", MudThemes._Variant);
			builder.AddAttribute(4, "Margin", MudThemes._Margin);
			builder.AddAttribute(5, "FullWidth", true);
			builder.AddAttribute(6, "Value", value);
			builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
			builder.AddAttribute(8, "ChildContent", (RenderFragment)(options =>
			{
				foreach (var item in items)
				{
					options.OpenComponent<MudSelectItem<string>>(0);
					options.AddAttribute(1, "Value", item.Name);
					options.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, item.NameFa)));
					options.CloseComponent();
				}
			}));
			builder.CloseComponent();
		};

		/// <summary>
		/// Options come from GGeneral.Decimals() as key/value pairs. The int key is stored in
		/// CurrencyFormat, which OnFill resets to 2.
		/// </summary>
		private RenderFragment CurrencyFormatSelect => builder =>
		{
			builder.OpenComponent<MudSelect<int>>(0);
			builder.AddAttribute(1, "id", InputProperty + nameof(gCountry.CurrencyFormat));
			builder.AddAttribute(2, "Label", ResourceLabel.CurrencyFormat);
			builder.AddAttribute(3, "Variant", MudThemes._Variant);
			builder.AddAttribute(4, "Margin", MudThemes._Margin);
			builder.AddAttribute(5, "FullWidth", true);
			builder.AddAttribute(6, "Value", gCountry.CurrencyFormat);
			builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) => gCountry.CurrencyFormat = value));
			builder.AddAttribute(8, "ChildContent", (RenderFragment)(options =>
			{
				foreach (var item in GGeneral.Decimals())
				{
					options.OpenComponent<MudSelectItem<int>>(0);
					options.AddAttribute(1, "Value", item.Key);
					options.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, item.Value)));
					options.CloseComponent();
				}
			}));
			builder.CloseComponent();
		};

		/// <summary>
		/// The submit button shows an edit or save icon depending on IsEdit.
		/// </summary>
		private RenderFragment FormButtons => builder =>
		{
			builder.OpenComponent<MudButton>(0);
			builder.AddAttribute(1, "ButtonType", ButtonType.Submit);
			builder.AddAttribute(2, "Variant", MudThemes._VariantButton);
			builder.AddAttribute(3, "StartIcon", gMessage.IsEdit ? Icons.Material.Filled.Edit : Icons.Material.Filled.Save);
			builder.AddAttribute(4, "Color", Color.Primary);
			// Disabled while IsSubmit is true, that is, from confirmation until the save finishes
			// or fails.
			builder.AddAttribute(5, "Disabled", gMessage.IsSubmit);
			builder.AddAttribute(6, "FullWidth", true);
			builder.AddAttribute(7, "ChildContent", (RenderFragment)(text => text.AddContent(0, ResourceBottom.Ok)));
			builder.CloseComponent();
			builder.OpenComponent<MudIconButton>(8);
			builder.AddAttribute(9, "Variant", Variant.Filled);
			builder.AddAttribute(10, "Color", Color.Warning);
			builder.AddAttribute(11, "Icon", Icons.Material.Filled.Close);
			// Cancel calls OnFill, which discards the form contents, leaves edit mode and also
			// reloads the list.
			builder.AddAttribute(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFill()));
			builder.CloseComponent();
		};

		/// <summary>
		/// Returns true for blank search text or the first field that matches. Name, NameFa,
		/// DomainId, Iso2, Iso3, Id and BankCode use substring Contains, which is ordinal and
		/// case-sensitive, while PhoneCode must equal the search text exactly. For example, "98"
		/// matches a PhoneCode of "98" but not one of "+98".
		/// </summary>
		private bool OnFilters(ViewCounties element, string searchString)
		{
			if (string.IsNullOrWhiteSpace(searchString))
				return true;
			if (element.Name.Contains(searchString))
				return true;
			if (element.NameFa.Contains(searchString))
				return true;
			if (element.DomainId.Contains(searchString))
				return true;
			if (element.Iso2.Contains(searchString))
				return true;
			if (element.Iso3.Contains(searchString))
				return true;
			if (element.PhoneCode == searchString)
				return true;
			if (element.Id.ToString().Contains(searchString))
				return true;
			if (element.BankCode.ToString().Contains(searchString))
				return true;
			return false;
		}
		/// <summary>
		/// Opens the LocationMap dialog with the row's title and coordinates at a fixed zoom of
		/// "5". If CGeneral.DalvevelDialogs is null nothing is shown.
		/// </summary>
		private async Task OnLocation(string TitleName, string LatLon)
		{
			await Task.Delay(1);
			DialogParameters parameters = new DialogParameters
			{
				{ "TitleName", TitleName },
				{ "Location", LatLon },
				{ "LocationZoom", "5" },
			};
			DialogOptions options = new DialogOptions() { CloseButton = true, MaxWidth = MaxWidth.Medium, };
			if (CGeneral.DalvevelDialogs != null)
				CGeneral.DalvevelDialogs.Show<LocationMap>("", parameters, options);
		}
		/// <summary>
		/// Copies every field of the chosen view row into gCountry and enters edit mode, so the
		/// next submit is sent as Edit and the Id input becomes disabled.
		/// </summary>
		private async Task OnRowEdit(ViewCounties _Country)
		{
			await Task.Delay(1);
			gMessage.IsEdit = true;
			gCountry.Id = _Country.Id;
			gCountry.Region = _Country.Region;
			gCountry.Regionsub = _Country.Regionsub;
			gCountry.RegionFa = _Country.RegionFa;
			gCountry.RegionsubFa = _Country.RegionsubFa;
			gCountry.Name = _Country.Name;
			gCountry.NameFa = _Country.NameFa;
			gCountry.Capital = _Country.Capital;
			gCountry.CapitalFa = _Country.CapitalFa;
			gCountry.DomainId = _Country.DomainId;
			gCountry.Iso2 = _Country.Iso2;
			gCountry.Iso3 = _Country.Iso3;
			gCountry.BankCode = _Country.BankCode;
			gCountry.PhoneCode = _Country.PhoneCode;
			gCountry.Currency = _Country.Currency;
			gCountry.CurrencyName = _Country.CurrencyName;
			gCountry.CurrencySymbol = _Country.CurrencySymbol;
			gCountry.CurrencyFormat = _Country.CurrencyFormat;
			gCountry.LatLon = _Country.LatLon;
			gCountry.Emoji = _Country.Emoji;
			gCountry.TaxArz = _Country.TaxArz;
			gCountry.TaxSalary = _Country.TaxSalary;
			gCountry.Bime = _Country.Bime;
			gCountry.ShaparakCode = _Country.ShaparakCode;
			gCountry.IsDisplay = _Country.IsDisplay;
			// Renders first, so the inputs hold the new values and the disabled Id state before
			// focus is moved.
			StateHasChanged();
			// IsEdit was just set, so focus goes to the Name field because the Id field is
			// disabled.
			if (gMessage.IsEdit)
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.Name));
			else
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.Id));
		}
		/// <summary>
		/// Checks run in a fixed order and each failing check focuses the offending field and
		/// stops. Empty required text fields stop silently, since their inputs already show the
		/// required state, while range, selection, duplicate and phone checks also raise a
		/// snackbar.
		/// </summary>
		private async Task OnSubmit()
		{
			await Task.Delay(1);
			// Guards against a second submit while a confirmation or save is still pending.
			if (gMessage.IsSubmit)
				return;
			// Id 0 is the reset value from OnFill and counts as not entered.
			if (gCountry.Id == 0)
			{
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.Id));
				return;
			}
			// Placeholders in the message are filled in: "@@" becomes the limit and "##" the field
			// label.
			if (gCountry.Id > 9999)
			{
				CGeneral.OnSnackbar(ResourceMessage.AlertNumberFieldLen.Replace("@@", "9999").Replace("##", ResourceLabel.Id), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.Id));
				return;
			}
			// Id uniqueness is checked only when adding, because in edit mode the Id is the
			// record's own key.
			if (!gMessage.IsEdit && gCountryList.Any(P=> P.Id== gCountry.Id))
			{
				CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Id), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.Id));
				return;
			}
			// Region and Regionsub are empty until a select option is chosen.
			if (gCountry.Region.Length == 0)
			{
				CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.Region), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.Region));
				return;
			}
			if (gCountry.Regionsub.Length == 0)
			{
				CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.Regionsub), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.Regionsub));
				return;
			}
			if (gCountry.Name.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.Name));
				return;
			}
			if (gCountry.NameFa.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.NameFa));
				return;
			}
			if (gCountry.Capital.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.Capital));
				return;
			}
			if (gCountry.CapitalFa.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.CapitalFa));
				return;
			}
			if (gCountry.DomainId.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.DomainId));
				return;
			}
			if (gCountry.Iso2.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.Iso2));
				return;
			}
			if (gCountry.Iso3.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.Iso3));
				return;
			}
			if (gCountry.BankCode == 0)
			{
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.BankCode));
				return;
			}
			if (gCountry.BankCode > 9999)
			{
				CGeneral.OnSnackbar(ResourceMessage.AlertNumberFieldLen.Replace("@@", "9999").Replace("##", ResourceLabel.BankCode), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.BankCode));
				return;
			}
			if (gCountry.Currency.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.Currency));
				return;
			}
			if (gCountry.CurrencyName.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.CurrencyName));
				return;
			}
			if (gCountry.CurrencySymbol.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.CurrencySymbol));
				return;
			}
			// PhoneCode validity is decided entirely by GGeneral.IsValidPrePhoneNumber, and this
			// runs before its digits are converted below.
			if (!GGeneral.IsValidPrePhoneNumber(gCountry.PhoneCode))
			{
				CGeneral.OnSnackbar(ResourceMessage.AlertPrePhone, Severity.Warning);
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.PhoneCode));
				return;
			}
			if (gCountry.LatLon.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.LatLon));
				return;
			}

			// The Fa region names are filled from the same lists the selects use. If no match is
			// found, the previous Fa value is left in place.
			var sRegion = Gis.Region().FirstOrDefault(P => P.Name == gCountry.Region);
			if (sRegion != null)
				gCountry.RegionFa = sRegion.NameFa;

			var _sRegionsub = Gis.RegionSub().FirstOrDefault(P => P.Name == gCountry.Regionsub);
			if (_sRegionsub != null)
				gCountry.RegionsubFa = _sRegionsub.NameFa;

			// Normalisation happens only after validation and before the duplicate checks, so
			// duplicates are compared on cleaned values. For example, an input of " ir " becomes
			// Iso2 "IR", and a DomainId is lower-cased and trimmed.
			gCountry.PhoneCode = GGeneral.DigitsToLatin(gCountry.PhoneCode);
			gCountry.DomainId = GGeneral.DigitsToLatin(gCountry.DomainId.ToLower().Trim());
			gCountry.Iso2 = GGeneral.DigitsToLatin(gCountry.Iso2.ToUpper().Trim());
			gCountry.Iso3 = GGeneral.DigitsToLatin(gCountry.Iso3.ToUpper().Trim());
			gCountry.Name = gCountry.Name.Trim();
			gCountry.NameFa = gCountry.NameFa.Trim();
			gCountry.Capital = gCountry.Capital.Trim();
			gCountry.CapitalFa = gCountry.CapitalFa.Trim();

			// Name checks ignore case and exclude the record's own Id, so editing a country
			// without renaming it passes. For example, a new "iran" clashes with an existing
			// "Iran" under another Id.
			if (gCountryList.Any(P => P.Id != gCountry.Id && P.Name.ToLower() == gCountry.Name.ToLower()))
			{
				CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", gCountry.Name), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.Name));
				return;
			}
			if (gCountryList.Any(P => P.Id != gCountry.Id && P.NameFa.ToLower() == gCountry.NameFa.ToLower()))
			{
				CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", gCountry.NameFa), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.NameFa));
				return;
			}
			// Iso codes are compared exactly, which works because both sides are upper-cased: the
			// form value here and saved values by this same step.
			if (gCountryList.Any(P => P.Id != gCountry.Id && P.Iso2 == gCountry.Iso2))
			{
				CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Iso2), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.Iso2));
				return;
			}
			if (gCountryList.Any(P => P.Id != gCountry.Id && P.Iso3 == gCountry.Iso3))
			{
				CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Iso3), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.Iso3));
				return;
			}
			if (gCountryList.Any(P => P.Id != gCountry.Id && P.BankCode == gCountry.BankCode))
			{
				CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.BankCode), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.BankCode));
				return;
			}
			// An empty ShaparakCode is allowed on any number of records, and only non-empty codes
			// must be unique.
			if (gCountryList.Any(P => P.Id != gCountry.Id && P.ShaparakCode == gCountry.ShaparakCode && gCountry.ShaparakCode.Length != 0))
			{
				CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.ShaparakCode), Severity.Warning);
				await CGeneral.SetFocus(InputProperty + nameof(gCountry.ShaparakCode));
				return;
			}
			// The submit button is disabled before the confirmation dialog opens, and re-enabled
			// if the user declines.
			gMessage.IsSubmit = true;
			this.StateHasChanged();
			if (!await CGeneral.MsgBox(gMessage.IsEdit ? GActions.Edit : GActions.Add, ""))
			{
				gMessage.IsSubmit = false;
				this.StateHasChanged();
				return;
			}
			// The record is serialised to JSON and nested as a string inside the GData envelope,
			// which is then serialised again for sending.
			GData gData = new()
			{
				Actions = gMessage.IsEdit ? GActions.Edit : GActions.Add,
				Data = JsonSerializer.Serialize<TableCounties>(gCountry),
			};
			await OnSaved(JsonSerializer.Serialize<GData>(gData), GApiType.SettingGeneral);
		}
		/// <summary>
		/// Shows the loader, sends obj through CGeneral.SaveAll with the API type and success text,
		/// and reloads through OnFill on success. On failure the form is unlocked and keeps what
		/// the user entered.
		/// </summary>
		private async Task OnSaved(string obj, GApiType apiType, string Success = "")
		{
			await Task.Delay(1);
			gMessage.IsLoader = true;
			gMessage.IsSubmit = true;
			StateHasChanged();
			// Yields so the loader render queued just above can take place before the save call
			// runs.
			await Task.Delay(1);
			if (!await CGeneral.SaveAll(obj, apiType, Success))
			{
				gMessage.IsLoader = false;
				gMessage.IsSubmit = false;
				StateHasChanged();
				await Task.Delay(1);
				return;
			}
			await OnFill();
		}
		/// <summary>
		/// Deletion is refused while the country still has states. Otherwise, after confirmation,
		/// the row is copied into a TableCounties and sent as a Delete through OnSaved.
		/// </summary>
		private async Task OnRemove(ViewCounties _Country)
		{
			await Task.Delay(1);
			if (_Country.StatesCounts > 0)
			{
				// The snackbar text holds HTML line breaks. In the detail message "##" becomes the
				// composed states label and "@@" becomes the count, for example "@@" becomes "3"
				// for three states.
				CGeneral.OnSnackbar(ResourceMessage.AlertDelete + "<br />" + ResourceMessage.AlertDeleteDetail.Replace("##", ResourceLabel.States + ResourceLabel.WordsSum.Split("|")[0] + ResourceLabel.WordsSum.Split("|")[1]).Replace("@@", _Country.StatesCounts.ToString()), Severity.Warning);
				return;
			}
			if (!await CGeneral.MsgBox(GActions.Delete, _Country.NameFa))
				return;
			// The view row is copied field by field into the table model, because the envelope's
			// Data is serialised as TableCounties.
			TableCounties _removeCountry = new()
			{
				Id = _Country.Id,
				Region = _Country.Region,
				Regionsub = _Country.Regionsub,
				RegionFa = _Country.RegionFa,
				RegionsubFa = _Country.RegionsubFa,
				Name = _Country.Name,
				NameFa = _Country.NameFa,
				Capital = _Country.Capital,
				CapitalFa = _Country.CapitalFa,
				DomainId = _Country.DomainId,
				Iso2 = _Country.Iso2,
				Iso3 = _Country.Iso3,
				BankCode = _Country.BankCode,
				PhoneCode = _Country.PhoneCode,
				Currency = _Country.Currency,
				CurrencyName = _Country.CurrencyName,
				CurrencySymbol = _Country.CurrencySymbol,
				CurrencyFormat = _Country.CurrencyFormat,
				LatLon = _Country.LatLon,
				Emoji = _Country.Emoji,
				TaxArz = _Country.TaxArz,
				TaxSalary = _Country.TaxSalary,
				Bime = _Country.Bime,
				ShaparakCode = _Country.ShaparakCode,
				IsDisplay = _Country.IsDisplay,
			};
			GData gData = new() { Actions = GActions.Delete, Data = JsonSerializer.Serialize<TableCounties>(_removeCountry), };
			await OnSaved(JsonSerializer.Serialize<GData>(gData), GApiType.SettingGeneral);
		}
		/// <summary>
		/// Runs once per page load. Without form permission the card stays hidden and the loader is
		/// cleared, and with permission OnFill loads the data.
		/// </summary>
		protected override async Task OnAfterRenderAsync(bool FirstRender)
		{
			await Task.Delay(1);
			if (FirstRender)
			{
				if (!await CGeneral.UserFormPermission())
				{
					gMessage.IsLoader = false;
					gMessage.IsViewForm = false;
					StateHasChanged();
				}
				else
					await OnFill();
			}
			base.OnAfterRender(FirstRender);
		}
		/// <summary>
		/// Refreshes the cached country list, rebuilds the table data, resets gCountry to its
		/// defaults and clears all mode flags, then shows the form and focuses the Id field. It is
		/// used for the first load, after each successful save and by the cancel button.
		/// </summary>
		private async Task OnFill()
		{
			await Task.Delay(1);
			await CGeneral.GetGisCountryRefrash();
			// Sorted so displayed countries come first and then by ascending Id. For example, rows
			// {3, shown}, {1, hidden} and {2, shown} become 2, 3, 1.
			if (CGeneral.SetCountry != null)
				gCountryList = CGeneral.SetCountry.OrderByDescending(P => P.IsDisplay).ThenBy(P => P.Id).ToHashSet();
			// Fields are reset one by one on the same object rather than by replacing gCountry, so
			// the EditForm keeps the same model instance.
			gCountry.Id = 0;
			gCountry.Region = string.Empty;
			gCountry.Regionsub = string.Empty;
			gCountry.RegionFa = string.Empty;
			gCountry.RegionsubFa = string.Empty;
			gCountry.Name = string.Empty;
			gCountry.NameFa = string.Empty;
			gCountry.Capital = string.Empty;
			gCountry.CapitalFa = string.Empty;
			gCountry.DomainId = string.Empty;
			gCountry.Iso2 = string.Empty;
			gCountry.Iso3 = string.Empty;
			gCountry.BankCode = 0;
			gCountry.PhoneCode = string.Empty;
			gCountry.Currency = string.Empty;
			gCountry.CurrencyName = string.Empty;
			gCountry.CurrencySymbol = string.Empty;
			// New records start with currency format key 2 and are shown by default.
			gCountry.CurrencyFormat = 2;
			gCountry.LatLon = string.Empty;
			gCountry.Emoji = string.Empty;
			gCountry.TaxArz = string.Empty;
			gCountry.TaxSalary = string.Empty;
			gCountry.Bime = string.Empty;
			gCountry.ShaparakCode = string.Empty;
			gCountry.IsDisplay = true;
			// Leaving edit mode here re-enables the Id input, and clearing IsSubmit re-enables the
			// submit button.
			gMessage.IsEdit = false;
			gMessage.IsSubmit = false;
			gMessage.IsLoader = false;
			gMessage.IsViewForm = true;
			StateHasChanged();
			// Focus is set after StateHasChanged so the form, which may just have become visible,
			// has its inputs in place.
			await CGeneral.SetFocus(InputProperty + nameof(gCountry.Id));
		}
	}
}
