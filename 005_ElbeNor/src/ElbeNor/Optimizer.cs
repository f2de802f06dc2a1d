/*
 * Window controller for an optimizer over two linked returns, each reached through a
 * TaxEngineManager. CanInvoke, and the constructor, set the static engMgr1/engMgr2, and
 * AwakeFromNib runs Init. Init binds the table rows, picks the pensioner and transferee, enables
 * the check boxes, and fills the "before" fields and snapshots through InitBefore. The
 * designer-side action runs RunT1032, MedRun and DonRun for the ticked boxes. InitAfter then shows
 * the results and restores the rows, and AcceptAndClose writes them back through the Apply
 * methods. Every search judges success by Total, Total1, Total2 or _Total, which are read from
 * result1/result2.
 */
using System;
using System.Text;
using ZenleRex.TaxEngine;
using static ZenleRex.TaxEngine.TaxDataRep;
using Foundation;
using AppKit;

namespace ElbeNor
{
    [Register("Optimizer")]
    public partial class Optimizer : NSWindowController
    {
		/// <summary>
		/// row1 belongs to the current return and row2 to the spouse return (see Init). RunT1032
		/// only writes row1, while ApplyResult and Reset write both rows.
		/// </summary>
		T1032Row row1 = null;
		T1032Row row2 = null;
		UserTaxResultRow result1 = null;
		UserTaxResultRow result2 = null;
		double _orgBalance1;
		double _orgBalance2;
		/// <summary>
		/// _override and _oldValue hold row1's L_E_1 and L_E from before the search, so InitAfter
		/// and Reset can restore them. _newValue holds the searched L_E.
		/// </summary>
		string _override;
		double _oldValue;
		double _newValue;
		double _oldTotal;
		bool _pensHasOAS = false;
		bool _transHasOAS = false;
		double _OAS_Max_Payment = 0;
		/// <summary>
		/// Number of steps in each search pass; the medical and donation portions are the available
		/// amount divided by this.
		/// </summary>
		static int _iterator = 5;
		static int _mediterator = 20;
		/// <summary>
		/// Static, so CanInvoke can set these before any window exists. The constructor sets them
		/// again.
		/// </summary>
		static TaxEngineManager engMgr1;
		static TaxEngineManager engMgr2;
		TaxEngineManager _pensioner = null;
		TaxEngineManager _transferee = null;
		UserNetIncomeRow _pensNetIncome = null;
		UserNetIncomeRow _transNetIncome = null;
		/// <summary>
		/// Set in Init from Line213, Line232_9, Line117 and Line125. _Total uses them to adjust
		/// each person's Line234 before the clawback check.
		/// </summary>
		double _incDelta_trans;
		double _incDelta_pens;
		/// <summary>
		/// Lets StopSpinner run safely when no animation was started.
		/// </summary>
		bool _isSpinner = false;
		#region Medical
		UserFederalTaxRow medrow1 = null;
		UserFederalTaxRow medrow2 = null;
		double _medavailable1;
		double _medavailable2;
		double _oldTrfr1F;
		double _oldTrfr1P;
		double _oldTrfr2F;
		double _oldTrfr2P;
		double _newTrfr1;
		double _newTrfr2;
		#endregion

		#region nation
		UserSchedule9Row donrow1 = null;
		UserSchedule9Row donrow2 = null;
		double _available1;
		double _available2;
		double _origBalance1;
		double _origBalance2;
		double _oldTrfr1;
		double _oldCarry1;
		double _oldTrfr2;
		double _oldCarry2;
		double _newDonTrfr1;
		double _newCarry1;
		double _newDonTrfr2;
		double _newCarry2;
		double _oldDonTotal;
		#endregion


		#region Methods

		public Optimizer(IntPtr handle) : base(handle)
		{
		}

		public Optimizer() : base("Optimizer")
		{
			engMgr1 = TaxApplication.CurrentEngineManager;
			engMgr2 = TaxApplication.CurrentEngineManager.SpouseEngineMgr;
		}

		static bool HasT1032 => TaxApplication.CurrentEngineManager.IsChecked("T1032", "LSplit");
		/// <summary>
		/// True when the two returns' Line330 values add up to more than zero.
		/// </summary>
		static bool HasMedical => engMgr1.GetValue("UserFederalTax", "Line330") +
			engMgr2.GetValue("UserFederalTax", "Line330") > 0.0;
		/// <summary>
		/// Combined available donations of both spouses, summed with the same formula DonInitBefore
		/// uses for each one.
		/// </summary>
		static bool HasDonations
		{
			get
			{
				double amt = engMgr1.GetMultiValue("T4", "Line46") +
					engMgr1.GetMultiValue("UserT4A", "Line46") +
					engMgr1.GetMultiValue("T5013", "Line103");
				for (int idx = 0; idx < engMgr1.RowCount("S9Details"); ++idx)
					amt += engMgr1.GetValue("S9Details", "Amount", idx);
				amt += engMgr1.GetValue("UserSchedule9", "FromLastY");
				
				amt += engMgr2.GetMultiValue("T4", "Line46") +
					engMgr2.GetMultiValue("UserT4A", "Line46") +
					engMgr2.GetMultiValue("T5013", "Line103");
				for (int idx = 0; idx < engMgr2.RowCount("S9Details"); ++idx)
					amt += engMgr2.GetValue("S9Details", "Amount", idx);
				amt += engMgr2.GetValue("UserSchedule9", "FromLastY");
				return amt > 0.0;
			}
		}
		/// <summary>
		/// Returns false unless the returns are linked. Otherwise it returns true as soon as
		/// donations, medical amounts or the T1032 LSplit check is present.
		/// </summary>
		public static bool CanInvoke
		{
			get
			{
				engMgr1 = TaxApplication.CurrentEngineManager;
				if (!engMgr1.IsLinkedReturns) return false;
				engMgr2 = TaxApplication.CurrentEngineManager.SpouseEngineMgr;
				// must have donations or medical
				if (HasDonations) return true;
				if (HasMedical) return true;
				return HasT1032;
			}
		}
		#endregion

		public override void AwakeFromNib()
		{
			base.AwakeFromNib();
			Init();
		}
		/// <summary>
		/// RunModalForWindow blocks until StopModal is called by AcceptAndClose or CancelClick.
		/// </summary>
		public void ShowModal(NSWindow NewParent)
		{
			NSApplication.SharedApplication.BeginSheet(Window, NewParent);
			NSApplication.SharedApplication.RunModalForWindow(Window);
		}
		void StartSpinner()
		{
			_isSpinner = true;
			_spinner.StartAnimation(Window);
		}
		void StopSpinner()
		{
			if(_isSpinner)
				_spinner.StopAnimation(Window);
			_isSpinner = false;
		}
		/// <summary>
		/// Both engines are suspended while rows are bound and snapshots taken. The engines resumed
		/// at the end are eta and etb.
		/// </summary>
		void Init()
		{
			engMgr1.SuspendProcessing();
			engMgr2.SuspendProcessing();
			row1 = engMgr1.FedTables["T1032"].Rows[0] as T1032Row;
			row2 = engMgr2.FedTables["T1032"].Rows[0] as T1032Row;
			// find which one has L_Sp
			var eta = TaxApplication.CurrentEngineManager;
			var etb = TaxApplication.EngineForId(eta.SpouseReturnId);
			row1 = eta.FedTables["T1032"].Rows[0] as T1032Row;
			row2 = etb.FedTables["T1032"].Rows[0] as T1032Row;
			// When the current return has LSp checked, the spouse return is treated as the
			// pensioner; otherwise the current return is.
			if (eta.IsChecked("T1032", "LSp"))
			{
				_pensioner = etb;
				_transferee = eta;
			}
			else
			{
				_pensioner = eta;
				_transferee = etb;
			}
			_pensNetIncome = _pensioner.FedTables["UserNetIncome"].Rows[0] as UserNetIncomeRow;
			_transNetIncome = _transferee.FedTables["UserNetIncome"].Rows[0] as UserNetIncomeRow;

			// OAS applies to anyone aged 65 or more. If neither person qualifies, _OAS_Max_Payment
			// stays 0 and _Total deducts nothing.
			_pensHasOAS = _pensioner.UserAge() >= 65;
			_transHasOAS = _transferee.UserAge() >= 65;
			if (_pensHasOAS && _transHasOAS)
				_OAS_Max_Payment = TaxProcessor.OAS_MAX_BENEFIT_BOTH;
			else if(_pensHasOAS || _transHasOAS )
				_OAS_Max_Payment = TaxProcessor.OAS_MAX_BENEFIT_ONE;
			// Dividing by 0.15 turns the payment cap into an income cap, so that ben * 0.15 in
			// _Total can never exceed the payment cap.
			_OAS_Max_Payment /= 0.15;
			_incDelta_trans = _transNetIncome.Line213 + _transNetIncome.Line232_9 - _transferee.GetValue("UserIncome", "Line117") -
				_transferee.GetValue("UserIncome", "Line125");
			_incDelta_pens = _pensNetIncome.Line213 + _pensNetIncome.Line232_9 - _pensioner.GetValue("UserIncome", "Line117") -
				_pensioner.GetValue("UserIncome", "Line125");
			result1 = eta.FedTables["UserTaxResult"].Rows[0] as UserTaxResultRow;
			result2 = etb.FedTables["UserTaxResult"].Rows[0] as UserTaxResultRow;

			medName1.Title = donName1.Title = groupName1.Title =
				eta.GetString("UserInfo", "FirstName") + " " + eta.GetString("UserInfo", "LastName");
			resultName1.Title = "Result for " + medName1.Title;
			medName2.Title = donName2.Title = groupName2.Title =
				etb.GetString("UserInfo", "FirstName") + " " + etb.GetString("UserInfo", "LastName");
			resultName2.Title = "Result for " + medName2.Title;

			// A null L_E_1 is stored as an empty string.
			_override = "";
			if (!row1.IsL_E_1Null())
				_override = row1.L_E_1;
			_newValue = _oldValue = row1.L_E;
			// Every box starts unticked and is enabled only when its data exists.
			_checkDonation.State = _checkMedical.State = _checkT1032.State = NSCellStateValue.Off;
			_checkT1032.Enabled = HasT1032;
			_checkDonation.Enabled = HasDonations;
			_checkMedical.Enabled = HasMedical;
			_orgBalance1 = result1.Line484;
			_orgBalance1 -= result1.Line485;
			_orgBalance2 = result2.Line484;
			_orgBalance2 -= result2.Line485;

			InitBefore();
			eta.ResumeProcessing();
			etb.ResumeProcessing();
		}
		/// <summary>
		/// Fills the "before" column, clears the "after" column and re-snapshots the medical and
		/// donation state.
		/// </summary>
		void InitBefore()
		{
			textLineE1B.StringValue = Format(row1.L_E);
			textL484B1.StringValue = Format(result1.Line484);
			textL485B1.StringValue = Format(result1.Line485);
			textLineE2B.StringValue = Format(row2.L_E);
			textL484B2.StringValue = Format(result2.Line484);
			textL485B2.StringValue = Format(result2.Line485);

			double perc = 0.0;
			// The percentage is computed only when the integer part of L_C is non-zero; for
			// example, an L_C of 0.6 shows 0 %.
			if ((int)row1.L_C != 0)
				perc = (row1.L_E/row1.L_C)*100;
			labBeforePerc.StringValue = Format(perc) + " %";
			labAfterPec.StringValue = "";
			double total = Total1 + Total2;
			_oldTotal = total;
			// The label follows the sign, and the amount is shown as a positive number.
			if(total < 0)
			{
				labTotalB.StringValue = "Balance owing (Before)";
				total *= -1.0;
			}
			else
			{
				labTotalB.StringValue = "Refund (Before)";
			}
			textTotalB.StringValue = Format(total);
			textLineE1A.StringValue = "";
			textL484A1.StringValue = "" ;
			textL485A1.StringValue = "" ;
			textLineE2A.StringValue = "";
			textL484A2.StringValue = "" ;
			textL485A2.StringValue = "" ;
			textTotalA.StringValue = "";
			textNetGain.StringValue = "";

			MedInitBefore();
			DonInitBefore();
		}
		/// <summary>
		/// _newValue is captured before row1 is restored below, so ApplyResult can still write the
		/// searched value.
		/// </summary>
		void InitAfter()
		{
			_newValue = row1.L_E;
			textLineE1A.StringValue = Format(row1.L_E);
			textL484A1.StringValue = Format(result1.Line484);
			textL485A1.StringValue = Format(result1.Line485);
			textLineE2A.StringValue = Format(row2.L_E);
			textL484A2.StringValue = Format(result2.Line484);
			textL485A2.StringValue = Format(result2.Line485);
			double perc = 0.0;
			if ((int)row1.L_C != 0)
				perc = (row1.L_E/row1.L_C)*100;
			double total = Total_T1032;
			total = Total1 + Total2;
			if(total < 0)
			{
				labTotalA.StringValue = "Balance owing(After)";
				total *= -1.0;
			}
			else
			{
				labTotalA.StringValue = "Refund(After)";
			}
			textTotalA.StringValue = Format(total);
			// The net gain is the new combined total minus the old combined balance. For example,
			// old balances of -300 and 200 with new totals of 100 and 200 give 400.
			textNetGain.StringValue = Format(-1 * (_orgBalance1 + _orgBalance2- (Total1 + Total2)));
			textDiff1.StringValue = Format(Total1 - _orgBalance1);
			textDiff2.StringValue = Format(Total2 - _orgBalance2);
			// Set the value back to the original
			row1.L_E_1 = _override;
			row1.L_E = _oldValue;
			if (_checkMedical.State == NSCellStateValue.On)
				MedInitAfter();
			if (_checkDonation.State == NSCellStateValue.On)
				DonInitAfter();
		}
		public int TickCount => _iterator;
		/// <summary>
		/// Add refund, subtract balance owing
		/// </summary>
		double Total1
		{
			get
			{
				double val = 0;
				if (result1.Line484 > result1.Line485)
					val += result1.Line484;
				else
					val -= result1.Line485;

				return val;
			}
		}
		/// <summary>
		/// Add refund, subtract balance owing
		/// </summary>
		double Total2
		{
			get
			{
				double val = 0;
				if (result2.Line484 > result2.Line485)
					val += result2.Line484;
				else
					val -= result2.Line485;

				return val;
			}
		}
		/// <summary>
		/// Add refund, subtract balance owing
		/// Subtract both
		/// </summary>
		double Total_T1032
		{
			// Refreshes the T1032 and UserIncome tables of both engines before _Total reads the
			// results.
			get
			{
				engMgr1.RefreshTable("T1032");
				engMgr2.RefreshTable("T1032");
				engMgr1.RefreshTable("UserIncome");
				engMgr2.RefreshTable("UserIncome");
				return _Total;
			}
		}
		/// <summary>
		/// Combines both results like Total, then subtracts an estimated clawback for each person
		/// who has OAS. The transferee's net is Line234 plus _incDelta_trans, and the pensioner's
		/// is Line234 minus _incDelta_pens.
		/// </summary>
		double _Total
		{
			get
			{
				double val = 0;
				if (result1.Line484 > result1.Line485)
					val += result1.Line484;
				else
					val -= result1.Line485;

				if (result2.Line484 > result2.Line485)
					val += result2.Line484;
				else
					val -= result2.Line485;
				// OAS  Clawback
				double net = _transNetIncome.Line234 + _incDelta_trans;
				if (_transHasOAS && net > TaxProcessor.OAS_CLAWBACK_MIN)
				{
					// The excess over OAS_CLAWBACK_MIN is capped at _OAS_Max_Payment. For example,
					// an excess of 2000 under the cap reduces val by 300.
					double ben = net - TaxProcessor.OAS_CLAWBACK_MIN;
					if (net > TaxProcessor.OAS_CLAWBACK_MAX)
						ben = _OAS_Max_Payment;
					if (ben > _OAS_Max_Payment)
						ben = _OAS_Max_Payment;
					val -= (ben * 0.15);
				}
					
				net = _pensNetIncome.Line234 - _incDelta_pens;
				if (_pensHasOAS && net > TaxProcessor.OAS_CLAWBACK_MIN)
				{
					double ben = net - TaxProcessor.OAS_CLAWBACK_MIN;
					if (net > TaxProcessor.OAS_CLAWBACK_MAX)
						ben = _OAS_Max_Payment;
					if (ben > _OAS_Max_Payment)
						ben = _OAS_Max_Payment;
					val -= (ben * 0.15);
				}
				return val;
			}
		}

		/// <summary>
		/// Coarse-to-fine search for the fraction of row1.L_C to put in row1.L_E, between 0 and
		/// 0.5. With _iterator at 5, the first pass tries 0.5, 0.4, 0.3, 0.2 and 0.1. Each later
		/// pass restarts a little above the best fraction and steps down in a tenth of the previous
		/// step. Whole-dollar and cent passes follow.
		/// </summary>
		public void RunT1032()
		{
			// Runs only when both L6804 values have the same non-zero integer part; otherwise it
			// shows a message and leaves the rows unchanged.
			if ((int)row1.L6804 != (int)row2.L6804 ||(int)row1.L6804 == 0)
			{
				Utilities.ShowMessage(Window,
				"Please ensure that you entered the Tax deducted on form T1032 (Page 2 line M) for both returns",
				"ZenleRex " + TaxEngineManager.TAX_YEARST, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			double best = 0.5;
			try
			{
				engMgr1.SuspendProcessing();
				engMgr2.SuspendProcessing();
				// The baseline is read before any change, so the final check can restore the old
				// value if the search did worse.
				double before = _Total;
				double old_val = row1.L_E;
				string old_override = "";
				if(!row1.IsL_E_1Null())
					old_override = row1.L_E_1;
				row1.L_E_1 = "Yes";
				row1.L_E = row1.L_C * best;
				double total = Total_T1032;
				double temp_best = best;
				for(int k=0; k < _iterator; ++k)
				{
					double li = best - ((best / _iterator) * k);
					row1.L_E = li * row1.L_C;
					// Only a strict gain is kept, so when two fractions tie, the one tried earlier
					// wins.
					if (total < Total_T1032)
					{
						total = _Total;
						temp_best = li;
					}
				}
				// The second pass covers best + 0.05 down to best - 0.03 in steps of 0.02, capped
				// at 0.5.
				best = temp_best + 0.05;
				if (best > 0.5) best = 0.5;
				for(int k=0; k < _iterator; ++k)
				{
					double li = best - ((0.1 / _iterator) * k);
					// Stops the pass instead of trying a negative fraction.
					if (li < 0)
					{
						break;
					}
					row1.L_E = li * row1.L_C;
					if (total < Total_T1032)
					{
						total = _Total;
						temp_best = li;
					}
				}

				int iterator = _iterator;
				best = temp_best + 0.005;
				if (best > 0.5) best = 0.5;
				for(int k=0; k < iterator; ++k)
				{
					double li = best - ((0.01 / iterator) * k);
					if (li < 0)
					{
						break;
					}
					row1.L_E = li * row1.L_C;
					if (total < Total_T1032)
					{
						total = _Total;
						temp_best = li;
					}
				}
				iterator = _iterator;
				best = temp_best + 0.0005;
				if (best > 0.5) best = 0.5;
				for(int k=0; k < iterator; ++k)
				{
					double li = best - ((0.001 / iterator) * k);
					if (li < 0)
					{
						break;
					}
					row1.L_E = li * row1.L_C;
					if (total < Total_T1032)
					{
						total = _Total;
						temp_best = li;
					}
				}
				iterator = _iterator;
				best = temp_best + 0.00005;
				if (best > 0.5) best = 0.5;
				for(int k=0; k < iterator; ++k)
				{
					double li = best - ((0.0001 / iterator) * k);
					if (li < 0)
					{

						break;
					}
					row1.L_E = li * row1.L_C;
					if (total < Total_T1032)
					{
						total = _Total;
						temp_best = li;
					}
				}
				iterator = _iterator;
				best = temp_best + 0.000005;
				if (best > 0.5) best = 0.5;
				for(int k=0; k < iterator; ++k)
				{
					double li = best - ((0.00001 / iterator) * k);
					if (li < 0)
					{

						break;
					}
					row1.L_E = li * row1.L_C;
					if (total < Total_T1032)
					{
						total = _Total;
						temp_best = li;
					}
				}
				// The dollar stage starts from the value last written to L_E, truncated toward
				// zero. For example, 1234.56 becomes 1234, then 1234.1 through 1234.5 are tried.
				best = row1.L_E;
				// Put it into whole dollars
				row1.L_E = (int)row1.L_E;
				for (int k = 0; k < iterator; ++k)
				{
					row1.L_E = row1.L_E + 0.1;
					if (total < Total_T1032)
					{
						total = _Total;
						best = row1.L_E;
					}
				}
				row1.L_E = best;
				best = row1.L_E;
				// The cent stage starts 0.1 below the best and adds 0.01 ten times. From 1234.3,
				// it tries 1234.21 through 1234.30.
				row1.L_E = row1.L_E - 0.1;
				for (int k = 0; k < (iterator * 2); ++k)
				{
					row1.L_E = row1.L_E + 0.01;
					if (total < Total_T1032)
					{
						total = _Total;
						best = row1.L_E;
					}
				}
				row1.L_E = best;
				temp_best = best/ row1.L_C;
				total = Total_T1032;
				
				// If the final state is worse than before the search, row1's L_E and L_E_1 are
				// restored and the old percentage is shown.
				if(before > total)
				{
					row1.L_E = old_val;
					row1.L_E_1 = old_override;
					temp_best = (old_val/ row1.L_C);
				}
				labAfterPec.StringValue = Format(temp_best * 100.0) + " %";
			}
			finally
			{
				// This block runs on every exit, including the early branches and any exception.
				engMgr1.ResumeProcessing();
				engMgr2.ResumeProcessing();
			}
		}
		/// <summary>
		/// Writes the same flag and value to both rows.
		/// </summary>
		public void ApplyResult()
		{
			row1.L_E_1 = row2.L_E_1 = "Y";
			row1.L_E = row2.L_E = _newValue;
		}
		public void Reset()
		{
			row1.L_E_1 = row2.L_E_1 = _override;
			row1.L_E = row2.L_E = _oldValue;
		}
		/// <summary>
		/// Makes the searched value the new baseline, then redraws the "before" state through
		/// InitBefore.
		/// </summary>
		public void Accept()
		{
			row1.L_E_1 = row2.L_E_1 = _override = "Y";
			row1.L_E = row2.L_E = _oldValue= _newValue;
			InitBefore();
		}
		/// <summary>
		/// Zero is shown as "0.0". Other amounts are shown with at most two decimals and no leading
		/// zero, for example 1234.567 as "1234.57" and 0.5 as ".5".
		/// </summary>
		string Format(double amount)
		{
			if (amount == 0.0)
				return "0.0";
			return string.Format("{0:#.##}", amount);
		}

		void InitDisplay()
		{
			textLineE1A.StringValue = Format(row1.L_E);
			textL484B1.StringValue = Format(result1.Line484);
			textL485B1.StringValue = Format(result1.Line485);
			textLineE2A.StringValue = Format(row2.L_E);
			textL484B2.StringValue = Format(result2.Line484);
			textL485B2.StringValue = Format(result2.Line485);

			// Get the % of the max for this year
			double perc = 50;
			if ((int)row1.L_C != 0)
				perc = (row1.L_E/row1.L_C) * 100;
		}
		
	}
}
