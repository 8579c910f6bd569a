// Part of the stand-in for the Management backend API: customers (people and companies), a company's
// board members, and each customer's businesses and app licences.
using System.Text.Json;
using GEntitieLite;

namespace DalvevelApi;

public partial class Store
{
    /// <summary>The customers as saved, with when they were registered.</summary>
    public List<View_Customers> Customers { get; set; } = new List<View_Customers>();
    public List<TableCustomersBusiness> CustomerBusinesses { get; set; } = new List<TableCustomersBusiness>();
    public List<TableCustomersAppLicense> CustomerAppLicenses { get; set; } = new List<TableCustomersAppLicense>();

    /// <summary>A date kept as yyyyMMdd, written "yyyy/MM/dd"; 0 is no date.</summary>
    public static string DateView(int date) => date == 0 ? "" : $"{date / 10000:0000}/{date / 100 % 100:00}/{date % 100:00}";

    public View_Customers CustomerView(View_Customers row)
    {
        View_Customers v = Copy<View_Customers>(row);
        v.FullName = v.IsCustomer ? v.LastName : (v.FirstName + " " + v.LastName).Trim();
        v.BRDateView = DateView(v.BRDate);
        v.LimitDateView = DateView(v.LimitDate);
        v.IsNationalityName = CustomerData.IsNationality().GetValueOrDefault(v.IsNationality ? 1 : 0, "");
        v.IsSexName = CustomerData.IsSex().GetValueOrDefault(v.IsSex, "");
        v.IsAliveName = CustomerData.IsAliveHoghogi().GetValueOrDefault(v.IsAlive, "");
        v.IsKYCName = CustomerData.IsKYC().GetValueOrDefault(v.IsKYC, "");
        v.CompanyTypeName = CustomerData.CompanyType().GetValueOrDefault(v.CompanyType, "");
        v.RegisterYear = v.RegisterDate / 10000;
        return v;
    }

    /// <summary>The board of a company as saved: [{CustomerId, Post}].</summary>
    public static List<View_CustomersMembers> Board(View_Customers company) =>
        company.Members.Length == 0 ? new List<View_CustomersMembers>() : JsonSerializer.Deserialize<List<View_CustomersMembers>>(company.Members);

    private View_CustomersMembers Seat(View_Customers other, int post) => new View_CustomersMembers
    {
        CustomerId = other.Id, NationalNumber = other.NationalNumber, FullName = CustomerView(other).FullName,
        Post = post, PostName = CustomerData.CompanyPost().GetValueOrDefault(post, ""),
    };

    /// <summary>The customer, its own board and the boards it sits on.</summary>
    public CustomerInfo CustomerInfo(View_Customers row) => new CustomerInfo
    {
        Info = CustomerView(row),
        Members = Board(row).Select(m => (m, c: Customers.FirstOrDefault(c => c.Id == m.CustomerId)))
            .Where(x => x.c != null).Select(x => Seat(x.c, x.m.Post)).ToHashSet(),
        MembersBoard = Customers.SelectMany(c => Board(c).Where(m => m.CustomerId == row.Id).Select(m => Seat(c, m.Post))).ToHashSet(),
    };

    public IEnumerable<View_Customers> SearchCustomers(CustomerSearch search)
    {
        string date = GGeneral.DigitsToLatin(search.RegisterDate).Replace("/", "");
        return Customers.Select(CustomerView).Where(c => c.IsCustomer == search.IsCustomer
            && (search.CompanyType == 0 || c.CompanyType == search.CompanyType)
            && (search.IsKYC == 0 || c.IsKYC == search.IsKYC)
            && (search.NationalNumber.Length == 0 || c.NationalNumber.Contains(search.NationalNumber))
            && (search.FullName.Length == 0 || c.FullName.Contains(search.FullName.Trim(), StringComparison.OrdinalIgnoreCase))
            && (date.Length == 0 || c.RegisterDate.ToString() == date)).OrderBy(c => c.Id);
    }
}

public partial class Api
{
    private View_Customers FindCustomer(long id) =>
        Store.Customers.FirstOrDefault(c => c.Id == id) ?? throw new InvalidOperationException("No customer " + id + ".");

    /// <summary>Read with Integer (the id): the customer; saved with JsonObject (Individuals).</summary>
    public GGet Customer() => DataType == nameof(GDataType.Integer) ? Ok(Store.CustomerInfo(FindCustomer(long.Parse(Value)))) : SaveCustomer();

    /// <summary>The save of Legal.</summary>
    public GGet Crm_Customer() => SaveCustomer();

    private GGet SaveCustomer()
    {
        var (save, row) = Read<View_Customers>();
        if (Store.Customers.Any(c => c.Id != row.Id && c.NationalNumber == row.NationalNumber))
            return Fail("A customer with the national number " + row.NationalNumber + " is already registered.");
        foreach (View_CustomersMembers member in Store.Board(row))
            FindCustomer(member.CustomerId);
        if (save.Actions == GActions.Add)
        {
            row.Id = Store.Customers.Select(c => c.Id).DefaultIfEmpty(0).Max() + 1;
            row.RegisterDate = int.Parse(GPersionDate.FaTodays().Replace("/", ""));
            row.RegisterTime = DateTime.Now.ToString("HH:mm");
            Store.Customers.Add(row);
            return Ok();
        }
        View_Customers old = FindCustomer(row.Id);
        (row.RegisterDate, row.RegisterTime) = (old.RegisterDate, old.RegisterTime);
        Store.Customers[Store.Customers.IndexOf(old)] = row;
        return Ok();
    }

    /// <summary>Value is a CustomerSearch.</summary>
    public GGet CustomersList() => Ok(Store.SearchCustomers(JsonSerializer.Deserialize<CustomerSearch>(Value)).ToHashSet());

    /// <summary>The customer of a national number; an empty one (Id 0) when there is none.</summary>
    public GGet CustomerNationalNumber()
    {
        View_Customers row = Store.Customers.FirstOrDefault(c => c.NationalNumber == Value.Trim());
        return Ok(row == null ? new View_Customers() : Store.CustomerView(row));
    }

    public GGet CustomerBusiness() => Ok(Store.CustomerBusinesses.Where(b => b.CustomerId == long.Parse(Value)).ToHashSet());

    /// <summary>A business is known by its customer and tax number.</summary>
    public GGet CCustomersBusiness()
    {
        var (save, row) = Read<TableCustomersBusiness>();
        row.CustomerId = FindCustomer(save.CustomerId).Id;
        TableCustomersBusiness old = Store.CustomerBusinesses.FirstOrDefault(b => b.CustomerId == row.CustomerId && b.TaxEconomic == row.TaxEconomic);
        if (save.Actions == GActions.Add && old != null)
            return Fail("The business " + row.TaxEconomic + " is already registered.");
        if (save.Actions != GActions.Add && old == null)
            return Fail("No business " + row.TaxEconomic + ".");
        Store.CustomerBusinesses.Remove(old);
        if (save.Actions != GActions.Remove)
            Store.CustomerBusinesses.Add(row);
        return Ok();
    }

    public GGet CustomerAppLicense() => Ok(Store.CustomerAppLicenses.Where(l => l.CustomerId == long.Parse(Value)).Select(l =>
    {
        View_CustomersAppLicense v = Store.Copy<View_CustomersAppLicense>(l);
        v.CreateDateView = Store.DateView(l.CreateDate);
        v.ExpirationDateView = Store.DateView(l.ExpirationDate);
        return v;
    }).ToHashSet());

    /// <summary>A customer has one licence a plan.</summary>
    public GGet CustomerAppLicense_POST_PUT_DELETE()
    {
        var (save, row) = Read<TableCustomersAppLicense>();
        row.CustomerId = FindCustomer(save.CustomerId).Id;
        TableCustomersAppLicense old = Store.CustomerAppLicenses.FirstOrDefault(l => l.CustomerId == row.CustomerId && l.PlanId == row.PlanId);
        if (save.Actions == GActions.Add && old != null)
            return Fail("The customer already has a licence of the plan " + row.PlanName + ".");
        if (save.Actions != GActions.Add && old == null)
            return Fail("The customer has no licence of this plan.");
        Store.CustomerAppLicenses.Remove(old);
        if (save.Actions != GActions.Remove)
            Store.CustomerAppLicenses.Add(row);
        return Ok();
    }
}
