/*
 * Provides an admin page where the privacy-policy text can be edited as raw input, switched to a
 * rendered preview, and saved through CGeneral. After the first render, the page checks form
 * permission. If allowed, it loads the stored settings into gInput and shows the card; if not, the
 * card stays hidden. Saving runs OnSubmit, then a confirmation dialog, then OnSaved and
 * CGeneral.SaveAll, and a successful save reloads the value through OnFill(true). The gMessage
 * flags control what BuildRenderTree draws: IsLoader for the loading component, IsViewForm for the
 * card, IsSubmit for the disabled button, and Step for editor versus preview.
 */
using GEntitieLite;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System.Threading.Tasks;

namespace Management.Pages.Setting
{
    [Route("/Setting/InfoPrivacyPolicy")]
    public class InfoPrivacyPolicy : ComponentBase
    {
        /// <summary>
        /// Holds the UI state that every render reads. Each handler changes these flags and then
        /// calls StateHasChanged so the next frame reflects them.
        /// </summary>
        private GMessage gMessage = new();
        /// <summary>
        /// Holds the text being edited. OnFill fills it from CGeneral.SetInfo.PrivacyPolicy, the
        /// text field's ValueChanged updates it on each edit, and OnSubmit passes it unchanged to
        /// SaveAll.
        /// </summary>
        private string gInput = string.Empty;
        /// <summary>
        /// The integer arguments are sequence numbers the renderer uses to match frames between
        /// renders. Each must stay unique and constant, so the Step branches keep separate numbers
        /// rather than sharing them.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // The loading component is emitted on every render, even when IsViewForm is false.
            // This means the no-permission path still renders it, with both flags false.
            __builder.OpenComponent<Management.Layout.Loading>(0);
            __builder.AddComponentParameter(1, "IsVisible", gMessage.IsLoader);
            __builder.AddComponentParameter(2, "IsViewForm", gMessage.IsViewForm);
            __builder.CloseComponent();
            // The card is skipped until OnFill sets IsViewForm, so nothing editable appears before
            // the data has loaded or when permission is refused.
            if (gMessage.IsViewForm) {
                __builder.OpenComponent<MudCard>(3);
                __builder.AddAttribute(4, "ChildContent", (RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<Management.Layout.HeaderForm>(5);
                    __builder2.AddComponentParameter(6, "Title", ResourceBottom.PrivacyPolicy);
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(7, "\r\n\t\t");
                    __builder2.OpenComponent<MudCardContent>(8);
                    __builder2.AddAttribute(9, "ChildContent", (RenderFragment)((__builder3) => {
                        __builder3.OpenComponent<MudGrid>(10);
                        __builder3.AddComponentParameter(11, "Spacing", 1);
                        __builder3.AddAttribute(12, "ChildContent", (RenderFragment)((__builder4) => {
                            __builder4.OpenComponent<MudItem>(13);
                            __builder4.AddComponentParameter(14, "xs", 12);
                            __builder4.AddAttribute(15, "ChildContent", (RenderFragment)((__builder5) => {
                                __builder5.OpenComponent<MudFab>(16);
                                // This small button calls OnShowHtml to toggle Step, and its icon
                                // is picked from Step so it changes with the current mode.
                                __builder5.AddComponentParameter(17, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnShowHtml));
                                __builder5.AddComponentParameter(18, "StartIcon", gMessage.Step == 1 ? "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M3.5,9H5v6H3.5v-2.5h-2V15H0V9h1.5v2h2V9z M17.5,9H13c-0.55,0-1,0.45-1,1v5h1.5v-4.5h1V14H16v-3.51h1V15h1.5v-5 C18.5,9.45,18.05,9,17.5,9z M11,9H6v1.5h1.75V15h1.5v-4.5H11V9z M24,15v-1.5h-2.5V9H20v6H24z\"/></g>" : "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M9.4 16.6L4.8 12l4.6-4.6L8 6l-6 6 6 6 1.4-1.4zm5.2 0l4.6-4.6-4.6-4.6L16 6l6 6-6 6-1.4-1.4z\"/>");
                                __builder5.AddComponentParameter(19, "DropShadow", false);
                                __builder5.AddComponentParameter(20, "Color", Color.Info);
                                __builder5.AddComponentParameter(21, "Size", Size.Small);
                                __builder5.CloseComponent();
                                // Step 1 shows a 20-line editor bound to gInput, and Step 2 shows
                                // the preview panel instead. A Step value other than 1 or 2 shows
                                // neither.
                                if (gMessage.Step == 1) {
                                    __builder5.OpenComponent<MudTextField<string>>(22);
                                    __builder5.AddComponentParameter(23, "Lines", 20);
                                    __builder5.AddComponentParameter(24, "Variant", MudThemes._Variant);
                                    __builder5.AddComponentParameter(25, "Margin", MudThemes._Margin);
                                    __builder5.AddComponentParameter(26, "FullWidth", true);
                                    __builder5.AddComponentParameter(27, "Class", "direction-ltr");
                                    __builder5.AddComponentParameter(28, "Value", gInput);
                                    // Each edit is written straight into gInput. Because the
                                    // callback is created with this as the receiver, the component
                                    // re-renders after the change.
                                    __builder5.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<string>(this, __value => gInput = __value));
                                    __builder5.CloseComponent();
                                }
                                // Step 2 replaces the editor with a read-only scrolling panel that
                                // shows the current gInput, including unsaved edits.
                                if (gMessage.Step == 2) {
                                    __builder5.OpenComponent<MudPaper>(30);
                                    __builder5.AddComponentParameter(31, "Elevation", 0);
                                    __builder5.AddComponentParameter(32, "Height", "450px");
                                    __builder5.AddComponentParameter(33, "Class", "pa-4 mt-2");
                                    __builder5.AddComponentParameter(34, "Outlined", true);
                                    __builder5.AddComponentParameter(35, "Style", "height:400px;overflow: auto;");
                                    __builder5.AddAttribute(36, "ChildContent", (RenderFragment)((__builder6) => {
                                        __builder6.AddContent(37, (MarkupString)gInput);
                                    }));
                                    __builder5.CloseComponent();
                                }
                            }));
                            __builder4.CloseComponent();
                            __builder4.AddMarkupContent(38, "\r\n\t\t\t\t");
                            __builder4.OpenComponent<MudItem>(39);
                            __builder4.AddComponentParameter(40, "xs", 12);
                            __builder4.AddComponentParameter(41, "Class", "d-flex justify-center pt-2");
                            __builder4.AddAttribute(42, "ChildContent", (RenderFragment)((__builder5) => {
                                __builder5.OpenComponent<MudButton>(43);
                                __builder5.AddComponentParameter(44, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnSubmit));
                                __builder5.AddComponentParameter(45, "ButtonType", ButtonType.Button);
                                __builder5.AddComponentParameter(46, "Variant", MudThemes._VariantButton);
                                __builder5.AddComponentParameter(47, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17 3H5c-1.11 0-2 .9-2 2v14c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2V7l-4-4zm-5 16c-1.66 0-3-1.34-3-3s1.34-3 3-3 3 1.34 3 3-1.34 3-3 3zm3-10H5V5h10v4z\"/>");
                                __builder5.AddComponentParameter(48, "Color", Color.Primary);
                                // The button stays disabled while IsSubmit is true, which covers
                                // the confirmation dialog, the save call and the reload. OnSubmit
                                // also checks the flag in case a click arrives before the
                                // re-render.
                                __builder5.AddComponentParameter(49, "Disabled", gMessage.IsSubmit);
                                __builder5.AddComponentParameter(50, "Style", "max-width:200px;");
                                __builder5.AddComponentParameter(51, "FullWidth", true);
                                __builder5.AddAttribute(52, "ChildContent", (RenderFragment)((__builder6) => {
                                    __builder6.AddContent(53, ResourceBottom.Ok);
                                }));
                                __builder5.CloseComponent();
                            }));
                            __builder4.CloseComponent();
                        }));
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();
            }
        }
    
        /// <summary>
        /// Example: the first click sets IsSubmit and awaits the dialog, and a second click during
        /// that wait returns at the guard. If the dialog returns false, the flag is cleared and the
        /// button is enabled again.
        /// </summary>
        private async Task OnSubmit() {
            await Task.Delay(1);
            if (gMessage.IsSubmit) { return; }
            gMessage.IsSubmit = true; StateHasChanged();
            if (!await CGeneral.MsgBox(GActions.Save, "")) {
                gMessage.IsSubmit = false; StateHasChanged(); return;
            }
            await OnSaved(gInput, GApiType.SettingPrivacyPolicy, string.Empty);
        }
        /// <summary>
        /// Shows the loader, keeps submit locked and awaits SaveAll. On false, both flags are
        /// cleared so the user can retry with their text still in gInput. On true, OnFill(true)
        /// reloads the value and clears the flags itself.
        /// </summary>
        private async Task OnSaved(string obj, GApiType apiType, string Success)
        {
            await Task.Delay(1);
            gMessage.IsLoader = true; gMessage.IsSubmit = true; StateHasChanged();
            // This await after StateHasChanged lets the renderer draw the loader before the save
            // call runs.
            await Task.Delay(1);
            if (!await CGeneral.SaveAll(obj, apiType, Success))
            {
                gMessage.IsLoader = false; gMessage.IsSubmit = false; StateHasChanged(); await Task.Delay(1); return;
            }
            await OnFill(true);
        }
        /// <summary>
        /// Flips between editor and preview: 1 becomes 2, and any other value becomes 1. gInput is
        /// untouched, so edits survive the switch.
        /// </summary>
        private async Task OnShowHtml() {
            await Task.Delay(1); gMessage.Step = gMessage.Step == 1 ? 2 : 1; StateHasChanged();
        }
        /// <summary>
        /// The permission check and load run only after the first render, so the first frame is
        /// drawn from gMessage's initial values. Later renders go straight to the base call.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool FirstRender)
        {
            await Task.Delay(1);
            if (FirstRender) {
                if (await CGeneral.UserFormPermission()) {
                    await OnFill(false);
                } else {
                    // Without permission, the loader is turned off and the card stays hidden.
                    gMessage.IsLoader = false; gMessage.IsViewForm = false; StateHasChanged();
                }
            }
            base.OnAfterRender(FirstRender);
        }
        /// <summary>
        /// Calls GetInfo with Reload false on first load and true after a save. It copies
        /// PrivacyPolicy into gInput only when SetInfo is not null, otherwise gInput keeps what it
        /// held, including unsaved edits. It then unlocks submit, hides the loader and shows the
        /// card.
        /// </summary>
        private async Task OnFill(bool Reload)
        {
            await Task.Delay(1);
            await CGeneral.GetInfo(Reload);
            if (CGeneral.SetInfo != null) gInput = CGeneral.SetInfo.PrivacyPolicy;
            gMessage.IsSubmit = false;
            gMessage.IsLoader = false; gMessage.IsViewForm = true; StateHasChanged();
        }
    }
}
