/*
 * A Blazor page at /SettingUsers/ChangeEmail lets the signed-in user replace their email address
 * after proving their identity through every verification channel their account has. The markup is
 * built by hand in BuildRenderTree: a Loading overlay is always emitted, and the form appears only
 * after OnAfterRenderAsync passes the permission check, resets the verification state with
 * SEADefault and sets gMessage.IsViewForm. The SEA object is handed to the ActiveationCode
 * component, and OnSubmit later reads its code fields back. OnSubmit checks the address and each
 * enabled code, posts gUserChange as JSON, then notifies the user, refreshes the token and
 * navigates away.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;
using Management.Layout;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Management.Pages.SettingUsers
{
	[Route("/SettingUsers/ChangeEmail")]
	public class ChangeEmail : ComponentBase
	{
		/// <summary>
		/// Copied into the static CGeneral.DalvevelUserData by OnSubmit when that is still null, so
		/// the Changes and RefreshToken calls go through CGeneral.
		/// </summary>
		[Inject] private ServiceIAuthentication UserData { get; set; } = null!;
		[Inject] private NavigationManager Navigations { get; set; } = null!;
		/// <summary>
		/// Prefix for element ids; with nameof it yields "Users_EmailNew", which serves as the
		/// field id, the focus target and the EmailInputId given to ActiveationCode.
		/// </summary>
		private string InputProperty { get; set; } = "Users_";
		/// <summary>
		/// Holds the IsLoader, IsViewForm and IsSubmit flags that drive the overlay, the form's
		/// visibility and the submit button.
		/// </summary>
		private GMessage gMessage { get; set; } = new GMessage();
		/// <summary>
		/// SEADefault replaces this whole instance rather than editing it, so ActiveationCode
		/// receives a fresh object on the next render.
		/// </summary>
		private VerificationSEA SEA { get; set; } = new VerificationSEA();
		/// <summary>
		/// Form model. EmailNew must hold a non-null string from the first render, because the
		/// render and OnSubmit call ToLower and Length on it; the other fields are filled only just
		/// before posting.
		/// </summary>
		private UserChangeData gUserChange { get; set; } = new UserChangeData();

		/// <summary>
		/// Sequence numbers are fixed literals so the renderer's diff can match frames between
		/// renders; each Open must pair with its Close.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<Loading>(0);
			builder.AddAttribute(1, "IsVisible", gMessage.IsLoader);
			builder.AddAttribute(2, "IsViewForm", gMessage.IsViewForm);
			builder.CloseComponent();

			// Before the first-render permission check succeeds, only the Loading component is
			// rendered.
			if (gMessage.IsViewForm)
			{
				builder.OpenComponent<MudContainer>(3);
				builder.AddAttribute(4, "MaxWidth", MaxWidth.Medium);
				builder.AddAttribute(5, "ChildContent", (RenderFragment)(container =>
				{
					container.OpenComponent<MudPaper>(6);
					container.AddAttribute(7, "Class", "mud-elevation-5 rounded-0 mt-6 rounded-xl d-flex flex-wrap");
					container.AddAttribute(8, "Style", "width: 100%; flex-flow: row wrap; overflow: hidden; align-items: stretch;");
					container.AddAttribute(9, "Elevation", 0);
					container.AddAttribute(10, "ChildContent", (RenderFragment)(paper =>
					{
						paper.OpenComponent<MudCard>(11);
						paper.AddAttribute(12, "Style", MudThemes.UserStyle);
						paper.AddAttribute(13, "Class", "rounded-0 pa-8");
						paper.AddAttribute(14, "ChildContent", (RenderFragment)(userCard =>
						{
							userCard.OpenComponent<MudText>(15);
							userCard.AddAttribute(16, "Typo", Typo.body1);
							userCard.AddAttribute(17, "Class", "d-flex justify-space-around mt-3");
							// The logo markup is a template whose @Width, @Height and @Fill
							// placeholders are replaced, then emitted as a MarkupString so it
							// renders as raw markup, not escaped text.
							userCard.AddAttribute(18, "ChildContent", (RenderFragment)(logo =>
								logo.AddContent(19, (MarkupString)GIconOther.Dalvevel.Replace("@Width", "128px").Replace("@Height", "128px").Replace("@Fill", GIconOther.DalvevelColorLogoWhite))));
							userCard.CloseComponent();

							userCard.OpenComponent<MudText>(20);
							userCard.AddAttribute(21, "Typo", Typo.body1);
							userCard.AddAttribute(22, "Align", Align.Center);
							userCard.AddAttribute(23, "Style", MudThemes.UserTextColor);
							userCard.AddAttribute(24, "Class", "mt-4");
							userCard.AddAttribute(25, "ChildContent", (RenderFragment)(title =>
								title.AddContent(26, ResourceLabel.Change + " " + ResourceLabel.Email)));
							userCard.CloseComponent();

							userCard.OpenComponent<MudText>(27);
							userCard.AddAttribute(28, "Typo", Typo.h6);
							userCard.AddAttribute(29, "Align", Align.Center);
							userCard.AddAttribute(30, "Style", MudThemes.UserTextColor);
							userCard.AddAttribute(31, "Class", "mt-2");
							userCard.AddAttribute(32, "ChildContent", (RenderFragment)(username =>
								username.AddContent(33, CGeneral.UserInfo.Username)));
							userCard.CloseComponent();

							userCard.OpenComponent<MudText>(34);
							userCard.AddAttribute(35, "Typo", Typo.body1);
							userCard.AddAttribute(36, "Align", Align.Center);
							userCard.AddAttribute(37, "Style", MudThemes.UserTextColor);
							userCard.AddAttribute(38, "Class", "mt-2");
							userCard.AddAttribute(39, "ChildContent", (RenderFragment)(fullName =>
								fullName.AddContent(40, CGeneral.UserInfo.FullName)));
							userCard.CloseComponent();

							userCard.OpenComponent<MudText>(41);
							userCard.AddAttribute(42, "Typo", Typo.body2);
							userCard.AddAttribute(43, "Align", Align.Center);
							userCard.AddAttribute(44, "Style", MudThemes.UserTextColor);
							userCard.AddAttribute(45, "Class", "mt-2");
							// Forces left-to-right display of the mobile number whatever the page
							// direction; the email line below does the same.
							userCard.AddAttribute(46, "dir", "ltr");
							userCard.AddAttribute(47, "ChildContent", (RenderFragment)(mobile =>
								mobile.AddContent(48, CGeneral.UserInfo.MobileFull)));
							userCard.CloseComponent();

							userCard.OpenComponent<MudText>(49);
							userCard.AddAttribute(50, "Typo", Typo.body2);
							userCard.AddAttribute(51, "Align", Align.Center);
							userCard.AddAttribute(52, "Style", MudThemes.UserTextColor);
							userCard.AddAttribute(53, "Class", "mt-2");
							userCard.AddAttribute(54, "dir", "ltr");
							userCard.AddAttribute(55, "ChildContent", (RenderFragment)(email =>
								email.AddContent(56, CGeneral.UserInfo.Email)));
							userCard.CloseComponent();
						}));
						paper.CloseComponent();

						paper.OpenComponent<MudCard>(57);
						paper.AddAttribute(58, "Style", "flex: 1 14rem;");
						paper.AddAttribute(59, "Class", "pa-10 rounded-0");
						paper.AddAttribute(60, "ChildContent", (RenderFragment)(formCard =>
						{
							formCard.OpenComponent<EditForm>(61);
							formCard.AddAttribute(62, "Model", gUserChange);
							// OnSubmit takes no parameters; the factory wraps it so the
							// EditContext argument is ignored and the component re-renders when it
							// finishes.
							formCard.AddAttribute(63, "OnSubmit", EventCallback.Factory.Create<EditContext>(this, OnSubmit));
							// Browser validation is switched off; OnSubmit does all checks and
							// reports them through snackbars and focus.
							formCard.AddAttribute(64, "novalidate", true);
							formCard.AddAttribute(65, "autocomplete", "off");
							formCard.AddAttribute(66, "ChildContent", (RenderFragment<EditContext>)(context => grid =>
							{
								grid.OpenComponent<MudGrid>(67);
								grid.AddAttribute(68, "Spacing", 1);
								grid.AddAttribute(69, "ChildContent", (RenderFragment)(items =>
								{
									items.OpenComponent<MudItem>(70);
									items.AddAttribute(71, "xs", 12);
									items.AddAttribute(72, "Class", "d-flex justify-space-around");
									items.AddAttribute(73, "ChildContent", (RenderFragment)(iconItem =>
									{
										iconItem.OpenComponent<MudIcon>(74);
										iconItem.AddAttribute(75, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2c-4.97 0-9 4.03-9 9 0 4.17 2.84 7.67 6.69 8.69L12 22l2.31-2.31C18.16 18.67 21 15.17 21 11c0-4.97-4.03-9-9-9zm0 2c1.66 0 3 1.34 3 3s-1.34 3-3 3-3-1.34-3-3 1.34-3 3-3zm0 14.3c-2.5 0-4.71-1.28-6-3.22.03-1.99 4-3.08 6-3.08 1.99 0 5.970 1.09 6 3.08-1.29 1.94-3.5 3.22-6 3.22z\"/>".Replace("5.970", "5.97"));
										iconItem.AddAttribute(76, "Style", "color:var(--dalvevel-header-background);");
										iconItem.AddAttribute(77, "Size", Size.Large);
										iconItem.CloseComponent();
									}));
									items.CloseComponent();

									items.OpenComponent<MudItem>(78);
									items.AddAttribute(79, "xs", 12);
									items.AddAttribute(80, "ChildContent", (RenderFragment)(field =>
									{
										field.OpenComponent<MudTextField<string>>(81);
										field.AddAttribute(82, "id", InputProperty + nameof(gUserChange.EmailNew));
										field.AddAttribute(83, "Label", ResourceLabel.Email + " " + ResourceLabel.New);
										field.AddAttribute(84, "Required", true);
										// An empty error text means a blank field shows no
										// message; OnSubmit only moves focus back to it.
										field.AddAttribute(85, "RequiredError", "");
										// Updates the value on every keystroke, so the IsDisabled
										// state of the activation component follows the typed
										// address live.
										field.AddAttribute(86, "Immediate", true);
										field.AddAttribute(87, "MaxLength", 80);
										field.AddAttribute(88, "InputType", InputType.Text);
										field.AddAttribute(89, "Mask", RegexMask.Email());
										field.AddAttribute(90, "Variant", MudThemes._Variant);
										field.AddAttribute(91, "Margin", MudThemes._Margin);
										field.AddAttribute(92, "Adornment", Adornment.Start);
										field.AddAttribute(93, "AdornmentIcon", Icons.Material.Filled.Email);
										field.AddAttribute(94, "IconSize", MudThemes._Size);
										// The address is locked while SEA reports either SmsIsRun
										// or EmailIsRun.
										field.AddAttribute(95, "Disabled", SEA.SmsIsRun || SEA.EmailIsRun);
										field.AddAttribute(96, "FullWidth", true);
										field.AddAttribute(97, "Value", gUserChange.EmailNew);
										// Writes the typed text into the model; because the
										// callback targets this component, it re-renders
										// afterwards.
										field.AddAttribute(98, "ValueChanged", EventCallback.Factory.Create<string>(this, value => gUserChange.EmailNew = value));
										field.CloseComponent();
									}));
									items.CloseComponent();

									items.OpenComponent<MudItem>(99);
									items.AddAttribute(100, "xs", 12);
									items.AddAttribute(101, "ChildContent", (RenderFragment)(activation =>
									{
										activation.OpenComponent<ActiveationCode>(102);
										activation.AddAttribute(103, "SendClick", EventCallback.Factory.Create(this, SEASendClick));
										// Sending stays disabled until the lowercased new address
										// passes GGeneral.IsValidEmail.
										activation.AddAttribute(104, "IsDisabled", !GGeneral.IsValidEmail(gUserChange.EmailNew.ToLower()));
										activation.AddAttribute(105, "Authenticator", SEA.IsAuthenticator);
										activation.AddAttribute(106, "Sms", SEA.IsSms);
										activation.AddAttribute(107, "SmsMobile", CGeneral.UserInfo.MobileFull);
										activation.AddAttribute(108, "SmsInputId", "");
										activation.AddAttribute(109, "SmsPattern", SmsPattern.dalvevelsmsactive);
										activation.AddAttribute(110, "SmsFormType", FormType.Send);
										activation.AddAttribute(111, "Email", SEA.IsEmail);
										activation.AddAttribute(112, "EmailInput", gUserChange.EmailNew.ToLower());
										activation.AddAttribute(113, "EmailInputId", InputProperty + nameof(gUserChange.EmailNew));
										activation.AddAttribute(114, "EmailSubject", "");
										activation.AddAttribute(115, "EmailHeader", "");
										activation.AddAttribute(116, "EmailBody", "");
										activation.AddAttribute(117, "EmailFooter", "");
										activation.AddAttribute(118, "EmailFormType", FormType.QueryVerification);
										// The same SEA reference is shared, so values the child
										// sets on it, such as the entered codes, are visible to
										// OnSubmit.
										activation.AddAttribute(119, "SEA", SEA);
										activation.AddAttribute(120, "InputUsername", "");
										activation.AddAttribute(121, "InputUsernameNew", "");
										activation.AddAttribute(122, "InputOld", CGeneral.UserInfo.Email);
										activation.AddAttribute(123, "InputFocus", InputProperty + nameof(gUserChange.EmailNew));
										// The duplicate-error text has its @@ placeholder replaced
										// with the Email label.
										activation.AddAttribute(124, "InputAlert", ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Email));
										activation.CloseComponent();
									}));
									items.CloseComponent();

									items.OpenComponent<MudItem>(125);
									items.AddAttribute(126, "xs", 12);
									items.AddAttribute(127, "Class", "mt-3");
									items.AddAttribute(128, "ChildContent", (RenderFragment)(button =>
									{
										button.OpenComponent<MudButton>(129);
										button.AddAttribute(130, "ButtonType", ButtonType.Submit);
										button.AddAttribute(131, "Variant", MudThemes._VariantButton);
										button.AddAttribute(132, "StartIcon", Icons.Material.Filled.Save);
										button.AddAttribute(133, "Color", Color.Primary);
										// Disabled from the moment OnSubmit sets IsSubmit until a
										// failed request clears it.
										button.AddAttribute(134, "Disabled", gMessage.IsSubmit);
										button.AddAttribute(135, "FullWidth", true);
										button.AddAttribute(136, "ChildContent", (RenderFragment)(label =>
											label.AddContent(137, ResourceBottom.Ok)));
										button.CloseComponent();
									}));
									items.CloseComponent();
								}));
								grid.CloseComponent();
							}));
							formCard.CloseComponent();
						}));
						paper.CloseComponent();
					}));
					container.CloseComponent();
				}));
				builder.CloseComponent();
			}
		}

		/// <summary>
		/// Yields once and re-renders so changes the child made to SEA show up.
		/// </summary>
		private async Task SEASendClick()
		{
			await Task.Delay(1);
			StateHasChanged();
		}
		/// <summary>
		/// Builds a fresh SEA and enables only the channels the account supports. SMS needs PreCode
		/// equal to GGeneral.DefaultPreCode and a nonzero Mobile, email needs a non-empty current
		/// address, and the authenticator needs a non-empty GoogleKey. For example, a user with a
		/// default-prefix mobile, no email and no key gets SMS alone.
		/// </summary>
		private async Task SEADefault()
		{
			await Task.Delay(1);
			this.SEA = new VerificationSEA();
			this.SEA.IsLoader = false;
			this.SEA.IsSms = CGeneral.UserInfo.PreCode == GGeneral.DefaultPreCode && CGeneral.UserInfo.Mobile != 0;
			this.SEA.IsEmail = CGeneral.UserInfo.Email.Length > 0;
			this.SEA.IsAuthenticator = CGeneral.UserInfo.GoogleKey.Length > 0;
			this.SEA.SmsTitle = ResourceBottom.ActiveationSendSms;
			this.SEA.SmsSeconds = ResourceLabel.TimerAwait;
			this.SEA.EmailTitle = ResourceBottom.ActiveationSendEmail;
			this.SEA.EmailSeconds = ResourceLabel.TimerAwait;
			StateHasChanged();
		}
		/// <summary>
		/// The checks run in a fixed order and the first one that fails returns early. Only when
		/// all of them pass are the save request and the notifications sent.
		/// </summary>
		private async Task OnSubmit()
		{
			await Task.Delay(1);
			if (CGeneral.DalvevelUserData == null) { CGeneral.DalvevelUserData = UserData; }
			// Stops a second submit while a request is in flight.
			if (gMessage.IsSubmit) { return; }
			// With no channel enabled the change cannot be verified, so the user is warned and
			// nothing is sent.
			if (!this.SEA.IsSms
			&& !this.SEA.IsEmail
			&& !this.SEA.IsAuthenticator) { CGeneral.OnSnackbar(ResourceMessage.AlertSEA, MudBlazor.Severity.Warning); await CGeneral.SetFocus(InputProperty + nameof(gUserChange.EmailNew)); return; }
			else
			if (gUserChange.EmailNew.Length == 0) { await CGeneral.SetFocus(InputProperty + nameof(gUserChange.EmailNew)); return; }
			else
			if (!GGeneral.IsValidEmail(gUserChange.EmailNew.ToLower())) { CGeneral.OnSnackbar(ResourceMessage.AlertEmail, MudBlazor.Severity.Warning); await CGeneral.SetFocus(InputProperty + nameof(gUserChange.EmailNew)); return; }
			else
			if (this.SEA.IsSms)
			{
				// A code needs at least six characters before it is compared: "12345" only
				// refocuses the field, while "123456" is checked against SmsPostCode.
				if (this.SEA.SmsGetCode.Length <= 5) { await CGeneral.SetFocus(this.SEA.InputProperty + nameof(this.SEA.SmsGetCode)); return; }
				else
				if (this.SEA.SmsGetCode != this.SEA.SmsPostCode)
				{
					// A wrong code is cleared before the warning so the user re-enters it; the
					// label in the message names the failing channel.
					this.SEA.SmsGetCode = string.Empty; StateHasChanged();
					CGeneral.OnSnackbar(ResourceMessage.AlertVerification.Replace("@@", ResourceLabel.Mobile), MudBlazor.Severity.Warning); await CGeneral.SetFocus(this.SEA.InputProperty + nameof(this.SEA.SmsGetCode)); return;
				}
			}
			// This block and the authenticator block stand outside the else chain, so every
			// enabled channel must pass, not just the first.
			if (this.SEA.IsEmail)
			{
				if (this.SEA.EmailGetCode.Length <= 5) { await CGeneral.SetFocus(this.SEA.InputProperty + nameof(this.SEA.EmailGetCode)); return; }
				else
				if (this.SEA.EmailGetCode != this.SEA.EmailPostCode)
				{
					this.SEA.EmailGetCode = string.Empty; StateHasChanged();
					CGeneral.OnSnackbar(ResourceMessage.AlertVerification.Replace("@@", ResourceLabel.Email), MudBlazor.Severity.Warning); await CGeneral.SetFocus(this.SEA.InputProperty + nameof(this.SEA.EmailGetCode)); return;
				}
			}
			if (this.SEA.IsAuthenticator)
			{
				if (this.SEA.GoogleGetCode.Length <= 5) { await CGeneral.SetFocus(this.SEA.InputProperty + nameof(this.SEA.GoogleGetCode)); return; }
				else
				if (!GoogleAuthenticator.Verify(CGeneral.UserInfo.GoogleKey, this.SEA.GoogleGetCode))
				{
					this.SEA.GoogleGetCode = string.Empty; StateHasChanged();
					CGeneral.OnSnackbar(ResourceMessage.AlertVerification.Replace("@@", ResourceLabel.GoogleAuthenticator), MudBlazor.Severity.Warning); await CGeneral.SetFocus(this.SEA.InputProperty + nameof(this.SEA.GoogleGetCode)); return;
				}
			}
			await Task.Delay(1);
			// Identity fields are filled only after verification; the current address is
			// lowercased before posting.
			gUserChange.UserId = CGeneral.UserInfo.UserId;
			gUserChange.Username = CGeneral.UserInfo.Username;
			gUserChange.Email = CGeneral.UserInfo.Email.ToLower();
			// Both flags are set and the page re-rendered before the request, so the overlay shows
			// and the button is disabled while it runs.
			gMessage.IsSubmit = true; gMessage.IsLoader = true; StateHasChanged();
			string requestUser = JsonSerializer.Serialize(gUserChange);
			// On failure the flags are cleared and SEADefault swaps in a fresh SEA, so any codes
			// already entered are discarded.
			if (!await CGeneral.DalvevelUserData.Changes(GApiType.UserChange, requestUser)) { await Task.Delay(1); gMessage.IsSubmit = false; gMessage.IsLoader = false; await SEADefault(); StateHasChanged(); return; }
			if (gUserChange.EmailNew.Length > 1)
			{
				await Task.Delay(1);
				// CGeneral.UserInfo still holds the old data here, since RefreshToken runs later.
				// An empty current address gives a "Register" title; otherwise the title reads
				// "Change".
				string EmailTitle = (CGeneral.UserInfo.Email.Length == 0 ? ResourceLabel.Register : ResourceLabel.Change) + " " + ResourceLabel.Email;
				// The body template's @@, Date, Time and Desc markers are replaced. Desc takes the
				// second '|'-separated word of Body_Word for a first registration and the first
				// word for a change. Hour and minute are not zero-padded, so 09:05 becomes "9:5".
				string EmailMassage = ResourceLabel_Email.Body_LoginSuccess.Replace("@@", ResourceLabel.Email).Replace("Date", GPersionDate.FaTodays()).Replace("Time", DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString()).Replace("Desc", CGeneral.UserInfo.Email.Length == 0 ? ResourceLabel.Register + " " + ResourceLabel_Email.Body_Word.Split("|")[1] + "." : ResourceLabel.Change + " " + ResourceLabel_Email.Body_Word.Split("|")[0] + ".") + " " + ResourceLabel_Email.Body_General;
				await CGeneral.SendEmail(gUserChange.EmailNew, EmailTitle, EmailMassage, false);
				await Task.Delay(1);
			}
			// An SMS notice goes out only when a mobile number is on record; the pattern's Code
			// value carries the Email label.
			if (CGeneral.UserInfo.Mobile != 0) { await CGeneral.SendSmsPattern(SmsPattern.dalvevelcode, CGeneral.UserInfo.MobileFull, JsonSerializer.Serialize(new { Code = ResourceLabel.Email }), false); }
			// Refreshes the token after the change is saved.
			await CGeneral.DalvevelUserData.RefreshToken();
			// Shows the success message, then leaves for CGeneral.DefaultUrl.
			CGeneral.OnSnackbar(ResourceMessage.AlertUserChange.Replace("@@", ResourceLabel.Email), Severity.Success); Navigations.NavigateTo(CGeneral.DefaultUrl, false);
		}
		protected override async Task OnAfterRenderAsync(bool FirstRender)
		{
			await Task.Delay(1);
			if (FirstRender)
			{
				// If the permission check fails, IsViewForm stays false and the page keeps showing
				// only Loading.
				if (await CGeneral.UserFormPermission())
				{
					await SEADefault();
					gMessage.IsSubmit = false; gMessage.IsLoader = false; gMessage.IsViewForm = true; StateHasChanged();
					// Runs after the form was re-rendered with IsViewForm set, so the focus target
					// has been rendered.
					await CGeneral.SetFocus(InputProperty + nameof(gUserChange.EmailNew));
				}
			}
			// The synchronous base OnAfterRender is called with the same flag after the page's own
			// work.
			base.OnAfterRender(FirstRender);
		}
	}
}
