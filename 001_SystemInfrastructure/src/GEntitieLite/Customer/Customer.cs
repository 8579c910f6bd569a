namespace GEntitieLite;

/// <summary>The page a customer was opened from; View maps it to the page Close goes back to.</summary>
public enum CustsPage
{
    ListPage, View, KYCValidation, CartableValidation, Full
}

/// <summary>
/// A customer: a person (IsCustomer false) or a company (IsCustomer true). BRDate and LimitDate are
/// the typed date without its slashes (yyyyMMdd, Persian for nationals); Members is the JSON list
/// [{CustomerId, Post}] of a company's board.
/// </summary>
public class TableCustomers
{
    public long Id { get; set; }
    public bool IsNationality { get; set; }
    public bool IsCustomer { get; set; }
    public bool IsOnline { get; set; }
    public int BRDate { get; set; }
    public int IsSex { get; set; }
    public int IsAlive { get; set; }
    public int CompanyType { get; set; }
    public int LimitDate { get; set; }
    public int IsKYC { get; set; }
    public string NationalNumber { get; set; } = "";
    public string FirstName { get; set; } = "";
    public string LastName { get; set; } = "";
    public string FatherName { get; set; } = "";
    public string RegisterNo { get; set; } = "";
    public string PlaceGisId { get; set; } = "";
    public string PlaceGisName { get; set; } = "";
    public string TaxEconomic { get; set; } = "";
    public string Members { get; set; } = "";
    public string HomePostCode { get; set; } = "";
    public string HomeAddress { get; set; } = "";
    public string OfficePostCode { get; set; } = "";
    public string OfficeAddress { get; set; } = "";
    public string Email { get; set; } = "";
    public string Mobile { get; set; } = "";
}

/// <summary>A customer with its texts, and when it was registered (RegisterDate yyyyMMdd, Persian).</summary>
public partial class View_Customers : TableCustomers
{
    public string FullName { get; set; } = "";
    public string BRDateView { get; set; } = "";
    public string LimitDateView { get; set; } = "";
    public string IsNationalityName { get; set; } = "";
    public string IsSexName { get; set; } = "";
    public string IsAliveName { get; set; } = "";
    public string IsKYCName { get; set; } = "";
    public string CompanyTypeName { get; set; } = "";
    public int RegisterDate { get; set; }
    public string RegisterTime { get; set; } = "";
    public int RegisterYear { get; set; }
}

/// <summary>A board seat: the customer on the other side, and the post.</summary>
public class View_CustomersMembers
{
    public long CustomerId { get; set; }
    public string NationalNumber { get; set; } = "";
    public string FullName { get; set; } = "";
    public int Post { get; set; }
    public string PostName { get; set; } = "";
}

/// <summary>A customer, its own members (a company's board) and the boards it sits on.</summary>
public partial class CustomerInfo
{
    public View_Customers Info { get; set; } = new View_Customers();
    public HashSet<View_CustomersMembers> Members { get; set; } = new HashSet<View_CustomersMembers>();
    public HashSet<View_CustomersMembers> MembersBoard { get; set; } = new HashSet<View_CustomersMembers>();
}

/// <summary>The filters of the customer list; 0 and "" filter nothing.</summary>
public class CustomerSearch
{
    public bool IsCustomer { get; set; }
    public int CompanyType { get; set; }
    public string NationalNumber { get; set; } = "";
    public string FullName { get; set; } = "";
    public string RegisterDate { get; set; } = "";
    public int IsKYC { get; set; }
}

/// <summary>A business of a customer, known by its tax number.</summary>
public partial class TableCustomersBusiness
{
    public long CustomerId { get; set; }
    public string TaxEconomic { get; set; } = "";
    public string Title { get; set; } = "";
    public string PostCode { get; set; } = "";
    public string Address { get; set; } = "";
}

/// <summary>An app licence of a customer, one a plan; the dates are yyyyMMdd (Persian).</summary>
public class TableCustomersAppLicense
{
    public long CustomerId { get; set; }
    public int PlanId { get; set; }
    public string PlanName { get; set; } = "";
    public int Quantity { get; set; }
    public int CreateDate { get; set; }
    public int ExpirationDate { get; set; }
}

public partial class View_CustomersAppLicense : TableCustomersAppLicense
{
    public string CreateDateView { get; set; } = "";
    public string ExpirationDateView { get; set; } = "";
}

/// <summary>The choices of the customer forms: key and text.</summary>
public static partial class CustomerData
{
    public static Dictionary<int, string> IsCustomer() => new() { { 0, "Individual" }, { 1, "Company" } };
    public static Dictionary<int, string> IsNationality() => new() { { 0, "Foreign" }, { 1, "Iranian" } };
    public static Dictionary<int, string> IsSex() => new() { { 1, "Mr." }, { 2, "Ms." } };
    public static Dictionary<int, string> IsAliveHoghogi() => new() { { 1, "Active" }, { 2, "Inactive" } };
    public static Dictionary<int, string> IsKYC() => new() { { 1, "Not checked" }, { 2, "Verified" }, { 3, "Rejected" } };
    public static Dictionary<int, string> CompanyType() => new()
    {
        { 1, "Private joint-stock" }, { 2, "Public joint-stock" }, { 3, "Limited liability" }, { 4, "Cooperative" }, { 5, "Institute" }
    };
    public static Dictionary<int, string> CompanyPost() => new()
    {
        { 1, "Chairman" }, { 2, "Vice chairman" }, { 3, "Managing director" }, { 4, "Board member" }, { 5, "Inspector" }
    };
    /// <summary>The posts only one member may hold.</summary>
    public static IEnumerable<int> CompanyPostDuplicate() => new[] { 1, 2, 3 };
}
