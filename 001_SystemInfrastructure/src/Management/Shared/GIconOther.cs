/*
 * Holds the SVG icons of the brand and the social networks. The logo is a complete svg element
 * with its own placeholders. Every other icon is a MudBlazor icon string.
 */
using MudBlazor;

/// <summary>SVG icons of the brand and the social networks.</summary>
public static class GIconOther
{
    /// <summary>The logo; @Width, @Height and @Fill are replaced by the caller.</summary>
    public static string Dalvevel = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"@Width\" height=\"@Height\" viewBox=\"0 0 24 24\"><path fill=\"@Fill\" d=\"M12 2 3 7v10l9 5 9-5V7l-9-5zm0 2.3 6.8 3.8L12 11.9 5.2 8.1 12 4.3zM5 9.8l6 3.4v6.5l-6-3.3V9.8zm8 10v-6.6l6-3.4v6.6l-6 3.4z\"/></svg>";
    public static string DalvevelColorLogoWhite = "#ffffff";
    public static string Profile = Icons.Material.Filled.AccountCircle;
    public static string Facebook = Icons.Custom.Brands.Facebook;
    public static string Insatagram = Icons.Custom.Brands.Instagram;
    public static string Linkedin = Icons.Custom.Brands.LinkedIn;
    public static string Telegram = Icons.Custom.Brands.Telegram;
    public static string Twitter = Icons.Custom.Brands.Twitter;
    public static string Whatsapp = Icons.Custom.Brands.WhatsApp;
    public static string Youtube = Icons.Custom.Brands.YouTube;
    /// <summary>
    /// Bale, Eitaa and Rubika use generic Material chat icons, not brand marks.
    /// </summary>
    public static string Bale = Icons.Material.Filled.Chat;
    public static string Eitaa = Icons.Material.Filled.Forum;
    public static string Rubika = Icons.Material.Filled.ChatBubble;
}
