// Part of the stand-in for the Management backend API: the service settings (currencies, crypto
// assets, gold items, gold coins, wallet types). Each save adds, edits or removes a row of
// Store.Category, which GetManagementCategory returns together with the category-service prices.
using GEntitieLite;

namespace DalvevelApi;

public partial class Api
{
    /// <summary>Applies a save to a list: a new row gets the next id; an edit or removal names its row by id.</summary>
    private GGet Save<T>(HashSet<T> list, Func<T, int> id, Action<T, int> setId) where T : class
    {
        var (save, row) = Read<T>();
        if (row == null)
            return Fail("Nothing to save.");
        T old = list.FirstOrDefault(r => id(r) == id(row));
        switch (save.Actions)
        {
            case GActions.Add:
                setId(row, list.Count == 0 ? 1 : list.Max(id) + 1);
                list.Add(row);
                return Ok();
            case GActions.Edit:
            case GActions.Remove:
                if (old == null)
                    return Fail("No such row: " + id(row) + ".");
                list.Remove(old);
                if (save.Actions == GActions.Edit)
                    list.Add(row);
                return Ok();
            default:
                return Fail("Unknown action " + save.Actions + ".");
        }
    }

    public GGet Category() => Save(Store.Category.Currency, r => r.Id, (r, id) => r.Id = id);

    public GGet Setting_Crypto() => Save(Store.Category.Crypto, r => r.Id, (r, id) => r.Id = id);

    public GGet Gold() => Save(Store.Category.Gold, r => r.Id, (r, id) => r.Id = id);

    public GGet SaveSettingGoldCoin() => Save(Store.Category.GoldCoin, r => r.Id, (r, id) => r.Id = id);

    public GGet Wallet() => Save(Store.Category.Wallets, r => r.Id, (r, id) => r.Id = id);
}
