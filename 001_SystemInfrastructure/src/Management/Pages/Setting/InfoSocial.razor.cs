/*
 * Loads the social-network settings into an editable form and saves them back. After first render,
 * users with form permission get OnFill; others get the form hidden. OnSubmit asks for
 * confirmation, serializes gInfoSocial to JSON and hands it to OnSaved. On a successful
 * CGeneral.SaveAll, OnSaved calls OnFill with Reload true to refresh the form.
 */
using System.Text.Json;

namespace Management.Pages.Setting;

public partial class InfoSocial
{
	private string InputProperty = "InfoSocial_";

	private GMessage gMessage = new GMessage();

	private GSocial gInfoSocial = new GSocial();

	private async Task OnSubmit()
	{
		await Task.Delay(1);
		// Returning while IsSubmit is set drops clicks that arrive during a pending confirmation
		// or save.
		if (gMessage.IsSubmit)
		{
			return;
		}
		gMessage.IsSubmit = true;
		StateHasChanged();
		if (!(await CGeneral.MsgBox(GActions.Update, "")))
		{
			// Declining the confirmation clears the flag so the form can be submitted again.
			gMessage.IsSubmit = false;
			StateHasChanged();
		}
		else
		{
			await OnSaved(JsonSerializer.Serialize(gInfoSocial), GApiType.SaveSetting, string.Empty);
		}
	}

	private async Task OnSaved(string obj, GApiType apiType, string Success)
	{
		await Task.Delay(1);
		gMessage.IsLoader = true;
		gMessage.IsSubmit = true;
		StateHasChanged();
		await Task.Delay(1);
		if (!(await CGeneral.SaveAll(obj, apiType, Success)))
		{
			// After a failed save both flags reset for a retry, and the entered values stay in
			// gInfoSocial.
			gMessage.IsLoader = false;
			gMessage.IsSubmit = false;
			StateHasChanged();
			await Task.Delay(1);
		}
		else
		{
			await OnFill(Reload: true);
		}
	}

	protected override async Task OnAfterRenderAsync(bool FirstRender)
	{
		await Task.Delay(1);
		if (FirstRender)
		{
			if (await CGeneral.UserFormPermission())
			{
				await OnFill(Reload: false);
			}
			else
			{
				gMessage.IsLoader = false;
				gMessage.IsViewForm = false;
				StateHasChanged();
			}
		}
		base.OnAfterRender(FirstRender);
	}

	private async Task OnFill(bool Reload)
	{
		await Task.Delay(1);
		await CGeneral.GetInfo(Reload);
		// When SetInfo is null, the form keeps its current values but is still shown.
		if (CGeneral.SetInfo != null)
		{
			GSocial social = CGeneral.SetInfo.Social;
			gInfoSocial.Instagram = social.Instagram;
			gInfoSocial.Twitter = social.Twitter;
			gInfoSocial.Telegram = social.Telegram;
			gInfoSocial.Facebook = social.Facebook;
			gInfoSocial.Youtube = social.Youtube;
			gInfoSocial.Linkedin = social.Linkedin;
			gInfoSocial.WhatsApp1 = social.WhatsApp1;
			gInfoSocial.WhatsApp2 = social.WhatsApp2;
			gInfoSocial.Eitaa1 = social.Eitaa1;
			gInfoSocial.Eitaa2 = social.Eitaa2;
			gInfoSocial.Rubika1 = social.Rubika1;
			gInfoSocial.Rubika2 = social.Rubika2;
			gInfoSocial.Bale = social.Bale;
		}
		gMessage.IsSubmit = false;
		gMessage.IsLoader = false;
		gMessage.IsViewForm = true;
		StateHasChanged();
		await Task.Delay(1);
		// Appending to the prefix yields the id "InfoSocial_Instagram".
		await CGeneral.SetFocus(InputProperty + "Instagram");
	}
}
