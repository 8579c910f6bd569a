// Part of the stand-in for the Management backend API: the signed-in user's own changes (authenticator
// key, e-mail, user name), the user cards, roles, units of measurement and the customers' purchases
// of the cartable.
using System.Text.Json;
using GEntitieLite;

namespace DalvevelApi;

/// <summary>A purchase as the stand-in keeps it: confirmed purchases leave the cartable.</summary>
public class StubPurchase : View_CustomersPurchases
{
    public bool IsConfirm { get; set; }
}

public partial class Store
{
    /// <summary>The user cards, by user id.</summary>
    public List<View_Users> Profiles { get; set; } = new List<View_Users>();
    public List<StubPurchase> Purchases { get; set; } = new List<StubPurchase>();
}

public partial class Api
{
    /// <summary>The change the page sent; it must be the signed-in user's own.</summary>
    private UserChangeData Change()
    {
        UserChangeData change = JsonSerializer.Deserialize<UserChangeData>(Value);
        if (change == null || change.UserId != Session.User.UserId)
            throw new InvalidOperationException("A user can only change their own account.");
        return change;
    }

    /// <summary>Registers the key, or removes it when the key is empty.</summary>
    public GGet ChangeUserGoogleKey()
    {
        Session.User.GoogleKey = Change().GoogleKey;
        return Ok();
    }

    public GGet UserChange()
    {
        string email = Change().EmailNew.Trim().ToLower();
        if (!GGeneral.IsValidEmail(email))
            return Fail("The e-mail address is not valid.");
        if (Store.Users.Any(u => u != Session.User && string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase)))
            return Fail("This e-mail address is already taken.");
        Session.User.Email = email;
        return Ok();
    }

    public GGet ChangeUsername()
    {
        string username = Change().UsernameNew.Trim().ToLower();
        if (!GGeneral.IsValidUsername(username))
            return Fail("The user name is not valid.");
        if (Store.Users.Any(u => string.Equals(u.Username, username, StringComparison.OrdinalIgnoreCase)))
            return Fail("This user name is already taken.");
        Session.User.Username = username;
        return Ok();
    }

    public GGet Roles() => Save(Store.Info.UsersRoles, (a, b) => a.Id == b.Id, (a, b) => false);

    public GGet UnitMeasurement() => Save(Store.Info.UnitMeasurement, (a, b) => a.Id == b.Id, (a, b) => false);

    /// <summary>Refreshes the data the server shares with every user; the stand-in keeps nothing apart.</summary>
    public GGet Execute() => Ok();

    /// <summary>Value is "paid|year": the purchases of that Persian year waiting in the cartable.</summary>
    public GGet CustomerPurchases()
    {
        string[] parts = Value.Split('|');
        bool isPay = bool.Parse(parts[0]);
        int year = int.Parse(parts[1]);
        return Ok(Store.Purchases.Where(p => !p.IsConfirm && p.IsPay == isPay && p.RegDate / 10000 == year)
            .Select(p => (View_CustomersPurchases)p).ToHashSet());
    }

    /// <summary>Value is the AutoId of a paid purchase; confirming it takes it out of the cartable.</summary>
    public GGet CustomersPurchasesUpdatePay()
    {
        StubPurchase purchase = Store.Purchases.FirstOrDefault(p => p.AutoId.ToString() == Value);
        if (purchase == null || !purchase.IsPay)
            return Fail("No such paid purchase.");
        purchase.IsConfirm = true;
        return Ok();
    }

    public GGet CustomersPurchasesRemove()
    {
        TableCustomersPurchases row = Read<TableCustomersPurchases>().Row;
        StubPurchase purchase = row == null ? null : Store.Purchases.FirstOrDefault(p => p.AutoId == row.AutoId && p.AutoGUID == row.AutoGUID);
        if (purchase == null || purchase.IsPay)
            return Fail("Only an unpaid purchase can be removed.");
        Store.Purchases.Remove(purchase);
        return Ok();
    }
}
