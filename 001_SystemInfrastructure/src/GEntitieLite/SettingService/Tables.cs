namespace GEntitieLite;

/// <summary>A currency. ServiceCode holds the ids of its nine TGJU feeds joined by "|".</summary>
public partial class TableCurrencies
{
    public int Id { get; set; }
    public int RowNo { get; set; }
    public int Percents { get; set; }
    public string Name { get; set; } = "";
    public string NameFa { get; set; } = "";
    public string ServiceCode { get; set; } = "";
    public bool IsDisplay { get; set; }
}

/// <summary>A crypto asset. Permission holds CryptoType ids joined by "|"; Logo is SVG markup.</summary>
public partial class TableCrypto
{
    public int Id { get; set; }
    public int RowNo { get; set; }
    public int PrecisionAmount { get; set; }
    public int PrecisionPrice { get; set; }
    public int Ratio { get; set; }
    public string Symbol { get; set; } = "";
    public string Name { get; set; } = "";
    public string NameFa { get; set; } = "";
    public string NetworkAddress { get; set; } = "[]";
    public string NetworkCoin { get; set; } = "[]";
    public string Permission { get; set; } = "";
    public string Logo { get; set; } = "";
    public bool IsDeposit { get; set; }
    public bool IsWithdraw { get; set; }
    public bool IsDisplay { get; set; }
}

/// <summary>A gold item. ServiceCode holds the id of its TGJU feed.</summary>
public partial class TableGold
{
    public int Id { get; set; }
    public int RowNo { get; set; }
    public string Name { get; set; } = "";
    public string NameFa { get; set; } = "";
    public string ServiceCode { get; set; } = "";
    public bool IsDisplay { get; set; }
}

/// <summary>A gold coin. ServiceCode holds the id of its TGJU feed.</summary>
public partial class TableGoldCoin
{
    public int Id { get; set; }
    public int RowNo { get; set; }
    public string Name { get; set; } = "";
    public string NameFa { get; set; } = "";
    public string ServiceCode { get; set; } = "";
    public bool IsDisplay { get; set; }
}

/// <summary>A wallet type (Category.AccountType): a loan (6) carries its accounting codes, a term deposit (3) its months, rate and fee.</summary>
public partial class TableWallets
{
    public int Id { get; set; }
    public int RowNo { get; set; }
    public int Type { get; set; }
    public int Months { get; set; }
    public int RateType { get; set; }
    public float Rate { get; set; }
    public decimal Award { get; set; }
    public string Title { get; set; } = "";
    public string Name { get; set; } = "";
    public string AccDeposit { get; set; } = "";
    public string AccDepositFee { get; set; } = "";
    public string AccLoan { get; set; } = "";
    public string AccLoanWage { get; set; } = "";
    public string AccLoanWageYears { get; set; } = "";
    public string AccLoanDueDate { get; set; } = "";
    public string AccLoanDelayed { get; set; } = "";
    public string AccLoanDoubtful { get; set; } = "";
    public string AccLoanOverdue { get; set; } = "";
    public string AccLoanEntezamiBed { get; set; } = "";
    public string AccLoanEntezamiBes { get; set; } = "";
    public bool IsDisplay { get; set; }
}

/// <summary>The prices of a gold item, a coin (Price) or a currency (one price per feed), in rials; Type says which.</summary>
public partial class ViewCategoryService
{
    public CategoryServiceType Type { get; set; }
    public int RowNo { get; set; }
    public string Name { get; set; } = "";
    public string NameFa { get; set; } = "";
    public decimal Price { get; set; }
    public decimal PriceAzad { get; set; }
    public decimal PriceHavalePersonal { get; set; }
    public decimal PriceHavaleCo { get; set; }
    public decimal PriceSanaBuy { get; set; }
    public decimal PriceSanaSell { get; set; }
    public decimal PriceNimaBuy { get; set; }
    public decimal PriceNimaSell { get; set; }
    public decimal PriceMellyBuy { get; set; }
    public decimal PriceMellySell { get; set; }
}

/// <summary>The market data of one crypto asset (the c* values are shown as they come).</summary>
public class ViewCrypto
{
    public string Symbol { get; set; } = "";
    public bool Increased { get; set; }
    public int PrecisionPrice { get; set; }
    public decimal cPrice { get; set; }
    public decimal PriceIRR { get; set; }
    public string cLastVolume { get; set; } = "";
    public string cLastVolumeTo { get; set; } = "";
    public string cTotalvolume24H { get; set; } = "";
    public string cTotalvolume24HTo { get; set; } = "";
    public string cLow24Hour { get; set; } = "";
    public string cHigh24Hour { get; set; } = "";
    public string cLowHour { get; set; } = "";
    public string cHighHour { get; set; } = "";
    public string cSupply { get; set; } = "";
    public string cMktcap { get; set; } = "";
}

public partial class GMessage
{
    /// <summary>The largest upload in bytes (100 KB, as AlertFileSize tells).</summary>
    public long FileSizeMax { get; set; } = 100 * 1024;
    public IEnumerable<string> ExtensionsSvg { get; set; } = new[] { "svg" };
}
