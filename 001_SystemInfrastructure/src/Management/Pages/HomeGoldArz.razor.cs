/*
 * Renders a read-only MudBlazor price table for one category of items, with search and sortable
 * columns, by building the render tree in code. BuildRenderTree binds the table to CGPrice and
 * hands the toolbar, header and each row to helper methods. BuildHeader and BuildRow choose the
 * same price columns from CSType and CategoryType, so the two must be changed together. The search
 * box writes _Search, which OnFilterFunc reads for every row when the table renders. Prices may be
 * divided by a factor and are formatted with a configured number of decimals.
 */
using GEntitieLite;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Management.Pages;
public class HomeGoldArz : ComponentBase
{
    /// <summary>
    /// Sequence numbers are fixed literals so Blazor's diffing can match frames between renders.
    /// The gaps left at 17, 55, 126 and 175 hold the sequence numbers used inside the toolbar,
    /// header and row fragments.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudBreakpointProvider>(0);
        // Breakpoint changes are passed to MudThemes, whose _BreakpointStart value drives the
        // Style and Height chosen below.
        builder.AddComponentParameter(1, "OnBreakpointChanged", EventCallback.Factory.Create<Breakpoint>(this, e => MudThemes.BreakpointChanged(e)));
        builder.CloseComponent();
        builder.AddMarkupContent(2, "\r\n");

        builder.OpenComponent<MudTable<ViewCategoryService>>(3);
        // CGPrice is a HashSet, so rows that have not been sorted appear in the set's enumeration
        // order, not in insertion order.
        builder.AddComponentParameter(4, "Items", (IEnumerable<ViewCategoryService>)CGPrice);
        builder.AddComponentParameter(5, "Loading", MudThemes.Table_Loading);
        builder.AddComponentParameter(6, "LoadingProgressColor", Color.Inherit);
        builder.AddComponentParameter(7, "FixedHeader", true);
        builder.AddComponentParameter(8, "Breakpoint", Breakpoint.Xs);
        builder.AddComponentParameter(9, "Dense", MudThemes._Dense);
        builder.AddComponentParameter(10, "Hover", true);
        builder.AddComponentParameter(11, "ReadOnly", true);
        builder.AddComponentParameter(12, "CanCancelEdit", true);
        builder.AddComponentParameter(13, "SortLabel", ResourceLabel.Sort);
        // The table calls this predicate once per item. An empty search keeps every row.
        builder.AddComponentParameter(14, "Filter", new Func<ViewCategoryService, bool>(OnFilterFunc));
        // On extra-small screens the table takes the full width with no fixed height. Otherwise it
        // is 90% wide and 400px tall, so rows scroll under the fixed header.
        builder.AddComponentParameter(15, "Style", MudThemes._BreakpointStart == Breakpoint.Xs ? "width:100%;" : "width:90%;");
        builder.AddComponentParameter(16, "Height", MudThemes._BreakpointStart == Breakpoint.Xs ? string.Empty : "400px");
        builder.AddAttribute(17, "ToolBarContent", (RenderFragment)BuildToolBar);
        builder.AddAttribute(55, "HeaderContent", (RenderFragment)BuildHeader);
        // For each item, the RowTemplate returns a fragment that calls BuildRow with that item as
        // context.
        builder.AddAttribute(126, "RowTemplate", (RenderFragment<ViewCategoryService>)(context => row => BuildRow(row, context)));
        // The table shows this message when it has no rows to display.
        builder.AddAttribute(175, "NoRecordsContent", (RenderFragment)(content => content.AddContent(176, ResourceMessage.AlertGrid)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds two half-width grid items: on the left a read-only field showing the price unit, on
    /// the right the search box.
    /// </summary>
    private void BuildToolBar(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(18);
        builder.AddComponentParameter(19, "Spacing", 0);
        builder.AddAttribute(20, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(21);
            grid.AddComponentParameter(22, "xs", 6);
            grid.AddAttribute(23, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudField>(24);
                item.AddComponentParameter(25, "Label", TypeName);
                item.AddComponentParameter(26, "Variant", Variant.Text);
                item.AddComponentParameter(27, "Margin", MudThemes._Margin);
                item.AddComponentParameter(28, "Adornment", Adornment.Start);
                item.AddComponentParameter(29, "AdornmentIcon", Icons.Material.Filled.Check);
                item.AddComponentParameter(30, "AdornmentColor", Color.Success);
                item.AddComponentParameter(31, "IconSize", MudThemes._Size);
                item.AddComponentParameter(32, "FullWidth", true);
                item.AddAttribute(33, "ChildContent", (RenderFragment)(field =>
                {
                    field.OpenComponent<MudText>(34);
                    field.AddComponentParameter(35, "Typo", Typo.button);
                    field.AddComponentParameter(36, "Color", Color.Info);
                    field.AddAttribute(37, "ChildContent", (RenderFragment)(text =>
                        text.AddContent(38, ResourceLabel.Price + " " + ResourceLabel.WordsSum.Split("|", StringSplitOptions.None)[2] + " " + (GGeneral.IsFactorTMN ? GGeneral.DefaultCurrencySymbolTMN : GGeneral.DefaultCurrencySymbol))));
                    field.CloseComponent();
                }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
            grid.AddMarkupContent(39, "\r\n\t\t\t");
            grid.OpenComponent<MudItem>(40);
            grid.AddComponentParameter(41, "xs", 6);
            grid.AddAttribute(42, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudTextField<string>>(43);
                item.AddComponentParameter(44, "Label", ResourceLabel.SearchDot);
                item.AddComponentParameter(45, "Immediate", true);
                item.AddComponentParameter(46, "MaxLength", 50);
                item.AddComponentParameter(47, "Margin", MudThemes._Margin);
                item.AddComponentParameter(48, "Variant", Variant.Text);
                item.AddComponentParameter(49, "Adornment", Adornment.End);
                item.AddComponentParameter(50, "AdornmentIcon", Icons.Material.Filled.Search);
                item.AddComponentParameter(51, "IconSize", MudThemes._Size);
                item.AddComponentParameter(52, "FullWidth", true);
                item.AddComponentParameter(53, "Value", _Search);
                // Immediate makes ValueChanged fire on every keystroke. Because the callback is
                // created with this component as receiver, the component re-renders after _Search
                // is set, which re-runs the filter.
                item.AddComponentParameter(54, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { _Search = value; }));
                item.CloseComponent();
            }));
            grid.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The title column is always present. The other columns depend on the CSType and CategoryType
    /// pair. Gold or Coin adds a single Price column, but only when CategoryType holds its default
    /// value. Each Arz category type adds one or two columns. Any other pair shows only the title.
    /// </summary>
    private void BuildHeader(RenderTreeBuilder builder)
    {
        AddSortHeader(builder, 56, x => x.NameFa, ResourceLabel.Title);
        if (CSType == CategoryServiceType.Gold || CSType == CategoryServiceType.Coin)
        {
            if (CategoryType == default)
                AddSortHeader(builder, 62, x => x.Price, ResourceLabel.Price);
        }
        if (CSType == CategoryServiceType.Arz && CategoryType == GCategoryType.Azad)
        {
            AddSortHeader(builder, 68, x => x.PriceAzad, ResourceLabel.Price);
        }
        if (CSType == CategoryServiceType.Arz && CategoryType == GCategoryType.Havaleh)
        {
            // ArzPCType must contain at least two pipe-separated parts: the first labels the
            // PriceHavalePersonal column and the second the PriceHavaleCo column.
            AddSortHeader(builder, 74, x => x.PriceHavalePersonal, ResourceLabel.ArzPCType.Split("|", StringSplitOptions.None)[0]);
            builder.AddMarkupContent(80, "\r\n\t\t\t");
            AddSortHeader(builder, 81, x => x.PriceHavaleCo, ResourceLabel.ArzPCType.Split("|", StringSplitOptions.None)[1]);
        }
        if (CSType == CategoryServiceType.Arz && CategoryType == GCategoryType.SanaBuy)
        {
            AddSortHeader(builder, 87, x => x.PriceSanaBuy, ResourceLabel.Buy);
            builder.AddMarkupContent(93, "\r\n\t\t\t");
            AddSortHeader(builder, 94, x => x.PriceSanaSell, ResourceLabel.Sell);
        }
        if (CSType == CategoryServiceType.Arz && CategoryType == GCategoryType.NimaBuy)
        {
            AddSortHeader(builder, 100, x => x.PriceNimaBuy, ResourceLabel.Buy);
            builder.AddMarkupContent(106, "\r\n\t\t\t");
            AddSortHeader(builder, 107, x => x.PriceNimaSell, ResourceLabel.Sell);
        }
        if (CSType == CategoryServiceType.Arz && CategoryType == GCategoryType.MellyBuy)
        {
            AddSortHeader(builder, 113, x => x.PriceMellyBuy, ResourceLabel.Buy);
            builder.AddMarkupContent(119, "\r\n\t\t\t");
            AddSortHeader(builder, 120, x => x.PriceMellySell, ResourceLabel.Sell);
        }
    }

    /// <summary>
    /// Must follow BuildHeader branch for branch, in the same order. Otherwise cells would sit
    /// under the wrong headers or the column counts would differ.
    /// </summary>
    private void BuildRow(RenderTreeBuilder builder, ViewCategoryService context)
    {
        AddCell(builder, 127, ResourceLabel.Title, context.NameFa);
        if (CSType == CategoryServiceType.Gold || CSType == CategoryServiceType.Coin)
        {
            if (CategoryType == default)
                AddCell(builder, 131, ResourceLabel.Price, FormatPrice(GGeneral.IsFactorTMN ? context.Price / GGeneral.DefaultFactorTMN : context.Price));
        }
        if (CSType == CategoryServiceType.Arz && CategoryType == GCategoryType.Azad)
        {
            AddCell(builder, 135, ResourceLabel.Price, FormatPrice(GGeneral.IsFactorTMN ? context.PriceAzad / GGeneral.DefaultFactorTMN : context.PriceAzad));
        }
        if (CSType == CategoryServiceType.Arz && CategoryType == GCategoryType.Havaleh)
        {
            AddCell(builder, 139, ResourceLabel.ArzPCType.Split("|", StringSplitOptions.None)[0], FormatPrice(GGeneral.IsFactorTMN ? context.PriceHavalePersonal / GGeneral.DefaultFactorTMN : context.PriceHavalePersonal));
            builder.AddMarkupContent(143, "\r\n\t\t\t");
            AddCell(builder, 144, ResourceLabel.ArzPCType.Split("|", StringSplitOptions.None)[1], FormatPrice(GGeneral.IsFactorTMN ? context.PriceHavaleCo / GGeneral.DefaultFactorTMN : context.PriceHavaleCo));
        }
        if (CSType == CategoryServiceType.Arz && CategoryType == GCategoryType.SanaBuy)
        {
            AddCell(builder, 148, ResourceLabel.Buy, FormatPrice(GGeneral.IsFactorTMN ? context.PriceSanaBuy / GGeneral.DefaultFactorTMN : context.PriceSanaBuy));
            builder.AddMarkupContent(152, "\r\n\t\t\t");
            AddCell(builder, 153, ResourceLabel.Sell, FormatPrice(GGeneral.IsFactorTMN ? context.PriceSanaSell / GGeneral.DefaultFactorTMN : context.PriceSanaSell));
        }
        if (CSType == CategoryServiceType.Arz && CategoryType == GCategoryType.NimaBuy)
        {
            AddCell(builder, 157, ResourceLabel.Buy, FormatPrice(GGeneral.IsFactorTMN ? context.PriceNimaBuy / GGeneral.DefaultFactorTMN : context.PriceNimaBuy));
            builder.AddMarkupContent(161, "\r\n\t\t\t");
            AddCell(builder, 162, ResourceLabel.Sell, FormatPrice(GGeneral.IsFactorTMN ? context.PriceNimaSell / GGeneral.DefaultFactorTMN : context.PriceNimaSell));
        }
        if (CSType == CategoryServiceType.Arz && CategoryType == GCategoryType.MellyBuy)
        {
            AddCell(builder, 166, ResourceLabel.Buy, FormatPrice(GGeneral.IsFactorTMN ? context.PriceMellyBuy / GGeneral.DefaultFactorTMN : context.PriceMellyBuy));
            builder.AddMarkupContent(170, "\r\n\t\t\t");
            AddCell(builder, 171, ResourceLabel.Sell, FormatPrice(GGeneral.IsFactorTMN ? context.PriceMellySell / GGeneral.DefaultFactorTMN : context.PriceMellySell));
        }
    }

    /// <summary>
    /// The region lets the inner sequence numbers restart at zero on each call, while the caller's
    /// sequence identifies which header this is. The sort label sorts rows by the selected
    /// property, boxed as object.
    /// </summary>
    private static void AddSortHeader(RenderTreeBuilder builder, int sequence, Func<ViewCategoryService, object> sortBy, string title)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTh>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(th =>
        {
            th.OpenComponent<MudTableSortLabel<ViewCategoryService>>(0);
            th.AddComponentParameter(1, "SortBy", sortBy);
            th.AddAttribute(2, "ChildContent", (RenderFragment)(label => label.AddContent(0, title)));
            th.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// DataLabel is the caption MudTable shows beside the value when the table collapses to stacked
    /// rows at or below its Breakpoint, which is Xs here. Wrapping the cell in a region keeps the
    /// inner sequence numbers independent of the caller's numbering.
    /// </summary>
    private static void AddCell(RenderTreeBuilder builder, int sequence, string dataLabel, string text)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTd>(0);
        builder.AddComponentParameter(1, "DataLabel", dataLabel);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(td => td.AddContent(0, text)));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Builds a composite format such as "{0:N2}" when DefaultCurrencyFormat is 2. A value of
    /// 125000 then prints as "125,000.00", with group and decimal marks taken from the current
    /// culture.
    /// </summary>
    private static string FormatPrice(object value) =>
        string.Format("{0:N" + GGeneral.DefaultCurrencyFormat.ToString() + "}", value);

    /// <summary>
    /// Together with CSType, selects which price columns BuildHeader and BuildRow emit.
    /// </summary>
    [Parameter]
    public GCategoryType CategoryType { get; set; }

    /// <summary>
    /// Selects the group of items (Gold, Coin or Arz) whose column rules apply.
    /// </summary>
    [Parameter]
    public CategoryServiceType CSType { get; set; }

    /// <summary>
    /// Adapts OnFilters to the single-argument delegate the table expects, passing in the current
    /// search text.
    /// </summary>
    private bool OnFilterFunc(ViewCategoryService element) => OnFilters(element, _Search);

    /// <summary>
    /// Returns true when the search is blank or whitespace. Otherwise the row is kept if the text
    /// is a case-sensitive ordinal substring of Name, NameFa or the row number's string. For
    /// example, "12" keeps rows numbered 12, 112 and 120.
    /// </summary>
    private bool OnFilters(ViewCategoryService element, string searchString)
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

    [Parameter]
    public string TypeName { get; set; } = string.Empty;

    /// <summary>
    /// Starts as an empty set, so the table shows its no-records message until the parent supplies
    /// items.
    /// </summary>
    [Parameter]
    public HashSet<ViewCategoryService> CGPrice { get; set; } = [];
    /// <summary>
    /// Shared between the search field, which writes it, and OnFilterFunc, which reads it on each
    /// render.
    /// </summary>
    private string _Search = string.Empty;
}
