namespace GEntitieLite;

/// <summary>A user role and the menus it opens: "|"-joined ids of the admin and client menu trees.</summary>
public class TableUsersRoles
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public string NameFa { get; set; } = "";
    public string MenuAdmin { get; set; } = "";
    public string MenuClient { get; set; } = "";
}

/// <summary>A unit of measurement and its code at the tax office.</summary>
public class UnitMeasurement
{
    public int Id { get; set; }
    public string Name { get; set; } = "";
    public string TaxId { get; set; } = "";
}

/// <summary>The keys of a customer's purchase.</summary>
public class TableCustomersPurchases
{
    public string AutoGUID { get; set; } = "";
    public long AutoId { get; set; }
    public long CustomerId { get; set; }
}

/// <summary>A purchase of a customer as the cartable lists it. RegDate is the Persian date as yyyyMMdd.</summary>
public partial class View_CustomersPurchases
{
    public string AutoGUID { get; set; } = "";
    public long AutoId { get; set; }
    public long OrderId { get; set; }
    public long CustomerId { get; set; }
    public string FullName { get; set; } = "";
    public string PlanName { get; set; } = "";
    public decimal Amount { get; set; }
    public decimal Discount { get; set; }
    public decimal Vat { get; set; }
    public long RegDate { get; set; }
    public string RegDateView { get; set; } = "";
    public bool IsPay { get; set; }
}

/// <summary>The new e-mail or user name of a change of the signed-in user.</summary>
public partial class UserChangeData
{
    public string UsernameNew { get; set; } = "";
    public string Email { get; set; } = "";
    public string EmailNew { get; set; } = "";
}

/// <summary>The card of a user.</summary>
public partial class View_Users
{
    public long Id { get; set; }
    public string FullName { get; set; } = "";
    public string NationalNumber { get; set; } = "";
    public string BRDateView { get; set; } = "";
    public string RegisterDateView { get; set; } = "";
    public string RegisterTime { get; set; } = "";
    public bool IsCustomer { get; set; }
}

public partial class MainInfo
{
    public HashSet<TableUsersRoles> UsersRoles { get; set; } = new HashSet<TableUsersRoles>();
    public HashSet<UnitMeasurement> UnitMeasurement { get; set; } = new HashSet<UnitMeasurement>();
}
