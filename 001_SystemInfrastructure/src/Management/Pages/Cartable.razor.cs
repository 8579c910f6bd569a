/*
 * Code-behind for the /Cartable page that checks the user's form permission once, after the first
 * render, and then shows or hides the form through flags on a shared GMessage object. OnSaved
 * wraps CGeneral.SaveAll: it raises the loader and submit flags, re-renders, awaits the save, then
 * clears both flags.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Management.Pages;

[Route("/Cartable")]
public partial class Cartable
{
    #region Parameter

    #endregion


    #region Injects

    #endregion


    #region Fileds

    GMessage gMessage = new GMessage();

    #endregion


    #region Events

    protected override async Task OnAfterRenderAsync(bool FirstRender)
    {
        await Task.Delay(1);
        // Only the first render runs the permission check, so later re-renders never repeat it.
        if (FirstRender)
        {
            if (await CGeneral.UserFormPermission())
            {
                await OnFill();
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
    #endregion

    #region Functions

    private async Task OnFill()
    {
        await Task.Delay(1);
        gMessage.IsLoader = false;
        gMessage.IsViewForm = true;
        StateHasChanged();
    }

    private async Task OnAllDataRefrash()
    {
        await OnSaved(string.Empty, GApiType.Execute, string.Empty);
    }

    private async Task OnSaved(string obj, GApiType apiType, string Success)
    {
        await Task.Delay(1);
        gMessage.IsLoader = true;
        gMessage.IsSubmit = true;
        StateHasChanged();
        // The short delay yields so the raised loader state can render before SaveAll starts.
        await Task.Delay(1);
        // Both the failure and success paths clear the same flags.
        if (!await CGeneral.SaveAll(obj, apiType, Success))
        {
            gMessage.IsLoader = false;
            gMessage.IsSubmit = false;
            StateHasChanged();
            await Task.Delay(1);
            return;
        }

        gMessage.IsLoader = false;
        gMessage.IsSubmit = false;
        StateHasChanged();
    }
    #endregion
}
