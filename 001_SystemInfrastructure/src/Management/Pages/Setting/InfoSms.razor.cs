/*
 * A settings page at /Setting/InfoSms that edits the SMS panel configuration through a hand-built
 * render tree instead of Razor markup. After the first render it checks the user's form
 * permission, loads the stored settings through CGeneral into the bound gSms model and then shows
 * the form. On submit it checks the four required fields and confirms with the user. It then
 * serializes gSms to JSON, saves it through CGeneral.SaveAll and reloads the settings. The flags
 * on gMessage drive the loader overlay, whether the card is shown, and whether the submit button
 * is disabled.
 */
using Management.Layout;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System.Text.Json;

namespace Management.Pages.Setting
{
	[Route("/Setting/InfoSms")]
    public class InfoSms : ComponentBase
    {
		/// <summary>
		/// Prefix for every input id. SetFocus looks inputs up by the same prefix plus field name,
		/// so "Panel" becomes the id "InfoSms_Panel"; changing it here changes both sides.
		/// </summary>
		private string InputProperty = "InfoSms_";
        /// <summary>
        /// Holds the IsLoader, IsViewForm and IsSubmit flags that the render tree reads on every
        /// render.
        /// </summary>
        private GMessage gMessage = new GMessage();
        /// <summary>
        /// Model bound to the EditForm. OnFill copies stored values into this same instance, and
        /// OnSubmit serializes it.
        /// </summary>
        private GSms gSms = new GSms();

        /// <summary>
        /// The Loading component is emitted on every render. The card is added only once IsViewForm
        /// is true, which is after OnFill or never when permission is denied.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Loading>(0);
            builder.AddComponentParameter(1, "IsVisible", gMessage.IsLoader);
            builder.AddComponentParameter(2, "IsViewForm", gMessage.IsViewForm);
            builder.CloseComponent();

            if (gMessage.IsViewForm)
            {
                builder.OpenComponent<MudCard>(3);
                // Sequence numbers inside this lambda start again at 0 because it writes into its
                // own fragment builder, not the outer one.
                builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(card =>
                {
                    card.OpenComponent<HeaderForm>(0);
                    card.AddComponentParameter(1, "Title", ResourceLabel.SmsForm);
                    card.CloseComponent();

                    card.OpenComponent<MudCardContent>(2);
                    card.AddComponentParameter(3, "ChildContent", (RenderFragment)BuildForm);
                    card.CloseComponent();
                }));
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Edit form holding the settings grid
        /// </summary>
        private void BuildForm(RenderTreeBuilder builder)
        {
            builder.OpenComponent<EditForm>(0);
            builder.AddComponentParameter(1, "Model", gSms);
            // The OnSubmit callback runs whether or not data-annotation validation passes, so
            // OnSubmit does its own empty-field checks.
            builder.AddComponentParameter(2, "OnSubmit", EventCallback.Factory.Create<EditContext>(this, OnSubmit));
            builder.AddComponentParameter(3, "novalidate", true);
            builder.AddComponentParameter(4, "autocomplete", "off");
            builder.AddComponentParameter(5, "ChildContent", (RenderFragment<EditContext>)(context => content =>
            {
                content.OpenComponent<DataAnnotationsValidator>(0);
                content.CloseComponent();

                content.OpenComponent<MudGrid>(1);
                content.AddComponentParameter(2, "Spacing", 1);
                content.AddComponentParameter(3, "ChildContent", (RenderFragment)BuildGrid);
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Fields, dividers and submit button of the form
        /// </summary>
        private void BuildGrid(RenderTreeBuilder builder)
        {
            // Every item is full width on extra-small screens; sm: 6 puts two fields per row from
            // the small breakpoint up.
            AddItem(builder, 0, TextField("Panel", ResourceLabel.Sms_Panel, gSms.Panel, value => gSms.Panel = value, required: true, autoFocus: true, leftToRight: true), sm: 6);
            AddItem(builder, 1, TextField("PanelPattern", ResourceLabel.Sms_PanelPattern, gSms.PanelPattern, value => gSms.PanelPattern = value, required: true, leftToRight: true), sm: 6);

            AddItem(builder, 2, TextField("UserName", ResourceLabel.Username, gSms.UserName, value => gSms.UserName = value, required: true, leftToRight: true), sm: 6);
            AddItem(builder, 3, TextField("Password", ResourceLabel.Password, gSms.Password, value => gSms.Password = value, required: true, leftToRight: true), sm: 6);

            // In the MudBlazor PatternMask the '0' characters are digit placeholders, so the phone
            // fields accept a leading plus sign followed by digits only.
            AddItem(builder, 4, TextField("NumberLocal", ResourceLabel.Sms_NumberLocal, gSms.NumberLocal, value => gSms.NumberLocal = value, inputType: InputType.Telephone, mask: new PatternMask("+000000000000000000000000000000")), sm: 6);
            AddItem(builder, 5, TextField("NumberGlobal", ResourceLabel.Sms_NumberGlobal, gSms.NumberGlobal, value => gSms.NumberGlobal = value, inputType: InputType.Telephone, mask: new PatternMask("+000000000000000000000000000000")), sm: 6);
            AddItem(builder, 6, Divider);

            // md: 3 places the four pattern fields on one row at the medium breakpoint, and they
            // take two rows at the small breakpoint.
            AddItem(builder, 7, TextField("PatternLogin", ResourceLabel.Sms_PatternLogin, gSms.PatternLogin, value => gSms.PatternLogin = value, inputType: InputType.Telephone), sm: 6, md: 3);
            AddItem(builder, 8, TextField("PatternAccount", ResourceLabel.Sms_PatternAccount, gSms.PatternAccount, value => gSms.PatternAccount = value, inputType: InputType.Telephone), sm: 6, md: 3);
            AddItem(builder, 9, TextField("PatternVerification", ResourceLabel.Sms_PatternVerification, gSms.PatternVerification, value => gSms.PatternVerification = value, inputType: InputType.Telephone), sm: 6, md: 3);
            AddItem(builder, 10, TextField("PatternAccountChangeSuccess", ResourceLabel.Sms_PatternAccountChange, gSms.PatternAccountChangeSuccess, value => gSms.PatternAccountChangeSuccess = value, inputType: InputType.Telephone), sm: 6, md: 3);

            // With no content passed, AddItem renders an empty grid cell with its padding removed.
            AddItem(builder, 11, null, sm: 6, md: 12, cssClass: "pa-0");
            AddItem(builder, 12, Divider);
            AddItem(builder, 13, BuildSubmitButton, cssClass: "d-flex justify-center");
        }

        /// <summary>
        /// OpenRegion gives each call its own sequence scope, so the inner numbers 0 to 5 can
        /// repeat across items while the outer sequence tells the items apart. Optional parameters
        /// are skipped when null so MudItem keeps its defaults.
        /// </summary>
        private static void AddItem(RenderTreeBuilder builder, int sequence, RenderFragment? content, int? sm = null, int? md = null, string? cssClass = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudItem>(0);
            builder.AddComponentParameter(1, "xs", 12);
            if (sm.HasValue) {
                builder.AddComponentParameter(2, "sm", sm.Value);
            }
            if (md.HasValue) {
                builder.AddComponentParameter(3, "md", md.Value);
            }
            if (cssClass is not null) {
                builder.AddComponentParameter(4, "Class", cssClass);
            }
            if (content is not null) {
                builder.AddComponentParameter(5, "ChildContent", content);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Returns a fragment that captures the value at the time BuildGrid runs, so each re-render
        /// passes the current model value. Parameters keep fixed sequence numbers even when
        /// skipped, which keeps render diffing stable.
        /// </summary>
        private RenderFragment TextField(string name, string label, string value, Action<string> setValue, bool required = false, bool autoFocus = false, bool leftToRight = false, InputType? inputType = null, IMask? mask = null) => builder =>
        {
            builder.OpenComponent<MudTextField<string>>(0);
            builder.AddComponentParameter(1, "id", InputProperty + name);
            builder.AddComponentParameter(2, "Label", label);
            if (autoFocus) {
                builder.AddComponentParameter(3, "AutoFocus", true);
            }
            if (required) {
                builder.AddComponentParameter(4, "Required", true);
                builder.AddComponentParameter(5, "RequiredError", ResourceMessage.FieldEmpty);
            }
            if (inputType.HasValue) {
                builder.AddComponentParameter(6, "InputType", inputType.Value);
            }
            if (mask is not null) {
                builder.AddComponentParameter(7, "Mask", mask);
            }
            builder.AddComponentParameter(8, "Variant", MudThemes._Variant);
            builder.AddComponentParameter(9, "Margin", MudThemes._Margin);
            builder.AddComponentParameter(10, "FullWidth", true);
            if (leftToRight) {
                builder.AddComponentParameter(11, "Class", "direction-ltr");
            }
            builder.AddComponentParameter(12, "Value", value);
            // setValue writes the typed text straight into gSms, and the callback created against
            // this component triggers a re-render with the new value.
            builder.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.CloseComponent();
        };

        private static void Divider(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudDivider>(0);
            builder.CloseComponent();
        }

        private void BuildSubmitButton(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudButton>(0);
            builder.AddComponentParameter(1, "ButtonType", ButtonType.Submit);
            builder.AddComponentParameter(2, "Variant", MudThemes._VariantButton);
            builder.AddComponentParameter(3, "StartIcon", Icons.Material.Filled.Save);
            builder.AddComponentParameter(4, "Color", Color.Primary);
            // The button is disabled while a save or confirmation is in progress.
            builder.AddComponentParameter(5, "Disabled", gMessage.IsSubmit);
            builder.AddComponentParameter(6, "Style", "max-width:200px;");
            builder.AddComponentParameter(7, "FullWidth", true);
            builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(text => text.AddContent(0, ResourceBottom.Ok)));
            builder.CloseComponent();
        }
        
        private async Task OnSubmit()
        {
            // Yields once before running, as the other handlers in this page also do.
            await Task.Delay(1);

            // Ignores a second submit while one is already being handled.
            if (gMessage.IsSubmit) {
                return;
            }

            // Fields are checked in form order and only the first empty one gets focus. For
            // example, if UserName and Password are both empty, focus goes to UserName and the
            // method returns.
            if (gSms.Panel.Length == 0) {
                await CGeneral.SetFocus(InputProperty + "Panel".ToString());
                return;
            }

            if (gSms.PanelPattern.Length == 0) {
                await CGeneral.SetFocus(InputProperty + "PanelPattern".ToString());
                return;
            }

            if (gSms.UserName.Length == 0) {
                await CGeneral.SetFocus(InputProperty + "UserName".ToString());
                return;
            }

            if (gSms.Password.Length == 0) {
                await CGeneral.SetFocus(InputProperty + "Password".ToString());
                return;
            }

            // Set before the confirmation box opens so the button stays disabled while the dialog
            // is shown.
            gMessage.IsSubmit = true;
            StateHasChanged();

            // If the user declines, the flag is reset and nothing is saved.
            if (!await CGeneral.MsgBox(GActions.Save, string.Empty)) {
                gMessage.IsSubmit = false;
                StateHasChanged();
                return;
            }


            // The whole model is sent, including the optional number and pattern fields.
            await OnSaved(JsonSerializer.Serialize(gSms), GApiType.SaveInfoSms, string.Empty);
		}

        /// <summary>
        /// On Info Saved
        /// </summary>
        private async Task OnSaved(string obj, GApiType apiType, string Success)
        {
            await Task.Delay(1);

            // Shows the loader and disables the button, then yields so that render can happen
            // before the save call.
            gMessage.IsLoader = true;
            gMessage.IsSubmit = true;
            StateHasChanged();
            await Task.Delay(1);


            // On failure the flags are cleared and the form keeps the user's edits.
            if (!await CGeneral.SaveAll(obj, apiType, Success)) {
                gMessage.IsLoader = false;
                gMessage.IsSubmit = false;
                StateHasChanged();
                await Task.Delay(1);

                return;
            }


            // On success the settings are fetched again with Reload true. OnFill then replaces the
            // form values with what was stored and clears the flags.
            await OnFill(true);
		}

		protected override async Task OnAfterRenderAsync(bool FirstRender)
		{
            // Yields first, then on the first render only decides between loading the data and
            // hiding the page.
            await Task.Delay(1);
            if (FirstRender)
            {
                if (await CGeneral.UserFormPermission()) {
                    await OnFill(false);
                }
                else
                {
                    // Without permission both the loader and the card are hidden, so nothing of
                    // the form is rendered.
                    gMessage.IsLoader = false;
                    gMessage.IsViewForm = false;
                    StateHasChanged();
                }
            }

            base.OnAfterRender(FirstRender);
		}

        /// <summary>
        /// On Fill Data if Exists
        /// </summary>
        private async Task OnFill(bool Reload)
        {
            // Fetches the settings through CGeneral.GetInfo, passing Reload through. The first
            // load passes false; after a save it passes true.
            await Task.Delay(1);

            await CGeneral.GetInfo(Reload);
            // If no settings are available, gSms keeps its current values, but the form is still
            // shown below.
            if (CGeneral.SetInfo is not null)
            {
                // Values are copied field by field into the existing gSms so the object passed as
                // the EditForm Model stays the same instance.
                GSms Sms = CGeneral.SetInfo.Sms;

                gSms.Panel = Sms.Panel;
                gSms.PanelPattern = Sms.PanelPattern;
                gSms.UserName = Sms.UserName;
                gSms.Password = Sms.Password;
                gSms.NumberLocal = Sms.NumberLocal;
                gSms.NumberGlobal = Sms.NumberGlobal;
                gSms.PatternLogin = Sms.PatternLogin;
                gSms.PatternAccount = Sms.PatternAccount;
                gSms.PatternVerification = Sms.PatternVerification;
                gSms.PatternAccountChangeSuccess = Sms.PatternAccountChangeSuccess;
            }

            // Clears every busy flag and reveals the card whether or not data was found.
            gMessage.IsSubmit = false;
            gMessage.IsLoader = false;
            gMessage.IsViewForm = true;
            StateHasChanged();
            // Yields so the card is rendered before SetFocus looks for the Panel input by its id.
            await Task.Delay(1);

            await CGeneral.SetFocus(InputProperty + "Panel".ToString());
        }
    }
}
