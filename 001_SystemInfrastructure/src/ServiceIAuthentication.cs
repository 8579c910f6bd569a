
/// <summary>
/// Async contract for login, token refresh, user lookup and logout; UserProfile calls its Logout on
/// exit.
/// </summary>
public interface ServiceIAuthentication
{
	Task<UserOnlineData> Login(string InputData);
	Task<bool> LoginSuccess(UserOnlineData UserData);
	Task RefreshToken();
	Task<View_Users> GetInfo(string InputData);
	Task<bool> Changes(GApiType Type, string InputData);
	Task Logout();
}
