/*
 * Logs the user out through the service held in CGeneral, refreshes the main layout, then goes to
 * the login URL.
 */
using Management;
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace Management.Layout;

public partial class UserProfile : ComponentBase
{
    
    #region[Implement Interface]
    [Inject]
    private ServiceIAuthentication UserData { get; set; }
    #endregion
    
    #region[Declare]
    
    private async Task OnExit()
    {
        await Task.Delay(1);
        try
        {
            // Stores the injected service in CGeneral only when none is set.
            if (CGeneral.DalvevelUserData == null)
                CGeneral.DalvevelUserData = UserData;

            await CGeneral.DalvevelUserData.Logout();
            await CGeneral.MainLayoutRefrash.InvokeAsync();
        }
        catch
        {
        }
        StateHasChanged();
        // Runs even when logout failed, because the catch swallows errors.
        await CGeneral.OnNavigation(CGeneral.LoginUrl, false);
    }
    #endregion
}
