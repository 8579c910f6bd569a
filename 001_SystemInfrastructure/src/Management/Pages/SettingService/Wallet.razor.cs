/*
 * Shows wallet records in a searchable, paged table and edits them in a form beside it, at the
 * /SettingService/Wallet route, building all markup in code with RenderTreeBuilder. Every input is
 * bound to one working record, gWallet. It holds either blank defaults or a field-by-field copy of
 * a table row. gMessage carries the shared flags: loader, form visibility, edit mode, submit lock
 * and search text. After the first render the page checks form permission and calls OnFill, which
 * reloads the list and clears the record. Submit and delete confirm through a message box, wrap
 * the record in a GData envelope and pass it to OnSaved, which sends it with CGeneral.SaveAll and,
 * on success, calls OnFill(true) again.
 */
using GEntitieLite;
using Management.Layout;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System.Text.Json;
using System.Threading.Tasks;

namespace Management.Pages.SettingService
{
    #region Form (Region)
    #region Properties
    // Maps the component declared below to the /SettingService/Wallet URL.
    [Route("/SettingService/Wallet")]
    #endregion
    #endregion

    #region Class (Public)
    public class Wallet : ComponentBase
    {
        #region Property (Private)
        /// <summary>
        /// Prefix for every input's element id: the id is this prefix plus the bound property name,
        /// e.g. "Wallets_RowNo". CGeneral.SetFocus is called with the same strings to move focus,
        /// so changing the prefix or an id here breaks every focus call in this class.
        /// </summary>
        private readonly string InputProperty = "Wallets_";
        /// <summary>
        /// Shared UI state read during rendering and written by the handlers: IsLoader, IsViewForm,
        /// IsEdit, IsSubmit and the table Search text.
        /// </summary>
        private readonly GMessage gMessage = new();
        /// <summary>
        /// The record bound to the form. Its fields are overwritten in place rather than the
        /// instance being replaced, so the EditForm model stays the same object for the page's
        /// lifetime.
        /// </summary>
        private TableWallets gWallet = new();
        /// <summary>
        /// Rows shown in the table. OnFill replaces the set, and OnSubmit scans it for duplicate
        /// row numbers.
        /// </summary>
        private HashSet<TableWallets> gWalletList = [];
        #endregion

        #region Method Render
        #region Build_RenderTree
        /// <summary>
        /// Always renders the breakpoint provider and the loading overlay, then stops if the form
        /// is not viewable. Otherwise it first normalizes the type-dependent fields of gWallet and
        /// then renders a card holding the table and the form side by side.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudBreakpointProvider>(0);
            // Forwards each screen breakpoint change to MudThemes.BreakpointChanged. BuildTable
            // reads MudThemes._BreakpointStart when sizing its action column.
            builder.AddComponentParameter(1, "OnBreakpointChanged", EventCallback.Factory.Create<Breakpoint>(this, e => MudThemes.BreakpointChanged(e)));
            builder.CloseComponent();

            builder.OpenComponent<Loading>(2);
            builder.AddComponentParameter(3, "IsVisible", gMessage.IsLoader);
            builder.AddComponentParameter(4, "IsViewForm", gMessage.IsViewForm);
            builder.CloseComponent();

            // IsViewForm is false after a failed permission check, so in that case only the
            // provider and the Loading component are rendered.
            if (!gMessage.IsViewForm) return;

            #region Clear fields the type does not use
            // This runs on every render, so changing Type in the select immediately wipes the
            // fields the new type does not use, and a saved record carries no stale values. Only
            // type 6 keeps RateType and the nine loan accounts. For example, switching from 6 to 3
            // empties all loan accounts and resets RateType to 0.
            if (gWallet.Type != 6)
            {
                gWallet.RateType = 0;
                gWallet.AccLoan = string.Empty;
                gWallet.AccLoanWage = string.Empty;
                gWallet.AccLoanWageYears = string.Empty;
                gWallet.AccLoanDueDate = string.Empty;
                gWallet.AccLoanDelayed = string.Empty;
                gWallet.AccLoanDoubtful = string.Empty;
                gWallet.AccLoanOverdue = string.Empty;
                gWallet.AccLoanEntezamiBed = string.Empty;
                gWallet.AccLoanEntezamiBes = string.Empty;
            }
            // Type 6 instead drops Award and both deposit accounts, matching the disabled Award
            // field and the hidden deposit card in BuildFormFields.
            if (gWallet.Type == 6)
            {
                gWallet.Award = 0;
                gWallet.AccDeposit = string.Empty;
                gWallet.AccDepositFee = string.Empty;
            }
            // Months and Rate survive only for types 3 and 6, the same pair that enables their
            // inputs. For example, type 1 resets both to 0.
            if (gWallet.Type != 3 && gWallet.Type != 6)
            {
                gWallet.Months = 0;
                gWallet.Rate = 0;
            }
            #endregion

            builder.OpenComponent<MudCard>(5);
            builder.AddAttribute(6, "ChildContent", new RenderFragment(card =>
            {
                card.OpenComponent<HeaderForm>(7);
                // The title is the text before the first "|" in the resource string, or the whole
                // string if it contains no "|".
                card.AddComponentParameter(8, "Title", ResourceLabel.CategoryType.Split("|")[0]);
                card.CloseComponent();

                card.OpenComponent<MudCardContent>(9);
                card.AddAttribute(10, "ChildContent", new RenderFragment(content =>
                {
                    content.OpenComponent<MudGrid>(11);
                    content.AddComponentParameter(12, "Spacing", 1);
                    content.AddAttribute(13, "ChildContent", new RenderFragment(grid =>
                    {
                        // Each half takes the full width below md and half from md up. The order
                        // classes put the table after the form on small screens and before it from
                        // md upward.
                        AddGridItem(grid, 12, 12, 6, "order-last order-sm-last order-md-first order-lg-first", BuildTable);
                        AddGridItem(grid, 12, 12, 6, "order-first order-sm-first order-md-last order-lg-last", BuildForm);
                    }));
                    content.CloseComponent();
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }
        #endregion
        #region Build_Table
        /// <summary>
        /// Builds a read-only MudTable over gWalletList. Rows pass through OnFilterFunc, which
        /// reads the search text typed into the toolbar field.
        /// </summary>
        private void BuildTable(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudTable<TableWallets>>(0);
            builder.AddComponentParameter(1, "Items", gWalletList);
            builder.AddComponentParameter(2, "Loading", MudThemes.Table_Loading);
            builder.AddComponentParameter(3, "LoadingProgressColor", Color.Inherit);
            builder.AddComponentParameter(4, "FixedHeader", true);
            builder.AddComponentParameter(5, "Breakpoint", Breakpoint.Xs);
            builder.AddComponentParameter(6, "Dense", MudThemes._Dense);
            builder.AddComponentParameter(7, "Hover", true);
            builder.AddComponentParameter(8, "ReadOnly", true);
            builder.AddComponentParameter(9, "CanCancelEdit", true);
            builder.AddComponentParameter(10, "SortLabel", ResourceLabel.Sort);
            // Called once per row on each render of the table. A false result hides that row.
            builder.AddComponentParameter(11, "Filter", new Func<TableWallets, bool>(OnFilterFunc));
            builder.AddAttribute(12, "ToolBarContent", new RenderFragment(toolBar =>
            {
                toolBar.OpenComponent<MudTextField<string>>(13);
                toolBar.AddComponentParameter(14, "Label", ResourceLabel.SearchDot);
                toolBar.AddComponentParameter(15, "Immediate", true);
                toolBar.AddComponentParameter(16, "Variant", MudThemes._Variant);
                toolBar.AddComponentParameter(17, "Margin", MudThemes._Margin);
                toolBar.AddComponentParameter(18, "Adornment", Adornment.End);
                toolBar.AddComponentParameter(19, "AdornmentIcon", Icons.Material.Filled.Search);
                toolBar.AddComponentParameter(20, "IconSize", MudThemes._Size);
                toolBar.AddComponentParameter(21, "Value", gMessage.Search);
                // Immediate makes every keystroke update gMessage.Search, so the filter reapplies
                // as the user types.
                toolBar.AddComponentParameter(22, "ValueChanged", EventCallback.Factory.Create<string>(this, value => gMessage.Search = value));
                toolBar.CloseComponent();
            }));
            // Rendered once per row. The first cell holds the edit and delete buttons; the second
            // holds a chip with the row number and display state, plus the title, type name and
            // name.
            builder.AddAttribute(23, "RowTemplate", new RenderFragment<TableWallets>(context => row =>
            {
                row.OpenComponent<MudTh>(24);
                // Lets the action column take its natural width at the Xs breakpoint and fixes it
                // at 110px otherwise.
                row.AddComponentParameter(25, "Style", MudThemes._BreakpointStart == Breakpoint.Xs ? "" : "width:110px;");
                row.AddAttribute(26, "ChildContent", new RenderFragment(cell =>
                {
                    cell.OpenElement(27, "div");
                    cell.AddAttribute(28, "class", "d-flex justify-center");
                    cell.AddAttribute(29, "style", "width:100%;");

                    cell.OpenComponent<MudTooltip>(30);
                    cell.AddComponentParameter(31, "Text", ResourceBottom.Edit);
                    cell.AddComponentParameter(32, "Color", Color.Warning);
                    cell.AddAttribute(33, "ChildContent", new RenderFragment(tooltip =>
                    {
                        tooltip.OpenComponent<MudIconButton>(34);
                        tooltip.AddComponentParameter(35, "Color", Color.Warning);
                        tooltip.AddComponentParameter(36, "Size", MudThemes._Size);
                        tooltip.AddComponentParameter(37, "Icon", Icons.Material.Filled.Edit);
                        // Editing copies this row into gWallet and switches the form to update
                        // mode; the table row itself is not bound to the form.
                        tooltip.AddComponentParameter(38, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnRowEdit(context)));
                        tooltip.CloseComponent();
                    }));
                    cell.CloseComponent();

                    cell.OpenComponent<MudTooltip>(39);
                    cell.AddComponentParameter(40, "Text", ResourceBottom.Delete);
                    cell.AddComponentParameter(41, "Color", Color.Error);
                    cell.AddAttribute(42, "ChildContent", new RenderFragment(tooltip =>
                    {
                        tooltip.OpenComponent<MudIconButton>(43);
                        tooltip.AddComponentParameter(44, "Color", Color.Error);
                        tooltip.AddComponentParameter(45, "Size", MudThemes._Size);
                        tooltip.AddComponentParameter(46, "Icon", Icons.Material.Filled.Delete);
                        // Deletion asks for confirmation first and sends this row, not the form
                        // record.
                        tooltip.AddComponentParameter(47, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnRemove(context)));
                        tooltip.CloseComponent();
                    }));
                    cell.CloseComponent();

                    cell.CloseElement();
                }));
                row.CloseComponent();

                row.OpenComponent<MudTd>(48);
                row.AddAttribute(49, "ChildContent", new RenderFragment(cell =>
                {
                    cell.OpenComponent<MudStack>(50);
                    cell.AddComponentParameter(51, "Row", true);
                    cell.AddComponentParameter(52, "Spacing", 1);
                    cell.AddAttribute(53, "ChildContent", new RenderFragment(stack =>
                    {
                        stack.OpenComponent<MudChip<string>>(54);
                        // A check icon in success color marks rows with IsDisplay true; a close
                        // icon in error color marks hidden rows.
                        stack.AddComponentParameter(55, "Icon", context.IsDisplay ? Icons.Material.Filled.Check : Icons.Material.Filled.Close);
                        stack.AddComponentParameter(56, "IconColor", context.IsDisplay ? Color.Success : Color.Error);
                        stack.AddComponentParameter(57, "Size", MudThemes._Size);
                        stack.AddComponentParameter(58, "Label", true);
                        stack.AddComponentParameter(59, "Color", Color.Inherit);
                        stack.AddAttribute(60, "ChildContent", new RenderFragment(chip => chip.AddContent(61, context.RowNo)));
                        stack.CloseComponent();

                        stack.OpenComponent<MudText>(62);
                        stack.AddComponentParameter(63, "Typo", Typo.body2);
                        stack.AddAttribute(64, "ChildContent", new RenderFragment(text =>
                        {
                            text.AddContent(65, context.Title);
                            text.AddMarkupContent(66, "<br>");
                            // Looks up the type label by key in Category.AccountType(). First
                            // throws InvalidOperationException if a row's Type has no entry there.
                            text.AddContent(67, Category.AccountType().First(P => P.Key == context.Type).Value);
                            text.AddContent(68, "  -  ");
                            text.AddContent(69, context.Name);
                        }));
                        stack.CloseComponent();
                    }));
                    cell.CloseComponent();
                }));
                row.CloseComponent();
            }));
            // Shown when the list is empty or the search filter leaves no rows.
            builder.AddAttribute(70, "NoRecordsContent", new RenderFragment(noRecords => noRecords.AddContent(71, ResourceMessage.AlertGrid)));
            builder.AddAttribute(72, "PagerContent", new RenderFragment(pager =>
            {
                pager.OpenComponent<MudTablePager>(73);
                pager.AddComponentParameter(74, "HorizontalAlignment", HorizontalAlignment.Left);
                pager.AddComponentParameter(75, "PageSizeOptions", MudThemes.TablePage_Size);
                // The empty string passes no rows-per-page caption to the pager.
                pager.AddComponentParameter(76, "RowsPerPageString", "");
                pager.AddComponentParameter(77, "InfoFormat", MudThemes.TablePage_InfoFormat);
                pager.CloseComponent();
            }));
            builder.CloseComponent();
        }
        #endregion
        #region Build_Form
        /// <summary>
        /// Wraps the fields in an EditForm whose model is gWallet. Because it uses OnSubmit rather
        /// than OnValidSubmit, Blazor calls the handler without validating first, and OnSubmit runs
        /// its own checks.
        /// </summary>
        private void BuildForm(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudPaper>(0);
            builder.AddComponentParameter(1, "Elevation", 0);
            builder.AddComponentParameter(2, "Outlined", true);
            builder.AddComponentParameter(3, "Class", "pa-2");
            builder.AddAttribute(4, "ChildContent", new RenderFragment(paper =>
            {
                paper.OpenComponent<EditForm>(5);
                paper.AddComponentParameter(6, "Model", gWallet);
                // The submit button and the Enter key both arrive here. The EditContext argument
                // is not used by OnSubmit.
                paper.AddComponentParameter(7, "OnSubmit", EventCallback.Factory.Create<EditContext>(this, OnSubmit));
                paper.AddComponentParameter(8, "novalidate", true);
                paper.AddComponentParameter(9, "autocomplete", "off");
                paper.AddAttribute(10, "ChildContent", new RenderFragment<EditContext>(context => form =>
                {
                    // Attaches the data-annotation rules of TableWallets to the form's
                    // EditContext.
                    form.OpenComponent<DataAnnotationsValidator>(11);
                    form.CloseComponent();

                    form.OpenComponent<MudGrid>(12);
                    form.AddComponentParameter(13, "Spacing", 1);
                    form.AddAttribute(14, "ChildContent", new RenderFragment(BuildFormFields));
                    form.CloseComponent();
                }));
                paper.CloseComponent();
            }));
            builder.CloseComponent();
        }
        #endregion
        #region Build_FormFields
        /// <summary>
        /// Every input pairs Value with a ValueChanged lambda that writes straight into gWallet.
        /// The Disabled conditions and the two coding cards follow Type, using the same rules that
        /// BuildRenderTree uses to clear fields.
        /// </summary>
        private void BuildFormFields(RenderTreeBuilder grid)
        {
            // The row number input allows three digits. OnSubmit rejects 0, values above 999 and
            // numbers already used by another record.
            AddGridItem(grid, 12, 6, 0, null, item =>
            {
                item.OpenComponent<MudNumericField<int>>(0);
                item.AddComponentParameter(1, "id", InputProperty + nameof(gWallet.RowNo));
                item.AddComponentParameter(2, "Label", ResourceLabel.Id);
                item.AddComponentParameter(3, "AutoFocus", true);
                item.AddComponentParameter(4, "Required", true);
                item.AddComponentParameter(5, "RequiredError", string.Empty);
                item.AddComponentParameter(6, "MaxLength", 3);
                item.AddComponentParameter(7, "HideSpinButtons", true);
                item.AddComponentParameter(8, "Variant", MudThemes._Variant);
                item.AddComponentParameter(9, "Margin", MudThemes._Margin);
                item.AddComponentParameter(10, "FullWidth", true);
                item.AddComponentParameter(11, "Class", "direction-ltr");
                item.AddComponentParameter(12, "Value", gWallet.RowNo);
                item.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<int>(this, value => gWallet.RowNo = value));
                item.CloseComponent();
            });

            // Options come from Category.AccountType(), keyed by type number. Choosing a type
            // re-renders the form, which clears and disables the fields that type does not use.
            AddGridItem(grid, 12, 6, 0, null, item =>
            {
                item.OpenComponent<MudSelect<int>>(0);
                item.AddComponentParameter(1, "id", InputProperty + nameof(gWallet.Type));
                item.AddComponentParameter(2, "Label", ResourceLabel.Type);
                item.AddComponentParameter(3, "Variant", MudThemes._Variant);
                item.AddComponentParameter(4, "Margin", MudThemes._Margin);
                item.AddComponentParameter(5, "FullWidth", true);
                item.AddComponentParameter(6, "Value", gWallet.Type);
                item.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<int>(this, value => gWallet.Type = value));
                item.AddAttribute(8, "ChildContent", new RenderFragment(select => AddSelectItems(select, Category.AccountType())));
                item.CloseComponent();
            });

            // OnSubmit refuses an empty title and trims it before saving.
            AddGridItem(grid, 12, 6, 0, null, item =>
            {
                item.OpenComponent<MudTextField<string>>(0);
                item.AddComponentParameter(1, "id", InputProperty + nameof(gWallet.Title));
                item.AddComponentParameter(2, "Label", ResourceLabel.Title);
                item.AddComponentParameter(3, "AutoFocus", true);
                item.AddComponentParameter(4, "Required", true);
                item.AddComponentParameter(5, "RequiredError", string.Empty);
                item.AddComponentParameter(6, "MaxLength", 100);
                item.AddComponentParameter(7, "Variant", MudThemes._Variant);
                item.AddComponentParameter(8, "Margin", MudThemes._Margin);
                item.AddComponentParameter(9, "FullWidth", true);
                item.AddComponentParameter(10, "Value", gWallet.Title);
                item.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<string>(this, value => gWallet.Title = value));
                item.CloseComponent();
            });

            AddGridItem(grid, 12, 6, 0, null, item =>
            {
                item.OpenComponent<MudTextField<string>>(0);
                item.AddComponentParameter(1, "id", InputProperty + nameof(gWallet.Name));
                // Uses only the part of the label before the first "|".
                item.AddComponentParameter(2, "Label", ResourceLabel.Name.Split("|")[0]);
                item.AddComponentParameter(3, "Required", true);
                item.AddComponentParameter(4, "RequiredError", string.Empty);
                item.AddComponentParameter(5, "MaxLength", 100);
                item.AddComponentParameter(6, "Variant", MudThemes._Variant);
                item.AddComponentParameter(7, "Margin", MudThemes._Margin);
                item.AddComponentParameter(8, "FullWidth", true);
                item.AddComponentParameter(9, "Value", gWallet.Name);
                item.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<string>(this, value => gWallet.Name = value));
                item.CloseComponent();
            });

            // Enabled only for type 6; the options come from Category.RateType().
            AddGridItem(grid, 6, 3, 0, null, item =>
            {
                item.OpenComponent<MudSelect<int>>(0);
                item.AddComponentParameter(1, "id", InputProperty + nameof(gWallet.RateType));
                item.AddComponentParameter(2, "Label", ResourceLabel.RateType);
                item.AddComponentParameter(3, "Variant", MudThemes._Variant);
                item.AddComponentParameter(4, "Margin", MudThemes._Margin);
                item.AddComponentParameter(5, "FullWidth", true);
                item.AddComponentParameter(6, "Disabled", !(gWallet.Type == 6));
                item.AddComponentParameter(7, "Value", gWallet.RateType);
                item.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<int>(this, value => gWallet.RateType = value));
                item.AddAttribute(9, "ChildContent", new RenderFragment(select => AddSelectItems(select, Category.RateType())));
                item.CloseComponent();
            });

            // Float rate, enabled only for types 3 and 6. Other types reset it to 0 on render.
            AddGridItem(grid, 6, 3, 0, null, item =>
            {
                item.OpenComponent<MudNumericField<float>>(0);
                item.AddComponentParameter(1, "id", InputProperty + nameof(gWallet.Rate));
                item.AddComponentParameter(2, "Label", ResourceLabel.Rate);
                item.AddComponentParameter(3, "MaxLength", 4);
                item.AddComponentParameter(4, "HideSpinButtons", true);
                item.AddComponentParameter(5, "Variant", MudThemes._Variant);
                item.AddComponentParameter(6, "Margin", MudThemes._Margin);
                item.AddComponentParameter(7, "FullWidth", true);
                item.AddComponentParameter(8, "Disabled", !(gWallet.Type == 3 || gWallet.Type == 6));
                item.AddComponentParameter(9, "Class", "direction-ltr");
                item.AddComponentParameter(10, "Value", gWallet.Rate);
                item.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<float>(this, value => gWallet.Rate = value));
                item.CloseComponent();
            });

            // Month count, enabled under the same type 3 or 6 rule as Rate.
            AddGridItem(grid, 6, 3, 0, null, item =>
            {
                item.OpenComponent<MudNumericField<int>>(0);
                item.AddComponentParameter(1, "id", InputProperty + nameof(gWallet.Months));
                item.AddComponentParameter(2, "Label", ResourceLabel.Month);
                item.AddComponentParameter(3, "MaxLength", 3);
                item.AddComponentParameter(4, "HideSpinButtons", true);
                item.AddComponentParameter(5, "Variant", MudThemes._Variant);
                item.AddComponentParameter(6, "Margin", MudThemes._Margin);
                item.AddComponentParameter(7, "FullWidth", true);
                item.AddComponentParameter(8, "Disabled", !(gWallet.Type == 3 || gWallet.Type == 6));
                item.AddComponentParameter(9, "Class", "direction-ltr");
                item.AddComponentParameter(10, "Value", gWallet.Months);
                item.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<int>(this, value => gWallet.Months = value));
                item.CloseComponent();
            });

            // The format string is "N" plus the configured currency decimals. For example, a
            // setting of 2 gives "N2", so 1234.5 shows as 1,234.50. The field is disabled only for
            // type 6.
            AddGridItem(grid, 6, 3, 0, null, item =>
            {
                item.OpenComponent<MudNumericField<decimal>>(0);
                item.AddComponentParameter(1, "id", InputProperty + nameof(gWallet.Award));
                item.AddComponentParameter(2, "Label", ResourceLabel.Award);
                item.AddComponentParameter(3, "Format", "N" + GGeneral.DefaultCurrencyFormat.ToString());
                item.AddComponentParameter(4, "MaxLength", 12);
                item.AddComponentParameter(5, "Immediate", true);
                item.AddComponentParameter(6, "HideSpinButtons", true);
                item.AddComponentParameter(7, "Margin", MudThemes._Margin);
                item.AddComponentParameter(8, "Variant", MudThemes._Variant);
                item.AddComponentParameter(9, "FullWidth", true);
                item.AddComponentParameter(10, "Disabled", gWallet.Type == 6);
                item.AddComponentParameter(11, "Class", "direction-ltr");
                item.AddComponentParameter(12, "Value", gWallet.Award);
                item.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => gWallet.Award = value));
                item.CloseComponent();
            });

            #region Deposit Coding
            // Every type except 6 gets the deposit coding card.
            if (gWallet.Type != 6)
            {
                AddCodingCard(grid, fields =>
                {
                    // A maxLength of 0 means no MaxLength parameter is passed, so the deposit
                    // account length is not capped here.
                    AddAccountField(fields, 12, 6, nameof(gWallet.AccDeposit), ResourceLabel_Acc.Deposit, 0, false, gWallet.AccDeposit, value => gWallet.AccDeposit = value);
                    // The deposit fee account is editable only for type 3. For example, type 1
                    // shows it disabled but still renders its value.
                    AddAccountField(fields, 12, 6, nameof(gWallet.AccDepositFee), ResourceLabel_Acc.DepositFee, 0, !(gWallet.Type == 3), gWallet.AccDepositFee, value => gWallet.AccDepositFee = value);
                });
            }
            #endregion

            #region Loan Coding
            // Type 6 gets the loan coding card instead: nine account fields, each capped at 20
            // characters.
            if (gWallet.Type == 6)
            {
                AddCodingCard(grid, fields =>
                {
                    AddAccountField(fields, 12, 4, nameof(gWallet.AccLoan), ResourceLabel_Acc.Loan, 20, false, gWallet.AccLoan, value => gWallet.AccLoan = value);
                    AddAccountField(fields, 6, 4, nameof(gWallet.AccLoanWage), ResourceLabel_Acc.LoanWage, 20, false, gWallet.AccLoanWage, value => gWallet.AccLoanWage = value);
                    AddAccountField(fields, 6, 4, nameof(gWallet.AccLoanWageYears), ResourceLabel_Acc.LoanWageYears, 20, false, gWallet.AccLoanWageYears, value => gWallet.AccLoanWageYears = value);
                    AddAccountField(fields, 6, 4, nameof(gWallet.AccLoanDueDate), ResourceLabel_Acc.LoanDueDate, 20, false, gWallet.AccLoanDueDate, value => gWallet.AccLoanDueDate = value);
                    AddAccountField(fields, 6, 4, nameof(gWallet.AccLoanDelayed), ResourceLabel_Acc.LoanDelayed, 20, false, gWallet.AccLoanDelayed, value => gWallet.AccLoanDelayed = value);
                    AddAccountField(fields, 6, 4, nameof(gWallet.AccLoanDoubtful), ResourceLabel_Acc.LoanDoubtful, 20, false, gWallet.AccLoanDoubtful, value => gWallet.AccLoanDoubtful = value);
                    AddAccountField(fields, 6, 4, nameof(gWallet.AccLoanOverdue), ResourceLabel_Acc.LoanOverdue, 20, false, gWallet.AccLoanOverdue, value => gWallet.AccLoanOverdue = value);
                    AddAccountField(fields, 6, 4, nameof(gWallet.AccLoanEntezamiBed), ResourceLabel_Acc.LoanEntezamiBed, 20, false, gWallet.AccLoanEntezamiBed, value => gWallet.AccLoanEntezamiBed = value);
                    AddAccountField(fields, 6, 4, nameof(gWallet.AccLoanEntezamiBes), ResourceLabel_Acc.LoanEntezamiBes, 20, false, gWallet.AccLoanEntezamiBes, value => gWallet.AccLoanEntezamiBes = value);
                });
            }
            #endregion

            // The label is the text before "|" when the switch is on and the text after it when
            // off. The resource must therefore contain a "|", or index 1 throws.
            AddGridItem(grid, 12, 0, 0, null, item =>
            {
                item.OpenComponent<MudSwitch<bool>>(0);
                item.AddComponentParameter(1, "Label", gWallet.IsDisplay ? ResourceLabel.IsDisplay.Split("|")[0] : ResourceLabel.IsDisplay.Split("|")[1]);
                item.AddComponentParameter(2, "ThumbIcon", gWallet.IsDisplay ? Icons.Material.Filled.Check : Icons.Material.Filled.Close);
                item.AddComponentParameter(3, "ThumbIconColor", gWallet.IsDisplay ? Color.Success : Color.Error);
                item.AddComponentParameter(4, "Value", gWallet.IsDisplay);
                item.AddComponentParameter(5, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => gWallet.IsDisplay = value));
                item.CloseComponent();
            });

            AddGridItem(grid, 12, 0, 0, null, item =>
            {
                item.OpenComponent<MudDivider>(0);
                item.CloseComponent();
            });

            // The submit button and the cancel icon share one centered full-width row.
            AddGridItem(grid, 12, 0, 0, "d-flex justify-center flex-grow-1 gap-4 pt-3", item =>
            {
                item.OpenComponent<MudButton>(0);
                item.AddComponentParameter(1, "ButtonType", ButtonType.Submit);
                item.AddComponentParameter(2, "Variant", MudThemes._VariantButton);
                // The Edit icon appears when a row was loaded for editing; otherwise the Save icon
                // is shown.
                item.AddComponentParameter(3, "StartIcon", gMessage.IsEdit ? Icons.Material.Filled.Edit : Icons.Material.Filled.Save);
                item.AddComponentParameter(4, "Color", Color.Primary);
                // Disabled while IsSubmit is set, from the start of confirmation until the save
                // fails or OnFill resets it.
                item.AddComponentParameter(5, "Disabled", gMessage.IsSubmit);
                item.AddComponentParameter(6, "FullWidth", true);
                item.AddAttribute(7, "ChildContent", new RenderFragment(button => button.AddContent(8, ResourceBottom.Ok)));
                item.CloseComponent();

                item.OpenComponent<MudIconButton>(9);
                item.AddComponentParameter(10, "Variant", Variant.Filled);
                item.AddComponentParameter(11, "Color", Color.Warning);
                item.AddComponentParameter(12, "Icon", Icons.Material.Filled.Close);
                // Cancel calls OnFill(false), which empties the form and leaves edit mode without
                // forcing a reload in GetCategory.
                item.AddComponentParameter(13, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnFill(false)));
                item.CloseComponent();
            });
        }
        #endregion
        #region Add_GridItem
        /// <summary>
        /// Emits one MudItem with column spans per breakpoint. An sm or md of 0 and a null cssClass
        /// are simply not passed, so MudItem keeps its defaults for them.
        /// </summary>
        private void AddGridItem(RenderTreeBuilder builder, int xs, int sm, int md, string cssClass, RenderFragment content)
        {
            builder.OpenComponent<MudItem>(0);
            builder.AddComponentParameter(1, "xs", xs);
            if (sm > 0) builder.AddComponentParameter(2, "sm", sm);
            if (md > 0) builder.AddComponentParameter(3, "md", md);
            if (cssClass != null) builder.AddComponentParameter(4, "Class", cssClass);
            builder.AddAttribute(5, "ChildContent", content);
            builder.CloseComponent();
        }
        #endregion
        #region Add_SelectItems
        /// <summary>
        /// Adds one MudSelectItem per dictionary entry, with the key as the selected int value and
        /// the string as its text, in the dictionary's enumeration order.
        /// </summary>
        private static void AddSelectItems(RenderTreeBuilder builder, Dictionary<int, string> items)
        {
            foreach (var item in items)
            {
                builder.OpenComponent<MudSelectItem<int>>(0);
                builder.AddComponentParameter(1, "Value", item.Key);
                builder.AddAttribute(2, "ChildContent", new RenderFragment(option => option.AddContent(3, item.Value)));
                builder.CloseComponent();
            }
        }
        #endregion
        #region Add_CodingCard
        /// <summary>
        /// Places a full-width outlined card in the grid. The card shows the coding title in its
        /// content area and renders the supplied field fragment inside a nested grid in its actions
        /// area.
        /// </summary>
        private void AddCodingCard(RenderTreeBuilder builder, RenderFragment fields)
        {
            AddGridItem(builder, 12, 0, 0, null, item =>
            {
                item.OpenComponent<MudCard>(0);
                item.AddComponentParameter(1, "Outlined", true);
                item.AddAttribute(2, "ChildContent", new RenderFragment(card =>
                {
                    card.OpenComponent<MudCardContent>(3);
                    card.AddComponentParameter(4, "Class", "pa-2");
                    card.AddAttribute(5, "ChildContent", new RenderFragment(content =>
                    {
                        content.OpenComponent<MudText>(6);
                        content.AddAttribute(7, "ChildContent", new RenderFragment(text => text.AddContent(8, ResourceLabel_Acc.CodingTitle)));
                        content.CloseComponent();
                    }));
                    card.CloseComponent();

                    card.OpenComponent<MudCardActions>(9);
                    card.AddComponentParameter(10, "Class", "pa-1");
                    card.AddAttribute(11, "ChildContent", new RenderFragment(actions =>
                    {
                        actions.OpenComponent<MudGrid>(12);
                        actions.AddComponentParameter(13, "Spacing", 1);
                        actions.AddAttribute(14, "ChildContent", fields);
                        actions.CloseComponent();
                    }));
                    card.CloseComponent();
                }));
                item.CloseComponent();
            });
        }
        #endregion
        #region Add_AccountField
        /// <summary>
        /// Renders one account-code input that writes back through setValue. Its id is the prefix
        /// plus the property name, so focus calls can reach it, and a maxLength of 0 omits the
        /// MaxLength parameter entirely.
        /// </summary>
        private void AddAccountField(RenderTreeBuilder builder, int xs, int sm, string property, string label, int maxLength, bool disabled, string value, Action<string> setValue)
        {
            AddGridItem(builder, xs, sm, 0, null, item =>
            {
                item.OpenComponent<MudNumericField<string>>(0);
                item.AddComponentParameter(1, "id", InputProperty + property);
                item.AddComponentParameter(2, "Label", label);
                if (maxLength > 0) item.AddComponentParameter(3, "MaxLength", maxLength);
                item.AddComponentParameter(4, "HideSpinButtons", true);
                item.AddComponentParameter(5, "Margin", MudThemes._Margin);
                item.AddComponentParameter(6, "Variant", MudThemes._Variant);
                item.AddComponentParameter(7, "FullWidth", true);
                item.AddComponentParameter(8, "Disabled", disabled);
                item.AddComponentParameter(9, "Class", "direction-ltr");
                item.AddComponentParameter(10, "Value", value);
                item.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
                item.CloseComponent();
            });
        }
        #endregion
        #endregion

        #region Method Loader
        #region Method (Private)
        #region On_Filter (Func general)
        /// <summary>
        /// Adapts OnFilters to the table's single-argument Filter signature, reading the current
        /// search text on each call.
        /// </summary>
        private bool OnFilterFunc(TableWallets element) => OnFilters(element, gMessage.Search);
        #endregion
        #region On_Filters (Search the user's written text in the table)
        /// <summary>
        /// Keeps every row when the search is blank or whitespace. Otherwise it keeps a row when
        /// the text appears in Name, Title or the row number's digits, using case-sensitive ordinal
        /// Contains. For example, "12" matches RowNo 112.
        /// </summary>
        private bool OnFilters(TableWallets element, string searchString)
        {
            // if string empty
            if (string.IsNullOrWhiteSpace(searchString)) return true;

            // is found in name, title or row number ?
            if (element.Name.Contains(searchString)) return true;
            if (element.Title.Contains(searchString)) return true;
            if (element.RowNo.ToString().Contains(searchString)) return true;

            // else not found
            return false;
        }
        #endregion
        #region On_RowEdit
        /// <summary>
        /// Copies each field of the chosen row into gWallet instead of assigning the row itself.
        /// Form edits therefore never touch the table's object, and a cancelled edit leaves the
        /// list unchanged.
        /// </summary>
        private async Task OnRowEdit(TableWallets _Category)
        {
            await Task.Delay(1);

            // Switches the submit icon to Edit and makes OnSubmit send GActions.Update.
            gMessage.IsEdit = true;
            // Keeping the Id lets the duplicate check skip this record and tells the update which
            // record to change.
            gWallet.Id = _Category.Id;
            gWallet.RowNo = _Category.RowNo;
            gWallet.Title = _Category.Title;
            gWallet.Name = _Category.Name;
            gWallet.Type = _Category.Type;
            gWallet.Months = _Category.Months;
            gWallet.RateType = _Category.RateType;
            gWallet.Rate = _Category.Rate;
            gWallet.Award = _Category.Award;
            gWallet.AccDeposit = _Category.AccDeposit;
            gWallet.AccDepositFee = _Category.AccDepositFee;
            gWallet.AccLoan = _Category.AccLoan;
            gWallet.AccLoanWage = _Category.AccLoanWage;
            gWallet.AccLoanWageYears = _Category.AccLoanWageYears;
            gWallet.AccLoanDueDate = _Category.AccLoanDueDate;
            gWallet.AccLoanDelayed = _Category.AccLoanDelayed;
            gWallet.AccLoanDoubtful = _Category.AccLoanDoubtful;
            gWallet.AccLoanOverdue = _Category.AccLoanOverdue;
            gWallet.AccLoanEntezamiBed = _Category.AccLoanEntezamiBed;
            gWallet.AccLoanEntezamiBes = _Category.AccLoanEntezamiBes;
            gWallet.IsDisplay = _Category.IsDisplay;

            // Re-renders so the copied values and the type-dependent fields appear before focus
            // moves.
            StateHasChanged();

            // Moves focus to the element with id "Wallets_Title".
            await CGeneral.SetFocus(InputProperty + nameof(gWallet.Title));
        }
        #endregion
        #region On_Submit
        /// <summary>
        /// Runs the checks in order and stops at the first failure by focusing the offending field,
        /// sometimes with a warning snackbar. It then trims the text, locks submission, asks for
        /// confirmation and hands the serialized record to OnSaved.
        /// </summary>
        private async Task OnSubmit()
        {
            await Task.Delay(1);

            // Ignores repeat submits while a confirmation or save is already in progress.
            if (gMessage.IsSubmit) return;

            // RowNo 0 is the blank value OnFill sets, so an unfilled row number only gets focus,
            // without a message.
            if (gWallet.RowNo == 0)
            {
                await CGeneral.SetFocus(InputProperty + nameof(gWallet.RowNo));
                return;
            }
            // The message template has "@@" replaced with the limit 999 and "##" with the field
            // label. For example, 1000 is rejected here.
            if (gWallet.RowNo > 999)
            {
                CGeneral.OnSnackbar(ResourceMessage.AlertNumberFieldLen.Replace("@@", "999").Replace("##", ResourceLabel.Id), Severity.Warning);
                await CGeneral.SetFocus(InputProperty + nameof(gWallet.RowNo));
                return;
            }
            // Type 0 is the value OnFill sets, so it means no type was chosen.
            if (gWallet.Type == 0)
            {
                CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.Type), Severity.Warning);
                await CGeneral.SetFocus(InputProperty + nameof(gWallet.Type));
                return;
            }
            // An empty title only gets focus; there is no snackbar.
            if (gWallet.Title.Length == 0)
            {
                await CGeneral.SetFocus(InputProperty + nameof(gWallet.Title));
                return;
            }
            if (gWallet.Name.Length == 0)
            {
                await CGeneral.SetFocus(InputProperty + nameof(gWallet.Name));
                return;
            }
            // Rejects a row number held by any other record. A new record has Id 0, so it is
            // compared against every existing row. For example, editing Id 5 with RowNo 12 fails
            // if Id 7 also has 12, but Id 5's own entry is ignored.
            if (gWalletList.Any(P => P.Id != gWallet.Id && P.RowNo == gWallet.RowNo))
            {
                CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Id), Severity.Warning);
                await CGeneral.SetFocus(InputProperty + nameof(gWallet.RowNo));
                return;
            }

            // Trimming happens after the checks and just before serialization, so the stored title
            // and name carry no outer spaces.
            gWallet.Title = gWallet.Title.Trim();
            gWallet.Name = gWallet.Name.Trim();

            // Locking and re-rendering before the dialog disables the OK button while the user
            // confirms.
            gMessage.IsSubmit = true;
            StateHasChanged();

            // The confirmation names the pending action, Update or Insert. Declining clears the
            // lock and leaves the form as it was.
            if (!await CGeneral.MsgBox(gMessage.IsEdit ? GActions.Update : GActions.Insert))
            {
                gMessage.IsSubmit = false;
                StateHasChanged();

                return;
            }

            // The record is serialized to JSON and stored as a string inside the GData envelope,
            // which is then serialized again, so Data travels as nested JSON text. The empty
            // string is passed as the success argument of SaveAll.
            await OnSaved(JsonSerializer.Serialize(new GData
            {
                Actions = !gMessage.IsEdit ? GActions.Insert : GActions.Update,
                Data = JsonSerializer.Serialize(gWallet)
            }), GApiType.Wallet, string.Empty);
        }
        #endregion
        #region On_Remove (Click on Remove Icon)
        /// <summary>
        /// Confirms using the row's name and sends that row under GActions.Delete. On success
        /// OnSaved refreshes the list and also clears any record in the form.
        /// </summary>
        private async Task OnRemove(TableWallets _Category)
        {
            await Task.Delay(1);

            if (!await CGeneral.MsgBox(GActions.Delete, _Category.Name)) return;

            await OnSaved(JsonSerializer.Serialize(new GData
            {
                Actions = GActions.Delete,
                Data = JsonSerializer.Serialize(_Category)
            }), GApiType.Wallet, string.Empty);
        }
        #endregion
        #region On_Saved
        /// <summary>
        /// Shows the loader and locks submission, sends the payload through CGeneral.SaveAll, and
        /// branches on its result. A failure unlocks and keeps the form contents; a success reloads
        /// everything through OnFill(true).
        /// </summary>
        private async Task OnSaved(string obj, GApiType apiType, string Success)
        {
            await Task.Delay(1);

            gMessage.IsLoader = true;
            gMessage.IsSubmit = true;
            // Rendering here shows the overlay and the disabled button before the save call
            // starts.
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

            // Passes true so GetCategory reloads, and the table then shows the saved change with
            // the form reset.
            await OnFill(true);
        }
        #endregion
        #endregion

        #region Method (Protected)
        #region On_AfterRenderAsync
        /// <summary>
        /// Work happens only on the first render. With form permission the page loads through
        /// OnFill(false); without it the loader is hidden and the form is not shown.
        /// </summary>
        protected async override Task OnAfterRenderAsync(bool FirstRender)
        {
            await Task.Delay(1);

            if (FirstRender)
            {
                #region Get User Form Permission
                if (await CGeneral.UserFormPermission())
                {
                    await OnFill(false);
                }
                else
                {
                    gMessage.IsLoader = false;
                    // With IsViewForm false, BuildRenderTree stops after the Loading component, so
                    // no table or form is drawn.
                    gMessage.IsViewForm = false;
                    StateHasChanged();
                }
                #endregion
            }

            base.OnAfterRender(FirstRender);
        }
        #endregion
        #endregion
        #endregion

        #region Method Form
        #region Method (Private)
        #region On_Fill
        /// <summary>
        /// Fills the table from the category data held by CGeneral, resets gWallet to blank
        /// defaults, clears the edit, submit and loader flags, shows the form and focuses the row
        /// number. It runs after the first render, on cancel and after every successful save or
        /// delete.
        /// </summary>
        private async Task OnFill(bool Reload)
        {
            await Task.Delay(1);

            #region Get Categories
            // Reload is passed straight through: false on first load and cancel, true after a
            // save.
            await CGeneral.GetCategory(Reload);
            gWalletList.Clear();
            // When SetCategory is null the list stays empty. Otherwise visible rows come first,
            // each group sorted by ascending RowNo. For example, rows (3, shown), (1, hidden), (2,
            // shown) give the order 2, 3, 1.
            if (CGeneral.SetCategory != null)
                gWalletList = [.. CGeneral.SetCategory.Wallets.OrderByDescending(P => P.IsDisplay).ThenBy(P => P.RowNo)];
            #endregion

            #region Clear Object
            // Id 0 marks a new record for the duplicate check and for the insert path.
            gWallet.Id = 0;
            gWallet.RowNo = 0;
            gWallet.Title = string.Empty;
            gWallet.Name = string.Empty;
            // With Type 0, the next render also treats Months, Rate and the loan fields as unused
            // and keeps them cleared.
            gWallet.Type = 0;
            gWallet.Months = 0;
            gWallet.RateType = 0;
            gWallet.Rate = 0;
            gWallet.Award = 0;
            gWallet.AccDeposit = string.Empty;
            gWallet.AccDepositFee = string.Empty;
            gWallet.AccLoan = string.Empty;
            gWallet.AccLoanWage = string.Empty;
            gWallet.AccLoanWageYears = string.Empty;
            gWallet.AccLoanDueDate = string.Empty;
            gWallet.AccLoanDelayed = string.Empty;
            gWallet.AccLoanDoubtful = string.Empty;
            gWallet.AccLoanOverdue = string.Empty;
            gWallet.AccLoanEntezamiBed = string.Empty;
            gWallet.AccLoanEntezamiBes = string.Empty;
            // New records start out visible.
            gWallet.IsDisplay = true;
            #endregion

            gMessage.IsEdit = false;
            gMessage.IsSubmit = false;
            gMessage.IsLoader = false;
            // Makes BuildRenderTree draw the card, in case an earlier state had hidden it.
            gMessage.IsViewForm = true;
            StateHasChanged();

            // Focus lands on the row number, the first field a new record needs.
            await CGeneral.SetFocus(InputProperty + nameof(gWallet.RowNo));
        }
        #endregion
        #endregion
        #endregion
    }
    #endregion

}
