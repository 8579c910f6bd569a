namespace GEntitieLite;

/// <summary>
/// The operation a request names. It travels by name (ToString) as the first item of the request,
/// so each name is its own value. Login, RefreshToken and UserInfo go to the account endpoint
/// (CGeneral.ApiUser).
/// </summary>
public enum GApiType
{
    None,
    Login, RefreshToken, UserInfo,
    GetManagementInfo, GetManagementCategory, GetManagementGetCountries, GetManagementGetCountriesStates, GetManagementGetCountriesStatesCity,
    SetPatternSend, SetMailSend, MailSend, Execute,
    ChangeUserGoogleKey, ChangeUsername, UserChange, Roles, UnitMeasurement,
    Customer, Crm_Customer, CustomersList, CustomerNationalNumber, Census, CustomerAppLicense, CustomerAppLicense_POST_PUT_DELETE,
    CustomerBusiness, CCustomersBusiness, CustomerPurchases, CustomersPurchasesUpdatePay, CustomersPurchasesRemove,
    Banks, SettingGeneral, TableStates, Setting, Save_Setting_PricePlan, GradeDegree, StudySystem, JobRole,
    Category, Setting_Crypto, Gold, SaveSettingGoldCoin, Wallet,
    ApiWeb, InfoBase, InfoAll, SAVEMAIL, SaveInfoSms, SaveSetting, UpdateLicenseGov, EditMenuAdmin, EditMenuClient,
    InsertUpdateAboutUsInfo, InsertUpdateLucaBrokersSetupInfo, SaveTermsOfService, SettingPrivacyPolicy, SettingServiceLevelAgreement,
}

/// <summary>How the value of a request is written; travels by name.</summary>
public enum GDataType
{
    Empty, Get, Integer, JsonObject, JsonString, String
}

/// <summary>
/// The action of a save. The code spells four actions many ways; the spellings of one action share
/// its value (Add, Edit, Remove, Custom), which travels as a number inside GData.
/// </summary>
public enum GActions
{
    Add = 1, Insert = Add, New = Add, Create = Add, POST = Add, ADD = Add, Save = Add, Submit = Add, InsertEdit = Add,
    Edit = 2, Update = Edit, Modify = Edit, PUT = Edit, EDIT = Edit, Changed = Edit,
    Remove = 3, Delete = Remove, DELETE = Remove, REMOVE = Remove,
    Custom = 4,
}

/// <summary>The SMS templates of the SMS gateway; sent as a number.</summary>
public enum SmsPattern
{
    LaunchChecking, ArVerification, ArDearUser, Verification, UserChange, dalvevelcode, dalvevelsmsactive
}

/// <summary>
/// What a form is for. ActiveationCode builds the verification e-mail for QueryValidation (the
/// caller's subject and body) and QueryVerification (its own); Edit and Email are spellings of
/// QueryValidation.
/// </summary>
public enum FormType
{
    None, Delete, Send, Change, NoValidation, NoVerification,
    QueryValidation, Edit = QueryValidation, Email = QueryValidation,
    QueryVerification,
}

/// <summary>The tgju category numbers of the price feed.</summary>
public enum GCategoryType
{
    None = 0,
    Coin = 28068,
    Azad = 28070,
    SanaBuy = 28072, SanaSell = SanaBuy,
    Havaleh = 28073,
    NimaBuy = 31741, NimaSell = NimaBuy,
    Gold = 91818,
    MellyBuy = 95603, MellySell = MellyBuy,
}

/// <summary>The kind of a category-service price row.</summary>
public enum CategoryServiceType
{
    Gold, Coin, Arz
}
