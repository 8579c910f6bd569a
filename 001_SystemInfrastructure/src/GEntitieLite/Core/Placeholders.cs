namespace GEntitieLite;

// Shapes CCustomer reads; their members are filled by the pages that use them.

/// <summary>A customer with its members and board.</summary>
public partial class CustomerInfo { }
/// <summary>A customer row.</summary>
public partial class View_Customers { }
/// <summary>An app licence of a customer.</summary>
public partial class View_CustomersAppLicense { }
/// <summary>A purchase of a customer.</summary>
public partial class View_CustomersPurchases { }
/// <summary>A business of a customer.</summary>
public partial class TableCustomersBusiness { }
