/*
 * Displays one customer's details. After the first render it checks form permission through
 * CGeneral.UserFormPermission. If permission is granted, OnFill loads the customer by id and picks
 * a back link from the page the user came from. The gMessage flags decide whether the loader or
 * the form is shown.
 */
using GEntitieLite;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Http;
using MudBlazor;

namespace Management.Pages.Customer
{
	[Route("/Customer/View")]
	[Route("/Customer/View/{CustomerId}/{CustomerPage}")]
	public partial class View : ComponentBase
	{
		[Parameter]public string CustomerId { get; set; } = "";
		[Parameter]public string CustomerPage { get; set; } = "";
		public string CustomerPageBack { get; set; } = "";
		private GMessage gMessage = new GMessage();
		private CustomerInfo gCustomerView = new CustomerInfo();

		protected override async Task OnAfterRenderAsync(bool FirstRender)
		{
			await Task.Delay(1);
			if(FirstRender)
			{
				// Without permission, the loader is cleared and the form stays hidden.
				// StateHasChanged is needed because state changed in OnAfterRenderAsync does not
				// trigger a re-render by itself.
				if(await CGeneral.UserFormPermission()){ await OnFill(); }else { gMessage.IsLoader = false; gMessage.IsViewForm = false; StateHasChanged(); }
			}
			base.OnAfterRender(FirstRender);
		}

		private async Task OnFill()
		{
			await Task.Delay(1);
			// A null or non-numeric CustomerId gives 0. That skips the lookup, so gCustomerView
			// stays an empty CustomerInfo.
			long _Id = (CustomerId == null) ? 0 : GGeneral.IsValidNumber(CustomerId) ? long.Parse(CustomerId) : 0;
			string _CustomerPage = (CustomerPage == null) ? string.Empty : CustomerPage;

			if(_Id != 0){ gCustomerView = await CCustomer.GetInfo(_Id); }
			// If CustomerPage matches none of the CustsPage names, CustomerPageBack stays empty.
			if(_CustomerPage == CustsPage.ListPage.ToString()){ CustomerPageBack = "Customer/List"; }
			if(_CustomerPage == CustsPage.KYCValidation.ToString()){ CustomerPageBack = "Customer/ListKYC"; }
			if(_CustomerPage == CustsPage.CartableValidation.ToString()){ CustomerPageBack = "SettingUsers/List"; }
			if(_CustomerPage == CustsPage.Full.ToString()){ CustomerPageBack = "Cartable"; }
			gMessage.IsLoader = false; gMessage.IsViewForm = true; StateHasChanged();
		}
	}
}
