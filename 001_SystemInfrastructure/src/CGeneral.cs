/*
 * Holds the Blazor client's shared static state (service handles, the session token, the signed-in
 * user and cached lookup data) and sends every server call through PostApi or PostData. Those two
 * methods wrap the request, add a bearer header and replace TokenDalvevel from each parsed
 * response through WriteToken. The lookup loaders fill their static caches only when the cache is
 * empty, the country has changed or a refresh is forced, so pages can call them repeatedly. The JS
 * runtime, navigation, snackbar and dialog fields must be assigned before use, because the helpers
 * that need them return early while they are null. GetTgju reads SetInfo, so GetInfo should run
 * first if its service value is to be passed on.
 */
using Google.Authenticator;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public class CGeneral
{
    /// <summary>
    /// Signed-in user. Its non-empty Token takes precedence as the bearer header in PostApi and
    /// PostData, and UserFormPermission rejects the user when it is null or has a zero UserId,
    /// empty Username or empty Token.
    /// </summary>
    public static UserOnlineData UserInfo;
    public static MainInfo SetInfo;
    public static HashSet<ViewCounties> SetCountry;
    public static HashSet<ViewCity> SetCity;
    public static MainCategory SetCategory;
    public static HashSet<CategoryRoot> SetApiData;
    public static IJSRuntime DalvevelJSRuntime;
    public static NavigationManager DalvevelNavigation;
    public static ISnackbar DalvevelSnackbar;
    public static IDialogService DalvevelDialogs;
    public static ServiceIAuthentication DalvevelUserData;
    /// <summary>
    /// Session token, replaced after every parsed server response and serialized into the request
    /// body by GetToken.
    /// </summary>
    public static TokenGeneric TokenDalvevel;

    public static EventCallback MainLayoutRefrash { get; set; }
    public static EventCallback HeaderFormRefrash { get; set; }
    /// <summary>
    /// Copies the four token fields into a fresh object, so a null TokenDalvevel still produces a
    /// serialized token with default field values. The JSON is then Base64-encoded through
    /// Encrypt64 and sent as the Token field.
    /// </summary>
    public static string GetToken()
    {
        TokenGeneric _Token = new TokenGeneric();
        if (TokenDalvevel != null)
        {
            _Token.Username = TokenDalvevel.Username;
            _Token.Token = TokenDalvevel.Token;
            _Token.RefreshToken = TokenDalvevel.RefreshToken;
            _Token.ExpiresToken = TokenDalvevel.ExpiresToken;
        }
        return GCompress.Encrypt64(JsonSerializer.Serialize(_Token));
    }
    /// <summary>
    /// Replaces the held token with the parsed JSON. Any parse failure or empty field stores a
    /// blank token with ExpiresToken 0, so TokenDalvevel is never null after this runs.
    /// </summary>
    public static void WriteToken(string Token)
    {
        if (TokenDalvevel == null)
        {
            TokenDalvevel = new TokenGeneric();
        }

        TokenGeneric _Token = new TokenGeneric();
        _Token.Username = string.Empty;
        _Token.Token = string.Empty;
        _Token.RefreshToken = string.Empty;
        _Token.ExpiresToken = 0;
        try
        {
            TokenGeneric? rs = JsonSerializer.Deserialize<TokenGeneric>(Token);
            if (rs != null)
            {
                // All three strings must be non-empty. Otherwise the blank token prepared above is
                // kept, so a response carrying any empty token field clears the held token.
                if (rs.Username.Length > 0 && rs.Token.Length > 0 && rs.RefreshToken.Length > 0)
                {
                    _Token.Username = rs.Username;
                    _Token.Token = rs.Token;
                    _Token.RefreshToken = rs.RefreshToken;
                    _Token.ExpiresToken = rs.ExpiresToken;
                }
            }
        }
        catch
        {
            _Token.Username = string.Empty;
            _Token.Token = string.Empty;
            _Token.RefreshToken = string.Empty;
            _Token.ExpiresToken = 0;
        }
        TokenDalvevel = _Token;
    }
    public static async void LocalStorageRemove(string Key)
    {
        if (DalvevelJSRuntime == null)
        {
            return;
        }
        try
        {
            await DalvevelJSRuntime.InvokeVoidAsync("LocalStorageRemove", Key);
        }
        catch
        {
        }
    }
    /// <summary>
    /// Fire-and-forget (async void), so callers cannot await it, and any JS failure is swallowed.
    /// The value is stored together with its expiry, which LocalStorageGet checks on read.
    /// </summary>
    public static async void LocalStorageAdd(string Key, string Value, double Hours)
    {
        if (DalvevelJSRuntime == null)
        {
            return;
        }
        await Task.Delay(1);
        try
        {
            // Stores a two-element JSON array of the value and its expiry in Unix seconds. For
            // example, Hours 5 at time T stores T + 18000.
            string[] setKeyValues = { Value, DateTimeOffset.UtcNow.AddHours(Hours).ToUnixTimeSeconds().ToString() };
            string JsonKeyValue = JsonSerializer.Serialize(setKeyValues);
            await DalvevelJSRuntime.InvokeVoidAsync("LocalStorageSet", Key, JsonKeyValue);
        }
        catch
        {
        }
    }
    /// <summary>
    /// Reads the array written by LocalStorageAdd and returns element 0 only while element 1 is
    /// still in the future. An expired entry, a missing key, malformed JSON, a missing runtime or
    /// any exception all give an empty string. Expired entries are left in storage.
    /// </summary>
    public static async Task<string> LocalStorageGet(string Key)
    {
        string JsonData = string.Empty;
        string _Result = string.Empty;
        if (DalvevelJSRuntime == null)
        {
            return JsonData;
        }
        try
        {
            JsonData = await DalvevelJSRuntime.InvokeAsync<string>("LocalStorageGet", Key);
            if (JsonData.Length > 0)
            {
                string[]? KeyEndTime = JsonSerializer.Deserialize<string[]>(JsonData);
                if (KeyEndTime != null)
                {
                    // The comparison is strict, so a value read in its exact expiry second already
                    // counts as expired.
                    if (long.Parse(KeyEndTime[1]) > DateTimeOffset.UtcNow.ToUnixTimeSeconds())
                    {
                        _Result = KeyEndTime[0];
                    }
                }
            }
            return _Result;
        }
        catch
        {
            return string.Empty;
        }
    }
    public static async void CopyToClipboard(string Key)
    {
        if (DalvevelJSRuntime == null)
        {
            return;
        }
        await DalvevelJSRuntime.InvokeVoidAsync("CopyToClipboard", Key);
    }
    /// <summary>
    /// Posts the pattern request through PostApi. The result is true only when the server reports
    /// success with no error text. ShowError only decides whether the warning snackbar appears, and
    /// the result is false either way.
    /// </summary>
    public static async Task<bool> SendSmsPattern(SmsPattern? Pattern, string Mobil, string PatternData, bool ShowError)
    {
        GSmsSend _GSmsSend = new GSmsSend() { Pattern = Pattern, Mobil = Mobil, PatternData = PatternData };
        GGet rsSms = await PostApi(JsonSerializer.Serialize(_GSmsSend), GApiType.SetPatternSend, GDataType.JsonString);
        if (rsSms.Error.Length > 0 || !rsSms.IsSuccessStatus)
        {
            if (ShowError)
            {
                await Task.Delay(1);
                OnSnackbar(rsSms.Error, Severity.Warning);
                return false;
            }
            else
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Wraps Body in a paragraph element before sending and uses the same success rule as
    /// SendSmsPattern.
    /// </summary>
    public static async Task<bool> SendEmail(string MyMail, string Subject, string Body, bool ShowError)
    {
        GeMailSend _eMailSend = new GeMailSend();
        _eMailSend.Subject = Subject;
        _eMailSend.Bodys = "<p>" + Body + "</p>";
        _eMailSend.ToAddress = MyMail;
        GGet rsEmail = await PostApi(JsonSerializer.Serialize(_eMailSend), GApiType.SetMailSend, GDataType.JsonString);
        if (rsEmail.Error.Length > 0 || !rsEmail.IsSuccessStatus)
        {
            if (ShowError)
            {
                await Task.Delay(1);
                OnSnackbar(rsEmail.Error, Severity.Warning);
                return false;
            }
            else
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Recursively sets IsChecked on a node and all its descendants. With an empty _FindItem, every
    /// node takes IsChecked. Otherwise IsChecked is ignored and a node is checked only when its Id
    /// is in the set. For example, with the set {3}, node 3 is checked and its children stay
    /// unchecked unless they are listed too.
    /// </summary>
    public static void Tree(GMenuTree _getItem, bool IsChecked, HashSet<int> _FindItem)
    {
        _getItem.IsChecked = IsChecked;
        if (_FindItem.Count > 0)
        {
            _getItem.IsChecked = _FindItem.Any(P => P == _getItem.Id);
        }
        if (_getItem.TreeItems.Count > 0)
        {
            foreach (GMenuTree _TreeItem in _getItem.TreeItems)
            {
                Tree(_TreeItem, IsChecked, _FindItem);
            }
        }
    }
    public static async Task OnNavigation(string _url, bool _forceLoad = false)
    {
        await Task.Delay(1);
        if (DalvevelNavigation == null)
            return;

        DalvevelNavigation.NavigateTo(_url, _forceLoad);
    }
    /// <summary>
    /// Passing false skips the call entirely. Otherwise the data is always fetched, with no cache
    /// check, and SetInfo is first created empty so that later readers such as GetTgju see a
    /// non-null object even when the request fails.
    /// </summary>
    public static async Task GetInfo(bool CheakData)
    {
        if (!CheakData)
        {
            return;
        }
        if (SetInfo == null)
        {
            SetInfo = new MainInfo();
        }
        GGet rsGet = await PostApi(string.Empty, GApiType.GetManagementInfo, GDataType.JsonString);
        if (rsGet.Data.Length > 0 && rsGet.IsSuccessStatus)
        {
            MainInfo? _getItem = JsonSerializer.Deserialize<MainInfo>(rsGet.Data);
            if (_getItem != null)
            {
                SetInfo = _getItem;
            }
        }
    }
    /// <summary>
    /// Reloads when the cache is null, when any of the Crypto, Currency, Gold or GoldCoin lists is
    /// empty, or when _Refrash is true. Empty Wallets or CategoryService lists do not trigger a
    /// reload.
    /// </summary>
    public static async Task GetCategory(bool _Refrash)
    {
        bool CheakRefrash = false;
        if (SetCategory == null)
        {
            CheakRefrash = true;
        }
        if (SetCategory != null)
        {
            if (SetCategory.Crypto.Count == 0)
            {
                CheakRefrash = true;
            }
            if (SetCategory.Currency.Count == 0)
            {
                CheakRefrash = true;
            }
            if (SetCategory.Gold.Count == 0)
            {
                CheakRefrash = true;
            }
            if (SetCategory.GoldCoin.Count == 0)
            {
                CheakRefrash = true;
            }
        }
        if (_Refrash)
        {
            CheakRefrash = true;
        }
        if (CheakRefrash)
        {
            if (SetCategory == null)
            {
                SetCategory = new MainCategory();
            }
            // The lists are cleared before the request, so a failed request leaves an emptied
            // cache, and the next call retries because the lists are then empty.
            SetCategory.Crypto.Clear();
            SetCategory.Currency.Clear();
            SetCategory.Gold.Clear();
            SetCategory.GoldCoin.Clear();
            SetCategory.Wallets.Clear();
            SetCategory.CategoryService.Clear();

            GGet rsGet = await PostApi(string.Empty, GApiType.GetManagementCategory, GDataType.JsonString);
            if (rsGet.Data.Length > 0 && rsGet.IsSuccessStatus)
            {
                MainCategory? _getItem = JsonSerializer.Deserialize<MainCategory>(rsGet.Data);
                if (_getItem != null)
                {
                    SetCategory = _getItem;
                }
            }
        }
    }
    /// <summary>
    /// Loads only when SetApiData is null or empty, and there is no force option. The service value
    /// comes from SetInfo when it is loaded, and is an empty string otherwise.
    /// </summary>
    public static async Task GetTgju()
    {
        string Service = string.Empty;
        bool CheakRefrash = false;

        if (SetApiData == null)
        {
            CheakRefrash = true;
        }
        if (SetApiData != null && SetApiData.Count == 0)
        {
            CheakRefrash = true;
        }
        if (CheakRefrash)
        {
            if (SetApiData == null)
            {
                SetApiData = new HashSet<CategoryRoot>();
            }
            SetApiData.Clear();

            if (SetInfo != null)
            {
                Service = SetInfo.ApiWeb.TgjuService;
            }

            string JsonTgju = await PublicApis.GetTgju(Service);
            if (JsonTgju.Length > 0)
            {
                HashSet<CategoryRoot>? _getItem = JsonSerializer.Deserialize<HashSet<CategoryRoot>>(JsonTgju);
                if (_getItem != null)
                {
                    SetApiData = _getItem;
                }
            }
        }
    }

    /// <summary>
    /// Created on the first request and then reused by both PostApi and PostData.
    /// </summary>
    public static HttpClient? DalvevelClient;
    /// <summary>
    /// API Read All Data; _Path names another endpoint of the API (the account endpoint ApiUser).
    /// </summary>
    public static async Task<GGet> PostApi(string _Value, GApiType _ApiType, GDataType _DataType, string _Path = "Dalvevel/GetManagement")
    {
        // Every call but the account calls is sent to the same endpoint. The API type, data type and value travel as a
        // JSON string array, hex-encoded in the Data field, alongside the Base64 token.
        await Task.Delay(1);
        if (DalvevelClient == null)
        {
            DalvevelClient = new HttpClient();
        }
        GGet _GGet = new GGet();
        try
        {
            string JsonGet = JsonSerializer.Serialize(new string[] { _ApiType.ToString(), _DataType.ToString(), _Value });
            Dictionary<string, string> Sends = new Dictionary<string, string>() { { "Token", GetToken() }, { "Data", GCompress.Encrypt(JsonGet) } };

            var _Request = new HttpRequestMessage(HttpMethod.Post, GGeneral.DefaultApi + _Path);
            _Request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // The user's token is added first. The TokenDalvevel bearer is added only when no
            // Authorization header exists yet, so at most one is sent.
            if (UserInfo != null)
            {
                if (UserInfo.Token.Length > 0)
                {
                    _Request.Headers.Add("Authorization", "Bearer " + UserInfo.Token);
                }
            }
            if (TokenDalvevel != null)
            {
                if (_Request.Headers.Authorization == null)
                {
                    _Request.Headers.Add("Authorization", "Bearer " + TokenDalvevel.Token);
                }
            }

            _Request.Content = new StringContent(JsonSerializer.Serialize(Sends), Encoding.UTF8, "application/json");

            var _Response = await DalvevelClient.SendAsync(_Request);
            // A non-success HTTP status or an empty body returns RequestError and leaves the held
            // token untouched.
            if (!_Response.IsSuccessStatusCode)
            {
                _GGet.IsSuccessStatus = false;
                _GGet.Data = string.Empty;
                _GGet.Error = ResourceMessage.RequestError;
                return _GGet;
            }
            string _Text = await _Response.Content.ReadAsStringAsync();
            if (_Text.Length == 0)
            {
                _GGet.IsSuccessStatus = false;
                _GGet.Data = string.Empty;
                _GGet.Error = ResourceMessage.RequestError;
                return _GGet;
            }
            // The envelope is read case-insensitively. The payload in Data is passed on as a
            // string for callers to deserialize.
            GGet? rs = JsonSerializer.Deserialize<GGet>(_Text, JsonOptions);
            if (rs != null)
            {
                _GGet.IsSuccessStatus = rs.IsSuccessStatus;
                _GGet.Error = rs.Error;
                if (rs.Data.Length > 0)
                {
                    _GGet.Data = rs.Data;
                }
                // Every parsed envelope replaces the held token. A missing or non-Base64 token
                // decodes to an empty string, which WriteToken turns into a blank token.
                WriteToken(GCompress.Decrypt64(rs.Token));
            }
        }
        catch
        {
            _GGet.IsSuccessStatus = false;
            _GGet.Error = ResourceMessage.PublicExceptions;
            _GGet.Data = string.Empty;
        }
        return _GGet;
    }
    /// <summary>
    /// Same request and response handling as PostApi, always sent to the management endpoint.
    /// SaveAll and the state and city lookups use it.
    /// </summary>
    public static async Task<GGet> PostData(string _Value, GApiType _ApiType, GDataType _DataType)
    {
        await Task.Delay(1);
        if (DalvevelClient == null)
        {
            DalvevelClient = new HttpClient();
        }
        GGet _GGet = new GGet();
        try
        {
            string JsonGet = JsonSerializer.Serialize(new string[] { _ApiType.ToString(), _DataType.ToString(), _Value });
            Dictionary<string, string> Sends = new Dictionary<string, string>() { { "Token", GetToken() }, { "Data", GCompress.Encrypt(JsonGet) } };

            var _Request = new HttpRequestMessage(HttpMethod.Post, GGeneral.DefaultApi + "Dalvevel/GetManagement");
            _Request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            if (UserInfo != null)
            {
                if (UserInfo.Token.Length > 0)
                {
                    _Request.Headers.Add("Authorization", "Bearer " + UserInfo.Token);
                }
            }
            if (TokenDalvevel != null)
            {
                if (_Request.Headers.Authorization == null)
                {
                    _Request.Headers.Add("Authorization", "Bearer " + TokenDalvevel.Token);
                }
            }

            _Request.Content = new StringContent(JsonSerializer.Serialize(Sends), Encoding.UTF8, "application/json");

            var _Response = await DalvevelClient.SendAsync(_Request);
            if (!_Response.IsSuccessStatusCode)
            {
                _GGet.IsSuccessStatus = false;
                _GGet.Data = string.Empty;
                _GGet.Error = ResourceMessage.RequestError;
                return _GGet;
            }
            string _Text = await _Response.Content.ReadAsStringAsync();
            if (_Text.Length == 0)
            {
                _GGet.IsSuccessStatus = false;
                _GGet.Data = string.Empty;
                _GGet.Error = ResourceMessage.RequestError;
                return _GGet;
            }
            GGet? rs = JsonSerializer.Deserialize<GGet>(_Text, JsonOptions);
            if (rs != null)
            {
                _GGet.IsSuccessStatus = rs.IsSuccessStatus;
                _GGet.Error = rs.Error;
                if (rs.Data.Length > 0)
                {
                    _GGet.Data = rs.Data;
                }
                WriteToken(GCompress.Decrypt64(rs.Token));
            }
        }
        catch
        {
            _GGet.IsSuccessStatus = false;
            _GGet.Error = ResourceMessage.PublicExceptions;
            _GGet.Data = string.Empty;
        }
        return _GGet;
    }

    /// <summary>
    /// MessageBox for Accept Changing
    /// </summary>
    public static async Task<bool> MsgBox(GActions gActions, string MsgTitle = "")
    {
        await Task.Delay(1);
        // Without a dialog service the result is false, the default for bool.
        if (DalvevelDialogs == null)
            return default;

        string Message = "";
        string Title = "";

        // Applying_Title is pipe-separated, with the titles for Add, Edit, Remove and Custom at
        // indexes 0 to 3. Remove puts MsgTitle in place of the @@ marker. Any other action shows
        // an empty title and message.
        switch (gActions)
        {
            case GActions.Add:
                Message = ResourceMessage.Applying_Add;
                Title = ResourceMessage.Applying_Title.Split("|")[0];
                break;
            case GActions.Edit:
                Message = ResourceMessage.Applying_Update;
                Title = ResourceMessage.Applying_Title.Split("|")[1];
                break;
            case GActions.Remove:
                Message = ResourceMessage.Applying_Remove.Replace("@@", MsgTitle); ;
                Title = ResourceMessage.Applying_Title.Split("|")[2];
                break;
            case GActions.Custom:
                Message = MsgTitle;
                Title = ResourceMessage.Applying_Title.Split("|")[3];
                break;
        }

        bool? result = await DalvevelDialogs.ShowMessageBox(
            Title,
            Message,
            yesText: ResourceBottom.Yes, noText: ResourceBottom.No, cancelText: null,
            new DialogOptions()
            {
                CloseButton = false,
                CloseOnEscapeKey = false,
                MaxWidth = MaxWidth.ExtraLarge,
                Position = DialogPosition.Center,
                BackdropClick = false
            });
        // A dismissed dialog (null) and the No button both give false, so true means only Yes.
        if (result == null)
            return false;
        if (result == false)
            return false;

        await Task.Delay(1);
        return true;
    }

    /// <summary>
    /// Returns the raw dialog result. True means Accept and false means Reject, or no dialog
    /// service at all. The cancel button is shown only when ShowCancel is true, and MudBlazor
    /// reports that choice as null.
    /// </summary>
    public static async Task<bool?> MsgBoxCustom(string Message, string Title, bool ShowCancel)
    {
        if (DalvevelDialogs == null)
            return false;

        return await DalvevelDialogs.ShowMessageBox(
            Title,
            Message,
            yesText: ResourceBottom.Accept, noText: ResourceBottom.Reject, cancelText: ShowCancel == true ? ResourceBottom.Cancel : null,
            new DialogOptions()
            {
                CloseButton = false,
                CloseOnEscapeKey = false,
                MaxWidth = MaxWidth.ExtraLarge,
                Position = DialogPosition.Center,
                BackdropClick = false
            });
    }

    /// <summary>
    /// Save For Change
    /// </summary>
    public static async Task<bool> SaveAll(string obj, GApiType gApiType, string Success)
    {
        await Task.Delay(1);
        // Sends obj as a JsonObject through PostData. On failure the server's error text is shown
        // as a warning. On success the caller's message is shown, or the default success message
        // when Success is empty.
        GGet rs = await PostData(obj, gApiType, GDataType.JsonObject);
        if (!string.IsNullOrEmpty(rs.Error) || !rs.IsSuccessStatus)
        {
            OnSnackbar(rs.Error, Severity.Warning);
            await Task.Delay(1);
            return false;
        }
        else
        {
            if (Success.Length > 0)
                OnSnackbar(Success, Severity.Success);
            if (Success.Length == 0)
                OnSnackbar(ResourceMessage.Success, Severity.Success);
        }
        await Task.Delay(1);
        return true;
    }

    public static async void OnSnackbar(string _message, Severity _severity)
    {
        await Task.Delay(1);
        if (DalvevelSnackbar == null)
            return;

        // Clears existing snackbars so only the newest message shows, and sets the shared
        // configuration's position before adding it.
        DalvevelSnackbar.Clear();
        DalvevelSnackbar.Configuration.PositionClass = "mud-snackbar-location-top-center";
        DalvevelSnackbar.Add(_message, _severity);
    }
    public static async Task SetFocus(string FieldName)
    {
        await Task.Delay(1);
        if (DalvevelJSRuntime == null)
        {
            return;
        }
        // Serializing "#" + FieldName produces a quoted JS string literal. For example, "name"
        // runs $("#name").focus(), which relies on a page-level $ function.
        await DalvevelJSRuntime.InvokeVoidAsync("eval", new[] { "$(" + JsonSerializer.Serialize("#" + FieldName) + ").focus()" });
    }
    public static async Task<bool> UserFormPermission()
    {
        await Task.Delay(1);
        if (DalvevelNavigation == null)
        {
            return false;
        }
        if (UserInfo == null)
        {
            DalvevelNavigation.NavigateTo(ErrorUrl);
            return false;
        }
        if (UserInfo.UserId == 0 || UserInfo.Username.Length == 0 || UserInfo.Token.Length == 0)
        {
            DalvevelNavigation.NavigateTo(ErrorUrl);
            return false;
        }
        // Strips the base URI from the current address, which leaves a relative path such as
        // Users/Edit/5.
        string FromName = DalvevelNavigation.Uri.Replace(DalvevelNavigation.BaseUri, "");
        if (CGeneral.DalvevelUserData == null)
        {
            DalvevelNavigation.NavigateTo(ErrorUrl);
            return false;
        }
        if (!UserInfo.IsActive)
        {
            OnSnackbar(ResourceMessage.AlertUserIsActive, Severity.Warning);
            DalvevelNavigation.NavigateTo(ErrorUrl);
            return false;
        }
        if (TokenDalvevel == null)
        {
            DalvevelNavigation.NavigateTo(ErrorUrl);
            return false;
        }
        // An expired token logs the user out and goes to the login page, where the other failures
        // go to the error page.
        if (TokenDalvevel.IsExpired())
        {
            await CGeneral.DalvevelUserData.Logout();
            DalvevelNavigation.NavigateTo(LoginUrl);
            return false;
        }

        if (UserInfo.Permission.Count == 0)
        {
            DalvevelNavigation.NavigateTo(ErrorUrl);
            return false;
        }
        // Keeps only the first two path segments, so Users/Edit/5 becomes Users/Edit before it is
        // matched against the permission list.
        if (FromName.Split("/").Count() > 2)
        {
            FromName = FromName.Split("/")[0] + "/" + FromName.Split("/")[1];
        }
        if (!(UserInfo.Permission.Any(P => P == FromName)))
        {
            DalvevelNavigation.NavigateTo(ErrorUrl);
            return false;
        }
        return true;
    }
    /// <summary>
    /// Returns every country sorted by NameFa when value is empty, and otherwise those whose Name
    /// or NameFa contains value, using case-sensitive Contains. A null cache gives an empty result.
    /// </summary>
    public static async Task<IEnumerable<ViewCounties>> CountrySearch(string value)
    {
        await Task.Delay(1);
        if (SetCountry == null)
        {
            return new HashSet<ViewCounties>();
        }
        if (string.IsNullOrEmpty(value))
            return SetCountry.OrderBy(P => P.NameFa).ToArray();

        return SetCountry.Where(x => x.Name.Contains(value) ||
                                   x.NameFa.Contains(value))
                                   .OrderBy(P => P.NameFa).ToArray();
    }
    /// <summary>
    /// Fetches only when the country cache is null or empty. GetGisCountryRefrash below always
    /// fetches and replaces the cache on success.
    /// </summary>
    public static async Task GetGisCountry()
    {
        bool RefrashCountry = false;
        if (SetCountry == null)
        {
            RefrashCountry = true;
        }
        if (SetCountry != null && SetCountry.Count == 0)
        {
            RefrashCountry = true;
        }

        if (!RefrashCountry)
        {
            return;
        }
        GGet rsGet = await PostApi(String.Empty, GApiType.GetManagementGetCountries, GDataType.JsonString);
        if (rsGet.Data.Length > 0 && rsGet.IsSuccessStatus)
        {
            HashSet<ViewCounties>? _getItem = JsonSerializer.Deserialize<HashSet<ViewCounties>>(rsGet.Data);
            if (_getItem != null)
            {
                SetCountry = _getItem;
            }
        }
    }
    public static async Task GetGisCountryRefrash()
    {
        GGet rsGet = await PostApi(String.Empty, GApiType.GetManagementGetCountries, GDataType.JsonString);
        if (rsGet.Data.Length > 0 && rsGet.IsSuccessStatus)
        {
            HashSet<ViewCounties>? _getItem = JsonSerializer.Deserialize<HashSet<ViewCounties>>(rsGet.Data);
            if (_getItem != null)
            {
                SetCountry = _getItem;
            }
        }
    }
    /// <summary>
    /// Passes Value unchanged to the server and returns an empty set on any failure. The result is
    /// not cached.
    /// </summary>
    public static async Task<HashSet<ViewStates>> GetGisStates(string Value)
    {
        GGet rsGet = await PostData(Value, GApiType.GetManagementGetCountriesStates, GDataType.JsonString);
        if (rsGet.Data.Length > 0 && rsGet.IsSuccessStatus)
        {
            HashSet<ViewStates>? _getItem = JsonSerializer.Deserialize<HashSet<ViewStates>>(rsGet.Data);
            if (_getItem != null)
            {
                return _getItem;
            }
        }
        return new HashSet<ViewStates>();
    }
    /// <summary>
    /// Refetches when CountryId differs from CountryIdOld or the city cache is empty, sending the
    /// country with state id 0.
    /// </summary>
    public static async Task GetGisCity(int CountryId)
    {
        bool RefrashCity = false;
        if (SetCity == null)
        {
            SetCity = new HashSet<ViewCity>();
            RefrashCity = true;
        }
        if (SetCity != null && SetCity.Count == 0)
        {
            RefrashCity = true;
        }

        if ((CountryIdOld != CountryId) || RefrashCity)
        {
            if (SetCity != null)
            {
                // The cache is cleared before the request. CountryIdOld changes only on success,
                // so a failed fetch leaves an empty cache and the next call retries.
                SetCity.Clear();
            }
            GGet rsGet = await PostData(CountryId.ToString() + "|0", GApiType.GetManagementGetCountriesStatesCity, GDataType.JsonString);
            if (rsGet.Data.Length > 0 && rsGet.IsSuccessStatus)
            {
                HashSet<ViewCity>? _getItem = JsonSerializer.Deserialize<HashSet<ViewCity>>(rsGet.Data);
                if (_getItem != null)
                {
                    CountryIdOld = CountryId;
                    SetCity = _getItem;
                }
            }
        }

    }
    public static async Task<HashSet<ViewCity>> GetGisStatesCity(int CountryId, int StatesId)
    {
        // Sends country and state ids as one pipe-joined string, for example 98 and 5 give "98|5".
        // The result is sorted by CityId and not cached.
        GGet rsGet = await PostData(CountryId.ToString() + "|" + StatesId.ToString(), GApiType.GetManagementGetCountriesStatesCity, GDataType.JsonString);
        if (rsGet.Data.Length > 0 && rsGet.IsSuccessStatus)
        {
            HashSet<ViewCity>? _getItem = JsonSerializer.Deserialize<HashSet<ViewCity>>(rsGet.Data);
            if (_getItem != null)
            {
                return _getItem.OrderBy(P => P.CityId).ToHashSet();
            }
        }
        return new HashSet<ViewCity>();
    }

    public static string PathCurrent = Path.Combine(AppDomain.CurrentDomain.BaseDirectory);
    public static string PathCurrentSlash = "";
    public static string StorageName = "DalvevelUserTheme";
    public static string StorageTime = "5";
    public static string ApiUser = "Users/GetAccount";
    public static string DefaultUrl = "Home";
    public static string LoginUrl = "/Login";
    public static string ErrorUrl = "/Error";
    public static long CustomerIdLen = 0;
    public static long UserIdLen = 0;
    /// <summary>
    /// Country whose cities are currently held in SetCity, which GetGisCity compares against.
    /// </summary>
    public static long CountryIdOld = 0;
    /// <summary>
    /// Used only for the response envelope. The payloads in Data are deserialized with default,
    /// case-sensitive options.
    /// </summary>
    public static JsonSerializerOptions JsonOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
}
