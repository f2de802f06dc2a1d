using System;
using AppKit;
using Foundation;
using ZenleRex.TaxEngine;

namespace ElbeNor
{
	/// <summary>
	/// The wizard's mailing address page: the address, the home phone, the province of residence on
	/// December 31 and, in its own sheet, the email address.
	/// </summary>
	[Register ("WizardAddrPage")]
	public class WizardAddrPage : NSViewController, WizardPageInterface
	{
		bool _isNewReturn;
		bool _processingSpouseReturn;
		static string[] provCodes = { "NL", "PE", "NS", "NB", "QC", "ON", "MB", "SK", "AB", "BC", "NT", "YT", "NU" };
		static string[] provinces = { "Newfoundland and Labrador", "Prince Edward Island", "Nova Scotia", "New Brunswick", "Québec",
			"Ontario", "Manitoba", "Saskatchewan", "Alberta", "British Columbia", "Northwest Territories", "Yukon", "Nunavut" };
		static string[] provincesFr = { "Terre-Neuve-et-Labrador", "Île-du-Prince-Édouard", "Nouvelle-Écosse", "Nouveau-Brunswick", "Québec",
			"Ontario", "Manitoba", "Saskatchewan", "Alberta", "Colombie-Britannique", "Territoires du Nord-Ouest", "Yukon", "Nunavut" };

		TaxEngineManager taxEngine {
			get { return TaxApplication.CurrentEngineManager; }
		}

		public WizardAddrPage (IntPtr handle) : base (handle)
		{
		}

		public WizardAddrPage () : base ("WizardAddrPage", null)
		{
		}

		/// <summary>
		/// The window the email sheet is attached to.
		/// </summary>
		public NSWindow ParentWindow { get; set; }

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
			_provTerr.RemoveAllItems ();
			_provTerr.AddItems (provCodes);
			_resDec31.RemoveAllItems ();
			_resDec31.AddItems (TaxApplication.taxFormLanguage == TaxFormLanguage.French ? provincesFr : provinces);
			_postalCode1.Formatter = new ZenleRexTextFormater (3, ZenleRexTextFormaterType.PC1);
			_postalCode2.Formatter = new ZenleRexTextFormater (3, ZenleRexTextFormaterType.PC2);
		}

		#region WizardPageInterface
		public event ProcessEnableNext EnableNext;
		public event ProcessEnableFinish EnableFinish;
		public event ProcessRequireRefresh RequireRefresh;
		public event ProcessReportError ReportError;
		public event ProcessReportError1 ReportError1;
		public bool IsNewReturn { set { _isNewReturn = value; } }
		public bool ProcessingSpouseReturn { set { _processingSpouseReturn = value; } }
		public string SubTitle { get { return "Please enter your mailing address"; } }

		public void Initialize ()
		{
		}

		public void PageEnter ()
		{
			if (EnableFinish != null)
				EnableFinish (this, false);
			_careOf.StringValue = taxEngine.GetString ("UserInfo", "CareOf");
			_aptNumb.StringValue = taxEngine.GetString ("UserInfo", "AptNumb");
			_streetNumb.StringValue = taxEngine.GetString ("UserInfo", "StreetNumb");
			_streetName.StringValue = taxEngine.GetString ("UserInfo", "StreetName");
			_poBox.StringValue = taxEngine.GetString ("UserInfo", "PoBox");
			_rr.StringValue = taxEngine.GetString ("UserInfo", "RR");
			_city.StringValue = taxEngine.GetString ("UserInfo", "City");
			_phoneHome.StringValue = taxEngine.GetString ("UserInfo", "PhoneHome");
			// The postal code is kept as six characters without a space, for example "K1A0B1".
			string pc = taxEngine.GetString ("UserInfo", "PostalCode");
			_postalCode1.StringValue = pc.Length == 6 ? pc.Substring (0, 3) : "";
			_postalCode2.StringValue = pc.Length == 6 ? pc.Substring (3, 3) : "";
			_provTerr.SelectItem (Array.IndexOf (provCodes, taxEngine.GetString ("UserInfo", "ProvTerr")));
			// The province of residence is stored by name, in either language.
			string res = taxEngine.GetString ("UserInfo", "ResDec31");
			int index = Array.IndexOf (provinces, res);
			_resDec31.SelectItem (index != -1 ? index : Array.IndexOf (provincesFr, res));
			TryEnableNext ();
		}

		/// <summary>
		/// Next needs a street name or a PO box, a city, the province, a full postal code and the
		/// province of residence.
		/// </summary>
		void TryEnableNext ()
		{
			bool complete = (_streetName.StringValue.Length != 0 || _poBox.StringValue.Length != 0) && _city.StringValue.Length != 0 &&
				_provTerr.IndexOfSelectedItem != -1 && _postalCode1.StringValue.Length == 3 && _postalCode2.StringValue.Length == 3 &&
				_resDec31.IndexOfSelectedItem != -1;
			if (EnableNext != null)
				EnableNext (this, complete);
		}

		/// <summary>
		/// Writes the address. A street or city with a character the return cannot file is reported
		/// and not written. A new province of residence refreshes the return; Québec adds its tables.
		/// </summary>
		public void PageLeave ()
		{
			taxEngine.SetData ("UserInfo", "CareOf", 0, _careOf.StringValue);
			taxEngine.SetData ("UserInfo", "AptNumb", 0, _aptNumb.StringValue);
			taxEngine.SetData ("UserInfo", "StreetNumb", 0, _streetNumb.StringValue);
			if (WizardController.ValidStreetAddress (_streetName.StringValue))
				taxEngine.SetData ("UserInfo", "StreetName", 0, _streetName.StringValue);
			else if (ReportError != null)
				ReportError (this, TaxEngineSeverity.ERROR, MSGID.ADDRESS_INVALID);
			taxEngine.SetData ("UserInfo", "PoBox", 0, _poBox.StringValue);
			taxEngine.SetData ("UserInfo", "RR", 0, _rr.StringValue);
			if (WizardController.ValidCity (_city.StringValue))
				taxEngine.SetData ("UserInfo", "City", 0, _city.StringValue);
			else if (ReportError != null)
				ReportError (this, TaxEngineSeverity.ERROR, MSGID.ADDRESS_CITY_ERROR);
			taxEngine.SetData ("UserInfo", "PhoneHome", 0, _phoneHome.StringValue);
			taxEngine.SetData ("UserInfo", "PostalCode", 0, (_postalCode1.StringValue + _postalCode2.StringValue).ToUpper ());
			if (_provTerr.IndexOfSelectedItem != -1)
				taxEngine.SetData ("UserInfo", "ProvTerr", 0, _provTerr.SelectedItem.Title);
			if (_resDec31.IndexOfSelectedItem == -1)
				return;
			string province = provinces [_resDec31.IndexOfSelectedItem];
			if (!province.Equals (taxEngine.GetString ("UserInfo", "ResDec31"))) {
				taxEngine.SetData ("UserInfo", "ResDec31", 0, province);
				if (RequireRefresh != null)
					RequireRefresh (this);
			}
			if (province.Equals ("Québec")) {
				taxEngine.AddQuebecDB ();
				// A new return gets its Quebec processor only when the wizard ends, so one is made now.
				if (_isNewReturn && !_processingSpouseReturn && WizardController._qcTmpTaxProcessor == null)
					WizardController._qcTmpTaxProcessor = new TmpQuebecTaxProcessor (taxEngine);
			}
		}
		#endregion

		/// <summary>
		/// Asks for the email address in a sheet on parent and blocks until it is closed.
		/// </summary>
		public void ShowEmailWindow (NSWindow parent)
		{
			_email.StringValue = taxEngine.GetString ("UserInfo", "Email");
			NSApplication.SharedApplication.BeginSheet (_emailPanel, parent);
			NSApplication.SharedApplication.RunModalForWindow (_emailPanel);
		}

		void CloseEmailWindow (NSObject sender)
		{
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (_emailPanel);
			_emailPanel.OrderOut (sender);
		}

		#region Actions
		[Action ("AddressChanged:")]
		void AddressChanged (NSObject sender)
		{
			TryEnableNext ();
		}

		[Action ("EmailWindow:")]
		void EmailWindow (NSObject sender)
		{
			ShowEmailWindow (ParentWindow);
		}

		/// <summary>
		/// An address that does not begin and end with a letter or digit, or holds '#' or '&amp;', is
		/// refused and the sheet stays open.
		/// </summary>
		[Action ("EmailOK:")]
		void EmailOK (NSObject sender)
		{
			string email = _email.StringValue.Trim ();
			if (email.Length != 0 && (!WizardController.ValidAddress (email) || email.IndexOf ('@') < 1)) {
				Utilities.ShowMessage (_emailPanel, TaxApplication.taxFormLanguage == TaxFormLanguage.French ? "L'adresse de courriel n'est pas valide." : "The email address is not valid.",
					"ZenleRex " + TaxEngineManager.TAX_YEARST, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			taxEngine.SetData ("UserInfo", "Email", 0, email);
			CloseEmailWindow (sender);
		}

		[Action ("EmailCancel:")]
		void EmailCancel (NSObject sender)
		{
			CloseEmailWindow (sender);
		}
		#endregion

		#region Outlets
		[Outlet]
		NSTextField _careOf { get; set; }

		[Outlet]
		NSTextField _aptNumb { get; set; }

		[Outlet]
		NSTextField _streetNumb { get; set; }

		[Outlet]
		NSTextField _streetName { get; set; }

		[Outlet]
		NSTextField _poBox { get; set; }

		[Outlet]
		NSTextField _rr { get; set; }

		[Outlet]
		NSTextField _city { get; set; }

		[Outlet]
		NSPopUpButton _provTerr { get; set; }

		[Outlet]
		NSTextField _postalCode1 { get; set; }

		[Outlet]
		NSTextField _postalCode2 { get; set; }

		[Outlet]
		NSTextField _phoneHome { get; set; }

		[Outlet]
		NSPopUpButton _resDec31 { get; set; }

		[Outlet]
		NSPanel _emailPanel { get; set; }

		[Outlet]
		NSTextField _email { get; set; }
		#endregion
	}
}
