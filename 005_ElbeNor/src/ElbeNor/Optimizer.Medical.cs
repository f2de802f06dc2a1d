/*
 * Searches for a transfer of medical expense amounts between two linked returns that raises the
 * couple's combined result as read by Total. It does this by stepping the Line330_TF/Line330_TP
 * fields of one spouse's UserFederalTax row in equal portions. MedInitBefore snapshots the
 * original transfer values and fills the "before" fields. MedRun tries spouse 2's row, then spouse
 * 1's row, and keeps whichever pass reached the highest Total, or restores the snapshot through
 * MedReset. MedInitAfter shows the outcome and then writes the snapshot back, so the rows keep
 * their original values until MedApplyResult writes the stored _newTrfr values. result1/result2
 * must already be bound by Init before MedInitBefore runs.
 */
using Foundation;
using ZenleRex.TaxEngine;
using static ZenleRex.TaxEngine.TaxDataRep;

namespace ElbeNor
{
	public partial class Optimizer
	{
		/// <summary>
		/// Sums what one return could transfer: each paired A, V and M entry capped at its own
		/// limit, Line330_O uncapped, plus the multi-row T4 Line85 and UserT4A Line135 values. For
		/// example, if the A limit were 10000 with Line330_A at 12000 and Line330_A2 at 3000, those
		/// two entries add 13000.
		/// </summary>
		double Available(UserFederalTaxRow row, TaxEngineManager engMgr)
		{
			double attLimit = TaxGlobalContants.MedicalExpAtt;
			double vanLimit = TaxGlobalContants.MedicalExpVan;
			double movLimit = TaxGlobalContants.MedicalExpMov;
			double total =
				row.Line330_A > attLimit ? attLimit : row.Line330_A;
			total += row.Line330_A2 > attLimit ? attLimit : row.Line330_A2;
			total += row.Line330_V > vanLimit ? vanLimit : row.Line330_V;
			total += row.Line330_V2 > vanLimit ? vanLimit : row.Line330_V2;
			total += row.Line330_M > movLimit ? movLimit : row.Line330_M;
			total += row.Line330_M2 > movLimit ? movLimit : row.Line330_M2;
			total += row.Line330_O;
			total += engMgr.GetMultiValue("T4", "Line85")
				+ engMgr.GetMultiValue("UserT4A", "Line135");
			return total;
		}
		public void MedInitBefore()
		{
			medrow1 = engMgr1.FedTables["UserFederalTax"].Rows[0] as UserFederalTaxRow;
			medrow2 = engMgr2.FedTables["UserFederalTax"].Rows[0] as UserFederalTaxRow;

			_medavailable1 = Available(medrow1, engMgr1);
			_medavailable2 = Available(medrow2, engMgr2);
			medtextAvl1.StringValue = Format(_medavailable1);
			medtextAvl2.StringValue = Format(_medavailable2);

			// _newTrfr starts equal to the current TF value, so applying without a run writes back
			// what was already there.
			_newTrfr1 = _oldTrfr1F = medrow1.Line330_TF;
			_oldTrfr1P = medrow1.Line330_TP;
			_newTrfr2 = _oldTrfr2F = medrow2.Line330_TF;
			_oldTrfr2P = medrow2.Line330_TP;

			medtextTrfB1.StringValue = Format(medrow1.Line330_TF);
			medtextClaimB1.StringValue = Format(medrow1.Line330);
			medtextTrfB2.StringValue = Format(medrow2.Line330_TF);
			medtextClaimB2.StringValue = Format(medrow2.Line330);

			// Per-person starting balance (Line484 minus Line485); InitAfter subtracts it from
			// Total1/Total2 for the difference fields.
			_orgBalance1 = result1.Line484;
			_orgBalance1 -= result1.Line485;
			_orgBalance2 = result2.Line484;
			_orgBalance2 -= result2.Line485;

			medtextTrfA1.StringValue = "";
			medtextClaimA1.StringValue = "";
			medtextTrfA2.StringValue = "";
			medtextClaimA2.StringValue = "";
			// InitBefore has just set _oldTotal to Total1 + Total2, and this line sets it again to
			// Total, which is the same sum. It is the baseline MedRun must beat.
			_oldTotal = Total;
		}
		void MedInitAfter()
		{
			// The "after" fields must be read while the rows still hold the optimized values, so
			// these lines must stay ahead of the restore below.
			medtextTrfA1.StringValue = Format(medrow1.Line330_TF);
			medtextClaimA1.StringValue = Format(medrow1.Line330);
			medtextTrfA2.StringValue = Format(medrow2.Line330_TF);
			medtextClaimA2.StringValue = Format(medrow2.Line330);

			// Set the value back to the original
			medrow1.Line330_TF = _oldTrfr1F;
			medrow1.Line330_TP = _oldTrfr1P;
			medrow2.Line330_TF = _oldTrfr2F;
			medrow2.Line330_TP = _oldTrfr2P;
		}
		/// <summary>
		/// Exposes _mediterator (20), while MedRun itself steps _iterator times per pass.
		/// </summary>
		public int MedTickCount => _mediterator;

		/// <summary>
		/// Add refund, subtract balance owing
		/// Subtract both
		/// </summary>
		double Total
		{
			get
			{
				double val = 0;
				// The comparison is strict, so when Line484 equals Line485 the else branch
				// subtracts Line485; two zero lines give 0.
				if(result1.Line484 > result1.Line485)
					val += result1.Line484;
				else
					val -= result1.Line485;

				if(result2.Line484 > result2.Line485)
					val += result2.Line484;
				else
					val -= result2.Line485;
				return val;
			}
		}
		/// <summary>
		/// Values within 0.001 of each other count as equal, for example 10.0005 and 10.
		/// </summary>
		protected bool DblEqual(double val1, double val2) { return val1 > val2 - .001 && val1 < val2 + .001; }
		protected bool DblLess(double val1, double val2) { return !DblEqual(val1, val2) && val1 < val2; }
		protected bool DblGreater(double val1, double val2) { return !DblEqual(val1, val2) && val1 > val2; }
		/// <summary>
		/// When the signs differ, the result comes from the sign checks alone. Otherwise the final
		/// DblGreater decides, so a gain of less than 0.001 is not treated as greater.
		/// </summary>
		private bool IsGreater(double val1, double val2)
		{
			if (val1 < 0.0 && val2 < 0) DblGreater(val1, val2);
			if (val1 > 0.0 && val2 > 0) DblGreater(val1, val2);
			if (val1 > 0.0 && val2 < 0) return true;
			if (val1 < 0.0 && val2 > 0) return false;
			return DblGreater(val1, val2);
		}

		/// <summary>
		/// Each pass resets all four transfer fields to zero and then raises one spouse's TF in
		/// _iterator equal portions. After each step it re-reads Total and remembers the best state
		/// seen.
		/// </summary>
		public void MedRun()
		{
			try
			{
				double medpen = 0;
				double medtra = 0;
				int medimp = 0;
				// Zeroing all four fields makes each pass start from no transfer in either
				// direction.
				medrow1.Line330_TF = 0.0;
				medrow1.Line330_TP = 0.0;
				medrow2.Line330_TF = 0.0;
				medrow2.Line330_TP = 0.0;
				double lasttotal = Total;
				if (_medavailable2 > 0.0)
				{
					// For example, with 1000 available and _iterator at 5, the portion is 200, and
					// the pass tries 200, 400, 600, 800 and 1000.
					double portion = _medavailable2 / _iterator;
					for (int k = 0; k < _iterator; ++k)
					{
						// Both engines are suspended while the row is written, then resumed and
						// refreshed, so the following Total read comes from refreshed results.
						engMgr1.SuspendProcessing();
						engMgr2.SuspendProcessing();
						medrow2.Line330_TF += portion;
						medrow2.Line330_TP = medrow2.Line330_TF;
						engMgr2.ResumeProcessing();
						engMgr1.ResumeProcessing();
						engMgr2.RefreshTable("UserFederalTax");
						engMgr1.RefreshTable("UserFederalTax");
						double now = Total;
						if (IsGreater(now, lasttotal))
						{
							lasttotal = now;
							// The value kept is medrow1.Line330_FS, which is later written into
							// medrow2's TF/TP when this pass wins.
							medpen = medrow1.Line330_FS;
							medimp = 1;
						}
					}
				}
				// lasttotal is not reset here, so spouse 1's pass only wins if it beats the best
				// result of spouse 2's pass.
				medrow1.Line330_TF = 0.0;
				medrow1.Line330_TP = 0.0;
				medrow2.Line330_TF = 0.0;
				medrow2.Line330_TP = 0.0;
				if (_medavailable1 > 0.0)
				{
					double portion = _medavailable1 / _iterator;
					for (int k = 0; k < _iterator; ++k)
					{
						engMgr1.SuspendProcessing();
						engMgr2.SuspendProcessing();
						medrow1.Line330_TF += portion;
						medrow1.Line330_TP = medrow1.Line330_TF;
						engMgr1.ResumeProcessing();
						engMgr2.ResumeProcessing();
						engMgr1.RefreshTable("UserFederalTax");
						engMgr2.RefreshTable("UserFederalTax");
						double now = Total;
						if (IsGreater(now, lasttotal))
						{
							lasttotal = now;
							// The value kept is medrow2.Line330_FS, which is later written into
							// medrow1's TF/TP when this pass wins.
							medtra = medrow2.Line330_FS;
							medimp = 2;
						}
					}
				}
				medrow1.Line330_TF = 0.0;
				medrow1.Line330_TP = 0.0;
				medrow2.Line330_TF = 0.0;
				medrow2.Line330_TP = 0.0;
				// Both engines are suspended before the winning value is written. Each branch
				// resumes them, while the plain MedReset path relies on the finally block to
				// resume them.
				engMgr1.SuspendProcessing();
				engMgr2.SuspendProcessing();

				if (medimp == 1)
				{
					medrow2.Line330_TF = medpen;
					medrow2.Line330_TP = medpen;
					engMgr2.ResumeProcessing();
					engMgr1.ResumeProcessing();
					engMgr2.RefreshTable("UserFederalTax");
					engMgr1.RefreshTable("UserFederalTax");
					// The winner is kept only if it beats _oldTotal captured in MedInitBefore;
					// otherwise the snapshot values are restored.
					if (!IsGreater(Total, _oldTotal))
						MedReset();
				}
				else if (medimp == 2)
				{
					medrow1.Line330_TF = medtra;
					medrow1.Line330_TP = medtra;
					engMgr1.ResumeProcessing();
					engMgr2.ResumeProcessing();
					engMgr1.RefreshTable("UserFederalTax");
					engMgr2.RefreshTable("UserFederalTax");
					if (!IsGreater(Total, _oldTotal))
						MedReset();
				}
				else
					MedReset();
				// These values are what MedApplyResult writes later. After MedReset they equal the
				// snapshot values.
				_newTrfr1 = medrow1.Line330_TF;
				_newTrfr2 = medrow2.Line330_TF;
			}
			finally
			{
				// This block runs even if a refresh throws, so neither engine is left suspended.
				engMgr2.ResumeProcessing();
				engMgr1.ResumeProcessing();
			}
		}
		public void MedApplyResult()
		{
			// The same value is written to both TF and TP, matching how MedRun sets them during
			// the search.
			medrow1.Line330_TF = medrow1.Line330_TP = _newTrfr1;
			medrow2.Line330_TF = medrow2.Line330_TP = _newTrfr2;
			engMgr2.RefreshTable("UserFederalTax");
			engMgr1.RefreshTable("UserFederalTax");
		}
		public void MedReset()
		{
			medrow1.Line330_TF = _oldTrfr1F;
			medrow1.Line330_TP = _oldTrfr1P;
			medrow2.Line330_TF = _oldTrfr2F;
			medrow2.Line330_TP = _oldTrfr2P;
			engMgr1.RefreshTable("UserFederalTax");
			engMgr2.RefreshTable("UserFederalTax");
		}
		/// <summary>
		/// Makes the new transfers the new baseline on the rows and in the snapshot fields, then
		/// redraws the "before" state through InitBefore.
		/// </summary>
		public void MedAccept()
		{
			medrow1.Line330_TF = _oldTrfr1F = _newTrfr1;
			medrow1.Line330_TP = _oldTrfr1P = _newTrfr1;
			medrow2.Line330_TF = _oldTrfr2F = _newTrfr2;
			medrow2.Line330_TP = _oldTrfr2P = _newTrfr2;
			engMgr1.RefreshTable("UserFederalTax");
			engMgr2.RefreshTable("UserFederalTax");
			InitBefore();
		}
	}
}
