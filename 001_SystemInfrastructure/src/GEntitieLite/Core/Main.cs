namespace GEntitieLite;

/// <summary>The settings the admin panel loads at start (GetManagementInfo).</summary>
public partial class MainInfo
{
    public GApiWeb ApiWeb { get; set; } = new GApiWeb();
    public GInfoBase InfoBase { get; set; } = new GInfoBase();
    public HashSet<GDegrees> Degree { get; set; } = new HashSet<GDegrees>();
    public HashSet<GStudies> Study { get; set; } = new HashSet<GStudies>();
    public HashSet<GJobs> Job { get; set; } = new HashSet<GJobs>();
    public HashSet<GMenuTree> MenuAdminTree { get; set; } = new HashSet<GMenuTree>();
}

/// <summary>The categories and prices (GetManagementCategory).</summary>
public partial class MainCategory
{
    public HashSet<ViewCategoryService> CategoryService { get; set; } = new HashSet<ViewCategoryService>();
}

/// <summary>Addresses of the outside services.</summary>
public partial class GApiWeb
{
    public string TgjuService { get; set; } = "";
}

/// <summary>The company's base data.</summary>
public partial class GInfoBase
{
    public string Brand { get; set; } = "";
    public string Name { get; set; } = "";
}

/// <summary>One item of a menu tree.</summary>
public partial class GMenuTree
{
    public int Id { get; set; }
    public bool IsChecked { get; set; }
    public bool IsDisplay { get; set; }
    public bool IsVisible { get; set; }
    public int RowNo { get; set; }
    public string Icon { get; set; } = "";
    public string Href { get; set; } = "";
    public string Text { get; set; } = "";
    public HashSet<GMenuTree> TreeItems { get; set; } = new HashSet<GMenuTree>();
}

/// <summary>A definition row (degree, study system or job role).</summary>
public class GDefinitions
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public string Tax { get; set; } = "";
    public string Bime { get; set; } = "";
    public bool IsActive { get; set; }
}
public class GDegrees : GDefinitions { }
public class GStudies : GDefinitions { }
public class GJobs : GDefinitions { }

/// <summary>One item of the tgju price list.</summary>
public class CategoryRoot
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public GCategoryType Type { get; set; }
    /// <summary>The item's price in rials.</summary>
    public decimal Price { get; set; }
}

/// <summary>A price row of a category service.</summary>
public partial class ViewCategoryService
{
}

/// <summary>Counts shown on the home page.</summary>
public class View_Census
{
}

/// <summary>The state of a form: loading, editing, submitting.</summary>
public partial class GMessage
{
    public bool IsEdit { get; set; }
    public bool IsLoader { get; set; } = true;
    public bool IsSubmit { get; set; }
    public bool IsViewForm { get; set; }
    public string Search { get; set; } = "";
}


/// <summary>A user as the profile shows it.</summary>
public partial class View_Users
{
}

public partial class MainCategory
{
    public HashSet<TableCrypto> Crypto { get; set; } = new HashSet<TableCrypto>();
    public HashSet<TableCurrencies> Currency { get; set; } = new HashSet<TableCurrencies>();
    public HashSet<TableGold> Gold { get; set; } = new HashSet<TableGold>();
    public HashSet<TableGoldCoin> GoldCoin { get; set; } = new HashSet<TableGoldCoin>();
    public HashSet<TableWallets> Wallets { get; set; } = new HashSet<TableWallets>();
}
/// <summary>A crypto asset.</summary>
public partial class TableCrypto { }
/// <summary>A currency.</summary>
public partial class TableCurrencies { }
/// <summary>A gold item.</summary>
public partial class TableGold { }
/// <summary>A gold coin.</summary>
public partial class TableGoldCoin { }
/// <summary>A wallet type.</summary>
public partial class TableWallets { }
