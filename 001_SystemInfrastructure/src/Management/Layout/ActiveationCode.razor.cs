/*
 * Renders up to three one-time-code rows (SMS, email, authenticator) under a shared loading
 * overlay, and runs the sending and countdown for the SMS and email rows. All working state lives
 * in the SEA object passed in by the parent: the loader flag, and for each channel a running flag,
 * button title, seconds left, timer, generated code and typed code. A send button checks the
 * parent-supplied inputs, stores a fresh six-character code, and delivers it by SMS pattern or by
 * posting a mail to the API. It then starts a one-second PeriodicTimer whose count shows in the
 * button title. While the count runs the button is disabled and the code field is enabled. When
 * the count drops below zero or the running flag is cleared, the timer loop resets that channel,
 * disposes the timer and invokes SendClick.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System.Text.Json;
using Management.Layout;
using static Management.Routes;
namespace Management.Layout;
public class ActiveationCode : ComponentBase
{
	/// <summary>
	/// Each row is a button plus a string-valued MudNumericField capped at 6 characters. The button
	/// is disabled while its channel runs and the field is enabled only then, so a code can be
	/// typed only after sending.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// The overlay follows SEA.IsLoader, which the send methods set during delivery and clear
		// after it.
		builder.OpenComponent<Loading>(0);
		builder.AddComponentParameter(1, "IsVisible", SEA.IsLoader);
		builder.AddComponentParameter(2, "IsViewForm", true);
		builder.CloseComponent();
		if (Sms)
		{
			builder.OpenComponent<MudStack>(3);
			builder.AddComponentParameter(4, "Spacing", 1);
			builder.AddComponentParameter(5, "Row", true);
			builder.AddComponentParameter(6, "AlignItems", (AlignItems?)AlignItems.Center);
			builder.AddComponentParameter(7, "Justify", (Justify?)Justify.FlexStart);
			// The field id is InputProperty plus "SmsGetCode". SmsSendCode builds the same string
			// for SetFocus, so a change here must be made in both places.
			builder.AddAttribute(8, "ChildContent", (RenderFragment)(stack =>
			{
				stack.OpenComponent<MudButton>(9);
				stack.AddComponentParameter(10, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SmsSendCode));
				stack.AddComponentParameter(11, "Disabled", SEA.SmsIsRun || IsDisabled);
				stack.AddComponentParameter(12, "Variant", Variant.Text);
				stack.AddComponentParameter(13, "Color", Color.Warning);
				stack.AddComponentParameter(14, "StartIcon", Icons.Material.Filled.Sms);
				stack.AddComponentParameter(15, "FullWidth", true);
				stack.AddComponentParameter(16, "Class", "mt-4");
				stack.AddAttribute(17, "ChildContent", (RenderFragment)(content => content.AddContent(18, SEA.SmsTitle)));
				stack.CloseComponent();
				// Whitespace between the button and the field, as Razor markup would emit it.
				stack.AddMarkupContent(19, "\r\n\t\t");
				stack.OpenComponent<MudNumericField<string>>(20);
				stack.AddComponentParameter(21, "id", $"{SEA.InputProperty}SmsGetCode");
				stack.AddComponentParameter(22, "Label", ResourceLabel.ActiveationSendTitle);
				stack.AddComponentParameter(23, "MaxLength", 6);
				stack.AddComponentParameter(24, "HideSpinButtons", true);
				stack.AddComponentParameter(25, "Variant", Variant.Text);
				stack.AddComponentParameter(26, "FullWidth", true);
				// The field is enabled only while SmsIsRun is true, that is, during the countdown
				// after a send.
				stack.AddComponentParameter(27, "Disabled", !SEA.SmsIsRun);
				stack.AddComponentParameter(28, "Class", "direction-ltr");
				stack.AddComponentParameter(29, "Value", SEA.SmsGetCode);
				// Typed input goes straight into SEA.SmsGetCode. The generated code is in
				// SmsPostCode, and this component never compares the two.
				stack.AddComponentParameter(30, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SEA.SmsGetCode = value));
				stack.CloseComponent();
			}));
			builder.CloseComponent();
		}
		// This row mirrors the SMS row, using the Email fields of SEA and EmailSendCode.
		if (Email)
		{
			builder.OpenComponent<MudStack>(31);
			builder.AddComponentParameter(32, "Spacing", 1);
			builder.AddComponentParameter(33, "Row", true);
			builder.AddComponentParameter(34, "AlignItems", (AlignItems?)AlignItems.Center);
			builder.AddComponentParameter(35, "Justify", (Justify?)Justify.FlexStart);
			builder.AddAttribute(36, "ChildContent", (RenderFragment)(stack =>
			{
				stack.OpenComponent<MudButton>(37);
				stack.AddComponentParameter(38, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, EmailSendCode));
				stack.AddComponentParameter(39, "Disabled", SEA.EmailIsRun || IsDisabled);
				stack.AddComponentParameter(40, "Variant", Variant.Text);
				stack.AddComponentParameter(41, "Color", Color.Warning);
				stack.AddComponentParameter(42, "StartIcon", Icons.Material.Filled.Email);
				stack.AddComponentParameter(43, "FullWidth", true);
				stack.AddComponentParameter(44, "Class", "mt-4");
				stack.AddAttribute(45, "ChildContent", (RenderFragment)(content => content.AddContent(46, SEA.EmailTitle)));
				stack.CloseComponent();
				stack.AddMarkupContent(47, "\r\n\t\t");
				stack.OpenComponent<MudNumericField<string>>(48);
				stack.AddComponentParameter(49, "id", $"{SEA.InputProperty}EmailGetCode");
				stack.AddComponentParameter(50, "Label", ResourceLabel.ActiveationSendTitle);
				stack.AddComponentParameter(51, "MaxLength", 6);
				stack.AddComponentParameter(52, "HideSpinButtons", true);
				stack.AddComponentParameter(53, "Variant", Variant.Text);
				stack.AddComponentParameter(54, "FullWidth", true);
				stack.AddComponentParameter(55, "Disabled", !SEA.EmailIsRun);
				stack.AddComponentParameter(56, "Class", "direction-ltr");
				stack.AddComponentParameter(57, "Value", SEA.EmailGetCode);
				stack.AddComponentParameter(58, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SEA.EmailGetCode = value));
				stack.CloseComponent();
			}));
			builder.CloseComponent();
		}
		// The authenticator row has no send or timer: its button is a label that is always
		// disabled, and the field depends only on IsDisabled.
		if (Authenticator)
		{
			builder.OpenComponent<MudStack>(59);
			builder.AddComponentParameter(60, "Spacing", 1);
			builder.AddComponentParameter(61, "Row", true);
			builder.AddComponentParameter(62, "AlignItems", (AlignItems?)AlignItems.Center);
			builder.AddComponentParameter(63, "Justify", (Justify?)Justify.FlexStart);
			builder.AddAttribute(64, "ChildContent", (RenderFragment)(stack =>
			{
				stack.OpenComponent<MudButton>(65);
				stack.AddComponentParameter(66, "Disabled", true);
				stack.AddComponentParameter(67, "Variant", Variant.Text);
				stack.AddComponentParameter(68, "Color", Color.Warning);
				stack.AddComponentParameter(69, "StartIcon", Icons.Material.Filled.Security);
				stack.AddComponentParameter(70, "FullWidth", true);
				stack.AddComponentParameter(71, "Class", "mt-4");
				stack.AddAttribute(72, "ChildContent", (RenderFragment)(content => content.AddContent(73, ResourceLabel.GoogleAuthenticator)));
				stack.CloseComponent();
				stack.AddMarkupContent(74, "\r\n\t\t");
				stack.OpenComponent<MudNumericField<string>>(75);
				stack.AddComponentParameter(76, "id", $"{SEA.InputProperty}GoogleGetCode");
				stack.AddComponentParameter(77, "Label", ResourceBottom.ActiveationGoogle);
				stack.AddComponentParameter(78, "MaxLength", 6);
				stack.AddComponentParameter(79, "HideSpinButtons", true);
				stack.AddComponentParameter(80, "Variant", Variant.Text);
				stack.AddComponentParameter(81, "FullWidth", true);
				stack.AddComponentParameter(82, "Class", "direction-ltr");
				stack.AddComponentParameter(83, "Disabled", IsDisabled);
				stack.AddComponentParameter(84, "Value", SEA.GoogleGetCode);
				stack.AddComponentParameter(85, "ValueChanged", EventCallback.Factory.Create<string>(this, value => SEA.GoogleGetCode = value));
				stack.CloseComponent();
			}));
			builder.CloseComponent();
		}
	}
	/// <summary>
	/// SendClick is invoked when a countdown ends, once inside the timer loop and again after the
	/// send method's awaited loop returns.
	/// </summary>
	[Parameter] public EventCallback SendClick { get; set; }
	[Parameter] public string SmsMobile { get; set; } = string.Empty;
	[Parameter] public string SmsInputId { get; set; } = string.Empty;
	[Parameter] public bool IsDisabled { get; set; }
	[Parameter] public SmsPattern SmsPattern { get; set; } = SmsPattern.LaunchChecking;
	[Parameter] public bool Authenticator { get; set; }
	[Parameter] public bool Sms { get; set; }
	[Parameter] public FormType SmsFormType { get; set; }
	[Parameter] public bool Email { get; set; }
	[Parameter] public FormType EmailFormType { get; set; }
	[Parameter] public string EmailInput { get; set; } = string.Empty;
	[Parameter] public string EmailInputId { get; set; } = string.Empty;
	[Parameter] public string EmailSubject { get; set; } = string.Empty;
	[Parameter] public string EmailHeader { get; set; } = string.Empty;
	[Parameter] public string EmailBody { get; set; } = string.Empty;
	[Parameter] public string EmailFooter { get; set; } = string.Empty;
	[Parameter] public string InputUsername { get; set; } = string.Empty;
	[Parameter] public string InputUsernameNew { get; set; } = string.Empty;
	[Parameter] public string InputOld { get; set; } = string.Empty;
	/// <summary>
	/// SEA is read and written throughout without a null check, so the parent must always supply
	/// it.
	/// </summary>
	[Parameter] public VerificationSEA SEA { get; set; }
	[Parameter] public string InputFocus { get; set; } = string.Empty;
	[Parameter] public string InputAlert { get; set; } = string.Empty;
	/// <summary>
	/// Counts down the email timer one tick per second until the count falls below zero or
	/// EmailIsRun is cleared elsewhere.
	/// </summary>
	private async Task EmailStartTimer()
	{
		// The loop keeps the timer it started: a page may hand in a new SEA meanwhile.
		PeriodicTimer timer = SEA.EmailTimer;
		// Once the timer is disposed, WaitForNextTickAsync returns false and the loop exits.
		while (await timer.WaitForNextTickAsync())
		{
			// With EmailSeconds at 3 the title shows 2, 1 and 0 on successive ticks. The fourth
			// tick makes it -1, which triggers the reset, so the button title never shows the -1.
			SEA.EmailSeconds--; SEA.EmailTitle = $"{SEA.EmailSeconds} {ResourceLabel.Seconds}";
			StateHasChanged();
			// Setting EmailIsRun to false from outside also stops the countdown, at the next tick.
			if (SEA.EmailSeconds < 0 || SEA.EmailIsRun == false)
			{
				SEA.EmailIsRun = false;
				SEA.EmailTitle = ResourceBottom.ActiveationSendEmail;
				// Both codes are cleared, so a code sent earlier cannot be used after the
				// countdown ends.
				SEA.EmailPostCode = SEA.EmailGetCode = string.Empty;
				StateHasChanged();
				timer.Dispose();
				await Task.Delay(1);
				await SendClick.InvokeAsync();
			}
		}
	}
	/// <summary>
	/// Sends an email code after checks that each show a warning and stop. Its task only completes
	/// when the countdown it starts has ended.
	/// </summary>
	private async Task EmailSendCode()
	{
		await Task.Delay(1);
		// While a countdown runs, a click only moves focus to the code field; it never sends
		// again.
		if (SEA.EmailIsRun == true)
		{
			await CGeneral.SetFocus($"{SEA.InputProperty}EmailGetCode"); return;
		}
		if (EmailFormType == FormType.None) return;
		// The old and new usernames must differ when both are given; otherwise InputAlert is shown
		// and InputFocus gets focus.
		if (InputUsername.Length > 0 && InputUsernameNew.Length > 0 && InputUsername == InputUsernameNew) { CGeneral.OnSnackbar(InputAlert, Severity.Warning); await CGeneral.SetFocus(InputFocus); return; }
		// For QueryValidation an invalid address is refused. The message is DuplicateError with
		// "@@" replaced by the Email label.
		if (GGeneral.IsValidEmail(EmailInput) == false && EmailFormType == FormType.QueryValidation) { CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Email), Severity.Warning); return; }
		// The new address must differ from InputOld whenever InputOld is set.
		if (InputOld == EmailInput && InputOld.Length > 0) { CGeneral.OnSnackbar(InputAlert, Severity.Warning); await CGeneral.SetFocus(InputFocus); return; }
		// QueryVerification also requires EmailInputId and a valid address.
		if (EmailFormType == FormType.QueryVerification)
		{
			if (EmailInputId.Length == 0) { CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Email), Severity.Warning); await CGeneral.SetFocus(EmailInputId); return; }
			if (GGeneral.IsValidEmail(EmailInput) == false) { CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Email), Severity.Warning); await CGeneral.SetFocus(EmailInputId); return; }
		}
		// A new code replaces any earlier one, and the typed code is cleared before the mail goes
		// out.
		SEA.IsLoader = true; SEA.EmailGetCode = string.Empty; SEA.EmailPostCode = GGeneral.RandomText(6); StateHasChanged();
		GeMailSend mail = new(); switch (EmailFormType)
		{
			// The body has the optional header, the body text, the code in bold, then the optional
			// footer. An empty header or footer leaves out its line break.
			case FormType.QueryValidation: mail.Subject = EmailSubject; mail.Bodys = $"<p>{(EmailHeader.Length > 0 ? $"{EmailHeader} <br /> " : string.Empty)}{EmailBody}: <br /> <b style='color:{ResourceLabel_Email.Color}; font-size:18px;'>{SEA.EmailPostCode}</b>{(EmailFooter.Length > 0 ? $" <br /> {EmailFooter}" : string.Empty)}</p>"; mail.ToAddress = EmailInput; break;
			// The subject reads as change when InputOld is set and as register otherwise; the old
			// address is added to the body only in the change case.
			case FormType.QueryVerification: mail.Subject = ResourceLabel_Email.Subject_Verification.Replace("@@", $"{ResourceLabel.Noun} {(InputOld.Length > 0 ? ResourceLabel.Change : ResourceLabel.Register)} {ResourceLabel.Email}"); mail.Bodys = $"<p>{ResourceLabel_Email.Body_Change.Replace("@@", ResourceLabel.Email)}: <br /> <b style='color:{ResourceLabel_Email.Color}; font-size:18px;'>{SEA.EmailPostCode}</b>{(InputOld.Length > 0 ? $"<br /> {ResourceLabel.Email} {ResourceLabel.Old} : {InputOld}" : "")} <br /> <br /> {ResourceLabel_Email.Body_General}</p>"; mail.ToAddress = EmailInput; break;
		}
		GGet rsEmail = await CGeneral.PostApi(JsonSerializer.Serialize(mail), GApiType.MailSend, GDataType.Get);
		// If the API reports an error or an unsuccessful status, the loader is cleared, the error
		// is shown, and no countdown starts.
		if (rsEmail.Error.Length > 0 || rsEmail.IsSuccessStatus == false) { await Task.Delay(1); SEA.IsLoader = false; StateHasChanged(); CGeneral.OnSnackbar(rsEmail.Error, Severity.Warning); return; }
		// The countdown is awaited here, so the focus and SendClick calls after it run only after
		// the timer is disposed and the loop ends.
		await Task.Delay(1); SEA.IsLoader = false; SEA.EmailIsRun = true; SEA.EmailSeconds = ResourceLabel.TimerAwait; SEA.EmailTimer = new PeriodicTimer(TimeSpan.FromSeconds(1)); StateHasChanged(); await EmailStartTimer(); await CGeneral.SetFocus($"{SEA.InputProperty}EmailGetCode"); await SendClick.InvokeAsync();
	}

	/// <summary>
	/// Same countdown as EmailStartTimer, for the SMS fields of SEA.
	/// </summary>
	private async Task SmsStartTimer()
	{
		// The loop keeps the timer it started: a page may hand in a new SEA meanwhile.
		PeriodicTimer timer = SEA.SmsTimer;
		while (await timer.WaitForNextTickAsync())
		{
			SEA.SmsSeconds--; SEA.SmsTitle = $"{SEA.SmsSeconds} {ResourceLabel.Seconds}";
			StateHasChanged();
			// When the count falls below zero or SmsIsRun is cleared, the channel is reset and the
			// timer disposed, which ends the loop.
			if (SEA.SmsSeconds < 0 || SEA.SmsIsRun == false)
			{
				SEA.SmsIsRun = false;
				SEA.SmsTitle = ResourceBottom.ActiveationSendSms;
				SEA.SmsGetCode = SEA.SmsPostCode = string.Empty;
				StateHasChanged();
				timer.Dispose();
				await Task.Delay(1);
				await SendClick.InvokeAsync();
			}
		}
	}

	/// <summary>
	/// Sends an SMS code. Here a FormType of None is checked before the running state, which is the
	/// reverse of the email method.
	/// </summary>
	private async Task SmsSendCode()
	{
		await Task.Delay(1);
		if (SmsFormType == FormType.None) return;
		if (SEA.SmsIsRun == true)
		{
			await CGeneral.SetFocus($"{SEA.InputProperty}SmsGetCode"); return;
		}
		if (InputUsername.Length > 0 && InputUsernameNew.Length > 0 && InputUsername == InputUsernameNew) { CGeneral.OnSnackbar(InputAlert, Severity.Warning); await CGeneral.SetFocus(InputFocus); return; }
		// NoVerification needs a mobile number.
		if (SmsMobile.Length == 0 && SmsFormType == FormType.NoVerification) { CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Mobile), Severity.Warning); return; }
		if (InputOld == SmsMobile && InputOld.Length > 0) { CGeneral.OnSnackbar(InputAlert, Severity.Warning); await CGeneral.SetFocus(InputFocus); return; }
		// For NoValidation a number shorter than 9 characters is refused, but only when SmsInputId
		// is set. For example, an 8-character number with an input id shows the warning and
		// focuses that input.
		if (SmsFormType == FormType.NoValidation && SmsMobile.Length < 9 && SmsInputId.Length > 0) { CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Mobile), Severity.Warning); await CGeneral.SetFocus(SmsInputId); return; }
		SEA.IsLoader = true;
		SEA.SmsGetCode = string.Empty;
		SEA.SmsPostCode = GGeneral.RandomText(6);
		StateHasChanged();
		// The code is sent as a JSON object with a single Code property, filled into the given SMS
		// pattern.
		await CGeneral.SendSmsPattern(SmsPattern, SmsMobile, JsonSerializer.Serialize(new { Code = SEA.SmsPostCode }), false);
		// The countdown starts once SendSmsPattern has completed; no result from it is checked
		// here. Focus and SendClick follow only after the awaited countdown ends.
		await Task.Delay(1); SEA.IsLoader = false; SEA.SmsIsRun = true; SEA.SmsSeconds = ResourceLabel.TimerAwait; SEA.SmsTimer = new PeriodicTimer(TimeSpan.FromSeconds(1)); StateHasChanged(); await SmsStartTimer(); await CGeneral.SetFocus($"{SEA.InputProperty}SmsGetCode"); await SendClick.InvokeAsync();
	}

	protected override async Task OnAfterRenderAsync(bool FirstRender)
	{
		await Task.Delay(1);
		// On the first render only, the button titles and both second counts are set, and
		// StateHasChanged renders again so the titles appear.
		if (FirstRender) { SEA.SmsTitle = ResourceBottom.ActiveationSendSms; SEA.SmsSeconds = ResourceLabel.TimerAwait; SEA.EmailTitle = ResourceBottom.ActiveationSendEmail; SEA.EmailSeconds = ResourceLabel.TimerAwait; StateHasChanged(); }
		base.OnAfterRender(FirstRender);
	}
}
