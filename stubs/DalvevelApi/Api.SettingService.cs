// Part of the stand-in for the Management backend API: the service settings (currencies, crypto
// assets, gold items, gold coins, wallet types). Each save adds, edits or removes a row of
// Store.Category, which GetManagementCategory returns together with the category-service prices.
using GEntitieLite;

namespace DalvevelApi;

public partial class Api
{
    /// <summary>A save of a list whose rows the server numbers: a new row gets the next id; an edit or removal names its row by id.</summary>
    private GGet SaveNumbered<T>(HashSet<T> list, Func<T, int> id, Action<T, int> setId) where T : class =>
        Save(list, (a, b) => id(a) == id(b), (a, b) => false, numberNew: row => setId(row, list.Count == 0 ? 1 : list.Max(id) + 1));

    public GGet Category() => SaveNumbered(Store.Category.Currency, r => r.Id, (r, id) => r.Id = id);

    public GGet Setting_Crypto() => SaveNumbered(Store.Category.Crypto, r => r.Id, (r, id) => r.Id = id);

    public GGet Gold() => SaveNumbered(Store.Category.Gold, r => r.Id, (r, id) => r.Id = id);

    public GGet SaveSettingGoldCoin() => SaveNumbered(Store.Category.GoldCoin, r => r.Id, (r, id) => r.Id = id);

    public GGet Wallet() => SaveNumbered(Store.Category.Wallets, r => r.Id, (r, id) => r.Id = id);
}
