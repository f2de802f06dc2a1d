/*
 * Drives a sheet dialog for entering RRSP figures, loading them from the tax engine and saving
 * them back. Init fills the text fields from the engine and hooks every editable amount field to
 * ComputeClaim. ComputeClaim recomputes the suggested claim shown in _rrspClaim after each edit,
 * toggle or detail-list change. OK runs CommitChanges, which parses each field (zero when
 * unparsable), writes it to the engine and may ask the user to confirm before the sheet closes.
 * ShowModal returns true only after OK when the user has not cancelled the warning.
 */
using System;
using System.Text;
using System.Data;
using AppKit;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using ZenleRex;
using ZenleRex.TaxEngine;

namespace ElbeNor
{
    [Register ("RRSPWindow")]
	public class RRSPWindow : NSWindowController
    {
		/// <summary>
		/// Sum of the current-year amounts from the UserT10 table, read once in Init and added to
		/// the deduction limit on every ComputeClaim pass.
		/// </summary>
		private double _parValue;
		/// <summary>
		/// Reads the application's current engine manager on every access instead of keeping one
		/// instance.
		/// </summary>
		private TaxEngineManager taxEngine => TaxApplication.CurrentEngineManager;
		/// <summary>
		/// Result returned by ShowModal: set true by OkClick and false by CancelClick.
		/// </summary>
		private bool _dialogResult = false;
		private bool _suspendTextChangeEvent = false;
		/// <summary>
		/// True once the unused-contribution reminder should no longer appear; Init leaves it false
		/// only when the loaded unused amount formats as an empty string.
		/// </summary>
		private bool RRSPUnusedMsg = false;
		
        public RRSPWindow(IntPtr handle) : base(handle)
        {
        }

        public RRSPWindow() : base("RRSPWindow")
        {
        }

        public override void AwakeFromNib ()
        {
            base.AwakeFromNib();
			Init();
        }

		/// <summary>
		/// Attaches the window as a sheet on NewParent and blocks in the modal loop until OkClick
		/// or CancelClick calls StopModal, then returns the result those handlers set.
		/// </summary>
		public bool ShowModal(NSWindow NewParent)
		{
			NSApplication.SharedApplication.BeginSheet(this.Window, NewParent);
			NSApplication.SharedApplication.RunModalForWindow(this.Window);
            return _dialogResult;
		}

		/// <summary>
		/// Every field that fails to parse is stored as 0. Line6 and Line7 are written through a
		/// SetData overload without the index argument, and their amounts are summed into hbplpp
		/// for the warning check.
		/// </summary>
		public bool CommitChanges()
		{
			try
			{
				double converter;
				double hbplpp = 0;
				if (double.TryParse(_rrspLimit.StringValue, out converter))
					taxEngine.SetData("UserSchedule7", "Limit", 0, converter);
				else 
					taxEngine.SetData("UserSchedule7", "Limit", 0, 0d);
				if (double.TryParse(_line205.StringValue, out converter))
					taxEngine.SetData("UserNetIncome", "Line205", 0, converter);
				else 
					taxEngine.SetData("UserNetIncome", "Line205", 0, 0d);
				if (double.TryParse(_rrspAvailUnused.StringValue, out converter))
					taxEngine.SetData("UserSchedule7", "Line1", 0, converter);
				else 
					taxEngine.SetData("UserSchedule7", "Line1", 0, 0d);
				if (double.TryParse(_rrspClaim.StringValue, out converter))
					taxEngine.SetData("UserSchedule7", "Line10", 0, converter);
				else 
					taxEngine.SetData("UserSchedule7", "Line10", 0, 0d);
				if (double.TryParse(_hbpMinRepayment.StringValue, out converter))
					taxEngine.SetData("UserSchedule7", "HBPmin", 0, converter);
				else 
					taxEngine.SetData("UserSchedule7", "HBPmin", 0, 0d);
				if (double.TryParse(_lppMinRepayment.StringValue, out converter))
					taxEngine.SetData("UserSchedule7", "LLPmin", 0, converter);
				else 
					taxEngine.SetData("UserSchedule7", "LLPmin", 0, 0d);
				taxEngine.SetData("UserSchedule7", "Line11", 0, AdditionInfo.ConvertToDouble(_rrspTransfers.StringValue));
				if (double.TryParse(_hbpDesRepayment.StringValue, out converter))
				{
					taxEngine.SetData("UserSchedule7", "Line6", converter);
					hbplpp += converter;
				}
				else 
					taxEngine.SetData("UserSchedule7", "Line6", 0d);
				if (double.TryParse(_lppDesRepayment.StringValue, out converter))
				{
					taxEngine.SetData("UserSchedule7", "Line7", converter);
					hbplpp += converter;
				}
				else 
					taxEngine.SetData("UserSchedule7", "Line7", 0d);
				if (double.TryParse(_rrspClaim.StringValue, out converter))
					taxEngine.SetData("UserSchedule7", "Line10", 0, converter);
				else 
					taxEngine.SetData("UserSchedule7", "Line10", 0, 0d);
				if (_rrspMaximizeCheck.State == NSCellStateValue.On)
					taxEngine.SetData("UserSchedule7", "MaxIt", 0, "Yes");
				else 
					taxEngine.SetData("UserSchedule7", "MaxIt", 0, "No");
				// The two contribution fields filled from detail lists are used here only to build
				// allMoney for the warning, not written to the engine.
				double limit = 0.0;
				double transfers;
				double unused = 0.0;
				double RRSP_DE = 0.0;
				double JA_MR = 0.0;
				double allMoney;
				if (_rrspLimit.StringValue.Length != 0)
					double.TryParse(_rrspLimit.StringValue, out limit);
				transfers = AdditionInfo.ConvertToDouble(_rrspTransfers.StringValue);
				if (_rrspAvailUnused.StringValue.Length != 0)
					double.TryParse(_rrspAvailUnused.StringValue, out unused);
				if (_rrspContMR_DE.StringValue.Length != 0)
					double.TryParse(_rrspContMR_DE.StringValue, out RRSP_DE);
				if (_rrspContJA_MR.StringValue.Length != 0)
					double.TryParse(_rrspContJA_MR.StringValue, out JA_MR);
				allMoney = unused + RRSP_DE + JA_MR;
			    // Warns when there is no limit or transfer but contributions exist whose
			    // whole-dollar total differs from the planned repayments; for example unused 1000
			    // with repayments of 1000 passes, but repayments of 400 trigger it, and only OK
			    // returns true.
			    if (limit + transfers == 0.0 && allMoney > 0.0 && (int)allMoney != (int)hbplpp)
			    {
					return Utilities.ShowMessage(Window, TaxEngineNLS.ErrorMessage(MSGID.RRSP_CLAIM_MIGHT_BE_INCORRECT), "ZenleRex " + TaxEngineManager.TAX_YEARST, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK;
			    }
				return true;
			}
			finally
			{
			}
		}

		/// <summary>
		/// Must run after the outlets are connected, which AwakeFromNib guarantees.
		/// </summary>
		public void Init()
		{
			RRSPUnusedMsg = true;
			string rrspMaximizeString;
			rrspMaximizeString = taxEngine.GetString("UserSchedule7", "MaxIt");
			// An empty stored MaxIt counts as "Yes", so maximising is on by default.
			if (rrspMaximizeString.Length == 0 || rrspMaximizeString.Equals("Yes"))
				_rrspMaximizeCheck.State = NSCellStateValue.On;
			else
				_rrspMaximizeCheck.State = NSCellStateValue.Off;
			_line205.StringValue = AdditionInfo.AmountToString(taxEngine.GetValue("UserNetIncome", "Line205"));
			_rrspAvailUnused.StringValue = AdditionInfo.AmountToString(taxEngine.GetValue("UserSchedule7", "Line1"));
			if (_rrspAvailUnused.StringValue.Length == 0)
				RRSPUnusedMsg = false;
			_rrspContMR_DE.StringValue = AdditionInfo.AmountToString(taxEngine.GetValue("UserSchedule7", "Line2"));
			_rrspContJA_MR.StringValue = AdditionInfo.AmountToString(taxEngine.GetValue("UserSchedule7", "Line3"));
			_rrspLimit.StringValue = AdditionInfo.AmountToString(taxEngine.GetValue("UserSchedule7", "Limit"));
			_rrspClaim.StringValue = AdditionInfo.AmountToString(taxEngine.GetValue("UserSchedule7", "Line10"));
			_hbpDesRepayment.StringValue = AdditionInfo.AmountToString(taxEngine.GetValue("UserSchedule7", "Line6"));
			_lppDesRepayment.StringValue = AdditionInfo.AmountToString(taxEngine.GetValue("UserSchedule7", "Line7"));
			_hbpMinRepayment.StringValue = AdditionInfo.AmountToString(taxEngine.GetValue("UserSchedule7", "HBPmin"));
			_lppMinRepayment.StringValue = AdditionInfo.AmountToString(taxEngine.GetValue("UserSchedule7", "LLPmin"));
			_rrspTransfers.StringValue = AdditionInfo.AmountToString(taxEngine.GetValue("UserSchedule7", "Line11"));
			// The T10 adjustments are read before the claim is first worked out, so every pass
			// adds the real total.
			_parValue = GetPAR();
			// The first computation passes null, so no field is validated and cleared; the Changed
			// handlers are hooked only after every field has been loaded.
			ComputeClaim(null);
			_rrspLimit.Changed += (sender, e) => { ComputeClaim(_rrspLimit); };
			_rrspAvailUnused.Changed += (sender, e) => { ComputeClaim(_rrspAvailUnused); };
			_rrspContMR_DE.Changed += (sender, e) => { ComputeClaim(_rrspContMR_DE); };
			_rrspContJA_MR.Changed += (sender, e) => { ComputeClaim(_rrspContJA_MR); };
			_rrspTransfers.Changed += (sender, e) => { ComputeClaim(_rrspTransfers); };
			_hbpDesRepayment.Changed += (sender, e) => { ComputeClaim(_hbpDesRepayment); };
			_hbpMinRepayment.Changed += (sender, e) => { ComputeClaim(_hbpMinRepayment); };
			_lppDesRepayment.Changed += (sender, e) => { ComputeClaim(_lppDesRepayment); };
			_lppMinRepayment.Changed += (sender, e) => { ComputeClaim(_lppMinRepayment); };
		}

		/// <summary>
		/// A non-null txt is the edited field, and text in it that fails to parse is cleared before
		/// recomputing.
		/// </summary>
		private void ComputeClaim(NSTextField txt)
		{
			try
			{
				if (txt != null && txt.StringValue.Length != 0)
				{
					double d = 0;
					if (!double.TryParse(txt.StringValue, out d))
						txt.StringValue = "";
				}
				_suspendTextChangeEvent = true;

				double line205 = (_line205.StringValue.Length != 0 ? UtilityCtrl.ConvertToDouble(_line205.StringValue) : 0);

				double limit = (_rrspLimit.StringValue.Length != 0 ? AdditionInfo.ConvertToDouble(_rrspLimit.StringValue) : 0);
					limit += _parValue;
					limit -= line205;
				double unUsedContrib = (_rrspAvailUnused.StringValue.Length != 0 ? AdditionInfo.ConvertToDouble(_rrspAvailUnused.StringValue) : 0);
				double rrspContrib_DE = (_rrspContMR_DE.StringValue.Length != 0 ? AdditionInfo.ConvertToDouble(_rrspContMR_DE.StringValue) : 0);
				double other18PC1 = (_rrspContJA_MR.StringValue.Length != 0 ? AdditionInfo.ConvertToDouble(_rrspContJA_MR.StringValue) : 0);
				double hbpDesRepayment = AdditionInfo.ConvertToDouble(_hbpDesRepayment.StringValue);
				double lppDesRepayment = AdditionInfo.ConvertToDouble(_lppDesRepayment.StringValue);
				double rrspTransfer =  AdditionInfo.ConvertToDouble(_rrspTransfers);
				if (limit > 0.0)
				{
					// Available contributions less desired repayments and transfers, floored at
					// zero; for example 2000 + 4000 + 0 - 500 - 0 - 0 gives 5500.
					double totalRRSP = unUsedContrib + rrspContrib_DE + other18PC1 - hbpDesRepayment - lppDesRepayment - rrspTransfer;
					if (totalRRSP < 0.0)
						totalRRSP = 0.0;
					double rrspToClaim = totalRRSP;

                    double claim = 0.0;
					// With maximising off, the typed claim is capped at the available total and
					// used as it is.
					if (_rrspMaximizeCheck.State == NSCellStateValue.Off)
					{
						rrspToClaim = (_rrspClaim.StringValue.Length != 0 ? AdditionInfo.ConvertToDouble(_rrspClaim.StringValue) : 0);
						if (totalRRSP < rrspToClaim)
							rrspToClaim = totalRRSP;
                        claim = rrspToClaim;
					}
					// The result is the smaller of the limit and the chosen amount: with limit
					// 4500 and total 5500 a maximised claim becomes 4500, while a typed 3000 stays
					// 3000.
					if (limit > rrspToClaim)
					{
						if (_rrspMaximizeCheck.State == NSCellStateValue.On)
							claim = rrspToClaim;
					}
					else claim = limit;
					_rrspClaim.StringValue = AdditionInfo.AmountToString(claim);
				}
				else
				{
					// A zero or negative effective limit always gives a zero claim, whatever was
					// contributed.
					_rrspClaim.StringValue = "0.0";
				}
			}
			finally
			{
				_suspendTextChangeEvent = false;
			}
		}

		/// <summary>
		/// Adds Line2 of each UserT10 row whose Line1 equals the tax-year string; rows (year, 300),
		/// (year, 200) and (other year, 100) give 500. A missing table gives 0, and any row whose
		/// values are null or fail to convert is skipped.
		/// </summary>
		private double GetPAR()
		{
			double total = 0;
			var foundTable = taxEngine.FindTable("UserT10");
			if (foundTable == null)
				return 0;
			for (var i = 0; i < foundTable.Rows.Count; i++)
			{
				try
				{
					if (!foundTable.Rows[i].IsNull(foundTable.Columns["Line1"]) && foundTable.Rows[i]["Line1"].ToString().Equals(TaxEngineManager.TAX_YEARST)) 
						if (!foundTable.Rows[i].IsNull(foundTable.Columns["Line2"]))
							total += Convert.ToDouble(foundTable.Rows[i]["Line2"]);
				}
				catch (Exception)
				{
				}
			}
			return total;
		}

		[Outlet]
		private NSTextField _hbpDesRepayment { get; set; }

		[Outlet]
		private NSTextField _hbpMinRepayment { get; set; }

		[Outlet]
		private NSButton _jaToMrContrBnt { get; set; }

		[Outlet]
		private NSTextField _line205 { get; set; }

		[Outlet]
		private NSTextField _lppDesRepayment { get; set; }

		[Outlet]
		private NSTextField _lppMinRepayment { get; set; }

		[Outlet]
		private NSButton _mrToDecContrBnt { get; set; }

		[Outlet]
		private NSTextField _rrspAvailUnused { get; set; }

		[Outlet]
		private NSTextField _rrspClaim { get; set; }

		[Outlet]
		private NSTextField _rrspContJA_MR { get; set; }

		[Outlet]
		private NSTextField _rrspContMR_DE { get; set; }

		[Outlet]
		private NSTextField _rrspLimit { get; set; }

		/// <summary>
		/// Its state decides whether ComputeClaim fills in the largest allowed claim or keeps the
		/// typed one.
		/// </summary>
		[Outlet]
		private NSButton _rrspMaximizeCheck { get; set; }

		[Outlet]
		private NSTextField _rrspTransfers { get; set; }

		/// <summary>
		/// Ends the modal loop and removes the sheet without writing anything to the engine.
		/// </summary>
		[Action ("CancelClick:")]
		private void CancelClick (Foundation.NSObject sender)
		{
			_dialogResult = false;
			NSApplication.SharedApplication.StopModal();
			NSApplication.SharedApplication.EndSheet(Window);
			Window.OrderOut(sender);
            
		}

		/// <summary>
		/// Edits the detailed list behind the second contribution field; only when that dialog
		/// returns true is its total copied into the field and the claim recomputed.
		/// </summary>
		[Action ("JaToMrContrib:")]
		private void JaToMrContrib (Foundation.NSObject sender)
		{
			EditAmountList dlg = new EditAmountList("RRSP2Details", true);
			dlg.Window.Title = _jaToMrContrBnt.Title.Replace("...", "");
			if (dlg.ShowModal(Window))
			{
				_rrspContJA_MR.StringValue = AdditionInfo.AmountToString(dlg.Total);
				ComputeClaim(null);
			}
		}
		
		/// <summary>
		/// Toggling maximise only recomputes; the new state reaches the engine when CommitChanges
		/// runs.
		/// </summary>
		[Action ("MaxRRSPCheck:")]
		private void MaxRRSPCheck (Foundation.NSObject sender)
		{
			ComputeClaim(null);
		}
		
		/// <summary>
		/// Same flow as JaToMrContrib, for the first contribution field and its own detail list.
		/// </summary>
		[Action ("MrToDecContrib:")]
		private void MrToDecContrib (Foundation.NSObject sender)
		{
			EditAmountList dlg = new EditAmountList("RRSP1Details", true);
			dlg.Window.Title = _mrToDecContrBnt.Title.Replace("...", "");			
			if (dlg.ShowModal(Window))
			{
				_rrspContMR_DE.StringValue = AdditionInfo.AmountToString(dlg.Total);
				ComputeClaim(null);
			}
		}

		[Action ("OkClick:")]
		private void OkClick (Foundation.NSObject sender)
		{
            // Set before committing, so after a cancelled warning the value stays true while the
            // sheet remains open.
            _dialogResult = true;
            // If the user cancels the warning, the dialog stays open so the values can be changed.
            if (!CommitChanges())
                return;
			NSApplication.SharedApplication.StopModal();
			NSApplication.SharedApplication.EndSheet(Window);
			Window.OrderOut(sender);
		}

        [Action ("UnusedAmountChanged:")]
        private void UnusedAmountChanged (Foundation.NSObject sender)
        {
        // Shown at most once per window, and only when the unused field was empty on load; the
        // previous year is TAX_YEAR minus 1.
        if (!RRSPUnusedMsg)
          {
          string taxYear = Convert.ToString(TaxEngineManager.TAX_YEAR - 1);
		  Utilities.ShowMessage(Window, (TaxApplication.taxFormLanguage == TaxFormLanguage.English) ? "This is just a reminder that the unused RRSP contributions are contributions that were made for tax year " + taxYear + ", reported on the " + taxYear + " return, were not claimed for " + taxYear + " and instead were carried forward to " + TaxEngineManager.TAX_YEARST + " tax return.\r\nIf this amount corresponds to new RRSP contributions, then clear this amount and use the buttons on this window to enter the details of these contributions according to the date on their respective receipts." :
         "Il s'agit simplement d'un rappel que les cotisations à un REER non utilisées sont des cotisations qui ont été faites pour l'année d'imposition " + taxYear + ", déclarées sur la déclaration " + taxYear + ", n'ont pas été demandées pour " + taxYear + " et ont plutôt été reportées à la déclaration de revenus " + TaxEngineManager.TAX_YEARST + ".\r\n Si ce montant est une nouvelle cotisation à un REER, alors effacez ce montant et utilisez les boutons sur cette fenêtre pour inscrire les détails de ces contributions selon la date sur leurs reçus respectifs.",
         (TaxApplication.taxFormLanguage == TaxFormLanguage.French) ? "REER non utilisées" : "Unused RRSP contributions", MessageBoxButtons.OK, MessageBoxIcon.Information);
        	 
          // Later edits to the unused amount no longer show the reminder.
          RRSPUnusedMsg = true;
        }
        }

		/// <summary>
		/// Disposes each connected outlet and nulls it so it is not disposed twice.
		/// </summary>
		private void ReleaseDesignerOutlets()
		{
			if (_hbpDesRepayment != null)
			{
				_hbpDesRepayment.Dispose();
				_hbpDesRepayment = null;
			}
			if (_hbpMinRepayment != null)
			{
				_hbpMinRepayment.Dispose();
				_hbpMinRepayment = null;
			}
			if (_jaToMrContrBnt != null)
			{
				_jaToMrContrBnt.Dispose();
				_jaToMrContrBnt = null;
			}
			if (_line205 != null)
			{
				_line205.Dispose();
				_line205 = null;
			}
			if (_lppDesRepayment != null)
			{
				_lppDesRepayment.Dispose();
				_lppDesRepayment = null;
			}
			if (_lppMinRepayment != null)
			{
				_lppMinRepayment.Dispose();
				_lppMinRepayment = null;
			}
			if (_mrToDecContrBnt != null)
			{
				_mrToDecContrBnt.Dispose();
				_mrToDecContrBnt = null;
			}
			if (_rrspAvailUnused != null)
			{
				_rrspAvailUnused.Dispose();
				_rrspAvailUnused = null;
			}
			if (_rrspClaim != null)
			{
				_rrspClaim.Dispose();
				_rrspClaim = null;
			}
			if (_rrspContJA_MR != null)
			{
				_rrspContJA_MR.Dispose();
				_rrspContJA_MR = null;
			}
			if (_rrspContMR_DE != null)
			{
				_rrspContMR_DE.Dispose();
				_rrspContMR_DE = null;
			}
			if (_rrspLimit != null)
			{
				_rrspLimit.Dispose();
				_rrspLimit = null;
			}
			if (_rrspMaximizeCheck != null)
			{
				_rrspMaximizeCheck.Dispose();
				_rrspMaximizeCheck = null;
			}
			if (_rrspTransfers != null)
			{
				_rrspTransfers.Dispose();
				_rrspTransfers = null;
			}
		}
    }

    /// <summary>
    /// Window controller registered under MedicalExpenses, with only the native-handle constructor
    /// and no outlets to release.
    /// </summary>
    [Register ("MedicalExpenses")]
    public class MedicalExpenses : NSWindowController
    {
        public MedicalExpenses(IntPtr handle) : base(handle)
        {
        }

        private void ReleaseDesignerOutlets()
        {
        }
    }
}
