/*
 * Lets the signed-in user register a new Google Authenticator key or remove the stored one, and
 * saves the change through the injected authentication service only after one-time codes check
 * out. OnAfterRenderAsync runs once, after the first render and a permission check: it generates a
 * key when the user has none, then calls SEADefault to choose the verification channels. OnSubmit
 * branches on gGoogleKey.SecretKey. A non-empty secret means a freshly generated key is being
 * registered, and an empty one means the stored key is being removed. Both branches save through
 * Changes, notify by email and SMS, refresh the token and navigate to the default URL.
 */
#pragma warning disable CS8601, CS8602
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Management.Pages.SettingUsers;

[Route("/SettingUsers/Authenticators")]
public partial class Authenticators : ComponentBase
{

	/// <summary>
	/// Prefix joined with a property name to build an input id for SetFocus, so "Users_" +
	/// "GetCode" gives "Users_GetCode".
	/// </summary>
	private string InputProperty = "Users_";
	/// <summary>
	/// IsSubmit blocks re-entry into OnSubmit while a save runs and is reset when the save fails;
	/// IsViewForm is set only after the permission check passes.
	/// </summary>
	private GMessage gMessage = new GMessage();
	/// <summary>
	/// After the first render Key holds the user's stored key, and SecretKey is non-empty only when
	/// a new key was generated; that is what sends OnSubmit down the register path.
	/// </summary>
	private UsersAuthenticator gGoogleKey = new UsersAuthenticator();
	private VerificationSEA SEA = new VerificationSEA();
	/// <summary>
	/// Serialized to JSON for the ChangeUserGoogleKey call; GoogleKey carries the new key when
	/// registering and an empty string when removing.
	/// </summary>
	private UserChangeData gUserChange = new UserChangeData();

	[Inject] private ServiceIAuthentication UserData { get; set; } = default!;
	[Inject] private NavigationManager Navigations { get; set; } = default!;

	/// <summary>
	/// The short delays yield to the renderer between copying and showing the success snackbar.
	/// </summary>
	private async Task CopyToClipboard(string Key)
	{
		await Task.Delay(1);
		CGeneral.CopyToClipboard(Key);
		await Task.Delay(1);
		CGeneral.OnSnackbar(ResourceLabel.CopyToClipboard, Severity.Success);
	}

	private async Task SEASendClick()
	{
		await Task.Delay(1);
		StateHasChanged();
	}

	/// <summary>
	/// Rebuilds the verification state from scratch, so any typed or sent codes are dropped. SMS is
	/// offered only when the user's prefix equals GGeneral.DefaultPreCode and a mobile is stored,
	/// and email only when an address exists. The authenticator channel always stays off here, so a
	/// user with a foreign prefix and an email gets IsSms false and IsEmail true.
	/// </summary>
	private async Task SEADefault()
	{
		await Task.Delay(1);
		SEA = new()
		{
			IsLoader = false,
			IsSms = false,
			IsEmail = false,
			IsAuthenticator = false,
			SmsTitle = ResourceBottom.ActiveationSendSms,
			SmsSeconds = ResourceLabel.TimerAwait,
			EmailTitle = ResourceBottom.ActiveationSendEmail,
			EmailSeconds = ResourceLabel.TimerAwait
		};
		SEA.IsSms = (
			CGeneral.UserInfo.PreCode == GGeneral.DefaultPreCode &&
			CGeneral.UserInfo.Mobile != 0
		);
		SEA.IsEmail = CGeneral.UserInfo.Email.Length > 0;
		SEA.IsAuthenticator = false;
		if (CGeneral.UserInfo.PreCode != GGeneral.DefaultPreCode)
		{
			SEA.IsSms = false;
		}
		StateHasChanged();
	}

	private async Task OnSubmit()
	{
		await Task.Delay(1);

		// Both save branches and RefreshToken call through CGeneral.DalvevelUserData, so the
		// injected service is used when none has been set.
		if (CGeneral.DalvevelUserData == null) CGeneral.DalvevelUserData = UserData;

		if (gMessage.IsSubmit) return;

		if (gGoogleKey.SecretKey.Length != 0)
		{
			// Codes of five characters or fewer count as incomplete: focus returns to the field
			// and no message is shown.
			if (gGoogleKey.GetCode.Length <= 5)
			{
				await CGeneral.SetFocus(InputProperty + nameof(gGoogleKey.GetCode));
				return;
			}
			// The new key is saved only once the user's authenticator app produces a code that
			// matches it.
			if (!GoogleAuthenticator.Verify(gGoogleKey.Key, gGoogleKey.GetCode))
			{
				gGoogleKey.GetCode = string.Empty;
				StateHasChanged();
				CGeneral.OnSnackbar(ResourceMessage.AlertVerification.Replace("@@", ResourceLabel.GoogleAuthenticator), Severity.Warning);
				return;
			}

			await Task.Delay(1);
			gUserChange.UserId = CGeneral.UserInfo.UserId;
			gUserChange.Username = CGeneral.UserInfo.Username;
			gUserChange.GoogleKey = gGoogleKey.Key;
			// Set before the awaited save so that a second click returns at the IsSubmit guard.
			gMessage.IsSubmit = true;
			gMessage.IsLoader = true;
			StateHasChanged();

			var ResultData = await CGeneral.DalvevelUserData.Changes(GApiType.ChangeUserGoogleKey, JsonSerializer.Serialize(gUserChange));
			// On failure the code is cleared and the flags are reset, so the user can retry with a
			// fresh code.
			if (!ResultData)
			{
				await Task.Delay(1);
				gGoogleKey.GetCode = string.Empty;
				gMessage.IsSubmit = false;
				gMessage.IsLoader = false;
				StateHasChanged();
				await CGeneral.SetFocus(InputProperty + nameof(gGoogleKey.GetCode));
				StateHasChanged();
				return;
			}

			if (CGeneral.UserInfo.Email.Length > 1)
			{
				await Task.Delay(1);
				string Subject = ResourceLabel.Register + " " + ResourceLabel.GoogleAuthenticator;
				// Hour and Minute are not zero-padded, so 9:05 is written as "9:5"; the
				// description uses the second item of the pipe-separated Body_Word resource.
				string Body = (
					ResourceLabel_Email.Body_LoginSuccess.Replace("@@", ResourceLabel.GoogleAuthenticator)
					.Replace("Date", GPersionDate.FaTodays())
					.Replace("Time", DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString())
					.Replace("Desc", ResourceLabel.Register + " " + ResourceLabel_Email.Body_Word.Split("|")[1] + ".")
					+ " " + ResourceLabel_Email.Body_General
				);
				await CGeneral.SendEmail(CGeneral.UserInfo.Email, Subject, Body, false);
				await Task.Delay(1);
			}

			if (CGeneral.UserInfo.Mobile != 0)
			{
				await CGeneral.SendSmsPattern(
					SmsPattern.ArDearUser,
					CGeneral.UserInfo.MobileFull,
					JsonSerializer.Serialize(new k<string>(ResourceLabel.GoogleAuthenticator)),
					false
				);
			}

			await CGeneral.DalvevelUserData.RefreshToken();
			CGeneral.OnSnackbar(ResourceMessage.SuccessGoogleAuthenticator, Severity.Success);
			Navigations.NavigateTo(CGeneral.DefaultUrl);
			return;
		}

		// Reached when no new key was generated on first render; this path clears the stored key.
		if (gGoogleKey.SecretKey.Length == 0)
		{
			// With no channel enabled there is nothing to verify, so the submit is refused with a
			// warning.
			if (!SEA.IsSms && !SEA.IsEmail && !SEA.IsAuthenticator)
			{
				CGeneral.OnSnackbar(ResourceMessage.AlertSEA, Severity.Warning);
				return;
			}

			// Each enabled channel must pass in turn: first the length check, then an exact match
			// with its posted code.
			if (SEA.IsSms == true)
			{
				if (SEA.SmsGetCode.Length <= 5)
				{
					await CGeneral.SetFocus(SEA.InputProperty + nameof(SEA.SmsGetCode));
					return;
				}
				if (SEA.SmsGetCode != SEA.SmsPostCode)
				{
					SEA.SmsGetCode = string.Empty;
					StateHasChanged();
					CGeneral.OnSnackbar(ResourceMessage.AlertVerification.Replace("@@", ResourceLabel.Mobile), Severity.Warning);
					await CGeneral.SetFocus(SEA.InputProperty + nameof(SEA.SmsGetCode));
					return;
				}
			}

			if (SEA.IsEmail == true)
			{
				if (SEA.EmailGetCode.Length <= 5)
				{
					await CGeneral.SetFocus(SEA.InputProperty + nameof(SEA.EmailGetCode));
					return;
				}
				if (SEA.EmailGetCode != SEA.EmailPostCode)
				{
					SEA.EmailGetCode = string.Empty;
					StateHasChanged();
					CGeneral.OnSnackbar(ResourceMessage.AlertVerification.Replace("@@", ResourceLabel.Email), Severity.Warning);
					await CGeneral.SetFocus(SEA.InputProperty + nameof(SEA.EmailGetCode));
					return;
				}
			}

			// This check uses the user's stored key, because that is the key being removed.
			if (SEA.IsAuthenticator == true)
			{
				if (SEA.GoogleGetCode.Length <= 5)
				{
					await CGeneral.SetFocus(SEA.InputProperty + nameof(SEA.GoogleGetCode));
					return;
				}
				if (!GoogleAuthenticator.Verify(CGeneral.UserInfo.GoogleKey, SEA.GoogleGetCode))
				{
					SEA.GoogleGetCode = string.Empty;
					StateHasChanged();
					CGeneral.OnSnackbar(ResourceMessage.AlertVerification.Replace("@@", ResourceLabel.GoogleAuthenticator), Severity.Warning);
					await CGeneral.SetFocus(SEA.InputProperty + nameof(SEA.GoogleGetCode));
					return;
				}
			}

			await Task.Delay(1);
			gUserChange.UserId = CGeneral.UserInfo.UserId;
			gUserChange.Username = CGeneral.UserInfo.Username;
			// The empty GoogleKey is the only difference from the register payload.
			gUserChange.GoogleKey = string.Empty;
			gMessage.IsSubmit = true;
			gMessage.IsLoader = true;
			StateHasChanged();

			var ResultData = await CGeneral.DalvevelUserData.Changes(GApiType.ChangeUserGoogleKey, JsonSerializer.Serialize(gUserChange));
			// On failure SEADefault clears the typed codes and chooses the channels afresh.
			if (!ResultData)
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
				string Subject = ResourceBottom.Delete + " " + ResourceLabel.GoogleAuthenticator;
				string Body = (
					ResourceLabel_Email.Body_LoginSuccess.Replace("@@", ResourceLabel.GoogleAuthenticator)
					.Replace("Date", GPersionDate.FaTodays())
					.Replace("Time", DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString())
					.Replace("Desc", ResourceBottom.Delete + " " + ResourceLabel_Email.Body_Word.Split("|")[1] + ".")
					+ " " + ResourceLabel_Email.Body_General
				);
				await CGeneral.SendEmail(CGeneral.UserInfo.Email, Subject, Body, false);
				await Task.Delay(1);
			}

			if (CGeneral.UserInfo.Mobile != 0)
			{
				await CGeneral.SendSmsPattern(
					SmsPattern.ArDearUser,
					CGeneral.UserInfo.MobileFull,
					JsonSerializer.Serialize(new k<string>(ResourceLabel.GoogleAuthenticator)),
					false
				);
			}

			await CGeneral.DalvevelUserData.RefreshToken();
			CGeneral.OnSnackbar(ResourceMessage.RemoveGoogleAuthenticator, Severity.Success);
			Navigations.NavigateTo(CGeneral.DefaultUrl);
		}
	}

	/// <summary>
	/// Initializes only on the first render and only when CGeneral.UserFormPermission allows it;
	/// other renders just reach the base call.
	/// </summary>
	protected override async Task OnAfterRenderAsync(bool FirstRender)
	{
		await Task.Delay(1);

		if (FirstRender)
		{
			var permission = await CGeneral.UserFormPermission();
			if (permission)
			{
				gGoogleKey.Account = ResourceLabel.Dalvevel;
				gGoogleKey.Key = CGeneral.UserInfo.GoogleKey;
				gGoogleKey.SecretKey = "";

				// When no key is stored, a key is generated and its SecretKey, Key and ImageUrl
				// are copied onto the page; if generation fails, a warning is shown and SecretKey
				// stays empty.
				if (CGeneral.UserInfo.GoogleKey.Length == 0)
				{
					UsersAuthenticator Gitem = GoogleAuthenticator.Register(gGoogleKey);
					if (!Gitem.IsSuccess)
					{
						CGeneral.OnSnackbar(ResourceMessage.AlertGoogleAuthenticator, Severity.Warning);
					}
					else
					{
						gGoogleKey.SecretKey = Gitem.SecretKey;
						gGoogleKey.Key = Gitem.Key;
						gGoogleKey.ImageUrl = Gitem.ImageUrl;
						gGoogleKey.IsSuccess = Gitem.IsSuccess;
					}
				}
				else
				{
					// A key is already stored, so SecretKey stays empty and OnSubmit takes the
					// remove path.
					gGoogleKey.IsSuccess = true;
				}
				gMessage.IsSubmit = false;
				gMessage.IsLoader = false;
				gMessage.IsViewForm = true;

				await SEADefault();
				StateHasChanged();

			}
		}
		base.OnAfterRender(FirstRender);
	}


}
