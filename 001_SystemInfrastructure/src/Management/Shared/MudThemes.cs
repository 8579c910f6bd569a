/*
 * Keeps one shared MudBlazor look as mutable static fields: density, margin, size, variants,
 * paging choices and action icons. Because every form and table reads the same fields, changing
 * one restyles all of them.
 */
using MudBlazor;

/// <summary>The look every form and table shares.</summary>
public static class MudThemes
{
    /// <summary>
    /// Starts at Lg and changes only through BreakpointChanged.
    /// </summary>
    public static Breakpoint _BreakpointStart = Breakpoint.Lg;
    public static bool _Dense = true;
    public static bool _IsTheme = false;
    public static bool Table_Loading = false;
    public static Margin _Margin = Margin.Dense;
    public static Size _Size = Size.Medium;
    public static Variant _Variant = Variant.Outlined;
    public static Variant _VariantButton = Variant.Filled;
    public static int[] TablePage_Size = { 10, 25, 50, 100 };
    /// <summary>
    /// MudBlazor's pager fills these tokens. On page 2 with 10 rows and 45 items it shows "11-20 /
    /// 45".
    /// </summary>
    public static string TablePage_InfoFormat = "{first_item}-{last_item} / {all_items}";
    public static string UserStyle = "background-color: var(--dalvevel-header-background); color: #fff;";
    public static string UserTextColor = "color: #fff;";
    public static string Close_32x32 = Icons.Material.Filled.Close;
    public static string Edit_32x32 = Icons.Material.Filled.Edit;
    public static string Save_32x32 = Icons.Material.Filled.Save;
    public static string Search_32x32 = Icons.Material.Filled.Search;
    public static string Trash_32x32 = Icons.Material.Filled.Delete;

    /// <summary>Keeps the current breakpoint, which the tables read for their layout.</summary>
    public static Task BreakpointChanged(Breakpoint breakpoint)
    {
        // Returns an already completed Task so the method can be used as an async breakpoint
        // callback.
        _BreakpointStart = breakpoint;
        return Task.CompletedTask;
    }
}
