/*
 * Renders a read-only market summary for one coin as a MudBlazor grid, built in C# through
 * BuildRenderTree with no Razor markup. Every value comes from the mCoin parameter, and nothing is
 * fetched or stored, so each render shows whatever the parent last passed in. Most rows are a pair
 * of half-width cells: a label on one side and a value cell with the direction-ltr class on the
 * other. The two price values are colored by mCoin.Increased, and the other values use the Info
 * color. A divider and a centered supply heading come last, followed by supply and market cap
 * cells that sit side by side from the sm breakpoint up and stack on the smallest screens.
 */
using GEntitieLite;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System.Net.Http.Json;

namespace Management.Pages
{
	/// <summary>
	/// Component with no markup file, so the tree below is its whole output. Renders repeat
	/// whenever the parent sets mCoin again.
	/// </summary>
	public class HomeCoin :ComponentBase
	{
        /// <summary>
        /// Starts as a fresh ViewCrypto, so a render that happens before the parent assigns the
        /// parameter still has an object to read from.
        /// </summary>
        [Parameter]
        public ViewCrypto mCoin { get; set; } = new ViewCrypto();

        /// <summary>
        /// The integer passed first to each builder call is a sequence number. The diffing
        /// algorithm uses it to match frames between renders, so each number must stay a fixed
        /// literal and must not be computed. Gaps such as 11 to 13 or 27 to 29 are harmless, but
        /// two calls must not share a number inside the same fragment.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddComponentParameter(1, nameof(MudGrid.Spacing), 1);
            // The lambda is a RenderFragment that MudGrid invokes while rendering its body. All
            // cells below are written through its own builder, grid, and not through the outer
            // builder.
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(grid =>
            {
                // Price in tether
                grid.OpenComponent<MudItem>(3);
                grid.AddComponentParameter(4, "xs", 6);
                grid.AddAttribute(5, "ChildContent", (RenderFragment)(item =>
                {
                    // When the coin itself is USDT, the label is reduced to the currency symbol
                    // and the method returns early. The longer label built from 7 to 11 is then
                    // skipped. The two branches use distinct sequence numbers so the diff can tell
                    // which one rendered.
                    if (mCoin.Symbol == GGeneral.DefaultCoinUSDT)
                    {
                        item.AddContent(6, GGeneral.DefaultCurrencySymbolUSDTPersian);
                        return;
                    }
                    item.AddContent(7, ResourceLabel.Price);
                    item.AddContent(8, " ");
                    // Takes the third segment of the pipe-separated resource string, so WordsSum
                    // must contain at least three segments or indexing throws. For example,
                    // "a|b|c" yields "c". The same segment is used again in the local currency
                    // label.
                    item.AddContent(9, ResourceLabel.WordsSum.Split("|", StringSplitOptions.None)[2]);
                    item.AddContent(10, " ");
                    item.AddContent(11, GGeneral.DefaultCurrencySymbolUSDTPersian);
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(13);
                grid.AddComponentParameter(14, "xs", 6);
                // Only the value cells carry the direction-ltr class; the label cells beside them
                // do not.
                grid.AddComponentParameter(15, "Class", "direction-ltr");
                grid.AddAttribute(16, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(17);
                    item.AddComponentParameter(18, "Typo", Typo.button);
                    // Green (Success) when Increased is true, otherwise red (Error). The local
                    // currency price below uses the same rule, so both prices always share one
                    // color.
                    item.AddComponentParameter(19, "Color", mCoin.Increased ? Color.Success : Color.Error);
                    item.AddAttribute(20, "ChildContent", (RenderFragment)(text =>
                    {
                        text.OpenElement(21, "b");
                        // The numeric format is built from the coin's own precision. With a
                        // PrecisionPrice of 4 the pattern becomes {0:N4}, and a numeric 1234.5
                        // then prints as 1,234.5000, with separators taken from the current
                        // culture.
                        text.AddContent(22, string.Format("{0:N" + mCoin.PrecisionPrice.ToString() + "}", mCoin.cPrice));
                        text.CloseElement();
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                // Price in local currency
                grid.OpenComponent<MudItem>(24);
                grid.AddComponentParameter(25, "xs", 6);
                grid.AddAttribute(26, "ChildContent", (RenderFragment)(item =>
                {
                    item.AddContent(27, ResourceLabel.Price);
                    item.AddContent(29, " ");
                    item.AddContent(31, ResourceLabel.WordsSum.Split("|", StringSplitOptions.None)[2]);
                    item.AddContent(33, " ");
                    // The currency label switches on the global IsFactorTMN flag, not on anything
                    // in mCoin.
                    item.AddContent(35, GGeneral.IsFactorTMN ? GGeneral.DefaultCurrencySymbolTMN : GGeneral.DefaultCurrencySymbol);
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(37);
                grid.AddComponentParameter(38, "xs", 6);
                grid.AddComponentParameter(39, "Class", "direction-ltr");
                grid.AddAttribute(40, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(41);
                    item.AddComponentParameter(42, "Typo", Typo.button);
                    item.AddComponentParameter(43, "Color", mCoin.Increased ? Color.Success : Color.Error);
                    item.AddAttribute(44, "ChildContent", (RenderFragment)(text =>
                    {
                        text.OpenElement(45, "b");
                        // Unlike the USDT price, the digit count here comes from the global
                        // DefaultCurrencyFormat, so every coin shows its local price with the same
                        // precision.
                        text.AddContent(46, string.Format("{0:N" + GGeneral.DefaultCurrencyFormat.ToString() + "}", mCoin.PriceIRR));
                        text.CloseElement();
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                // Last volume
                grid.OpenComponent<MudItem>(48);
                grid.AddComponentParameter(49, "xs", 6);
                grid.AddAttribute(50, "ChildContent", (RenderFragment)(item =>
                {
                    item.AddContent(51, ResourceLabel_Crypto.LastVolume);
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(53);
                grid.AddComponentParameter(54, "xs", 6);
                grid.AddComponentParameter(55, "Class", "direction-ltr");
                grid.AddAttribute(56, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(57);
                    item.AddComponentParameter(58, "Typo", Typo.button);
                    item.AddComponentParameter(59, "Color", Color.Info);
                    item.AddAttribute(60, "ChildContent", (RenderFragment)(text =>
                    {
                        // The two values are written as they are, with no number formatting, and
                        // joined by " / ". The other volume and range rows follow the same
                        // pattern.
                        text.AddContent(61, mCoin.cLastVolume);
                        text.AddContent(62, " / ");
                        text.AddContent(63, mCoin.cLastVolumeTo);
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                // Total volume in 24 hours
                grid.OpenComponent<MudItem>(65);
                grid.AddComponentParameter(66, "xs", 6);
                grid.AddAttribute(67, "ChildContent", (RenderFragment)(item =>
                {
                    item.AddContent(68, ResourceLabel_Crypto.TotalVolume24H);
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(70);
                grid.AddComponentParameter(71, "xs", 6);
                grid.AddComponentParameter(72, "Class", "direction-ltr");
                grid.AddAttribute(73, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(74);
                    item.AddComponentParameter(75, "Typo", Typo.button);
                    item.AddComponentParameter(76, "Color", Color.Info);
                    item.AddAttribute(77, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(78, mCoin.cTotalvolume24H);
                        text.AddContent(79, " / ");
                        text.AddContent(80, mCoin.cTotalvolume24HTo);
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                // Low / high in 24 hours
                grid.OpenComponent<MudItem>(82);
                grid.AddComponentParameter(83, "xs", 6);
                grid.AddAttribute(84, "ChildContent", (RenderFragment)(item =>
                {
                    // These range labels are wrapped in MudText with the button typography, while
                    // the price and volume labels above are added as bare text.
                    item.OpenComponent<MudText>(85);
                    item.AddComponentParameter(86, "Typo", Typo.button);
                    item.AddAttribute(87, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(88, ResourceLabel_Crypto.LowerHigher24Hour);
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(90);
                grid.AddComponentParameter(91, "xs", 6);
                grid.AddComponentParameter(92, "Class", "direction-ltr");
                grid.AddAttribute(93, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(94);
                    item.AddComponentParameter(95, "Typo", Typo.button);
                    item.AddComponentParameter(96, "Color", Color.Info);
                    item.AddAttribute(97, "ChildContent", (RenderFragment)(text =>
                    {
                        // Low is shown first and high second, matching the order implied by the
                        // label.
                        text.AddContent(98, mCoin.cLow24Hour);
                        text.AddContent(99, " / ");
                        text.AddContent(100, mCoin.cHigh24Hour);
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                // Low / high in the last hour
                grid.OpenComponent<MudItem>(102);
                grid.AddComponentParameter(103, "xs", 6);
                grid.AddAttribute(104, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(105);
                    item.AddComponentParameter(106, "Typo", Typo.button);
                    item.AddAttribute(107, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(108, ResourceLabel_Crypto.LowerHigherHour);
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(110);
                grid.AddComponentParameter(111, "xs", 6);
                grid.AddComponentParameter(112, "Class", "direction-ltr");
                grid.AddAttribute(113, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(114);
                    item.AddComponentParameter(115, "Typo", Typo.button);
                    item.AddComponentParameter(116, "Color", Color.Info);
                    item.AddAttribute(117, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(118, mCoin.cLowHour);
                        text.AddContent(119, " / ");
                        text.AddContent(120, mCoin.cHighHour);
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(122);
                // xs 12 spans the full row, so the divider separates the paired rows from the
                // supply section.
                grid.AddComponentParameter(123, "xs", 12);
                grid.AddAttribute(124, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudDivider>(125);
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                // Supply and market cap
                grid.OpenComponent<MudItem>(127);
                grid.AddComponentParameter(128, "xs", 12);
                grid.AddAttribute(129, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(130);
                    item.AddComponentParameter(131, "Typo", Typo.button);
                    // The supply heading is centered and takes the full width, with no paired
                    // value cell beside it.
                    item.AddComponentParameter(132, "Align", Align.Center);
                    item.AddAttribute(133, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(134, ResourceLabel_Crypto.Supply);
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(136);
                grid.AddComponentParameter(137, "xs", 12);
                // Full width (xs 12) on the smallest screens and half width (sm 6) from the small
                // breakpoint up, so supply and market cap stack on phones and share a row on wider
                // screens.
                grid.AddComponentParameter(138, "sm", 6);
                grid.AddComponentParameter(139, "Class", "direction-ltr");
                grid.AddAttribute(140, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(141);
                    item.AddComponentParameter(142, "Typo", Typo.button);
                    item.AddComponentParameter(143, "Color", Color.Info);
                    item.AddAttribute(144, "ChildContent", (RenderFragment)(text =>
                    {
                        text.OpenElement(145, "strong");
                        // Trim removes whitespace around the supply text. It requires cSupply to
                        // be a non-null string; a null value throws during rendering.
                        text.AddContent(146, mCoin.cSupply.Trim());
                        text.CloseElement();
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(148);
                grid.AddComponentParameter(149, "xs", 12);
                grid.AddComponentParameter(150, "sm", 6);
                grid.AddComponentParameter(151, "Class", "direction-ltr");
                grid.AddAttribute(152, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(153);
                    item.AddComponentParameter(154, "Typo", Typo.button);
                    item.AddComponentParameter(155, "Color", Color.Info);
                    item.AddAttribute(156, "ChildContent", (RenderFragment)(text =>
                    {
                        text.OpenElement(157, "strong");
                        // Market cap is trimmed and rendered inside strong, the same way as
                        // supply.
                        text.AddContent(158, mCoin.cMktcap.Trim());
                        text.CloseElement();
                    }));
                    item.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            // Closes the MudGrid opened at the top. Every OpenComponent and OpenElement above
            // needs exactly one matching close, in nested order, or the render tree is malformed.
            builder.CloseComponent();
        }
	}
}
