/*
 * Plain data shapes for the signed-in user, changes to the user's own data, registering an
 * authenticator key, the state of an SMS, e-mail or authenticator verification, and outgoing SMS
 * and e-mail. They hold values only and carry no logic. Their string members start as "", so a new
 * instance needs no null checks on them.
 */
namespace GEntitieLite;

/// <summary>The signed-in user as the account endpoint returns it.</summary>
public class UserOnlineData
{
    public long UserId { get; set; }
    public string Username { get; set; } = "";
    public string Token { get; set; } = "";
    public string Email { get; set; } = "";
    public string FullName { get; set; } = "";
    public string GoogleKey { get; set; } = "";
    /// <summary>
    /// Mobile is held as a number, while MobileFull and PreCode are text.
    /// </summary>
    public long Mobile { get; set; }
    public string MobileFull { get; set; } = "";
    public string PreCode { get; set; } = "";
    public bool IsActive { get; set; }
    /// <summary>
    /// A set, so a permission name listed twice is kept once.
    /// </summary>
    public HashSet<string> Permission { get; set; } = new HashSet<string>();
}

/// <summary>A change of the signed-in user's own data.</summary>
public partial class UserChangeData
{
    public long UserId { get; set; }
    public string Username { get; set; } = "";
    public string GoogleKey { get; set; } = "";
}

/// <summary>An authenticator key being registered.</summary>
public class UsersAuthenticator
{
    public string Account { get; set; } = "";
    public string Key { get; set; } = "";
    public string SecretKey { get; set; } = "";
    public string ImageUrl { get; set; } = "";
    /// <summary>
    /// GetCode and IsSuccess sit beside the key, so one object carries both the key being
    /// registered and the outcome of checking a code against it.
    /// </summary>
    public string GetCode { get; set; } = "";
    public bool IsSuccess { get; set; }
}

/// <summary>The state of a verification by SMS, e-mail or authenticator.</summary>
public class VerificationSEA
{
    public string InputProperty { get; set; } = "";
    public bool IsLoader { get; set; }
    public bool IsSms { get; set; }
    public bool IsEmail { get; set; }
    public bool IsAuthenticator { get; set; }
    public bool SmsIsRun { get; set; }
    public string SmsTitle { get; set; } = "";
    public string SmsGetCode { get; set; } = "";
    public string SmsPostCode { get; set; } = "";
    /// <summary>
    /// The SMS and e-mail halves mirror each other: a running flag, a title, two codes, a second
    /// count and a timer, so the two channels can run side by side.
    /// </summary>
    public int SmsSeconds { get; set; }
    /// <summary>
    /// No initializer, so the timer stays null until a caller assigns a PeriodicTimer; EmailTimer
    /// below is the same.
    /// </summary>
    public PeriodicTimer SmsTimer { get; set; }
    public bool EmailIsRun { get; set; }
    public string EmailTitle { get; set; } = "";
    public string EmailGetCode { get; set; } = "";
    public string EmailPostCode { get; set; } = "";
    public int EmailSeconds { get; set; }
    public PeriodicTimer EmailTimer { get; set; }
    public string GoogleGetCode { get; set; } = "";
}

/// <summary>An SMS by template.</summary>
public class GSmsSend
{
    /// <summary>
    /// Nullable, so null means that no template has been chosen yet.
    /// </summary>
    public SmsPattern? Pattern { get; set; }
    public string Mobil { get; set; } = "";
    public string PatternData { get; set; } = "";
}

/// <summary>An e-mail to send.</summary>
public class GeMailSend
{
    public string Subject { get; set; } = "";
    public string Bodys { get; set; } = "";
    public string ToAddress { get; set; } = "";
}
