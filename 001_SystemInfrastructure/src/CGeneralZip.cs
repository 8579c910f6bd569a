/*
 * Offers reversible UTF-8 text encodings, to Base64 and to hex and back, each returning an empty
 * string instead of throwing on failure. It also offers authenticator setup and PIN checks built
 * on the Google.Authenticator TwoFactorAuthenticator class.
 */
using System;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class GCompress
{
    /// <summary>
    /// Encrypt to Base64
    /// </summary>
    public static string Encrypt64(string _Data)
    {
        string Result = string.Empty;
        try
        {
            Result = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(_Data));
        }
        catch
        {
            Result = string.Empty;
        }
        return Result;
    }
    /// <summary>
    /// Decrypt from Base64
    /// </summary>
    public static string Decrypt64(string _Data)
    {
        string Result = string.Empty;
        try
        {
            Result = Encoding.UTF8.GetString(Convert.FromBase64String(_Data));
        }
        catch
        {
            Result = string.Empty;
        }
        return Result;
    }

    /// <summary>
    /// Encrypt to Hex
    /// </summary>
    public static string Encrypt(string _Data)
    {
        string Result = string.Empty;
        try
        {
            // Produces two uppercase hex digits per UTF-8 byte, for example "A" gives "41".
            Result = Convert.ToHexString(System.Text.Encoding.UTF8.GetBytes(_Data));
        }
        catch
        {
            Result = string.Empty;
        }
        return Result;
    }
    /// <summary>
    /// Decrypt from Hex
    /// </summary>
    public static string Decrypt(string _Data)
    {
        string Result = string.Empty;
        try
        {
            // Accepts either letter case. Odd-length or non-hex input throws inside the try and
            // yields an empty string.
            Result = Encoding.UTF8.GetString(Convert.FromHexString(_Data));
        }
        catch
        {
            Result = string.Empty;
        }
        return Result;
    }
}

public class GoogleAuthenticator
{
    /// <summary>
    /// The key is the Base64 form of a new GUID's 16 bytes. It is passed as a non-Base32 secret
    /// with an empty issuer and 3 pixels per QR module. The method also writes Key and IsSuccess
    /// back onto Input. On failure the result's strings are emptied.
    /// </summary>
    public static UsersAuthenticator Register(UsersAuthenticator Input)
    {
        UsersAuthenticator result = new UsersAuthenticator();
        try
        {
            Input.IsSuccess = true;
            Input.Key = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            var setupInfo = new Google.Authenticator.TwoFactorAuthenticator().GenerateSetupCode("", Input.Account, Input.Key, false, 3);
            result.Key = Input.Key;
            result.SecretKey = setupInfo.ManualEntryKey;
            result.ImageUrl = setupInfo.QrCodeSetupImageUrl;
            result.IsSuccess = true;
        }
        catch
        {
            Input.IsSuccess = false;
            result.Key = string.Empty;
            result.SecretKey = string.Empty;
            result.ImageUrl = string.Empty;
        }
        return result;
    }
    /// <summary>
    /// Key must be the same Base64 key produced by Register, again treated as non-Base32. Any
    /// exception counts as an invalid code.
    /// </summary>
    public static bool Verify(string Key, string Code)
    {
        try
        {
            bool isValid = new Google.Authenticator.TwoFactorAuthenticator().ValidateTwoFactorPIN(Key, Code, false);
            if (isValid)
            {
                return true;
            }
            return false;
        }
        catch
        {
            return false;
        }
    }
}
