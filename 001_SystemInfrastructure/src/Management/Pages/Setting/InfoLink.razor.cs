/*
 * Builds a Blazor settings page that lists info links in a table beside an add/edit form, writing
 * all markup by hand into the render tree. On first render it checks form permission, and then
 * OnFill loads the link set through CGeneral.GetInfo and clears the form. A row's edit button
 * copies that link into the shared gInfoLink model. OnSubmit checks the fields, gives new links an
 * id, asks for confirmation and passes the whole list as JSON to OnSaved. OnSaved calls
 * CGeneral.SaveAll and reloads through OnFill(true) on success; deleting sends the list without
 * the removed entry the same way. The gMessage flags are shared state that decide whether the
 * loader, the card and the enabled submit button are shown.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System.Net.Http.Headers;
using Management.Layout;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Components.Routing;

namespace Management.Pages.Setting
{
    [Route("/Setting/InfoLink")]
    public class InfoLink : ComponentBase
    {
        /// <summary>
        /// Prefix for the ids of the form's input fields. Joined with a property name it gives ids
        /// such as "InfoLink_Name", and CGeneral.SetFocus gets the same string to move focus there.
        /// </summary>
        private string InputProperty = "InfoLink_";
        /// <summary>
        /// Page state flags read during rendering: IsLoader and IsViewForm for the overlay and
        /// card, IsEdit for the form mode, IsSubmit to block repeated saves, and Search for the
        /// table filter.
        /// </summary>
        private GMessage gMessage = new GMessage();
        /// <summary>
        /// The single model bound to the form. Editing copies a row's values into it, so the
        /// table's own entries are not touched until a save reloads the list.
        /// </summary>
        private GLink gInfoLink = new GLink();
        /// <summary>
        /// Links shown in the table. OnFill replaces it as a whole, and save and delete build new
        /// sets from it instead of adding to or removing from it.
        /// </summary>
        private HashSet<GLink> gInfoLinkList = new HashSet<GLink>();

        /// <summary>
        /// Renders three parts in order: a breakpoint listener, the loading overlay, and the card.
        /// The card is emitted only while IsViewForm is set, so a failed permission check leaves
        /// just the overlay.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudBreakpointProvider>(0);
            // Breakpoint changes are forwarded to MudThemes.BreakpointChanged; BuildRow reads
            // MudThemes._BreakpointStart to pick the action column width.
            builder.AddComponentParameter(1, "OnBreakpointChanged", EventCallback.Factory.Create<Breakpoint>(this, new Func<Breakpoint, Task>(e => MudThemes.BreakpointChanged(e))));
            builder.CloseComponent();

            builder.OpenComponent<Loading>(2);
            builder.AddComponentParameter(3, "IsVisible", gMessage.IsLoader);
            builder.AddComponentParameter(4, "IsViewForm", gMessage.IsViewForm);
            builder.CloseComponent();

            if (gMessage.IsViewForm)
            {
                builder.OpenComponent<MudCard>(5);
                builder.AddAttribute(6, "ChildContent", (RenderFragment)BuildCard);
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Card with a header and a two-column grid: the link table in one item and the form in the
        /// other.
        /// </summary>
        private void BuildCard(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HeaderForm>(0);
            builder.AddComponentParameter(1, "Title", ResourceLabel.LinkForm);
            builder.CloseComponent();

            builder.OpenComponent<MudCardContent>(2);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<MudGrid>(0);
                content.AddComponentParameter(1, "Spacing", 1);
                content.AddAttribute(2, "ChildContent", (RenderFragment)(grid =>
                {
                    grid.OpenComponent<MudItem>(0);
                    grid.AddComponentParameter(1, "xs", 12);
                    grid.AddComponentParameter(2, "sm", 12);
                    grid.AddComponentParameter(3, "md", 12);
                    grid.AddComponentParameter(4, "lg", 7);
                    // The order classes put the table first only at the lg breakpoint, where it
                    // takes 7 of 12 columns next to the form's 5. Below lg both items are full
                    // width and the form comes first.
                    grid.AddComponentParameter(5, "Class", "order-last order-sm-last order-md-last order-lg-first");
                    grid.AddAttribute(6, "ChildContent", (RenderFragment)BuildLinkTable);
                    grid.CloseComponent();

                    grid.OpenComponent<MudItem>(7);
                    grid.AddComponentParameter(8, "xs", 12);
                    grid.AddComponentParameter(9, "sm", 12);
                    grid.AddComponentParameter(10, "md", 12);
                    grid.AddComponentParameter(11, "lg", 5);
                    grid.AddComponentParameter(12, "Class", "order-first order-sm-first order-md-first order-lg-last");
                    grid.AddAttribute(13, "ChildContent", (RenderFragment)BuildLinkForm);
                    grid.CloseComponent();
                }));
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Read-only table over gInfoLinkList. Editing is done only through the row buttons and the
        /// side form. Filter calls OnFilterFunc for each row on every render, so typing in the
        /// search field narrows the rows without reloading data.
        /// </summary>
        private void BuildLinkTable(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudTable<GLink>>(0);
            builder.AddComponentParameter(1, "Items", (IEnumerable<GLink>)gInfoLinkList);
            builder.AddComponentParameter(2, "Loading", MudThemes.Table_Loading);
            builder.AddComponentParameter(3, "LoadingProgressColor", Color.Inherit);
            builder.AddComponentParameter(4, "FixedHeader", true);
            builder.AddComponentParameter(5, "Breakpoint", Breakpoint.Xs);
            builder.AddComponentParameter(6, "Dense", MudThemes._Dense);
            builder.AddComponentParameter(7, "Hover", true);
            builder.AddComponentParameter(8, "ReadOnly", true);
            builder.AddComponentParameter(9, "CanCancelEdit", true);
            builder.AddComponentParameter(10, "SortLabel", ResourceLabel.Sort);
            builder.AddComponentParameter(11, "Filter", new Func<GLink, bool>(OnFilterFunc));
            builder.AddAttribute(12, "ToolBarContent", (RenderFragment)BuildSearchField);
            builder.AddAttribute(13, "RowTemplate", new RenderFragment<GLink>(BuildRow));
            builder.AddAttribute(14, "NoRecordsContent", (RenderFragment)(empty =>
            {
                empty.OpenComponent<MudText>(0);
                empty.AddAttribute(1, "ChildContent", (RenderFragment)(text => text.AddContent(0, ResourceMessage.AlertGrid)));
                empty.CloseComponent();
            }));
            builder.AddAttribute(15, "PagerContent", (RenderFragment)(pager =>
            {
                pager.OpenComponent<MudTablePager>(0);
                pager.AddComponentParameter(1, "HorizontalAlignment", HorizontalAlignment.Center);
                pager.AddComponentParameter(2, "PageSizeOptions", MudThemes.TablePage_Size);
                pager.AddComponentParameter(3, "RowsPerPageString", "");
                pager.AddComponentParameter(4, "InfoFormat", MudThemes.TablePage_InfoFormat);
                pager.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Search box in the table toolbar. ValueChanged stores the text in gMessage.Search, and
        /// the next render applies it through the table's Filter.
        /// </summary>
        private void BuildSearchField(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudTextField<string>>(0);
            builder.AddComponentParameter(1, "Label", ResourceLabel.SearchDot);
            builder.AddComponentParameter(2, "Variant", MudThemes._Variant);
            builder.AddComponentParameter(3, "Margin", MudThemes._Margin);
            builder.AddComponentParameter(4, "Adornment", Adornment.End);
            builder.AddComponentParameter(5, "AdornmentIcon", Icons.Material.Filled.Search);
            builder.AddComponentParameter(6, "IconSize", MudThemes._Size);
            builder.AddComponentParameter(7, "Value", gMessage.Search);
            builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { gMessage.Search = value; }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Returns the row fragment for one link: a cell with edit and delete buttons, then a cell
        /// with the link's name, which opens its address in a new browser tab.
        /// </summary>
        private RenderFragment BuildRow(GLink context) => builder =>
        {
            builder.OpenComponent<MudTh>(0);
            // The action cell gets a fixed 110px width except when the current breakpoint start is
            // Xs, where the style is left empty.
            builder.AddComponentParameter(1, "Style", MudThemes._BreakpointStart == Breakpoint.Xs ? "" : "width:110px;");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(cell =>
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
                    // The handler captures this row's id, name and address as values and passes
                    // them to OnRowEdit, which copies them into the form model.
                    tip.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnRowEdit(context.Id, context.Name, context.Link)));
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
                    // Delete passes the id to exclude and the name to show in the confirmation
                    // dialog.
                    tip.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnRemove(context.Id, context.Name)));
                    tip.CloseComponent();
                }));
                cell.CloseComponent();

                cell.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MudTd>(3);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(cell =>
            {
                cell.OpenComponent<MudText>(0);
                cell.AddComponentParameter(1, "Typo", Typo.body2);
                cell.AddAttribute(2, "ChildContent", (RenderFragment)(text =>
                {
                    text.OpenComponent<MudLink>(0);
                    text.AddComponentParameter(1, "Href", context.Link);
                    text.AddComponentParameter(2, "Target", "_blank");
                    text.AddComponentParameter(3, "Underline", Underline.Always);
                    text.AddComponentParameter(4, "Typo", Typo.body2);
                    text.AddAttribute(5, "ChildContent", (RenderFragment)(link => link.AddContent(0, context.Name)));
                    text.CloseComponent();
                }));
                cell.CloseComponent();
            }));
            builder.CloseComponent();
        };

        /// <summary>
        /// Uses OnSubmit rather than OnValidSubmit, so the handler runs whatever the validation
        /// state is. OnSubmit does its own empty-field checks.
        /// </summary>
        private void BuildLinkForm(RenderTreeBuilder builder)
        {
            builder.OpenComponent<EditForm>(0);
            builder.AddComponentParameter(1, "Model", (object)gInfoLink);
            builder.AddComponentParameter(2, "OnSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(OnSubmit)));
            builder.AddComponentParameter(3, "novalidate", true);
            builder.AddComponentParameter(4, "autocomplete", "off");
            // The edit context is not used; the fields read and write gInfoLink directly.
            builder.AddAttribute(5, "ChildContent", (RenderFragment<EditContext>)(editContext => BuildFormFields));
            builder.CloseComponent();
        }

        private void BuildFormFields(RenderTreeBuilder builder)
        {
            // Hooks data-annotations validation into the form's edit context.
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            builder.OpenComponent<MudPaper>(1);
            builder.AddComponentParameter(2, "Elevation", 0);
            builder.AddComponentParameter(3, "Outlined", true);
            builder.AddComponentParameter(4, "Class", "pa-2");
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudGrid>(0);
                paper.AddComponentParameter(1, "Spacing", 1);
                paper.AddAttribute(2, "ChildContent", (RenderFragment)BuildFormGrid);
                paper.CloseComponent();
            }));
            builder.CloseComponent();
        }

        private void BuildFormGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudItem>(0);
            builder.AddComponentParameter(1, "xs", 12);
            builder.AddComponentParameter(2, "sm", 6);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudTextField<string>>(0);
                // The id must match the string built in OnRowEdit, OnSubmit and OnFill, or
                // SetFocus will not find this field.
                item.AddComponentParameter(1, "id", InputProperty + nameof(gInfoLink.Name).ToString());
                item.AddComponentParameter(2, "Label", ResourceLabel.Title);
                item.AddComponentParameter(3, "AutoFocus", true);
                item.AddComponentParameter(4, "Required", true);
                item.AddComponentParameter(5, "RequiredError", string.Empty);
                item.AddComponentParameter(6, "Variant", MudThemes._Variant);
                item.AddComponentParameter(7, "Margin", MudThemes._Margin);
                item.AddComponentParameter(8, "FullWidth", true);
                item.AddComponentParameter(9, "Value", gInfoLink.Name);
                // Each keystroke change writes straight into gInfoLink, so OnSubmit sees the
                // current text without reading the edit context.
                item.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { gInfoLink.Name = value; }));
                item.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MudItem>(4);
            builder.AddComponentParameter(5, "xs", 12);
            builder.AddComponentParameter(6, "sm", 6);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudTextField<string>>(0);
                item.AddComponentParameter(1, "id", InputProperty + nameof(gInfoLink.Link).ToString());
                item.AddComponentParameter(2, "Label", ResourceLabel.LinkAddress);
                item.AddComponentParameter(3, "Required", true);
                item.AddComponentParameter(4, "RequiredError", string.Empty);
                item.AddComponentParameter(5, "Variant", MudThemes._Variant);
                item.AddComponentParameter(6, "Margin", MudThemes._Margin);
                item.AddComponentParameter(7, "FullWidth", true);
                item.AddComponentParameter(8, "Class", "direction-ltr");
                item.AddComponentParameter(9, "Value", gInfoLink.Link);
                item.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { gInfoLink.Link = value; }));
                item.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MudItem>(8);
            builder.AddComponentParameter(9, "xs", 12);
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudDivider>(0);
                item.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MudItem>(11);
            builder.AddComponentParameter(12, "xs", 12);
            builder.AddComponentParameter(13, "Class", "d-flex justify-center flex-grow-1 gap-4 pt-3");
            builder.AddAttribute(14, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudButton>(0);
                item.AddComponentParameter(1, "ButtonType", ButtonType.Submit);
                item.AddComponentParameter(2, "Variant", MudThemes._VariantButton);
                // The icon follows the form mode. The button is disabled while IsSubmit is set,
                // which covers the confirmation dialog and the save call.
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
                // Cancel only clears the form and leaves edit mode. It does not touch the list.
                item.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(OnCancel)));
                item.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Adapter for the table's Filter parameter that supplies the current search text.
        /// </summary>
        private bool OnFilterFunc(GLink element) => OnFilters(element, gMessage.Search);
        /// <summary>
        /// Returns true for every row when the search is blank or whitespace. Otherwise a row
        /// matches if its name contains the text, ignoring case, or its id as text contains it. For
        /// example, search "1" matches ids 1, 10 and 21.
        /// </summary>
        private bool OnFilters(GLink element, string searchString)
        {
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return true;
            }

            if (element.Name.Contains(searchString, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (element.Id.ToString().Contains(searchString))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Loads a row into the form. IsEdit is derived from the id, so an id of 0 would put the
        /// form in add mode.
        /// </summary>
        private async Task OnRowEdit(int _Id, string _Name, string _Link)
        {
            await Task.Delay(1);

            gMessage.IsEdit = _Id != 0;
            gInfoLink.Id = _Id;
            gInfoLink.Name = _Name;
            gInfoLink.Link = _Link;
            gMessage.Title = gMessage.IsEdit ? ResourceBottom.New : ResourceBottom.Edit;
            // Re-render before moving focus, so the name field already shows the copied values.
            StateHasChanged();

            await CGeneral.SetFocus(InputProperty + nameof(gInfoLink.Name).ToString());
        }

        /// <summary>
        /// Save path for the form. Guards against re-entry, checks both fields, picks an id for new
        /// links, asks for confirmation, then saves the full list.
        /// </summary>
        private async Task OnSubmit()
        {
            await Task.Delay(1);
            // While a save or confirmation is in progress, a second submit returns at once.
            if (gMessage.IsSubmit)
            {
                return;
            }

            // An empty field moves focus to it and stops without saving. The name is checked
            // first, so with both empty only the name field gets focus.
            if (gInfoLink.Name.Length == 0)
            {
                await CGeneral.SetFocus(InputProperty + nameof(gInfoLink.Name).ToString());
                return;
            }
            if (gInfoLink.Link.Length == 0)
            {
                await CGeneral.SetFocus(InputProperty + nameof(gInfoLink.Link).ToString());
                return;
            }

            // A new link gets the highest existing id plus one. For example, ids {1, 2, 5} give 6,
            // and an empty list gives 1. A gap left by a deleted id is reused only if that id was
            // the highest.
            if (!gMessage.IsEdit)
            {
                gInfoLink.Id = gInfoLinkList.Count == 0 ? 1 : gInfoLinkList.Max(P => P.Id) + 1;
            }

            // IsSubmit is set before the dialog opens so the OK button is disabled meanwhile.
            // Declining clears it again and leaves the form as typed.
            gMessage.IsSubmit = true;
            StateHasChanged();
            if (!await CGeneral.MsgBox(gMessage.IsEdit ? GActions.Edit : GActions.Save, ""))
            {
                gMessage.IsSubmit = false;
                StateHasChanged();
                return;
            }

            // Removing any entry with the form's id lets an edit replace the old row. For a new id
            // nothing is removed.
            var saveList = gInfoLinkList.Where(P => P.Id != gInfoLink.Id).OrderBy(P => P.Id).ToHashSet();
            saveList.Add(new GLink
            {
                Id = gInfoLink.Id,
                Name = gInfoLink.Name,
                Link = gInfoLink.Link,
            });
            // The copy is re-sorted by id after the add, because the new entry was appended at the
            // end of the set and the saved order is the order the table shows after reload.
            saveList = saveList.OrderBy(P => P.Id).ToHashSet();

            // The whole list is sent in one call rather than only the changed entry, so the server
            // copy is replaced by what the table shows plus this change.
            await OnSaved(JsonSerializer.Serialize<HashSet<GLink>>(saveList), GApiType.InfoAll, string.Empty);
        }

        /// <summary>
        /// Shows the loader, blocks submitting and sends the serialized list through
        /// CGeneral.SaveAll. On failure both flags are cleared and the form keeps its values. On
        /// success OnFill(true) reloads the list and resets the form and flags.
        /// </summary>
        private async Task OnSaved(string obj, GApiType apiType, string Success)
        {
            await Task.Delay(1);

            gMessage.IsLoader = true;
            gMessage.IsSubmit = true;
            StateHasChanged();
            // This yield after StateHasChanged gives the renderer a chance to show the loader
            // before SaveAll runs.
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
        /// Asks for confirmation using the link's name. Then it saves the remaining links, ordered
        /// by id, through the same full-list path as OnSubmit, so the server copy no longer has
        /// that entry.
        /// </summary>
        private async Task OnRemove(int _Id, string _Name)
        {
            await Task.Delay(1);
            if (!await CGeneral.MsgBox(GActions.Delete, _Name))
            {
                return;
            }

            await OnSaved(JsonSerializer.Serialize<HashSet<GLink>>(gInfoLinkList.Where(P => P.Id != _Id).OrderBy(P => P.Id).ToHashSet()), GApiType.InfoAll, string.Empty);
        }

        /// <summary>
        /// Returns the form to add mode with empty fields. The table and the server data are
        /// unchanged.
        /// </summary>
        private async Task OnCancel()
        {
            await Task.Delay(1);
            gInfoLink.Id = 0;
            gInfoLink.Name = string.Empty;
            gInfoLink.Link = string.Empty;
            gMessage.IsEdit = false;
            StateHasChanged();
        }

        /// <summary>
        /// Data is loaded only after the first render, when a permission check can run. Without
        /// permission the loader and the card are both hidden. Later renders do no loading.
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
                {
                    await OnFill(false);
                }
            }

            base.OnAfterRender(FirstRender);
        }

        /// <summary>
        /// Fetches the info through CGeneral.GetInfo. Reload is false for the initial load and true
        /// after a save. If SetInfo is still null, the list and the form keep their values, but the
        /// flags are still reset so the page becomes usable.
        /// </summary>
        private async Task OnFill(bool Reload)
        {
            await Task.Delay(1);
            await CGeneral.GetInfo(Reload);
            if (CGeneral.SetInfo != null)
            {
                gInfoLinkList = CGeneral.SetInfo.Links;
                gInfoLink.Id = 0;
                gInfoLink.Name = string.Empty;
                gInfoLink.Link = string.Empty;
            }

            // Clearing IsEdit, IsSubmit and IsLoader and setting IsViewForm ends any save in
            // progress and shows the card in add mode.
            gMessage.IsEdit = false;
            gMessage.IsSubmit = false;
            gMessage.IsLoader = false;
            gMessage.IsViewForm = true;
            StateHasChanged();
            await Task.Delay(1);

            // Focus goes to the name field after the render, ready for a new entry.
            await CGeneral.SetFocus(InputProperty + nameof(gInfoLink.Name).ToString());
        }
    }
}
