/*
 * Shows one customer's business records and lets the user add, edit or remove them. The component
 * is built directly with RenderTreeBuilder calls: a sorted, read-only table sits beside a form.
 * After the first render, OnFill loads the list for CustomerId, resets the form model and switches
 * the view on; until then only the loading overlay is drawn. Row buttons either copy a record into
 * the shared form model for editing, or confirm and send a removal. The form's submit validates,
 * checks for duplicates, confirms and sends an add or edit. Both paths go through OnSaved, which
 * calls OnFill again on success.
 */
using GEntitieLite;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Management.Pages.Customer
{
    /// <summary>
    /// Component state lives in the gMessage flags and the single gBusiness model. Every handler
    /// changes them and then calls StateHasChanged, so BuildRenderTree draws the new state.
    /// </summary>
    public class ViewBusiness : ComponentBase
    {
        /// <summary>
        /// Prefix for the HTML ids of the four inputs, so the TaxEconomic field gets the id
        /// Business_TaxEconomic. CGeneral.SetFocus is called with the same composed ids, so
        /// changing how ids are built on one side alone would stop focusing.
        /// </summary>
        private string InputProperty = "Business_";
        /// <summary>
        /// Sent as Year in every GData request this component builds.
        /// </summary>
        [Parameter]
        public int CustomerYear { get; set; }
        /// <summary>
        /// Customer whose records OnFill loads. It is also stamped on added and edited records,
        /// while removals send the CustomerId of the row itself.
        /// </summary>
        [Parameter]
        public long CustomerId { get; set; }
        [Parameter]
        public string NationalNumber { get; set; } = string.Empty;
        /// <summary>
        /// Holds the flags the markup reads. IsLoader and IsViewForm drive the loading overlay and
        /// whether the grid is drawn. IsEdit locks the TaxEconomic field and switches the submit
        /// icon. IsSubmit disables the submit button and makes OnSubmit return early.
        /// </summary>
        private GMessage gMessage = new GMessage();
        /// <summary>
        /// One instance stays bound to the EditForm for the whole component life. OnEdit and OnFill
        /// overwrite its properties rather than replacing it.
        /// </summary>
        private TableCustomersBusiness gBusiness = new TableCustomersBusiness();
        /// <summary>
        /// Replaced as a whole by the result of CCustomer.GetBusiness in OnFill. OnSubmit searches
        /// it for duplicate TaxEconomic values.
        /// </summary>
        private HashSet<TableCustomersBusiness> gBusinessList = new HashSet<TableCustomersBusiness>();
        /// <summary>
        /// Sequence numbers are fixed literals, as the Blazor diff expects each call site to keep
        /// the same number across renders. New frames need new unused numbers rather than
        /// renumbering existing ones.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudBreakpointProvider>(0);
            builder.AddComponentParameter(1, "OnBreakpointChanged", EventCallback.Factory.Create<Breakpoint>(this, (Breakpoint e) => MudThemes.BreakpointChanged(e)));
            builder.CloseComponent();
            // The overlay is always emitted and its visibility comes from IsLoader, so it shows
            // while OnSaved waits for the save.
            builder.OpenComponent<Management.Layout.Loading>(3);
            builder.AddComponentParameter(4, "IsVisible", gMessage.IsLoader);
            builder.AddComponentParameter(5, "IsViewForm", gMessage.IsViewForm);
            builder.CloseComponent();
            // Stays false until the first OnFill finishes. Before that, only the breakpoint
            // provider, the overlay and the style block render.
            if (gMessage.IsViewForm)
            {
                builder.OpenComponent<MudGrid>(6);
                builder.AddComponentParameter(7, "Spacing", 1);
                builder.AddComponentParameter(8, "Class", "mt-2");
                builder.AddComponentParameter(9, "ChildContent", (RenderFragment)(grid =>
                {
                    // At md and up, the table takes the left half and the form the right half.
                    // Below md each takes the full width, and the order classes put the form above
                    // the table.
                    grid.OpenComponent<MudItem>(10);
                    grid.AddComponentParameter(11, "xs", 12);
                    grid.AddComponentParameter(12, "sm", 12);
                    grid.AddComponentParameter(13, "md", 6);
                    grid.AddComponentParameter(14, "Class", "order-last order-sm-last order-md-first order-lg-first");
                    grid.AddComponentParameter(15, "ChildContent", (RenderFragment)RenderTable);
                    grid.CloseComponent();
                    grid.OpenComponent<MudItem>(92);
                    grid.AddComponentParameter(93, "xs", 12);
                    grid.AddComponentParameter(94, "sm", 12);
                    grid.AddComponentParameter(95, "md", 6);
                    grid.AddComponentParameter(96, "Class", "order-first order-sm-first order-md-last order-lg-last");
                    grid.AddComponentParameter(97, "ChildContent", (RenderFragment)RenderForm);
                    grid.CloseComponent();
                }));
                builder.CloseComponent();
            }
            // Emitted whether or not the grid shows; it lets MudBlazor input slots grow with their
            // content.
            builder.AddMarkupContent(204, "<style>\r\n    .mud-input-control.mud-field .mud-input-slot {\r\n        height: auto !important\r\n    }\r\n</style>");
        }
        /// <summary>
        /// The table gets a sorted copy of gBusinessList on each render, ordered by the TaxEconomic
        /// string. Text order applies, so "100" sorts before "99".
        /// </summary>
        private void RenderTable(RenderTreeBuilder table)
        {
            table.OpenComponent<MudTable<TableCustomersBusiness>>(16);
            table.AddComponentParameter(17, "Items", (IEnumerable<TableCustomersBusiness>)gBusinessList.OrderBy(P => P.TaxEconomic).ToHashSet());
            table.AddComponentParameter(18, "Loading", MudThemes.Table_Loading);
            table.AddComponentParameter(19, "LoadingProgressColor", Color.Inherit);
            table.AddComponentParameter(20, "FixedHeader", true);
            table.AddComponentParameter(21, "Breakpoint", Breakpoint.Sm);
            table.AddComponentParameter(22, "Dense", MudThemes._Dense);
            table.AddComponentParameter(23, "Hover", true);
            table.AddComponentParameter(24, "ReadOnly", true);
            table.AddComponentParameter(25, "CanCancelEdit", true);
            table.AddComponentParameter(26, "SortLabel", ResourceLabel.Sort);
            table.AddComponentParameter(27, "HeaderContent", (RenderFragment)(header =>
            {
                // Empty header over the column of edit and delete buttons that RenderRow emits
                // first.
                header.OpenComponent<MudTh>(28);
                header.CloseComponent();
                // Each header cell uses three sequence numbers, so starting points four apart (30,
                // 34, 38, 42) never collide.
                AddHeaderCell(header, 30, ResourceLabel.TaxEconomic);
                AddHeaderCell(header, 34, ResourceLabel.Title);
                AddHeaderCell(header, 38, ResourceLabel.PostCode);
                AddHeaderCell(header, 42, ResourceLabel.Address);
            }));
            table.AddComponentParameter(45, "RowTemplate", (RenderFragment<TableCustomersBusiness>)RenderRow);
            table.CloseComponent();
        }
        /// <summary>
        /// Emits one MudTh holding the given text, using the numbers sequence to sequence+2.
        /// </summary>
        private static void AddHeaderCell(RenderTreeBuilder header, int sequence, string text)
        {
            header.OpenComponent<MudTh>(sequence);
            header.AddComponentParameter(sequence + 1, "ChildContent", (RenderFragment)(cell => cell.AddContent(sequence + 2, text)));
            header.CloseComponent();
        }
        /// <summary>
        /// Builds one body row: a button cell, then four data cells whose DataLabel names the
        /// column when MudTable stacks cells below its Sm breakpoint. The blocks are spaced so
        /// helpers never overlap: edit uses 52 to 60, delete 62 to 70, the first data cell 72 to
        /// 75, and so on.
        /// </summary>
        private RenderFragment RenderRow(TableCustomersBusiness context) => row =>
        {
            row.OpenComponent<MudTh>(46);
            // The button column gets a fixed 100px width, except when the breakpoint recorded by
            // MudThemes is Xs, where the style is left empty.
            row.AddComponentParameter(47, "Style", MudThemes._BreakpointStart == Breakpoint.Xs ? "" : "width:100px;");
            row.AddComponentParameter(48, "ChildContent", (RenderFragment)(cell =>
            {
                cell.OpenElement(49, "div");
                cell.AddAttribute(50, "class", "d-flex justify-center");
                cell.AddAttribute(51, "style", "width:100%;");
                // Each lambda captures this row's record, so the buttons act on their own row and
                // not on the form model.
                AddRowButton(cell, 52, ResourceBottom.Edit, Color.Warning, Icons.Material.Filled.Edit, () => OnEdit(context));
                AddRowButton(cell, 62, ResourceBottom.Delete, Color.Error, Icons.Material.Filled.Delete, () => OnRemove(context));
                cell.CloseElement();
            }));
            row.CloseComponent();
            AddDataCell(row, 72, ResourceLabel.TaxEconomic, context.TaxEconomic);
            AddDataCell(row, 77, ResourceLabel.Title, context.Title);
            AddDataCell(row, 82, ResourceLabel.PostCode, context.PostCode);
            AddDataCell(row, 87, ResourceLabel.Address, context.Address);
        };
        /// <summary>
        /// Wraps an icon button in a tooltip of the same color. It uses numbers sequence to
        /// sequence+8, so callers must space their blocks at least nine apart.
        /// </summary>
        private void AddRowButton(RenderTreeBuilder cell, int sequence, string text, Color color, string icon, Func<Task> onClick)
        {
            cell.OpenComponent<MudTooltip>(sequence);
            cell.AddComponentParameter(sequence + 1, "Text", text);
            cell.AddComponentParameter(sequence + 2, "Color", color);
            cell.AddComponentParameter(sequence + 3, "ChildContent", (RenderFragment)(tip =>
            {
                tip.OpenComponent<MudIconButton>(sequence + 4);
                tip.AddComponentParameter(sequence + 5, "Color", color);
                tip.AddComponentParameter(sequence + 6, "Size", MudThemes._Size);
                tip.AddComponentParameter(sequence + 7, "Icon", icon);
                // The callback is created with this component as receiver, so the component
                // re-renders after the awaited handler completes.
                tip.AddComponentParameter(sequence + 8, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
                tip.CloseComponent();
            }));
            cell.CloseComponent();
        }
        /// <summary>
        /// Emits a labelled MudTd, using the numbers sequence to sequence+3.
        /// </summary>
        private static void AddDataCell(RenderTreeBuilder row, int sequence, string label, string value)
        {
            row.OpenComponent<MudTd>(sequence);
            row.AddComponentParameter(sequence + 1, "DataLabel", label);
            row.AddComponentParameter(sequence + 2, "ChildContent", (RenderFragment)(cell => cell.AddContent(sequence + 3, value)));
            row.CloseComponent();
        }
        /// <summary>
        /// Wraps the fields in an outlined paper and an EditForm bound to gBusiness. OnSubmit is
        /// used rather than OnValidSubmit, so the handler's own checks run on every submit.
        /// </summary>
        private void RenderForm(RenderTreeBuilder paper)
        {
            paper.OpenComponent<MudPaper>(98);
            paper.AddComponentParameter(99, "Elevation", 0);
            paper.AddComponentParameter(100, "Outlined", true);
            paper.AddComponentParameter(101, "Class", "pa-2");
            paper.AddComponentParameter(102, "ChildContent", (RenderFragment)(form =>
            {
                form.OpenComponent<EditForm>(103);
                form.AddComponentParameter(104, "Model", (object)gBusiness);
                form.AddComponentParameter(105, "OnSubmit", EventCallback.Factory.Create<EditContext>(this, OnSubmit));
                form.AddAttribute(106, "autocomplete", "off");
                // The EditContext passed to the child content is ignored, and every render draws
                // the same RenderFields.
                form.AddComponentParameter(107, "ChildContent", (RenderFragment<EditContext>)(context => RenderFields));
                form.CloseComponent();
            }));
            paper.CloseComponent();
        }
        /// <summary>
        /// Lays out the four inputs and the buttons. At md the column widths pair 3 with 9 on each
        /// row; at sm they are 6, then 12, then 4 with 8.
        /// </summary>
        private void RenderFields(RenderTreeBuilder fields)
        {
            // Applies the model's data annotation rules inside the EditForm, alongside the checks
            // in OnSubmit.
            fields.OpenComponent<DataAnnotationsValidator>(108);
            fields.CloseComponent();
            fields.OpenComponent<MudGrid>(110);
            fields.AddComponentParameter(111, "Spacing", 1);
            fields.AddComponentParameter(112, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(113);
                grid.AddComponentParameter(114, "xs", 12);
                grid.AddComponentParameter(115, "sm", 6);
                grid.AddComponentParameter(116, "md", 3);
                grid.AddComponentParameter(117, "ChildContent", (RenderFragment)(item =>
                {
                    // A numeric field typed as string, so the model keeps text and OnSubmit does
                    // the number check.
                    item.OpenComponent<MudNumericField<string>>(118);
                    item.AddAttribute(119, "id", $"{InputProperty}TaxEconomic");
                    item.AddComponentParameter(120, "Label", ResourceLabel.TaxEconomic);
                    item.AddComponentParameter(121, "AutoFocus", true);
                    item.AddComponentParameter(122, "Required", true);
                    // Required with an empty error text marks the field without showing a message.
                    item.AddComponentParameter(123, "RequiredError", string.Empty);
                    item.AddComponentParameter(124, "MaxLength", 14);
                    item.AddComponentParameter(125, "HideSpinButtons", true);
                    item.AddComponentParameter(126, "Variant", MudThemes._Variant);
                    item.AddComponentParameter(127, "Margin", MudThemes._Margin);
                    // Locked in edit mode so an edited record keeps its TaxEconomic, which is why
                    // OnSubmit checks duplicates only when adding.
                    item.AddComponentParameter(128, "Disabled", gMessage.IsEdit);
                    item.AddComponentParameter(129, "FullWidth", true);
                    item.AddComponentParameter(130, "Class", "direction-ltr");
                    item.AddComponentParameter(131, "Value", gBusiness.TaxEconomic);
                    item.AddComponentParameter(132, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { gBusiness.TaxEconomic = value; }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
                grid.OpenComponent<MudItem>(134);
                grid.AddComponentParameter(135, "xs", 12);
                grid.AddComponentParameter(136, "sm", 12);
                grid.AddComponentParameter(137, "md", 9);
                grid.AddComponentParameter(138, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudTextField<string>>(139);
                    item.AddAttribute(140, "id", $"{InputProperty}Title");
                    item.AddComponentParameter(141, "Label", ResourceLabel.Title);
                    item.AddComponentParameter(142, "Required", true);
                    item.AddComponentParameter(143, "RequiredError", string.Empty);
                    item.AddComponentParameter(144, "MaxLength", 100);
                    item.AddComponentParameter(145, "Variant", MudThemes._Variant);
                    item.AddComponentParameter(146, "Margin", MudThemes._Margin);
                    item.AddComponentParameter(147, "FullWidth", true);
                    item.AddComponentParameter(148, "Value", gBusiness.Title);
                    item.AddComponentParameter(149, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { gBusiness.Title = value; }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
                grid.OpenComponent<MudItem>(151);
                grid.AddComponentParameter(152, "xs", 12);
                grid.AddComponentParameter(153, "sm", 4);
                grid.AddComponentParameter(154, "md", 3);
                grid.AddComponentParameter(155, "ChildContent", (RenderFragment)(item =>
                {
                    // PostCode and Address are not marked Required here, but OnSubmit still
                    // refuses them when empty and moves focus to them.
                    item.OpenComponent<MudNumericField<string>>(156);
                    item.AddAttribute(157, "id", $"{InputProperty}PostCode");
                    item.AddComponentParameter(158, "Label", ResourceLabel.PostCode);
                    item.AddComponentParameter(159, "MaxLength", 10);
                    item.AddComponentParameter(160, "HideSpinButtons", true);
                    item.AddComponentParameter(161, "Variant", MudThemes._Variant);
                    item.AddComponentParameter(162, "Margin", MudThemes._Margin);
                    item.AddComponentParameter(163, "FullWidth", true);
                    item.AddComponentParameter(164, "Class", "direction-ltr");
                    item.AddComponentParameter(165, "Value", gBusiness.PostCode);
                    item.AddComponentParameter(166, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { gBusiness.PostCode = value; }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
                grid.OpenComponent<MudItem>(168);
                grid.AddComponentParameter(169, "xs", 12);
                grid.AddComponentParameter(170, "sm", 8);
                grid.AddComponentParameter(171, "md", 9);
                grid.AddComponentParameter(172, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudTextField<string>>(173);
                    item.AddAttribute(174, "id", $"{InputProperty}Address");
                    item.AddComponentParameter(175, "Label", ResourceLabel.Address);
                    item.AddComponentParameter(176, "MaxLength", 300);
                    item.AddComponentParameter(177, "Variant", MudThemes._Variant);
                    item.AddComponentParameter(178, "Margin", MudThemes._Margin);
                    item.AddComponentParameter(179, "FullWidth", true);
                    item.AddComponentParameter(180, "Value", gBusiness.Address);
                    item.AddComponentParameter(181, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { gBusiness.Address = value; }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
                grid.OpenComponent<MudItem>(183);
                grid.AddComponentParameter(184, "xs", 12);
                grid.AddComponentParameter(185, "Class", "d-flex justify-center flex-grow-1 gap-2");
                grid.AddComponentParameter(186, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudButton>(187);
                    item.AddComponentParameter(188, "ButtonType", ButtonType.Submit);
                    item.AddComponentParameter(189, "Variant", MudThemes._VariantButton);
                    // The icon shows the mode: an edit icon while editing, a save icon while
                    // adding.
                    item.AddComponentParameter(190, "StartIcon", gMessage.IsEdit ? Icons.Material.Filled.Edit : Icons.Material.Filled.Save);
                    item.AddComponentParameter(191, "Color", Color.Primary);
                    item.AddComponentParameter(192, "DropShadow", false);
                    // Disabled while IsSubmit is set, from the confirmation through to the end of
                    // the save.
                    item.AddComponentParameter(193, "Disabled", gMessage.IsSubmit);
                    item.AddComponentParameter(194, "FullWidth", true);
                    item.AddComponentParameter(195, "ChildContent", (RenderFragment)(button => button.AddContent(196, ResourceBottom.Ok)));
                    item.CloseComponent();
                    item.OpenComponent<MudIconButton>(198);
                    item.AddComponentParameter(199, "Variant", Variant.Filled);
                    item.AddComponentParameter(200, "Color", Color.Warning);
                    item.AddComponentParameter(201, "DropShadow", false);
                    item.AddComponentParameter(202, "Icon", Icons.Material.Filled.Close);
                    // Acts as cancel: OnFill reloads the list, clears the model and leaves edit
                    // mode.
                    item.AddComponentParameter(203, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFill()));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            fields.CloseComponent();
        }
        /// <summary>
        /// Loads a row into the shared form model and enters edit mode. Fields are copied one by
        /// one, so later typing changes gBusiness but not the record shown in the table.
        /// TaxEconomic is trimmed, so a stored " 123 " appears, and is later sent, as "123".
        /// </summary>
        private async Task OnEdit(TableCustomersBusiness Value)
        {
            await Task.Delay(1);
            gMessage.IsEdit = true;
            gBusiness.CustomerId = Value.CustomerId;
            gBusiness.TaxEconomic=Value.TaxEconomic.Trim();
            gBusiness.Title = Value.Title;
            gBusiness.PostCode = Value.PostCode;
            gBusiness.Address = Value.Address;
            StateHasChanged();
            // Focus goes to Title because the TaxEconomic field is disabled in edit mode.
            await CGeneral.SetFocus($"{InputProperty}Title");
        }
        /// <summary>
        /// Checks run in field order and stop at the first failure, moving focus to that field; a
        /// valid TaxEconomic with an empty Title focuses Business_Title. Only after every check
        /// passes is IsSubmit set and confirmation requested. A refusal clears IsSubmit and leaves
        /// the entered values in place.
        /// </summary>
        private async Task OnSubmit()
        {
            await Task.Delay(1);
            // Ignores a submit while an earlier one is still confirming or saving.
            if (gMessage.IsSubmit) { return; }
            if (gBusiness.TaxEconomic.Length == 0)
            {
                await CGeneral.SetFocus($"{InputProperty}TaxEconomic");
                return;
            }
            // The numeric field still holds a string, so text that is not a plain integer is
            // rejected here. MaxLength 14 keeps valid input well inside the long range. A value
            // made only of zeros, such as "0000", parses to 0 and is rejected here.
            if (!long.TryParse(gBusiness.TaxEconomic, out long taxEconomicValue) || taxEconomicValue == 0) {
                await CGeneral.SetFocus($"{InputProperty}TaxEconomic");
                return;
            }
            if (gBusiness.Title.Length == 0)
            {
                await CGeneral.SetFocus($"{InputProperty}Title");
                return;
            }
            if (gBusiness.PostCode.Length == 0)
            {
                await CGeneral.SetFocus($"{InputProperty}PostCode");
                return;
            }
            if (gBusiness.Address.Length == 0)
            {
                await CGeneral.SetFocus($"{InputProperty}Address");
                return;
            }
            //********************************************************Check Duplicate
            if (!gMessage.IsEdit)
            {
                // This is an exact string match against the loaded list, so "0123" and "123" count
                // as different even though both parse to 123.
                if (gBusinessList.Any(P => P.TaxEconomic == gBusiness.TaxEconomic))
                {
                    // The TaxEconomic label is placed where the message holds the @@ marker.
                    CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.TaxEconomic), Severity.Warning);
                    await Task.Delay(1);
                    await CGeneral.SetFocus($"{InputProperty}TaxEconomic");
                    return;
                }
            }
            //************************************************************
            gMessage.IsSubmit = true;
            // IsSubmit is set before asking for confirmation, so further submits during the
            // question return at the guard above.
            StateHasChanged();
            //************************************************************
            if (!await CGeneral.MsgBox(GActions.Add, ""))
            {
                gMessage.IsSubmit = false;
                StateHasChanged();
                return;
            }
            // The request is two layers of JSON: the record is serialized into Data, and then the
            // whole GData is serialized again for SaveAll.
            GData _Data = new GData();
            // IsEdit picks Add or Edit. The record's CustomerId comes from the component
            // parameter, not from the edited row.
            _Data.Actions = !gMessage.IsEdit ? GActions.Add : GActions.Edit;
            _Data.Year= CustomerYear;
            _Data.CustomerId = CustomerId;
            _Data.Data = JsonSerializer.Serialize(new TableCustomersBusiness
            {
                CustomerId = _Data.CustomerId,
                TaxEconomic = gBusiness.TaxEconomic,
                Title = gBusiness.Title,
                PostCode = gBusiness.PostCode,
                Address = gBusiness.Address
            });
            await OnSaved(JsonSerializer.Serialize(_Data), GApiType.CCustomersBusiness, string.Empty);
        }
        /// <summary>
        /// Shows the overlay and blocks submits while CGeneral.SaveAll runs. On failure both flags
        /// are cleared and the form keeps its values for another try. On success, OnFill reloads
        /// the list, resets the form and clears the flags.
        /// </summary>
        private async Task OnSaved(string obj, GApiType apiType, string Success)
        {
            await Task.Delay(1);
            gMessage.IsLoader = true;
            gMessage.IsSubmit = true;
            StateHasChanged();
            // Yields so the queued render that shows the overlay has a chance to run before the
            // save call.
            await Task.Delay(1);
            bool aResult = await CGeneral.SaveAll(obj, apiType, Success);
            if (!aResult)
            {
                gMessage.IsLoader = false;
                gMessage.IsSubmit = false;
                StateHasChanged();
                await Task.Delay(1);
                return;
            }
            await OnFill();
            return;
        }
        /// <summary>
        /// Asks for confirmation naming the record's Title, and changes nothing if refused. The
        /// whole row is serialized as Data, with the row's own CustomerId. The form model is left
        /// alone until OnFill runs after a successful save, so an edit in progress is discarded
        /// then.
        /// </summary>
        private async Task OnRemove(TableCustomersBusiness _Remove)
        {
            if (!await CGeneral.MsgBox(GActions.Remove, _Remove.Title))
            {
                return;
            }
            GData _Data = new GData();
            _Data.Actions = GActions.Remove;
            _Data.Year = CustomerYear;
            _Data.CustomerId = _Remove.CustomerId;
            _Data.Data = JsonSerializer.Serialize(_Remove);
            await OnSaved(JsonSerializer.Serialize(_Data), GApiType.CCustomersBusiness, string.Empty);
        }
        protected override async Task OnAfterRenderAsync(bool FirstRender)
        {
            // Loading starts only after the first render, so the overlay is on screen before the
            // fetch. Later renders skip the load.
            await Task.Delay(1);
            if (FirstRender)
            {
                await OnFill();
            }
            base.OnAfterRender(FirstRender);
        }
        /// <summary>
        /// Used for the first load, after each successful save and by the close button. It reloads
        /// the list, clears all four text fields, keeps CustomerId on the model, and resets every
        /// flag with IsViewForm on.
        /// </summary>
        private async Task OnFill()
        {
            await Task.Delay(1);
            gBusinessList = await CCustomer.GetBusiness(CustomerId);
            //************************************************************
            gBusiness.CustomerId = CustomerId;
            gBusiness.TaxEconomic = string.Empty;
            gBusiness.Title = string.Empty;
            gBusiness.PostCode = string.Empty;
            gBusiness.Address = string.Empty;
            //************************************************************
            gMessage.IsEdit = false;
            gMessage.IsSubmit = false;
            gMessage.IsLoader = false;
            gMessage.IsViewForm = true;


            // Renders and yields before focusing, so the TaxEconomic input, absent from the page
            // on the first call, has a chance to be rendered before SetFocus looks up its id.
            StateHasChanged();
            await Task.Delay(1);
            await CGeneral.SetFocus($"{InputProperty}TaxEconomic");
        }
    }
}
