/*
 * Extends the partial classes MainInfo, GMessage, GMenuTree, GApiWeb and GInfoBase with the
 * settings the Setting pages edit. It also defines the groups those settings hold: the mail
 * server, the licence addresses, the links, the flat menus, the SMS panel and the social handles,
 * plus the choice lists for the tax options. The partial members merge with their other
 * declarations into single types, so everything loads and saves as one MainInfo.
 */
namespace GEntitieLite;

// The site settings that the Setting pages edit; all travel inside MainInfo (GetManagementInfo).

public partial class MainInfo
{
    /// <summary>
    /// These page texts are whole strings, probably HTML given GMessage.Step's editor and preview
    /// views; they are stored as they are typed.
    /// </summary>
    public string AboutUs { get; set; } = "";
    public string AccLuca { get; set; } = "";
    public string PrivacyPolicy { get; set; } = "";
    public string ServiceLevelAgreement { get; set; } = "";
    public string TermsOfService { get; set; } = "";
    /// <summary>
    /// Each nested group starts as a new instance, so code can set its members without first
    /// checking for null.
    /// </summary>
    public GeMail eMail { get; set; } = new GeMail();
    public GLicenseGov LicenseGov { get; set; } = new GLicenseGov();
    public GSms Sms { get; set; } = new GSms();
    public GSocial Social { get; set; } = new GSocial();
    public HashSet<GLink> Links { get; set; } = new HashSet<GLink>();
    /// <summary>The menus as flat lists (ParentId 0 is a root); the trees are built from them.</summary>
    public HashSet<GMenuAdmin> MenuAdmin { get; set; } = new HashSet<GMenuAdmin>();
    /// <summary>
    /// Same flat shape as MenuAdmin, because GMenuClient derives from GMenuAdmin.
    /// </summary>
    public HashSet<GMenuClient> MenuClient { get; set; } = new HashSet<GMenuClient>();
    /// <summary>
    /// The client menu's tree, the counterpart of MenuAdminTree declared with the other MainInfo
    /// members.
    /// </summary>
    public HashSet<GMenuTree> MenuClientTree { get; set; } = new HashSet<GMenuTree>();
}

public partial class GMessage
{
    /// <summary>The view of the HTML text pages: 1 the editor, 2 the preview.</summary>
    public int Step { get; set; } = 1;
    public string Title { get; set; } = "";
}

public partial class GMenuTree
{
    /// <summary>
    /// ParentId lets a tree item keep the parent link of the flat row it came from, where 0 marks a
    /// root.
    /// </summary>
    public int ParentId { get; set; }
    public int Counts { get; set; }
    public bool IsExpanded { get; set; }
}

public partial class GApiWeb
{
    public string CryptoCompare { get; set; } = "";
    public string WallexService { get; set; } = "";
    public string OKEXService { get; set; } = "";
    public string TetherlandService { get; set; } = "";
    public string TaxApi { get; set; } = "";
    public string ClientIP { get; set; } = "";
    public string ClientLocation { get; set; } = "";
}

public partial class GInfoBase
{
    public string Structure { get; set; } = "";
    public string RegistrationNo { get; set; } = "";
    /// <summary>
    /// Unlike the int yyyyMMdd dates of the customer rows, this is free text, so it keeps whatever
    /// form was typed.
    /// </summary>
    public string RegistrationDate { get; set; } = "";
    public string NationalID { get; set; } = "";
    public string TaxEconomic { get; set; } = "";
    public string MemoryId { get; set; } = "";
    /// <summary>
    /// The default 1 is the first key of TaxData.IsType, so a new GInfoBase already holds a listed
    /// choice. TaxIsSend starts at 0, which is "No" in TaxData.IsSend.
    /// </summary>
    public int TaxIsType { get; set; } = 1;
    public int TaxIsSend { get; set; }
    public string Site { get; set; } = "";
    public string Email { get; set; } = "";
    public string Motto { get; set; } = "";
    public string MottoHtml { get; set; } = "";
    public string Address1 { get; set; } = "";
    public string PostCode1 { get; set; } = "";
    public string Address2 { get; set; } = "";
    public string PostCode2 { get; set; } = "";
    public string TelPhone1 { get; set; } = "";
    public string TelPhone2 { get; set; } = "";
    public string Mobile1 { get; set; } = "";
    public string Mobile2 { get; set; } = "";
    public string CopyRight { get; set; } = "";
    public string Invoice { get; set; } = "";
    public string StimulsoftLicense { get; set; } = "";
    public string DataBaseName { get; set; } = "";
    public string Version { get; set; } = "";
    public string VersionDataBase { get; set; } = "";
}

/// <summary>The choices of the tax office settings in GInfoBase.</summary>
public static class TaxData
{
    /// <summary>
    /// Builds a new dictionary on each call and hands it out only as key-value pairs to enumerate.
    /// Keys 1 to 3 are the values stored in GInfoBase.TaxIsType.
    /// </summary>
    public static IEnumerable<KeyValuePair<int, string>> IsType() => new Dictionary<int, string>
    {
        [1] = "Type 1: with the buyer's details", [2] = "Type 2: without the buyer's details", [3] = "Type 3: retail",
    };

    /// <summary>
    /// Keys 0 and 1 stand in for a yes-or-no setting kept as an int in GInfoBase.TaxIsSend.
    /// </summary>
    public static IEnumerable<KeyValuePair<int, string>> IsSend() => new Dictionary<int, string> { [0] = "No", [1] = "Yes" };
}

/// <summary>The mail server (SMTP) the site sends with.</summary>
public class GeMail
{
    public string Smtp { get; set; } = "";
    /// <summary>
    /// Starts at 0, so no port is set until the settings load.
    /// </summary>
    public int Ports { get; set; }
    public string Email { get; set; } = "";
    public string Password { get; set; } = "";
    public bool SSL { get; set; }
    /// <summary>
    /// SSL and Credentials are independent flags; both start false.
    /// </summary>
    public bool Credentials { get; set; }
    public string Header { get; set; } = "";
    public string Footer { get; set; } = "";
}

/// <summary>The addresses of the government licences and badges.</summary>
public class GLicenseGov
{
    public string EnamadVerify { get; set; } = "";
    public string EnamadLogo { get; set; } = "";
    public string SamandehiVerify { get; set; } = "";
    public string SamandehiLogo { get; set; } = "";
    public string InformaticsUrl { get; set; } = "";
    public string DaneshbonyanUrl { get; set; } = "";
    public string NezamsenfiUrl { get; set; } = "";
    public string ShaparakUrl { get; set; } = "";
    public string ShetabUrl { get; set; } = "";
    public string BankMarkaziUrl { get; set; } = "";
    public string TaxUrl { get; set; } = "";
    public string PostUrl { get; set; } = "";
    public string IPMUrl1 { get; set; } = "";
    public string IPMUrl2 { get; set; } = "";
}

/// <summary>A link of the site.</summary>
public class GLink
{
    /// <summary>
    /// Id is the only number here, so it is what tells two links with the same Name apart.
    /// </summary>
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public string Link { get; set; } = "";
}

/// <summary>An item of the admin menu.</summary>
public class GMenuAdmin
{
    public int Id { get; set; }
    public int ParentId { get; set; }
    public int RowNo { get; set; }
    public string Text { get; set; } = "";
    public string Href { get; set; } = "";
    public string Icon { get; set; } = "";
    /// <summary>
    /// Defaults to true, so a new menu item shows unless it is cleared. GMenuTree.IsDisplay, by
    /// contrast, starts false.
    /// </summary>
    public bool IsDisplay { get; set; } = true;
}

/// <summary>An item of the client menu.</summary>
public class GMenuClient : GMenuAdmin { }

/// <summary>The SMS panel and its pattern codes.</summary>
public class GSms
{
    /// <summary>
    /// Every member is a string that starts as "", so an SMS panel that has not been configured
    /// reads as empty text rather than null.
    /// </summary>
    public string Panel { get; set; } = "";
    public string PanelPattern { get; set; } = "";
    public string UserName { get; set; } = "";
    public string Password { get; set; } = "";
    public string NumberLocal { get; set; } = "";
    public string NumberGlobal { get; set; } = "";
    /// <summary>
    /// Each Pattern member holds the panel's code for one kind of message: login, account,
    /// verification, and a successful account change.
    /// </summary>
    public string PatternLogin { get; set; } = "";
    public string PatternAccount { get; set; } = "";
    public string PatternVerification { get; set; } = "";
    public string PatternAccountChangeSuccess { get; set; } = "";
}

/// <summary>The site's social network handles.</summary>
public class GSocial
{
    public string Instagram { get; set; } = "";
    public string Twitter { get; set; } = "";
    public string Telegram { get; set; } = "";
    public string Facebook { get; set; } = "";
    public string Youtube { get; set; } = "";
    public string Linkedin { get; set; } = "";
    /// <summary>
    /// Numbered pairs such as WhatsApp1 and WhatsApp2 leave room for two handles on the same
    /// service.
    /// </summary>
    public string WhatsApp1 { get; set; } = "";
    public string WhatsApp2 { get; set; } = "";
    public string Eitaa1 { get; set; } = "";
    public string Eitaa2 { get; set; } = "";
    public string Rubika1 { get; set; } = "";
    public string Rubika2 { get; set; } = "";
    public string Bale { get; set; } = "";
}
