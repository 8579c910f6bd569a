/*
 * Builds the settings page's render tree in code: a loading component first, then, only when
 * gMessage.IsViewForm is true, a card holding an edit form whose grid BuildFields fills.
 * BuildFields lays out one grid cell per entry through AddItem, and each cell's content comes from
 * Input or Select. Those return render fragments that read a property of the shared gInfoBase
 * model and write edits back to it through a setter. The gMessage flags, set by the other half of
 * the class, decide what is shown and whether the submit button is disabled. Each field id is
 * InputProperty plus the field name, which is how the other half moves focus to a field.
 */
using GEntitieLite;
using Management.Layout;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Management.Pages.Setting
{
	public partial class InfoBase
	{
		/// <summary>
		/// These constants hold inline SVG markup. The field icons reach AdornmentIcon through
		/// Input's icon argument, and IconSave becomes the submit button's StartIcon.
		/// </summary>
		private const string IconNumber = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M20.5,10L21,8h-4l1-4h-2l-1,4h-4l1-4h-2L9,8H5l-0.5,2h4l-1,4h-4L3,16h4l-1,4h2l1-4h4l-1,4h2l1-4h4l0.5-2h-4l1-4H20.5z M13.5,14h-4l1-4h4L13.5,14z\"/></g>";
		private const string IconDate = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 3h-1V1h-2v2H7V1H5v2H4c-1.1 0-2 .9-2 2v16c0 1.1.9 2 2 2h16c1.1 0 2-.9 2-2V5c0-1.1-.9-2-2-2zm0 18H4V8h16v13z\"/>";
		private const string IconSite = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3.9 12c0-1.71 1.39-3.1 3.1-3.1h4V7H7c-2.76 0-5 2.24-5 5s2.24 5 5 5h4v-1.9H7c-1.71 0-3.1-1.39-3.1-3.1zM8 13h8v-2H8v2zm9-6h-4v1.9h4c1.71 0 3.1 1.39 3.1 3.1s-1.39 3.1-3.1 3.1h-4V17h4c2.76 0 5-2.24 5-5s-2.24-5-5-5z\"/>";
		private const string IconEmail = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 4H4c-1.1 0-1.99.9-1.99 2L2 18c0 1.1.9 2 2 2h16c1.1 0 2-.9 2-2V6c0-1.1-.9-2-2-2zm0 4l-8 5-8-5V6l8 5 8-5v2z\"/>";
		private const string IconAddress = "<g><path d=\"M0,0h24v24H0V0z\" fill=\"none\"/></g><g><g><path d=\"M13.02,19.93v2.02c2.01-0.2,3.84-1,5.32-2.21l-1.42-1.43C15.81,19.17,14.48,19.75,13.02,19.93z\"/><path d=\"M4.03,12c0-4.05,3.03-7.41,6.95-7.93V2.05C5.95,2.58,2.03,6.84,2.03,12c0,5.16,3.92,9.42,8.95,9.95v-2.02 C7.06,19.41,4.03,16.05,4.03,12z\"/><path d=\"M19.95,11h2.02c-0.2-2.01-1-3.84-2.21-5.32l-1.43,1.43C19.19,8.21,19.77,9.54,19.95,11z\"/><path d=\"M18.34,4.26c-1.48-1.21-3.32-2.01-5.32-2.21v2.02c1.46,0.18,2.79,0.76,3.9,1.62L18.34,4.26z\"/><path d=\"M18.33,16.9l1.43,1.42c1.21-1.48,2.01-3.31,2.21-5.32h-2.02C19.77,14.46,19.19,15.79,18.33,16.9z\"/><g><path d=\"M16,11.1C16,8.61,14.1,7,12,7s-4,1.61-4,4.1c0,1.66,1.33,3.63,4,5.9C14.67,14.73,16,12.76,16,11.1z M12,12 c-0.59,0-1.07-0.48-1.07-1.07c0-0.59,0.48-1.07,1.07-1.07s1.07,0.48,1.07,1.07C13.07,11.52,12.59,12,12,12z\"/></g></g></g>";
		private const string IconPostCode = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g/><g><path d=\"M17,19.22H5V7h7V5H5C3.9,5,3,5.9,3,7v12c0,1.1,0.9,2,2,2h12c1.1,0,2-0.9,2-2v-7h-2V19.22z\"/><path d=\"M19,2h-2v3h-3c0.01,0.01,0,2,0,2h3v2.99c0.01,0.01,2,0,2,0V7h3V5h-3V2z\"/><rect height=\"2\" width=\"8\" x=\"7\" y=\"9\"/><polygon points=\"7,12 7,14 15,14 15,12 12,12\"/><rect height=\"2\" width=\"8\" x=\"7\" y=\"15\"/></g></g>";
		private const string IconPhone = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6.62 10.79c1.44 2.83 3.76 5.14 6.59 6.59l2.2-2.2c.27-.27.67-.36 1.02-.24 1.12.37 2.33.57 3.57.57.55 0 1 .45 1 1V20c0 .55-.45 1-1 1-9.39 0-17-7.61-17-17 0-.55.45-1 1-1h3.5c.55 0 1 .45 1 1 0 1.25.2 2.45.57 3.57.11.35.03.74-.25 1.02l-2.2 2.2z\"/>";
		private const string IconMobile = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M15.5 1h-8C6.12 1 5 2.12 5 3.5v17C5 21.88 6.12 23 7.5 23h8c1.38 0 2.5-1.12 2.5-2.5v-17C18 2.12 16.88 1 15.5 1zm-4 21c-.83 0-1.5-.67-1.5-1.5s.67-1.5 1.5-1.5 1.5.67 1.5 1.5-.67 1.5-1.5 1.5zm4.5-4H7V4h9v14z\"/>";
		private const string IconSave = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17 3H5c-1.11 0-2 .9-2 2v14c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2V7l-4-4zm-5 16c-1.66 0-3-1.34-3-3s1.34-3 3-3 3 1.34 3 3-1.34 3-3 3zm3-10H5V5h10v4z\"/>";

		/// <summary>
		/// Sequence numbers are fixed per call site so Blazor's diff can match frames between
		/// renders. Within one builder they must stay unique and rise in source order, so a
		/// component added here needs a new number and must not reuse one.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// Loading is added outside the IsViewForm check, so it is in the tree whether or not
			// the form is.
			builder.OpenComponent<Loading>(0);
			builder.AddComponentParameter(1, "IsVisible", gMessage.IsLoader);
			builder.AddComponentParameter(2, "IsViewForm", gMessage.IsViewForm);
			builder.CloseComponent();

			// When IsViewForm is false, for example after the permission check in the code-behind
			// fails, only the loading component is rendered.
			if (gMessage.IsViewForm)
			{
				builder.OpenComponent<MudCard>(3);
				builder.AddAttribute(4, "ChildContent", (RenderFragment)(card =>
				{
					card.OpenComponent<HeaderForm>(5);
					card.AddComponentParameter(6, "Title", ResourceLabel.InfoBaseForm);
					card.CloseComponent();
					card.OpenComponent<MudCardContent>(7);
					card.AddAttribute(8, "ChildContent", (RenderFragment)(content =>
					{
						// The form's model is gInfoBase itself, so DataAnnotationsValidator checks
						// whatever annotations that object's type carries. OnSubmit is wired to
						// OnSubmit, not OnValidSubmit, so it runs on every submit whether valid or
						// not. That is why the code-behind repeats its own empty-field checks.
						content.OpenComponent<EditForm>(9);
						content.AddComponentParameter(10, "Model", gInfoBase);
						content.AddComponentParameter(11, "OnSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(OnSubmit)));
						content.AddComponentParameter(12, "novalidate", true);
						content.AddComponentParameter(13, "autocomplete", "off");
						// The child content is a template over the EditContext. The grid body is
						// handed to BuildFields so the long field list sits outside this nesting.
						content.AddAttribute(14, "ChildContent", (RenderFragment<EditContext>)(context => form =>
						{
							form.OpenComponent<DataAnnotationsValidator>(15);
							form.CloseComponent();
							form.OpenComponent<MudGrid>(16);
							form.AddComponentParameter(17, "Spacing", 1);
							form.AddAttribute(18, "ChildContent", (RenderFragment)BuildFields);
							form.CloseComponent();
						}));
						content.CloseComponent();
					}));
					card.CloseComponent();
				}));
				builder.CloseComponent();
			}
		}

		/// <summary>
		/// Each call gives AddItem a distinct outer sequence, 0 to 30 in order, which becomes that
		/// cell's region number; new entries must keep these unique and rising. The breakpoint
		/// arguments are column spans out of 12. So lg: 4 fits three fields on a large-screen row,
		/// and sm: 8 beside sm: 4 pairs each address with its postcode on one row.
		/// </summary>
		private void BuildFields(RenderTreeBuilder grid)
		{
			AddItem(grid, 0, Input<MudTextField<string>>("Brand", ResourceLabel.Brand, gInfoBase.Brand, v => gInfoBase.Brand = v,
				required: true, maxLength: 100, autoFocus: true), sm: 6, md: 6, lg: 4);
			AddItem(grid, 1, Input<MudTextField<string>>("Name", ResourceLabel.Title, gInfoBase.Name, v => gInfoBase.Name = v,
				required: true, maxLength: 100), sm: 6, md: 6, lg: 4);

			AddItem(grid, 2, Input<MudTextField<string>>("Structure", ResourceLabel.TypeCompany, gInfoBase.Structure, v => gInfoBase.Structure = v,
				required: true, maxLength: 50), sm: 6, md: 6, lg: 4);
			// The label is the second '|'-separated part of the resource text, so the resource
			// must contain a '|' or the [1] index throws. The same holds for RegisterNo and BRDate
			// below. Numeric fields are typed as string to match the string value and setter that
			// Input takes.
			AddItem(grid, 3, Input<MudNumericField<string>>("NationalID", ResourceLabel.NationalNumber.Split("|")[1], gInfoBase.NationalID, v => gInfoBase.NationalID = v,
				required: true, maxLength: 11, hideSpinButtons: true, icon: IconNumber, ltr: true), sm: 6, md: 6, lg: 4);

			AddItem(grid, 4, Input<MudNumericField<string>>("RegistrationNo", ResourceLabel.RegisterNo.Split("|")[1], gInfoBase.RegistrationNo, v => gInfoBase.RegistrationNo = v,
				required: true, maxLength: 11, hideSpinButtons: true, icon: IconNumber, ltr: true), sm: 6, md: 6, lg: 4);
			// The mask fills digits into year, month and day slots separated by slashes. The
			// stored value is the masked text, ten characters including both slashes, which
			// matches maxLength 10. OnSubmit later runs this value through GGeneral.DigitsToLatin.
			AddItem(grid, 5, Input<MudTextField<string>>("RegistrationDate", ResourceLabel.BRDate.Split("|")[1], gInfoBase.RegistrationDate, v => gInfoBase.RegistrationDate = v,
				required: true, maxLength: 10, inputType: InputType.Telephone, format: "yyyy/MM/dd", placeholder: "yyyy/mm/dd",
				mask: new DateMask("0000/00/00", 'y', 'M', 'd'), icon: IconDate, ltr: true), sm: 6, md: 6, lg: 4);

			AddItem(grid, 6, Input<MudNumericField<string>>("TaxEconomic", ResourceLabel.TaxEconomic, gInfoBase.TaxEconomic, v => gInfoBase.TaxEconomic = v,
				required: true, maxLength: 12, hideSpinButtons: true, icon: IconNumber, ltr: true), sm: 6, md: 6, lg: 4);

			// MemoryId is optional and gets no icon and no length limit. OnSubmit does not check
			// it either.
			AddItem(grid, 7, Input<MudNumericField<string>>("MemoryId", ResourceLabel_Tax.MemoryId, gInfoBase.MemoryId, v => gInfoBase.MemoryId = v,
				hideSpinButtons: true, ltr: true), sm: 6, md: 6, lg: 4);
			// Options come from TaxData as key/value pairs. The key is what gets stored on the
			// model and the value is the text shown. TValue is inferred from the type of the bound
			// property.
			AddItem(grid, 8, Select("TaxIsType", ResourceLabel.Type, gInfoBase.TaxIsType, v => gInfoBase.TaxIsType = v, TaxData.IsType()), sm: 6, md: 6, lg: 4);
			AddItem(grid, 9, Select("TaxIsSend", ResourceLabel_Tax.IsSend, gInfoBase.TaxIsSend, v => gInfoBase.TaxIsSend = v, TaxData.IsSend()), sm: 6, md: 6, lg: 4);

			AddItem(grid, 10, Input<MudTextField<string>>("Site", ResourceLabel.Site, gInfoBase.Site, v => gInfoBase.Site = v,
				required: true, maxLength: 80, inputType: InputType.Url, icon: IconSite, ltr: true), sm: 6, md: 6, lg: 4);
			AddItem(grid, 11, Input<MudTextField<string>>("Email", ResourceLabel.Email, gInfoBase.Email, v => gInfoBase.Email = v,
				required: true, maxLength: 80, mask: RegexMask.Email("Ex. user@domain.com"), icon: IconEmail), sm: 6, md: 6, lg: 4);

			// Both motto fields use the same label; only the second is forced left-to-right.
			AddItem(grid, 12, Input<MudTextField<string>>("Motto", ResourceLabel.Motto, gInfoBase.Motto, v => gInfoBase.Motto = v), sm: 6, md: 6, lg: 6);
			AddItem(grid, 13, Input<MudTextField<string>>("MottoHtml", ResourceLabel.Motto, gInfoBase.MottoHtml, v => gInfoBase.MottoHtml = v,
				ltr: true), sm: 6, md: 6, lg: 6);

			AddItem(grid, 14, Input<MudTextField<string>>("Address1", ResourceLabel.Address, gInfoBase.Address1, v => gInfoBase.Address1 = v,
				icon: IconAddress), sm: 8, md: 8);
			AddItem(grid, 15, Input<MudNumericField<string>>("PostCode1", ResourceLabel.PostCode, gInfoBase.PostCode1, v => gInfoBase.PostCode1 = v,
				maxLength: 10, hideSpinButtons: true, icon: IconPostCode, ltr: true), sm: 4, md: 4);

			AddItem(grid, 16, Input<MudTextField<string>>("Address2", ResourceLabel.Address, gInfoBase.Address2, v => gInfoBase.Address2 = v,
				icon: IconAddress), sm: 8, md: 8);
			AddItem(grid, 17, Input<MudNumericField<string>>("PostCode2", ResourceLabel.PostCode, gInfoBase.PostCode2, v => gInfoBase.PostCode2 = v,
				maxLength: 10, hideSpinButtons: true, icon: IconPostCode, ltr: true), sm: 4, md: 4);

			// Divider gets a cell with only xs: 12, so it always spans the full row and starts a
			// new row for the phone numbers.
			AddItem(grid, 18, Divider);

			// The phone mask allows a plus sign and fifteen digits, sixteen characters in all,
			// which matches maxLength 16. The mobile masks below allow thirteen digits, for a
			// total of 14.
			AddItem(grid, 19, Input<MudTextField<string>>("TelPhone1", ResourceLabel.TelPhone, gInfoBase.TelPhone1, v => gInfoBase.TelPhone1 = v,
				maxLength: 16, inputType: InputType.Telephone, mask: new PatternMask("+000000000000000"), icon: IconPhone), sm: 6, md: 6, lg: 3);
			AddItem(grid, 20, Input<MudTextField<string>>("TelPhone2", ResourceLabel.TelPhone, gInfoBase.TelPhone2, v => gInfoBase.TelPhone2 = v,
				maxLength: 16, inputType: InputType.Telephone, mask: new PatternMask("+000000000000000"), icon: IconPhone), sm: 6, md: 6, lg: 3);
			AddItem(grid, 21, Input<MudTextField<string>>("Mobile1", ResourceLabel.Mobile, gInfoBase.Mobile1, v => gInfoBase.Mobile1 = v,
				maxLength: 14, inputType: InputType.Telephone, mask: new PatternMask("+0000000000000"), icon: IconMobile), sm: 6, md: 6, lg: 3);
			AddItem(grid, 22, Input<MudTextField<string>>("Mobile2", ResourceLabel.Mobile, gInfoBase.Mobile2, v => gInfoBase.Mobile2 = v,
				maxLength: 14, inputType: InputType.Telephone, mask: new PatternMask("+0000000000000"), icon: IconMobile), sm: 6, md: 6, lg: 3);

			// iconSize sets IconSize even though no icon is given; that and left-to-right text are
			// all these three fields add over a plain input.
			AddItem(grid, 23, Input<MudTextField<string>>("Version", ResourceLabel.Version, gInfoBase.Version, v => gInfoBase.Version = v,
				iconSize: true, ltr: true), sm: 6, md: 6, lg: 3);
			AddItem(grid, 24, Input<MudTextField<string>>("VersionDataBase", ResourceLabel.VersionDataBase, gInfoBase.VersionDataBase, v => gInfoBase.VersionDataBase = v,
				iconSize: true, ltr: true), sm: 6, md: 6, lg: 3);
			AddItem(grid, 25, Input<MudTextField<string>>("DataBaseName", ResourceLabel.DataBaseName, gInfoBase.DataBaseName, v => gInfoBase.DataBaseName = v,
				iconSize: true, ltr: true), sm: 12, md: 12, lg: 6);

			AddItem(grid, 26, Input<MudTextField<string>>("CopyRight", ResourceLabel.CopyRight, gInfoBase.CopyRight, v => gInfoBase.CopyRight = v,
				required: true));
			// A null name leaves these multi-line fields without an id, so CGeneral.SetFocus
			// cannot target them. lines: 8 sets Lines to 8.
			AddItem(grid, 27, Input<MudTextField<string>>(null, ResourceLabel.InfoInvoice, gInfoBase.Invoice, v => gInfoBase.Invoice = v,
				lines: 8));
			AddItem(grid, 28, Input<MudTextField<string>>(null, ResourceLabel.Stimulsoft, gInfoBase.StimulsoftLicense, v => gInfoBase.StimulsoftLicense = v,
				lines: 8, ltr: true));

			AddItem(grid, 29, Divider);
			// The button submits the EditForm rather than calling OnSubmit directly. It is
			// disabled while gMessage.IsSubmit is true, which the code-behind sets during
			// confirmation and saving, so a second click cannot start another save.
			AddItem(grid, 30, button =>
			{
				button.OpenComponent<MudButton>(0);
				button.AddComponentParameter(1, "ButtonType", MudBlazor.ButtonType.Submit);
				button.AddComponentParameter(2, "Variant", MudThemes._VariantButton);
				button.AddComponentParameter(3, "StartIcon", IconSave);
				button.AddComponentParameter(4, "Color", Color.Primary);
				button.AddComponentParameter(5, "Disabled", gMessage.IsSubmit);
				button.AddComponentParameter(6, "Style", "max-width:200px;");
				button.AddComponentParameter(7, "FullWidth", true);
				button.AddAttribute(8, "ChildContent", (RenderFragment)(text => text.AddContent(0, ResourceBottom.Ok)));
				button.CloseComponent();
			}, cssClass: "d-flex justify-center");
		}

		/// <summary>
		/// Each cell is wrapped in a region numbered by the sequence argument, so the inner numbers
		/// 0 to 6 restart in every cell and never clash across the thirty-one calls from
		/// BuildFields. xs is always 12, so every cell is full width on the smallest screens. A
		/// breakpoint left null is not sent at all. For example, sm: 6, md: 6, lg: 4 gives half
		/// width from sm and md up, and a third of the row from lg up.
		/// </summary>
		private static void AddItem(RenderTreeBuilder grid, int sequence, RenderFragment content, int? sm = null, int? md = null, int? lg = null, string cssClass = null)
		{
			grid.OpenRegion(sequence);
			grid.OpenComponent<MudItem>(0);
			grid.AddComponentParameter(1, "xs", 12);
			if (sm.HasValue)
				grid.AddComponentParameter(2, "sm", sm.Value);
			if (md.HasValue)
				grid.AddComponentParameter(3, "md", md.Value);
			if (lg.HasValue)
				grid.AddComponentParameter(4, "lg", lg.Value);
			if (cssClass != null)
				grid.AddComponentParameter(5, "Class", cssClass);
			grid.AddAttribute(6, "ChildContent", content);
			grid.CloseComponent();
			grid.CloseRegion();
		}

		/// <summary>
		/// Converted to a RenderFragment by method group, so it can be passed to AddItem like any
		/// other cell content.
		/// </summary>
		private static void Divider(RenderTreeBuilder builder)
		{
			builder.OpenComponent<MudDivider>(0);
			builder.CloseComponent();
		}

		/// <summary>
		/// Returns a fragment rather than rendering directly, so AddItem can place it as a cell's
		/// ChildContent. The value closed over is the one read when BuildFields ran during the
		/// current render. Optional settings become component parameters only when set: maxLength
		/// or lines of 0, and null strings, send nothing, so the component defaults apply. TInput
		/// must declare every parameter this fragment sends, or Blazor throws when it sets
		/// parameters.
		/// </summary>
		private RenderFragment Input<TInput>(string name, string label, string value, Action<string> setValue,
			bool required = false, int maxLength = 0, InputType? inputType = null, IMask mask = null,
			string format = null, string placeholder = null, string icon = null, bool iconSize = false,
			bool ltr = false, bool autoFocus = false, int lines = 0, bool hideSpinButtons = false)
			where TInput : IComponent
		{
			return builder =>
			{
				builder.OpenComponent<TInput>(0);
				if (name != null)
					builder.AddComponentParameter(1, "id", InputProperty + name);
				builder.AddComponentParameter(2, "Label", label);
				if (autoFocus)
					builder.AddComponentParameter(3, "AutoFocus", true);
				if (required)
				{
					builder.AddComponentParameter(4, "Required", true);
					builder.AddComponentParameter(5, "RequiredError", ResourceMessage.FieldEmpty);
				}
				if (maxLength > 0)
					builder.AddComponentParameter(6, "MaxLength", maxLength);
				if (lines > 0)
					builder.AddComponentParameter(7, "Lines", lines);
				if (hideSpinButtons)
					builder.AddComponentParameter(8, "HideSpinButtons", true);
				if (inputType.HasValue)
					builder.AddComponentParameter(9, "InputType", inputType.Value);
				if (format != null)
					builder.AddComponentParameter(10, "Format", format);
				if (placeholder != null)
					builder.AddComponentParameter(11, "Placeholder", placeholder);
				if (mask != null)
					builder.AddComponentParameter(12, "Mask", mask);
				builder.AddComponentParameter(13, "Variant", MudThemes._Variant);
				builder.AddComponentParameter(14, "Margin", MudThemes._Margin);
				if (icon != null)
				{
					builder.AddComponentParameter(15, "Adornment", Adornment.Start);
					builder.AddComponentParameter(16, "AdornmentIcon", icon);
				}
				// IconSize is sent for any field that has an icon, and also when iconSize is
				// passed alone.
				if (icon != null || iconSize)
					builder.AddComponentParameter(17, "IconSize", MudThemes._Size);
				builder.AddComponentParameter(18, "FullWidth", true);
				if (ltr)
					builder.AddComponentParameter(19, "Class", "direction-ltr");
				// Value and ValueChanged are bound by hand. setValue writes into gInfoBase, and
				// building the callback with this as receiver makes the page re-render after each
				// change. The next render then passes the new value back in.
				builder.AddComponentParameter(20, "Value", value);
				builder.AddComponentParameter(21, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
				builder.CloseComponent();
			};
		}

		/// <summary>
		/// Builds a MudSelect the same way Input builds a text field. items is enumerated only when
		/// the options fragment runs, not when Select is called.
		/// </summary>
		private RenderFragment Select<TValue>(string name, string label, TValue value, Action<TValue> setValue, IEnumerable<KeyValuePair<TValue, string>> items)
		{
			return builder =>
			{
				builder.OpenComponent<MudSelect<TValue>>(0);
				builder.AddComponentParameter(1, "id", InputProperty + name);
				builder.AddComponentParameter(2, "Label", label);
				builder.AddComponentParameter(3, "Margin", MudThemes._Margin);
				builder.AddComponentParameter(4, "Variant", MudThemes._Variant);
				builder.AddComponentParameter(5, "FullWidth", true);
				builder.AddComponentParameter(6, "Value", value);
				builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<TValue>(this, setValue));
				builder.AddAttribute(8, "ChildContent", (RenderFragment)(options =>
				{
					// The loop variable is new on each iteration, so each option's text fragment
					// shows its own pair. Every option reuses sequences 0 to 2, which Blazor
					// accepts inside a loop, but it matches options by position because no keys
					// are set.
					foreach (var Item in items)
					{
						options.OpenComponent<MudSelectItem<TValue>>(0);
						options.AddComponentParameter(1, "Value", Item.Key);
						options.AddAttribute(2, "ChildContent", (RenderFragment)(text => text.AddContent(0, Item.Value)));
						options.CloseComponent();
					}
				}));
				builder.CloseComponent();
			};
		}
	}
}
