/*
 * Shows a page where the signed-in user picks a new username, proves who they are through each
 * verification channel the account supports, and submits the change. On the first render,
 * OnAfterRenderAsync checks form permission, builds the verification state with SEADefault and
 * then reveals the form. BuildRenderTree draws a user card and a form. The same SEA object is
 * passed to the ActiveationCode component, and OnSubmit later reads the entered and sent codes
 * from it. OnSubmit validates the new name and every enabled code, posts the change, sends
 * notices, logs out and goes to the login page. The gMessage flags drive the loader, the form's
 * visibility and the submit button throughout.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Security.Cryptography;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using MudBlazor;
using GEntitieLite;
using Google.Authenticator;
using Management.Layout;

namespace Management.Pages.SettingUsers
{
	[Route("/SettingUsers/ChangeUsername")]
	public class ChangeUsername : ComponentBase
	{
		#region An_property

		/// <summary>
		/// OnSubmit copies this into CGeneral.DalvevelUserData when that static is still null, and
		/// that instance then carries the Changes and Logout calls.
		/// </summary>
		[Inject] private ServiceIAuthentication UserData { get; set; }
		[Inject] private NavigationManager Navigations { get; set; }

		#endregion

		#region Definition

		// General
		private string InputProperty = "Users_";
		/// <summary>
		/// Holds the IsLoader, IsViewForm and IsSubmit flags that the render tree reads, so
		/// changing them and calling StateHasChanged switches the loader, the form and the submit
		/// button.
		/// </summary>
		private GMessage gMessage = new GMessage();
		/// <summary>
		/// SEADefault replaces this object entirely, which drops any codes entered before, such as
		/// after a failed server change.
		/// </summary>
		private VerificationSEA SEA = new VerificationSEA();
		// Users
		private UserChangeData gUserChange = new UserChangeData();

		#endregion

		#region Render

		/// <summary>
		/// Renders the Loading overlay on every pass, and the form only once IsViewForm is set.
		/// Sequence numbers are fixed literals so Blazor's diffing can match frames between
		/// renders, so keep them constant and unique when editing.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<Loading>(0);
			builder.AddComponentParameter(1, "IsVisible", gMessage.IsLoader);
			builder.AddComponentParameter(2, "IsViewForm", gMessage.IsViewForm);
			builder.CloseComponent();

			// IsViewForm becomes true only after the permission check in OnAfterRenderAsync
			// succeeds, so until then only the Loading component is drawn.
			if (gMessage.IsViewForm)
			{
				builder.OpenComponent<MudContainer>(3);
				builder.AddComponentParameter(4, "MaxWidth", MaxWidth.Medium);
				builder.AddAttribute(5, "ChildContent", (RenderFragment)(containerBuilder =>
				{
					containerBuilder.OpenComponent<MudPaper>(6);
					containerBuilder.AddComponentParameter(7, "Class", "mud-elevation-5 rounded-0 mt-6 rounded-xl d-flex flex-wrap");
					containerBuilder.AddComponentParameter(8, "Style", "width: 100%; flex-flow: row wrap; overflow: hidden; align-items: stretch;");
					containerBuilder.AddComponentParameter(9, "Elevation", 0);
					containerBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(paperBuilder =>
					{
						// User information card
						paperBuilder.OpenComponent<MudCard>(11);
						paperBuilder.AddComponentParameter(12, "Style", MudThemes.UserStyle);
						paperBuilder.AddComponentParameter(13, "Class", "rounded-0 pa-8");
						paperBuilder.AddAttribute(14, "ChildContent", (RenderFragment)(infoBuilder =>
						{
							infoBuilder.OpenComponent<MudText>(15);
							infoBuilder.AddComponentParameter(16, "Typo", Typo.body1);
							infoBuilder.AddComponentParameter(17, "Class", "d-flex justify-space-around mt-3");
							infoBuilder.AddAttribute(18, "ChildContent", (RenderFragment)(textBuilder =>
							{
								// Fills the width, height and fill placeholders of the logo markup
								// before emitting it as raw markup.
								textBuilder.AddContent(19, new MarkupString(GIconOther.Dalvevel.Replace("@Width", "128px").Replace("@Height", "128px").Replace("@Fill", GIconOther.DalvevelColorLogoWhite)));
							}));
							infoBuilder.CloseComponent();

							infoBuilder.OpenComponent<MudText>(21);
							infoBuilder.AddComponentParameter(22, "Typo", Typo.body1);
							infoBuilder.AddComponentParameter(23, "Align", Align.Center);
							infoBuilder.AddComponentParameter(24, "Style", MudThemes.UserTextColor);
							infoBuilder.AddComponentParameter(25, "Class", "mt-4");
							infoBuilder.AddAttribute(26, "ChildContent", (RenderFragment)(textBuilder =>
							{
								textBuilder.AddContent(27, ResourceLabel.Change);
								textBuilder.AddContent(28, " ");
								textBuilder.AddContent(29, ResourceLabel.Username);
							}));
							infoBuilder.CloseComponent();

							infoBuilder.OpenComponent<MudText>(31);
							infoBuilder.AddComponentParameter(32, "Typo", Typo.h6);
							infoBuilder.AddComponentParameter(33, "Align", Align.Center);
							infoBuilder.AddComponentParameter(34, "Style", MudThemes.UserTextColor);
							infoBuilder.AddComponentParameter(35, "Class", "mt-2");
							infoBuilder.AddAttribute(36, "ChildContent", (RenderFragment)(textBuilder =>
							{
								// The info card reads straight from CGeneral.UserInfo, so it shows
								// the account's current username, not the one being typed.
								textBuilder.AddContent(37, CGeneral.UserInfo.Username);
							}));
							infoBuilder.CloseComponent();

							infoBuilder.OpenComponent<MudText>(39);
							infoBuilder.AddComponentParameter(40, "Typo", Typo.body1);
							infoBuilder.AddComponentParameter(41, "Align", Align.Center);
							infoBuilder.AddComponentParameter(42, "Style", MudThemes.UserTextColor);
							infoBuilder.AddComponentParameter(43, "Class", "mt-2");
							infoBuilder.AddAttribute(44, "ChildContent", (RenderFragment)(textBuilder =>
							{
								textBuilder.AddContent(45, CGeneral.UserInfo.FullName);
							}));
							infoBuilder.CloseComponent();

							infoBuilder.OpenComponent<MudText>(47);
							infoBuilder.AddComponentParameter(48, "Typo", Typo.body2);
							infoBuilder.AddComponentParameter(49, "Align", Align.Center);
							infoBuilder.AddComponentParameter(50, "Style", MudThemes.UserTextColor);
							infoBuilder.AddComponentParameter(51, "Class", "mt-2");
							infoBuilder.AddComponentParameter(52, "dir", "ltr");
							infoBuilder.AddAttribute(53, "ChildContent", (RenderFragment)(textBuilder =>
							{
								textBuilder.AddContent(54, CGeneral.UserInfo.MobileFull);
							}));
							infoBuilder.CloseComponent();

							infoBuilder.OpenComponent<MudText>(56);
							infoBuilder.AddComponentParameter(57, "Typo", Typo.body2);
							infoBuilder.AddComponentParameter(58, "Align", Align.Center);
							infoBuilder.AddComponentParameter(59, "Style", MudThemes.UserTextColor);
							infoBuilder.AddComponentParameter(60, "Class", "mt-2");
							infoBuilder.AddComponentParameter(61, "dir", "ltr");
							infoBuilder.AddAttribute(62, "ChildContent", (RenderFragment)(textBuilder =>
							{
								textBuilder.AddContent(63, CGeneral.UserInfo.Email);
							}));
							infoBuilder.CloseComponent();
						}));
						paperBuilder.CloseComponent();

						// Form card
						paperBuilder.OpenComponent<MudCard>(65);
						paperBuilder.AddComponentParameter(66, "Style", "flex: 1 14rem;");
						paperBuilder.AddComponentParameter(67, "Class", "pa-10 rounded-0");
						paperBuilder.AddAttribute(68, "ChildContent", (RenderFragment)(cardBuilder =>
						{
							cardBuilder.OpenComponent<EditForm>(69);
							cardBuilder.AddComponentParameter(70, "Model", gUserChange);
							// Wiring OnSubmit through EventCallback makes Blazor re-render after
							// the handler's task completes, on top of the explicit StateHasChanged
							// calls inside it.
							cardBuilder.AddComponentParameter(71, "OnSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(OnSubmit)));
							// Browser validation is turned off, so every rule for the new username
							// is enforced by hand in OnSubmit.
							cardBuilder.AddComponentParameter(72, "novalidate", true);
							cardBuilder.AddComponentParameter(73, "autocomplete", "off");
							cardBuilder.AddAttribute(74, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
							{
								formBuilder.OpenComponent<MudGrid>(75);
								formBuilder.AddComponentParameter(76, "Spacing", 1);
								formBuilder.AddAttribute(77, "ChildContent", (RenderFragment)(gridBuilder =>
								{
									gridBuilder.OpenComponent<MudItem>(78);
									gridBuilder.AddComponentParameter(79, "xs", 12);
									gridBuilder.AddComponentParameter(80, "Class", "d-flex justify-space-around");
									gridBuilder.AddAttribute(81, "ChildContent", (RenderFragment)(itemBuilder =>
									{
										itemBuilder.OpenComponent<MudIcon>(82);
										itemBuilder.AddComponentParameter(83, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2c-4.97 0-9 4.03-9 9 0 4.17 2.84 7.67 6.69 8.69L12 22l2.31-2.31C18.16 18.67 21 15.17 21 11c0-4.97-4.03-9-9-9zm0 2c1.66 0 3 1.34 3 3s-1.34 3-3 3-3-1.34-3-3 1.34-3 3-3zm0 14.3c-2.5 0-4.71-1.28-6-3.22.03-1.99 4-3.08 6-3.08 1.99 0 5.97 1.09 6 3.08-1.29 1.94-3.5 3.22-6 3.22z\"/>");
										itemBuilder.AddComponentParameter(84, "Style", "color:var(--dalvevel-header-background);");
										itemBuilder.AddComponentParameter(85, "Size", Size.Large);
										itemBuilder.CloseComponent();
									}));
									gridBuilder.CloseComponent();

									gridBuilder.OpenComponent<MudItem>(87);
									gridBuilder.AddComponentParameter(88, "xs", 12);
									gridBuilder.AddAttribute(89, "ChildContent", (RenderFragment)(itemBuilder =>
									{
										itemBuilder.OpenComponent<MudTextField<string>>(90);
										// The id is InputProperty plus the property name, giving
										// "Users_UsernameNew". The SetFocus calls build the same
										// string, so the two must stay in step.
										itemBuilder.AddComponentParameter(91, "id", InputProperty + nameof(gUserChange.UsernameNew).ToString());
										itemBuilder.AddComponentParameter(92, "Label", ResourceLabel.Username + " " + ResourceLabel.New);
										itemBuilder.AddComponentParameter(93, "AutoFocus", true);
										itemBuilder.AddComponentParameter(94, "Required", true);
										itemBuilder.AddComponentParameter(95, "RequiredError", string.Empty);
										itemBuilder.AddComponentParameter(96, "MaxLength", 30);
										itemBuilder.AddComponentParameter(97, "Immediate", true);
										itemBuilder.AddComponentParameter(98, "Variant", MudThemes._Variant);
										itemBuilder.AddComponentParameter(99, "Margin", MudThemes._Margin);
										itemBuilder.AddComponentParameter(100, "Adornment", Adornment.Start);
										itemBuilder.AddComponentParameter(101, "AdornmentIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 1L3 5v6c0 5.55 3.84 10.74 9 12 5.16-1.26 9-6.45 9-12V5l-9-4zm-2 16l-4-4 1.41-1.41L10 14.17l6.59-6.59L18 9l-8 8z\"/>");
										itemBuilder.AddComponentParameter(102, "IconSize", MudThemes._Size);
										// Editing is locked while an SMS or email code send is
										// running, as reported by the SEA flags.
										itemBuilder.AddComponentParameter(103, "Disabled", SEA.SmsIsRun || SEA.EmailIsRun);
										itemBuilder.AddComponentParameter(104, "FullWidth", true);
										itemBuilder.AddComponentParameter(105, "Class", "direction-ltr");
										itemBuilder.AddComponentParameter(106, "Value", gUserChange.UsernameNew);
										// With Immediate set, this runs on every keystroke, so
										// IsDisabled on the verification component below is
										// recomputed as the user types.
										itemBuilder.AddComponentParameter(107, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { gUserChange.UsernameNew = value; }));
										itemBuilder.CloseComponent();
									}));
									gridBuilder.CloseComponent();

									gridBuilder.OpenComponent<MudItem>(109);
									gridBuilder.AddComponentParameter(110, "xs", 12);
									gridBuilder.AddAttribute(111, "ChildContent", (RenderFragment)(itemBuilder =>
									{
										itemBuilder.OpenComponent<ActiveationCode>(112);
										itemBuilder.AddComponentParameter(113, "SendClick", EventCallback.Factory.Create(this, new Func<Task>(SEASendClick)));
										// Sending codes stays disabled until the new name has at
										// least 3 characters, the same minimum OnSubmit enforces.
										itemBuilder.AddComponentParameter(114, "IsDisabled", gUserChange.UsernameNew.Length < 3);
										itemBuilder.AddComponentParameter(115, "Authenticator", SEA.IsAuthenticator);
										itemBuilder.AddComponentParameter(116, "Sms", SEA.IsSms);
										itemBuilder.AddComponentParameter(117, "SmsMobile", CGeneral.UserInfo.MobileFull);
										itemBuilder.AddComponentParameter(118, "SmsInputId", string.Empty);
										itemBuilder.AddComponentParameter(119, "SmsPattern", SmsPattern.Verification);
										itemBuilder.AddComponentParameter(120, "SmsFormType", FormType.Change);
										itemBuilder.AddComponentParameter(121, "Email", SEA.IsEmail);
										itemBuilder.AddComponentParameter(122, "EmailInput", CGeneral.UserInfo.Email);
										itemBuilder.AddComponentParameter(123, "EmailInputId", string.Empty);
										// The subject says Change when the account already has a
										// username and Register when the current username is
										// empty.
										itemBuilder.AddComponentParameter(124, "EmailSubject", ResourceLabel_Email.Subject_Verification.Replace("@@", ResourceLabel.Noun + " " + (CGeneral.UserInfo.Username.Length != 0 ? ResourceLabel.Change : ResourceLabel.Register) + " " + ResourceLabel.Username));
										itemBuilder.AddComponentParameter(125, "EmailHeader", string.Empty);
										itemBuilder.AddComponentParameter(126, "EmailBody", ResourceLabel_Email.Body_Change.Replace("@@", ResourceLabel.Username));
										// The old username is added to the email footer only when
										// one exists, followed by the general body text.
										itemBuilder.AddComponentParameter(127, "EmailFooter", (CGeneral.UserInfo.Username.Length != 0 ? "<br /> " + ResourceLabel.Username + " " + ResourceLabel.Old + " : " + CGeneral.UserInfo.Username : string.Empty) + " <br /><br /> " + ResourceLabel_Email.Body_General);
										itemBuilder.AddComponentParameter(128, "EmailFormType", FormType.Email);
										// The shared SEA instance is handed to the component, and
										// OnSubmit compares the GetCode and PostCode values it
										// holds.
										itemBuilder.AddComponentParameter(129, "SEA", SEA);
										itemBuilder.AddComponentParameter(130, "InputUsername", CGeneral.UserInfo.Username);
										itemBuilder.AddComponentParameter(131, "InputUsernameNew", gUserChange.UsernameNew);
										itemBuilder.AddComponentParameter(132, "InputOld", string.Empty);
										itemBuilder.AddComponentParameter(133, "InputFocus", InputProperty + nameof(gUserChange.UsernameNew).ToString());
										itemBuilder.AddComponentParameter(134, "InputAlert", ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Username));
										itemBuilder.CloseComponent();
									}));
									gridBuilder.CloseComponent();

									gridBuilder.OpenComponent<MudItem>(136);
									gridBuilder.AddComponentParameter(137, "xs", 12);
									gridBuilder.AddComponentParameter(138, "Class", "mt-3");
									gridBuilder.AddAttribute(139, "ChildContent", (RenderFragment)(itemBuilder =>
									{
										itemBuilder.OpenComponent<MudButton>(140);
										itemBuilder.AddComponentParameter(141, "ButtonType", ButtonType.Submit);
										itemBuilder.AddComponentParameter(142, "Variant", MudThemes._VariantButton);
										itemBuilder.AddComponentParameter(143, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17 3H5c-1.11 0-2 .9-2 2v14c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2V7l-4-4zm-5 16c-1.66 0-3-1.34-3-3s1.34-3 3-3 3 1.34 3 3-1.34 3-3 3zm3-10H5V5h10v4z\"/>");
										itemBuilder.AddComponentParameter(144, "Color", Color.Primary);
										// Disabled while a submit is in flight, which together
										// with the IsSubmit check in OnSubmit blocks a second
										// request.
										itemBuilder.AddComponentParameter(145, "Disabled", gMessage.IsSubmit);
										itemBuilder.AddComponentParameter(146, "FullWidth", true);
										itemBuilder.AddAttribute(147, "ChildContent", (RenderFragment)(buttonBuilder =>
										{
											buttonBuilder.AddContent(148, ResourceBottom.Ok);
										}));
										itemBuilder.CloseComponent();
									}));
									gridBuilder.CloseComponent();
								}));
								formBuilder.CloseComponent();
							}));
							cardBuilder.CloseComponent();
						}));
						paperBuilder.CloseComponent();
					}));
					containerBuilder.CloseComponent();
				}));
				builder.CloseComponent();
			}
		}

		#endregion Render

		#region event_Form
		/// <summary>
		/// Only yields and re-renders, so any changes the verification component made to SEA become
		/// visible in this page's markup, such as the disabled username field.
		/// </summary>
		private async Task SEASendClick()
		{
			await Task.Delay(1);

			StateHasChanged();
		}
		/// <summary>
		/// Resets verification to a fresh state and decides which channels are required from the
		/// current user's data. It is called on first render and again after a failed change.
		/// </summary>
		private async Task SEADefault()
		{
			await Task.Delay(1);

			SEA = new VerificationSEA();

			SEA.IsLoader = false;

			// SMS is required only when the account's pre-code equals GGeneral.DefaultPreCode and
			// a mobile number is stored. With a different pre-code, SMS is skipped even if a
			// number exists.
			SEA.IsSms = CGeneral.UserInfo.PreCode == GGeneral.DefaultPreCode && CGeneral.UserInfo.Mobile != 0 ? true : false;
			// Email and authenticator are each required whenever their stored value is non-empty,
			// so an account can need two or three codes at once.
			SEA.IsEmail = CGeneral.UserInfo.Email.Length != 0 ? true : false;
			SEA.IsAuthenticator = CGeneral.UserInfo.GoogleKey.Length != 0 ? true : false;

			SEA.SmsTitle = ResourceBottom.ActiveationSendSms;
			SEA.SmsSeconds = ResourceLabel.TimerAwait;
			SEA.EmailTitle = ResourceBottom.ActiveationSendEmail;
			SEA.EmailSeconds = ResourceLabel.TimerAwait;

			StateHasChanged();
		}
		/// <summary>
		/// Checks run in a fixed order: double-submit guard, at least one channel, the name
		/// differing from the current one, empty, minimum length, allowed characters, then each
		/// enabled code. Each failure shows a warning where one applies, focuses the offending
		/// field and returns, so nothing is sent until all pass.
		/// </summary>
		private async Task OnSubmit()
		{
			await Task.Delay(1);

			// The shared user-data service is filled lazily from the injected one so the Changes
			// and Logout calls below have an instance.
			if (CGeneral.DalvevelUserData == null)
			{
				CGeneral.DalvevelUserData = UserData;
			}

			// A submit already in progress makes any further click return at once.
			if (gMessage.IsSubmit == true)
			{
				return;
			}

			// An account with no SMS, email or authenticator cannot prove identity, so the change
			// is refused.
			if (SEA.IsSms == false && SEA.IsEmail == false && SEA.IsAuthenticator == false)
			{
				CGeneral.OnSnackbar(ResourceMessage.AlertSEA, Severity.Warning);

				await CGeneral.SetFocus(InputProperty + nameof(gUserChange.UsernameNew).ToString());

				return;
			}

			// The comparison ignores case, so "Alice" against a current "alice" counts as the same
			// name and is rejected as a duplicate.
			if (gUserChange.UsernameNew.ToLower() == CGeneral.UserInfo.Username.ToLower())
			{
				CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.Username), Severity.Warning);

				await CGeneral.SetFocus(InputProperty + nameof(gUserChange.UsernameNew).ToString());

				return;
			}

			// An empty name only moves focus and shows no message, matching the empty
			// RequiredError on the field.
			if (gUserChange.UsernameNew.Length == 0)
			{
				await CGeneral.SetFocus(InputProperty + nameof(gUserChange.UsernameNew).ToString());

				return;
			}

			// For example "ab" has length 2 and fails here, with "3" and the username label put
			// into the message.
			if (gUserChange.UsernameNew.Length < 3)
			{
				CGeneral.OnSnackbar(ResourceMessage.AlertNumberFieldMinLen.Replace("@@", "3").Replace("##", ResourceLabel.Username), Severity.Warning);

				await CGeneral.SetFocus(InputProperty + nameof(gUserChange.UsernameNew).ToString());

				return;
			}

			if (!GGeneral.IsValidUsername(gUserChange.UsernameNew))
			{
				CGeneral.OnSnackbar(ResourceMessage.AlertUsername, Severity.Warning);

				await CGeneral.SetFocus(InputProperty + nameof(gUserChange.UsernameNew).ToString());

				return;
			}

			#region Check_Validation

			// Each enabled channel must pass on its own. A code of 5 or fewer characters counts as
			// not yet entered and only moves focus, so a code needs at least 6 characters to be
			// compared.
			if (SEA.IsSms == true)
			{
				if (SEA.SmsGetCode.Length <= 5)
				{
					await CGeneral.SetFocus(SEA.InputProperty + nameof(SEA.SmsGetCode).ToString());

					return;
				}

				// On a mismatch, the entered code is cleared and the page re-rendered before the
				// warning, so the user retypes from an empty box.
				if (SEA.SmsGetCode != SEA.SmsPostCode)
				{
					SEA.SmsGetCode = string.Empty;

					StateHasChanged();

					CGeneral.OnSnackbar(ResourceMessage.AlertVerification.Replace("@@", ResourceLabel.Mobile), Severity.Warning);

					await CGeneral.SetFocus(SEA.InputProperty + nameof(SEA.SmsGetCode).ToString());

					return;
				}
			}

			if (SEA.IsEmail == true)
			{
				if (SEA.EmailGetCode.Length <= 5)
				{
					await CGeneral.SetFocus(SEA.InputProperty + nameof(SEA.EmailGetCode).ToString());

					return;
				}

				if (SEA.EmailGetCode != SEA.EmailPostCode)
				{
					SEA.EmailGetCode = string.Empty;

					StateHasChanged();

					CGeneral.OnSnackbar(ResourceMessage.AlertVerification.Replace("@@", ResourceLabel.Email), Severity.Warning);

					await CGeneral.SetFocus(SEA.InputProperty + nameof(SEA.EmailGetCode).ToString());

					return;
				}
			}

			if (SEA.IsAuthenticator == true)
			{
				if (SEA.GoogleGetCode.Length <= 5)
				{
					await CGeneral.SetFocus(SEA.InputProperty + nameof(SEA.GoogleGetCode).ToString());

					return;
				}

				// The authenticator code is checked locally against the user's stored key rather
				// than against a code that was sent.
				if (GoogleAuthenticator.Verify(CGeneral.UserInfo.GoogleKey, SEA.GoogleGetCode) == false)
				{
					SEA.GoogleGetCode = string.Empty;

					StateHasChanged();

					CGeneral.OnSnackbar(ResourceMessage.AlertVerification.Replace("@@", ResourceLabel.GoogleAuthenticator), Severity.Warning);

					await CGeneral.SetFocus(SEA.InputProperty + nameof(SEA.GoogleGetCode).ToString());

					return;
				}
			}

			#endregion Check_Validation

			await Task.Delay(1);

			// Both the old and new names are lowercased before serializing, so the server receives
			// case-normalized values.
			gUserChange.UserId = CGeneral.UserInfo.UserId;
			gUserChange.Username = CGeneral.UserInfo.Username.ToLower();
			gUserChange.UsernameNew = gUserChange.UsernameNew.ToLower();

			// The flags are set before the awaited request so the button is disabled and the
			// loader shown while it runs.
			gMessage.IsSubmit = true;
			gMessage.IsLoader = true;

			StateHasChanged();

			// On failure, the flags are restored and SEA is reset through SEADefault, so the user
			// must request and enter fresh codes before trying again.
			if (await CGeneral.DalvevelUserData.Changes(GApiType.ChangeUsername, JsonSerializer.Serialize(gUserChange)) == false)
			{
				await Task.Delay(1);

				gMessage.IsSubmit = false;
				gMessage.IsLoader = false;

				await SEADefault();

				StateHasChanged();

				return;
			}

			if (CGeneral.UserInfo.Email.Length > 1)
			{
				await Task.Delay(1);

				string gEmailSubject = ResourceLabel.Change + " " + ResourceLabel.Username;

				// This local gMessage hides the gMessage field inside this block. The "@@",
				// "Date", "Time" and "Desc" markers in the template are replaced in turn, and the
				// general body text is appended.
				string gMessage = ResourceLabel_Email.Body_LoginSuccess.Replace("@@", ResourceLabel.Name.Split("|")[0]).Replace("Date", GPersionDate.FaTodays()).Replace("Time", DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString()).Replace("Desc", ResourceLabel.Change + " " + ResourceLabel_Email.Body_Word.Split("|")[0] + ".") + " " + ResourceLabel_Email.Body_General;

				await CGeneral.SendEmail(CGeneral.UserInfo.Email, gEmailSubject, gMessage, false);

				await Task.Delay(1);
			}

			if (CGeneral.UserInfo.Mobile != 0)
			{
				// The SMS notice depends only on a stored mobile number, not on IsSms, so it is
				// sent even when the pre-code excluded SMS from verification.
				await CGeneral.SendSmsPattern(SmsPattern.UserChange, CGeneral.UserInfo.MobileFull, JsonSerializer.Serialize(new k<string>(ResourceLabel.Username)), false);
			}

			CGeneral.OnSnackbar(ResourceMessage.AlertUserChange.Replace("@@", ResourceLabel.Username), Severity.Success);

			await Task.Delay(1);

			// After a successful change the session is ended and the user is sent to the login
			// page to sign in with the new name.
			await CGeneral.DalvevelUserData.Logout();

			Navigations.NavigateTo(CGeneral.LoginUrl, false, false);
		}

		#endregion event_Form

		#region Methods
		/// <summary>
		/// All set-up happens on the first render only. Later renders just fall through to the base
		/// call.
		/// </summary>
		protected override async Task OnAfterRenderAsync(bool FirstRender)
		{
			await Task.Delay(1);

			if (FirstRender == true)
			{
				// Without permission the form stays hidden and nothing else is set up.
				if (await CGeneral.UserFormPermission() == true)
				{
					await SEADefault();

					gMessage.IsSubmit = false;
					gMessage.IsLoader = false;
					gMessage.IsViewForm = true;

					StateHasChanged();

					// Focus is requested after the form is made visible, so the new-username field
					// has been rendered with the id that the SetFocus call targets.
					await CGeneral.SetFocus(InputProperty + nameof(gUserChange.UsernameNew).ToString());
				}
			}

			base.OnAfterRender(FirstRender);
		}
		#endregion
	}
}
