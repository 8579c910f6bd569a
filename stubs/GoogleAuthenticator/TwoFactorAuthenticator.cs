// Stand-in for the GoogleAuthenticator package (not served here): TwoFactorAuthenticator and
// SetupCode, only the members CGeneralZip.cs calls. TOTP comes from Otp.NET, the QR image from QRCoder.
using System;
using System.Text;
using OtpNet;
using QRCoder;

namespace Google.Authenticator
{
    public class SetupCode
    {
        public string ManualEntryKey { get; set; }
        public string QrCodeSetupImageUrl { get; set; }
    }

    public class TwoFactorAuthenticator
    {
        private static byte[] KeyBytes(string accountSecretKey, bool secretIsBase32) =>
            secretIsBase32 ? Base32Encoding.ToBytes(accountSecretKey) : Encoding.UTF8.GetBytes(accountSecretKey);

        /// <summary>The manual key is the Base32 of the secret's bytes; the QR code holds the otpauth URI as a PNG data URL.</summary>
        public SetupCode GenerateSetupCode(string issuer, string accountTitleNoSpaces, string accountSecretKey, bool secretIsBase32, int qrPixelsPerModule)
        {
            string key = Base32Encoding.ToString(KeyBytes(accountSecretKey, secretIsBase32)).TrimEnd('=');
            string label = Uri.EscapeDataString(accountTitleNoSpaces ?? "");
            string uri = string.IsNullOrEmpty(issuer)
                ? $"otpauth://totp/{label}?secret={key}"
                : $"otpauth://totp/{Uri.EscapeDataString(issuer)}:{label}?secret={key}&issuer={Uri.EscapeDataString(issuer)}";
            using QRCodeGenerator generator = new QRCodeGenerator();
            using QRCodeData data = generator.CreateQrCode(uri, QRCodeGenerator.ECCLevel.M);
            byte[] png = new PngByteQRCode(data).GetGraphic(qrPixelsPerModule);
            return new SetupCode { ManualEntryKey = key, QrCodeSetupImageUrl = "data:image/png;base64," + Convert.ToBase64String(png) };
        }

        /// <summary>Accepts the code of the current 30-second step or of one step either side.</summary>
        public bool ValidateTwoFactorPIN(string accountSecretKey, string twoFactorCodeFromClient, bool secretIsBase32)
        {
            Totp totp = new Totp(KeyBytes(accountSecretKey, secretIsBase32));
            return totp.VerifyTotp((twoFactorCodeFromClient ?? "").Trim(), out _, new VerificationWindow(1, 1));
        }
    }
}
