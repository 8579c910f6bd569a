/*
 * Drives a customer entry and edit form whose record carries a company type, a registration
 * number, a birth-place city and a list of member customers who each hold a post. After the first
 * render it checks permissions, loads the country list and calls OnFill, which loads an existing
 * customer by route id or resets every field for a new entry. Picking a country reloads the city
 * list, and each member is looked up by national number before it joins gMembers. OnInput
 * validates the fields before the form moves to step 2 and before submit. OnSubmit confirms,
 * builds a TableCustomers record, wraps it in a GData request and hands it to OnSaved; gCustomer,
 * gMembers, gCityList, CountryItem, CityItem and the gMessage flags are the state these methods
 * share.
 */
using GEntitieLite;
using Management.Layout;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using MudBlazor;
using System.Text.Json;

namespace Management.Pages.Customer
{
    [Route("/Customer/Legal")]
    [Route("/Customer/Legal/{CustomerId}/{CustomerPage}")]
    public partial class Legal : ComponentBase
    {
        /// <summary>
        /// Route id of the customer to edit; OnFill turns null, empty or non-numeric text into 0,
        /// which opens a blank form for a new customer.
        /// </summary>
        [Parameter] public string CustomerId { get; set; } = "";
        /// <summary>
        /// Copied into CustomerPageBack by OnFill and appended to the view path after an edit is
        /// saved.
        /// </summary>
        [Parameter] public string CustomerPage { get; set; } = "";
        public string CustomerPageBack { get; set; } = "";

        /// <summary>
        /// Prefix for element ids passed to SetFocus, e.g. InputProperty + "Members" + "Post" gives
        /// "CustomerLegal_MembersPost".
        /// </summary>
        string InputProperty = "CustomerLegal_";
        GMessage gMessage = new GMessage();
        /// <summary>
        /// Form values; an Id of 0 means the save is an insert, anything else an update.
        /// </summary>
        View_Customers gCustomer = new View_Customers();        
        /// <summary>
        /// Input row for the member being added; OnMembers clears it after a successful add.
        /// </summary>
        View_CustomersMembers gMembersAU = new View_CustomersMembers();
        /// <summary>
        /// Members shown in the form; on submit only each CustomerId and Post is serialized into
        /// the Members field.
        /// </summary>
        HashSet<View_CustomersMembers> gMembers = new HashSet<View_CustomersMembers>();
        /// <summary>
        /// Cities of the current country sorted by NameFa; only GetCity replaces it, and CitySearch
        /// and OnFill read it.
        /// </summary>
        HashSet<ViewCity> gCityList = new HashSet<ViewCity>();

        /// <summary>
        /// Backing field that OnAfterRenderAsync and OnFill assign directly, so those assignments
        /// skip the setter's city reload.
        /// </summary>
        private ViewCounties CountryItem;
        /// <summary>
        /// Bound selection; a non-null value clears the chosen city and reloads cities with the
        /// loader shown, while null changes nothing else.
        /// </summary>
        private ViewCounties CountryItemSelected
        {
            get { return CountryItem; }
            set
            {
                CountryItem = value;
                if (CountryItem != null)
                { 
                    // Ctreat City
                    CityItem = null;
                    GetCity(CountryItem.Id, true);
                }
            }
        }
        /// <summary>
        /// Chosen city; OnInput requires it with a non-zero CityId, and OnSubmit stores its GisId
        /// and GisName as the birth place.
        /// </summary>
        private ViewCity CityItem { get; set; }
        /// <summary>
        /// Autocomplete source: an empty array when no cities are loaded, the whole list when the
        /// search text is empty, else cities whose Name or NameFa contains the text by ordinal,
        /// case-sensitive match, so "te" does not match "Tehran".
        /// </summary>
        public async Task<IEnumerable<ViewCity>> CitySearch(string value)
        {
            await Task.Delay(1);
            if (gCityList.Count == 0)
            {
                return new HashSet<ViewCity>().ToArray();
            }
            if (string.IsNullOrEmpty(value))
            {
                return gCityList.OrderBy(P => P.NameFa).ToArray();
            }
            return gCityList.Where(x => x.Name.Contains(value) || x.NameFa.Contains(value)).OrderBy(P => P.NameFa).ToArray();
        }
        // Form Group
        private async Task OnMembers()
        {
            // Adds gMembersAU to gMembers: the post and national number are required, duplicates
            // are rejected, and the person must already exist as a customer.
            await Task.Delay(1);
            // A Post of 0 means no post is chosen yet.
            if (gMembersAU.Post == 0)
            {
                await CGeneral.SetFocus(InputProperty + "Members" +  "Post");
                return;
            }
            if (gMembersAU.NationalNumber.Length == 0)
            {
                await CGeneral.SetFocus(InputProperty + "Members" + "NationalNumber");
                return;
            }
            // Rejects only when the new post is in the CompanyPostDuplicate list and some member
            // already holds that same post; posts outside that list can be held by several
            // members.
            if (gMembers.Any(P => CustomerData.CompanyPostDuplicate().Any(c => c == P.Post && c == gMembersAU.Post)))
            {
                CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel_Customer.CompanyPost), Severity.Warning);
                await CGeneral.SetFocus(InputProperty + "Members" + "Post");
                return;
            }
            // The same national number cannot appear twice in the list.
            if (gMembers.Any(P => P.NationalNumber == gMembersAU.NationalNumber))
            {
                CGeneral.OnSnackbar(ResourceMessage.DuplicateError.Replace("@@", ResourceLabel.NationalNumber.Split("|")[0]), Severity.Warning);
                await CGeneral.SetFocus(InputProperty + "Members" + "NationalNumber");
                return;
            }
            // An Id of 0 in the lookup result means no customer has that number, so nothing is
            // added.
            View_Customers rs = await CCustomer.GetNationalNumber(gMembersAU.NationalNumber);
            if (rs.Id == 0)
            {
                CGeneral.OnSnackbar(ResourceMessage.AlertCustomerFind.Replace("@@", ResourceLabel.NationalNumber.Split("|")[0] + " " + gMembersAU.NationalNumber), Severity.Warning);
                await CGeneral.SetFocus(InputProperty + "Members" + "NationalNumber");
                return;
            }
            // Keeps at most one entry per national number before the new one goes in.
            gMembers = gMembers.Where(P => P.NationalNumber != gMembersAU.NationalNumber).ToHashSet();
            // Id, number and full name come from the looked-up customer, not from the typed input;
            // only the post comes from the input row.
            gMembers.Add(new View_CustomersMembers()
            {
                CustomerId = rs.Id,
                NationalNumber = rs.NationalNumber,
                FullName = rs.FullName,
                Post = gMembersAU.Post,
                PostName = gMembersAU.PostName
            });
            // Clears the input row so the next member starts empty.
            gMembersAU.CustomerId = 0;
            gMembersAU.NationalNumber = string.Empty;
            gMembersAU.FullName = string.Empty;
            gMembersAU.Post = 0;
            gMembersAU.PostName = string.Empty;
            // Re-sorts by Post, then NationalNumber, and refreshes PostName through a left join on
            // CompanyPost keys; where the joined Value is null, PostName becomes empty.
            gMembers = gMembers.OrderBy(P => P.Post).ThenBy(P => P.NationalNumber)
                .GroupJoin(CustomerData.CompanyPost(), P => P.Post, PT => PT.Key,
                (P, Add) => new { P, Add })
                .SelectMany(c => c.Add.DefaultIfEmpty(), (c, PTData) => new View_CustomersMembers()
                {
                    CustomerId = c.P.CustomerId,
                    NationalNumber = c.P.NationalNumber,
                    FullName = c.P.FullName,
                    Post = c.P.Post,
                    PostName = PTData.Value ?? string.Empty
                }).ToHashSet();
            StateHasChanged();
            // Returns focus to the post field, ready for the next member.
            await CGeneral.SetFocus(InputProperty + "Members" + "Post");
        }
        /// <summary>
        /// Rebuilds the set without the member that has the given national number; an unknown
        /// number leaves the list unchanged.
        /// </summary>
        private async Task OnMembersRemove(string NationalNumber)
        {
            await Task.Delay(1);
            gMembers = gMembers.Where(P => P.NationalNumber != NationalNumber).ToHashSet();
            StateHasChanged();
        }

        /// <summary>
        /// Only runs for customers with IsNationality set; for Type 2 the office postcode must be
        /// non-empty and exactly 10 characters, and other Type values do nothing.
        /// </summary>
        private async Task OnAddressApi(int Type)
        {
            await Task.Delay(1);
            if (gCustomer.IsNationality == false) { return; }
            if (Type == 2)
            {
                // Office
                if (gCustomer.OfficePostCode.Length == 0)
                {
                    await CGeneral.SetFocus(InputProperty + "OfficePostCode");
                    return;
                }
                if (gCustomer.IsNationality == true && gCustomer.OfficePostCode.Length != 10)
                {
                    CGeneral.OnSnackbar(ResourceMessage.AlertId.Replace("@@", ResourceLabel.PostCodeOffice), Severity.Warning);
                    await CGeneral.SetFocus(InputProperty + "OfficePostCode");
                }
            }            
        }
        /// <summary>
        /// Moving to step 2 requires OnInput(1) to pass; any other step number is applied with no
        /// checks.
        /// </summary>
        private async Task OnNext(int Step)
        {
            await Task.Delay(1);
            if (Step == 2)
            {
                if (!await OnInput(1))
                {
                    return;
                }
            }
            await Task.Delay(1);
            gMessage.Step = Step;
            StateHasChanged();
        }
        /// <summary>
        /// Going back never validates.
        /// </summary>
        private async Task OnBack(int Step)
        {
            await Task.Delay(1);            
            gMessage.Step = Step;
            StateHasChanged();
        }
        /// <summary>
        /// Switches to the given step only if the form is elsewhere, so a failed check shows the
        /// page that holds the field; returns Result unchanged so callers can write return await.
        /// </summary>
        private async Task<bool> OnBackInput(int Step, bool Result)
        {
            if (gMessage.Step != Step)
            {
                await Task.Delay(1);
                gMessage.Step = Step;
                StateHasChanged();
            }
            return Result;
        }
        /// <summary>
        /// Checks fields in a fixed order and stops at the first failure, showing a warning or
        /// focusing the field and returning false through OnBackInput; both callers pass 1, so a
        /// failure always lands on step 1.
        /// </summary>
        private async Task<bool> OnInput(int Step)
        {
            await Task.Delay(1);
            bool Result = false;
            // A CompanyType of 0 means none is selected.
            if (gCustomer.CompanyType == 0)
            {
                CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel_Customer.CompanyType), Severity.Warning);
                return await OnBackInput(Step, Result);
            }
            if (gCustomer.NationalNumber.Length == 0)
            {
                await CGeneral.SetFocus(InputProperty + "NationalNumber");
                return await OnBackInput(Step, Result);
            }
            // With IsNationality set the number must be exactly 11 characters; otherwise any
            // non-empty value passes.
            if (gCustomer.IsNationality == true && gCustomer.NationalNumber.Length != 11)
            { 
                CGeneral.OnSnackbar(ResourceMessage.AlertNationalNumber.Replace("@@", ResourceLabel.Id), Severity.Warning);
                await CGeneral.SetFocus(InputProperty + "NationalNumber");
                return await OnBackInput(Step, Result);
            }
            if (gCustomer.LastName.Length == 0)
            {
                await CGeneral.SetFocus(InputProperty + "LastName");
                return await OnBackInput(Step, Result);
            }
            if (gCustomer.BRDateView.Length == 0)
            {
                await CGeneral.SetFocus(InputProperty + "BRDateView");
                return await OnBackInput(Step, Result);
            }
            // The date must convert: ConvertToEn when IsNationality is set, ConvertToFa otherwise,
            // and an empty conversion result counts as invalid.
            if (gCustomer.IsNationality == true)
            {
                if (GPersionDate.ConvertToEn(gCustomer.BRDateView).Length == 0)
                {
                    CGeneral.OnSnackbar(ResourceMessage.AlertId.Replace("@@", ResourceLabel.BRDate.Split("|")[1]), Severity.Warning);
                    await CGeneral.SetFocus(InputProperty + "BRDateView");
                    return await OnBackInput(Step, Result);
                }
            } else
            { 
                if (GPersionDate.ConvertToFa(gCustomer.BRDateView).Length == 0)
                {
                    CGeneral.OnSnackbar(ResourceMessage.AlertId.Replace("@@", ResourceLabel.BRDate.Split("|")[1]), Severity.Warning);
                    await CGeneral.SetFocus(InputProperty + "BRDateView");
                    return await OnBackInput(Step, Result);
                }
            }
            // Without slashes the date must be 8 characters, e.g. "1400/01/15" gives "14000115"
            // and passes while "1400/1/15" gives 7 and fails; OnSubmit parses these digits as an
            // int.
            if (gCustomer.BRDateView.Replace("/", "").Length != 8)
            {
                CGeneral.OnSnackbar(ResourceMessage.AlertId.Replace("@@", ResourceLabel.BRDate.Split("|")[1]), Severity.Warning);
                await CGeneral.SetFocus(InputProperty + "BRDateView");
                return await OnBackInput(Step, Result);
            }
            if (gCustomer.RegisterNo.Length == 0)
            {
                await CGeneral.SetFocus(InputProperty + "RegisterNo");
                return await OnBackInput(Step, Result);
            }
            // Country and city must each be chosen and have a non-zero id, checked as null first
            // and then as id 0.
            if (CountryItemSelected == null)
            {
                CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.Country), Severity.Warning);
                return await OnBackInput(Step, Result);
            }
            if (CountryItemSelected.Id == 0)
            {
                CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.Country), Severity.Warning);
                return await OnBackInput(Step, Result);
            }
            if (CityItem == null)
            {
                CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.City), Severity.Warning);
                return await OnBackInput(Step, Result);
            }
            if (CityItem.CityId == 0)
            {
                CGeneral.OnSnackbar(ResourceMessage.AlertNotSelectedField.Replace("@@", ResourceLabel.City), Severity.Warning);
                return await OnBackInput(Step, Result);
            }
            // The limit date is optional; when present it gets the same conversion and 8-character
            // checks as BRDateView.
            if (gCustomer.LimitDateView.Length != 0)
            {
                if (gCustomer.IsNationality == true)
                {
                    if (GPersionDate.ConvertToEn(gCustomer.LimitDateView).Length == 0)
                    {
                        CGeneral.OnSnackbar(ResourceMessage.AlertId.Replace("@@", ResourceLabel.LimitDate), Severity.Warning);
                        await CGeneral.SetFocus(InputProperty + "LimitDateView");
                        return await OnBackInput(Step, Result);
                    }
                } else
                {
                    if (GPersionDate.ConvertToFa(gCustomer.LimitDateView).Length == 0)
                    {
                        CGeneral.OnSnackbar(ResourceMessage.AlertId.Replace("@@", ResourceLabel.LimitDate), Severity.Warning);
                        await CGeneral.SetFocus(InputProperty + "LimitDateView");
                        return await OnBackInput(Step, Result);
                    }
                }
                if (gCustomer.LimitDateView.Replace("/", "").Length != 8)
                {
                    CGeneral.OnSnackbar(ResourceMessage.AlertId.Replace("@@", ResourceLabel.LimitDate), Severity.Warning);
                    await CGeneral.SetFocus(InputProperty + "LimitDateView");
                    return await OnBackInput(Step, Result);
                }
            }
            // Sets the economic tax code from the national number even if the mobile check below
            // fails.
            gCustomer.TaxEconomic = gCustomer.NationalNumber.ToUpper().Trim();
            // Mobile is only checked for being non-empty.
            if (gCustomer.Mobile.Length == 0)
            {
                await CGeneral.SetFocus(InputProperty + "Mobile");
                return await OnBackInput(Step, Result);
            }
            return true;
        }
        /// <summary>
        /// Validates, then keeps IsSubmit set while the confirmation box is open; declining clears
        /// it and nothing is sent.
        /// </summary>
        private async Task OnSubmit()
        {
            await Task.Delay(1);
            if (!await OnInput(1)) { return; }
            // StatusBox
            gMessage.IsSubmit = true;
            StateHasChanged();
            // The box offers Insert for a new customer (Id 0) and Update otherwise.
            var StatusBox = await CGeneral.MsgBox((gCustomer.Id == 0 ? GActions.Insert : GActions.Update), "");
            if (!StatusBox)
            {
                gMessage.IsSubmit = false;
                StateHasChanged();
                return;
            }
            // Data
            TableCustomers tData = new TableCustomers
            {
                Id = gCustomer.Id,
                IsNationality = gCustomer.IsNationality,
                IsCustomer = true,
                NationalNumber = GGeneral.DigitsToLatin((gCustomer.NationalNumber).ToUpper()),
                FirstName = string.Empty,
                LastName = GGeneral.ArToFaChars(gCustomer.LastName),
                FatherName = GGeneral.ArToFaChars(gCustomer.FatherName),
                BRDate = int.Parse(GGeneral.DigitsToLatin(gCustomer.BRDateView).Replace("/", "")),
                RegisterNo = GGeneral.DigitsToLatin(gCustomer.RegisterNo),
                PlaceGisId = (CityItem == null ? string.Empty : CityItem.GisId),
                PlaceGisName = (CityItem == null ? string.Empty : CityItem.GisName),
                TaxEconomic = GGeneral.DigitsToLatin((gCustomer.NationalNumber).ToUpper().Trim()),
                IsSex = 0,
                IsAlive = gCustomer.IsAlive,
                CompanyType = gCustomer.CompanyType,
                LimitDate = gCustomer.LimitDateView.Length == 0 ? 0 : int.Parse(GGeneral.DigitsToLatin(gCustomer.LimitDateView).Replace("/", "")),
                Members = JsonSerializer.Serialize(gMembers.Select(P => new { P.CustomerId, P.Post }).ToHashSet()),
                HomePostCode = string.Empty,
                HomeAddress = string.Empty,
                OfficePostCode = GGeneral.DigitsToLatin(gCustomer.OfficePostCode),
                OfficeAddress = gCustomer.OfficeAddress,
                Email = gCustomer.Email,
                Mobile = gCustomer.Mobile,
                IsKYC = gCustomer.IsKYC,
                IsOnline = gCustomer.IsOnline
            };
            // The record above turns digits Latin, stores BRDate as the slash-free int (e.g.
            // 14000115), LimitDate as 0 when empty, and Members as a JSON array of CustomerId and
            // Post pairs, with FirstName, the home fields and IsSex fixed blank or zero.
            StateHasChanged();
            // The action follows gMessage.IsEdit, which OnFill sets true only together with a
            // non-zero gCustomer.Id, so it matches the choice made for the confirmation box.
            GData rqData = new GData
            {
                Actions = (gMessage.IsEdit == false ? GActions.Insert : GActions.Update),
                Data = JsonSerializer.Serialize(tData)
            };
            // A success message is passed only for new customers; edits pass an empty one.
            await OnSaved(JsonSerializer.Serialize(rqData),
                          GApiType.Crm_Customer, (gCustomer.Id == 0 ? ResourceMessage.SuccessCustomer : string.Empty));
        }
        /// <summary>
        /// Shows the loader and blocks submit while SaveAll runs; on failure both flags are cleared
        /// and the form stays as it is.
        /// </summary>
        private async Task OnSaved(string obj, GApiType apiType,string Success)
        {
            await Task.Delay(1);
            gMessage.IsLoader = true;
            gMessage.IsSubmit = true;
            StateHasChanged();
            await Task.Delay(1);
            bool Result = await CGeneral.SaveAll(obj, apiType, Success);
            if (!Result)
            {
                gMessage.IsLoader = false;
                gMessage.IsSubmit = false;
                StateHasChanged();
                await Task.Delay(1);
                return;
            }
            // After an edit it opens the customer view, passing CustomerPageBack; after an insert
            // it reruns OnFill, which resets the form when the route holds no valid id.
            if (gCustomer.Id != 0)
            {
                await CGeneral.OnNavigation("Customer/View/" + gCustomer.Id + "/" + CustomerPageBack);
            } else
            {
                await OnFill(true);
            }            
        }
        /// <summary>
        /// Only the first render does work: a denied form permission turns off the loader and hides
        /// the form, otherwise countries load, the default country is chosen and OnFill fills the
        /// form.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool FirstRender)
        {
            await Task.Delay(1);
            if (FirstRender)
            {
                if (await CGeneral.UserFormPermission() == false)
                {
                    gMessage.IsLoader = false;
                    gMessage.IsViewForm = false;
                    StateHasChanged();
                }
                else
                {
                    // Create Country
                    await CGeneral.GetGisCountry();
                    if (CGeneral.SetCountry != null)
                    {
                        // Sets the backing field rather than the property, so no cities load here;
                        // OnFill loads them for this country.
                        CountryItem = CGeneral.SetCountry.FirstOrDefault(P => P.Id == GGeneral.DefaultCountryId);
                        StateHasChanged();
                    }
                    await OnFill(false);
                }
            }
            base.OnAfterRender(FirstRender);
        }
        private async Task OnFill(bool Reload)
        {
            await Task.Delay(1);
            // Clears the city first, so a reload never keeps a stale choice.
            CityItem = null;
            // Edit
            gMessage.IsEdit = false;
            // e.g. "42" gives 42, while null or "abc" gives 0 and leads to a blank form.
            long CustomerIdNo = (CustomerId == null ? 0 : (GGeneral.IsValidNumber(CustomerId) ? long.Parse(CustomerId) : 0));
            CustomerPageBack = (CustomerPage == null ? string.Empty : CustomerPage);
            if (CustomerIdNo != 0)
            {
                // Get Edit
                CustomerInfo rsInfo = await CCustomer.GetInfo(CustomerIdNo);
                // A returned Id of 0 means the customer was not found, and the form falls through
                // to the new-customer defaults.
                if (rsInfo.Info.Id != 0)
                {
                    // Values
                    gCustomer.Id = rsInfo.Info.Id;
                    gCustomer.IsNationality = rsInfo.Info.IsNationality;
                    gCustomer.IsCustomer = rsInfo.Info.IsCustomer;
                    gCustomer.NationalNumber = rsInfo.Info.NationalNumber;
                    gCustomer.FirstName = rsInfo.Info.FirstName;
                    gCustomer.LastName = rsInfo.Info.LastName;
                    gCustomer.FatherName = rsInfo.Info.FatherName;
                    gCustomer.BRDate = rsInfo.Info.BRDate;
                    gCustomer.BRDateView = rsInfo.Info.BRDateView;
                    gCustomer.RegisterNo = rsInfo.Info.RegisterNo;
                    gCustomer.PlaceGisId = rsInfo.Info.PlaceGisId;
                    gCustomer.PlaceGisName = rsInfo.Info.PlaceGisName;
                    // Find Country->City
                    if (rsInfo.Info.PlaceGisId.Length != 0)
                    {
                        // PlaceGisId is read as dot-separated parts, first the country and third
                        // the city, e.g. "1.2.3" gives CountryId 1 and CityId 3.
                        int CountryId = int.Parse(rsInfo.Info.PlaceGisId.Split(".")[0]);
                        int ProvinceId = int.Parse(rsInfo.Info.PlaceGisId.Split(".")[1]);
                        int CityId = int.Parse(rsInfo.Info.PlaceGisId.Split(".")[2]);
                        if (CGeneral.SetCountry != null)
                        {
                            CountryItem = CGeneral.SetCountry.FirstOrDefault(P => P.Id == CountryId);
                        }
                        if (CountryId != 0)
                        {
                            // Cities are fetched only when none are loaded yet; a list that is
                            // already there is kept as is.
                            if (gCityList.Count == 0)
                            { 
                                await GetCity(CountryId, false);
                            }
                        }
                        if (CityId != 0)
                        {
                            // The city is matched on the full GisId string, not on the parsed
                            // CityId.
                            CityItem = gCityList.FirstOrDefault(P => P.GisId == rsInfo.Info.PlaceGisId);
                        }
                    } else
                    {
                        if (CountryItem != null)
                        {
                            await GetCity(CountryItem.Id, false);
                        }
                    }
                    gCustomer.TaxEconomic = rsInfo.Info.TaxEconomic;
                    gCustomer.IsSex = 0;
                    gCustomer.IsAlive = rsInfo.Info.IsAlive;
                    gCustomer.CompanyType = rsInfo.Info.CompanyType;
                    gCustomer.LimitDate = rsInfo.Info.LimitDate;
                    gCustomer.LimitDateView = rsInfo.Info.LimitDateView;
                    gCustomer.HomePostCode = rsInfo.Info.HomePostCode;
                    gCustomer.HomeAddress = rsInfo.Info.HomeAddress;
                    gCustomer.OfficePostCode = rsInfo.Info.OfficePostCode;
                    gCustomer.OfficeAddress = rsInfo.Info.OfficeAddress;
                    gCustomer.Email = rsInfo.Info.Email;
                    gCustomer.Mobile = rsInfo.Info.Mobile;
                    gCustomer.IsKYC = rsInfo.Info.IsKYC;
                    gCustomer.IsOnline = rsInfo.Info.IsOnline;
                    // Replaces the member list with the stored members of this customer.
                    gMembers = rsInfo.Members;
                    // Send Edit
                    gMessage.IsEdit = true;
                }
            }
            // A new customer starts with IsNationality true, IsAlive 1, IsKYC 1, IsOnline true,
            // empty text, zero dates and no members, and the current country's cities are loaded.
            if (gMessage.IsEdit == false)
            {
                // Get City Default
                if (CountryItem != null)
                {
                    await GetCity(CountryItem.Id, false);
                }
                // Reset Value
                gCustomer.Id = 0;
                gCustomer.IsNationality = true;
                gCustomer.IsCustomer = true;
                gCustomer.NationalNumber = string.Empty;
                gCustomer.FirstName = string.Empty;
                gCustomer.LastName = string.Empty;
                gCustomer.FatherName = string.Empty;
                gCustomer.BRDate = 0;
                gCustomer.BRDateView = string.Empty;
                gCustomer.RegisterNo = string.Empty;
                gCustomer.PlaceGisId = string.Empty;
                gCustomer.PlaceGisName = string.Empty;
                gCustomer.TaxEconomic = string.Empty;
                gCustomer.IsSex = 0;
                gCustomer.IsAlive = 1;
                gCustomer.CompanyType = 0;
                gCustomer.LimitDate = 0;
                gCustomer.LimitDateView = string.Empty;
                gCustomer.Members = string.Empty;
                gMembers = new HashSet<View_CustomersMembers>();
                gCustomer.HomePostCode = string.Empty;
                gCustomer.HomeAddress = string.Empty;
                gCustomer.OfficePostCode = string.Empty;
                gCustomer.OfficeAddress = string.Empty;
                gCustomer.Email = string.Empty;
                gCustomer.Mobile = string.Empty;
                gCustomer.IsKYC = 1;
                gCustomer.IsOnline = true;
            }
            // Every fill returns to step 1 with the loader and submit flags cleared and the form
            // visible.
            gMessage.Step = 1;
            gMessage.IsLoader = false;
            gMessage.IsSubmit = false;
            gMessage.IsViewForm = true;
            StateHasChanged();
            // Yields after requesting a render, so the national number input can be drawn before
            // it gets focus.
            await Task.Delay(1);

            await CGeneral.SetFocus(InputProperty + "NationalNumber");
        }
        /// <summary>
        /// Loads the cities of a country, showing the loader only when IsLoader is true; if SetCity
        /// comes back null, the previous list is kept.
        /// </summary>
        private async Task GetCity(int CountryId, bool IsLoader)
        {
            await Task.Delay(1);
            if (IsLoader)
            {
                gMessage.IsLoader = true;
                StateHasChanged();
            }            
            await CGeneral.GetGisCity(CountryId);
            if (CGeneral.SetCity != null)
            {
                // Sorting by NameFa here lets CitySearch and OnFill read an ordered list.
                gCityList = CGeneral.SetCity.OrderBy(P => P.NameFa).ToHashSet();
            }
            if (IsLoader)
            {
                gMessage.IsLoader = false;
            }            
            StateHasChanged();
        }
    }
}
