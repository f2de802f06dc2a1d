/*
 * Computes several linked form rows: Schedule 11 month counts and amounts, the S12 attachment
 * total, the T2209 foreign tax credit built from T3, T5, T4PS and T5013 slips, its provincial
 * counterpart, T1212, T1223, and the T1032 flags copied to the spouse's return. Each method
 * fetches the row at rowId from engMgr.DataCache and returns quietly when that row is not of the
 * expected type. Results are written back into shared rows such as userFederalTax, userNetIncome
 * and userNetFederalTax. ProcessT2209 fills the T2209 lines that ProvincialForeignTax later reads
 * from the same row. The slip readers report a slip with tax but no income through
 * T2209_TslipInError.
 */
using System;
using System.Data;

namespace ZenleRex.TaxEngine {
	public abstract partial class TaxProcessor : T5013ProcessorBase {

		private void ProcessSchedule11 () {
			TaxDataRep.UserSchedule11Row dRow =
				engMgr.DataCache.UserSchedule11.Rows[rowId] as TaxDataRep.UserSchedule11Row;
			if (dRow == null)
				return;

			Double dValue;
			// The cap defaults to 12. In bankruptcy it becomes the two characters at index 4 and 5
			// of DateOfBankrupt, so "07" there gives a cap of 7. Convert.ToInt32 or Substring
			// throw if that text is shorter or not numeric.
			int nMaxdays = 12;

			dRow.Line3_3 = GetMultiInt (engMgr.DataCache.T2202, "LineB");
			dRow.Line3_1 	= dRow.Line3_2 + dRow.Line3_3;

			dRow.Line6_3 = GetMultiInt (engMgr.DataCache.T2202, "LineC");
			dRow.Line6_1 	= dRow.Line6_2 + dRow.Line6_3;
			if (engMgr.IsBankrupt) {
				nMaxdays = Convert.ToInt32 (
					GetString ("UserInfo",  "DateOfBankrupt").Substring (4, 2));
        	}
			// An error is reported only when the field being edited feeds this count.
			// ProcessingColName is then cleared, so the later checks in this pass no longer match
			// and only one message is raised.
			if (dRow.Line3_1 > nMaxdays) {
				if (ProcessingTableName.Equals("T2202") && ProcessingColName.Equals("LineB") ||
					ProcessingTableName.Equals("UserSchedule11") && ProcessingColName.Equals("Line3_2")) {
					engMgr.ReportError2 (TaxEngineSeverity.ERROR, MSGID.Min_To_Max,
								"0", Convert.ToString (nMaxdays));
					ProcessingColName = "";
				}
				dRow.Line3_1 = nMaxdays;
            }
			if (dRow.Line6_1 > nMaxdays) {
				if (ProcessingTableName.Equals("T2202") && ProcessingColName.Equals("LineC") ||
					ProcessingTableName.Equals("UserSchedule11") && ProcessingColName.Equals("Line6_2")) {
					engMgr.ReportError2 (TaxEngineSeverity.ERROR, MSGID.Min_To_Max,
								"0", Convert.ToString(nMaxdays));
					ProcessingColName = "";
				}
				dRow.Line6_1 = nMaxdays;
			}
			// The combined cap trims only Line3_1, so Line6_1 keeps priority: with 8 and 6 and a
			// cap of 12, Line3_1 becomes 6.
			if (dRow.Line3_1 + dRow.Line6_1 > nMaxdays) {
				if (ProcessingTableName.Equals("T2202") && ProcessingColName.Equals("LineB") ||
					ProcessingTableName.Equals("UserSchedule11") && ProcessingColName.Equals("Line3_2") ||
					ProcessingTableName.Equals("T2202") && ProcessingColName.Equals("LineC") ||
					ProcessingTableName.Equals("UserSchedule11") && ProcessingColName.Equals("Line6_2")) {
					engMgr.ReportError1 (TaxEngineSeverity.ERROR, MSGID.S11_C_B,
							Convert.ToString (nMaxdays));
					ProcessingColName = "";
				}
				dRow.Line3_1 = nMaxdays - dRow.Line6_1;
			}
			// Line 2.
			dRow.Line2_1	= GetMultiValue (engMgr.DataCache.T2202, "LineA");
			dRow.Line2		= dRow.Line2_1 + dRow.Line2_2;
			// A total of 100.00 or less is dropped entirely, while 100.01 is kept whole. The month
			// lines that follow are plain products, so 5 months in Line3_1 give Line3 600, Line4
			// 100 and Line5 700.
			if (dRow.Line2 <= 100.0)
				dRow.Line2 = 0.0;
			// Line 3.
			dRow.Line3 	= dRow.Line3_1 * 120.0;
			// Line 4.
			dRow.Line4 	= dRow.Line3_1 * 20.0;
			// Line 5.
			dRow.Line5 = dRow.Line3 + dRow.Line4;
			// Line 6.
			dRow.Line6 = dRow.Line6_1 * 400.0;
			// Line 7.
			dRow.Line7 = dRow.Line6_1 * 65.0;
			// Line 8.
			dRow.Line8 = dRow.Line6 + dRow.Line7;
			// Line 9.
			dRow.Line9 = dRow.Line2 + dRow.Line5 + dRow.Line8;

			// Line 10.
			dRow.Line10 = dRow.Line1 + dRow.Line9;
			// Line 11.
			dRow.Line11 = userTaxableIncome.Line260;
			// Line11 is normally Line260, but above userFederalTax.Line3_2 it is replaced by Line8
			// times the constant, so a Line8 of 300 gives 2000.
			if (dRow.Line11 > userFederalTax.Line3_2)
				dRow.Line11 = DolMultiply (userFederalTax.Line8, 6.666666666666667);

			ProcessWorkSheet();
			// Line12 is the sum of these userFederalTax lines and RC269 L5120, read after
			// ProcessWorkSheet has run.
			dValue = userFederalTax.Line300 + userFederalTax.Line301 +
				userFederalTax.Line303 + userFederalTax.Line305 + userFederalTax.Line367 +
				userFederalTax.Line306 + userFederalTax.Line308 + userFederalTax.Line310 +
				userFederalTax.Line312 + userFederalTax.Line363 + userFederalTax.Line364_1 +
				userFederalTax.Line370 + userFederalTax.Line369 + userFederalTax.Line398 +
				userFederalTax.Line313 + userFederalTax.Line314 + userFederalTax.Line315 +
				userFederalTax.Line316 + userFederalTax.Line317 +
				userFederalTax.Line362 + userFederalTax.Line395 + userFederalTax.Line318 +
				GetValue(engMgr.DataCache.RC269, "L5120");
			// Line 375, 376, 378 are Quebec only
			// Reset to 0 if not a Quebec Return
			if (this._IsQuebecReturn) {
				dValue += userFederalTax.Line375;
				dValue += userFederalTax.Line376;
				dValue += userFederalTax.Line378;
			}else{
				// A non-Quebec return clears these three lines on userFederalTax itself, not only
				// in this sum.
				userFederalTax.Line375 = 0.0;
				userFederalTax.Line376 = 0.0;
				userFederalTax.Line378 = 0.0;
			}
			// Line 12.
			dRow.Line12 = dValue;
			// Line 13.
			dRow.Line13 = Sub (dRow.Line11, dRow.Line12);
			// Line 14.
			dRow.Line14 = dRow.Line1;
			// Line14 is the smaller of Line1 and Line13, and Line16 the smaller of Line15 and
			// Line9. With Line13 1000, Line1 300 and Line9 900 this gives Line14 300, Line16 700,
			// and Line17 1000 written to Line323.
			if (dRow.Line14 > dRow.Line13)
				dRow.Line14 = dRow.Line13;
			// Line 15.
			dRow.Line15 = Sub (dRow.Line13, dRow.Line14);
			// Line 16.
			dRow.Line16 = dRow.Line15;
			if (dRow.Line16 > dRow.Line9)
				dRow.Line16 = dRow.Line9;
			// Line 17.
			dRow.Line17 = dRow.Line14 + dRow.Line16;
			userFederalTax.Line323 = dRow.Line17;

			// Line 18.
			dRow.Line18 = dRow.Line10;
			// Line 19.
			dRow.Line19 = dRow.Line17;
			// Line 20.
			dValue = dRow.Line18 - dRow.Line19;
			// Line20 is floored at zero, as Line23 is below.
			dRow.Line20 = (dValue > 0.0) ? dValue :  0.0;
			// Line 21.
			dValue = dRow.Line9;
			// Line21 is Line9 limited to s11MaxTransfer.
			dRow.Line21 = (dValue > s11MaxTransfer) ? s11MaxTransfer : dValue;
			// Line 22.
			dRow.Line22 = dRow.Line16;
			// Line 23.
			dValue = dRow.Line21 - dRow.Line22;
			dRow.Line23 = (dValue > 0) ? dValue : 0.0;
			// Line 24.
			dValue = dRow.Line23 * ProrateBankRuptFactor;
			// Line24 is user-entered and can only be lowered, never raised, and not while
			// engMgr.Loading. With Line23 2000 and a factor of 0.5, an entry of 1500 becomes 1000.
			if (!engMgr.Loading && dRow.Line24 > dValue) {
				dRow.Line24 = dValue;
			}
			// Line 25.
			dRow.Line25 = Sub (dRow.Line20, dRow.Line24);
		}

		/// <summary>
		/// Every FS12Att row is summed into Line1 and Line2, and rows with Seq above 15 are also
		/// summed into LineT. Line2 is capped at 10000 and Line3 at Line2, and Line4 is returned.
		/// With no attachment rows all totals are 0.
		/// </summary>
		private double ProcessS12 () {
			TaxDataRep.FS12Row dRow =
				engMgr.DataCache.FS12.Rows[rowId] as TaxDataRep.FS12Row;
			if (dRow == null)
				return 0.0;

			double dTotal	= 0.0;
			double dSubTotal	= 0.0;
			foreach (TaxDataRep.FS12AttRow dr in engMgr.DataCache.FS12Att.Rows) {
				dTotal += dr.Amount;
				if (dr.Seq > 15)
					dSubTotal += dr.Amount;
			}
			dRow.LineT = dSubTotal;
			dRow.Line2 = dRow.Line1 = dTotal;
			if (dRow.Line2 > 10000.0)
				dRow.Line2 = 10000.0;
			if (dRow.Line3 > dRow.Line2)
				dRow.Line3 = dRow.Line2;
			// Line 4.
			dRow.Line4 = Sub (dRow.Line2, dRow.Line3);

			return dRow.Line4;
		}

		/// <summary>
		/// Both properties return 0 here, so overrides decide what is taken off T2209 Line2_3.
		/// </summary>
		protected virtual double Line440NoMinimumTax {
			get {
				return 0.0;
			}
		}
		
		protected virtual double Line441NoMinimumTax {
			get {
				return 0.0;
			}
		}

		/// <summary>
		/// The flag gets one bit per Cname whose rows carry a nonzero txtCol amount, scaled by Perc
		/// when usePerc is set. "CN2" and "CN3" map to their own bits, and any other name maps to
		/// CN1. A row with a null Cname sets nothing, and a row that throws, for example on a bad
		/// cast, is skipped.
		/// </summary>
		private void SetT2209CNBits (DataTable dt, string txtCol, bool usePerc, ref uint flag) {
			Double percent	= 1.0;
			Double tamount = 0.0;
			if (dt == null)
				return;
				
			int nIndex = 0;
			foreach (DataRow dr in dt.Rows) {
				try {
					nIndex++;
					percent	= 1.0;
					if (usePerc) {
						// Perc is a percentage: 40 gives 0.4. Null, 0, or anything above 100 gives
						// 1.0, and a negative value gives 0.
						if (!dr.IsNull ("Perc"))
							percent = ((double) dr["Perc"]) / 100.0;
						if (percent < 0.0)
							percent = 0.0;
						else if (DblPercEqual (percent, 0.0) || percent > 1.0)
							percent = 1.0;
					}
					if (!dr.IsNull (txtCol)) {
						tamount = (double) dr [txtCol] * percent;
						if (!DblEqual (tamount, 0.0) && !dr.IsNull ("Cname")) {
							string str = (string) dr["Cname"];
							if (str.Equals ("CN2"))
								flag |= CN2;
							else if (str.Equals ("CN3"))
								flag |= CN3;
							else
								flag |= CN1;
						}
					}
				}
				catch (Exception) {
				}
			}
		}

		/// <summary>
		/// Returns the summed Line25 plus Line25_1 and puts the summed Line34 in tpaid, both scaled
		/// by Perc. A row counts only when its income is at least 1.0, so income between 0 and 1 is
		/// left out of both totals.
		/// </summary>
		private double GetT2209T3Value (out double tpaid, uint cnflag) {
			Double value	= 0.0;
			Double percent	= 1.0;
			Double tamount = 0.0;
			Double alimony = 0.0;
			tpaid	= 0.0;
			DataTable dt = engMgr.DataCache.UserT3;
			if (dt == null)
				return 0.0;

			int nIndex = 0;
			uint type;
			foreach (DataRow dr in dt.Rows) {
				try {
					nIndex++;
					percent	= 1.0;
					if (!dr.IsNull ("Perc"))
						percent = ((double) dr["Perc"]) / 100.0;
					if (percent < 0.0)
						percent = 0.0;
					else if (DblPercEqual (percent, 0.0) || percent > 1.0)
						percent = 1.0;
					type = CN1;
					if (!dr.IsNull ("Cname")) {
						string str = (string) dr["Cname"];
						if (str.Equals ("CN2"))
							type = CN2;
						else if (str.Equals ("CN3"))
							type = CN3;
					}
					// A row with null or zero tax is skipped unless cnflag holds its category bit.
					// Once any slip in a category has tax, zero-tax rows of that category still
					// add their income.
					if (dr.IsNull ("Line34") && ((cnflag & type) == 0))
						continue;

					tamount = 0.0;
					if (!dr.IsNull ("Line34")) {
						tamount = (double) dr["Line34"] * percent;
					}
					if ((cnflag & type) == 0 && DblEqual (tamount, 0.0))
						continue;

					alimony = 0.0;
					if (!dr.IsNull ("Line25"))
						alimony += (double) dr["Line25"] * percent;
					if (!dr.IsNull ("Line25_1"))
						alimony += (double) dr["Line25_1"] * percent;

					// With Line34 50 and no Line25, the row goes into T2209_TslipInError as
					// "T3(n)" and neither total changes. With Line25 at 400, 50 goes to tpaid and
					// 400 to the result. nIndex counts every row, so n is the 1-based row
					// position, and the last faulty row wins.
					if (DblEqual (alimony, 0.0) && !DblEqual (tamount, 0.0))
						T2209_TslipInError = "T3(" + nIndex + ")";
					else if (alimony >= 1.0) {
						tpaid += tamount;
						value += alimony;
					}
				}
				catch (Exception) {
				}
			}

			return value;
		}

		/// <summary>
		/// Follows the same pattern over T5 rows, with Line16 as tax and Line15 as income, scaled
		/// by Perc.
		/// </summary>
		protected double GetT2209T5Value (out double tpaid, uint cnflag) {
			Double value	= 0.0;
			Double percent	= 1.0;
			Double tamount = 0.0;
			Double endow = 0.0;
			tpaid	= 0.0;
			int nIndex = 0;
			DataTable dt = engMgr.DataCache.T5;
			if (dt == null)
				return 0.0;
				
			foreach (DataRow dr in dt.Rows) {
				try {
					nIndex++;
					percent	= 1.0;
					if (!dr.IsNull ("Perc"))
						percent = ((double) dr["Perc"]) / 100.0;
					if (percent < 0.0)
						percent = 0.0;
					else if (DblPercEqual (percent, 0.0) || percent > 1.0)
						percent = 1.0;

					uint type = CN1;
					if (!dr.IsNull ("Cname")) {
						string str = (string) dr["Cname"];
						if (str.Equals ("CN2"))
							type = CN2;
						else if (str.Equals ("CN3"))
							type = CN3;
					}
					if (dr.IsNull ("Line16") && ((cnflag & type) == 0))
						continue;

					tamount = 0.0;
					if (!dr.IsNull ("Line16")) {
						tamount = (double) dr["Line16"] * percent;
					}
					if ((cnflag & type) == 0 && DblEqual (tamount, 0.0))
						continue;

					endow = 0.0;
					if (!dr.IsNull ("Line15")) {
						endow = (double) dr["Line15"] * percent;
					}
					if (DblEqual (endow, 0.0) && !DblEqual (tamount, 0.0))
						T2209_TslipInError = "T5(" + nIndex + ")";
					else if (endow >= 1.0) {
						tpaid += tamount;
						value += endow;
					}
				}
				catch (Exception) {
				}
			}

			return value;
		}

		/// <summary>
		/// Follows the same pattern over T4PS rows, with Line39 as tax and Line37 as income, and no
		/// Perc scaling.
		/// </summary>
		protected double GetT2209T4PSValue (out double tpaid, uint cnflag) {
			Double value	= 0.0;
			Double tamount = 0.0;
			Double eqshare = 0.0;
			tpaid	= 0.0;
			int nIndex = 0;
			DataTable dt = engMgr.DataCache.UserT4PS;
			if (dt == null)
				return 0.0;
				
			foreach (DataRow dr in dt.Rows) {
				try {
					nIndex++;
					uint type = CN1;
					if (!dr.IsNull ("Cname")) {
						string str = (string) dr["Cname"];
						if (str.Equals ("CN2"))
							type = CN2;
						else if (str.Equals ("CN3"))
							type = CN3;
					}
					if (dr.IsNull ("Line39") && ((cnflag & type) == 0))
						continue;

					tamount = 0.0;
					if (!dr.IsNull ("Line39")) {
						tamount = (double) dr["Line39"];
					}
					if ((cnflag & type) == 0 && DblEqual (tamount, 0.0))
						continue;

					eqshare = 0.0;
					if (!dr.IsNull ("Line37")) {
						eqshare = (double) dr["Line37"];
					}
					if (DblEqual (eqshare, 0.0) && !DblEqual (tamount, 0.0))
						T2209_TslipInError = "T4PS(" + nIndex + ")";
					else if (eqshare >= 1.0) {
						tpaid += tamount;
						value += eqshare;
					}
				}
				catch (Exception) {
				}
			}

			return value;
		}

		/// <summary>
		/// Follows the same pattern over T5013 rows, with Line81 as tax and no Perc scaling.
		/// </summary>
		protected double GetT2209T5013Value (out double tpaid, uint cnflag) {
			Double value = 0.0;
			Double tamount = 0.0;
			Double eqshare = 0.0;
			tpaid = 0.0;
			int nIndex = 0;
			DataTable dt = engMgr.DataCache.T5013;
			if (dt == null)
				return 0.0;

			foreach (DataRow dr in dt.Rows) {
				try {
					nIndex++;
					uint type = CN1;
					if (!dr.IsNull("Cname")) {
						string str = (string)dr["Cname"];
						if (str.Equals("CN2"))
							type = CN2;
						else if (str.Equals("CN3"))
							type = CN3;
					}
					if (dr.IsNull("Line81") && ((cnflag & type) == 0))
						continue;

					tamount = 0.0;
					if (!dr.IsNull("Line81")) {
						tamount = (double)dr["Line81"];
					}
					if ((cnflag & type) == 0 && DblEqual(tamount, 0.0))
						continue;

					eqshare = 0.0;
					if (!dr.IsNull("Line55")) {
						eqshare = (double)dr["Line55"];
					}
					// Income is Line55 plus Line156, so 300 and 200 give 500.
					if (!dr.IsNull("Line156")) {
						eqshare += (double)dr["Line156"];
					}
					if (DblEqual(eqshare, 0.0) && !DblEqual(tamount, 0.0))
						T2209_TslipInError = "T5013(" + nIndex + ")";
					else if (eqshare >= 1.0) {
						tpaid += tamount;
						value += eqshare;
					}
				}
				catch (Exception) {
				}
			}

			return value;
		}

		/// <summary>
		/// Reads UserT3 again, with Line33 as tax and Line24 as income. cnflag is not used, so a
		/// row without a nonzero Line33 is always skipped.
		/// </summary>
		private double GetT2209T3BValue (out double tpaid) {
			Double value	= 0.0;
			Double percent	= 1.0;
			Double tamount = 0.0;
			Double inceq = 0.0;
			tpaid	= 0.0;
			int nIndex = 0;
			DataTable dt = engMgr.DataCache.UserT3;
			if (dt == null)
				return 0.0;
				
			foreach (DataRow dr in dt.Rows) {
				try {
					nIndex++;
					percent	= 1.0;
					if (!dr.IsNull ("Perc"))
						percent = ((double) dr["Perc"]) / 100.0;
					if (percent < 0.0)
						percent = 0.0;
					else if (DblPercEqual (percent, 0.0) || percent > 1.0)
						percent = 1.0;
					if (dr.IsNull ("Line33"))
						continue;

					tamount = (double) dr["Line33"] * percent;
					if (DblEqual (tamount, 0.0))
						continue;

					inceq = 0.0;
					if (!dr.IsNull ("Line24")) {
						inceq += (double) dr["Line24"] * percent;
					}
					if (DblEqual (inceq, 0.0))
						T2209_TslipInError = "T3(" + nIndex + ")";
					else if (inceq >= 1.0) {
						tpaid += tamount;
						value += inceq;
					}
				}
				catch (Exception) {
				}
			}

			return value;
		}

		/// <summary>
		/// Category flags are gathered across all four slip tables first, so each reader keeps
		/// zero-tax rows of any category that has tax somewhere. The first section fills Line1 and
		/// Line2_1, the second fills Line4 and Line5_1, and both then pass through the ratio
		/// limits.
		/// </summary>
		private void ProcessT2209 () {
			TaxDataRep.T2209Row dRow = engMgr.DataCache.T2209.Rows[rowId] as TaxDataRep.T2209Row;

			if (dRow == null)
				return;
			double tamount = 0.0;
			double forinceq = 0.0;
			double income = 0.0;
			uint cnFlag = 0;

			SetT2209CNBits (engMgr.DataCache.UserT3, "Line34", true, ref cnFlag);
			SetT2209CNBits (engMgr.DataCache.T5, "Line16", true, ref cnFlag);
			SetT2209CNBits (engMgr.DataCache.UserT4PS, "Line39", false, ref cnFlag);
			SetT2209CNBits (engMgr.DataCache.T5013, "Line81", false, ref cnFlag);

			// The error marker is cleared before any reader runs, so it reflects only this pass.
			// The last reader to find a faulty slip overwrites it.
			T2209_TslipInError = "";
			income = GetT2209T5Value (out tamount, cnFlag);
			forinceq = tamount;
			userNetIncome.Line232_2_1 = 0.0;
			// T5 tax above 15% of T5 income is moved out unless Line232_2_1_1 is checked. With
			// income 1000 and tax 200, f is 150 and sub is 50, so Line232_2_1 becomes 50, the tax
			// 150 and the income 950.
			double f	= DolMultiply (income, 0.15);
			double sub = Sub (forinceq, f);
			if (sub > 1.0) {
				if (userNetIncome.IsLine232_2_1_1Null () ||
					!IsChecked (userNetIncome.Line232_2_1_1)) {
					userNetIncome.Line232_2_1 = sub;
					forinceq = f;
					income = Sub (income, sub);
				}
			}

			// Write back the Dividend amount to the row.
			userNetIncome.Line232_2_1_3 = sub;

			// When Line232_2_1_2 is positive, it and Line232_2_2 are taken off both the tax and
			// the income.
			if (userNetIncome.Line232_2_1_2 > 0) {
				forinceq = Sub (forinceq, userNetIncome.Line232_2_1_2 + userNetIncome.Line232_2_2);
				income = Sub (income, userNetIncome.Line232_2_1_2 + userNetIncome.Line232_2_2);
			}
			// The T5 tax is then capped at 15% of the remaining income.
			if (forinceq > DolMultiply (income, 0.15))
				forinceq = DolMultiply (income, 0.15);

			double slipIncome = GetT2209T3Value (out tamount, cnFlag);
			// Each slip type is capped at 15% of its own income before being added, so T3 income
			// 2000 with tax 400 adds only 300.
			if (tamount > DolMultiply (slipIncome, 0.15)) {
				tamount = DolMultiply (slipIncome, 0.15);
			}
			income += slipIncome;
			forinceq += tamount;
			slipIncome = GetT2209T4PSValue (out tamount, cnFlag);
			if (tamount > DolMultiply (slipIncome, 0.15)) {
				tamount = DolMultiply (slipIncome, 0.15);
			}
			income += slipIncome;
			forinceq += tamount;
			slipIncome = GetT2209T5013Value(out tamount, cnFlag);
			if (tamount > DolMultiply(slipIncome, 0.15)) {
				tamount = DolMultiply(slipIncome, 0.15);
			}
			income += slipIncome;
			forinceq += tamount;
			// ForTaxT and ForIncT keep the slip-only totals, before user-entered amounts are
			// added.
			dRow.ForTaxT = forinceq;
			dRow.ForIncT = income;

			// A user-entered income counts only when its paired tax is nonzero, so income entered
			// with zero tax is ignored.
			if (!DblEqual (dRow.ForTcn1, 0.0)) {
				income += dRow.ForIcn1;
				forinceq += dRow.ForTcn1;
			}
			if (!DblEqual (dRow.ForTcn2, 0.0)) {
				income += dRow.ForIcn2;
				forinceq += dRow.ForTcn2;
			}
			if (!DblEqual (dRow.ForTcn3, 0.0)) {
				income += dRow.ForIcn3;
				forinceq += dRow.ForTcn3;
			}
			// Line 1 & 2_1.
			dRow.Line1 = forinceq;
			dRow.Line2_1 = income;

			// The second section starts again from zero and uses the T3 Line33 and Line24 slips
			// plus the ForB user amounts.
			forinceq = 0.0;
			income = 0.0;
			income = GetT2209T3BValue (out tamount);
			forinceq = tamount;
			if (!DblEqual (dRow.ForBTcn1, 0.0)) {
				income += dRow.ForBIcn1;
				forinceq += dRow.ForBTcn1;
			}
			if (!DblEqual (dRow.ForBTcn2, 0.0)) {
				income += dRow.ForBIcn2;
				forinceq += dRow.ForBTcn2;
			}
			if (!DblEqual (dRow.ForBTcn3, 0.0)) {
				income += dRow.ForBIcn3;
				forinceq += dRow.ForBTcn3;
			}
			// Line 4 & 5_1
			dRow.Line4 = forinceq;
			dRow.Line5_1 = income;


			// Countries is rebuilt only while T2209 is the table being processed, joining the
			// non-empty names with ", ".
			if (ProcessingTableName.Equals ("T2209")) {
				// Fill in the countries.
				dRow.Countries = "";
				if (!dRow.IsForNm1Null () && dRow.ForNm1.Length > 0)
					dRow.Countries += dRow.ForNm1;
				if (!dRow.IsForNm2Null () && dRow.ForNm2.Length > 0) {
					if (dRow.Countries.Length > 0)
						dRow.Countries += ", ";
					dRow.Countries += dRow.ForNm2;
				}
				if (!dRow.IsForNm3Null () && dRow.ForNm3.Length > 0) {
					if (dRow.Countries.Length > 0)
						dRow.Countries += ", ";
					dRow.Countries += dRow.ForNm3;
				}
			}

			// ProcessT936 runs only when Line253 differs from T657P1 Line11_a, and it runs before
			// Line2_2 reads Line253 below.
			if (!DblEqual (userTaxableIncome.Line253, GetValue (engMgr.DataCache.T657P1, "Line11_a"))) {
				ProcessT936 ();
			}

			// Line 5_2 & Line 2_2
			dRow.Line5_2 = dRow.Line2_2 = userNetIncome.Line236 + GetValue(engMgr.DataCache.T1206, "L6836")
				- userTaxableIncome.Line244
				- userTaxableIncome.Line248 - userTaxableIncome.Line249
				- userTaxableIncome.Line250 - userTaxableIncome.Line253
				- userTaxableIncome.Line254 - userTaxableIncome.Line256_2
				- userTaxableIncome.Line256_5 - userTaxableIncome.Line256_4
				- userTaxableIncome.Line256_7;
			// Line2_3 is the tax base for the first ratio, less both overridable amounts.
			dRow.Line2_3 =  userNetFederalTax.Line429 + userNetFederalTax.Line425 - Line440NoMinimumTax - Line441NoMinimumTax;
			// Line 2.
			if (dRow.Line2_1 > dRow.Line2_2)
				dRow.Line2_1 = dRow.Line2_2;
			// Line2_1 is capped at Line2_2 first, so the ratio never exceeds 1, and a non-positive
			// Line2_2 gives 0 instead of dividing. For example, 10000 / 50000 × 8000 gives 1600.
			if (dRow.Line2_2 > 0.0)
				dRow.Line2 = dRow.Line2_1 / dRow.Line2_2 * dRow.Line2_3;
			else
				dRow.Line2 = 0.0;

			// Line 3.
			dRow.Line3 = dRow.Line1 < dRow.Line2 ? dRow.Line1 : dRow.Line2;
			// Line3 ends as the smallest of Line1, Line2 and Line429.
			if (dRow.Line3 > userNetFederalTax.Line429)
				dRow.Line3 = userNetFederalTax.Line429;
			dRow.Line5_3 = userNetFederalTax.Line429 + userNetFederalTax.Line425;
			// Line 5_1.
			if (dRow.Line5_1 > dRow.Line5_2)
				dRow.Line5_1 = dRow.Line5_2;
			// The second ratio works the same way, over the base Line5_3, which is Line429 plus
			// Line425.
			if (dRow.Line5_2 > 0.0)
				dRow.Line5 = dRow.Line5_1 / dRow.Line5_2 * dRow.Line5_3;
			else
				dRow.Line5 = 0.0;

			// Line 7.
			dRow.Line7 = dRow.Line5 + dRow.Line6;
			// Line 8.
			dRow.Line8_1 = dRow.Line6 + dRow.Line5_3;
			dRow.Line8_2 = dRow.Line3;
			// Line8 is what remains of Line6 plus Line5_3 after Line3. Line9 is the smallest of
			// Line4, Line7 and Line8, and Line10 adds Line3 and is capped at Line429.
			dRow.Line8 = Sub (dRow.Line8_1, dRow.Line8_2);
			// Line 9.
			dRow.Line9 = dRow.Line4 < dRow.Line7 ? dRow.Line4 : dRow.Line7;
			if (dRow.Line8 < dRow.Line9)
				dRow.Line9 = dRow.Line8;
			// Line 10.
			dRow.Line10 = dRow.Line3 + dRow.Line9;
			if (dRow.Line10 > userNetFederalTax.Line429)
				dRow.Line10 = userNetFederalTax.Line429;

			// Line431 and Line433 receive the uncapped tax and income totals of both sections, and
			// Line433_2 receives the capped credit.
			userNetFederalTax.Line431 = dRow.Line1 + dRow.Line4;
			userNetFederalTax.Line433 = dRow.Line2_1 + dRow.Line5_1;
			userNetFederalTax.Line433_2 = dRow.Line10;
			userNetFederalTax.Line433_3 = dRow.Line2_2;
		}
		
		/// <summary>
		/// Reads Line1, Line3, Line2_1 and Line2_2 as ProcessT2209 left them. LP2 comes from T691
		/// L88 when T691 L95 is nonzero. LP5 is the smaller of LP3 and LP4, the share provTax ×
		/// LP4_1 / LP4_2: for example, 10000 / 50000 × 3000 gives 600.
		/// </summary>
		protected void ProvincialForeignTax (double provTax) {
			TaxDataRep.T2209Row dRow = engMgr.DataCache.T2209.Rows[rowId] as TaxDataRep.T2209Row;
			if (dRow == null)
				return;
			dRow.LP1 = dRow.Line1;
			if (Nzero (GetValue (engMgr.DataCache.T691, "L95")))
				dRow.LP2 = GetValue (engMgr.DataCache.T691, "L88");
			else
				dRow.LP2 = dRow.Line3;
			dRow.LP3 = Sub (dRow.LP1, dRow.LP2);
			dRow.LP4_1 = dRow.Line2_1;
			dRow.LP4_2 = dRow.Line2_2;
			dRow.LP4_3 = provTax;
			if (dRow.LP4_2 > 0.0)
				dRow.LP4 = dRow.LP4_1 / dRow.LP4_2 * dRow.LP4_3;
			else
				dRow.LP4 = 0.0;
			dRow.LP5 = dRow.LP3;
			if (dRow.LP5 > dRow.LP4)
				dRow.LP5 = dRow.LP4;
		}

		/// <summary>
		/// Date is set from _taxYear, Line2 from the summed T4 Line53, and Line5 is Line3 less
		/// Line4 through Sub.
		/// </summary>
		protected void ProcessT1212 () {
			TaxDataRep.T1212Row dRow = engMgr.DataCache.T1212.Rows[rowId] as TaxDataRep.T1212Row;
			if (dRow == null)
				return;
			dRow.Date = _taxYear;
			dRow.Line2 = GetMultiValue (engMgr.DataCache.T4, "Line53");
			dRow.Line3 = dRow.Line1 + dRow.Line2;
			dRow.Line5 = Sub (dRow.Line3, dRow.Line4);
		}
		
		/// <summary>
		/// Line5 is the larger of Line1 / 3 and 1000 × Line3, the latter capped at 10000, so Line1
		/// 9000 and Line3 4 give 4000. Line11 is then the smallest of Line1, Line5, Line6 and
		/// Line8, and it is added to T4L30 in userNetIncome.Line231.
		/// </summary>
		protected void ProcessT1223 () {
			TaxDataRep.T1223Row dRow = engMgr.DataCache.T1223.Rows[rowId] as TaxDataRep.T1223Row;
			if (dRow == null)
				return;
			dRow.Line2 = dRow.Line1 / 3d;
			dRow.Line4 = 1000 * dRow.Line3;
			if (dRow.Line4 > 10000) {
				dRow.Line4 = 10000;
			}
			dRow.Line5 = dRow.Line2;
			if (dRow.Line5 <  dRow.Line4)
				dRow.Line5 = dRow.Line4;
			dRow.Line8 = Sub (dRow.Line6, dRow.Line7);
			dRow.Line9 = dRow.Line5;
			if (dRow.Line9 > dRow.Line8)
				dRow.Line9 = dRow.Line8;
			dRow.Line10 = dRow.Line6;
			if (dRow.Line10 > dRow.Line9)
				dRow.Line10 = dRow.Line9;
			dRow.Line11 = dRow.Line1;
			if (dRow.Line11 > dRow.Line10)
				dRow.Line11 = dRow.Line10;

			userNetIncome.Line231 = dRow.Line11 + dRow.T4L30;
		}
		
		/// <summary>
		/// Runs only for linked returns and copies this return's T1032 choices onto the spouse's
		/// T1032.
		/// </summary>
		protected void PreProcessT1032 () {
			TaxDataRep.T1032Row dRow =
				engMgr.DataCache.T1032.Rows[rowId] as TaxDataRep.T1032Row;
			if (dRow == null || ! engMgr.IsLinkedReturns)
				return;
			// If LSplit is unchecked or transfers are prevented, LSp here and LSplit and LSp on
			// the spouse side are set to "###". The method then returns, so L_E_1 is not copied.
			if (! IsChecked (dRow, "LSplit") || PreventSpouseTransfers) {
				engMgr.SetData (engMgr.DataCache.T1032, "LSp", "###");
				spouseEngMgr.SetData (spouseEngMgr.DataCache.T1032, "LSplit", "###");
				spouseEngMgr.SetData (spouseEngMgr.DataCache.T1032, "LSp", "###");
				return;
			}
			// Reached only with LSplit checked. The spouse's LSp is set to the opposite state of
			// this return's LSp.
			if (IsChecked (dRow, "LSplit")) {
				spouseEngMgr.SetData (spouseEngMgr.DataCache.T1032, "LSplit", "Y");
				if (IsChecked (dRow, "LSp"))
					spouseEngMgr.SetData (spouseEngMgr.DataCache.T1032, "LSp", "###");
				else
					spouseEngMgr.SetData (spouseEngMgr.DataCache.T1032, "LSp", "Y");
			}
			// Set the L_E_1 of spouse to Y if it is on in original
			if (IsChecked (dRow, "L_E_1")) {
				spouseEngMgr.SetData (spouseEngMgr.DataCache.T1032, "L_E_1", "Y");
			}
			else {
				spouseEngMgr.SetData (spouseEngMgr.DataCache.T1032, "L_E_1", "###");
			}
		}
	}
}
