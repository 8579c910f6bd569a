/*
 * Page component that shows a filled error alert with the access message and, below it, a button
 * linking to the login page. After the first render it copies its injected authentication and
 * navigation services into static slots on CGeneral if those are still empty. It then awaits the
 * token refresh and sends the user to CGeneral.LoginUrl when the shared user info has no user id
 * or is inactive. The markup is built by hand, so the sequence numbers given to the builder must
 * stay unique and unchanged between renders.
 */
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Management.Layout;

#pragma warning disable

[Route("/Error")]
public class Error : ComponentBase
{
	[Inject]
	private ServiceIAuthentication UserData { get; set; }
	[Inject]
	private NavigationManager Navigations { get; set; }
	#region Render
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		#region Alert
		builder.OpenComponent<MudAlert>(0);
		builder.AddComponentParameter(1, "ContentAlignment", HorizontalAlignment.Center);
		builder.AddComponentParameter(2, "Severity", Severity.Error);
		builder.AddComponentParameter(3, "Variant", Variant.Filled);
		builder.AddComponentParameter(4, "Square", true);
		builder.AddComponentParameter(5, "Class", "pa-4 rounded-lg");
		builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(alert =>
		{
			alert.AddContent(7, ResourceMessage.AlertAccessPage);
		}));
		builder.CloseComponent();
		#endregion
		builder.AddMarkupContent(8, "\r\n");
		#region LoginButton
		builder.OpenComponent<MudPaper>(9);
		builder.AddComponentParameter(10, "Class", "d-flex justify-center mt-6");
		builder.AddComponentParameter(11, "Elevation", 0);
		builder.AddComponentParameter(12, "ChildContent", (RenderFragment)(paper =>
		{
			paper.OpenComponent<MudFab>(13);
			paper.AddComponentParameter(14, "Href", "/Login");
			paper.AddComponentParameter(15, "Color", Color.Error);
			paper.AddComponentParameter(16, "StartIcon", "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M11,7L9.6,8.4l2.6,2.6H2v2h10.2l-2.6,2.6L11,17l5-5L11,7z M20,19h-8v2h8c1.1,0,2-0.9,2-2V5c0-1.1-0.9-2-2-2h-8v2h8V19z\"/></g>");
			paper.AddComponentParameter(17, "Label", ResourceBottom.Login);
			paper.CloseComponent();
		}));
		builder.CloseComponent();
		#endregion
	}
	#endregion
	#region Events
	#region OnAfterRenderAsync
	/// <summary>
	/// Runs after every render but does its work only on the first one. The token refresh is
	/// awaited before CGeneral.UserInfo is read, so the access check sees whatever state the
	/// refresh leaves.
	/// </summary>
	protected override async Task OnAfterRenderAsync(bool FirstRender)
	{
		await Task.Delay(1);//---Delay Show Loading
		#region FirstRender
		if (FirstRender)
		{
			#region RecivedObject
			// The slots are filled only when empty, so the first component that sets them keeps
			// its instances, and later calls use those instead of this page's own injected
			// services.
			if(CGeneral.DalvevelUserData == null)
			{
				CGeneral.DalvevelUserData = UserData;
			}
			if(CGeneral.DalvevelNavigation == null)
			{
				CGeneral.DalvevelNavigation = Navigations;
			}
			#endregion
			await CGeneral.DalvevelUserData.RefreshToken();
			#region CheckAccessGranted
			StateHasChanged();//---بار اول لازم میشه رفرش بشه تا مقادیر در درون کلاس بخونه
			// A UserId of 0 or a false IsActive each count as no access. For example, an active
			// user with id 0 is still redirected, and the return skips the second StateHasChanged.
			if (CGeneral.UserInfo.UserId == 0 || !CGeneral.UserInfo.IsActive)
			{
				CGeneral.DalvevelNavigation.NavigateTo(CGeneral.LoginUrl, false, false);
				return;
			}
			#endregion
			StateHasChanged();
		}
		base.OnAfterRender(FirstRender);
		#endregion
	}
	#endregion
	#endregion
}
#pragma warning restore
