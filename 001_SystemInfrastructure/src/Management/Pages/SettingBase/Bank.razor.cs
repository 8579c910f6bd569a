/*
 * A Blazor page for bank records, built in code with RenderTreeBuilder rather than markup, with a
 * searchable table on one side and an edit form on the other. On the first render
 * OnAfterRenderAsync checks form permission and then either hides the page or calls OnFill, which
 * loads country and info data through CGeneral, rebuilds gBankList and resets the shared gBank
 * model to a blank new record. A row's edit button copies that row into gBank through OnEdit. The
 * form's submit runs OnSubmit's checks, asks for confirmation, wraps the serialized gBank in a
 * GData envelope and passes it to OnSaved, which saves through CGeneral.SaveAll and reloads with
 * OnFill(true) on success. Removal takes the same OnSaved path with a REMOVE action, and card
 * numbers are edited in the separate gBankCard set and joined into gBank.CardNumber only at submit
 * time.
 */
using System.Text.Json;
using GEntitieLite;
using Management.Layout;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace Management.Pages.SettingBase;

/// <summary>
/// The route attribute makes this class a routable page. Because the class derives from
/// ComponentBase and overrides BuildRenderTree itself, every element below is emitted in code with
/// explicit sequence numbers.
/// </summary>
[Route("/SettingBase/Bank")]
public class Bank : ComponentBase
{
	/// <summary>
	/// Prefix for the element ids given to inputs. The SetFocus calls build the same string, so an
	/// id and its focus target always match: for example "Banks_" plus nameof(gBank.Id) gives
	/// "Banks_Id".
	/// </summary>
	private string InputProperty = "Banks_";
	/// <summary>
	/// UI state read while rendering and changed by the handlers: IsLoader drives the overlay,
	/// IsViewForm the card, IsEdit the add or edit mode, IsSubmit the submit lock, and Search the
	/// table filter text.
	/// </summary>
	private GMessage gMessage = new();

	/// <summary>
	/// The one model instance bound to the EditForm. OnEdit and OnFill overwrite its properties one
	/// by one rather than replacing it, so the form's Model reference never changes.
	/// </summary>
	private GBanks gBank = new();
	/// <summary>
	/// Working set of card numbers shown under the card input. On submit it is joined with "|" into
	/// gBank.CardNumber, and OnEdit splits that string back into the set.
	/// </summary>
	private HashSet<string> gBankCard = new();
	/// <summary>
	/// Text currently typed in the card input. OnCardAdd empties it after each add.
	/// </summary>
	private string gBankCardAdd = string.Empty;
	/// <summary>
	/// Rows bound to the table. OnFill replaces the whole set, and OnSubmit uses it for the
	/// duplicate Id check on new records.
	/// </summary>
	private HashSet<GBanks> gBankList = new();

	/// <summary>
	/// Country chosen in the autocomplete. It starts null and stays null if no default country is
	/// found; OnSubmit rejects null or Id 0 before the value is copied into gBank.
	/// </summary>
	private ViewCounties CountryItem = default!;

	#region Layout

	/// <summary>
	/// The breakpoint provider comes first so MudThemes.BreakpointChanged hears about size changes.
	/// The Loading overlay is always emitted and shows or hides by gMessage flags. Sequence numbers
	/// are fixed per source position so the diff can match frames between renders, and two
	/// different elements in one scope must not share a number.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudBreakpointProvider>(0);
		builder.AddComponentParameter(1, "OnBreakpointChanged", EventCallback.Factory.Create<Breakpoint>(this, MudThemes.BreakpointChanged));
		builder.CloseComponent();
		builder.OpenComponent<Loading>(3);
		builder.AddComponentParameter(4, "IsVisible", gMessage.IsLoader);
		builder.AddComponentParameter(5, "IsViewForm", gMessage.IsViewForm);
		builder.CloseComponent();
		// IsViewForm is false after a permission refusal, which hides the whole card. OnFill sets
		// it to true once data is loaded.
		if (gMessage.IsViewForm)
		{
			builder.OpenComponent<MudCard>(6);
			builder.AddAttribute(7, "ChildContent", (RenderFragment)BuildCard);
			builder.CloseComponent();
		}
	}

	/// <summary>
	/// Builds a header and a grid of two columns, table and form, each taking half the width from
	/// md upward and the full width below that.
	/// </summary>
	private void BuildCard(RenderTreeBuilder builder)
	{
		builder.OpenComponent<HeaderForm>(8);
		builder.AddComponentParameter(9, "Title", ResourceLabel.BankForm);
		builder.CloseComponent();
		builder.OpenComponent<MudCardContent>(11);
		builder.AddAttribute(12, "ChildContent", (RenderFragment)(contentBuilder =>
		{
			contentBuilder.OpenComponent<MudGrid>(13);
			contentBuilder.AddComponentParameter(14, "Spacing", 1);
			contentBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(gridBuilder =>
			{
				gridBuilder.OpenComponent<MudItem>(16);
				gridBuilder.AddComponentParameter(17, "xs", 12);
				gridBuilder.AddComponentParameter(18, "sm", 12);
				gridBuilder.AddComponentParameter(19, "md", 6);
				gridBuilder.AddComponentParameter(20, "lg", 6);
				// Order classes swap the columns by size. On xs and sm the table comes after the
				// form, and on md and lg it moves to the first, left position.
				gridBuilder.AddComponentParameter(21, "Class", "order-last order-sm-last order-md-first order-lg-first");
				gridBuilder.AddAttribute(22, "ChildContent", (RenderFragment)BuildTable);
				gridBuilder.CloseComponent();
				gridBuilder.OpenComponent<MudItem>(109);
				gridBuilder.AddComponentParameter(110, "xs", 12);
				gridBuilder.AddComponentParameter(111, "sm", 12);
				gridBuilder.AddComponentParameter(112, "md", 6);
				gridBuilder.AddComponentParameter(113, "lg", 6);
				gridBuilder.AddComponentParameter(114, "Class", "order-first order-sm-first order-md-last order-lg-last");
				gridBuilder.AddAttribute(115, "ChildContent", (RenderFragment)BuildForm);
				gridBuilder.CloseComponent();
			}));
			contentBuilder.CloseComponent();
		}));
		builder.CloseComponent();
	}

	/// <summary>
	/// Table over gBankList with 10 rows per page. It is read-only, and rows are filtered on each
	/// render through OnFilterFunc.
	/// </summary>
	private void BuildTable(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudTable<GBanks>>(23);
		builder.AddComponentParameter(24, "Items", (IEnumerable<GBanks>)gBankList);
		builder.AddComponentParameter(25, "Loading", MudThemes.Table_Loading);
		builder.AddComponentParameter(26, "LoadingProgressColor", Color.Inherit);
		builder.AddComponentParameter(27, "FixedHeader", true);
		builder.AddComponentParameter(28, "Breakpoint", Breakpoint.Xs);
		builder.AddComponentParameter(29, "Dense", MudThemes._Dense);
		builder.AddComponentParameter(30, "Hover", true);
		builder.AddComponentParameter(31, "ReadOnly", true);
		builder.AddComponentParameter(32, "CanCancelEdit", true);
		builder.AddComponentParameter(33, "RowsPerPage", 10);
		builder.AddComponentParameter(34, "SortLabel", ResourceLabel.Sort);
		// The filter delegate is called for each item and reads gMessage.Search at call time, so
		// the re-render that follows a keystroke applies the new text.
		builder.AddComponentParameter(35, "Filter", new Func<GBanks, bool>(OnFilterFunc));
		builder.AddAttribute(36, "ToolBarContent", (RenderFragment)(toolBuilder =>
		{
			toolBuilder.OpenComponent<MudTextField<string>>(37);
			toolBuilder.AddComponentParameter(38, "Label", ResourceLabel.SearchDot);
			// Immediate makes ValueChanged fire on each keystroke instead of on blur, so the table
			// filters as the user types.
			toolBuilder.AddComponentParameter(39, "Immediate", true);
			toolBuilder.AddComponentParameter(40, "Variant", MudThemes._Variant);
			toolBuilder.AddComponentParameter(41, "Margin", MudThemes._Margin);
			toolBuilder.AddComponentParameter(42, "Adornment", Adornment.End);
			toolBuilder.AddComponentParameter(43, "AdornmentIcon", Icons.Material.Filled.Search);
			toolBuilder.AddComponentParameter(44, "IconSize", MudThemes._Size);
			toolBuilder.AddComponentParameter(45, "Value", gMessage.Search);
			// Creating the callback with this as receiver re-renders the component after Search is
			// set, and that render is what re-runs the filter.
			toolBuilder.AddComponentParameter(46, "ValueChanged", EventCallback.Factory.Create<string>(this, value => gMessage.Search = value));
			toolBuilder.CloseComponent();
		}));
		// The row template receives each GBanks item as context. The first cell holds the edit and
		// delete buttons, and the second holds the Id chip, the icon and the names.
		builder.AddAttribute(47, "RowTemplate", (RenderFragment<GBanks>)(context => rowBuilder =>
		{
			rowBuilder.OpenComponent<MudTh>(48);
			// The action cell gets a fixed 110px width except when the breakpoint start is Xs,
			// where the table's Breakpoint.Xs setting stacks the cells.
			rowBuilder.AddComponentParameter(49, "Style", MudThemes._BreakpointStart == Breakpoint.Xs ? "" : "width:110px;");
			rowBuilder.AddAttribute(50, "ChildContent", (RenderFragment)(cellBuilder =>
			{
				cellBuilder.OpenElement(51, "div");
				cellBuilder.AddAttribute(52, "class", "d-flex justify-center");
				cellBuilder.AddAttribute(53, "style", "width:100%;");
				cellBuilder.OpenComponent<MudTooltip>(54);
				cellBuilder.AddComponentParameter(55, "Text", ResourceBottom.Edit);
				cellBuilder.AddComponentParameter(56, "Color", Color.Warning);
				cellBuilder.AddAttribute(57, "ChildContent", (RenderFragment)(buttonBuilder =>
				{
					buttonBuilder.OpenComponent<MudIconButton>(58);
					buttonBuilder.AddComponentParameter(59, "Color", Color.Warning);
					buttonBuilder.AddComponentParameter(60, "Size", MudThemes._Size);
					buttonBuilder.AddComponentParameter(61, "Icon", Icons.Material.Filled.Edit);
					// The lambda captures this row's context, so each edit button loads its own
					// record into the form.
					buttonBuilder.AddComponentParameter(62, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnEdit(context)));
					buttonBuilder.CloseComponent();
				}));
				cellBuilder.CloseComponent();
				cellBuilder.OpenComponent<MudTooltip>(64);
				cellBuilder.AddComponentParameter(65, "Text", ResourceBottom.Delete);
				cellBuilder.AddComponentParameter(66, "Color", Color.Error);
				cellBuilder.AddAttribute(67, "ChildContent", (RenderFragment)(buttonBuilder =>
				{
					buttonBuilder.OpenComponent<MudIconButton>(68);
					buttonBuilder.AddComponentParameter(69, "Color", Color.Error);
					buttonBuilder.AddComponentParameter(70, "Size", MudThemes._Size);
					buttonBuilder.AddComponentParameter(71, "Icon", Icons.Material.Filled.Delete);
					// Sends this row to OnRemove, which asks for confirmation before anything is
					// sent.
					buttonBuilder.AddComponentParameter(72, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnRemove(context)));
					buttonBuilder.CloseComponent();
				}));
				cellBuilder.CloseComponent();
				cellBuilder.CloseElement();
			}));
			rowBuilder.CloseComponent();
			rowBuilder.OpenComponent<MudTd>(74);
			rowBuilder.AddAttribute(75, "ChildContent", (RenderFragment)(cellBuilder =>
			{
				cellBuilder.OpenComponent<MudStack>(76);
				cellBuilder.AddComponentParameter(77, "Row", true);
				cellBuilder.AddAttribute(78, "ChildContent", (RenderFragment)(stackBuilder =>
				{
					stackBuilder.OpenComponent<MudChip<string>>(79);
					// The chip's icon and colour show the active state: a green check when active,
					// a red close icon when not.
					stackBuilder.AddComponentParameter(80, "Icon", context.IsActive ? Icons.Material.Filled.Check : Icons.Material.Filled.Close);
					stackBuilder.AddComponentParameter(81, "IconColor", context.IsActive ? Color.Success : Color.Error);
					stackBuilder.AddComponentParameter(82, "Size", MudThemes._Size);
					stackBuilder.AddComponentParameter(83, "Label", true);
					stackBuilder.AddAttribute(84, "ChildContent", (RenderFragment)(chipBuilder =>
					{
						// The Id is padded to three digits, so 7 shows as "007" and 42 as "042".
						// OnSubmit rejects Ids above 999, so records saved from this form fit the
						// width.
						chipBuilder.AddContent(85, context.Id.ToString().PadLeft(3, '0'));
					}));
					stackBuilder.CloseComponent();
					// An empty IconName skips the icon. A non-empty one is the name of a field on
					// GIconBank, as chosen in the form's icon select.
					if (context.IconName.Length != 0)
					{
						stackBuilder.OpenComponent<MudIcon>(86);
						// Reflection looks up a public field on GIconBank by the stored name and
						// reads its string value. A name with no matching field makes GetField
						// return null, and the ?. then passes a null icon.
						stackBuilder.AddComponentParameter(87, "Icon", typeof(GIconBank).GetField(context.IconName)?.GetValue(null) as string);
						stackBuilder.AddComponentParameter(88, "Color", Color.Inherit);
						stackBuilder.AddComponentParameter(89, "Size", Size.Large);
						stackBuilder.AddComponentParameter(90, "Class", "pt-2");
						stackBuilder.CloseComponent();
					}
					stackBuilder.OpenComponent<MudText>(91);
					stackBuilder.AddComponentParameter(92, "Typo", Typo.body2);
					stackBuilder.AddComponentParameter(93, "Class", "pt-2");
					stackBuilder.AddAttribute(94, "ChildContent", (RenderFragment)(textBuilder =>
					{
						textBuilder.AddContent(95, context.NameEn);
						// The English name sits above the Persian name, with a markup line break
						// between them.
						textBuilder.AddMarkupContent(96, "<br>");
						textBuilder.AddContent(97, context.NameFa);
					}));
					stackBuilder.CloseComponent();
				}));
				cellBuilder.CloseComponent();
			}));
			rowBuilder.CloseComponent();
		}));
		// Shown when the list is empty or when the filter hides every row.
		builder.AddAttribute(98, "NoRecordsContent", (RenderFragment)(emptyBuilder =>
		{
			emptyBuilder.OpenComponent<MudText>(99);
			emptyBuilder.AddAttribute(100, "ChildContent", (RenderFragment)(textBuilder =>
			{
				textBuilder.AddContent(101, ResourceMessage.AlertGrid);
			}));
			emptyBuilder.CloseComponent();
		}));
		builder.AddAttribute(102, "PagerContent", (RenderFragment)(pagerBuilder =>
		{
			pagerBuilder.OpenComponent<MudTablePager>(103);
			pagerBuilder.AddComponentParameter(104, "HorizontalAlignment", HorizontalAlignment.Center);
			pagerBuilder.AddComponentParameter(105, "PageSizeOptions", MudThemes.TablePage_Size);
			// An empty string leaves the rows-per-page label without text, so only the size
			// options and the InfoFormat text are shown.
			pagerBuilder.AddComponentParameter(106, "RowsPerPageString", "");
			pagerBuilder.AddComponentParameter(107, "InfoFormat", MudThemes.TablePage_InfoFormat);
			pagerBuilder.CloseComponent();
		}));
		builder.CloseComponent();
	}

	/// <summary>
	/// The form binds gBank and uses OnSubmit rather than OnValidSubmit. The EditForm therefore
	/// does not hold back on validation, and OnSubmit makes its own required and range checks.
	/// </summary>
	private void BuildForm(RenderTreeBuilder builder)
	{
		builder.OpenComponent<EditForm>(116);
		builder.AddComponentParameter(117, "Model", gBank);
		builder.AddComponentParameter(118, "OnSubmit", EventCallback.Factory.Create<EditContext>(this, OnSubmit));
		// These parameters fall through to the rendered form element as attributes. novalidate
		// turns off the browser's own validation, and autocomplete off stops field suggestions.
		builder.AddComponentParameter(119, "novalidate", true);
		builder.AddComponentParameter(120, "autocomplete", "off");
		builder.AddAttribute(121, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
		{
			formBuilder.OpenComponent<DataAnnotationsValidator>(122);
			formBuilder.CloseComponent();
			formBuilder.OpenComponent<MudPaper>(124);
			formBuilder.AddComponentParameter(125, "Elevation", 0);
			formBuilder.AddComponentParameter(126, "Outlined", true);
			formBuilder.AddComponentParameter(127, "Class", "pa-2");
			formBuilder.AddAttribute(128, "ChildContent", (RenderFragment)(paperBuilder =>
			{
				paperBuilder.OpenComponent<MudGrid>(129);
				paperBuilder.AddComponentParameter(130, "Spacing", 1);
				paperBuilder.AddAttribute(131, "ChildContent", (RenderFragment)BuildFormFields);
				paperBuilder.CloseComponent();
			}));
			formBuilder.CloseComponent();
		}));
		builder.CloseComponent();
	}

	/// <summary>
	/// Emits one grid item per field. Each input's Value and ValueChanged pair reads and writes a
	/// gBank property directly, so gBank always holds what is on screen. Inputs that get an id use
	/// InputProperty plus the property name, which is what the SetFocus calls target.
	/// </summary>
	private void BuildFormFields(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudItem>(132);
		builder.AddComponentParameter(133, "xs", 12);
		builder.AddAttribute(134, "ChildContent", (RenderFragment)(itemBuilder =>
		{
			itemBuilder.OpenComponent<MudAutocomplete<ViewCounties>>(135);
			itemBuilder.AddComponentParameter(136, "id", $"{InputProperty}{nameof(CountryItem)}");
			itemBuilder.AddComponentParameter(137, "Label", ResourceLabel.Country);
			// Search is passed to CGeneral.CountrySearch, and the cancellation token is not
			// forwarded.
			itemBuilder.AddComponentParameter(138, "SearchFunc", (Func<string, CancellationToken, Task<IEnumerable<ViewCounties>>>)((s, ct) => CGeneral.CountrySearch(s)));
			// The display text is the Persian name, falling back to Name when NameFa is empty,
			// followed by the states count in parentheses. For example, Name "X", an empty NameFa
			// and StatesCounts 31 give "X (31)". A null item gives null, which leaves the box
			// blank.
			itemBuilder.AddComponentParameter(139, "ToStringFunc", new Func<ViewCounties, string>(v => v is null
				? null!
				: $"{(v.NameFa.Length == 0 ? v.Name : v.NameFa)} ({v.StatesCounts})"));
			itemBuilder.AddComponentParameter(140, "ShowProgressIndicator", true);
			// Clearing the text resets the value to null, which OnSubmit then rejects. CoerceText
			// puts back the selected item's text on blur, and CoerceValue false keeps free text
			// from becoming a value.
			itemBuilder.AddComponentParameter(141, "ResetValueOnEmptyText", true);
			itemBuilder.AddComponentParameter(142, "CoerceText", true);
			itemBuilder.AddComponentParameter(143, "CoerceValue", false);
			itemBuilder.AddComponentParameter(144, "Variant", MudThemes._Variant);
			itemBuilder.AddComponentParameter(145, "Margin", MudThemes._Margin);
			itemBuilder.AddComponentParameter(146, "AdornmentIcon", Icons.Material.Filled.Search);
			itemBuilder.AddComponentParameter(147, "AnchorOrigin", Origin.BottomCenter);
			itemBuilder.AddComponentParameter(148, "IconSize", MudThemes._Size);
			itemBuilder.AddComponentParameter(149, "FullWidth", true);
			itemBuilder.AddComponentParameter(150, "Value", CountryItem);
			itemBuilder.AddComponentParameter(151, "ValueChanged", EventCallback.Factory.Create<ViewCounties>(this, value => CountryItem = value));
			itemBuilder.CloseComponent();
		}));
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(153);
		builder.AddComponentParameter(154, "xs", 12);
		builder.AddComponentParameter(155, "sm", 6);
		builder.AddAttribute(156, "ChildContent", (RenderFragment)(itemBuilder =>
		{
			// Integer input for the bank Id, with spin buttons hidden. 0 means not entered, and
			// OnSubmit separately rejects 0 and values above 999.
			itemBuilder.OpenComponent<MudNumericField<int>>(157);
			itemBuilder.AddComponentParameter(158, "id", $"{InputProperty}{nameof(gBank.Id)}");
			itemBuilder.AddComponentParameter(159, "Label", ResourceLabel.Id);
			itemBuilder.AddComponentParameter(160, "AutoFocus", true);
			itemBuilder.AddComponentParameter(161, "Required", true);
			// Required is set but the message text is empty. OnSubmit handles a missing value by
			// moving focus to this input.
			itemBuilder.AddComponentParameter(162, "RequiredError", string.Empty);
			itemBuilder.AddComponentParameter(163, "MaxLength", 3);
			itemBuilder.AddComponentParameter(164, "HideSpinButtons", true);
			itemBuilder.AddComponentParameter(165, "Variant", MudThemes._Variant);
			itemBuilder.AddComponentParameter(166, "Margin", MudThemes._Margin);
			itemBuilder.AddComponentParameter(167, "FullWidth", true);
			itemBuilder.AddComponentParameter(168, "Class", "direction-ltr");
			itemBuilder.AddComponentParameter(169, "Value", gBank.Id);
			itemBuilder.AddComponentParameter(170, "ValueChanged", EventCallback.Factory.Create<int>(this, value => gBank.Id = value));
			itemBuilder.CloseComponent();
		}));
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(172);
		builder.AddComponentParameter(173, "xs", 12);
		builder.AddComponentParameter(174, "sm", 6);
		builder.AddAttribute(175, "ChildContent", (RenderFragment)(itemBuilder =>
		{
			itemBuilder.OpenComponent<MudSwitch<bool>>(176);
			// ResourceLabel.IsActive holds two labels separated by "|". Part 0 is shown when
			// active and part 1 when inactive, so the label follows the switch.
			itemBuilder.AddComponentParameter(177, "Label", gBank.IsActive ? ResourceLabel.IsActive.Split("|")[0] : ResourceLabel.IsActive.Split("|")[1]);
			itemBuilder.AddComponentParameter(178, "ThumbIcon", gBank.IsActive ? Icons.Material.Filled.Check : Icons.Material.Filled.Close);
			itemBuilder.AddComponentParameter(179, "ThumbIconColor", gBank.IsActive ? Color.Success : Color.Error);
			itemBuilder.AddComponentParameter(180, "LabelPosition", LabelPosition.End);
			// Adds top padding only when not dense, which lines the switch up with the
			// neighbouring text fields.
			itemBuilder.AddComponentParameter(181, "Class", MudThemes._Dense ? string.Empty : "pt-3");
			itemBuilder.AddComponentParameter(182, "Value", gBank.IsActive);
			itemBuilder.AddComponentParameter(183, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => gBank.IsActive = value));
			itemBuilder.CloseComponent();
		}));
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(185);
		builder.AddComponentParameter(186, "xs", 12);
		builder.AddComponentParameter(187, "sm", 6);
		builder.AddAttribute(188, "ChildContent", (RenderFragment)(itemBuilder =>
		{
			itemBuilder.OpenComponent<MudTextField<string>>(189);
			itemBuilder.AddComponentParameter(190, "id", $"{InputProperty}{nameof(gBank.NameFa)}");
			itemBuilder.AddComponentParameter(191, "Label", ResourceLabel_Bank.NameFa);
			itemBuilder.AddComponentParameter(192, "AutoFocus", true);
			itemBuilder.AddComponentParameter(193, "Required", true);
			itemBuilder.AddComponentParameter(194, "RequiredError", string.Empty);
			itemBuilder.AddComponentParameter(195, "MaxLength", 100);
			itemBuilder.AddComponentParameter(196, "Variant", MudThemes._Variant);
			itemBuilder.AddComponentParameter(197, "Margin", MudThemes._Margin);
			itemBuilder.AddComponentParameter(198, "FullWidth", true);
			itemBuilder.AddComponentParameter(199, "Value", gBank.NameFa);
			itemBuilder.AddComponentParameter(200, "ValueChanged", EventCallback.Factory.Create<string>(this, value => gBank.NameFa = value));
			itemBuilder.CloseComponent();
		}));
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(202);
		builder.AddComponentParameter(203, "xs", 12);
		builder.AddComponentParameter(204, "sm", 6);
		builder.AddAttribute(205, "ChildContent", (RenderFragment)(itemBuilder =>
		{
			itemBuilder.OpenComponent<MudTextField<string>>(206);
			itemBuilder.AddComponentParameter(207, "id", $"{InputProperty}{nameof(gBank.NameEn)}");
			itemBuilder.AddComponentParameter(208, "Label", ResourceLabel_Bank.NameEn);
			itemBuilder.AddComponentParameter(209, "Required", true);
			itemBuilder.AddComponentParameter(210, "RequiredError", string.Empty);
			itemBuilder.AddComponentParameter(211, "MaxLength", 100);
			itemBuilder.AddComponentParameter(212, "Variant", MudThemes._Variant);
			itemBuilder.AddComponentParameter(213, "Margin", MudThemes._Margin);
			itemBuilder.AddComponentParameter(214, "FullWidth", true);
			itemBuilder.AddComponentParameter(215, "Class", "direction-ltr");
			itemBuilder.AddComponentParameter(216, "Value", gBank.NameEn);
			itemBuilder.AddComponentParameter(217, "ValueChanged", EventCallback.Factory.Create<string>(this, value => gBank.NameEn = value));
			itemBuilder.CloseComponent();
		}));
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(219);
		builder.AddComponentParameter(220, "xs", 12);
		builder.AddComponentParameter(221, "sm", 6);
		builder.AddAttribute(222, "ChildContent", (RenderFragment)(itemBuilder =>
		{
			// The icon select offers GIconBank.BankIcons(). Each Key is stored in gBank.IconName
			// and later resolved by reflection in the table row, and each Value is the text shown
			// in the list.
			itemBuilder.OpenComponent<MudSelect<string>>(223);
			itemBuilder.AddComponentParameter(224, "id", $"{InputProperty}{nameof(gBank.IconName)}");
			itemBuilder.AddComponentParameter(225, "Label", ResourceLabel_Bank.IconName);
			itemBuilder.AddComponentParameter(226, "Variant", MudThemes._Variant);
			itemBuilder.AddComponentParameter(227, "Margin", MudThemes._Margin);
			itemBuilder.AddComponentParameter(228, "FullWidth", true);
			itemBuilder.AddComponentParameter(229, "Value", gBank.IconName);
			itemBuilder.AddComponentParameter(230, "ValueChanged", EventCallback.Factory.Create<string>(this, value => gBank.IconName = value));
			itemBuilder.AddAttribute(231, "ChildContent", (RenderFragment)(selectBuilder =>
			{
				// Every option reuses sequence number 232. That is allowed inside a loop, and the
				// options are then matched by position between renders.
				foreach (var item in GIconBank.BankIcons())
				{
					selectBuilder.OpenComponent<MudSelectItem<string>>(232);
					selectBuilder.AddComponentParameter(233, "Value", item.Key);
					selectBuilder.AddAttribute(234, "ChildContent", (RenderFragment)(optionBuilder =>
					{
						optionBuilder.AddContent(235, item.Value);
					}));
					selectBuilder.CloseComponent();
				}
			}));
			itemBuilder.CloseComponent();
		}));
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(237);
		builder.AddComponentParameter(238, "xs", 12);
		builder.AddComponentParameter(239, "sm", 6);
		builder.AddAttribute(240, "ChildContent", (RenderFragment)(itemBuilder =>
		{
			itemBuilder.OpenComponent<MudTextField<string>>(241);
			itemBuilder.AddComponentParameter(242, "Label", ResourceLabel.Key);
			itemBuilder.AddComponentParameter(243, "Variant", MudThemes._Variant);
			itemBuilder.AddComponentParameter(244, "Margin", MudThemes._Margin);
			itemBuilder.AddComponentParameter(245, "FullWidth", true);
			itemBuilder.AddComponentParameter(246, "Class", "direction-ltr");
			itemBuilder.AddComponentParameter(247, "Value", gBank.Keys);
			itemBuilder.AddComponentParameter(248, "ValueChanged", EventCallback.Factory.Create<string>(this, value => gBank.Keys = value));
			itemBuilder.CloseComponent();
		}));
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(250);
		builder.AddComponentParameter(251, "xs", 12);
		builder.AddComponentParameter(252, "sm", 6);
		builder.AddAttribute(253, "ChildContent", (RenderFragment)(itemBuilder =>
		{
			itemBuilder.OpenComponent<MudTextField<string>>(254);
			itemBuilder.AddComponentParameter(255, "Label", ResourceLabel_Bank.TerminalID);
			itemBuilder.AddComponentParameter(256, "Variant", MudThemes._Variant);
			itemBuilder.AddComponentParameter(257, "Margin", MudThemes._Margin);
			itemBuilder.AddComponentParameter(258, "FullWidth", true);
			itemBuilder.AddComponentParameter(259, "Class", "direction-ltr");
			itemBuilder.AddComponentParameter(260, "Value", gBank.TerminalID);
			itemBuilder.AddComponentParameter(261, "ValueChanged", EventCallback.Factory.Create<string>(this, value => gBank.TerminalID = value));
			itemBuilder.CloseComponent();
		}));
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(263);
		builder.AddComponentParameter(264, "xs", 12);
		builder.AddComponentParameter(265, "sm", 6);
		builder.AddAttribute(266, "ChildContent", (RenderFragment)(itemBuilder =>
		{
			itemBuilder.OpenComponent<MudTextField<string>>(267);
			itemBuilder.AddComponentParameter(268, "Label", ResourceLabel_Bank.MerchantID);
			itemBuilder.AddComponentParameter(269, "Variant", MudThemes._Variant);
			itemBuilder.AddComponentParameter(270, "Margin", MudThemes._Margin);
			itemBuilder.AddComponentParameter(271, "FullWidth", true);
			itemBuilder.AddComponentParameter(272, "Class", "direction-ltr");
			itemBuilder.AddComponentParameter(273, "Value", gBank.MerchantID);
			itemBuilder.AddComponentParameter(274, "ValueChanged", EventCallback.Factory.Create<string>(this, value => gBank.MerchantID = value));
			itemBuilder.CloseComponent();
		}));
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(276);
		builder.AddComponentParameter(277, "xs", 12);
		builder.AddComponentParameter(278, "sm", 6);
		builder.AddAttribute(279, "ChildContent", (RenderFragment)(itemBuilder =>
		{
			itemBuilder.OpenComponent<MudTextField<string>>(280);
			itemBuilder.AddComponentParameter(281, "Label", ResourceLabel_Bank.UserName);
			itemBuilder.AddComponentParameter(282, "Variant", MudThemes._Variant);
			itemBuilder.AddComponentParameter(283, "Margin", MudThemes._Margin);
			itemBuilder.AddComponentParameter(284, "FullWidth", true);
			itemBuilder.AddComponentParameter(285, "Class", "direction-ltr");
			itemBuilder.AddComponentParameter(286, "Value", gBank.UserName);
			itemBuilder.AddComponentParameter(287, "ValueChanged", EventCallback.Factory.Create<string>(this, value => gBank.UserName = value));
			itemBuilder.CloseComponent();
		}));
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(289);
		builder.AddComponentParameter(290, "xs", 12);
		builder.AddComponentParameter(291, "sm", 6);
		builder.AddAttribute(292, "ChildContent", (RenderFragment)(itemBuilder =>
		{
			itemBuilder.OpenComponent<MudTextField<string>>(293);
			itemBuilder.AddComponentParameter(294, "Label", ResourceLabel_Bank.Password);
			itemBuilder.AddComponentParameter(295, "Variant", MudThemes._Variant);
			itemBuilder.AddComponentParameter(296, "Margin", MudThemes._Margin);
			itemBuilder.AddComponentParameter(297, "FullWidth", true);
			itemBuilder.AddComponentParameter(298, "Class", "direction-ltr");
			itemBuilder.AddComponentParameter(299, "Value", gBank.Password);
			itemBuilder.AddComponentParameter(300, "ValueChanged", EventCallback.Factory.Create<string>(this, value => gBank.Password = value));
			itemBuilder.CloseComponent();
		}));
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(302);
		builder.AddComponentParameter(303, "xs", 12);
		builder.AddAttribute(304, "ChildContent", (RenderFragment)(itemBuilder =>
		{
			itemBuilder.OpenComponent<MudTextField<string>>(305);
			itemBuilder.AddComponentParameter(306, "Label", ResourceLabel_Bank.UrlForm);
			itemBuilder.AddComponentParameter(307, "Variant", MudThemes._Variant);
			itemBuilder.AddComponentParameter(308, "Margin", MudThemes._Margin);
			itemBuilder.AddComponentParameter(309, "FullWidth", true);
			itemBuilder.AddComponentParameter(310, "Class", "direction-ltr");
			itemBuilder.AddComponentParameter(311, "Value", gBank.UrlForm);
			itemBuilder.AddComponentParameter(312, "ValueChanged", EventCallback.Factory.Create<string>(this, value => gBank.UrlForm = value));
			itemBuilder.CloseComponent();
		}));
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(314);
		builder.AddComponentParameter(315, "xs", 12);
		builder.AddAttribute(316, "ChildContent", (RenderFragment)(itemBuilder =>
		{
			itemBuilder.OpenComponent<MudTextField<string>>(317);
			itemBuilder.AddComponentParameter(318, "Label", ResourceLabel_Bank.UrlRequest);
			itemBuilder.AddComponentParameter(319, "Variant", MudThemes._Variant);
			itemBuilder.AddComponentParameter(320, "Margin", MudThemes._Margin);
			itemBuilder.AddComponentParameter(321, "FullWidth", true);
			itemBuilder.AddComponentParameter(322, "Class", "direction-ltr");
			itemBuilder.AddComponentParameter(323, "Value", gBank.UrlRequest);
			itemBuilder.AddComponentParameter(324, "ValueChanged", EventCallback.Factory.Create<string>(this, value => gBank.UrlRequest = value));
			itemBuilder.CloseComponent();
		}));
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(326);
		builder.AddComponentParameter(327, "xs", 12);
		builder.AddAttribute(328, "ChildContent", (RenderFragment)(itemBuilder =>
		{
			itemBuilder.OpenComponent<MudTextField<string>>(329);
			itemBuilder.AddComponentParameter(330, "Label", ResourceLabel_Bank.UrlVerify);
			itemBuilder.AddComponentParameter(331, "Variant", MudThemes._Variant);
			itemBuilder.AddComponentParameter(332, "Margin", MudThemes._Margin);
			itemBuilder.AddComponentParameter(333, "FullWidth", true);
			itemBuilder.AddComponentParameter(334, "Class", "direction-ltr");
			itemBuilder.AddComponentParameter(335, "Value", gBank.UrlVerify);
			itemBuilder.AddComponentParameter(336, "ValueChanged", EventCallback.Factory.Create<string>(this, value => gBank.UrlVerify = value));
			itemBuilder.CloseComponent();
		}));
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(338);
		builder.AddComponentParameter(339, "xs", 12);
		builder.AddAttribute(340, "ChildContent", (RenderFragment)(itemBuilder =>
		{
			itemBuilder.OpenComponent<MudTextField<string>>(341);
			itemBuilder.AddComponentParameter(342, "Label", ResourceLabel_Bank.UrlCallBack);
			itemBuilder.AddComponentParameter(343, "Variant", MudThemes._Variant);
			itemBuilder.AddComponentParameter(344, "Margin", MudThemes._Margin);
			itemBuilder.AddComponentParameter(345, "FullWidth", true);
			itemBuilder.AddComponentParameter(346, "Class", "direction-ltr");
			itemBuilder.AddComponentParameter(347, "Value", gBank.UrlCallBack);
			itemBuilder.AddComponentParameter(348, "ValueChanged", EventCallback.Factory.Create<string>(this, value => gBank.UrlCallBack = value));
			itemBuilder.CloseComponent();
		}));
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(350);
		builder.AddComponentParameter(351, "xs", 12);
		builder.AddComponentParameter(352, "sm", 6);
		builder.AddAttribute(353, "ChildContent", (RenderFragment)(itemBuilder =>
		{
			itemBuilder.OpenComponent<MudTextField<string>>(354);
			itemBuilder.AddComponentParameter(355, "Label", ResourceLabel_Bank.CardFormat);
			itemBuilder.AddComponentParameter(356, "MaxLength", 50);
			itemBuilder.AddComponentParameter(357, "Variant", MudThemes._Variant);
			itemBuilder.AddComponentParameter(358, "Margin", MudThemes._Margin);
			itemBuilder.AddComponentParameter(359, "FullWidth", true);
			itemBuilder.AddComponentParameter(360, "Class", "direction-ltr");
			itemBuilder.AddComponentParameter(361, "Value", gBank.CardFormat);
			itemBuilder.AddComponentParameter(362, "ValueChanged", EventCallback.Factory.Create<string>(this, value => gBank.CardFormat = value));
			itemBuilder.CloseComponent();
		}));
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(364);
		builder.AddComponentParameter(365, "xs", 12);
		builder.AddComponentParameter(366, "sm", 6);
		// The card number input and its list are built by BuildCardList.
		builder.AddAttribute(367, "ChildContent", (RenderFragment)BuildCardList);
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(414);
		builder.AddComponentParameter(415, "xs", 12);
		builder.AddAttribute(416, "ChildContent", (RenderFragment)(itemBuilder =>
		{
			itemBuilder.OpenComponent<MudDivider>(417);
			itemBuilder.CloseComponent();
		}));
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(419);
		builder.AddComponentParameter(420, "xs", 12);
		builder.AddComponentParameter(421, "Class", "d-flex justify-center flex-grow-1 gap-4 pt-3");
		builder.AddAttribute(422, "ChildContent", (RenderFragment)(itemBuilder =>
		{
			itemBuilder.OpenComponent<MudButton>(423);
			itemBuilder.AddComponentParameter(424, "ButtonType", ButtonType.Submit);
			itemBuilder.AddComponentParameter(425, "Variant", MudThemes._VariantButton);
			// The icon shows the mode, edit or save. Disabled follows IsSubmit, so the button
			// stays locked during the confirmation dialog and the save.
			itemBuilder.AddComponentParameter(426, "StartIcon", gMessage.IsEdit ? Icons.Material.Filled.Edit : Icons.Material.Filled.Save);
			itemBuilder.AddComponentParameter(427, "Color", Color.Primary);
			itemBuilder.AddComponentParameter(428, "Disabled", gMessage.IsSubmit);
			itemBuilder.AddComponentParameter(429, "FullWidth", true);
			itemBuilder.AddAttribute(430, "ChildContent", (RenderFragment)(buttonBuilder =>
			{
				buttonBuilder.AddContent(431, ResourceBottom.Ok);
			}));
			itemBuilder.CloseComponent();
			itemBuilder.OpenComponent<MudIconButton>(433);
			// The close button throws away any edit by calling OnFill(false), which resets gBank,
			// the cards and the flags, and reloads the list.
			itemBuilder.AddComponentParameter(434, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFill(false)));
			itemBuilder.AddComponentParameter(435, "Variant", Variant.Filled);
			itemBuilder.AddComponentParameter(436, "Color", Color.Warning);
			itemBuilder.AddComponentParameter(437, "Icon", Icons.Material.Filled.Close);
			itemBuilder.CloseComponent();
		}));
		builder.CloseComponent();
	}

	/// <summary>
	/// Builds the card input, with an add adornment, above an outlined list of the current cards.
	/// Each card has its own delete button.
	/// </summary>
	private void BuildCardList(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudStack>(368);
		builder.AddComponentParameter(369, "Spacing", 1);
		builder.AddAttribute(370, "ChildContent", (RenderFragment)(stackBuilder =>
		{
			// A numeric field bound to a string, limited to 7 characters. Clicking the plus
			// adornment calls OnCardAdd with the current text.
			stackBuilder.OpenComponent<MudNumericField<string>>(371);
			stackBuilder.AddComponentParameter(372, "id", $"{InputProperty}{nameof(gBankCardAdd)}");
			stackBuilder.AddComponentParameter(373, "Label", ResourceLabel_Bank.CardNumber);
			stackBuilder.AddComponentParameter(374, "MaxLength", 7);
			stackBuilder.AddComponentParameter(375, "HideSpinButtons", true);
			stackBuilder.AddComponentParameter(376, "Variant", MudThemes._Variant);
			stackBuilder.AddComponentParameter(377, "Margin", MudThemes._Margin);
			stackBuilder.AddComponentParameter(378, "IconSize", MudThemes._Size);
			stackBuilder.AddComponentParameter(379, "Adornment", Adornment.End);
			stackBuilder.AddComponentParameter(380, "AdornmentIcon", Icons.Material.Filled.Add);
			stackBuilder.AddComponentParameter(381, "AdornmentColor", Color.Success);
			stackBuilder.AddComponentParameter(382, "OnAdornmentClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCardAdd));
			stackBuilder.AddComponentParameter(383, "FullWidth", true);
			stackBuilder.AddComponentParameter(384, "Class", "direction-ltr");
			stackBuilder.AddComponentParameter(385, "Value", gBankCardAdd);
			stackBuilder.AddComponentParameter(386, "ValueChanged", EventCallback.Factory.Create<string>(this, value => gBankCardAdd = value));
			stackBuilder.CloseComponent();
			stackBuilder.OpenComponent<MudPaper>(388);
			stackBuilder.AddComponentParameter(389, "Elevation", 0);
			stackBuilder.AddComponentParameter(390, "Class", "pa-1");
			stackBuilder.AddComponentParameter(391, "Outlined", true);
			stackBuilder.AddAttribute(392, "ChildContent", (RenderFragment)(paperBuilder =>
			{
				paperBuilder.OpenComponent<MudList<string>>(393);
				paperBuilder.AddComponentParameter(394, "Dense", MudThemes._Dense);
				paperBuilder.AddComponentParameter(395, "Class", "direction-ltr");
				paperBuilder.AddAttribute(396, "ChildContent", (RenderFragment)(listBuilder =>
				{
					// A foreach variable is new on each pass, so every delete lambda captures its
					// own card and removes only that one.
					foreach (var _Card in gBankCard)
					{
						listBuilder.OpenComponent<MudListItem<string>>(397);
						listBuilder.AddComponentParameter(398, "Dense", (bool?)MudThemes._Dense);
						listBuilder.AddComponentParameter(399, "IconSize", MudThemes._Size);
						listBuilder.AddComponentParameter(400, "ExpandIconColor", Color.Info);
						listBuilder.AddAttribute(401, "ChildContent", (RenderFragment)(itemBuilder =>
						{
							itemBuilder.OpenComponent<MudTooltip>(402);
							itemBuilder.AddComponentParameter(403, "Text", ResourceBottom.Delete);
							itemBuilder.AddComponentParameter(404, "Color", Color.Error);
							itemBuilder.AddAttribute(405, "ChildContent", (RenderFragment)(buttonBuilder =>
							{
								buttonBuilder.OpenComponent<MudIconButton>(406);
								buttonBuilder.AddComponentParameter(407, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnCardRemove(_Card)));
								buttonBuilder.AddComponentParameter(408, "Color", Color.Error);
								buttonBuilder.AddComponentParameter(409, "Icon", Icons.Material.Filled.Delete);
								buttonBuilder.AddComponentParameter(410, "Size", MudThemes._Size);
								buttonBuilder.CloseComponent();
							}));
							itemBuilder.CloseComponent();
							itemBuilder.AddContent(412, _Card);
						}));
						listBuilder.CloseComponent();
					}
				}));
				paperBuilder.CloseComponent();
			}));
			stackBuilder.CloseComponent();
		}));
		builder.CloseComponent();
	}

	#endregion

	#region OnForm

	/// <summary>
	/// Ties the table's one-argument filter to the current search text.
	/// </summary>
	private bool OnFilterFunc(GBanks element) => OnFilters(element, gMessage.Search);
	/// <summary>
	/// Matching is an ordinal, case-sensitive substring test on NameEn, NameFa and the Id. The Id
	/// is tested unpadded, so "7" matches Ids 7 and 17, while the "007" shown in the chip does not
	/// match Id 7.
	/// </summary>
	private bool OnFilters(GBanks element, string searchString)
	{
		// A null, empty or whitespace-only search lets every row through.
		if (string.IsNullOrWhiteSpace(searchString)) return true;
		if (element.NameEn.Contains(searchString)) return true;
		if (element.NameFa.Contains(searchString)) return true;
		if (element.Id.ToString().Contains(searchString)) return true;
		return false;
	}

	/// <summary>
	/// Adds the typed card if it is not already in the set, then clears the input, re-renders and
	/// puts focus back for the next entry. Any zero-length entry is dropped later when OnSubmit
	/// joins the set.
	/// </summary>
	private async Task OnCardAdd()
	{
		// Like the other handlers, this yields once before doing its work, so the rest runs as a
		// continuation after the event dispatch.
		await Task.Delay(1);
		if (!gBankCard.Any(P => P == gBankCardAdd)) gBankCard.Add(gBankCardAdd);
		gBankCardAdd = string.Empty;
		StateHasChanged();
		await CGeneral.SetFocus($"{InputProperty}{nameof(gBankCardAdd)}");
	}
	/// <summary>
	/// Rebuilds the set without the given card and sorts the rest as strings, so "100" comes before
	/// "20".
	/// </summary>
	private async Task OnCardRemove(string _Card)
	{
		await Task.Delay(1);
		gBankCard = gBankCard
			.Where(P => P != _Card)
			.OrderBy(P => P)
			.ToHashSet();
		StateHasChanged();
	}

	/// <summary>
	/// Switches the form to edit mode and selects the row's country, or null if that country is not
	/// found or the list is not loaded. It then copies each property into the existing gBank, so
	/// typing changes gBank and not the row object in gBankList.
	/// </summary>
	private async Task OnEdit(GBanks Value)
	{
		await Task.Delay(1);
		gMessage.IsEdit = true;
		CountryItem = CGeneral.SetCountry is not null
			? CGeneral.SetCountry.FirstOrDefault(P => P.Id == Value.CountryId)!
			: null!;
		gBank.UniqId = Value.UniqId;
		gBank.CountryId = Value.CountryId;
		gBank.CountryName = Value.CountryName;
		gBank.Id = Value.Id;
		gBank.NameEn = Value.NameEn;
		gBank.NameFa = Value.NameFa;
		gBank.UserName = Value.UserName;
		gBank.Password = Value.Password;
		gBank.TerminalID = Value.TerminalID;
		gBank.MerchantID = Value.MerchantID;
		gBank.Keys = Value.Keys;
		gBank.UrlForm = Value.UrlForm;
		gBank.UrlRequest = Value.UrlRequest;
		gBank.UrlVerify = Value.UrlVerify;
		gBank.UrlCallBack = Value.UrlCallBack;
		gBank.CardFormat = Value.CardFormat;
		gBank.CardNumber = Value.CardNumber;
		gBank.IconName = Value.IconName;
		gBank.IsActive = Value.IsActive;
		// The set is rebuilt from CardNumber split on "|", with empty pieces dropped and the rest
		// sorted. For example "111|222||" gives {"111","222"}, and an empty string gives an empty
		// set.
		gBankCard.Clear();
		gBankCard = Value.CardNumber.Length == 0
			? []
			: Value.CardNumber
				.Split("|")
				.Where(P => P.Length != 0)
				.OrderBy(P => P)
				.ToHashSet();
		StateHasChanged();
		// Focus moves to the Id input after the render that shows the loaded values.
		await CGeneral.SetFocus($"{InputProperty}{nameof(gBank.Id)}");
	}

	/// <summary>
	/// Checks run in this order: submit lock, country null, country Id 0, Id 0, Id above 999,
	/// duplicate Id on add, empty Persian name, empty English name. The first failure focuses its
	/// input, shows a snackbar for some cases, and returns before any save.
	/// </summary>
	private async Task OnSubmit()
	{
		await Task.Delay(1);
		// While a confirmation or save is under way, further submits are ignored.
		if (gMessage.IsSubmit) return;
		if (CountryItem is null)
		{
			CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.Country), Severity.Warning);
			await CGeneral.SetFocus($"{InputProperty}{nameof(CountryItem)}");
			return;
		}
		if (CountryItem.Id == 0)
		{
			CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.Country), Severity.Warning);
			await CGeneral.SetFocus($"{InputProperty}{nameof(CountryItem)}");
			return;
		}
		// The country is copied into gBank before the Id checks, so it stays set even if a later
		// check fails.
		gBank.CountryId = CountryItem.Id;
		gBank.CountryName = CountryItem.NameFa;
		// An Id of 0 is the int default and means no Id was entered. Focus moves there without a
		// message.
		if (gBank.Id == 0)
		{
			await CGeneral.SetFocus($"{InputProperty}{nameof(gBank.Id)}");
			return;
		}
		// The message template gets "999" in place of @@ and the Id label in place of ##.
		if (gBank.Id > 999)
		{
			CGeneral.OnSnackbar(ResourceMessage.AlertNumberFieldLen.Replace("@@", "999").Replace("##", ResourceLabel_Bank.Id), Severity.Warning);
			await CGeneral.SetFocus($"{InputProperty}{nameof(gBank.Id)}");
			return;
		}
		// Only checked when adding. On a new record gBank.UniqId is the fresh GUID from OnFill, so
		// any row with the same Id is a different record.
		if (!gMessage.IsEdit && gBankList.Any(P => P.Id == gBank.Id && P.UniqId != gBank.UniqId))
		{
			CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel_Bank.Id), Severity.Warning);
			await CGeneral.SetFocus($"{InputProperty}{nameof(gBank.Id)}");
			return;
		}
		if (gBank.NameFa.Length == 0)
		{
			await CGeneral.SetFocus($"{InputProperty}{nameof(gBank.NameFa)}");
			return;
		}
		if (gBank.NameEn.Length == 0)
		{
			await CGeneral.SetFocus($"{InputProperty}{nameof(gBank.NameEn)}");
			return;
		}
		// Joins the cards with "|" and skips empty entries: {"111","222"} gives "111|222", and an
		// empty set gives an empty string. This is the reverse of the split in OnEdit.
		gBank.CardNumber = gBankCard.Count == 0 ? string.Empty : string.Join("|", [.. gBankCard.Where(P => P.Length != 0)]);
		// An add gets a new GUID, and an edit keeps the row's UniqId, so the saved payload names
		// the same record.
		gBank.UniqId = gMessage.IsEdit ? gBank.UniqId : Guid.NewGuid().ToString();
		// The lock is set and rendered before the dialog, so the submit button is disabled while
		// it is open. Cancelling clears the lock and returns without saving.
		gMessage.IsSubmit = true;
		StateHasChanged();
		if (!await CGeneral.MsgBox(gMessage.IsEdit ? GActions.EDIT : GActions.ADD)) { gMessage.IsSubmit = false; StateHasChanged(); return; }
		// The envelope carries the action and gBank as a JSON string. The envelope is then
		// serialized itself, so Data is JSON nested inside JSON.
		GData param = new() { Actions = gMessage.IsEdit ? GActions.EDIT : GActions.ADD, Data = JsonSerializer.Serialize(gBank) };
		await OnSaved(JsonSerializer.Serialize(param), GApiType.Banks, string.Empty);
	}
	/// <summary>
	/// Shared by submit and remove. It shows the loader, locks submit and calls SaveAll. On failure
	/// it clears both flags and leaves the form as it is for another try, and on success
	/// OnFill(true) reloads the list and resets the form.
	/// </summary>
	private async Task OnSaved(string obj, GApiType apiType, string Success)
	{
		await Task.Delay(1);
		gMessage.IsLoader = true;
		gMessage.IsSubmit = true;
		StateHasChanged();
		// Yielding here gives the renderer a chance to show the loader before the save call
		// starts.
		await Task.Delay(1);
		if (!await CGeneral.SaveAll(obj, apiType, Success)) { gMessage.IsLoader = false; gMessage.IsSubmit = false; StateHasChanged(); await Task.Delay(1); return; }
		await OnFill(true);
	}

	/// <summary>
	/// Confirms using the bank's Persian name and does nothing if declined. Otherwise it sends the
	/// row object as it is, with the REMOVE action, through OnSaved.
	/// </summary>
	private async Task OnRemove(GBanks Value)
	{
		await Task.Delay(1);
		if (!await CGeneral.MsgBox(GActions.REMOVE, Value.NameFa)) return;
		GData param = new() { Actions = GActions.REMOVE, Data = JsonSerializer.Serialize(Value) };
		await OnSaved(JsonSerializer.Serialize(param), GApiType.Banks, string.Empty);
	}

	#endregion

	#region Start/End

	/// <summary>
	/// Loading starts after the first render, when the JS interop used by SetFocus is available.
	/// Later renders skip the load.
	/// </summary>
	protected override async Task OnAfterRenderAsync(bool FirstRender)
	{
		await Task.Delay(1);
		if (FirstRender)
		{
			// Without permission, the loader and the whole card are hidden, and no data is
			// fetched.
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
	/// Loads countries and then info, forwarding Reload to GetInfo. It picks the default country
	/// and rebuilds the list with active rows first and then by Id. It then resets gBank to a blank
	/// active record with a new UniqId, clears the cards and flags, renders, and focuses the Id
	/// input.
	/// </summary>
	private async Task OnFill(bool Reload)
	{
		await Task.Delay(1);
		// Countries are loaded first so the SetCountry lookup below has data to search.
		await CGeneral.GetGisCountry();
		await CGeneral.GetInfo(Reload);
		if (CGeneral.SetCountry is not null)
		{
			// If the default country Id is not in the list, CountryItem becomes null, and OnSubmit
			// then asks for a country.
			CountryItem = CGeneral.SetCountry.FirstOrDefault(P => P.Id == GGeneral.DefaultCountryId)!;
		}
		// Sort example: A (Id 5, inactive), B (Id 2, active) and C (Id 9, active) end up as B, C,
		// A. If SetInfo is null, the table is empty.
		gBankList = CGeneral.SetInfo is not null
			? [.. CGeneral.SetInfo.Banks
				.OrderByDescending(P => P.IsActive)
				.ThenBy(P => P.Id)]
			: [];
		// A fresh GUID marks the blank form as a new record. OnEdit replaces it with the row's own
		// UniqId.
		gBank.UniqId = Guid.NewGuid().ToString();
		gBank.CountryId = 0;
		gBank.CountryName = string.Empty;
		gBank.Id = 0;
		gBank.NameEn = string.Empty;
		gBank.NameFa = string.Empty;
		gBank.UserName = string.Empty;
		gBank.Password = string.Empty;
		gBank.TerminalID = string.Empty;
		gBank.MerchantID = string.Empty;
		gBank.Keys = string.Empty;
		gBank.UrlForm = string.Empty;
		gBank.UrlRequest = string.Empty;
		gBank.UrlVerify = string.Empty;
		gBank.UrlCallBack = string.Empty;
		gBank.CardFormat = string.Empty;
		gBank.CardNumber = string.Empty;
		gBank.IconName = string.Empty;
		// New records start as active, which also sets the switch's label, icon and colour.
		gBank.IsActive = true;
		// The card set is cleared in place, so the card list renders empty.
		gBankCard.Clear();
		gMessage.IsEdit = false;
		gMessage.IsSubmit = false;
		gMessage.IsLoader = false;
		// Setting IsViewForm shows the card, which the permission refusal path keeps hidden.
		gMessage.IsViewForm = true;
		StateHasChanged();
		// Yields after the render request so the Id input exists before focus is set on it.
		await Task.Delay(1);
		await CGeneral.SetFocus($"{InputProperty}{nameof(gBank.Id)}");
	}

	#endregion
}
