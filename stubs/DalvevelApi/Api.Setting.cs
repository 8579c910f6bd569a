// Part of the stand-in for the Management backend API: the site settings (texts, outside addresses,
// company data, mail server, licences, SMS panel, social networks, links and both menus), kept in MainInfo.
using System.Text.Json;
using GEntitieLite;

namespace DalvevelApi;

public partial class Store
{
    /// <summary>The settings with both menu trees built from their lists, as GetManagementInfo returns them.</summary>
    public MainInfo Menus()
    {
        Info.MenuAdminTree = Tree(Info.MenuAdmin, 0);
        Info.MenuClientTree = Tree(Info.MenuClient, 0);
        return Info;
    }

    /// <summary>The items under a parent (0: the roots) by RowNo, each with its own items; an item with items is a group.</summary>
    public static HashSet<GMenuTree> Tree(IEnumerable<GMenuAdmin> menu, int parentId) => menu.Where(m => m.ParentId == parentId).OrderBy(m => m.RowNo).Select(m =>
    {
        HashSet<GMenuTree> items = Tree(menu, m.Id);
        return new GMenuTree { Id = m.Id, ParentId = m.ParentId, RowNo = m.RowNo, Text = m.Text, Href = m.Href, Icon = m.Icon, IsDisplay = m.IsDisplay, IsVisible = items.Count > 0, TreeItems = items };
    }).ToHashSet();
}

public partial class Api
{
    // The HTML texts travel as they are, not as JSON.
    public GGet InsertUpdateLucaBrokersSetupInfo() { Store.Info.AccLuca = Value; return Ok(); }
    public GGet InsertUpdateAboutUsInfo() { Store.Info.AboutUs = Value; return Ok(); }
    public GGet SettingPrivacyPolicy() { Store.Info.PrivacyPolicy = Value; return Ok(); }
    public GGet SettingServiceLevelAgreement() { Store.Info.ServiceLevelAgreement = Value; return Ok(); }
    public GGet SaveTermsOfService() { Store.Info.TermsOfService = Value; return Ok(); }

    public GGet ApiWeb() { Store.Info.ApiWeb = JsonSerializer.Deserialize<GApiWeb>(Value); return Ok(); }
    public GGet InfoBase() { Store.Info.InfoBase = JsonSerializer.Deserialize<GInfoBase>(Value); return Ok(); }
    public GGet SAVEMAIL() { Store.Info.eMail = JsonSerializer.Deserialize<GeMail>(Value); return Ok(); }
    public GGet UpdateLicenseGov() { Store.Info.LicenseGov = JsonSerializer.Deserialize<GLicenseGov>(Value); return Ok(); }
    public GGet SaveInfoSms() { Store.Info.Sms = JsonSerializer.Deserialize<GSms>(Value); return Ok(); }
    public GGet SaveSetting() { Store.Info.Social = JsonSerializer.Deserialize<GSocial>(Value); return Ok(); }

    /// <summary>The whole list of links, kept as the page sends it.</summary>
    public GGet InfoAll() { Store.Info.Links = JsonSerializer.Deserialize<HashSet<GLink>>(Value); return Ok(); }

    public GGet EditMenuAdmin() => EditMenu(Store.Info.MenuAdmin);

    public GGet EditMenuClient() => EditMenu(Store.Info.MenuClient);

    /// <summary>Adds an item under its parent (a new Id), replaces one, or removes one with the items under it.</summary>
    private GGet EditMenu<T>(HashSet<T> menu) where T : GMenuAdmin
    {
        var (save, row) = Read<T>();
        if (save.Actions == GActions.Add)
        {
            if (row.ParentId != 0 && !menu.Any(m => m.Id == row.ParentId))
                return Fail("The parent menu item does not exist.");
            row.Id = menu.Count == 0 ? 1 : menu.Max(m => m.Id) + 1;
            menu.Add(row);
            return Ok();
        }
        T old = menu.FirstOrDefault(m => m.Id == row.Id);
        if (old == null)
            return Fail("No such menu item.");
        menu.Remove(old);
        if (save.Actions == GActions.Edit)
            menu.Add(row);
        else
            Drop(menu, old.Id);
        return Ok();
    }

    private static void Drop<T>(HashSet<T> menu, int parentId) where T : GMenuAdmin
    {
        foreach (T child in menu.Where(m => m.ParentId == parentId).ToList())
        {
            menu.Remove(child);
            Drop(menu, child.Id);
        }
    }
}
