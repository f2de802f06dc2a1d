/*
 * Wizard page that moves extra return details between AppKit controls and the current tax engine:
 * departure and entry dates, date of death, bankruptcy date and income, and four income amounts
 * with "nil" checkboxes. PageEnter reads the engine's stored strings into the controls and then
 * validates. Departure and entry dates are stored as MMDD; death and bankruptcy dates as YYYYMMDD.
 * PageLeave writes the controls back and clears engine values whose checkbox is off. SetEnableNext
 * runs on entry and from the checkbox and income actions, and raises EnableNext and EnableFinish
 * to tell the host wizard whether the page can be left.
 */
using Foundation;
using AppKit;
using ZenleRex.TaxEngine;
using System;

namespace ElbeNor {
	/// <summary>
	/// Registers the class with the Objective-C runtime under this name so the XIB of the same name
	/// can create it and connect its outlets and actions.
	/// </summary>
	[Register ("WizardMoreInfo")]
	public class WizardMoreInfo : AppKit.NSViewController, WizardPageInterface
	{

		private bool _isNewReturn=false;
		private bool _processingSpouseReturn = false;
		/// <summary>
		/// Re-read from TaxApplication on every access, so each call works against whichever engine
		/// manager is current at that moment.
		/// </summary>
		private TaxEngineManager taxEngine { get { return TaxApplication.CurrentEngineManager; } }
		#region Constructors

		// Called when created from unmanaged code
		public WizardMoreInfo (IntPtr handle) : base (handle)
		{
		}

		// Called when created directly from a XIB file
		public WizardMoreInfo () : base ("WizardMoreInfo", null)
		{
		}
		#endregion
		/// <summary>
		/// Of these events, this page raises only EnableNext and EnableFinish, and only from
		/// SetEnableNext.
		/// </summary>
		public event ProcessEnableNext EnableNext;
		public event ProcessEnableFinish EnableFinish;
		public event ProcessRequireRefresh RequireRefresh;
		public event ProcessReportError ReportError;
		public event ProcessReportError1 ReportError1;


		public bool IsNewReturn { set { _isNewReturn = value; } }

		public bool ProcessingSpouseReturn { set { _processingSpouseReturn = value; } }

		#region WizardPageInterface Members
		public string SubTitle { get { return "Additional Information";} }

		public void PageEnter()
		{
			// The chained assignment sets MinDate first and then resets the picked value to
			// January 1 of the tax year. The stored date read below then replaces it when present.
			_departureDate.DateValue = _departureDate.MinDate = Utilities.DateTimeToNSDate(TaxEngineManager.TAX_YEAR,1,1);
			_departureDate.MaxDate = Utilities.DateTimeToNSDate(TaxEngineManager.TAX_YEAR,12,31);
			_entryDate.DateValue = _entryDate.MinDate = Utilities.DateTimeToNSDate(TaxEngineManager.TAX_YEAR,1,1);
			_entryDate.MaxDate = Utilities.DateTimeToNSDate(TaxEngineManager.TAX_YEAR,12,31);
			// The date of death may fall one year either side of the tax year. PageLeave rejects
			// dates before the tax year when returns are linked.
			_deceasedDate.MinDate = Utilities.DateTimeToNSDate(TaxEngineManager.TAX_YEAR-1,1,1);
			_deceasedDate.MaxDate = Utilities.DateTimeToNSDate(TaxEngineManager.TAX_YEAR+1,12,31);

			_bankrupcyDate.MinDate = Utilities.DateTimeToNSDate(TaxEngineManager.TAX_YEAR,1,1);
			_bankrupcyDate.MaxDate = Utilities.DateTimeToNSDate(TaxEngineManager.TAX_YEAR,12,31);

			// Spouse income fields are only shown for married filers.
			_spouseIncBox.Hidden = !WizardController.IsMarried;
			if (_spouseIncBox.Hidden)
			{
				// With the spouse box hidden, the deceased box is moved up to the spouse box's
				// vertical position to close the gap.
				_deceasedBox.SetFrameOrigin(new CoreGraphics.CGPoint (_deceasedBox.Frame.X,_spouseIncBox.Frame.Y));
				_spouseIncBox.SetFrameOrigin(new CoreGraphics.CGPoint (_spouseIncBox.Frame.X,_spouseIncBox.Frame.Y));
			}
			string td = taxEngine.GetData("UserInfo","DepartureDate").ToString();
			// A 4-character value is read as MMDD, for example "0704" gives month 7, day 4. Any
			// other length, including empty, is treated as no departure date.
			if (td.Length == 4)
			{
				int mth = Convert.ToInt32(td.Substring(0,2));
				int day = Convert.ToInt32(td.Substring(2,2));

				_departureDateCheck.State = NSCellStateValue.On;
				_departureDate.DateValue = Utilities.DateTimeToNSDate(TaxEngineManager.TAX_YEAR,mth,day);
			}
			else
			{
				_departureDateCheck.State = NSCellStateValue.Off;
				_departureDate.Enabled = false;
			}
			td = taxEngine.GetData("UserInfo","EntryDate").ToString();
			if (td.Length == 4)
			{
				int mth = Convert.ToInt32(td.Substring(0,2));
				int day = Convert.ToInt32(td.Substring(2,2));

				_entryDateCheck.State = NSCellStateValue.On;
				_entryDate.DateValue = Utilities.DateTimeToNSDate(TaxEngineManager.TAX_YEAR,mth,day);
				// The income amounts and nil flags are loaded only when an entry date exists,
				// because PageLeave zeroes the amounts when the entry checkbox is off.
				_L5292.StringValue = string.Format ("{0:#.##}",(taxEngine.GetData("UserIncome","L5292")).ToString()); ;
				_L5293.StringValue = string.Format ("{0:#.##}",(taxEngine.GetData("UserIncome","L5293")).ToString()); ;
				_L5292NilCheck.State = taxEngine.GetData("UserIncome","L5292Nil").ToString() == "Yes" ? NSCellStateValue.On : NSCellStateValue.Off;
				_L5293NilCheck.State = taxEngine.GetData("UserIncome","L5293Nil").ToString() == "Yes" ? NSCellStateValue.On : NSCellStateValue.Off;
				if (WizardController.IsMarried)
				{
					_spouseIncBox.Hidden = false;
					_L5267.StringValue = string.Format ("{0:#.##}",(taxEngine.GetData("UserIncome","L5267")).ToString()); ;
					_L5263.StringValue = string.Format ("{0:#.##}",(taxEngine.GetData("UserIncome","L5263")).ToString()); ;
					_L5267NilCheck.State = taxEngine.GetData("UserIncome","L5267Nil").ToString() == "Yes" ? NSCellStateValue.On : NSCellStateValue.Off;
					_L5263NilCheck.State = taxEngine.GetData("UserIncome","L5263Nil").ToString() == "Yes" ? NSCellStateValue.On : NSCellStateValue.Off;
				}
			}
			else
			{
				_entryDateCheck.State = NSCellStateValue.Off;
				_entryDate.Enabled = false;
			}
			td = taxEngine.GetData("UserInfo","DateOfDeath").ToString();
			// An 8-character value is read as YYYYMMDD, for example "20230415" gives year 2023,
			// month 4, day 15. Unlike the other dates, its stored year is kept.
			if (td.Length == 8)
			{
				int mth = Convert.ToInt32(td.Substring(4,2));
				int day = Convert.ToInt32(td.Substring(6,2));
				int yer = Convert.ToInt32(td.Substring(0,4));

				_deceasedCheck.State = NSCellStateValue.On;
				_deceasedDate.DateValue = Utilities.DateTimeToNSDate(yer, mth, day);
			}
			else
			{
				_deceasedCheck.State = NSCellStateValue.Off;
			}
			// DateOfBankrupt is stored as YYYYMMDD; month and day are shown in TAX_YEAR.
			td = taxEngine.GetData("UserInfo","DateOfBankrupt").ToString();
			if (td.Length == 8)
			{
				int mth = Convert.ToInt32(td.Substring(4,2));
				int day = Convert.ToInt32(td.Substring(6,2));

				_prebankruptCheck.State = NSCellStateValue.On;
				_bankrupcyDate.DateValue = Utilities.DateTimeToNSDate(TaxEngineManager.TAX_YEAR, mth, day);
				// Post-bankruptcy income is loaded only alongside a stored bankruptcy date.
				_postBankrupcyIncTxt.StringValue = taxEngine.GetData("UserInfo","PostBankruptInc").ToString();
			}
			else
			{
				_prebankruptCheck.State = NSCellStateValue.Off;
			}
			// The picker follows the checkbox. PreBankruptCheck keeps it in step when the user
			// toggles the box.
			_bankrupcyDate.Enabled = _prebankruptCheck.State == NSCellStateValue.On;
			// Validation runs after every field is filled, so Next and Finish reflect the loaded
			// values.
			SetEnableNext();
		}

		public void PageLeave()
		{
			// The date of death is handled first. Its early return below skips saving the
			// bankruptcy, departure and entry sections on this call.
			if (_deceasedCheck.State == NSCellStateValue.On)
			{
				DateTime dtValue = Utilities.NsDateToDateTime(_deceasedDate.DateValue);

				// SpecifyKind only relabels the value. Year, month and day read below are
				// unchanged.
				DateTime dt = DateTime.SpecifyKind(dtValue,System.DateTimeKind.Unspecified);
				// Builds YYYYMMDD with zero padding, for example March 5, 2023 gives "20230305".
				string sd = Convert.ToString(dt.Year)+(dt.Month<10?"0":"")+Convert.ToString(dt.Month)+(dt.Day<10?"0":"")+Convert.ToString(dt.Day);
				// For linked returns, a death before the tax year is refused. An error is
				// reported, the checkbox is cleared and no other data on the page is saved.
				if (taxEngine.IsLinkedReturns && (dt <= new DateTime(TaxEngineManager.TAX_YEAR-1,12,31)))
				{
					taxEngine.ReportError1(TaxEngineSeverity.Error,MSGID.C_MSG041,TaxEngineManager.TAX_YEARST);
					_deceasedCheck.State = NSCellStateValue.Off;
					return;
				}
				else
				{
					taxEngine.SetData("UserInfo","DateOfDeath",0,sd);
					// For linked returns, earlier dates were rejected above, so this branch covers
					// deaths within the tax year. The spouse's engine receives the date, the
					// filing flags and the marital status.
					if (taxEngine.IsLinkedReturns && (dt <= new DateTime(TaxEngineManager.TAX_YEAR,12,31)))
					{
						TaxEngineManager seEngineMgr = taxEngine.SpouseEngineMgr;
						seEngineMgr.SetData("UserInfo","SpouseDOD",0,sd);
						if (dt>= new DateTime(TaxEngineManager.TAX_YEAR,1,1))
						{
							seEngineMgr.SetData("NETFILE","L5522_2","Yes");
							seEngineMgr.SetData("NETFILE","L5522_1","Yes");
							// L5522_3 is set only for deaths after June 30 of the tax year. It is
							// never reset to "No" here.
							if (dt>new DateTime(TaxEngineManager.TAX_YEAR,6,30))
								seEngineMgr.SetData("NETFILE","L5522_3","Yes");
							// not90per is a constant true, so L5522_5 is always written as "Yes".
							bool not90per = true;
							seEngineMgr.SetData("NETFILE","L5522_5",not90per?"Yes":"No");
						}
						seEngineMgr.SetData("UserInfo","MaritalStatus",0,3); //widowed
					}
				}
			}
			else
				taxEngine.SetData("UserInfo","DateOfDeath",0,"");

			// bc records whether a bankruptcy date was saved. When it stays false, both bankruptcy
			// values are cleared.
			bool bc = false;
			if (_prebankruptCheck.State == NSCellStateValue.On)
			{
				DateTime dtValue = Utilities.NsDateToDateTime(_bankrupcyDate.DateValue);
				DateTime dt = DateTime.SpecifyKind(dtValue,System.DateTimeKind.Unspecified);
				// Only a date in the tax year is saved. The picker's range set in PageEnter
				// already limits it to that year.
				if (dt.Year == TaxEngineManager.TAX_YEAR)
				{
					// The year comes from TAX_YEARST rather than the picked date. The two match
					// because of the year check above.
					string sd = TaxEngineManager.TAX_YEARST+(dt.Month<10?"0":"")+Convert.ToString(dt.Month)+(dt.Day<10?"0":"")+Convert.ToString(dt.Day);
					taxEngine.SetData("UserInfo","DateOfBankrupt",0,sd);
					double dv =0.0;
					// If parsing fails, TryParse leaves dv at 0, so text that is not a number is
					// saved as 0.
					if (_postBankrupcyIncTxt.StringValue.Length !=0)
						double.TryParse(_postBankrupcyIncTxt.StringValue, out dv);
					taxEngine.SetData("UserInfo","PostBankruptInc",0,dv);
					bc = true;
				}
			}
			if (!bc)
			{
				taxEngine.SetData("UserInfo","DateOfBankrupt",0,"");
				taxEngine.SetData("UserInfo","PostBankruptInc",0,0.0);
			}

			if (_departureDateCheck.State == NSCellStateValue.On)
			{
				DateTime dtValue = Utilities.NsDateToDateTime(_departureDate.DateValue);
				DateTime dt = DateTime.SpecifyKind(dtValue,System.DateTimeKind.Unspecified);
				// Builds MMDD, for example July 4 gives "0704", the format PageEnter expects.
				string td = (dt.Month<10?"0":"")+Convert.ToString(dt.Month)+(dt.Day<10?"0":"")+Convert.ToString(dt.Day);
				taxEngine.SetData("UserInfo","DepartureDate",0,td);
			}
			else
				taxEngine.SetData("UserInfo","DepartureDate",0,"");


			if (_entryDateCheck.State == NSCellStateValue.On)
			{
				DateTime dtValue = Utilities.NsDateToDateTime(_entryDate.DateValue);
				DateTime dt = DateTime.SpecifyKind(dtValue,System.DateTimeKind.Unspecified);
				string td = (dt.Month<10?"0":"")+Convert.ToString(dt.Month)+(dt.Day<10?"0":"")+Convert.ToString(dt.Day);
				// Saving the entry date also saves the income amounts and nil flags that the page
				// shows alongside it.
				taxEngine.SetData("UserInfo","EntryDate",0,td);
				double dv =0.0;
				if (_L5293.StringValue.Length !=0)
					double.TryParse(_L5293.StringValue, out dv);
				taxEngine.SetData("UserIncome","L5293",0,dv);
				taxEngine.SetData("UserIncome","L5293Nil",0,_L5293NilCheck.State == NSCellStateValue.On?"Yes":"No");
				dv =0.0;
				if (_L5292.StringValue.Length !=0)
					double.TryParse(_L5292.StringValue, out dv);
				taxEngine.SetData("UserIncome","L5292",0,dv);
				taxEngine.SetData("UserIncome","L5292Nil",0,_L5292NilCheck.State == NSCellStateValue.On?"Yes":"No");
				// For a single filer, the spouse amounts are zeroed but the spouse nil flags keep
				// their earlier values.
				if (WizardController.IsMarried)
				{
					dv =0.0;
					if (_L5263.StringValue.Length !=0)
						double.TryParse(_L5263.StringValue, out dv);
					taxEngine.SetData("UserIncome","L5263Nil",0,_L5263NilCheck.State == NSCellStateValue.On?"Yes":"No");
					taxEngine.SetData("UserIncome","L5263",0,dv);
					dv =0.0;
					if (_L5267.StringValue.Length !=0)
						double.TryParse(_L5267.StringValue, out dv);
					taxEngine.SetData("UserIncome","L5267",0,dv);
					taxEngine.SetData("UserIncome","L5267Nil",0,_L5267NilCheck.State == NSCellStateValue.On?"Yes":"No");
				}
				else
				{
					taxEngine.SetData("UserIncome","L5263",0,0.0);
					taxEngine.SetData("UserIncome","L5267",0,0.0);
				}
			}
			else
			{
				// Without an entry date, the entry date and all four amounts are cleared. The nil
				// flags are left as they were.
				taxEngine.SetData("UserInfo","EntryDate",0,"");
				taxEngine.SetData("UserIncome","L5293",0,0.0);
				taxEngine.SetData("UserIncome","L5292",0,0.0);
				taxEngine.SetData("UserIncome","L5263",0,0.0);
				taxEngine.SetData("UserIncome","L5267",0,0.0);
			}
		}
		
		public void Initialize()
		{
		}


		#endregion

		#region Actions

		/// <summary>
		/// Raises EnableNext and EnableFinish with the same value. Both are set to true first, then
		/// set to false at the first required amount that fails its check.
		/// </summary>
		private void SetEnableNext()
		{
			// With no EnableNext subscriber nothing is raised. EnableFinish is then called without
			// its own null check.
			if (EnableNext==null) return;
			// No entry date means no amounts are required, so the page can always be left.
			if (_entryDateCheck.State == NSCellStateValue.Off)
			{
				EnableNext(this,true);
				EnableFinish(this,true);
				return;
			}
			EnableNext(this,true);
			EnableFinish(this,true);

			double value2=0.0;
			// An amount passes if it parses to at least 0.0001 or its nil checkbox is on. For
			// example, "" or "abc" or "0" or "-5" with nil off disables Next and Finish, while "0"
			// with nil on passes.
			if ( (_L5293.StringValue.Length ==0 
			    	|| !double.TryParse(_L5293.StringValue, out value2) || value2 ==0.0 || value2 < 0.0001) && _L5293NilCheck.State == NSCellStateValue.Off)
			{
				EnableNext(this,false);
				EnableFinish(this,false);
				return;
			}
			value2=0.0;
			if ( (_L5292.StringValue.Length ==0 
				|| !double.TryParse(_L5292.StringValue, out value2) || value2 ==0.0 || value2 < 0.0001) && _L5292NilCheck.State == NSCellStateValue.Off)
			{
				EnableNext(this,false);
				EnableFinish(this,false);
				return;
			}
			// The two spouse amounts are required only for married filers, with the same rule.
			if (WizardController.IsMarried)
			{
				value2=0.0;
				if ( (_L5267.StringValue.Length ==0 
					|| !double.TryParse(_L5267.StringValue, out value2) || value2 ==0.0 || value2 < 0.0001) && _L5267NilCheck.State == NSCellStateValue.Off)
				{
					EnableNext(this,false);
					EnableFinish(this,false);
					return;
				}
				value2=0.0;
				if ( (_L5263.StringValue.Length ==0 
					|| !double.TryParse(_L5263.StringValue, out value2) || value2 ==0.0 || value2 < 0.0001) && _L5263NilCheck.State == NSCellStateValue.Off)
				{
					EnableNext(this,false);
					EnableFinish(this,false);
					return;
				}
			}
		}
		#endregion

		#region Outlets

		[Outlet]
		private NSDatePicker _bankrupcyDate { get; set; }

		[Outlet]
		private NSTextField _bankrupsyDateLbl { get; set; }

		[Outlet]
		private NSBox _deceasedBox { get; set; }

		[Outlet]
		private NSButton _deceasedCheck { get; set; }

		[Outlet]
		private NSDatePicker _deceasedDate { get; set; }

		[Outlet]
		private NSTextField _deceasedDateLbl { get; set; }

		[Outlet]
		private NSDatePicker _departureDate { get; set; }

		[Outlet]
		private NSButton _departureDateCheck { get; set; }

		[Outlet]
		private NSDatePicker _entryDate { get; set; }

		[Outlet]
		private NSButton _entryDateCheck { get; set; }

		[Outlet]
		private NSTextField _L5263 { get; set; }

		[Outlet]
		private NSButton _L5263NilCheck { get; set; }

		[Outlet]
		private NSTextField _L5267 { get; set; }

		/// <summary>
		/// Declared as NSButtonCell, unlike the other nil checkboxes, which are NSButton. Only its
		/// State is read here.
		/// </summary>
		[Outlet]
		private NSButtonCell _L5267NilCheck { get; set; }

		[Outlet]
		private NSTextField _L5292 { get; set; }

		[Outlet]
		private NSButton _L5292NilCheck { get; set; }

		[Outlet]
		private NSTextField _L5293 { get; set; }

		[Outlet]
		private NSButton _L5293NilCheck { get; set; }

		[Outlet]
		private NSBox _nonResBox { get; set; }

		[Outlet]
		private NSTextField _nonResLbl { get; set; }

		[Outlet]
		private NSTextField _postBankrupcyIncLbl { get; set; }

		[Outlet]
		private NSTextField _postBankrupcyIncTxt { get; set; }

		[Outlet]
		private NSBox _prebankruptBox { get; set; }

		[Outlet]
		private NSButton _prebankruptCheck { get; set; }

		[Outlet]
		private NSButton _rule90perCheck { get; set; }

		[Outlet]
		private NSBox _spouseIncBox { get; set; }

		[Outlet]
		private NSTextField _T4055Link { get; set; }

		[Outlet]
		private NSBox _worldIncomeBox { get; set; }

		[Outlet]
		private NSTextField Rule90PerLinkTxt { get; set; }

		#endregion

		[Action ("PostBankrupcyIncChanged:")]
		private void PostBankrupcyIncChanged (Foundation.NSObject sender) {
		}

		[Action ("PreBankruptCheck:")]
		private void PreBankruptCheck (Foundation.NSObject sender) {
			// Enables the bankruptcy date picker only while the checkbox is on.
			_bankrupcyDate.Enabled = _prebankruptCheck.State == NSCellStateValue.On;
		}


		[Action ("BankrupcyDateChange:")]
		private void BankrupcyDateChange (Foundation.NSObject sender) {
		}

		[Action ("DepartureDateCheck:")]
		private void DepartureDateCheck (Foundation.NSObject sender) {
			// Only toggles the picker's Enabled state. PageLeave reads the checkbox to decide
			// whether to save.
			_departureDate.Enabled = _departureDateCheck.State == NSCellStateValue.On;
		}

		[Action ("EntryDateCheck:")]
		private void EntryDateCheck (Foundation.NSObject sender) {
			// Toggling the entry date changes which amounts are required, so validation runs
			// again.
			_entryDate.Enabled = _entryDateCheck.State == NSCellStateValue.On;
			SetEnableNext();
		}

		[Action ("DeceasedCheck:")]
		private void DeceasedCheck (Foundation.NSObject sender) {
			// Only toggles the picker's Enabled state. PageLeave reads the checkbox to decide
			// whether to save or clear DateOfDeath.
			_deceasedDate.Enabled = _deceasedCheck.State == NSCellStateValue.On;
		}

		[Action ("DeceasedDateChange:")]
		private void DeceasedDateChange (Foundation.NSObject sender) {
		}

		[Action ("ValidateInc:")]
		private void ValidateInc (Foundation.NSObject sender) {
			// Runs validation again whenever an income field reports a change.
			SetEnableNext();
		}

		[Action ("L5293Check:")]
		private void L5293Check (Foundation.NSObject sender) {
			// Each nil checkbox can satisfy its amount's requirement, so toggling one runs
			// validation again.
			SetEnableNext();
		}

		[Action ("L5292Check:")]
		private void L5292Check (Foundation.NSObject sender) {
			SetEnableNext();
		}

		[Action ("L5263Check:")]
		private void L5263Check (Foundation.NSObject sender) {
			SetEnableNext();
		}

		[Action ("L5267Check:")]
		private void L5267Check (Foundation.NSObject sender) {
			SetEnableNext();
		}
		
		/// <summary>
		/// Disposes each bound outlet and sets it to null. The null checks let this run even when
		/// some outlets were never connected.
		/// </summary>
		private void ReleaseDesignerOutlets()
		{
			if (_bankrupcyDate != null) {
				_bankrupcyDate.Dispose ();
				_bankrupcyDate = null;
			}

			if (_bankrupsyDateLbl != null) {
				_bankrupsyDateLbl.Dispose ();
				_bankrupsyDateLbl = null;
			}

			if (_deceasedBox != null) {
				_deceasedBox.Dispose ();
				_deceasedBox = null;
			}

			if (_deceasedCheck != null) {
				_deceasedCheck.Dispose ();
				_deceasedCheck = null;
			}

			if (_deceasedDate != null) {
				_deceasedDate.Dispose ();
				_deceasedDate = null;
			}

			if (_deceasedDateLbl != null) {
				_deceasedDateLbl.Dispose ();
				_deceasedDateLbl = null;
			}

			if (_departureDate != null) {
				_departureDate.Dispose ();
				_departureDate = null;
			}

			if (_departureDateCheck != null) {
				_departureDateCheck.Dispose ();
				_departureDateCheck = null;
			}

			if (_entryDate != null) {
				_entryDate.Dispose ();
				_entryDate = null;
			}

			if (_entryDateCheck != null) {
				_entryDateCheck.Dispose ();
				_entryDateCheck = null;
			}

			if (_L5263 != null) {
				_L5263.Dispose ();
				_L5263 = null;
			}

			if (_L5267 != null) {
				_L5267.Dispose ();
				_L5267 = null;
			}

			if (_L5292 != null) {
				_L5292.Dispose ();
				_L5292 = null;
			}

			if (_L5293 != null) {
				_L5293.Dispose ();
				_L5293 = null;
			}

			if (_nonResBox != null) {
				_nonResBox.Dispose ();
				_nonResBox = null;
			}

			if (_nonResLbl != null) {
				_nonResLbl.Dispose ();
				_nonResLbl = null;
			}

			if (_postBankrupcyIncLbl != null) {
				_postBankrupcyIncLbl.Dispose ();
				_postBankrupcyIncLbl = null;
			}

			if (_postBankrupcyIncTxt != null) {
				_postBankrupcyIncTxt.Dispose ();
				_postBankrupcyIncTxt = null;
			}

			if (_prebankruptBox != null) {
				_prebankruptBox.Dispose ();
				_prebankruptBox = null;
			}

			if (_prebankruptCheck != null) {
				_prebankruptCheck.Dispose ();
				_prebankruptCheck = null;
			}

			if (_rule90perCheck != null) {
				_rule90perCheck.Dispose ();
				_rule90perCheck = null;
			}

			if (_spouseIncBox != null) {
				_spouseIncBox.Dispose ();
				_spouseIncBox = null;
			}

			if (_T4055Link != null) {
				_T4055Link.Dispose ();
				_T4055Link = null;
			}

			if (_worldIncomeBox != null) {
				_worldIncomeBox.Dispose ();
				_worldIncomeBox = null;
			}

			if (Rule90PerLinkTxt != null) {
				Rule90PerLinkTxt.Dispose ();
				Rule90PerLinkTxt = null;
			}

			// The four nil checkboxes are released the same way as the outlets above.
			if (_L5292NilCheck != null) {
				_L5292NilCheck.Dispose();
				_L5292NilCheck = null;
			}

			if (_L5293NilCheck != null) {
				_L5293NilCheck.Dispose();
				_L5293NilCheck = null;
			}

			if (_L5263NilCheck != null) {
				_L5263NilCheck.Dispose();
				_L5263NilCheck = null;
			}

			if (_L5267NilCheck != null) {
				_L5267NilCheck.Dispose();
				_L5267NilCheck = null;
			}

}
	}
}
