namespace GEntitieLite;

/// <summary>The fixed choice lists of the service settings.</summary>
public static class Category
{
    /// <summary>Wallet (account) types: 3 is the term deposit, 6 the loan.</summary>
    public static Dictionary<int, string> AccountType() => new Dictionary<int, string>
    {
        { 1, "Wallet" }, { 2, "Current account" }, { 3, "Term deposit" }, { 4, "Savings account" }, { 5, "Interest-free savings" }, { 6, "Loan" },
    };

    /// <summary>How a loan's rate is reckoned.</summary>
    public static Dictionary<int, string> RateType() => new Dictionary<int, string>
    {
        { 1, "Yearly" }, { 2, "Monthly" }, { 3, "Fixed fee" },
    };

    /// <summary>What a crypto asset may be used for (TableCrypto.Permission).</summary>
    public static IEnumerable<GGeneric> CryptoType() => new[]
    {
        new GGeneric { Id = 1, Name = "Buy", NameFa = "Buy" },
        new GGeneric { Id = 2, Name = "Sell", NameFa = "Sell" },
        new GGeneric { Id = 3, Name = "Deposit", NameFa = "Deposit" },
        new GGeneric { Id = 4, Name = "Withdraw", NameFa = "Withdraw" },
        new GGeneric { Id = 5, Name = "Transfer", NameFa = "Transfer" },
    };
}
