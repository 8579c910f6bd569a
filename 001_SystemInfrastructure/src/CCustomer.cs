/*
 * Fetches customer-related records from a remote API through CGeneral.PostData and turns the JSON
 * replies into model objects. Each method sends one string argument with an API type and a data
 * type, then deserializes the reply with System.Text.Json only when the reply reports success and
 * carries data. Unsuccessful, empty or null results give a new empty object or empty set rather
 * than null. The first four methods also catch every exception, while GetPurchases and GetBusiness
 * let exceptions reach the caller.
 */
using System.Text.Json;


public class CCustomer
{
    /// <summary>
    /// معلومات اضافية عن العميل
    /// </summary>

    public static async Task<CustomerInfo> GetInfo(long Id)
    {
        try
        {
            // The id travels as its decimal text, so 42 is sent as "42".
            var rsGet = await CGeneral.PostData(Id.ToString(), GApiType.Customer, GDataType.Integer);
            // Both conditions must hold: a failed status that still carries a body falls through
            // to the empty result.
            if (rsGet.Data.Length > 0 && rsGet.IsSuccessStatus){
                var data = JsonSerializer.Deserialize<CustomerInfo>(rsGet.Data);


                if (data != null)
                {
                    return data;
                }
            }
            return new CustomerInfo();
        }
        catch
        {
            // Any exception, including a malformed JSON body, ends here, so callers cannot tell an
            // error from a customer with no data.
            return new CustomerInfo();
        }
    }

    public static async Task<View_Customers> GetNationalNumber(string NationalNumber)
    {
        try
        {
            // The national number string is sent unchanged.
            var rsGet = await CGeneral.PostData(NationalNumber, GApiType.CustomerNationalNumber, GDataType.Integer);
            if (rsGet.Data.Length > 0 && rsGet.IsSuccessStatus){
                var data = JsonSerializer.Deserialize<View_Customers>(rsGet.Data);


                if (data != null)
                {
                    return data;
                }
            }
            return new View_Customers();
        }
        catch
        {
            return new View_Customers();
        }
    }
    public static async Task<View_Census> GetCensus()
    {
        try
        {
            // No argument is needed, so an empty string is sent with GDataType.Empty.
            var rsGet = await CGeneral.PostData(string.Empty, GApiType.Census, GDataType.Empty);
            if (rsGet.Data.Length > 0 && rsGet.IsSuccessStatus){
                var data = JsonSerializer.Deserialize<View_Census>(rsGet.Data);


                if (data != null)
                {
                    return data;
                }
            }
            return new View_Census();
        }
        catch
        {
            return new View_Census();
        }
    }

    public static async Task<HashSet<View_CustomersAppLicense>> GetAppLicense(long CustomerId)
    {
        try
        {
            var rsGet = await CGeneral.PostData(CustomerId.ToString(), GApiType.CustomerAppLicense, GDataType.Integer);
            if (rsGet.Data.Length > 0 && rsGet.IsSuccessStatus){
                var data = JsonSerializer.Deserialize<HashSet<View_CustomersAppLicense>>(rsGet.Data);


                if (data != null)
                {
                    return data;
                }
            }
            return new HashSet<View_CustomersAppLicense>();
        }
        catch
        {
            return new HashSet<View_CustomersAppLicense>();
        }
    }

    public static async Task<HashSet<View_CustomersPurchases>> GetPurchases(bool IsPay, int _Years)
    {
        // Both values are joined with "|"; for example, true and 3 become "True|3", since
        // bool.ToString capitalises.
        var rsGet = await CGeneral.PostData(IsPay.ToString() + "|" + _Years.ToString(), GApiType.CustomerPurchases, GDataType.Integer);
        if (rsGet.Data.Length > 0 && rsGet.IsSuccessStatus)
        {
            var data = JsonSerializer.Deserialize<HashSet<View_CustomersPurchases>>(rsGet.Data);

            if (data != null){
                return data;
            }
        }
        return new HashSet<View_CustomersPurchases>();
    }
    public static async Task<HashSet<TableCustomersBusiness>> GetBusiness(long _CustomerId)
    {
        // A reply that is unsuccessful or has no data yields an empty set.
        var rsGet = await CGeneral.PostData(_CustomerId.ToString(), GApiType.CustomerBusiness, GDataType.Integer);
        if (rsGet.Data.Length > 0 && rsGet.IsSuccessStatus)
        {
            var data = JsonSerializer.Deserialize<HashSet<TableCustomersBusiness>>(rsGet.Data);

            if (data != null){
                return data;
            }
        }
        return new HashSet<TableCustomersBusiness>();

    }

}
