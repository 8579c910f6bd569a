// Part of the stand-in for the Management backend API: the service settings (currencies, crypto
// assets, gold items, gold coins, wallet types). Each save adds, edits or removes a row of
// Store.Category, which GetManagementCategory returns with the category-service prices built from it.
using GEntitieLite;

namespace DalvevelApi;

public partial class Store
{
    /// <summary>
    /// The service settings with CategoryService built from the displayed gold items, coins and currencies,
    /// each priced from the TGJU items its ServiceCode names; a currency's ids stand in the order the Arz page
    /// writes them: transfer personal and company, free market, Sana, Nima and Melli buy and sell.
    /// </summary>
    public MainCategory Categories()
    {
        decimal Price(string id) => Tgju.FirstOrDefault(t => t.Id.ToString() == id)?.Price ?? 0;
        Category.CategoryService = Category.Gold.Where(g => g.IsDisplay).OrderBy(g => g.RowNo)
            .Select(g => new ViewCategoryService { Type = CategoryServiceType.Gold, RowNo = g.RowNo, Name = g.Name, NameFa = g.NameFa, Price = Price(g.ServiceCode) })
            .Concat(Category.GoldCoin.Where(c => c.IsDisplay).OrderBy(c => c.RowNo)
            .Select(c => new ViewCategoryService { Type = CategoryServiceType.Coin, RowNo = c.RowNo, Name = c.Name, NameFa = c.NameFa, Price = Price(c.ServiceCode) }))
            .Concat(Category.Currency.Where(c => c.IsDisplay).OrderBy(c => c.RowNo).Select(c =>
            {
                decimal[] p = c.ServiceCode.Split('|').Select(Price).Concat(new decimal[9]).ToArray();
                return new ViewCategoryService
                {
                    Type = CategoryServiceType.Arz, RowNo = c.RowNo, Name = c.Name, NameFa = c.NameFa, PriceHavalePersonal = p[0], PriceHavaleCo = p[1], PriceAzad = p[2],
                    PriceSanaBuy = p[3], PriceSanaSell = p[4], PriceNimaBuy = p[5], PriceNimaSell = p[6], PriceMellyBuy = p[7], PriceMellySell = p[8],
                };
            })).ToHashSet();
        return Category;
    }
}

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
