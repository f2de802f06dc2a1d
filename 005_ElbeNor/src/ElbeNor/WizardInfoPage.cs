/*
 * Runs one page of a setup wizard where the user enters the taxpayer's name, title, name-change
 * answer, social insurance number and date of birth. PageEnter loads these values from the current
 * tax engine's UserInfo section into the controls, and PageLeave writes back whatever changed.
 * While the user edits, every action handler calls TryEnableNext, which decides through the
 * EnableNext event whether the wizard may move on. When returns are linked, PageLeave also copies
 * the new values into the spouse return's Spouse* fields and can swap the two SINs if the user
 * agreed to it in TryEnableNext.
 */
using Foundation;
using AppKit;
using System;
using ZenleRex.TaxEngine;
using ZenleRex.Graphics;

namespace ElbeNor
{
	[Register ("WizardInfoPage")]
	public class WizardInfoPage : NSViewController, WizardPageInterface
	{		
		bool _isNewReturn;
		bool _processingSpouseReturn;

		/// <summary>
		/// SIN as read from the engine in PageEnter; PageLeave compares the typed SIN with it to
		/// decide whether to store and refresh, then updates it.
		/// </summary>
		int sin;
		/// <summary>
		/// First and last name as loaded in PageEnter, so PageLeave writes a name back only when
		/// the field text differs from these.
		/// </summary>
		string firstName;
		string lastName;
		/// <summary>
		/// Set only by TryEnableNext when the user answers Yes to swapping with the spouse's SIN,
		/// and read by PageLeave to store the old SIN on the spouse return.
		/// </summary>
		bool swapSins;	
		/// <summary>
		/// Reads TaxApplication.CurrentEngineManager on every access, so all reads and writes go to
		/// whichever engine is current at that moment.
		/// </summary>
		ZenleRex.TaxEngine.TaxEngineManager taxEngine
		{
			get {return TaxApplication.CurrentEngineManager; } 
		}
		/// <summary>
		/// Owner window for the swap question dialog; only the NSWindow constructor sets it, the
		/// other two leave it null.
		/// </summary>
		NSWindow _parentWindow;
		#region Constructors

		// Called when created from unmanaged code
		public WizardInfoPage (IntPtr handle) : base (handle)
		{
		}

		// Called when created directly from a XIB file
		public WizardInfoPage() : base ("WizardInfoPage", null)
		{
		}
		public WizardInfoPage(NSWindow win) : base ("WizardInfoPage", null)
		{

			_parentWindow = win;
		}

		#endregion
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
			Init();
		}
		/// <summary>
		/// Fills the popups for the current form language and leaves all three unselected. The day
		/// list is 1 to 31, so item index is always day minus 1, which PageEnter and PageLeave rely
		/// on. Formatters are built with 4 and 3, matching the lengths TryEnableNext requires for
		/// year and SIN parts.
		/// </summary>
		void Init()
		{
			_titleList.RemoveAllItems();
			_dobMonth.RemoveAllItems();
			_dobDay.RemoveAllItems();
			if (TaxApplication.taxFormLanguage == TaxFormLanguage.English)
			{
				_titleList.AddItems(new string[]{"Mr","Mrs","Miss","Ms"});
				_dobMonth.AddItems(WizardController.months);

			}
			else
			{
				_titleList.AddItems(new string[]{"M.","Mme","Mlle"});
				_dobMonth.AddItems(WizardController.mois);
			}

			for (int count = 1; count <= 31; count++)
				_dobDay.AddItem(Convert.ToString(count));

			_titleList.SelectItem(-1);
			_dobDay.SelectItem(-1);
			_dobMonth.SelectItem(-1);
			_dobYear.Formatter = new ZenleRexTextFormater(4, ZenleRexTextFormaterType.INT_ONLY);
			_sin1.Formatter = new ZenleRexTextFormater(3, ZenleRexTextFormaterType.INT_ONLY);
			_sin2.Formatter = new ZenleRexTextFormater(3, ZenleRexTextFormaterType.INT_ONLY);
			_sin3.Formatter = new ZenleRexTextFormater(3, ZenleRexTextFormaterType.INT_ONLY);

		}
		#region Constructors and WizardPageInterface

		
		

		
		#region WizardPageInterface and IBActions
		public event ProcessEnableNext EnableNext;
		public event ProcessEnableFinish EnableFinish;
		public event ProcessRequireRefresh RequireRefresh;
		public event ProcessReportError ReportError;
		public event ProcessReportError1 ReportError1;
		public bool IsNewReturn { set{ _isNewReturn = value; }}
		public bool ProcessingSpouseReturn { set{ _processingSpouseReturn = value; }}
		public string SubTitle { get { return "Please enter the information about you";} }
		/// <summary>
		/// Disables Next and Finish first, then loads the controls and lets TryEnableNext re-enable
		/// Next when the stored data is already complete and valid.
		/// </summary>
		public void PageEnter()
		{
			if (EnableNext != null)
			{
				EnableNext(this, false);
			}
			if (EnableFinish != null)
			{
				EnableFinish(this, false);
			}

			string tmpStr,dob;

			firstName = _firstName.StringValue = taxEngine.GetString("UserInfo", "FirstName");
			lastName =  _lastName.StringValue = taxEngine.GetString("UserInfo", "LastName");

			_initial.StringValue = taxEngine.GetString("UserInfo", "Initial");

			tmpStr = taxEngine.GetString("UserInfo", "NameChanged");
			// Accepts the unrealistic situation where all are in the NO state
			_radio1.State = _radio2.State = _radio3.State =NSCellStateValue.Off;

			// Stored Yes selects radio2, No selects radio3 and NA selects radio1; any other value
			// leaves all three off, which keeps Next disabled.
			if (tmpStr.Equals("Yes"))
			{
				_radio2.State = NSCellStateValue.On;
			}
			else if (tmpStr.Equals("No"))
			{
				_radio3.State = NSCellStateValue.On;
			}
			else if (tmpStr.Equals("NA"))
			{
				_radio1.State = NSCellStateValue.On;
			}
			tmpStr = taxEngine.GetString("UserInfo", "Title");
			if (!String.IsNullOrEmpty(tmpStr))
				_titleList.SelectItem(tmpStr);
			else
				_titleList.SelectItem(-1);	

			sin = Convert.ToInt32(taxEngine.GetData("UserInfo", "SIN"));
			dob = taxEngine.GetString("UserInfo", "DateOfBirth");

			// A stored SIN of 0 or 555555555 leaves the three SIN fields blank.
			if ((sin == 555555555) || (sin == 0))
			{
				_sin1.StringValue = "";
				_sin2.StringValue = "";
				_sin3.StringValue = "";
			}
			else
			{
				string tmp = Convert.ToString(sin);
				// The integer loses a leading zero, so an 8-digit value is padded: 46454286
				// becomes "046454286" and splits into "046", "454", "286". Any other length than 8
				// or 9 leaves the fields unchanged.
				if (tmp.Length == 8)
					tmp = "0" + tmp;
				if (tmp.Length == 9)
				{
					_sin1.StringValue = tmp.Substring(0, 3);
					_sin2.StringValue = tmp.Substring(3, 3);
					_sin3.StringValue = tmp.Substring(6, 3);
				}
			}

			// Date of birth is stored as yyyyMMdd: "19750314" gives year 1975, month index 2 and
			// day index 13.
			if (dob.Length == 8)
			{
				_dobYear.StringValue = dob.Substring(0,4);

				int month = Convert.ToInt32(dob.Substring(4,2));
				int day = Convert.ToInt32(dob.Substring(6,2));
			
				_dobMonth.SelectItem((month-1));
				_dobDay.SelectItem((day-1));
			}
			else
			{
				_dobYear.StringValue = "";
				_dobMonth.SelectItem(-1);
				_dobDay.SelectItem(-1);
			}

			TryEnableNext(); // Will enable Next if needed
			// Runs after TryEnableNext, so a swap answer given while entering the page is cleared
			// before PageLeave can use it.
			swapSins = false;
		}


		/// <summary>
		/// Next stays off unless both names, all three 3-digit SIN parts, a 4-digit year, a month,
		/// a day and one of the radios are filled in. Only then is the SIN checked: it must parse,
		/// be nine digits, be nonzero and pass CheckMod10, or warning 313 is reported and the SIN
		/// fields are cleared.
		/// </summary>
		void TryEnableNext()
		{
			// Don't want to validate sins just on the possilibity the user will
			//  select next.
			if (!( 	// Other areas must have input
				((_firstName.StringValue.Length != 0) &&
				(_lastName.StringValue.Length != 0) &&
				(_sin1.StringValue.Length == 3) &&
				(_sin2.StringValue.Length == 3) &&
				(_sin3.StringValue.Length == 3) &&
				(_dobYear.StringValue.Length == 4) &&
				(_dobMonth.IndexOfSelectedItem != -1) &&
				(_dobDay.IndexOfSelectedItem != -1))) 

				|| 
				(_radio1.State == NSCellStateValue.Off && 
				_radio2.State == NSCellStateValue.Off && 
				_radio3.State == NSCellStateValue.Off )
				)
			{
				if (EnableNext != null)
				{
					EnableNext(this, false);
				}
			}
			else
			{
				// turn next on 
				// But we must make sure the sin is unique
				string sinStr =_sin1.StringValue + _sin2.StringValue + _sin3.StringValue;
				int sinInt = 0;
				swapSins = false;
				if (Int32.TryParse(sinStr, out sinInt) == false || sinStr.Length != 3*3 || sinInt == 0 || !TaxFormText.CheckMod10(sinInt))
				{
					if (ReportError != null)
						ReportError(this, TaxEngineSeverity.WARNING, MSGID.MSGID_313);
					if (EnableNext != null)
						EnableNext(this, false);
					_sin1.StringValue = _sin2.StringValue = _sin3.StringValue = "";
				}
				else
				{
					int oldSin = Convert.ToInt32(taxEngine.GetData("UserInfo","SIN"));
					// Check to see if a return with that Sin exists already
					if (oldSin != sinInt && taxEngine.SinExists(sinInt))
					{
						bool continueProcessing = true; 
						// if is spouse sin and link is selected, ask if should swap
						int spouseSin = Convert.ToInt32(taxEngine.GetData(taxEngine.SpouseReturnId, "UserInfo", "SIN"));
						// If the duplicate is the linked spouse's SIN, the user is asked whether
						// to swap; Yes sets swapSins and lets Next turn on, No falls through to
						// the duplicate warning.
						if (spouseSin == sinInt && taxEngine.IsLinkedReturns)
						{
							DialogResult dr = Utilities.ShowMessage(_parentWindow, TaxEngineNLS.ErrorMessage(MSGID.MSGID_583), "ZenleRex " + TaxEngineManager.TAX_YEARST, MessageBoxButtons.YesNo, 
                                                   MessageBoxIcon.Question);				
				            swapSins = (dr == DialogResult.Yes);
							continueProcessing = !swapSins;
						}

						// Reports warning 144 through the engine rather than the ReportError
						// event, clears the SIN and keeps Next off.
						if (continueProcessing)
						{
							taxEngine.ReportError(TaxEngineSeverity.WARNING, MSGID.MSGID_144);
							_sin1.StringValue = _sin2.StringValue = _sin3.StringValue = "";
							if (EnableNext != null)
								EnableNext(this, false);
							return;
						}
					}
					if (EnableNext != null)
						EnableNext(this, true);
				}

			}
		}


		/// <summary>
		/// Writes the page's values to the engine. The SIN is handled only when at least one of its
		/// fields has text; an invalid SIN raises warning 313 and is not stored, while the other
		/// fields are still saved.
		/// </summary>
		public void PageLeave()
		{
			// If SIN has changed, store it
			if (! ((_sin1.StringValue.Length == 0) && (_sin2.StringValue.Length == 0) && (_sin3.StringValue.Length == 0)))
			{
				string sinStr =_sin1.StringValue + _sin2.StringValue + _sin3.StringValue;
				int sinInt = Convert.ToInt32(sinStr);
				if (sinStr.Length != 3*3 || sinInt == 0 || !TaxFormText.CheckMod10(sinInt) )
				{
					if (ReportError != null)
						ReportError(this, TaxEngineSeverity.WARNING, MSGID.MSGID_313);
				}
				else
				{
					// Nothing is written when the typed SIN equals the one read at PageEnter.
					// Otherwise the wizard is asked to refresh and the new SIN is stored and
					// cached in sin.
					if (sin != sinInt)
					{
						if (RequireRefresh != null)
						{
							RequireRefresh(this);
						}

						int oldSin = sin;
						taxEngine.SIN = sinInt;
						taxEngine.SetData("UserInfo", "SIN", 0,sinInt);
						taxEngine.SIN = sinInt;
						sin = sinInt;

						// Swap both sins/UserInfo if set 
						if (taxEngine.IsLinkedReturns && (taxEngine.SpouseReturnId != -1) )
						{
							ZenleRex.TaxEngine.TaxEngineManager te = taxEngine.SpouseEngineMgr;
							te.SetData("UserInfo", "SpouseSIN", 0, sinInt);
							if (swapSins)
							{
								taxEngine.SetData("UserInfo", "SpouseSIN", 0, oldSin);
								te.SIN = oldSin;
								te.SetData("UserInfo", "SIN", 0,oldSin);
								te.SIN = oldSin;
							}
						}

					}
				}
			}

			if (!firstName.Equals(_firstName.StringValue))
			{
				taxEngine.SetData("UserInfo", "FirstName", 0, _firstName.StringValue);
				if (taxEngine.IsLinkedReturns && (taxEngine.SpouseReturnId != -1) )
					taxEngine.SetData(taxEngine.SpouseReturnId, "UserInfo", "SpouseFirstName", 0, _firstName.StringValue);

			}
			if (!lastName.Equals(_lastName.StringValue))
			{
				taxEngine.SetData("UserInfo", "LastName", 0, _lastName.StringValue);
				if (taxEngine.IsLinkedReturns && (taxEngine.SpouseReturnId != -1) )
					taxEngine.SetData(taxEngine.SpouseReturnId, "UserInfo", "SpouseLastName", 0, _lastName.StringValue);

			}

			// Initial and the name-change answer are written every time; with no radio on,
			// NameChanged is stored as NA.
			taxEngine.SetData("UserInfo", "Initial", 0, _initial.StringValue);

			if (_radio2.State == NSCellStateValue.On)
			{
				taxEngine.SetData("UserInfo", "NameChanged", 0, "Yes");
			}
			else if (_radio3.State == NSCellStateValue.On)
			{
				taxEngine.SetData("UserInfo", "NameChanged", 0, "No");
			}
			else
			{
				taxEngine.SetData("UserInfo", "NameChanged", 0, "NA");
			}
			// Not correct for french
			if (_titleList.IndexOfSelectedItem != -1){ taxEngine.SetData("UserInfo", "Title", 0, _titleList.SelectedItem.Title); }

			// Rebuilds yyyyMMdd from the controls with zero padding: month index 2 gives "03",
			// index 11 gives "12". The engine is updated and a refresh requested only when this
			// differs from the stored date.
			if ((_dobYear.StringValue.Length == 4) && (_dobMonth.IndexOfSelectedItem != -1) && (_dobDay.IndexOfSelectedItem != -1) )
			{
				string month = ((_dobMonth.IndexOfSelectedItem< 9) ? "0":"") + Convert.ToString(_dobMonth.IndexOfSelectedItem+1);
				string day = ((_dobDay.IndexOfSelectedItem < 9) ? "0":"") + Convert.ToString(_dobDay.IndexOfSelectedItem+1);
				string oldDob = taxEngine.GetData("UserInfo", "DateOfBirth").ToString();
				string newDob = _dobYear.StringValue + month + day;
				if (!newDob.Equals(oldDob))
				{
					taxEngine.SetData("UserInfo", "DateOfBirth", 0, newDob);
					if (RequireRefresh != null)
					{
						RequireRefresh(this);
					}
					if (taxEngine.IsLinkedReturns && (taxEngine.SpouseReturnId != -1) )
						taxEngine.SetData(taxEngine.SpouseReturnId,"UserInfo", "SpouseDOB", 0, newDob);
				}
			}
		}
		/// <summary>
		/// Empty; all loading happens in PageEnter.
		/// </summary>
		public void Initialize() { }

		#endregion

		[Outlet]
		AppKit.NSPopUpButton _dobDay { get; set; }

		[Outlet]
		AppKit.NSTextField _dobDayLbl { get; set; }

		[Outlet]
		AppKit.NSTextField _dobLbl { get; set; }

		[Outlet]
		AppKit.NSPopUpButton _dobMonth { get; set; }

		[Outlet]
		AppKit.NSTextField _dobMonthLbl { get; set; }

		[Outlet]
		AppKit.NSTextField _dobYear { get; set; }

		[Outlet]
		AppKit.NSTextField _dobYearLbl { get; set; }

		[Outlet]
		AppKit.NSTextField _firstName { get; set; }

		[Outlet]
		AppKit.NSTextField _firstNameLbl { get; set; }

		[Outlet]
		AppKit.NSTextField _initial { get; set; }

		[Outlet]
		AppKit.NSTextField _initialLbl { get; set; }

		[Outlet]
		AppKit.NSTextField _lastName { get; set; }

		[Outlet]
		AppKit.NSTextField _lastNameLbl { get; set; }

		[Outlet]
		AppKit.NSButtonCell _radio1 { get; set; }

		[Outlet]
		AppKit.NSButtonCell _radio2 { get; set; }

		[Outlet]
		AppKit.NSButtonCell _radio3 { get; set; }

		[Outlet]
		AppKit.NSTextField _sin1 { get; set; }

		[Outlet]
		AppKit.NSTextField _sin2 { get; set; }

		[Outlet]
		AppKit.NSTextField _sin3 { get; set; }

		[Outlet]
		AppKit.NSTextField _sinLbl { get; set; }

		[Outlet]
		AppKit.NSTextField _titleLbl { get; set; }

		[Outlet]
		AppKit.NSPopUpButton _titleList { get; set; }

		[Action ("_dobChanged:")]
		void _dobChanged (Foundation.NSObject sender)
		{
			TryEnableNext();
		}

		[Action ("InformationChanged:")]
		void InformationChanged (Foundation.NSObject sender)
		{
			TryEnableNext();
		}
		[Action ("RadioChanged:")]
		void RadioChanged (Foundation.NSObject sender)
		{
			TryEnableNext();
		}

		/// <summary>
		/// Turns Next off before revalidating so it stays off whenever TryEnableNext ends without
		/// enabling it.
		/// </summary>
		[Action ("SinChanged:")]
		void SinChanged (Foundation.NSObject sender)
		{
			if (EnableNext != null)
				EnableNext(this, false);

			TryEnableNext();
		}
		#endregion

		/// <summary>
		/// Disposes every outlet that is set and nulls it, so a second call finds nothing left to
		/// release.
		/// </summary>
		void ReleaseDesignerOutlets ()
		{
			if (_titleList != null) {
				_titleList.Dispose ();
				_titleList = null;
			}

			if (_titleLbl != null) {
				_titleLbl.Dispose ();
				_titleLbl = null;
			}

			if (_firstNameLbl != null) {
				_firstNameLbl.Dispose ();
				_firstNameLbl = null;
			}

			if (_lastNameLbl != null) {
				_lastNameLbl.Dispose ();
				_lastNameLbl = null;
			}

			if (_initialLbl != null) {
				_initialLbl.Dispose ();
				_initialLbl = null;
			}

			if (_sinLbl != null) {
				_sinLbl.Dispose ();
				_sinLbl = null;
			}

			if (_dobLbl != null) {
				_dobLbl.Dispose ();
				_dobLbl = null;
			}

			if (_dobYearLbl != null) {
				_dobYearLbl.Dispose ();
				_dobYearLbl = null;
			}

			if (_dobMonthLbl != null) {
				_dobMonthLbl.Dispose ();
				_dobMonthLbl = null;
			}

			if (_dobDayLbl != null) {
				_dobDayLbl.Dispose ();
				_dobDayLbl = null;
			}

			if (_firstName != null) {
				_firstName.Dispose ();
				_firstName = null;
			}

			if (_lastName != null) {
				_lastName.Dispose ();
				_lastName = null;
			}

			if (_initial != null) {
				_initial.Dispose ();
				_initial = null;
			}

			if (_radio1 != null) {
				_radio1.Dispose ();
				_radio1 = null;
			}

			if (_radio2 != null) {
				_radio2.Dispose ();
				_radio2 = null;
			}

			if (_radio3 != null) {
				_radio3.Dispose ();
				_radio3 = null;
			}

			if (_sin1 != null) {
				_sin1.Dispose ();
				_sin1 = null;
			}

			if (_sin2 != null) {
				_sin2.Dispose ();
				_sin2 = null;
			}

			if (_sin3 != null) {
				_sin3.Dispose ();
				_sin3 = null;
			}

			if (_dobYear != null) {
				_dobYear.Dispose ();
				_dobYear = null;
			}

			if (_dobMonth != null) {
				_dobMonth.Dispose ();
				_dobMonth = null;
			}

			if (_dobDay != null) {
				_dobDay.Dispose ();
				_dobDay = null;
			}
		}
	}
}
