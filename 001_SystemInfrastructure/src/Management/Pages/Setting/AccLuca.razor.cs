/*
 * Loads one text setting from the shared CGeneral.SetInfo into gInput, lets the user edit it and
 * switch between two views, and saves it with the Luca brokers setup API type. After the first
 * render a permission check decides whether OnFill shows the form. OnSubmit asks for confirmation,
 * OnSaved sends gInput through CGeneral.SaveAll, and a successful save reloads through
 * OnFill(true). The gMessage flags IsSubmit, IsLoader and IsViewForm carry the UI state between
 * these steps.
 */
using GEntitieLite;
using Microsoft.AspNetCore.Components;

namespace Management.Pages.Setting;

[Route("/Setting/AccLuca")]
public partial class AccLuca : ComponentBase
{
    private GMessage gMessage = new();
    private string gInput = string.Empty;

    private async Task OnSubmit()
    {
        await Task.Delay(1);
        // IsSubmit is a re-entry guard: a second submit while a confirmation or save is pending
        // returns at once.
        if (gMessage.IsSubmit)
        {
            return;
        }
        gMessage.IsSubmit = true;
        StateHasChanged();
        if (!await CGeneral.MsgBox(GActions.InsertEdit, string.Empty))
        {
            gMessage.IsSubmit = false;
            StateHasChanged();
            return;
        }
        await OnSaved(gInput, GApiType.InsertUpdateLucaBrokersSetupInfo, string.Empty);
    }
    private async Task OnSaved(string obj, GApiType apiType, string Success)
    {
        await Task.Delay(1);
        gMessage.IsLoader = true;
        gMessage.IsSubmit = true;
        StateHasChanged();
        await Task.Delay(1);
        if (!await CGeneral.SaveAll(obj, apiType, Success))
        {
            gMessage.IsLoader = false;
            gMessage.IsSubmit = false;
            StateHasChanged();
            await Task.Delay(1);
            return;
        }
        await OnFill(true);
    }

    private async Task OnShowHtml()
    {
        await Task.Delay(1);
        // Toggles between 1 and 2; any value other than 1 becomes 1.
        if (gMessage.Step == 1)
        {
            gMessage.Step = 2;
            StateHasChanged();
            return;
        }
        gMessage.Step = 1;
        StateHasChanged();
    }
    protected override async Task OnAfterRenderAsync(bool FirstRender)
    {
        await Task.Delay(1);
        if (FirstRender)
        {
            if (await CGeneral.UserFormPermission())
            {
                await OnFill(false);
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
        // Reload is true after a save and false on the first load.
        await CGeneral.GetInfo(Reload);
        if (CGeneral.SetInfo is not null)
        {
            gInput = CGeneral.SetInfo.AccLuca;
        }
        gMessage.IsSubmit = false;
        gMessage.IsLoader = false;
        gMessage.IsViewForm = true;
        StateHasChanged();
    }
}
