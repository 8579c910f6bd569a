using System.Text.Json;
using MudBlazor;

namespace Management;

/// <summary>
/// Sign-in and the signed-in user's own changes. Login, RefreshToken and GetInfo go to the account
/// endpoint CGeneral.ApiUser in the envelope CGeneral.PostApi uses; the session token is kept in
/// CGeneral.TokenDalvevel and in local storage (CGeneral.StorageName, for CGeneral.StorageTime hours).
/// </summary>
public class AuthService : ServiceIAuthentication
{
    private static Task<GGet> PostAccount(string _Value, GApiType _ApiType) =>
        CGeneral.PostApi(_Value, _ApiType, GDataType.JsonString, CGeneral.ApiUser);

    private static async Task<UserOnlineData> ReadUser(GApiType _ApiType, bool ShowError)
    {
        GGet rs = await PostAccount(string.Empty, _ApiType);
        if (rs.IsSuccessStatus && rs.Error.Length == 0 && rs.Data.Length > 0)
            return JsonSerializer.Deserialize<UserOnlineData>(rs.Data) ?? new UserOnlineData();
        if (ShowError)
            CGeneral.OnSnackbar(rs.Error.Length > 0 ? rs.Error : ResourceMessage.RequestError, Severity.Warning);
        return new UserOnlineData();
    }

    /// <summary>InputData is the JSON of the user name and password; an empty user comes back when refused.</summary>
    public async Task<UserOnlineData> Login(string InputData)
    {
        GGet rs = await PostAccount(InputData, GApiType.Login);
        if (rs.IsSuccessStatus && rs.Error.Length == 0 && rs.Data.Length > 0)
            return JsonSerializer.Deserialize<UserOnlineData>(rs.Data) ?? new UserOnlineData();
        CGeneral.OnSnackbar(rs.Error.Length > 0 ? rs.Error : ResourceMessage.RequestError, Severity.Warning);
        return new UserOnlineData();
    }

    /// <summary>Makes the user the signed-in one, keeps the session and loads the settings.</summary>
    public async Task<bool> LoginSuccess(UserOnlineData UserData)
    {
        if (UserData == null || UserData.UserId == 0 || UserData.Token.Length == 0 || CGeneral.TokenDalvevel == null)
            return false;
        CGeneral.UserInfo = UserData;
        CGeneral.LocalStorageAdd(CGeneral.StorageName, JsonSerializer.Serialize(CGeneral.TokenDalvevel), double.Parse(CGeneral.StorageTime));
        await CGeneral.GetInfo(true);
        await CGeneral.MainLayoutRefrash.InvokeAsync();
        return true;
    }

    /// <summary>Renews the session kept in memory or in local storage; without one, UserInfo is an empty user.</summary>
    public async Task RefreshToken()
    {
        if (CGeneral.TokenDalvevel == null || CGeneral.TokenDalvevel.Token.Length == 0)
        {
            string Stored = await CGeneral.LocalStorageGet(CGeneral.StorageName);
            if (Stored.Length > 0)
                CGeneral.WriteToken(Stored);
        }
        if (CGeneral.TokenDalvevel == null || CGeneral.TokenDalvevel.Token.Length == 0)
        {
            CGeneral.UserInfo = new UserOnlineData();
            return;
        }
        UserOnlineData User = await ReadUser(GApiType.RefreshToken, false);
        if (User.UserId == 0)
        {
            await Logout();
            return;
        }
        CGeneral.UserInfo = User;
        CGeneral.LocalStorageAdd(CGeneral.StorageName, JsonSerializer.Serialize(CGeneral.TokenDalvevel), double.Parse(CGeneral.StorageTime));
    }

    /// <summary>The card of a user by user name.</summary>
    public async Task<View_Users> GetInfo(string InputData)
    {
        GGet rs = await PostAccount(InputData, GApiType.UserInfo);
        if (rs.IsSuccessStatus && rs.Data.Length > 0)
            return JsonSerializer.Deserialize<View_Users>(rs.Data) ?? new View_Users();
        return new View_Users();
    }

    /// <summary>Sends a change of the signed-in user; the server's error is shown.</summary>
    public async Task<bool> Changes(GApiType Type, string InputData)
    {
        GGet rs = await CGeneral.PostApi(InputData, Type, GDataType.JsonString);
        if (rs.Error.Length > 0 || !rs.IsSuccessStatus)
        {
            CGeneral.OnSnackbar(rs.Error, Severity.Warning);
            return false;
        }
        return true;
    }

    /// <summary>Forgets the user, the session and the loaded settings.</summary>
    public async Task Logout()
    {
        await Task.Delay(1);
        CGeneral.UserInfo = new UserOnlineData();
        CGeneral.TokenDalvevel = null;
        CGeneral.SetInfo = null;
        CGeneral.LocalStorageRemove(CGeneral.StorageName);
    }
}
