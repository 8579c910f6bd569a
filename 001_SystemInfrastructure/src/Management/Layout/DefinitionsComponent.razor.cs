/*
 * Builds a Blazor screen for managing simple coded records (an Id, a name, a tax value, a "Bime"
 * value and an active flag) for one of three record kinds picked by ApiType: a searchable table
 * beside an edit form. OnFill loads the records from CGeneral into gDefinitionsList and resets the
 * form. Row buttons either copy a record into the shared gDefinitions model (OnRowEdit) or send a
 * remove request (OnRemove). Form submit checks the fields, asks for confirmation and sends add or
 * modify data through OnSaved. Each successful save ends in OnFill(true), which reloads the list
 * and clears the form, while gMessage's flags drive the loader, button states and edit mode.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System.Text.Json;

namespace Management.Layout;

public class DefinitionsComponent : ComponentBase
{
	/// <summary>
	/// Holds the rows shown in the table, rebuilt by each OnFill. The duplicate-Id check in
	/// OnSubmit searches the whole set, including any row with Id 0 that the table hides.
	/// </summary>
	public HashSet<GDefinitions> gDefinitionsList { get; set; } = [];

	/// <summary>
	/// Shared UI state: the search text plus the IsLoader, IsSubmit, IsEdit and IsViewForm flags
	/// that the render methods read and the handlers set.
	/// </summary>
	private GMessage gMessage = new();

	/// <summary>
	/// The form's model. It is only ever mutated in place, so the EditForm keeps the same Model
	/// instance across edits and resets.
	/// </summary>
	private GDefinitions gDefinitions = new();

	[Parameter]
	public GApiType ApiType { get; set; }

	[Parameter]
	public string InputProperty { get; set; } = string.Empty;

	/// <summary>
	/// Sequence numbers in this builder and the methods it calls are fixed literals per position,
	/// so Blazor can diff renders. A new element needs its own unused number, not a reused one.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudBreakpointProvider>(0);
		// Reports screen-size changes to MudThemes, whose _BreakpointStart value later decides the
		// width of the action column.
		builder.AddComponentParameter(1, "OnBreakpointChanged", EventCallback.Factory.Create<Breakpoint>(this, (Breakpoint e) => MudThemes.BreakpointChanged(e)));
		builder.CloseComponent();

		builder.OpenComponent<Loading>(3);
		// The loading overlay follows gMessage.IsLoader, which OnSaved turns on and OnFill or a
		// failed save turns off.
		builder.AddComponentParameter(4, "IsVisible", gMessage.IsLoader);
		builder.AddComponentParameter(5, "IsViewForm", true);
		builder.CloseComponent();

		builder.OpenComponent<MudGrid>(7);
		builder.AddComponentParameter(8, "Spacing", 1);
		builder.AddComponentParameter(9, "Class", "pt-2");
		builder.AddAttribute(10, "ChildContent", (RenderFragment)BuildLayout);
		builder.CloseComponent();
	}

	private void BuildLayout(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudItem>(11);
		builder.AddComponentParameter(12, "xs", 12);
		builder.AddComponentParameter(13, "sm", 12);
		builder.AddComponentParameter(14, "md", 12);
		builder.AddComponentParameter(15, "lg", 7);
		// On large screens the table sits first, taking 7 of 12 columns. Below that, the order
		// classes move it after the form, so the form appears on top at full width.
		builder.AddComponentParameter(16, "Class", "order-last order-sm-last order-md-last order-lg-first");
		builder.AddAttribute(17, "ChildContent", (RenderFragment)BuildTable);
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(98);
		builder.AddComponentParameter(99, "xs", 12);
		builder.AddComponentParameter(100, "sm", 12);
		builder.AddComponentParameter(101, "md", 12);
		builder.AddComponentParameter(102, "lg", 5);
		builder.AddComponentParameter(103, "Class", "order-first order-sm-first order-md-first order-lg-last");
		builder.AddAttribute(104, "ChildContent", (RenderFragment)BuildFormPaper);
		builder.CloseComponent();
	}

	private void BuildTable(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudTable<GDefinitions>>(18);
		// Rows with Id 0 are left out. A fresh HashSet is built on each render from the current
		// list.
		builder.AddComponentParameter(19, "Items", (IEnumerable<GDefinitions>)gDefinitionsList.Where(P => P.Id != 0).ToHashSet());
		builder.AddComponentParameter(20, "Loading", MudThemes.Table_Loading);
		builder.AddComponentParameter(21, "LoadingProgressColor", Color.Inherit);
		builder.AddComponentParameter(22, "FixedHeader", true);
		builder.AddComponentParameter(23, "Breakpoint", Breakpoint.Xs);
		builder.AddComponentParameter(24, "Dense", MudThemes._Dense);
		builder.AddComponentParameter(25, "Hover", true);
		builder.AddComponentParameter(26, "ReadOnly", true);
		builder.AddComponentParameter(27, "CanCancelEdit", true);
		builder.AddComponentParameter(28, "SortLabel", ResourceLabel.Sort);
		// The table calls this for each row on every render, so typing in the search box
		// (Immediate) filters as the user types.
		builder.AddComponentParameter(29, "Filter", new Func<GDefinitions, bool>(OnFilterFunc));
		builder.AddAttribute(30, "ToolBarContent", (RenderFragment)(toolBar =>
		{
			toolBar.OpenComponent<MudTextField<string>>(31);
			toolBar.AddComponentParameter(32, "Label", ResourceLabel.SearchDot);
			toolBar.AddComponentParameter(33, "Immediate", true);
			toolBar.AddComponentParameter(34, "Variant", MudThemes._Variant);
			toolBar.AddComponentParameter(35, "Margin", MudThemes._Margin);
			toolBar.AddComponentParameter(36, "Adornment", Adornment.End);
			toolBar.AddComponentParameter(37, "AdornmentIcon", Icons.Material.Filled.Search);
			toolBar.AddComponentParameter(38, "IconSize", MudThemes._Size);
			toolBar.AddComponentParameter(39, "Value", gMessage.Search);
			// Only stores the search text. The table re-renders through the EventCallback and
			// applies OnFilterFunc again.
			toolBar.AddComponentParameter(40, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { gMessage.Search = value; }));
			toolBar.CloseComponent();
		}));
		builder.AddAttribute(41, "RowTemplate", (RenderFragment<GDefinitions>)(context => row =>
		{
			row.OpenComponent<MudTh>(42);
			// The action column has no fixed width on the smallest breakpoint and is 110px wide
			// otherwise.
			row.AddComponentParameter(43, "Style", MudThemes._BreakpointStart == Breakpoint.Xs ? "" : "width:110px;");
			row.AddAttribute(44, "ChildContent", (RenderFragment)(actions =>
			{
				actions.OpenElement(45, "div");
				actions.AddAttribute(46, "class", "d-flex justify-center");
				actions.AddAttribute(47, "style", "width:100%;");

				actions.OpenComponent<MudTooltip>(48);
				actions.AddComponentParameter(49, "Text", ResourceBottom.Edit);
				actions.AddComponentParameter(50, "Color", Color.Warning);
				actions.AddAttribute(51, "ChildContent", (RenderFragment)(button =>
				{
					button.OpenComponent<MudIconButton>(52);
					button.AddComponentParameter(53, "Color", Color.Warning);
					button.AddComponentParameter(54, "Size", MudThemes._Size);
					button.AddComponentParameter(55, "Icon", Icons.Material.Filled.Edit);
					// Each row's lambda captures its own row object, so the edit button passes
					// that exact record to OnRowEdit.
					button.AddComponentParameter(56, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnRowEdit(context)));
					button.CloseComponent();
				}));
				actions.CloseComponent();

				actions.OpenComponent<MudTooltip>(58);
				actions.AddComponentParameter(59, "Text", ResourceBottom.Delete);
				actions.AddComponentParameter(60, "Color", Color.Error);
				actions.AddAttribute(61, "ChildContent", (RenderFragment)(button =>
				{
					button.OpenComponent<MudIconButton>(62);
					button.AddComponentParameter(63, "Color", Color.Error);
					button.AddComponentParameter(64, "Size", MudThemes._Size);
					button.AddComponentParameter(65, "Icon", Icons.Material.Filled.Delete);
					// Removal asks for confirmation inside OnRemove, not here.
					button.AddComponentParameter(66, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnRemove(context)));
					button.CloseComponent();
				}));
				actions.CloseComponent();

				actions.CloseElement();
			}));
			row.CloseComponent();

			row.OpenComponent<MudTd>(68);
			row.AddAttribute(69, "ChildContent", (RenderFragment)(cell =>
			{
				cell.OpenComponent<MudStack>(70);
				cell.AddComponentParameter(71, "Row", true);
				cell.AddComponentParameter(72, "Spacing", 1);
				cell.AddAttribute(73, "ChildContent", (RenderFragment)(stack =>
				{
					stack.OpenComponent<MudChip<string>>(74);
					stack.AddComponentParameter(75, "Icon", context.IsActive ? Icons.Material.Filled.Check : Icons.Material.Filled.Close);
					stack.AddComponentParameter(76, "IconColor", context.IsActive ? Color.Success : Color.Error);
					stack.AddComponentParameter(77, "Size", MudThemes._Size);
					stack.AddComponentParameter(78, "Label", true);
					// Pads the Id to three digits for display, so 7 shows as "007". PadLeft never
					// truncates, so 1234 stays "1234".
					stack.AddAttribute(79, "ChildContent", (RenderFragment)(chip => chip.AddContent(80, context.Id.ToString().PadLeft(3, '0'))));
					stack.CloseComponent();

					stack.OpenComponent<MudText>(82);
					stack.AddComponentParameter(83, "Typo", Typo.body2);
					stack.AddComponentParameter(84, "Class", "pt-2");
					stack.AddAttribute(85, "ChildContent", (RenderFragment)(text => text.AddContent(86, context.Name)));
					stack.CloseComponent();
				}));
				cell.CloseComponent();
			}));
			row.CloseComponent();
		}));
		builder.AddAttribute(87, "NoRecordsContent", (RenderFragment)(noRecords =>
		{
			noRecords.OpenComponent<MudText>(88);
			noRecords.AddAttribute(89, "ChildContent", (RenderFragment)(text => text.AddContent(90, ResourceMessage.AlertGrid)));
			noRecords.CloseComponent();
		}));
		builder.AddAttribute(91, "PagerContent", (RenderFragment)(pager =>
		{
			pager.OpenComponent<MudTablePager>(92);
			pager.AddComponentParameter(93, "HorizontalAlignment", HorizontalAlignment.Center);
			pager.AddComponentParameter(94, "PageSizeOptions", MudThemes.TablePage_Size);
			// An empty string hides the pager's rows-per-page caption text.
			pager.AddComponentParameter(95, "RowsPerPageString", "");
			pager.AddComponentParameter(96, "InfoFormat", MudThemes.TablePage_InfoFormat);
			pager.CloseComponent();
		}));
		builder.CloseComponent();
	}

	private void BuildFormPaper(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudPaper>(105);
		builder.AddComponentParameter(106, "Elevation", 0);
		builder.AddComponentParameter(107, "Outlined", true);
		builder.AddComponentParameter(108, "Class", "pa-2");
		builder.AddAttribute(109, "ChildContent", (RenderFragment)BuildForm);
		builder.CloseComponent();
	}

	private void BuildForm(RenderTreeBuilder builder)
	{
		builder.OpenComponent<EditForm>(110);
		builder.AddComponentParameter(111, "Model", gDefinitions);
		// OnSubmit is used instead of a valid-submit callback, so the handler runs whatever the
		// validator decides and does its own field checks.
		builder.AddComponentParameter(112, "OnSubmit", EventCallback.Factory.Create<EditContext>(this, OnSubmit));
		builder.AddComponentParameter(113, "novalidate", true);
		builder.AddComponentParameter(114, "autocomplete", "off");
		// The EditContext passed in is not used. The same BuildFormContent fragment is returned
		// each time.
		builder.AddAttribute(115, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
		builder.CloseComponent();
	}

	private void BuildFormContent(RenderTreeBuilder builder)
	{
		// Attaches data-annotation validation to the model. Submission still depends only on the
		// manual checks in OnSubmit.
		builder.OpenComponent<DataAnnotationsValidator>(116);
		builder.CloseComponent();

		builder.OpenComponent<MudGrid>(118);
		builder.AddComponentParameter(119, "Spacing", 1);
		builder.AddAttribute(120, "ChildContent", (RenderFragment)BuildFormFields);
		builder.CloseComponent();
	}

	private void BuildFormFields(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudItem>(121);
		builder.AddComponentParameter(122, "xs", 12);
		builder.AddComponentParameter(123, "sm", 6);
		builder.AddComponentParameter(124, "Class", "d-flex justify-center");
		builder.AddAttribute(125, "ChildContent", (RenderFragment)BuildActiveSwitch);
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(135);
		builder.AddComponentParameter(136, "xs", 12);
		builder.AddComponentParameter(137, "sm", 6);
		builder.AddAttribute(138, "ChildContent", (RenderFragment)BuildIdField);
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(157);
		builder.AddComponentParameter(158, "xs", 12);
		builder.AddAttribute(159, "ChildContent", (RenderFragment)BuildNameField);
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(172);
		builder.AddComponentParameter(173, "xs", 6);
		builder.AddComponentParameter(174, "sm", 6);
		builder.AddAttribute(175, "ChildContent", (RenderFragment)BuildTaxField);
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(190);
		builder.AddComponentParameter(191, "xs", 6);
		builder.AddComponentParameter(192, "sm", 6);
		builder.AddAttribute(193, "ChildContent", (RenderFragment)BuildBimeField);
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(207);
		builder.AddComponentParameter(208, "xs", 12);
		builder.AddAttribute(209, "ChildContent", (RenderFragment)(divider =>
		{
			divider.OpenComponent<MudDivider>(210);
			divider.CloseComponent();
		}));
		builder.CloseComponent();

		builder.OpenComponent<MudItem>(212);
		builder.AddComponentParameter(213, "xs", 12);
		builder.AddComponentParameter(214, "Class", "d-flex justify-center flex-grow-1 gap-4 pt-3");
		builder.AddAttribute(215, "ChildContent", (RenderFragment)BuildButtons);
		builder.CloseComponent();
	}

	private void BuildActiveSwitch(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudSwitch<bool>>(126);
		// ResourceLabel.IsActive must contain a '|' separator. The part before it labels the
		// active state and the part after it the inactive state, so "A|B" shows "A" when on and
		// "B" when off.
		builder.AddComponentParameter(127, "Label", gDefinitions.IsActive ? ResourceLabel.IsActive.Split("|", StringSplitOptions.None)[0] : ResourceLabel.IsActive.Split("|", StringSplitOptions.None)[1]);
		builder.AddComponentParameter(128, "ThumbIcon", gDefinitions.IsActive ? Icons.Material.Filled.Check : Icons.Material.Filled.Close);
		builder.AddComponentParameter(129, "ThumbIconColor", gDefinitions.IsActive ? Color.Success : Color.Error);
		builder.AddComponentParameter(130, "LabelPosition", LabelPosition.End);
		builder.AddComponentParameter(131, "Class", MudThemes._Dense ? string.Empty : "pt-3");
		builder.AddComponentParameter(132, "Value", gDefinitions.IsActive);
		builder.AddComponentParameter(133, "ValueChanged", EventCallback.Factory.Create<bool>(this, (bool value) => { gDefinitions.IsActive = value; }));
		builder.CloseComponent();
	}

	private void BuildIdField(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudNumericField<int>>(139);
		builder.AddComponentParameter(140, "id", $"{InputProperty}Id");
		builder.AddComponentParameter(141, "Label", ResourceLabel.Id);
		// The Id cannot be changed while editing an existing row, because the Id identifies the
		// record being modified.
		builder.AddComponentParameter(142, "Disabled", gMessage.IsEdit);
		builder.AddComponentParameter(143, "AutoFocus", true);
		builder.AddComponentParameter(144, "Required", true);
		builder.AddComponentParameter(145, "RequiredError", string.Empty);
		builder.AddComponentParameter(146, "Min", 0);
		// Min, Max and MaxLength limit input in the field itself. OnSubmit repeats the 0 and
		// over-999 checks before saving.
		builder.AddComponentParameter(147, "Max", 999);
		builder.AddComponentParameter(148, "MaxLength", 3);
		builder.AddComponentParameter(149, "HideSpinButtons", true);
		builder.AddComponentParameter(150, "Variant", MudThemes._Variant);
		builder.AddComponentParameter(151, "Margin", MudThemes._Margin);
		builder.AddComponentParameter(152, "FullWidth", true);
		builder.AddComponentParameter(153, "Class", "direction-ltr");
		builder.AddComponentParameter(154, "Value", gDefinitions.Id);
		builder.AddComponentParameter(155, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) => { gDefinitions.Id = value; }));
		builder.CloseComponent();
	}

	private void BuildNameField(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudTextField<string>>(160);
		builder.AddComponentParameter(161, "id", $"{InputProperty}Name");
		builder.AddComponentParameter(162, "Label", ResourceLabel.Title);
		builder.AddComponentParameter(163, "Required", true);
		builder.AddComponentParameter(164, "RequiredError", string.Empty);
		builder.AddComponentParameter(165, "MaxLength", 100);
		builder.AddComponentParameter(166, "Variant", MudThemes._Variant);
		builder.AddComponentParameter(167, "Margin", MudThemes._Margin);
		builder.AddComponentParameter(168, "FullWidth", true);
		builder.AddComponentParameter(169, "Value", gDefinitions.Name);
		builder.AddComponentParameter(170, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { gDefinitions.Name = value; }));
		builder.CloseComponent();
	}

	private void BuildTaxField(RenderTreeBuilder builder)
	{
		// This numeric field is typed as string, and its value is bound straight to
		// gDefinitions.Tax.
		builder.OpenComponent<MudNumericField<string>>(176);
		builder.AddComponentParameter(177, "id", $"{InputProperty}Tax");
		builder.AddComponentParameter(178, "Label", ResourceLabel_Tax.TaxId);
		builder.AddComponentParameter(179, "Required", true);
		builder.AddComponentParameter(180, "RequiredError", string.Empty);
		builder.AddComponentParameter(181, "MaxLength", 7);
		builder.AddComponentParameter(182, "HideSpinButtons", true);
		builder.AddComponentParameter(183, "Variant", MudThemes._Variant);
		builder.AddComponentParameter(184, "Margin", MudThemes._Margin);
		builder.AddComponentParameter(185, "FullWidth", true);
		builder.AddComponentParameter(186, "Class", "direction-ltr");
		builder.AddComponentParameter(187, "Value", gDefinitions.Tax);
		builder.AddComponentParameter(188, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { gDefinitions.Tax = value; }));
		builder.CloseComponent();
	}

	private void BuildBimeField(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudTextField<string>>(194);
		builder.AddComponentParameter(195, "id", $"{InputProperty}Bime");
		builder.AddComponentParameter(196, "Label", ResourceLabel.Bime);
		builder.AddComponentParameter(197, "Required", true);
		builder.AddComponentParameter(198, "RequiredError", string.Empty);
		builder.AddComponentParameter(199, "MaxLength", 7);
		builder.AddComponentParameter(200, "Variant", MudThemes._Variant);
		builder.AddComponentParameter(201, "Margin", MudThemes._Margin);
		builder.AddComponentParameter(202, "FullWidth", true);
		builder.AddComponentParameter(203, "Class", "direction-ltr");
		builder.AddComponentParameter(204, "Value", gDefinitions.Bime);
		builder.AddComponentParameter(205, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { gDefinitions.Bime = value; }));
		builder.CloseComponent();
	}

	private void BuildButtons(RenderTreeBuilder builder)
	{
		builder.OpenComponent<MudButton>(216);
		builder.AddComponentParameter(217, "ButtonType", ButtonType.Submit);
		builder.AddComponentParameter(218, "Variant", MudThemes._VariantButton);
		builder.AddComponentParameter(219, "StartIcon", gMessage.IsEdit ? Icons.Material.Filled.Edit : Icons.Material.Filled.Save);
		builder.AddComponentParameter(220, "Color", Color.Primary);
		// The submit button stays disabled while a confirmation or save is in progress, matching
		// the IsSubmit guard at the top of OnSubmit.
		builder.AddComponentParameter(221, "Disabled", gMessage.IsSubmit);
		builder.AddComponentParameter(222, "FullWidth", true);
		builder.AddAttribute(223, "ChildContent", (RenderFragment)(text => text.AddContent(224, ResourceBottom.Ok)));
		builder.CloseComponent();

		builder.OpenComponent<MudIconButton>(226);
		builder.AddComponentParameter(227, "Variant", Variant.Filled);
		builder.AddComponentParameter(228, "Color", Color.Warning);
		builder.AddComponentParameter(229, "Icon", Icons.Material.Filled.Close);
		// Cancel reloads without forcing (Reload false) and resets the form to a blank new record,
		// leaving edit mode.
		builder.AddComponentParameter(230, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFill(false)));
		builder.CloseComponent();
	}

	/// <summary>
	/// Reads the current search text from gMessage on each call, so the filter always matches what
	/// is in the search box.
	/// </summary>
	private bool OnFilterFunc(GDefinitions element) => OnFilters(element, gMessage.Search);

	/// <summary>
	/// Empty or whitespace search shows every row. Otherwise a row matches when the search text is
	/// a case-sensitive substring of its name or of its Id as a number, so "2" matches Id 12 and Id
	/// 20.
	/// </summary>
	private bool OnFilters(GDefinitions element, string searchString)
	{
		if (string.IsNullOrWhiteSpace(searchString))
			return true;

		if (element.Name.Contains(searchString))
			return true;

		if (element.Id.ToString().Contains(searchString))
			return true;

		return false;
	}

	/// <summary>
	/// Copies field by field instead of sharing the row object, so typing in the form does not
	/// change the table row until a save reloads the list.
	/// </summary>
	private async Task OnRowEdit(GDefinitions _Value)
	{
		await Task.Delay(1);
		// A row with Id 0 puts the form back into add mode instead of edit mode.
		gMessage.IsEdit = _Value.Id != 0;
		gDefinitions.Id = _Value.Id;
		gDefinitions.Name = _Value.Name;
		gDefinitions.Tax = _Value.Tax;
		gDefinitions.Bime = _Value.Bime;
		gDefinitions.IsActive = _Value.IsActive;
		StateHasChanged();

		// In edit mode the Id field is disabled, so focus goes to the name field instead.
		if (gMessage.IsEdit)
			await CGeneral.SetFocus($"{InputProperty}Name");
		else
			await CGeneral.SetFocus($"{InputProperty}Id");
	}

	private async Task OnSubmit()
	{
		await Task.Delay(1);
		// Ignores a second submit while a confirmation or save from the first is still pending.
		if (gMessage.IsSubmit)
			return;
		else
		{
			// The checks run in field order and stop at the first failure, putting focus on that
			// field. Only the over-999 case also shows a snackbar.
			if (gDefinitions.Id == 0)
			{
				await CGeneral.SetFocus($"{InputProperty}Id");
				return;
			}

			if (gDefinitions.Id > 999)
			{
				// The message template's "@@" becomes the limit 999 and "##" the Id label.
				CGeneral.OnSnackbar(ResourceMessage.AlertNumberFieldLen.Replace("@@", "999").Replace("##", ResourceLabel.Id), Severity.Warning);
				await CGeneral.SetFocus($"{InputProperty}Id");
				return;
			}

			if (gDefinitions.Name.Length == 0)
			{
				await CGeneral.SetFocus($"{InputProperty}Name");
				return;
			}

			if (gDefinitions.Tax.Length == 0)
			{
				await CGeneral.SetFocus($"{InputProperty}Tax");
				return;
			}

			if (gDefinitions.Bime.Length == 0)
			{
				await CGeneral.SetFocus($"{InputProperty}Bime");
				return;
			}

			// The duplicate check applies only when adding. In edit mode the Id field is locked,
			// so an existing Id is expected.
			if (!gMessage.IsEdit && gDefinitionsList.Any(P => P.Id == gDefinitions.Id))
			{
				CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Id), Severity.Warning);
				await CGeneral.SetFocus($"{InputProperty}Id");
				return;
			}

			// IsSubmit is set before the confirmation dialog opens, so a second submit is blocked
			// while the dialog is open. It is cleared again if the user declines.
			gMessage.IsSubmit = true;
			StateHasChanged();
			if (!await CGeneral.MsgBox(gMessage.IsEdit ? GActions.Modify : GActions.Add, ""))
			{
				gMessage.IsSubmit = false;
				StateHasChanged();
				return;
			}

			// The request carries the action (modify when editing, add otherwise) and, in Data,
			// the form values serialized as the entity type for the current ApiType.
			GData oData = new()
			{
				Actions = gMessage.IsEdit ? GActions.Modify : GActions.Add
			};

			switch (ApiType)
			{
				case GApiType.GradeDegree:
					oData.Data = JsonSerializer.Serialize(
						new GDegrees
						{
							Id = gDefinitions.Id,
							Name = gDefinitions.Name,
							Bime = gDefinitions.Bime,
							Tax = gDefinitions.Tax,
							IsActive = gDefinitions.IsActive
						}
					);
					break;

				case GApiType.StudySystem:
					oData.Data = JsonSerializer.Serialize(
						new GStudies
						{
							Id = gDefinitions.Id,
							Name = gDefinitions.Name,
							Bime = gDefinitions.Bime,
							Tax = gDefinitions.Tax,
							IsActive = gDefinitions.IsActive
						}
					);
					break;

				case GApiType.JobRole:
					oData.Data = JsonSerializer.Serialize(
						new GJobs
						{
							Id = gDefinitions.Id,
							Name = gDefinitions.Name,
							Bime = gDefinitions.Bime,
							Tax = gDefinitions.Tax,
							IsActive = gDefinitions.IsActive
						}
					);
					break;
			}

			// Saving proceeds only when a case above has filled Data. The whole GData envelope is
			// then serialized again for CGeneral.SaveAll.
			if (oData.Data.Length > 0)
				await OnSaved(JsonSerializer.Serialize(oData), ApiType, string.Empty);
		}
	}

	/// <summary>
	/// Shared by submit and remove: shows the loader and locks submission, then calls
	/// CGeneral.SaveAll. On failure it unlocks and keeps the form as it is. On success OnFill(true)
	/// reloads the data and resets every flag.
	/// </summary>
	private async Task OnSaved(string obj, GApiType apiType, string Success)
	{
		await Task.Delay(1);
		gMessage.IsLoader = true;
		gMessage.IsSubmit = true;
		StateHasChanged();
		// Yields once after StateHasChanged so the loader can render before the save call begins.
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

	private async Task OnRemove(GDefinitions _Value)
	{
		await Task.Delay(1);
		// Confirmation shows the row's name. Declining leaves everything unchanged.
		if (!await CGeneral.MsgBox(GActions.Remove, _Value.Name))
			return;

		// Builds the same envelope as OnSubmit but from the clicked row, not the form, so a remove
		// does not disturb what is being edited. Unlike OnSubmit, there is no IsSubmit guard here.
		GData oData = new()
		{
			Actions = GActions.Remove
		};

		switch (ApiType)
		{
			case GApiType.GradeDegree:
				oData.Data = JsonSerializer.Serialize(
					new GDegrees
					{
						Id = _Value.Id,
						Name = _Value.Name,
						Bime = _Value.Bime,
						Tax = _Value.Tax,
						IsActive = _Value.IsActive
					}
				);
				break;

			case GApiType.StudySystem:
				oData.Data = JsonSerializer.Serialize(
					new GStudies
					{
						Id = _Value.Id,
						Name = _Value.Name,
						Bime = _Value.Bime,
						Tax = _Value.Tax,
						IsActive = _Value.IsActive
					}
				);
				break;

			case GApiType.JobRole:
				oData.Data = JsonSerializer.Serialize(
					new GJobs
					{
						Id = _Value.Id,
						Name = _Value.Name,
						Bime = _Value.Bime,
						Tax = _Value.Tax,
						IsActive = _Value.IsActive
					}
				);
				break;
		}

		if (oData.Data.Length > 0)
			await OnSaved(JsonSerializer.Serialize(oData), ApiType, string.Empty);
	}

	protected override async Task OnAfterRenderAsync(bool FirstRender)
	{
		await Task.Delay(1);
		// Data is loaded only after the first render. The table starts empty, and OnFill's
		// StateHasChanged shows the rows.
		if (FirstRender)
			await OnFill(false);
		
		base.OnAfterRender(FirstRender);
	}
	
	/// <summary>
	/// Reload is passed to CGeneral.GetInfo: true after a save, false on first load and on cancel.
	/// The list is then rebuilt from CGeneral.SetInfo for the current ApiType, or set to empty when
	/// SetInfo is null.
	/// </summary>
	private async Task OnFill(bool Reload)
	{
		await Task.Delay(1);
		await CGeneral.GetInfo(Reload);
		gDefinitionsList.Clear();

		switch (ApiType)
		{
			case GApiType.GradeDegree:
				// Each source item is mapped into a GDefinitions and ordered by Id before being
				// collected into a set.
				gDefinitionsList = CGeneral.SetInfo == null ?
					[] : CGeneral.SetInfo.Degree.Select(P => new GDefinitions
					{
						Id = P.Id,
						Name = P.Name,
						Bime = P.Bime,
						Tax = P.Tax,
						IsActive = P.IsActive
					}).OrderBy(P => P.Id).ToHashSet();
				break;

			case GApiType.StudySystem:
				gDefinitionsList = CGeneral.SetInfo == null ?
					[] : CGeneral.SetInfo.Study.Select(P => new GDefinitions
					{
						Id = P.Id,
						Name = P.Name,
						Bime = P.Bime,
						Tax = P.Tax,
						IsActive = P.IsActive
					}).OrderBy(P => P.Id).ToHashSet();
				break;

			case GApiType.JobRole:
				gDefinitionsList = CGeneral.SetInfo == null ?
					[] : CGeneral.SetInfo.Job.Select(P => new GDefinitions
					{
						Id = P.Id,
						Name = P.Name,
						Bime = P.Bime,
						Tax = P.Tax,
						IsActive = P.IsActive
					}).OrderBy(P => P.Id).ToHashSet();
				break;
		}

		// Resets the existing model object instead of replacing it, keeping the EditForm's Model
		// reference. New records start active.
		gDefinitions.Id = 0;
		gDefinitions.Name = string.Empty;
		gDefinitions.Tax = string.Empty;
		gDefinitions.Bime = string.Empty;
		gDefinitions.IsActive = true;
		// Clearing IsSubmit and IsLoader here is what ends the busy state after a successful save.
		gMessage.IsEdit = false;
		gMessage.IsSubmit = false;
		gMessage.IsLoader = false;
		gMessage.IsViewForm = true;
		StateHasChanged();
	}

}
