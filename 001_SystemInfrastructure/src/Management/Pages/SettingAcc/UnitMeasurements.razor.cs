/*
 * A Blazor page that lists unit-of-measurement records from CGeneral.SetInfo in a searchable,
 * paged table and edits them in a form beside it. The render tree is built by hand:
 * BuildRenderTree draws a breakpoint provider and a loading overlay, and then, only while
 * gMessage.IsViewForm is true, a card whose grid holds BuildTable and BuildEditor. Both parts
 * share the gMessage flags and the gMU draft record. On first render a permission check leads to
 * OnFill, which loads data and resets the draft. Row edit copies a record into gMU, and OnSubmit
 * or OnRemove wraps the data in a GData envelope that OnSaved sends through CGeneral.SaveAll
 * before OnFill(true) reloads.
 */
using GEntitieLite;
using Management.Layout;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System.Text.Json;

namespace Management.Pages.SettingAcc
{
    [Route("/SettingAcc/UnitMeasurements")]
    public class UnitMeasurements : ComponentBase
    {
        /// <summary>
        /// Sequence numbers are fixed constants within each builder so that Blazor's diffing can
        /// match frames between renders. Nested RenderFragment lambdas get their own builder, so
        /// new numbers must stay unique and constant inside the builder they are added to.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Breakpoint changes are forwarded to MudThemes.BreakpointChanged; the table's action
            // column reads MudThemes._BreakpointStart when it picks its width.
            builder.OpenComponent<MudBreakpointProvider>(0);
            builder.AddComponentParameter(1, "OnBreakpointChanged",
                EventCallback.Factory.Create<Breakpoint>(this, new Func<Breakpoint, Task>(e => MudThemes.BreakpointChanged(e))));
            builder.CloseComponent();

            // The loading overlay is added before the IsViewForm check, so it still renders when
            // the form itself is hidden.
            builder.OpenComponent<Loading>(2);
            builder.AddComponentParameter(3, "IsVisible", gMessage.IsLoader);
            builder.AddComponentParameter(4, "IsViewForm", gMessage.IsViewForm);
            builder.CloseComponent();

            // IsViewForm is set to false when the first-render permission check fails, and set to
            // true by OnFill; while it is false, nothing below the overlay is rendered.
            if (!gMessage.IsViewForm)
            {
                return;
            }

            builder.OpenComponent<MudCard>(5);
            builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<HeaderForm>(7);
                card.AddComponentParameter(8, "Title", ResourceLabel.UnitMeasurementForm);
                card.CloseComponent();

                card.OpenComponent<MudCardContent>(9);
                card.AddComponentParameter(10, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenComponent<MudGrid>(11);
                    content.AddComponentParameter(12, "Spacing", 1);
                    content.AddComponentParameter(13, "ChildContent", (RenderFragment)(grid =>
                    {
                        grid.OpenComponent<MudItem>(14);
                        grid.AddComponentParameter(15, "xs", 12);
                        grid.AddComponentParameter(16, "sm", 12);
                        grid.AddComponentParameter(17, "md", 6);
                        // With these order classes the editor, which is the second item, appears
                        // above the table on xs and sm screens. From md up, the table takes the
                        // left half and the editor the right half.
                        grid.AddComponentParameter(18, "Class", "order-last order-sm-last order-md-first order-lg-first");
                        grid.AddComponentParameter(19, "ChildContent", (RenderFragment)BuildTable);
                        grid.CloseComponent();

                        grid.OpenComponent<MudItem>(20);
                        grid.AddComponentParameter(21, "xs", 12);
                        grid.AddComponentParameter(22, "sm", 12);
                        grid.AddComponentParameter(23, "md", 6);
                        grid.AddComponentParameter(24, "Class", "order-first order-sm-first order-md-last order-lg-last");
                        grid.AddComponentParameter(25, "ChildContent", (RenderFragment)BuildEditor);
                        grid.CloseComponent();
                    }));
                    content.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildTable(RenderTreeBuilder builder)
        {
            // Records with Id 0 are dropped and the rest are ordered by Id. When SetInfo is null
            // an empty set is used, so the table shows NoRecordsContent. The list is rebuilt on
            // every render, so data reloaded by OnFill appears on the next render.
            IEnumerable<UnitMeasurement> items = CGeneral.SetInfo == null
                ? new HashSet<UnitMeasurement>()
                : CGeneral.SetInfo.UnitMeasurement.Where(P => P.Id != 0).OrderBy(P => P.Id).ToHashSet();

            builder.OpenComponent<MudTable<UnitMeasurement>>(0);
            builder.AddComponentParameter(1, "Items", items);
            builder.AddComponentParameter(2, "Loading", MudThemes.Table_Loading);
            builder.AddComponentParameter(3, "LoadingProgressColor", Color.Inherit);
            builder.AddComponentParameter(4, "FixedHeader", true);
            builder.AddComponentParameter(5, "Breakpoint", Breakpoint.Xs);
            builder.AddComponentParameter(6, "Dense", MudThemes._Dense);
            builder.AddComponentParameter(7, "Hover", true);
            builder.AddComponentParameter(8, "ReadOnly", true);
            builder.AddComponentParameter(9, "CanCancelEdit", true);
            builder.AddComponentParameter(10, "SortLabel", ResourceLabel.Sort);
            // MudTable calls this filter once per row. It reads gMessage.Search, which the toolbar
            // field below updates on every keystroke because Immediate is true.
            builder.AddComponentParameter(11, "Filter", new Func<UnitMeasurement, bool>(OnFilterFunc));
            builder.AddComponentParameter(12, "ToolBarContent", (RenderFragment)(toolbar =>
            {
                toolbar.OpenComponent<MudTextField<string>>(13);
                toolbar.AddComponentParameter(14, "Label", ResourceLabel.SearchDot);
                toolbar.AddComponentParameter(15, "Immediate", true);
                toolbar.AddComponentParameter(16, "Variant", MudThemes._Variant);
                toolbar.AddComponentParameter(17, "Margin", MudThemes._Margin);
                toolbar.AddComponentParameter(18, "Adornment", Adornment.End);
                toolbar.AddComponentParameter(19, "AdornmentIcon", Icons.Material.Filled.Search);
                toolbar.AddComponentParameter(20, "IconSize", MudThemes._Size);
                // Value and ValueChanged are wired by hand in place of @bind, and they write
                // straight into gMessage.Search.
                toolbar.AddComponentParameter(21, "Value", gMessage.Search);
                toolbar.AddComponentParameter(22, "ValueChanged",
                    EventCallback.Factory.Create<string>(this, new Action<string>(value => { gMessage.Search = value; })));
                toolbar.CloseComponent();
            }));
            // context is the UnitMeasurement for the row. The edit and delete callbacks capture
            // it, so each button acts on its own row's object.
            builder.AddComponentParameter(23, "RowTemplate", (RenderFragment<UnitMeasurement>)(context => row =>
            {
                row.OpenComponent<MudTh>(24);
                // The action column has a fixed 110px width except when the current breakpoint is
                // Xs, where the style is left empty.
                row.AddComponentParameter(25, "Style", MudThemes._BreakpointStart == Breakpoint.Xs ? "" : "width:110px;");
                row.AddComponentParameter(26, "ChildContent", (RenderFragment)(cell =>
                {
                    cell.OpenElement(27, "div");
                    cell.AddAttribute(28, "class", "d-flex justify-center");
                    cell.AddAttribute(29, "style", "width:100%;");

                    cell.OpenComponent<MudTooltip>(30);
                    cell.AddComponentParameter(31, "Text", ResourceBottom.Edit);
                    cell.AddComponentParameter(32, "Color", Color.Warning);
                    cell.AddComponentParameter(33, "ChildContent", (RenderFragment)(tip =>
                    {
                        tip.OpenComponent<MudIconButton>(34);
                        tip.AddComponentParameter(35, "Color", Color.Warning);
                        tip.AddComponentParameter(36, "Size", MudThemes._Size);
                        tip.AddComponentParameter(37, "Icon", Icons.Material.Filled.Edit);
                        tip.AddComponentParameter(38, "OnClick",
                            EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => OnRowEdit(context))));
                        tip.CloseComponent();
                    }));
                    cell.CloseComponent();

                    cell.OpenComponent<MudTooltip>(39);
                    cell.AddComponentParameter(40, "Text", ResourceBottom.Delete);
                    cell.AddComponentParameter(41, "Color", Color.Error);
                    cell.AddComponentParameter(42, "ChildContent", (RenderFragment)(tip =>
                    {
                        tip.OpenComponent<MudIconButton>(43);
                        tip.AddComponentParameter(44, "Color", Color.Error);
                        tip.AddComponentParameter(45, "Size", MudThemes._Size);
                        tip.AddComponentParameter(46, "Icon", Icons.Material.Filled.Delete);
                        tip.AddComponentParameter(47, "OnClick",
                            EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => OnRemove(context))));
                        tip.CloseComponent();
                    }));
                    cell.CloseComponent();

                    cell.CloseElement();
                }));
                row.CloseComponent();

                row.OpenComponent<MudTd>(48);
                row.AddComponentParameter(49, "ChildContent", (RenderFragment)(cell =>
                {
                    // Each row shows the record as text. For example, Id 5, Name "Box" and TaxId
                    // "012" render as "5 -  Box  ( 012 ) ".
                    cell.AddContent(50, $"{context.Id} -  {context.Name}  ( {context.TaxId} ) ");
                }));
                row.CloseComponent();
            }));
            builder.AddComponentParameter(51, "NoRecordsContent", (RenderFragment)(empty =>
            {
                empty.OpenComponent<MudText>(52);
                empty.AddComponentParameter(53, "ChildContent", (RenderFragment)(text => text.AddContent(54, ResourceMessage.AlertGrid)));
                empty.CloseComponent();
            }));
            builder.AddComponentParameter(55, "PagerContent", (RenderFragment)(pager =>
            {
                pager.OpenComponent<MudTablePager>(56);
                pager.AddComponentParameter(57, "HorizontalAlignment", HorizontalAlignment.Center);
                pager.AddComponentParameter(58, "PageSizeOptions", MudThemes.TablePage_Size);
                // An empty string is passed as the rows-per-page label.
                pager.AddComponentParameter(59, "RowsPerPageString", "");
                pager.AddComponentParameter(60, "InfoFormat", MudThemes.TablePage_InfoFormat);
                pager.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildEditor(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudPaper>(0);
            builder.AddComponentParameter(1, "Elevation", 0);
            builder.AddComponentParameter(2, "Outlined", true);
            builder.AddComponentParameter(3, "Class", "pa-2");
            builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<EditForm>(5);
                // The EditForm model is gMU itself. OnSubmit, rather than OnValidSubmit, is used,
                // so the handler runs whatever the DataAnnotationsValidator reports, and OnSubmit
                // does its own required and duplicate checks. The EditContext argument is ignored.
                paper.AddComponentParameter(6, "Model", gMU);
                paper.AddComponentParameter(7, "OnSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(OnSubmit)));
                paper.AddComponentParameter(8, "novalidate", true);
                paper.AddComponentParameter(9, "autocomplete", "off");
                paper.AddComponentParameter(10, "ChildContent", (RenderFragment<EditContext>)(context => form =>
                {
                    form.OpenComponent<DataAnnotationsValidator>(11);
                    form.CloseComponent();

                    form.OpenComponent<MudGrid>(12);
                    form.AddComponentParameter(13, "Spacing", 1);
                    form.AddComponentParameter(14, "ChildContent", (RenderFragment)(grid =>
                    {
                        grid.OpenComponent<MudItem>(15);
                        grid.AddComponentParameter(16, "xs", 12);
                        grid.AddComponentParameter(17, "sm", 6);
                        grid.AddComponentParameter(18, "ChildContent", (RenderFragment)(item =>
                        {
                            item.OpenComponent<MudNumericField<int>>(19);
                            // The id values built from InputProperty must match the strings passed
                            // to CGeneral.SetFocus in OnRowEdit, OnSubmit and OnFill.
                            item.AddComponentParameter(20, "id", InputProperty + "Id");
                            item.AddComponentParameter(21, "Label", ResourceLabel.Row);
                            // The Id field is locked in edit mode, so an existing record's key
                            // cannot change. This is why OnSubmit only checks for a duplicate Id
                            // when adding.
                            item.AddComponentParameter(22, "Disabled", gMessage.IsEdit);
                            item.AddComponentParameter(23, "AutoFocus", true);
                            item.AddComponentParameter(24, "Required", true);
                            item.AddComponentParameter(25, "RequiredError", string.Empty);
                            // Ids are kept to 0..999 with at most three characters. A value of 0
                            // counts as empty: OnSubmit refuses it and moves focus back here.
                            item.AddComponentParameter(26, "Min", 0);
                            item.AddComponentParameter(27, "Max", 999);
                            item.AddComponentParameter(28, "MaxLength", 3);
                            item.AddComponentParameter(29, "HideSpinButtons", true);
                            item.AddComponentParameter(30, "Variant", MudThemes._Variant);
                            item.AddComponentParameter(31, "Margin", MudThemes._Margin);
                            item.AddComponentParameter(32, "FullWidth", true);
                            item.AddComponentParameter(33, "Class", "direction-ltr");
                            item.AddComponentParameter(34, "Value", gMU.Id);
                            item.AddComponentParameter(35, "ValueChanged",
                                EventCallback.Factory.Create<int>(this, new Action<int>(value => { gMU.Id = value; })));
                            item.CloseComponent();
                        }));
                        grid.CloseComponent();

                        grid.OpenComponent<MudItem>(36);
                        grid.AddComponentParameter(37, "xs", 12);
                        grid.AddComponentParameter(38, "sm", 6);
                        grid.AddComponentParameter(39, "ChildContent", (RenderFragment)(item =>
                        {
                            // TaxId is held as a string with at most six characters. Before
                            // saving, OnSubmit converts its digits with DigitsToLatin.
                            item.OpenComponent<MudNumericField<string>>(40);
                            item.AddComponentParameter(41, "id", InputProperty + "TaxId");
                            item.AddComponentParameter(42, "Label", ResourceLabel_Tax.TaxId);
                            item.AddComponentParameter(43, "Required", true);
                            item.AddComponentParameter(44, "RequiredError", string.Empty);
                            item.AddComponentParameter(45, "MaxLength", 6);
                            item.AddComponentParameter(46, "HideSpinButtons", true);
                            item.AddComponentParameter(47, "Variant", MudThemes._Variant);
                            item.AddComponentParameter(48, "Margin", MudThemes._Margin);
                            item.AddComponentParameter(49, "FullWidth", true);
                            item.AddComponentParameter(50, "Class", "direction-ltr");
                            item.AddComponentParameter(51, "Value", gMU.TaxId);
                            item.AddComponentParameter(52, "ValueChanged",
                                EventCallback.Factory.Create<string>(this, new Action<string>(value => { gMU.TaxId = value; })));
                            item.CloseComponent();
                        }));
                        grid.CloseComponent();

                        grid.OpenComponent<MudItem>(53);
                        grid.AddComponentParameter(54, "xs", 12);
                        grid.AddComponentParameter(55, "ChildContent", (RenderFragment)(item =>
                        {
                            item.OpenComponent<MudTextField<string>>(56);
                            item.AddComponentParameter(57, "id", InputProperty + "Name");
                            item.AddComponentParameter(58, "Label", ResourceLabel.Title);
                            item.AddComponentParameter(59, "Required", true);
                            item.AddComponentParameter(60, "RequiredError", string.Empty);
                            item.AddComponentParameter(61, "Variant", MudThemes._Variant);
                            item.AddComponentParameter(62, "Margin", MudThemes._Margin);
                            item.AddComponentParameter(63, "FullWidth", true);
                            item.AddComponentParameter(64, "Value", gMU.Name);
                            item.AddComponentParameter(65, "ValueChanged",
                                EventCallback.Factory.Create<string>(this, new Action<string>(value => { gMU.Name = value; })));
                            item.CloseComponent();
                        }));
                        grid.CloseComponent();

                        grid.OpenComponent<MudItem>(66);
                        grid.AddComponentParameter(67, "xs", 12);
                        grid.AddComponentParameter(68, "ChildContent", (RenderFragment)(item =>
                        {
                            item.OpenComponent<MudDivider>(69);
                            item.CloseComponent();
                        }));
                        grid.CloseComponent();

                        grid.OpenComponent<MudItem>(70);
                        grid.AddComponentParameter(71, "xs", 12);
                        grid.AddComponentParameter(72, "Class", "d-flex justify-center flex-grow-1 gap-4 pt-3");
                        grid.AddComponentParameter(73, "ChildContent", (RenderFragment)(item =>
                        {
                            item.OpenComponent<MudButton>(74);
                            item.AddComponentParameter(75, "ButtonType", ButtonType.Submit);
                            item.AddComponentParameter(76, "Variant", MudThemes._VariantButton);
                            // The icon shows whether the submit will edit or add, based on
                            // gMessage.IsEdit.
                            item.AddComponentParameter(77, "StartIcon", gMessage.IsEdit ? Icons.Material.Filled.Edit : Icons.Material.Filled.Save);
                            item.AddComponentParameter(78, "Color", Color.Primary);
                            // The button is disabled while IsSubmit is set. OnSubmit also returns
                            // at once when IsSubmit is true, so a second submit during the confirm
                            // dialog or the save does nothing.
                            item.AddComponentParameter(79, "Disabled", gMessage.IsSubmit);
                            item.AddComponentParameter(80, "FullWidth", true);
                            item.AddComponentParameter(81, "ChildContent", (RenderFragment)(text => text.AddContent(82, ResourceBottom.Ok)));
                            item.CloseComponent();

                            item.OpenComponent<MudIconButton>(83);
                            item.AddComponentParameter(84, "Variant", Variant.Filled);
                            item.AddComponentParameter(85, "Color", Color.Warning);
                            item.AddComponentParameter(86, "Icon", Icons.Material.Filled.Close);
                            // Close calls OnFill(false). It clears the draft and leaves edit mode,
                            // passing Reload false to CGeneral.GetInfo.
                            item.AddComponentParameter(87, "OnClick",
                                EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(() => OnFill(false))));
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

        /// <summary>
        /// This adapter lets MudTable's Func&lt;UnitMeasurement, bool&gt; filter read the current
        /// search text from gMessage.
        /// </summary>
        private bool OnFilterFunc(UnitMeasurement element)
        {
            return OnFilters(element, gMessage.Search);
        }

         /// <summary>
         /// A row matches when the search is blank, or when Name, the decimal text of Id, or TaxId
         /// contains the search text. string.Contains(string) is an ordinal, case-sensitive match.
         /// For example, "12" matches Id 112 and TaxId "0123", but "kg" does not match "Kg".
         /// </summary>
         private bool OnFilters(UnitMeasurement element, string searchString)
        {
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return true;
            }
            if (element.Name.Contains(searchString))
            {
                return true;
            }
            if (element.Id.ToString().Contains(searchString))
            {
                return true;
            }
            if (element.TaxId.Contains(searchString))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Values are copied field by field into gMU, so typing in the form does not change the
        /// table row until a save and reload. Task.Delay(1) makes the method yield before it
        /// changes any state.
        /// </summary>
        private async Task OnRowEdit(UnitMeasurement _Value)
        {
            await Task.Delay(1);

            gMessage.IsEdit = true;
            gMU.Id = _Value.Id;
            gMU.Name = _Value.Name;
            gMU.TaxId = _Value.TaxId;
            // The re-render comes before SetFocus, so the fields show the copied values and the Id
            // field is disabled before focus moves.
            StateHasChanged();

            // When the Id is 0, focus goes to the Id field. Otherwise it goes to Name, because the
            // Id field is disabled in edit mode.
            if (_Value.Id.Equals(0))
            {
                await CGeneral.SetFocus(InputProperty + "Id");

            }
            else
            {
                await CGeneral.SetFocus(InputProperty + "Name");
            }
        }
        /// <summary>
        /// Checks run in the order Id, TaxId, then Name, and focus moves to the first field that
        /// fails. Duplicate checks follow, then confirmation and the save. Each failed check
        /// returns without setting IsSubmit.
        /// </summary>
        private async Task OnSubmit()
        {
            await Task.Delay(1);
            if (gMessage.IsSubmit) { return; }

            if (gMU.Id.Equals(0))
            {
                await CGeneral.SetFocus(InputProperty + "Id");
                return;
            }

            if (gMU.TaxId.Length.Equals(0))
            {
                await CGeneral.SetFocus(InputProperty + "TaxId");
                return;
            }

            if (gMU.Name.Length.Equals(0))
            {
                await CGeneral.SetFocus(InputProperty + "Name");
                return;
            }

            // The duplicate-Id check applies only when adding; in edit mode the Id is the record's
            // own. For example, adding Id 7 when a record with Id 7 exists gives a warning.
            if (!gMessage.IsEdit && CGeneral.SetInfo != null && CGeneral.SetInfo.UnitMeasurement.Any(P => P.Id.Equals(gMU.Id)))
            {
                CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Row), Severity.Warning);
                await CGeneral.SetFocus(InputProperty + "Id");
                return;
            }

            if (CGeneral.SetInfo != null)
            {
                // Names are trimmed on both sides and compared case-sensitively. Records with the
                // same Id are skipped, so saving an edit without renaming does not match itself.
                // For example, existing Id 3 "Kg " blocks a new Id 4 " Kg".
                if (CGeneral.SetInfo.UnitMeasurement.Any(P => P.Name.Trim().Equals(gMU.Name.Trim()) && !P.Id.Equals(gMU.Id)))
                {
                    CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Title), Severity.Warning);
                    await CGeneral.SetFocus(InputProperty + "Name");
                    return;
                }

                // TaxId is compared after DigitsToLatin on both sides, so the same code written
                // with different digit scripts is caught as a duplicate here.
                if (CGeneral.SetInfo.UnitMeasurement.Any(P => GGeneral.DigitsToLatin(P.TaxId).Equals(GGeneral.DigitsToLatin(gMU.TaxId)) && !P.Id.Equals(gMU.Id)))
                {
                    CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel_Tax.TaxId), Severity.Warning);
                    await CGeneral.SetFocus(InputProperty + "TaxId");
                    return;
                }
            }

            // The stored values are normalized after the checks, so the saved TaxId and Name have
            // the same form the comparisons used.
            gMU.TaxId = GGeneral.DigitsToLatin(gMU.TaxId);
            gMU.Name = gMU.Name.Trim();

            // IsSubmit is set before the confirm dialog, which disables the submit button while
            // the dialog is open. It is cleared again if the user cancels.
            gMessage.IsSubmit = true;
            StateHasChanged();

            // The confirm dialog gets Edit or Add to match the current mode, with an empty second
            // argument.
            if (!await CGeneral.MsgBox(gMessage.IsEdit ? GActions.Edit : GActions.Add, string.Empty))
            {
                gMessage.IsSubmit = false;
                StateHasChanged();
                return;
            }

            StateHasChanged();

            // gMU is serialized to JSON and placed in Data, and then the whole envelope is
            // serialized again. Data therefore travels as a JSON string inside JSON.
            var _Data = new GData()
            {
                Actions = gMessage.IsEdit ? GActions.Edit : GActions.Add,
                Data = JsonSerializer.Serialize(gMU)
            };

            await OnSaved(JsonSerializer.Serialize(_Data), GApiType.UnitMeasurement, string.Empty);
        }

        /// <summary>
        /// OnSaved is shared by submit and delete. It shows the loader and disables submit, then
        /// calls CGeneral.SaveAll. On failure it restores both flags and keeps the draft so the
        /// user can retry. On success, OnFill(true) reloads the data and resets every flag,
        /// including IsLoader.
        /// </summary>
        private async Task OnSaved(string obj, GApiType apiType, string Success)
        {
            await Task.Delay(1);
            gMessage.IsLoader = true;
            gMessage.IsSubmit = true;
            StateHasChanged();

            // A second yield after StateHasChanged comes before the SaveAll call.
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
        /// The row's own object is serialized for deletion, and gMU is left untouched. The dialog
        /// gets the record's name. If the user cancels, the method returns before OnSaved, so no
        /// flags change.
        /// </summary>
        private async Task OnRemove(UnitMeasurement _UM)
        {
            await Task.Delay(1);

            if (!await CGeneral.MsgBox(GActions.Delete, _UM.Name))
            {
                return;
            }

            var _Data = new GData()
            {
                Actions = GActions.Delete,
                Data = JsonSerializer.Serialize(_UM)
            };

            await OnSaved(JsonSerializer.Serialize(_Data), GApiType.UnitMeasurement, string.Empty);
        }

        /// <summary>
        /// Only the first render does anything beyond the one-tick delay. A passing permission
        /// check loads data through OnFill; a failing one hides the loader and the whole form.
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
        /// Data is fetched with the given Reload flag. If SetInfo is still null afterwards, GetInfo
        /// is called once more with Reload true. The draft and all gMessage flags are then reset to
        /// add mode, and focus goes to the Id field.
        /// </summary>
        private async Task OnFill(bool Reload)
        {
            await Task.Delay(1);
            await CGeneral.GetInfo(Reload);
            if (CGeneral.SetInfo == null)
            {
                await CGeneral.GetInfo(true);
            }

            // The fields of gMU are reset one by one rather than replacing the object, so the
            // EditForm keeps the same model instance.
            gMU.Id = 0;
            gMU.Name = string.Empty;
            gMU.TaxId = string.Empty;

            gMessage.IsEdit = false;
            gMessage.IsSubmit = false;
            gMessage.IsLoader = false;
            // IsViewForm is set to true here, which is what lets BuildRenderTree draw the card
            // after a permitted first load.
            gMessage.IsViewForm = true;

            StateHasChanged();

            await CGeneral.SetFocus(InputProperty + "Id");
        }
        /// <summary>
        /// This prefix is combined with "Id", "TaxId" and "Name" to form the input ids that the
        /// focus calls target.
        /// </summary>
        private string InputProperty = "MeasurementUnit_";
        /// <summary>
        /// gMessage holds the page's UI state: Search, IsEdit, IsSubmit, IsLoader and IsViewForm.
        /// Both builders and every handler read or write it.
        /// </summary>
        private GMessage gMessage = new();
        /// <summary>
        /// gMU is the draft record bound to the editor. Handlers assign its fields but never the
        /// reference, and it is serialized as the payload for add and edit.
        /// </summary>
        private UnitMeasurement gMU = new();
    }
}
