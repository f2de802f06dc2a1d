/*
 * Computes Quebec return income lines by summing slip amounts into worksheet rows and setting the
 * code box beside each line. Each LINE property getter fills one worksheet row from RL slips and
 * cached federal data, records a code on TP_D, and returns the line total. A code is the number of
 * the single nonzero source line, or a fixed "several sources" value once more than one is
 * nonzero. LINE201 reads rows that LINE154 writes, so LINE154 must run first. T4Line14 and
 * SetLine95 scan T4 slips for employment reported outside Quebec.
 */
using System;
using System.Data;

namespace ZenleRex.TaxEngine
{
	public partial class QuebecTaxProcessor : ProvincialTaxProcessor
	{
		private double LINE148
		{
			get
			{
				TaxQCDataRep.TP_D148Row tP_D148Row = _qcDataRep.TP_D148.Rows[0] as TaxQCDataRep.TP_D148Row;
				// The code starts at 0, takes the first nonzero line's number, and switches to 19
				// once a second line is nonzero. For example, Line1 alone gives 1, while Line1 and
				// Line3 together give 19.
				int val = 0;
				tP_D148Row.Line1 = GetMultiValue(_qcDataRep.RL5, "LineC") + GetMultiValue(_qcDataRep.RL1O, "LineRT");
				if (!Zero(tP_D148Row.Line1))
				{
					val = 1;
				}
				tP_D148Row.Line2 = GetMultiValue(_qcDataRep.RL5, "LineE");
				if (!Zero(tP_D148Row.Line2))
				{
					val = ((val != 0) ? 19 : 2);
				}
				tP_D148Row.Line3 = GetMultiValue(_qcDataRep.RL5, "LineD");
				if (!Zero(tP_D148Row.Line3))
				{
					val = ((val != 0) ? 19 : 3);
				}
				tP_D148Row.Line4 = GetMultiValue(_qcDataRep.RL5, "LineK");
				if (!Zero(tP_D148Row.Line4))
				{
					val = ((val != 0) ? 19 : 4);
				}
				// Line5 is not set here, so the value already stored in the row is tested and
				// summed.
				if (!Zero(tP_D148Row.Line5))
				{
					val = ((val != 0) ? 19 : 5);
				}
				// T5007 Line10 is used only when both RL5 LineC and Line2 are zero; any other case
				// forces Line6 to zero.
				if (Zero(GetMultiValue(_qcDataRep.RL5, "LineC")) && Zero(tP_D148Row.Line2))
				{
					tP_D148Row.Line6 = GetMultiValue(engMgr.DataCache.UserT5007, "Line10");
				}
				else
				{
					tP_D148Row.Line6 = 0.0;
				}
				if (!Zero(tP_D148Row.Line6))
				{
					val = ((val != 0) ? 19 : 6);
				}
				tP_D148Row.Line7 = GetMultiValue(engMgr.DataCache.UserT4AOAS, "Line21");
				if (!Zero(tP_D148Row.Line7))
				{
					val = ((val != 0) ? 19 : 7);
				}
				TP_D.Line149 = val;
				// Line295_1 adds every line except Line5, unlike the getter's return value.
				TP_D.Line295_1 = tP_D148Row.Line1 + tP_D148Row.Line6 + tP_D148Row.Line7 + tP_D148Row.Line3 + tP_D148Row.Line2 + tP_D148Row.Line4;
				return tP_D148Row.Line1 + tP_D148Row.Line2 + tP_D148Row.Line3 + tP_D148Row.Line4 + tP_D148Row.Line5 + tP_D148Row.Line6 + tP_D148Row.Line7;
			}
		}

		private double LINE107
		{
			get
			{
				// Uses the same coding as LINE148, with 9 for several sources. Line107_1,
				// Line107_4 and Line107_6 are read as stored, and Line107_6 maps to code 5.
				int val = 0;
				if (!Zero(TP_D.Line107_1))
				{
					val = 1;
				}
				TP_D.Line107_2 = Sub(GetMultiValue(_qcDataRep.RL1O, "LineRN"), GetValue(engMgr.DataCache.UserT1Line104, "WLPPExp"));
				if (!Zero(TP_D.Line107_2))
				{
					val = ((val != 0) ? 9 : 2);
				}
				TP_D.Line107_3 = GetMultiValue(_qcDataRep.RL25, "LineD2");
				if (!Zero(TP_D.Line107_3))
				{
					val = ((val != 0) ? 9 : 3);
				}
				if (!Zero(TP_D.Line107_4))
				{
					val = ((val != 0) ? 9 : 4);
				}
				if (!Zero(TP_D.Line107_6))
				{
					val = ((val != 0) ? 9 : 5);
				}
				TP_D.Line106 = val;
				return TP_D.Line107_1 + TP_D.Line107_2 + TP_D.Line107_3 + TP_D.Line107_4 + TP_D.Line107_6;
			}
		}

		private double LINE154
		{
			get
			{
				TaxQCDataRep.TP_D154Row tP_D154Row = _qcDataRep.TP_D154.Rows[0] as TaxQCDataRep.TP_D154Row;
				TaxQCDataRep.TP_FRow tP_FRow = _qcDataRep.TP_F.Rows[0] as TaxQCDataRep.TP_FRow;
				// Writes each RL1_O row's sum, from column index 2 onward with nulls skipped, into
				// LineO of the matching RL1 row. The catch sits outside the loop, so the first
				// exception ends the copying for all remaining rows without any error.
				try
				{
					for (int i = 0; i < _QcdtRL1_O.Rows.Count; i++)
					{
						double num = 0.0;
						for (int j = 2; j < _QcdtRL1_O.Columns.Count; j++)
						{
							if (!_QcdtRL1_O.Rows[i].IsNull(j))
							{
								num += (double)_QcdtRL1_O.Rows[i][j];
							}
						}
						_QcdtRL1.Rows[i]["LineO"] = num;
					}
				}
				catch (Exception)
				{
				}
				int val = 0;
				tP_FRow.Line33 = 0.0;
				tP_D154Row.Line1 = GetMultiValue(_qcDataRep.RL1O, "LineRB");
				if (!Zero(tP_D154Row.Line1))
				{
					val = 1;
				}
				tP_D154Row.Line2 = GetMultiValue(_qcDataRep.RL1O, "LineRS");
				if (!Zero(tP_D154Row.Line2))
				{
					// Uses 66 as the "several sources" code.
					val = ((val != 0) ? 66 : 2);
					tP_FRow.Line33 += tP_D154Row.Line2;
				}
				double num2 = GetMultiValue(_qcDataRep.RL1O, "LineRC");
				// RL1O LineRC is included in Line3 at full value. The return value replaces it
				// with Line3_1, the result of Sub against Line3_2.
				tP_D154Row.Line3_1 = Sub(num2, tP_D154Row.Line3_2);
				tP_D154Row.Line3 = GetMultiValue(_qcDataRep.RL1O, "LineRG") + GetMultiValue(_qcDataRep.RL1O, "LineRH") + GetMultiValue(_qcDataRep.RL1O, "LineCD") + GetMultiValue(_qcDataRep.RL16, "LineG3") + GetMultiValue(engMgr.DataCache.UserT4A, "Line106") + GetMultiValue(_qcDataRep.RL1O, "LineRU") + GetMultiValue(_qcDataRep.RL1O, "LineRV") + GetMultiValue(_qcDataRep.RL1O, "LineRA") + GetMultiValue(_qcDataRep.RL1O, "LineRL") + GetMultiValue(_qcDataRep.RL1O, "LineRQ") + GetMultiValue(_qcDataRep.RL1O, "LineRZ") + GetMultiValue(_qcDataRep.RL1O, "LineRX") + GetMultiValue(_qcDataRep.RL1O, "LineRI") + GetMultiValue(_qcDataRep.RL1O, "LineRJ") + num2;
				if (!Zero(tP_D154Row.Line3))
				{
					val = ((val != 0) ? 66 : 3);
				}
				tP_D154Row.Line4 = GetMultiValue(_qcDataRep.RL2, "LineF");
				if (!Zero(tP_D154Row.Line4))
				{
					val = ((val != 0) ? 66 : 4);
				}
				if (!Zero(tP_D154Row.Line5))
				{
					val = ((val != 0) ? 66 : 5);
					tP_FRow.Line33 += tP_D154Row.Line5;
				}
				tP_D154Row.Line6 = GetMultiValue(_qcDataRep.RL2, "LineC2");
				if (!Zero(tP_D154Row.Line6))
				{
					val = ((val != 0) ? 66 : 6);
				}
				tP_D154Row.Line7 = GetMultiValue(_qcDataRep.RL2, "LineK2") + GetMultiValue(_qcDataRep.RL2, "LineD") + GetMultiValue(_qcDataRep.RL2, "LineG") + GetMultiValue(_qcDataRep.RL2, "LineH");
				// RL2 LineE is added to Line7 only when the taxpayer is not deceased.
				if (!engMgr.IsDeceased)
				{
					tP_D154Row.Line7 += GetMultiValue(_qcDataRep.RL2, "LineE");
				}
				if (!Zero(tP_D154Row.Line7))
				{
					val = ((val != 0) ? 66 : 7);
				}
				tP_D154Row.Line8 = GetMultiValue(_qcDataRep.RL16, "LineG2") + GetMultiValue(_qcDataRep.RL16, "LineB");
				if (!Zero(tP_D154Row.Line8))
				{
					val = ((val != 0) ? 66 : 8);
				}
				// Sub is applied to RL2 LineO against 25000 and to RL2 LineL against 10000.
				tP_D154Row.Line9 = Sub(GetMultiValue(_qcDataRep.RL2, "LineO"), 25000.0) + Sub(GetMultiValue(_qcDataRep.RL2, "LineL"), 10000.0);
				if (!Zero(tP_D154Row.Line9))
				{
					val = ((val != 0) ? 66 : 9);
				}
				tP_D154Row.Line10 = GetValue("UserIncome", "Line129_2") + GetValue("UserIncome", "Line129_3");
				if (!Zero(tP_D154Row.Line10))
				{
					val = ((val != 0) ? 66 : 10);
				}
				if (!Zero(tP_D154Row.Line11))
				{
					val = ((val != 0) ? 66 : 11);
				}
				tP_D154Row.Line12 = GetMultiValue(_qcDataRep.RL1O, "LineCA");
				if (!Zero(tP_D154Row.Line12))
				{
					val = ((val != 0) ? 66 : 12);
					tP_FRow.Line33 += tP_D154Row.Line12;
				}
				if (!Zero(tP_D154Row.Line13))
				{
					val = ((val != 0) ? 66 : 13);
				}
				// Runs before Line14 and Line15 are tested, so whatever it leaves in the row is
				// what gets coded and summed.
				ProcessTP965_55();
				if (!Zero(tP_D154Row.Line14))
				{
					val = ((val != 0) ? 66 : 14);
					tP_FRow.Line33 += tP_D154Row.Line14;
				}
				if (!Zero(tP_D154Row.Line15))
				{
					val = ((val != 0) ? 66 : 15);
				}
				TP_D.Line153 = val;
				// Sub(Line3, num2) removes the RC amount that Line3 included, and Line3_1 then
				// adds its adjusted part back.
				return tP_D154Row.Line1 + tP_D154Row.Line2 + Sub(tP_D154Row.Line3, num2) + tP_D154Row.Line3_1 + tP_D154Row.Line4 + tP_D154Row.Line5 + tP_D154Row.Line6 + tP_D154Row.Line7 + tP_D154Row.Line8 + tP_D154Row.Line9 + tP_D154Row.Line10 + tP_D154Row.Line11 + tP_D154Row.Line12 + tP_D154Row.Line13 + tP_D154Row.Line14 + tP_D154Row.Line15;
			}
		}

		private double LINE207
		{
			get
			{
				TaxQCDataRep.TP_D207Row tP_D207Row = _qcDataRep.TP_D207.Rows[0] as TaxQCDataRep.TP_D207Row;
				int val = 0;
				// TP59 is recomputed only while the TP59 table is being processed, with Line5 and
				// Line7 cleared first. TP78 and TP78_4 always run before any line is tested.
				if (ProcessingTableName.Equals("TP59"))
				{
					tP_D207Row.Line5 = 0.0;
					tP_D207Row.Line7 = 0.0;
					ProcessTP59(0);
					ProcessTP59(1);
				}
				ProcessTP78();
				ProcessTP78_4();
				if (!Zero(tP_D207Row.Line1))
				{
					val = 1;
				}
				if (!Zero(tP_D207Row.Line2))
				{
					val = ((val != 0) ? 22 : 2);
				}
				if (!Zero(tP_D207Row.Line3))
				{
					val = ((val != 0) ? 22 : 3);
				}
				if (!Zero(tP_D207Row.Line4))
				{
					val = ((val != 0) ? 22 : 4);
				}
				if (!Zero(tP_D207Row.Line5))
				{
					val = ((val != 0) ? 22 : 5);
				}
				tP_D207Row.Line6 = tP_D207Row.Line6_1 + tP_D207Row.Line6_2;
				if (!Zero(tP_D207Row.Line6))
				{
					val = ((val != 0) ? 22 : 6);
				}
				if (!Zero(tP_D207Row.Line7))
				{
					val = ((val != 0) ? 22 : 7);
				}
				if (!Zero(tP_D207Row.Line8))
				{
					val = ((val != 0) ? 22 : 8);
				}
				if (!Zero(tP_D207Row.Line9))
				{
					val = ((val != 0) ? 22 : 9);
				}
				if (!Zero(tP_D207Row.Line12))
				{
					val = ((val != 0) ? 22 : 12);
				}
				if (!Zero(tP_D207Row.Line13))
				{
					val = ((val != 0) ? 22 : 13);
				}
				TP_D.Line206 = val;
				return tP_D207Row.Line1 + tP_D207Row.Line2 + tP_D207Row.Line3 + tP_D207Row.Line4 + tP_D207Row.Line5 + tP_D207Row.Line6 + tP_D207Row.Line7 + tP_D207Row.Line8 + tP_D207Row.Line9 + tP_D207Row.Line12 + tP_D207Row.Line13;
			}
		}

		private double LINE201
		{
			get
			{
				TaxQCDataRep.TP_D154Row tP_D154Row = _qcDataRep.TP_D154.Rows[0] as TaxQCDataRep.TP_D154Row;
				// When the L201 box is checked, the base amount is zero and only the later
				// components count.
				if (!IsChecked(TP_GR, "L201"))
				{
					TP_GR.L201_1 = TP_D.Line101 + TP_D.Line107;
					// Line105 is added only when it is positive.
					if (TP_D.Line105 > 0.0)
					{
						TP_GR.L201_1 += TP_D.Line105;
					}
					TP_GR.L201_1 = Sub(TP_GR.L201_1, GetMultiValue(engMgr.DataCache.RL1, "L211"));
				}
				else
				{
					TP_GR.L201_1 = 0.0;
				}
				TP_GR.L201_1_2 = Sub(TP_GR.L201_1, TP_GR.L201_1_1);
				// These components come from the TP_D154 row that LINE154 fills.
				TP_GR.L201_2 = tP_D154Row.Line2;
				TP_GR.L201_3 = tP_D154Row.Line3_1;
				TP_GR.L201_4 = tP_D154Row.Line12;
				TP_GR.L201_5 = GetValue("TP_L", "Line27");
				// A negative TP_L Line27 is floored at zero.
				if (TP_GR.L201_5 < 0.0)
				{
					TP_GR.L201_5 = 0.0;
				}
				TP_GR.L201_6 = TP_GR.L201_1_2 + TP_GR.L201_2 + TP_GR.L201_3 + TP_GR.L201_4 + TP_GR.L201_5;
				// RL1 LineR1 is deducted only when TP_D.Line293 is nonzero.
				if (Zero(TP_D.Line293))
				{
					TP_GR.L201_7 = 0.0;
				}
				else
				{
					TP_GR.L201_7 = GetMultiValue(engMgr.DataCache.RL1, "LineR1");
				}
				TP_GR.L201_8 = Sub(TP_GR.L201_6, TP_GR.L201_7);
				// Applies the 0.06 rate through DolMultiplyQC, so an L201_8 of 10000 gives 600.
				// The result is capped at Line201Max.
				TP_GR.L201_9 = DolMultiplyQC(TP_GR.L201_8, 0.06);
				if (TP_GR.L201_9 > Line201Max)
				{
					return Line201Max;
				}
				return TP_GR.L201_9;
			}
		}

		private double T4Line14
		{
			get
			{
				// Sums Line14 of T4 slips whose Line10 province is not QC. Slips with a null
				// Line10 are included.
				double num = 0.0;
				DataTable t = engMgr.DataCache.T4;
				for (int i = 0; i < t.Rows.Count; i++)
				{
					TaxDataRep.T4Row t4Row = t.Rows[i] as TaxDataRep.T4Row;
					// An exception drops only the current slip from the sum and does not stop the
					// scan.
					try
					{
						if (!t4Row.IsLine10Null() && engMgr.ProvicialSymbol(t4Row.Line10).Equals("QC"))
						{
							continue;
						}
						if (!t4Row.IsLine14Null())
						{
							num += t4Row.Line14;
						}
					}
					catch (Exception)
					{
					}
				}
				return num;
			}
		}

		/// <summary>
		/// Sets Line95 to "Yes" at the first T4 with a nonzero Line14, Line24 or Line26 whose
		/// Line10 is present and not QC. Unlike T4Line14, a slip with a null Line10 does not count.
		/// </summary>
		private void SetLine95()
		{
			DataTable t = engMgr.DataCache.T4;
			for (int i = 0; i < t.Rows.Count; i++)
			{
				TaxDataRep.T4Row t4Row = t.Rows[i] as TaxDataRep.T4Row;
				if ((!t4Row.IsLine14Null() && Nzero(t4Row.Line14)) || ((!t4Row.IsLine24Null() && Nzero(t4Row.Line24)) || (!t4Row.IsLine26Null() && Nzero(t4Row.Line26))))
				{
					if (!t4Row.IsLine10Null() && !ProvicialSymbol(t4Row.Line10).Equals("QC"))
					{
						TP_D.Line95 = "Yes";
						return;
					}
				}
			}
			// Reached only when no slip qualified, so the flag is cleared instead of keeping an
			// earlier "Yes".
			TP_D.Line95 = "";
		}
	}
}
