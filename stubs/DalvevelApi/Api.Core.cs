// Part of the stand-in for the Management backend API: sign-in, the settings the app loads at start,
// and the SMS gateway and mail server (both write to the outbox).
using System.Text.Json;
using GEntitieLite;

namespace DalvevelApi;

public partial class Api
{
    private class Credentials
    {
        public string Username { get; set; } = "";
        public string Password { get; set; } = "";
    }

    private UserOnlineData Online()
    {
        UserOnlineData user = Store.Copy<UserOnlineData>(Session.User);
        user.Token = Session.Token.Token;
        return user;
    }

    public GGet Login()
    {
        Credentials login = JsonSerializer.Deserialize<Credentials>(Value) ?? new Credentials();
        StubUser user = Store.Users.FirstOrDefault(u => string.Equals(u.Username, login.Username, StringComparison.OrdinalIgnoreCase) && u.Password == login.Password);
        if (user == null)
            return Fail("The user name or the password is wrong.");
        if (!user.IsActive)
            return Fail("The account is not active.");
        Session = Store.Open(user);
        return Ok(Online());
    }

    public GGet RefreshToken()
    {
        Session = Store.Open(Session.User, Session.Token.Token);
        return Ok(Online());
    }

    public GGet UserInfo()
    {
        StubUser user = Store.Users.FirstOrDefault(u => u.Username == (Value.Length > 0 ? Value : Session.User.Username));
        return user == null ? Fail("No such user.") : Ok(Store.Profiles.FirstOrDefault(p => p.Id == user.UserId) ?? Store.Copy<View_Users>(user));
    }

    public GGet GetManagementInfo() => Ok(Store.Menus());

    public GGet GetManagementCategory() => Ok(Store.Categories());

    public GGet SetPatternSend()
    {
        GSmsSend sms = JsonSerializer.Deserialize<GSmsSend>(Value);
        if (sms == null || sms.Mobil.Length == 0)
            return Fail("No mobile number.");
        Store.Send("SMS " + sms.Pattern, sms.Mobil, sms.PatternData);
        return Ok();
    }

    public GGet SetMailSend()
    {
        GeMailSend mail = JsonSerializer.Deserialize<GeMailSend>(Value);
        if (mail == null || !GGeneral.IsValidEmail(mail.ToAddress))
            return Fail("No valid e-mail address.");
        Store.Send("E-mail " + mail.Subject, mail.ToAddress, mail.Bodys);
        return Ok();
    }

    /// <summary>The same as SetMailSend, under the name ActiveationCode uses.</summary>
    public GGet MailSend() => SetMailSend();
}
