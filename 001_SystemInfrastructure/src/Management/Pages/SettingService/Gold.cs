/*
 * Renders the admin page at /SettingService/Gold. It shows a filterable, read-only table of the
 * gold entries taken from CGeneral.SetCategory.Gold, next to a form that inserts or updates one
 * entry and links it to a category of type Gold from CGeneral.SetApiData. After the first render,
 * OnAfterRenderAsync checks the user's permission and then calls OnFill, which loads both lists
 * and resets the form. OnRowEdit copies a row into gGold for editing. OnSubmit validates the
 * entry, asks for confirmation and passes a serialized GData to OnSaved, which calls
 * CGeneral.SaveAll and reloads through OnFill(true) on success. All steps share the gGold model,
 * the ServiceGold selection and the gMessage flags IsLoader, IsViewForm, IsSubmit, IsEdit and
 * Search.
 */
#pragma warning disable 1591

namespace Management.Pages.SettingService
{

#line hidden
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;
	using Microsoft.AspNetCore.Components;
	using static CGeneral;
	using static MudBlazor.CategoryTypes;
	using System.Text.Json;
	using Management.Pages.SettingService;
#nullable restore
	/// <summary>
	/// Makes the component reachable as a routed page at /SettingService/Gold.
	/// </summary>
	[Microsoft.AspNetCore.Components.RouteAttribute("/SettingService/Gold")]
	public class Gold : Microsoft.AspNetCore.Components.ComponentBase
	{
		/// <summary>
		/// The category picked in the autocomplete, or null when none is picked. OnSubmit refuses
		/// to save while it is null and copies its Id, as a string, into gGold.ServiceCode.
		/// OnRowEdit and OnFill set it back to null.
		/// </summary>
		private CategoryRoot ServiceGold;

		#pragma warning disable 1998
		/// <summary>
		/// Builds the page in this order: a breakpoint provider, a loading overlay, and then the
		/// card with the table and form when IsViewForm is true. Each builder call carries a fixed
		/// sequence number that Blazor uses to diff renders, so a number must stay tied to the same
		/// call and must not be reused.
		/// </summary>
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			__builder.OpenComponent<MudBlazor.MudBreakpointProvider>(0);
			// Sends each breakpoint change to MudThemes.BreakpointChanged, so the
			// MudThemes._BreakpointStart value read in the row template follows the current screen
			// size.
			__builder.AddComponentParameter(1, "OnBreakpointChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<MudBlazor.Breakpoint>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MudBlazor.Breakpoint>(this, new System.Func<MudBlazor.Breakpoint, Task>((e) => MudThemes.BreakpointChanged(e)))));
			__builder.CloseComponent();
			__builder.AddMarkupContent(2, "\r\n");
			__builder.OpenComponent<Management.Layout.Loading>(3);
			// The overlay is visible while gMessage.IsLoader is true. OnSaved sets that flag, and
			// OnFill and the failed-permission branch clear it. IsViewForm is also passed so the
			// overlay knows whether the form is shown.
			__builder.AddComponentParameter(4, "IsVisible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(gMessage.IsLoader));
			__builder.AddComponentParameter(5, "IsViewForm", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(gMessage.IsViewForm));
			__builder.CloseComponent();
			// The whole card is skipped when IsViewForm is false. OnAfterRenderAsync sets it false
			// when UserFormPermission fails, and OnFill sets it true after loading.
			if (gMessage.IsViewForm)
			{
				__builder.OpenComponent<MudBlazor.MudCard>(6);
				__builder.AddAttribute(7, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
					__builder2.OpenComponent<Management.Layout.HeaderForm>(8);
					// Uses the fourth "|"-separated segment of ResourceLabel.CategoryType as the
					// title. The resource needs at least four segments, or the index throws during
					// render.
					__builder2.AddComponentParameter(9, "Title", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ResourceLabel.CategoryType.Split("|")[3]));
					__builder2.CloseComponent();
					__builder2.AddMarkupContent(10, "\r\n\t\t");
					__builder2.OpenComponent<MudBlazor.MudCardContent>(11);
					__builder2.AddAttribute(12, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
						__builder3.OpenComponent<MudBlazor.MudGrid>(13);
						__builder3.AddComponentParameter(14, "Spacing", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(1));
						__builder3.AddAttribute(15, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
							__builder4.OpenComponent<MudBlazor.MudItem>(16);
							__builder4.AddComponentParameter(17, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12));
							__builder4.AddComponentParameter(18, "sm", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12));
							__builder4.AddComponentParameter(19, "md", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12));
							__builder4.AddComponentParameter(20, "lg", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6));
							// On lg screens the table column comes first. On smaller screens it
							// moves last so the form appears on top. The form column uses the
							// mirrored classes.
							__builder4.AddComponentParameter(21, "Class", "order-last order-sm-last order-md-last order-lg-first");
							__builder4.AddAttribute(22, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
								__builder5.OpenComponent<MudBlazor.MudTable<TableGold>>(23);
								// The table is bound to gGoldList. OnFill replaces that set with a
								// new one, so the table shows the fresh rows on the next render.
								__builder5.AddComponentParameter(24, "Items", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<TableGold>>(gGoldList));
								__builder5.AddComponentParameter(25, "Loading", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(MudThemes.Table_Loading));
								__builder5.AddComponentParameter(26, "LoadingProgressColor", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Inherit));
								__builder5.AddComponentParameter(27, "FixedHeader", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
								// With Breakpoint Xs, the table switches to its stacked row layout
								// only on the smallest screens.
								__builder5.AddComponentParameter(28, "Breakpoint", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Breakpoint>(MudBlazor.Breakpoint.Xs));
								__builder5.AddComponentParameter(29, "Dense", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(MudThemes._Dense));
								__builder5.AddComponentParameter(30, "Hover", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
								// ReadOnly turns off inline editing. Changes go through the edit
								// button, OnRowEdit and the form instead.
								__builder5.AddComponentParameter(31, "ReadOnly", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
								__builder5.AddComponentParameter(32, "CanCancelEdit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
								__builder5.AddComponentParameter(33, "SortLabel", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ResourceLabel.Sort));
								// MudTable calls OnFilterFunc once for each row. The function
								// reads gMessage.Search, which the toolbar field below keeps
								// updated.
								__builder5.AddComponentParameter(34, "Filter", new System.Func<TableGold, System.Boolean>(OnFilterFunc));
								__builder5.AddAttribute(35, "ToolBarContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
									__builder6.OpenComponent<MudBlazor.MudTextField<System.String>>(36);
									__builder6.AddComponentParameter(37, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ResourceLabel.SearchDot));
									// Immediate makes each keystroke update gMessage.Search, so
									// the table re-filters while the user types instead of waiting
									// until the field loses focus.
									__builder6.AddComponentParameter(38, "Immediate", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
									__builder6.AddComponentParameter(39, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudThemes._Variant));
									__builder6.AddComponentParameter(40, "Margin", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Margin>(MudThemes._Margin));
									__builder6.AddComponentParameter(41, "Adornment", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Adornment>(MudBlazor.Adornment.End));
									__builder6.AddComponentParameter(42, "AdornmentIcon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(@"<path d=""M0 0h24v24H0z"" fill=""none""/><path d=""M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z""/>"));
									__builder6.AddComponentParameter(43, "IconSize", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Size>(MudThemes._Size));
									__builder6.AddComponentParameter(44, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(gMessage.Search));
									// Two-way binding: the field shows gMessage.Search and writes
									// every change back to it.
									__builder6.AddComponentParameter(45, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => gMessage.Search = __value, gMessage.Search))));
									__builder6.CloseComponent();
								}
								));
								// For each row, context is that row's TableGold. The first cell
								// holds the edit and delete buttons, and the second shows RowNo in
								// a chip followed by NameFa.
								__builder5.AddAttribute(46, "RowTemplate", (Microsoft.AspNetCore.Components.RenderFragment<TableGold>)((context) => (__builder6) => {
									__builder6.OpenComponent<MudBlazor.MudTh>(47);
									// On the Xs breakpoint the action cell gets no fixed width.
									// Otherwise it is held at 110px.
									__builder6.AddComponentParameter(48, "Style", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(MudThemes._BreakpointStart == MudBlazor.Breakpoint.Xs ? "" : "width:110px;"));
									__builder6.AddAttribute(49, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
										__builder7.OpenElement(50, "div");
										__builder7.AddAttribute(51, "class", "d-flex justify-center");
										__builder7.AddAttribute(52, "style", "width:100%;");
										__builder7.OpenComponent<MudBlazor.MudTooltip>(53);
										__builder7.AddComponentParameter(54, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ResourceBottom.Edit));
										__builder7.AddComponentParameter(55, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Warning));
										__builder7.AddAttribute(56, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
											__builder8.OpenComponent<MudBlazor.MudIconButton>(57);
											__builder8.AddComponentParameter(58, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Warning));
											__builder8.AddComponentParameter(59, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Size>(MudThemes._Size));
											__builder8.AddComponentParameter(60, "Icon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(@"<path d=""M0 0h24v24H0z"" fill=""none""/><path d=""M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z""/>"));
											// Passes the row object to OnRowEdit. That method
											// copies the fields into gGold one by one, so typing
											// in the form does not change the listed row until the
											// list is reloaded.
											__builder8.AddComponentParameter(61, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => OnRowEdit(context))));
											__builder8.CloseComponent();
										}
										));
										__builder7.CloseComponent();
										__builder7.AddMarkupContent(62, "\r\n\t\t\t\t\t\t\t\t\t");
										__builder7.OpenComponent<MudBlazor.MudTooltip>(63);
										__builder7.AddComponentParameter(64, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ResourceBottom.Delete));
										__builder7.AddComponentParameter(65, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Error));
										__builder7.AddAttribute(66, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
											__builder8.OpenComponent<MudBlazor.MudIconButton>(67);
											__builder8.AddComponentParameter(68, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Error));
											__builder8.AddComponentParameter(69, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Size>(MudThemes._Size));
											__builder8.AddComponentParameter(70, "Icon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(@"<path d=""M0 0h24v24H0z"" fill=""none""/><path d=""M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zM19 4h-3.5l-1-1h-5l-1 1H5v2h14V4z""/>"));
											// Passes the row to OnRemove, which asks for
											// confirmation and sends a delete request. Nothing is
											// removed from gGoldList locally; the list is only
											// refreshed through OnFill after a successful save.
											__builder8.AddComponentParameter(71, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => OnRemove(context))));
											__builder8.CloseComponent();
										}
										));
										__builder7.CloseComponent();
										__builder7.CloseElement();
									}
									));
									__builder6.CloseComponent();
									__builder6.AddMarkupContent(72, "\r\n\t\t\t\t\t\t\t");
									__builder6.OpenComponent<MudBlazor.MudTd>(73);
									__builder6.AddAttribute(74, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) => {
										__builder7.OpenComponent<MudBlazor.MudStack>(75);
										__builder7.AddComponentParameter(76, "Row", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
										__builder7.AddComponentParameter(77, "Spacing", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(1));
										__builder7.AddComponentParameter(78, "Class", "pt-1");
										__builder7.AddAttribute(79, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
											__builder8.OpenComponent<MudBlazor.MudChip<string>>(80);
											// The chip's icon and icon colour follow the row's
											// IsDisplay flag: Success colour when true, Error
											// colour when false. The switch in the form uses the
											// same icons.
											__builder8.AddComponentParameter(81, "Icon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(context.IsDisplay ? @"<path d=""M0 0h24v24H0z"" fill=""none""/><path d=""M9 16.2L4.8 12l-1.4 1.4L9 19 21 7l-1.4-1.4L9 16.2z""/>" : @"<path d=""M0 0h24v24H0z"" fill=""none""/><path d=""M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z""/>"));
											__builder8.AddComponentParameter(82, "IconColor", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(context.IsDisplay ? MudBlazor.Color.Success : MudBlazor.Color.Error));
											__builder8.AddComponentParameter(83, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Size>(MudThemes._Size));
											__builder8.AddComponentParameter(84, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
											__builder8.AddComponentParameter(85, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Inherit));
											__builder8.AddAttribute(86, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) => {
												__builder9.AddContent(87, context.RowNo);
											}
											));
											__builder8.CloseComponent();
											__builder8.AddMarkupContent(88, "\r\n\t\t\t\t\t\t\t\t\t");
											__builder8.OpenComponent<MudBlazor.MudText>(89);
											__builder8.AddComponentParameter(90, "Typo", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.body2));
											__builder8.AddComponentParameter(91, "Class", "pt-3");
											__builder8.AddAttribute(92, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) => {
												__builder9.AddContent(93, context.NameFa);
											}
											));
											__builder8.CloseComponent();
										}
										));
										__builder7.CloseComponent();
									}
									));
									__builder6.CloseComponent();
								}
								));
								__builder5.AddAttribute(94, "NoRecordsContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
									// Shown whenever the table has no rows to display. That
									// includes a loaded list in which the search text filters out
									// every row.
									__builder6.AddContent(95, ResourceMessage.AlertGrid);
								}
								));
								__builder5.AddAttribute(96, "PagerContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
									__builder6.OpenComponent<MudBlazor.MudTablePager>(97);
									__builder6.AddComponentParameter(98, "HorizontalAlignment", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.HorizontalAlignment>(MudBlazor.HorizontalAlignment.Center));
									// Page-size choices and the info text format come from
									// MudThemes. The rows-per-page caption is passed as an empty
									// string.
									__builder6.AddComponentParameter(99, "PageSizeOptions", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32[]>(MudThemes.TablePage_Size));
									__builder6.AddComponentParameter(100, "RowsPerPageString", "");
									__builder6.AddComponentParameter(101, "InfoFormat", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(MudThemes.TablePage_InfoFormat));
									__builder6.CloseComponent();
								}
								));
								__builder5.CloseComponent();
							}
							));
							__builder4.CloseComponent();
							__builder4.AddMarkupContent(102, "\r\n\t\t\t\t");
							__builder4.OpenComponent<MudBlazor.MudItem>(103);
							__builder4.AddComponentParameter(104, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12));
							__builder4.AddComponentParameter(105, "sm", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12));
							__builder4.AddComponentParameter(106, "md", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12));
							__builder4.AddComponentParameter(107, "lg", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6));
							__builder4.AddComponentParameter(108, "Class", "order-first order-sm-first order-md-first order-lg-last");
							__builder4.AddAttribute(109, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) => {
								__builder5.OpenComponent<MudBlazor.MudPaper>(110);
								__builder5.AddComponentParameter(111, "Elevation", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(0));
								__builder5.AddComponentParameter(112, "Outlined", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
								__builder5.AddComponentParameter(113, "Class", "pa-2");
								__builder5.AddAttribute(114, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) => {
									__builder6.OpenComponent<Microsoft.AspNetCore.Components.Forms.EditForm>(115);
									// The form edits gGold in place. Its submit is wired to
									// OnSubmit rather than OnValidSubmit, so the handler runs
									// without the form blocking on validation, and OnSubmit does
									// its own field checks.
									__builder6.AddComponentParameter(116, "Model", gGold);
									__builder6.AddComponentParameter(117, "OnSubmit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Forms.EditContext>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.EditContext>(this, OnSubmit)));
									__builder6.AddComponentParameter(118, "novalidate", true);
									__builder6.AddComponentParameter(119, "autocomplete", "off");
									__builder6.AddAttribute(120, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Forms.EditContext>)((context) => (__builder7) => {
										// Connects data-annotation validation to the form's
										// EditContext. Whatever attributes TableGold carries are
										// checked through this component.
										__builder7.OpenComponent<Microsoft.AspNetCore.Components.Forms.DataAnnotationsValidator>(121);
										__builder7.CloseComponent();
										__builder7.AddMarkupContent(122, "\r\n\t\t\t\t\t\t\t");
										__builder7.OpenComponent<MudBlazor.MudGrid>(123);
										__builder7.AddComponentParameter(124, "Spacing", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(1));
										__builder7.AddAttribute(125, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder8) => {
											__builder8.OpenComponent<MudBlazor.MudItem>(126);
											__builder8.AddComponentParameter(127, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12));
											__builder8.AddComponentParameter(128, "sm", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6));
											__builder8.AddComponentParameter(129, "md", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6));
											__builder8.AddAttribute(130, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) => {
												__builder9.OpenComponent<MudBlazor.MudNumericField<System.Int32>>(131);
												// The element id is InputProperty plus the field
												// name, for example "TableGold_RowNo". OnFill and
												// OnSubmit build the same string for
												// CGeneral.SetFocus, so the two must stay in step.
												__builder9.AddComponentParameter(132, "id", InputProperty + "RowNo".ToString());
												__builder9.AddComponentParameter(133, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ResourceLabel.Id));
												__builder9.AddComponentParameter(134, "AutoFocus", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
												// RequiredError is empty, so the field shows no
												// required text of its own. OnSubmit handles a RowNo
												// of 0 by focusing this field without a message.
												__builder9.AddComponentParameter(135, "Required", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
												__builder9.AddComponentParameter(136, "RequiredError", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(string.Empty));
												__builder9.AddComponentParameter(137, "Min", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(0));
												// Min 0, Max 9999 and MaxLength 4 limit what the
												// field accepts. OnSubmit still rejects values above
												// 9999 and treats 0 as not filled.
												__builder9.AddComponentParameter(138, "Max", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(9999));
												__builder9.AddComponentParameter(139, "MaxLength", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(4));
												__builder9.AddComponentParameter(140, "HideSpinButtons", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
												__builder9.AddComponentParameter(141, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudThemes._Variant));
												__builder9.AddComponentParameter(142, "Margin", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Margin>(MudThemes._Margin));
												__builder9.AddComponentParameter(143, "FullWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
												__builder9.AddComponentParameter(144, "Class", "direction-ltr");
												__builder9.AddComponentParameter(145, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(gGold.RowNo));
												__builder9.AddComponentParameter(146, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Int32>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Int32>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => gGold.RowNo = __value, gGold.RowNo))));
												__builder9.CloseComponent();
											}
											));
											__builder8.CloseComponent();
											__builder8.AddMarkupContent(147, "\r\n\t\t\t\t\t\t\t\t");
											__builder8.OpenComponent<MudBlazor.MudItem>(148);
											__builder8.AddComponentParameter(149, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12));
											__builder8.AddComponentParameter(150, "sm", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6));
											__builder8.AddComponentParameter(151, "md", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6));
											__builder8.AddAttribute(152, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) => {
												__builder9.OpenComponent<MudBlazor.MudAutocomplete<CategoryRoot>>(153);
												__builder9.AddComponentParameter(154, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ResourceLabel.ServiceCode.Split("|")[1] + " " + ResourceLabel.Gold));
												// The cancellation token from the autocomplete is
												// ignored. Each search runs CategorySearch on the
												// typed text.
												__builder9.AddComponentParameter(155, "SearchFunc", new System.Func<System.String, System.Threading.CancellationToken, System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<CategoryRoot>>>((value, token) => CategorySearch(value)));
												// A null item is shown as null, an item with a null
												// Name as "", and any other item as its Name.
												__builder9.AddComponentParameter(156, "ToStringFunc", new System.Func<CategoryRoot, System.String>((v) => { if (v == null) return null; string res = v.Name; if (res == null) return ""; else return res; }));
												__builder9.AddComponentParameter(157, "ShowProgressIndicator", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
												// ResetValueOnEmptyText means clearing the text sets
												// the value, and so ServiceGold, back to null.
												// OnSubmit then warns that no category is selected.
												// CoerceValue false keeps typed text from becoming a
												// value unless an item is picked.
												__builder9.AddComponentParameter(158, "ResetValueOnEmptyText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
												__builder9.AddComponentParameter(159, "CoerceText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
												__builder9.AddComponentParameter(160, "CoerceValue", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
												__builder9.AddComponentParameter(161, "Strict", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(false));
												__builder9.AddComponentParameter(162, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudThemes._Variant));
												__builder9.AddComponentParameter(163, "Margin", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Margin>(MudThemes._Margin));
												__builder9.AddComponentParameter(164, "AdornmentIcon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(@"<path d=""M0 0h24v24H0z"" fill=""none""/><path d=""M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z""/>"));
												__builder9.AddComponentParameter(165, "AnchorOrigin", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Origin>(MudBlazor.Origin.BottomCenter));
												__builder9.AddComponentParameter(166, "IconSize", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Size>(MudThemes._Size));
												__builder9.AddComponentParameter(167, "FullWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
												__builder9.AddComponentParameter(168, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<CategoryRoot>(ServiceGold));
												// Picking an item stores it in ServiceGold. The
												// selection is kept separately from gGold until
												// OnSubmit copies its Id.
												__builder9.AddComponentParameter(169, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<CategoryRoot>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<CategoryRoot>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ServiceGold = __value, ServiceGold))));
												__builder9.CloseComponent();
											}
											));
											__builder8.CloseComponent();
											__builder8.AddMarkupContent(170, "\r\n\t\t\t\t\t\t\t\t");
											__builder8.OpenComponent<MudBlazor.MudItem>(171);
											__builder8.AddComponentParameter(172, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12));
											__builder8.AddComponentParameter(173, "sm", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6));
											__builder8.AddComponentParameter(174, "md", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6));
											__builder8.AddAttribute(175, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) => {
												__builder9.OpenComponent<MudBlazor.MudTextField<System.String>>(176);
												__builder9.AddComponentParameter(177, "id", InputProperty + "Name".ToString());
												// The label joins segments 0 and 1 of
												// ResourceLabel.Name, and the NameFa label joins
												// segments 0 and 2. The resource therefore needs at
												// least three "|"-separated parts.
												__builder9.AddComponentParameter(178, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ResourceLabel.Name.Split("|")[0] + " " + ResourceLabel.Name.Split("|")[1]));
												__builder9.AddComponentParameter(179, "Required", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
												__builder9.AddComponentParameter(180, "RequiredError", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(string.Empty));
												// Both name fields accept at most 70 characters.
												// OnSubmit only checks that each is non-empty and
												// trims them before saving.
												__builder9.AddComponentParameter(181, "MaxLength", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(70));
												__builder9.AddComponentParameter(182, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudThemes._Variant));
												__builder9.AddComponentParameter(183, "Margin", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Margin>(MudThemes._Margin));
												__builder9.AddComponentParameter(184, "FullWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
												// Name and RowNo carry the direction-ltr class.
												// NameFa does not.
												__builder9.AddComponentParameter(185, "Class", "direction-ltr");
												__builder9.AddComponentParameter(186, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(gGold.Name));
												__builder9.AddComponentParameter(187, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => gGold.Name = __value, gGold.Name))));
												__builder9.CloseComponent();
											}
											));
											__builder8.CloseComponent();
											__builder8.AddMarkupContent(188, "\r\n\t\t\t\t\t\t\t\t");
											__builder8.OpenComponent<MudBlazor.MudItem>(189);
											__builder8.AddComponentParameter(190, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12));
											__builder8.AddComponentParameter(191, "sm", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6));
											__builder8.AddComponentParameter(192, "md", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(6));
											__builder8.AddAttribute(193, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) => {
												__builder9.OpenComponent<MudBlazor.MudTextField<System.String>>(194);
												__builder9.AddComponentParameter(195, "id", InputProperty + "NameFa".ToString());
												__builder9.AddComponentParameter(196, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ResourceLabel.Name.Split("|")[0] + " " + ResourceLabel.Name.Split("|")[2]));
												__builder9.AddComponentParameter(197, "Required", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
												__builder9.AddComponentParameter(198, "RequiredError", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(string.Empty));
												__builder9.AddComponentParameter(199, "MaxLength", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(70));
												__builder9.AddComponentParameter(200, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudThemes._Variant));
												__builder9.AddComponentParameter(201, "Margin", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Margin>(MudThemes._Margin));
												__builder9.AddComponentParameter(202, "FullWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
												__builder9.AddComponentParameter(203, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(gGold.NameFa));
												__builder9.AddComponentParameter(204, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => gGold.NameFa = __value, gGold.NameFa))));
												__builder9.CloseComponent();
											}
											));
											__builder8.CloseComponent();
											__builder8.AddMarkupContent(205, "\r\n\t\t\t\t\t\t\t\t");
											__builder8.OpenComponent<MudBlazor.MudItem>(206);
											__builder8.AddComponentParameter(207, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12));
											__builder8.AddAttribute(208, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) => {
												// The switch label, thumb icon and colour all follow
												// gGold.IsDisplay. Segment 0 of
												// ResourceLabel.IsDisplay is used when it is true
												// and segment 1 when false. The callback writes the
												// new value back into gGold.IsDisplay, and the
												// TypeInference helper infers the switch type from
												// that bool callback.
												__Blazor.Management.Pages.SettingService.Gold.TypeInference.CreateMudSwitch_0(__builder9, 209, 210, gGold.IsDisplay ? ResourceLabel.IsDisplay.Split("|")[0] : ResourceLabel.IsDisplay.Split("|")[1], 211, gGold.IsDisplay ? @"<path d=""M0 0h24v24H0z"" fill=""none""/><path d=""M9 16.2L4.8 12l-1.4 1.4L9 19 21 7l-1.4-1.4L9 16.2z""/>" : @"<path d=""M0 0h24v24H0z"" fill=""none""/><path d=""M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z""/>", 212, gGold.IsDisplay ? MudBlazor.Color.Success : MudBlazor.Color.Error, 213, gGold.IsDisplay, 214, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => gGold.IsDisplay = __value, gGold.IsDisplay)));
											}
											));
											__builder8.CloseComponent();
											__builder8.AddMarkupContent(215, "\r\n\t\t\t\t\t\t\t\t");
											__builder8.OpenComponent<MudBlazor.MudItem>(216);
											__builder8.AddComponentParameter(217, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12));
											__builder8.AddAttribute(218, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) => {
												__builder9.OpenComponent<MudBlazor.MudDivider>(219);
												__builder9.CloseComponent();
											}
											));
											__builder8.CloseComponent();
											__builder8.AddMarkupContent(220, "\r\n\t\t\t\t\t\t\t\t");
											__builder8.OpenComponent<MudBlazor.MudItem>(221);
											__builder8.AddComponentParameter(222, "xs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Int32>(12));
											__builder8.AddComponentParameter(223, "Class", "d-flex justify-center flex-grow-1 gap-4 pt-3");
											__builder8.AddAttribute(224, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder9) => {
												__builder9.OpenComponent<MudBlazor.MudButton>(225);
												// A submit-type button, so clicking it triggers the
												// EditForm's OnSubmit. It is disabled while
												// gMessage.IsSubmit is true, which covers the
												// confirm dialog and the save call.
												__builder9.AddComponentParameter(226, "ButtonType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.ButtonType>(MudBlazor.ButtonType.Submit));
												__builder9.AddComponentParameter(227, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudThemes._VariantButton));
												// The start icon depends on gMessage.IsEdit, so the
												// button looks different when updating an existing
												// entry than when inserting a new one.
												__builder9.AddComponentParameter(228, "StartIcon", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(gMessage.IsEdit ? @"<path d=""M0 0h24v24H0z"" fill=""none""/><path d=""M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z""/>" : @"<path d=""M0 0h24v24H0z"" fill=""none""/><path d=""M17 3H5c-1.11 0-2 .9-2 2v14c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2V7l-4-4zm-5 16c-1.66 0-3-1.34-3-3s1.34-3 3-3 3 1.34 3 3-1.34 3-3 3zm3-10H5V5h10v4z""/>"));
												__builder9.AddComponentParameter(229, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Primary));
												__builder9.AddComponentParameter(230, "Disabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(gMessage.IsSubmit));
												__builder9.AddComponentParameter(231, "FullWidth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
												__builder9.AddAttribute(232, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder10) => {
													__builder10.AddContent(233, ResourceBottom.Ok);
												}
												));
												__builder9.CloseComponent();
												__builder9.AddMarkupContent(234, "\r\n\t\t\t\t\t\t\t\t\t");
												__builder9.OpenComponent<MudBlazor.MudIconButton>(235);
												__builder9.AddComponentParameter(236, "Variant", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>(MudBlazor.Variant.Filled));
												__builder9.AddComponentParameter(237, "Color", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Color>(MudBlazor.Color.Warning));
												__builder9.AddComponentParameter(238, "Icon", @"<path d=""M0 0h24v24H0z"" fill=""none""/><path d=""M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z""/>");
												// Cancel calls OnFill(false). That reloads both
												// lists without a forced category reload, clears the
												// form and ends edit mode.
												__builder9.AddComponentParameter(239, "OnClick", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => OnFill(false))));
												__builder9.CloseComponent();
											}
											));
											__builder8.CloseComponent();
										}
										));
										__builder7.CloseComponent();
									}
									));
									__builder6.CloseComponent();
								}
								));
								__builder5.CloseComponent();
							}
							));
							__builder4.CloseComponent();
						}
						));
						__builder3.CloseComponent();
					}
					));
					__builder2.CloseComponent();
				}
				));
				__builder.CloseComponent();
			}
		}
		#pragma warning restore 1998

		/// <summary>
		/// Supplies the autocomplete's items from gCategoryList. A null or empty search returns
		/// every category sorted by Name. Otherwise string.Contains keeps names holding the text
		/// with an ordinal, case-sensitive match, so "ab" matches "xaby" but not "XABY". The result
		/// is an array snapshot, and the one-millisecond delay makes the method yield before
		/// filtering.
		/// </summary>
		private async Task<IEnumerable<CategoryRoot>> CategorySearch(string value)
		{
			await Task.Delay(1);
			if (string.IsNullOrEmpty(value))
				return gCategoryList.OrderBy(P => P.Name).ToArray();
			return gCategoryList.Where(x => x.Name.Contains(value)).OrderBy(P => P.Name).ToArray();
		}

		/// <summary>
		/// Adapts the one-argument filter that MudTable expects by adding the current search text.
		/// </summary>
		private bool OnFilterFunc(TableGold element) => OnFilters(element, gMessage.Search);

		/// <summary>
		/// Returns true for every row when the search text is null, empty or whitespace. Otherwise
		/// a row matches if its Name or NameFa contains the text, or if its RowNo printed as digits
		/// contains it. All checks are ordinal and case-sensitive, so "12" matches RowNo 12, 112
		/// and 1203.
		/// </summary>
		private bool OnFilters(TableGold element, string searchString)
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

		/// <summary>
		/// Loads a table row into the form for editing. Setting IsEdit makes OnSubmit send an
		/// Update instead of an Insert and changes the submit icon. The row's Id is copied, so
		/// OnSubmit's duplicate checks skip the row itself.
		/// </summary>
		private async Task OnRowEdit(TableGold _Category)
		{
			// Cleared before the lookup below, so a category picked for a different entry cannot
			// carry over when this row's code finds no match.
			ServiceGold = null;
			gMessage.IsEdit = true;
			gGold.Id = _Category.Id;
			gGold.RowNo = _Category.RowNo;
			gGold.Name = _Category.Name;
			gGold.NameFa = _Category.NameFa;
			gGold.ServiceCode = _Category.ServiceCode;
			gGold.IsDisplay = _Category.IsDisplay;
			// A stored link is only looked up when ServiceCode is not empty, and
			// int.Parse requires it to hold digits only; if no category in gCategoryList has that
			// Id, ServiceGold stays null and OnSubmit will ask for a new selection before saving.
			if (gGold.ServiceCode.Length != 0)
				ServiceGold = gCategoryList.FirstOrDefault(P => P.Id == int.Parse(gGold.ServiceCode));
			// Renders the copied values before focusing, so the Name field already shows the row's
			// text when it receives focus.
			StateHasChanged();
			await CGeneral.SetFocus(InputProperty + "Name".ToString());
		}

		/// <summary>
		/// Validates and saves the form in a fixed order: the re-entry guard, RowNo, category, both
		/// names, the RowNo and category duplicate checks, trimming, the confirm dialog, and then
		/// the save. Every failed check returns before anything is sent, and most of them move
		/// focus to the offending field.
		/// </summary>
		private async Task OnSubmit()
		{
			await Task.Delay(1);
			// Stops a second submit while a confirm or save is still running. IsSubmit stays true
			// until OnFill resets it or a cancel or failed save clears it.
			if (gMessage.IsSubmit)
				return;
			// A RowNo of 0 counts as not filled. The field is focused and no message is shown.
			if (gGold.RowNo == 0)
			{
				await CGeneral.SetFocus(InputProperty + "RowNo".ToString());
				return;
			}
			if (gGold.RowNo > 9999)
			{
				// Fills the message template by replacing "@@" with 9999 and "##" with the Id
				// label.
				CGeneral.OnSnackbar(ResourceMessage.AlertNumberFieldLen.Replace("@@", "9999").Replace("##", ResourceLabel.Id), MudBlazor.Severity.Warning);
				await CGeneral.SetFocus(InputProperty + "RowNo".ToString());
				return;
			}
			if (ServiceGold == null)
			{
				// Unlike the other checks, this one shows only a snackbar and does not move focus.
				CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.ServiceCode.Split("|")[1]), MudBlazor.Severity.Warning);
				return;
			}
			if (gGold.Name.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + "Name".ToString());
				return;
			}
			if (gGold.NameFa.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + "NameFa".ToString());
				return;
			}
			// ServiceCode is set from the selection before the duplicate checks, so the category
			// check compares the newly chosen code rather than the one loaded by OnRowEdit.
			gGold.ServiceCode = ServiceGold.Id.ToString();
			// Rejects a RowNo already used by another entry, skipping the entry with the same Id.
			// When editing Id 5 with RowNo 3, that entry's own RowNo 3 is ignored. A new entry has
			// Id 0 from OnFill, so any listed entry with RowNo 3 blocks it.
			if (gGoldList.Any(P => P.Id != gGold.Id && P.RowNo == gGold.RowNo))
			{
				CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Id), MudBlazor.Severity.Warning);
				await CGeneral.SetFocus(InputProperty + "RowNo".ToString());
				return;
			}
			// Each category may be linked to at most one entry. The check excludes the entry being
			// edited by Id in the same way as the RowNo check.
			if (gGoldList.Any(P => P.Id != gGold.Id && P.ServiceCode == gGold.ServiceCode))
			{
				CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.ServiceCode.Split("|")[1] + " " + ResourceLabel.Gold), MudBlazor.Severity.Warning);
				await CGeneral.SetFocus(InputProperty + "ServiceGold".ToString());
				return;
			}
			// Trimming happens only after every check has passed, just before the entry is
			// serialized.
			gGold.Name = gGold.Name.Trim();
			gGold.NameFa = gGold.NameFa.Trim();
			// Disables the submit button and renders before the confirm dialog opens. If the user
			// declines, the flag is cleared and the form stays as it was.
			gMessage.IsSubmit = true;
			StateHasChanged();
			if (!await CGeneral.MsgBox(gMessage.IsEdit ? GActions.Update : GActions.Insert, ""))
			{
				gMessage.IsSubmit = false;
				StateHasChanged();
				return;
			}
			// Wraps the request in a GData: Actions says insert or update, and Data holds gGold as
			// a JSON string. The envelope is serialized again, so Data reaches SaveAll as JSON
			// inside JSON.
			GData c = new GData();
			c.Actions = !gMessage.IsEdit ? GActions.Insert : GActions.Update;
			c.Data = JsonSerializer.Serialize(gGold);
			await OnSaved(JsonSerializer.Serialize(c), GApiType.Gold, string.Empty);
		}

		/// <summary>
		/// Runs one save request through CGeneral.SaveAll, passing the serialized payload, api type
		/// and Success string unchanged. The loader is shown and submit is disabled while the call
		/// runs. On failure both flags are cleared and the form keeps its values for a retry. On
		/// success OnFill(true) reloads the lists with a forced category reload and resets the
		/// form.
		/// </summary>
		private async Task OnSaved(string obj, GApiType apiType, string Success)
		{
			await Task.Delay(1);
			gMessage.IsLoader = true;
			gMessage.IsSubmit = true;
			StateHasChanged();
			// Yields again after StateHasChanged, which lets the loader render before SaveAll
			// starts.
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
		/// Deletes a row after a confirm dialog that shows the row's NameFa. The row itself, not
		/// gGold, is serialized as the Data of a Delete request. A successful delete goes through
		/// OnSaved and OnFill, which also clears any edit that was open in the form.
		/// </summary>
		private async Task OnRemove(TableGold _Category)
		{
			await Task.Delay(1);
			if (!await CGeneral.MsgBox(GActions.Delete, _Category.NameFa))
				return;
			GData c = new GData();
			c.Actions = GActions.Delete;
			c.Data = JsonSerializer.Serialize(_Category);
			await OnSaved(JsonSerializer.Serialize(c), GApiType.Gold, string.Empty);
		}

		/// <summary>
		/// Loading starts only after the first render, so that render uses the initial GMessage
		/// values. Later renders skip the block. Users without form permission get IsViewForm
		/// false, which hides the card, and the loader is switched off.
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
		/// Reloads both lists and resets the form. Reload is forwarded to CGeneral.GetCategory.
		/// Entries are then sorted with displayed ones first and by RowNo within each group, so
		/// rows (RowNo 2, hidden), (RowNo 5, shown) and (RowNo 1, shown) appear as 1, 5, 2.
		/// Categories are the API items of type Gold, sorted by Name.
		/// </summary>
		private async Task OnFill(bool Reload)
		{
			await Task.Delay(1);
			// Cleared first, so if SetCategory is still null afterwards the table shows no rows
			// instead of the previous ones.
			gGoldList.Clear();
			await CGeneral.GetCategory(Reload);
			if (CGeneral.SetCategory != null)
				gGoldList = CGeneral.SetCategory.Gold.OrderByDescending(P => P.IsDisplay).ThenBy(P => P.RowNo).ToHashSet();
			// CGeneral.GetTgju is called only while no API data is held, so passing Reload true
			// does not refresh the category candidates.
			if (CGeneral.SetApiData == null)
				await CGeneral.GetTgju();
			if (CGeneral.SetApiData != null)
				gCategoryList = CGeneral.SetApiData.Where(P => P.Type == GCategoryType.Gold).OrderBy(P => P.Name).ToHashSet();
			// Id 0 marks a new entry. OnSubmit's duplicate checks depend on it, and together with
			// IsEdit false it makes the next save an Insert.
			gGold.Id = 0;
			gGold.RowNo = 0;
			gGold.Name = string.Empty;
			gGold.NameFa = string.Empty;
			gGold.ServiceCode = string.Empty;
			// New entries start with IsDisplay true, so the switch and icon start in their
			// "displayed" state.
			gGold.IsDisplay = true;
			ServiceGold = null;
			gMessage.IsEdit = false;
			gMessage.IsSubmit = false;
			gMessage.IsLoader = false;
			gMessage.IsViewForm = true;
			StateHasChanged();
			// Focus goes to the RowNo field, which is the first check OnSubmit makes.
			await CGeneral.SetFocus(InputProperty + "RowNo".ToString());
		}

		/// <summary>
		/// Prefix for the form's element ids. SetFocus calls combine it with a field name and must
		/// match the ids set on the inputs.
		/// </summary>
		private string InputProperty = "TableGold_";
		/// <summary>
		/// UI flags shared by rendering and every handler: loader visibility, form visibility,
		/// submit lock, edit mode and the table search text.
		/// </summary>
		private GMessage gMessage = new GMessage();
		/// <summary>
		/// The single form model. Handlers change its fields in place rather than replacing it, so
		/// the EditForm keeps the same model object.
		/// </summary>
		private TableGold gGold = new TableGold();
		/// <summary>
		/// Rows shown in the table. OnFill replaces this set with a newly sorted set after each
		/// load.
		/// </summary>
		private HashSet<TableGold> gGoldList = new HashSet<TableGold>();
		/// <summary>
		/// Candidate categories for the autocomplete, limited to type Gold. CategorySearch filters
		/// them and OnRowEdit looks up a stored code among them.
		/// </summary>
		private HashSet<CategoryRoot> gCategoryList = new HashSet<CategoryRoot>();
	}
}
#pragma warning restore 1591
namespace __Blazor.Management.Pages.SettingService.Gold
{
    #line hidden
    /// <summary>
    /// Lets the switch's generic type be inferred from the ValueChanged callback's type instead of
    /// being written out where the switch is used.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Opens a MudSwitch&lt;T&gt; and sets its Label, ThumbIcon, Color, Value and ValueChanged,
        /// each under the sequence number passed in for it, then closes it. Value is always a bool,
        /// and in this page the callback is EventCallback&lt;bool&gt;, so T is bool.
        /// </summary>
        public static void CreateMudSwitch_0<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, global::System.String __arg0, int __seq1, global::System.String __arg1, int __seq2, global::MudBlazor.Color __arg2, int __seq3, System.Boolean __arg3, int __seq4, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg4)
        {
        __builder.OpenComponent<global::MudBlazor.MudSwitch<T>>(seq);
        __builder.AddAttribute(__seq0, "Label", __arg0);
        __builder.AddAttribute(__seq1, "ThumbIcon", __arg1);
        __builder.AddAttribute(__seq2, "Color", __arg2);
        __builder.AddAttribute(__seq3, "Value", __arg3);
        __builder.AddAttribute(__seq4, "ValueChanged", __arg4);
        __builder.CloseComponent();
        }
    }
}
#pragma warning restore 1591
