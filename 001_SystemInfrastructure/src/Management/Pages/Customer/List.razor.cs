/*
 * Shows a customer search page as a Blazor component whose markup is built by hand in
 * BuildRenderTree: a results table of View_Customers on one side and a collapsible search form
 * bound to a CustomerSearch model on the other. After the first render, OnAfterRenderAsync checks
 * form permission and either hides the page or calls OnFill, which sets IsCustomer to true and
 * loads the first list through GetList. Submitting the form runs OnSearch, which checks and
 * normalizes the search fields and then calls GetList with the model serialized to JSON. GetList
 * posts that JSON to the customers-list API and replaces gCustomerList. The gMessage flags
 * IsLoader, IsViewForm and IsSubmit are shared by all of these methods and decide what the render
 * shows and whether a new request may start.
 */
using GEntitieLite;
using Management.Layout;
using Management.Resources;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System.Text.Json;
using static Management.Resources.ResourceBottom;

namespace Management.Pages.Customer;

/// <summary>
/// Routable page at /Customer/List. It has no .razor markup of its own: BuildRenderTree writes the
/// whole render tree, so any change to the layout has to be made in that method.
/// </summary>
[Route("/Customer/List")]
public class List : ComponentBase
{
    #region [ Properties ]
      
        /// <summary>
        /// Prefix for the HTML id of each search input, built as prefix plus the model property
        /// name. OnSearch and OnFill rebuild the same ids to pass to CGeneral.SetFocus, so the
        /// prefix and the id attributes have to stay in step.
        /// </summary>
        private string InputProperty = "CustomerList_";
        /// <summary>
        /// Page state flags. IsLoader and IsViewForm feed the Loading component, IsViewForm also
        /// decides whether the form is rendered, and IsSubmit both disables the search button and
        /// blocks GetList from starting a second request.
        /// </summary>
        private GMessage gMessage = new();
        /// <summary>
        /// Search criteria. The EditForm and the inputs bind to this object, and the whole object
        /// is serialized as the request body for the list API.
        /// </summary>
        private CustomerSearch gCustomerSearch = new();
        /// <summary>
        /// Rows shown in the table. GetList replaces the whole set only after a successful,
        /// non-empty response, so a failed call leaves the previous rows on screen.
        /// </summary>
        private HashSet<View_Customers> gCustomerList = new();

        /// <summary>
        /// Expanded state of the search panel. It starts collapsed and is kept in sync through
        /// ExpandedChanged.
        /// </summary>
        bool IsOpen;

    #endregion

    #region [ Events ]

        /// <summary>
        /// The integer passed to each Open/Add call is a fixed sequence number that Blazor uses to
        /// diff one render against the next. Each number has to stay unique and constant at its
        /// place in the code; reusing or reordering numbers can make the diff match the wrong
        /// frames.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            #region [ Loading ]

            // The Loading component is always rendered, whatever the flags. It receives both
            // IsLoader and IsViewForm, so it can react to the no-permission state as well as to an
            // active request.
            __builder.OpenComponent<Loading>(0);
            __builder.AddAttribute(1, "IsVisible", gMessage.IsLoader);
            __builder.AddAttribute(2, "IsViewForm", gMessage.IsViewForm);
            __builder.CloseComponent();

            #endregion

            // The card is only emitted when IsViewForm is true. OnFill sets it after the first
            // list load, and OnAfterRenderAsync sets it to false when the user lacks permission.
            if (gMessage.IsViewForm)
            {
                #region [ Form ]

                __builder.OpenComponent<MudCard>(3);
                __builder.AddAttribute(4, "ChildContent", (RenderFragment)(__builder2 =>
                {
                    __builder2.OpenComponent<HeaderForm>(5);
                    __builder2.AddAttribute(6, "Title", ResourceLabel_Customer.FormList);
                    __builder2.CloseComponent();

                    __builder2.AddMarkupContent(7, "\r\n        ");

                    __builder2.OpenComponent<MudCardContent>(8);
                    __builder2.AddAttribute(9, "ChildContent", (RenderFragment)(__builder3 =>
                    {
                        __builder3.OpenComponent<MudGrid>(10);
                        __builder3.AddAttribute(11, "Spacing", 1);
                        __builder3.AddAttribute(12, "ChildContent", (RenderFragment)(__builder4 =>
                        {
                            #region [ List ]

                            __builder4.OpenComponent<MudItem>(13);
                            __builder4.AddAttribute(14, "xs", 12);
                            __builder4.AddAttribute(15, "sm", 12);
                            __builder4.AddAttribute(16, "md", 6);
                            // Together with the search column's classes, this puts the search
                            // panel above the table at the xs and sm sizes and the table first
                            // from md up. Each column takes half the width from md up and the full
                            // width below it.
                            __builder4.AddAttribute(17, "Class", "order-last order-sm-last order-md-first order-lg-first");
                            __builder4.AddAttribute(18, "ChildContent", (RenderFragment)(__builder5 =>
                            {
                                // Items is the whole HashSet, and the table pages it on the client
                                // through the pager in PagerContent. ReadOnly is true, so
                                // CanCancelEdit has no editing to act on.
                                __builder5.OpenComponent<MudTable<View_Customers>>(19);
                                __builder5.AddAttribute(20, "Items", gCustomerList);
                                __builder5.AddAttribute(21, "Loading", MudThemes.Table_Loading);
                                __builder5.AddAttribute(22, "LoadingProgressColor", Color.Inherit);
                                __builder5.AddAttribute(23, "FixedHeader", true);
                                __builder5.AddAttribute(24, "Breakpoint", Breakpoint.Sm);
                                __builder5.AddAttribute(25, "Dense", MudThemes._Dense);
                                __builder5.AddAttribute(26, "Hover", true);
                                __builder5.AddAttribute(27, "ReadOnly", true);
                                __builder5.AddAttribute(28, "CanCancelEdit", true);
                                __builder5.AddAttribute(29, "SortLabel", ResourceLabel.Sort);
                                // The row template runs once per customer in the current page. Its
                                // parameter, context, is the View_Customers row, and the nested
                                // builders inside it render the cells for that row.
                                __builder5.AddAttribute(30, "RowTemplate", (RenderFragment<View_Customers>)(context => __builder6 =>
                                {
                                    #region [ Row ]

                                    // The first cell is a MudTh rather than a MudTd. It is fixed
                                    // at 50px and holds only the detail link button.
                                    __builder6.OpenComponent<MudTh>(31);
                                    __builder6.AddAttribute(32, "Style", "width:50px;");
                                    __builder6.AddAttribute(33, "ChildContent", (RenderFragment)(__builder7 =>
                                    {
                                        __builder7.OpenComponent<MudTooltip>(34);
                                        __builder7.AddAttribute(35, "Text", ResourceLabel_Customer.Detail);
                                        __builder7.AddAttribute(36, "Color", Color.Secondary);
                                        __builder7.AddAttribute(37, "ChildContent", (RenderFragment)(__builder8 =>
                                        {
                                            __builder8.OpenComponent<MudIconButton>(38);
                                            __builder8.AddAttribute(39, "Color", Color.Secondary);
                                            __builder8.AddAttribute(40, "Size", MudThemes._Size);
                                            __builder8.AddAttribute(41, "Icon", "<rect fill=\"none\" height=\"24\" width=\"24\"/><g><path d=\"M14.67,5v6.5H9.33V5H14.67z M15.67,11.5H21V5h-5.33V11.5z M14.67,19v-6.5H9.33V19H14.67z M15.67,12.5V19H21v-6.5H15.67z M8.33,12.5H3V19h5.33V12.5z M8.33,11.5V5H3v6.5H8.33z\"/></g>");
                                            // The detail link carries the customer id and
                                            // CustsPage.ListPage as route segments. The view page
                                            // can use that second segment to know it was opened
                                            // from this list.
                                            __builder8.AddAttribute(42, "Href", $"Customer/View/{context.Id}/{CustsPage.ListPage}");
                                            __builder8.CloseComponent();
                                        }));
                                        __builder7.CloseComponent();
                                    }));
                                    __builder6.CloseComponent();

                                    __builder6.AddMarkupContent(43, "\r\n                            ");

                                    __builder6.OpenComponent<MudTd>(44);
                                    __builder6.AddAttribute(45, "ChildContent", (RenderFragment)(__builder7 =>
                                    {
                                        __builder7.OpenComponent<MudStack>(46);
                                        __builder7.AddAttribute(47, "Row", true);
                                        __builder7.AddAttribute(48, "Spacing", 1);
                                        __builder7.AddAttribute(49, "ChildContent", (RenderFragment)(__builder8 =>
                                        {
                                            // The badge icon and color follow IsAlive: when the
                                            // value equals 1 the first icon and Success are used,
                                            // and any other value gives the second icon and Error.
                                            // The chip inside the badge does the same for
                                            // IsOnline, choosing Success or Warning.
                                            __builder8.OpenComponent<MudBadge>(50);
                                            __builder8.AddAttribute(51, "Origin", Origin.CenterRight);
                                            __builder8.AddAttribute(52, "Overlap", true);
                                            __builder8.AddAttribute(53, "Dot", false);
                                            __builder8.AddAttribute(54, "Bordered", false);
                                            __builder8.AddAttribute(55, "Icon", (context.IsAlive == 1 ? "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M9 16.2L4.8 12l-1.4 1.4L9 19 21 7l-1.4-1.4L9 16.2z\"/>" : "<rect fill=\"none\" height=\"24\" width=\"24\"/><g><path d=\"M8.65,5.82C9.36,4.72,10.6,4,12,4c2.21,0,4,1.79,4,4c0,1.4-0.72,2.64-1.82,3.35L8.65,5.82z M20,17.17 c-0.02-1.1-0.63-2.11-1.61-2.62c-0.54-0.28-1.13-0.54-1.77-0.76L20,17.17z M21.19,21.19L2.81,2.81L1.39,4.22l8.89,8.89 c-1.81,0.23-3.39,0.79-4.67,1.45C4.61,15.07,4,16.1,4,17.22V20h13.17l2.61,2.61L21.19,21.19z\"/></g>"));
                                            __builder8.AddAttribute(56, "Color", (context.IsAlive == 1 ? Color.Success : Color.Error));
                                            __builder8.AddAttribute(57, "ChildContent", (RenderFragment)(__builder9 =>
                                            {
                                                __builder9.OpenComponent<MudChip<string>>(58);
                                                // The offline icon markup goes through two Replace
                                                // calls before it is passed in, so the string that
                                                // reaches the chip is the literal after those
                                                // substitutions.
                                                __builder9.AddAttribute(59, "Icon", (context.IsOnline ? "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M1 9l2 2c4.97-4.97 13.03-4.97 18 0l2-2C16.93 2.93 7.08 2.93 1 9zm8 8l3 3 3-3c-1.65-1.66-4.34-1.66-6 0zm-4-4l2 2c2.76-2.76 7.24-2.76 10 0l2-2C15.14 9.14 8.87 9.14 5 13z\"/>" : "<path d=\"M24 .01c0-.01 0-.01 0 0L0 0v24h24V.01zM0 0h24v24H0V0zm0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M22.99 9C19.15 5.16 13.8 3.76 8.84 4.78l2.52 2.52c3.47-.17 6.99 1.05 9.63 3.7l2-2zm-4 4c-1.29-1.29-2.84-2.13-4.49-2.56l3.53 3.53.96-.97zM2 3.050L5.07 6.1C3.6 6.82 2.22 7.780 1 9l1.99 2c1.24-1.24 2.67-2.16 4.2-2.77l2.24 2.24C7.81 10.89 6.27 11.73 5 13v.01L6.99 15c1.36-1.36 3.14-2.04 4.92-2.06L18.98 20l1.27-1.26L3.29 1.79 2 3.05zM9 17l3 3 3-3c-1.65-1.66-4.34-1.66-6 0z\"/>".Replace("3.050L", "3.05L").Replace("7.780 1", "7.78 1")));
                                                __builder9.AddAttribute(60, "IconColor", (context.IsOnline ? Color.Success : Color.Warning));
                                                __builder9.AddAttribute(61, "Size", MudThemes._Size);
                                                __builder9.AddAttribute(62, "Label", true);
                                                __builder9.AddAttribute(63, "Color", Color.Inherit);
                                                __builder9.AddAttribute(64, "ChildContent", (RenderFragment)(__builder10 =>
                                                {
                                                    // Pads the id with leading zeros to
                                                    // CGeneral.CustomerIdLen digits through the standard
                                                    // "D" format. For example, if that length were 6, id
                                                    // 42 would show as 000042, while an id that already
                                                    // has more digits is shown in full.
                                                    __builder10.AddContent(65, context.Id.ToString($"D{CGeneral.CustomerIdLen}"));
                                                }));
                                                __builder9.CloseComponent();
                                            }));
                                            __builder8.CloseComponent();

                                            __builder8.AddMarkupContent(66, "\r\n                                    ");

                                            __builder8.OpenComponent<MudText>(67);
                                            __builder8.AddAttribute(68, "Typo", Typo.body2);
                                            __builder8.AddAttribute(69, "ChildContent", (RenderFragment)(__builder9 =>
                                            {
                                                __builder9.AddContent(70, context.NationalNumber);
                                                __builder9.AddMarkupContent(71, "\r\n                                        ");
                                                // Each optional part is added only when its string
                                                // is non-empty, and in that case a " - " separator
                                                // goes in front. The Length checks assume
                                                // IsNationalityName, IsSexName, FatherName,
                                                // BRDateView and Mobile are never null, because a
                                                // null value would throw during render.
                                                __builder9.AddContent(72, (context.IsNationalityName.Length > 0 ? (" - " + context.IsNationalityName) : string.Empty));
                                                __builder9.AddMarkupContent(73, "\r\n                                        <br>\r\n                                        ");

                                                // The sex name is followed by a space character, and
                                                // a separate " " is then always added before
                                                // FullName. When IsSexName is empty, the full name
                                                // therefore still begins with one space.
                                                __builder9.AddContent(74, (context.IsSexName.Length > 0 ? context.IsSexName + ' ' : string.Empty));
                                                __builder9.AddContent(75, " ");
                                                __builder9.AddContent(76, context.FullName);

                                                __builder9.AddMarkupContent(77, "\r\n                                        ");
                                                __builder9.AddContent(78, (context.FatherName.Length > 0 ? " - " + context.FatherName : string.Empty));
                                                __builder9.AddMarkupContent(79, "\r\n                                        ");
                                                __builder9.AddContent(80, (context.BRDateView.Length > 0 ? " - " + context.BRDateView : string.Empty));
                                                // The mobile number gets its own line only when it
                                                // is present. The <br> after this block is always
                                                // written, so the registration caption below starts
                                                // on a new line.
                                                if (context.Mobile.Length > 0)
                                                {
                                                    __builder9.AddMarkupContent(81, "<br>");
                                                    __builder9.AddContent(82, context.Mobile);
                                                }
                                                __builder9.AddMarkupContent(83, "<br>");

                                                // RegisterDate is treated as a number whose text
                                                // form is 8 digits, and it is shown as digits 0-4,
                                                // 4-6 and 6-8 joined by slashes, followed by " - "
                                                // and RegisterTime. For example, 12345678 is shown
                                                // as 1234/56/78. Any value whose text form is not
                                                // exactly 8 characters long skips the caption
                                                // entirely.
                                                if (context.RegisterDate.ToString().Length.Equals(8))
                                                {
                                                    __builder9.OpenComponent<MudText>(84);
                                                    __builder9.AddAttribute(85, "Typo", Typo.caption);
                                                    // The caption is forced left-to-right, so the
                                                    // slash-separated digits and the time keep their
                                                    // order even when the page direction is
                                                    // right-to-left.
                                                    __builder9.AddAttribute(86, "dir", "ltr");
                                                    __builder9.AddAttribute(87, "ChildContent", (RenderFragment)(__builder10 =>
                                                    {
                                                        __builder10.AddContent(88, (context.RegisterDate.ToString().Substring(0, 4) + '/' + context.RegisterDate.ToString().Substring(4, 2) + '/' + context.RegisterDate.ToString().Substring(6, 2)));
                                                        __builder10.AddMarkupContent(89, "\r\n                                                ");
                                                        __builder10.AddContent(90, " - ");
                                                        __builder10.AddMarkupContent(91, "\r\n                                                ");
                                                        __builder10.AddContent(92, context.RegisterTime);
                                                    }));
                                                    __builder9.CloseComponent();
                                                }
                                            }));
                                            __builder8.CloseComponent();
                                        }));
                                        __builder7.CloseComponent();
                                    }));
                                    __builder6.CloseComponent();

                                    #endregion
                                }));
                                // Shown in place of rows when gCustomerList is empty, for example
                                // before the first load completes or when the search found
                                // nothing.
                                __builder5.AddAttribute(93, "NoRecordsContent", (RenderFragment)(__builder6 =>
                                {
                                    __builder6.AddContent(94, ResourceMessage.AlertGrid);
                                }));
                                __builder5.AddAttribute(95, "PagerContent", (RenderFragment)(__builder6 =>
                                {
                                    __builder6.OpenComponent<MudTablePager>(96);
                                    __builder6.AddAttribute(97, "HorizontalAlignment", HorizontalAlignment.Center);
                                    __builder6.AddAttribute(98, "PageSizeOptions", MudThemes.TablePage_Size);
                                    // RowsPerPageString is set to an empty string, so the pager
                                    // shows no label in front of the page-size options.
                                    __builder6.AddAttribute(99, "RowsPerPageString", string.Empty);
                                    __builder6.AddAttribute(100, "InfoFormat", MudThemes.TablePage_InfoFormat);
                                    __builder6.CloseComponent();
                                }));
                                __builder5.CloseComponent();
                            }));
                            __builder4.CloseComponent();

                            #endregion

                            __builder4.AddMarkupContent(101, "\r\n                ");

                            __builder4.OpenComponent<MudItem>(102);
                            __builder4.AddAttribute(103, "xs", 12);
                            __builder4.AddAttribute(104, "sm", 12);
                            __builder4.AddAttribute(105, "md", 6);
                            __builder4.AddAttribute(106, "Class", "order-first order-sm-first order-md-last order-lg-last");
                            __builder4.AddAttribute(107, "ChildContent", (RenderFragment)(__builder5 =>
                            {
                                #region [ Search ]

                                __builder5.OpenComponent<MudExpansionPanels>(108);
                                __builder5.AddAttribute(109, "ChildContent", (RenderFragment)(__builder6 =>
                                {
                                    __builder6.OpenComponent<MudExpansionPanel>(110);
                                    // The two-way binding goes through IsOpen and ExpandedChanged,
                                    // so the panel state is a field that survives re-renders and
                                    // is not reset by them.
                                    __builder6.AddAttribute(111, "Expanded", IsOpen);
                                    __builder6.AddAttribute(112, "ExpandedChanged", EventCallback.Factory.Create<bool>(this, __value => IsOpen = __value));
                                    __builder6.AddAttribute(113, "TitleContent", (RenderFragment)(__builder7 =>
                                    {
                                        __builder7.OpenElement(114, "div");
                                        __builder7.AddAttribute(115, "class", "d-flex");

                                        __builder7.OpenComponent<MudIcon>(116);
                                        __builder7.AddAttribute(117, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>");
                                        __builder7.CloseComponent();

                                        __builder7.AddMarkupContent(118, "\r\n                                    ");

                                        __builder7.OpenComponent<MudText>(119);
                                        __builder7.AddAttribute(120, "Class", "ml-1 mr-1");
                                        __builder7.AddAttribute(121, "ChildContent", (RenderFragment)(__builder8 =>
                                        {
                                            __builder8.AddContent(122, ResourceLabel.SearchDot);
                                        }));
                                        __builder7.CloseComponent();

                                        __builder7.CloseElement();
                                    }));
                                    __builder6.AddAttribute(123, "ChildContent", (RenderFragment)(__builder7 =>
                                    {
                                        // OnSubmit fires on every submit whether or not the
                                        // data-annotation rules pass. The DataAnnotationsValidator
                                        // only shows messages, so OnSearch has to make its own
                                        // length checks before it calls the API.
                                        __builder7.OpenComponent<EditForm>(124);
                                        __builder7.AddAttribute(125, "Model", gCustomerSearch);
                                        __builder7.AddAttribute(126, "OnSubmit", EventCallback.Factory.Create<EditContext>(this, OnSearch));
                                        __builder7.AddAttribute(127, "novalidate", true);
                                        __builder7.AddAttribute(128, "autocomplete", "off");
                                        __builder7.AddAttribute(129, "ChildContent", (RenderFragment<EditContext>)(context => __builder8 =>
                                        {
                                            __builder8.OpenComponent<DataAnnotationsValidator>(130);
                                            __builder8.CloseComponent();

                                            // This runs on every render of the form. Whenever
                                            // IsCustomer is false, CompanyType is forced back to
                                            // 0, so the disabled company-type select cannot carry
                                            // a stale value into the serialized search.
                                            if (!gCustomerSearch.IsCustomer)
                                                gCustomerSearch.CompanyType = 0;

                                             __builder8.OpenComponent<MudGrid>(131);
                                            __builder8.AddAttribute(132, "Spacing", 1);
                                            __builder8.AddAttribute(133, "ChildContent", (RenderFragment)(__builder9 =>
                                            {
                                                #region [ IsCustomer ]

                                                __builder9.OpenComponent<MudItem>(134);
                                                __builder9.AddAttribute(135, "xs", 12);
                                                __builder9.AddAttribute(136, "sm", 6);
                                                __builder9.AddAttribute(137, "ChildContent", (RenderFragment)(__builder10 =>
                                                {
                                                    __builder10.OpenComponent<MudSelect<bool>>(138);
                                                    // Each input's id is the InputProperty prefix plus
                                                    // the property name, for example
                                                    // "CustomerList_IsCustomer". This is the value that
                                                    // CGeneral.SetFocus looks up.
                                                    __builder10.AddAttribute(139, "id", $"{InputProperty}{nameof(gCustomerSearch.IsCustomer)}");
                                                    __builder10.AddAttribute(140, "Label", ResourceLabel.IsCustomer);
                                                    __builder10.AddAttribute(141, "Variant", MudThemes._Variant);
                                                    __builder10.AddAttribute(142, "Margin", MudThemes._Margin);
                                                    __builder10.AddAttribute(143, "FullWidth", true);
                                                    __builder10.AddAttribute(144, "Value", gCustomerSearch.IsCustomer);
                                                    __builder10.AddAttribute(145, "ValueChanged", EventCallback.Factory.Create<bool>(this, __value => gCustomerSearch.IsCustomer = __value));
                                                    __builder10.AddAttribute(146, "ChildContent", (RenderFragment)(__builder11 =>
                                                    {
                                                        foreach (var item in CustomerData.IsCustomer())
                                                        {
                                                            __builder11.OpenComponent<MudSelectItem<bool>>(147);
                                                            // CustomerData.IsCustomer() supplies integer keys,
                                                            // and they are mapped onto the bool select: key 0
                                                            // becomes false and every other key becomes true.
                                                            // Two non-zero keys would therefore both select
                                                            // true.
                                                            __builder11.AddAttribute(148, "Value", item.Key != 0);
                                                            __builder11.AddAttribute(149, "ChildContent", (RenderFragment)(__builder12 =>
                                                            {
                                                                __builder12.AddContent(150, item.Value);
                                                            }));
                                                            __builder11.CloseComponent();
                                                        }
                                                    }));
                                                    __builder10.CloseComponent();
                                                }));
                                                __builder9.CloseComponent();

                                                __builder9.AddMarkupContent(151, "\r\n                                        ");

                                                #endregion

                                                #region [ CompanyType ]

                                                __builder9.OpenComponent<MudItem>(152);
                                                __builder9.AddAttribute(153, "xs", 12);
                                                __builder9.AddAttribute(154, "sm", 6);
                                                __builder9.AddAttribute(155, "ChildContent", (RenderFragment)(__builder10 =>
                                                {
                                                    __builder10.OpenComponent<MudSelect<int>>(156);
                                                    __builder10.AddAttribute(157, "id", $"{InputProperty}{nameof(gCustomerSearch.CompanyType)}");
                                                    __builder10.AddAttribute(158, "Label", ResourceLabel_Customer.CompanyType);
                                                    // Company type can only be chosen when IsCustomer is
                                                    // true. Together with the reset above, this keeps
                                                    // CompanyType at 0 for any other search.
                                                    __builder10.AddAttribute(159, "Disabled", !gCustomerSearch.IsCustomer);
                                                    __builder10.AddAttribute(160, "Variant", MudThemes._Variant);
                                                    __builder10.AddAttribute(161, "Margin", MudThemes._Margin);
                                                    __builder10.AddAttribute(162, "FullWidth", true);
                                                    __builder10.AddAttribute(163, "Value", gCustomerSearch.CompanyType);
                                                    __builder10.AddAttribute(164, "ValueChanged", EventCallback.Factory.Create<int>(this, __value => gCustomerSearch.CompanyType = __value));
                                                    __builder10.AddAttribute(165, "ChildContent", (RenderFragment)(__builder11 =>
                                                    {
                                                        foreach (var item in CustomerData.CompanyType())
                                                        {
                                                            __builder11.OpenComponent<MudSelectItem<int>>(166);
                                                            __builder11.AddAttribute(167, "Value", item.Key);
                                                            __builder11.AddAttribute(168, "ChildContent", (RenderFragment)(__builder12 =>
                                                            {
                                                                __builder12.AddContent(169, item.Value);
                                                            }));
                                                            __builder11.CloseComponent();
                                                        }
                                                    }));
                                                    __builder10.CloseComponent();
                                                }));
                                                __builder9.CloseComponent();

                                                __builder9.AddMarkupContent(170, "\r\n                                        ");

                                                #endregion

                                                #region [ NationalNumber ]

                                                __builder9.OpenComponent<MudItem>(171);
                                                __builder9.AddAttribute(172, "xs", 12);
                                                __builder9.AddAttribute(173, "sm", 6);
                                                __builder9.AddAttribute(174, "ChildContent", (RenderFragment)(__builder10 =>
                                                {
                                                    __builder10.OpenComponent<MudTextField<string>>(175);
                                                    __builder10.AddAttribute(176, "id", $"{InputProperty}{nameof(gCustomerSearch.NationalNumber)}");
                                                    // The NationalNumber resource is expected to hold
                                                    // two labels separated by "|". Index 1 is used when
                                                    // IsCustomer is true and index 0 otherwise, so a
                                                    // resource without a "|" would throw here when the
                                                    // label for index 1 is needed.
                                                    __builder10.AddAttribute(177, "Label", (gCustomerSearch.IsCustomer ? ResourceLabel.NationalNumber.Split("|")[1] : ResourceLabel.NationalNumber.Split("|")[0]));
                                                    // AutoFocus targets this field. OnFill also moves
                                                    // focus here explicitly after the form first
                                                    // appears, and OnSearch returns focus here when the
                                                    // value is too short.
                                                    __builder10.AddAttribute(178, "AutoFocus", true);
                                                    // MaxLength 15 is an upper bound only. OnSearch
                                                    // separately rejects non-empty values shorter than 8
                                                    // characters.
                                                    __builder10.AddAttribute(179, "MaxLength", 15);
                                                    __builder10.AddAttribute(180, "Variant", MudThemes._Variant);
                                                    __builder10.AddAttribute(181, "Margin", MudThemes._Margin);
                                                    __builder10.AddAttribute(182, "FullWidth", true);
                                                    __builder10.AddAttribute(183, "Class", "direction-ltr");
                                                    __builder10.AddAttribute(184, "Value", gCustomerSearch.NationalNumber);
                                                    __builder10.AddAttribute(185, "ValueChanged", EventCallback.Factory.Create<string>(this, __value => gCustomerSearch.NationalNumber = __value));
                                                    __builder10.CloseComponent();
                                                }));
                                                __builder9.CloseComponent();

                                                __builder9.AddMarkupContent(186, "\r\n                                        ");

                                                #endregion

                                                #region [ FullName ]

                                                __builder9.OpenComponent<MudItem>(187);
                                                __builder9.AddAttribute(188, "xs", 12);
                                                __builder9.AddAttribute(189, "sm", 6);
                                                __builder9.AddAttribute(190, "ChildContent", (RenderFragment)(__builder10 =>
                                                {
                                                    __builder10.OpenComponent<MudTextField<string>>(191);
                                                    __builder10.AddAttribute(192, "id", $"{InputProperty}{nameof(gCustomerSearch.FullName)}");
                                                    __builder10.AddAttribute(193, "Label", ResourceLabel.FirstName);
                                                    __builder10.AddAttribute(194, "MaxLength", 200);
                                                    __builder10.AddAttribute(195, "Variant", MudThemes._Variant);
                                                    __builder10.AddAttribute(196, "Margin", MudThemes._Margin);
                                                    __builder10.AddAttribute(197, "FullWidth", true);
                                                    __builder10.AddAttribute(198, "Value", gCustomerSearch.FullName);
                                                    __builder10.AddAttribute(199, "ValueChanged", EventCallback.Factory.Create<string>(this, __value => gCustomerSearch.FullName = __value));
                                                    __builder10.CloseComponent();
                                                }));
                                                __builder9.CloseComponent();

                                                __builder9.AddMarkupContent(200, "\r\n                                        ");

                                                #endregion

                                                #region [ RegisterDate ]

                                                __builder9.OpenComponent<MudItem>(201);
                                                __builder9.AddAttribute(202, "xs", 12);
                                                __builder9.AddAttribute(203, "sm", 6);
                                                __builder9.AddAttribute(204, "ChildContent", (RenderFragment)(__builder10 =>
                                                {
                                                    __builder10.OpenComponent<MudTextField<string>>(205);
                                                    __builder10.AddAttribute(206, "id", $"{InputProperty}{nameof(gCustomerSearch.RegisterDate)}");
                                                    __builder10.AddAttribute(207, "Label", ResourceLabel.RegisterDate);
                                                    // MaxLength 10 matches the ten characters of the
                                                    // "0000/00/00" mask, which is eight digits plus two
                                                    // slashes. OnSearch clears any value that does not
                                                    // reduce to exactly 8 characters once the slashes
                                                    // are removed.
                                                    __builder10.AddAttribute(208, "MaxLength", 10);
                                                    __builder10.AddAttribute(209, "InputType", InputType.Telephone);
                                                    __builder10.AddAttribute(210, "Mask", (IMask)new DateMask("0000/00/00", 'y', 'M', 'd'));
                                                    __builder10.AddAttribute(211, "Variant", MudThemes._Variant);
                                                    __builder10.AddAttribute(212, "Margin", MudThemes._Margin);
                                                    __builder10.AddAttribute(213, "Adornment", Adornment.Start);
                                                    __builder10.AddAttribute(214, "AdornmentIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 3h-1V1h-2v2H7V1H5v2H4c-1.1 0-2 .9-2 2v16c0 1.1.9 2 2 2h16c1.1 0 2-.9 2-2V5c0-1.1-.9-2-2-2zm0 18H4V8h16v13z\"/>");
                                                    __builder10.AddAttribute(215, "IconSize", MudThemes._Size);
                                                    __builder10.AddAttribute(216, "FullWidth", true);
                                                    __builder10.AddAttribute(217, "Value", gCustomerSearch.RegisterDate);
                                                    __builder10.AddAttribute(218, "ValueChanged", EventCallback.Factory.Create<string>(this, __value => gCustomerSearch.RegisterDate = __value));
                                                    __builder10.CloseComponent();
                                                }));
                                                __builder9.CloseComponent();

                                                __builder9.AddMarkupContent(219, "\r\n                                        ");

                                                #endregion

                                                #region [ IsKYC ]

                                                __builder9.OpenComponent<MudItem>(220);
                                                __builder9.AddAttribute(221, "xs", 12);
                                                __builder9.AddAttribute(222, "sm", 6);
                                                __builder9.AddAttribute(223, "ChildContent", (RenderFragment)(__builder10 =>
                                                {
                                                    __builder10.OpenComponent<MudSelect<int>>(224);
                                                    __builder10.AddAttribute(225, "id", $"{InputProperty}{nameof(gCustomerSearch.IsKYC)}");
                                                    __builder10.AddAttribute(226, "Label", ResourceLabel.KYC);
                                                    __builder10.AddAttribute(227, "Variant", MudThemes._Variant);
                                                    __builder10.AddAttribute(228, "Margin", MudThemes._Margin);
                                                    __builder10.AddAttribute(229, "FullWidth", true);
                                                    __builder10.AddAttribute(230, "Value", gCustomerSearch.IsKYC);
                                                    __builder10.AddAttribute(231, "ValueChanged", EventCallback.Factory.Create<int>(this, __value => gCustomerSearch.IsKYC = __value));
                                                    __builder10.AddAttribute(232, "ChildContent", (RenderFragment)(__builder11 =>
                                                    {
                                                        foreach (var item in CustomerData.IsKYC())
                                                        {
                                                            __builder11.OpenComponent<MudSelectItem<int>>(233);
                                                            __builder11.AddAttribute(234, "Value", item.Key);
                                                            __builder11.AddAttribute(235, "ChildContent", (RenderFragment)(__builder12 =>
                                                            {
                                                                __builder12.AddContent(236, item.Value);
                                                            }));
                                                            __builder11.CloseComponent();
                                                        }
                                                    }));
                                                    __builder10.CloseComponent();
                                                }));
                                                __builder9.CloseComponent();

                                                __builder9.AddMarkupContent(237, "\r\n                                        ");

                                                #endregion

                                                #region [ Separator ]

                                                __builder9.OpenComponent<MudItem>(238);
                                                __builder9.AddAttribute(239, "xs", 12);
                                                __builder9.AddAttribute(240, "ChildContent", (RenderFragment)(__builder10 =>
                                                {
                                                    __builder10.OpenComponent<MudDivider>(241);
                                                    __builder10.CloseComponent();
                                                }));
                                                __builder9.CloseComponent();

                                                __builder9.AddMarkupContent(242, "\r\n                                        ");

                                                #endregion

                                                #region [ Search Button ]

                                                __builder9.OpenComponent<MudItem>(243);
                                                __builder9.AddAttribute(244, "xs", 12);
                                                __builder9.AddAttribute(245, "Class", "d-flex justify-center");
                                                __builder9.AddAttribute(246, "ChildContent", (RenderFragment)(__builder10 =>
                                                {
                                                    __builder10.OpenComponent<MudButton>(247);
                                                    __builder10.AddAttribute(248, "ButtonType", ButtonType.Submit);
                                                    __builder10.AddAttribute(249, "Variant", MudThemes._VariantButton);
                                                    __builder10.AddAttribute(250, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 14h-.79l-.28-.27C15.41 12.59 16 11.11 16 9.5 16 5.91 13.09 3 9.5 3S3 5.91 3 9.5 5.91 16 9.5 16c1.61 0 3.09-.59 4.23-1.57l.27.28v.79l5 4.99L20.49 19l-4.99-5zm-6 0C7.01 14 5 11.99 5 9.5S7.01 5 9.5 5 14 7.01 14 9.5 11.99 14 9.5 14z\"/>");
                                                    __builder10.AddAttribute(251, "Color", Color.Primary);
                                                    // The button stays disabled while GetList is running
                                                    // a loader-backed request, because IsSubmit is true
                                                    // for that time.
                                                    __builder10.AddAttribute(252, "Disabled", gMessage.IsSubmit);
                                                    __builder10.AddAttribute(253, "Style", "max-width:200px;");
                                                    __builder10.AddAttribute(254, "FullWidth", true);
                                                    __builder10.AddAttribute(255, "ChildContent", (RenderFragment)(__builder11 =>
                                                    {
                                                        // Search comes from the statically imported
                                                        // ResourceBottom class, not from a member of this
                                                        // component.
                                                        __builder11.AddContent(256, Search);
                                                    }));
                                                    __builder10.CloseComponent();
                                                }));
                                                __builder9.CloseComponent();

                                                #endregion
                                            }));
                                            __builder8.CloseComponent();
                                        }));
                                        __builder7.CloseComponent();
                                    }));
                                    __builder6.CloseComponent();
                                }));
                                __builder5.CloseComponent();

                                #endregion
                            }));
                            __builder4.CloseComponent();
                        }));
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();

                #endregion
            }
        }
        /// <summary>
        /// Handles form submission. It checks the fields in order, and the first field that fails
        /// gets focus and ends the method without a request. A name that passes these checks is
        /// sent exactly as typed.
        /// </summary>
        private async void OnSearch()
        {
            // Awaiting a 1 ms delay makes the rest of the method run after an asynchronous yield
            // instead of synchronously inside the submit event.
            await Task.Delay(1);

            // An empty national number is allowed and means the search does not filter on it. A
            // value of 1 to 7 characters is rejected; for example, "1234567" (length 7) moves
            // focus back to the field, while "12345678" passes.
            if (gCustomerSearch.NationalNumber.Length > 0 && gCustomerSearch.NationalNumber.Length < 8)
            {
                await CGeneral.SetFocus(InputProperty + nameof(gCustomerSearch.NationalNumber));

                return;
            }
            else
            {
                // Only checked when the national number passed. A name of 1 or 2 characters, such
                // as "Al", is rejected with focus on the field, while an empty name or a name of 3
                // or more characters continues.
                if (gCustomerSearch.FullName.Length > 0 && gCustomerSearch.FullName.Length < 3)
                {
                    await CGeneral.SetFocus(InputProperty + nameof(gCustomerSearch.FullName));

                    return;
                }
                else
                {
                    // An incomplete date is dropped instead of rejected. For example, "1234/56"
                    // becomes 6 characters after the slashes are removed and is cleared, so the
                    // search runs without a date filter.
                    if (gCustomerSearch.RegisterDate.Replace("/", string.Empty).Length != 8)
                        gCustomerSearch.RegisterDate = string.Empty;

                    // The conversion runs after the length check. The minimum length is therefore
                    // measured on the value as typed, and the converted value is what gets
                    // serialized.
                    gCustomerSearch.NationalNumber = GGeneral.DigitsToLatin(gCustomerSearch.NationalNumber);

                    // Re-renders before the request so the form shows the cleared date and the
                    // converted national number.
                    StateHasChanged();

                    // GetList is called with IsLoader true, so it sets IsSubmit and shows the
                    // loader for this request. A submit that arrives while another request is
                    // still running is ignored by GetList's IsSubmit check.
                    await GetList(true, JsonSerializer.Serialize(gCustomerSearch));
                }
            }
        }
        /// <summary>
        /// Starts the page only after the first render, when JavaScript interop (used by SetFocus)
        /// can run. Later renders pass through this method without doing anything more.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool FirstRender)
        {
            await Task.Delay(1);

            if (FirstRender)
            {
                // When CGeneral.UserFormPermission returns false, the loader and the form are both
                // switched off and the list is never requested.
                if (await CGeneral.UserFormPermission())
                    await OnFill();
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

    #region [ Methods ]

        /// <summary>
        /// Loads the first list of customers and then reveals the form. It runs once, from the
        /// first-render branch of OnAfterRenderAsync.
        /// </summary>
        private async Task OnFill()
        {
            await Task.Delay(1);

            // The first load always searches with IsCustomer true. Because the form binds to the
            // same object, the select also starts on the true option.
            gCustomerSearch.IsCustomer = true;

            // IsLoader is false here, so GetList neither sets nor clears IsSubmit and IsLoader.
            // This method resets those flags itself right after the call.
            await GetList(false, JsonSerializer.Serialize(gCustomerSearch));

            #region [ IsData ]
            // These flags are set whether or not the request succeeded. A failed load still shows
            // the form, with an empty table showing the NoRecordsContent message.
            gMessage.IsEdit = false;
            gMessage.IsSubmit = false;
            gMessage.IsLoader = false;
            gMessage.IsViewForm = true;
            #endregion

            StateHasChanged();

            // Focus is set only after StateHasChanged. Before that the form was not in the DOM,
            // because IsViewForm was false, so the input with this id did not exist.
            await CGeneral.SetFocus(InputProperty + nameof(gCustomerSearch.NationalNumber));
        }
        /// <summary>
        /// Posts the serialized search to the customers-list API and stores the rows it returns.
        /// When IsLoader is true, the call also owns the IsSubmit and IsLoader flags for its whole
        /// duration, which both shows the loader and blocks a second concurrent search.
        /// </summary>
        private async Task GetList(bool IsLoader, string obj)
        {
            // Returns at once without rendering if a loader-backed request is still running. The
            // initial call from OnFill is not blocked by this, because OnFill resets IsSubmit only
            // after the call.
            if (gMessage.IsSubmit)
                return;

            if (IsLoader)
            {
                await Task.Delay(1);

                gMessage.IsSubmit = true;
                gMessage.IsLoader = true;

                // Renders the loader and the disabled button before the request starts, so they
                // are visible while the request is in flight.
                StateHasChanged();
            }

            await Task.Delay(1);

            var GGet = await CGeneral.PostData(obj, GApiType.CustomersList, GDataType.String);

            // The list is replaced only when the call reports success and returns a non-empty
            // body. For any other outcome gCustomerList keeps its previous rows.
            if (GGet.IsSuccessStatus && GGet.Data.Length > 0)
            {
                // A body that does not deserialize into HashSet<View_Customers> throws here. In
                // that case the IsLoader reset below is skipped, so IsSubmit stays true and
                // GetList keeps returning early from its guard.
                var Result = JsonSerializer.Deserialize<HashSet<View_Customers>>(GGet.Data);

                if (Result != null)
                    gCustomerList = Result.ToHashSet();
            }

            // The flags are cleared only for calls that set them. Calls made with IsLoader false
            // leave them for the caller to reset, as OnFill does.
            if (IsLoader)
            {
                await Task.Delay(1);

                gMessage.IsSubmit = false;
                gMessage.IsLoader = false;
            }

            // Always re-renders at the end so the new rows and the cleared loader show. This also
            // happens when the request failed and the list did not change.
            StateHasChanged();
        }

    #endregion
}
