/*
 * Computes the three T657 rows at rowId from the UserSchedule3 and T2017 rows at the same index
 * and from other forms, and stores the resulting Line49 in Line254 of taxable income. Part 3 is
 * computed first because its Lk and the Line26 total feed parts 1 and 2. Part 2 is built from five
 * optional sections, each enabled unless its question Q1 to Q5 starts with "N", and each later
 * section adds in an earlier section's result. The lowest enabled result is added to Line79, and
 * that sum leads to the bound on Line49.
 */
using System;

namespace ZenleRex.TaxEngine 
{
	public class TaxFormT657Processor :  TaxFormProcessor
	{
		public TaxFormT657Processor(TaxEngineManager currentEngineMgr) : base(currentEngineMgr)
		{
		}

		public override string ProcessForm()
		{
			TaxDataRep.UserSchedule3Row rowuser = engMgr.DataCache.UserSchedule3.Rows[rowId] as TaxDataRep.UserSchedule3Row;
			TaxDataRep.T657P1Row rowT657P1 = engMgr.DataCache.T657P1.Rows[rowId] as TaxDataRep.T657P1Row;
			TaxDataRep.T657P2Row rowT657P2 = engMgr.DataCache.T657P2.Rows[rowId] as TaxDataRep.T657P2Row;
			TaxDataRep.T657P3Row rowT657P3 = engMgr.DataCache.T657P3.Rows[rowId] as TaxDataRep.T657P3Row;
			TaxDataRep.T2017Row row2017 = engMgr.DataCache.T2017.Rows[rowId] as TaxDataRep.T2017Row;
			

			// Only the three T657 rows are checked here; when one is missing, the method returns
			// "UserIncome" with nothing written.
			if (rowT657P1 == null || rowT657P2 == null || rowT657P3 == null)
				return "UserIncome";
				
			

			// F8 and F9 are set before the loop so that G8 and G9 use them.
			rowT657P3.F8 = Sub (rowT657P3.C1, rowT657P3.D1);
			rowT657P3.F9 = Sub (rowT657P3.C2, rowT657P3.D2);
			double sum = 0;
			string sIndex;
			double dSub;
			// For columns 5 to 14, G is Sub of A and F, read through the row's string indexer, and
			// the ten results sum into part 1 Line26.
			for (int i = 5; i <= 14; i++)
			{
				sIndex = Convert.ToString(i);
				dSub = Sub(Convert.ToDouble(rowT657P3["A" + sIndex]), Convert.ToDouble(rowT657P3["F" + sIndex]));
				rowT657P3["G" + sIndex] = dSub;
				sum += dSub;
			}
			rowT657P1.Line26 = sum;			
			
			// Lk counts La, Lh and Lj in full, subtracts Li, and keeps two thirds of Ld and Lf and
			// three quarters of Lb; for example, an Lb of 400 adds 300.
			rowT657P3.Lg = rowT657P3.Lf / 3.0;
			rowT657P3.Le = rowT657P3.Ld / 3.0;
			rowT657P3.Lc = rowT657P3.Lb * 0.25;
			rowT657P3.Lk = rowT657P3.La + rowT657P3.Lb - rowT657P3.Lc + rowT657P3.Ld - rowT657P3.Le + rowT657P3.Lf - rowT657P3.Lg + rowT657P3.Lh - rowT657P3.Li + rowT657P3.Lj;


			rowT657P1.Line1 = rowuser.Line107 + rowuser.Line110 + rowuser .Line124 + row2017.L6683 + row2017 .L_F;
			rowT657P1.Line2_1 = rowT657P1.Line1;
			rowT657P1.Line2 = rowT657P1.Line2_1 * 0.5;
			rowT657P1.Line3 = rowuser .Line173;
			rowT657P1.Line4 = rowT657P1.Line2 + rowT657P1.Line3;
			if (rowT657P1.Line4 < 0.0) rowT657P1.Line4 = 0.0;
			
			// The RC310 L6518 value is floored at zero before it joins Line199.
			double line6513;
			line6513 = GetValue (engMgr.DataCache.RC310, "L6518");
			if (line6513 < 0.0) line6513 = 0.0;
			rowT657P1.Line5 = rowuser .Line199 + line6513;
			rowT657P1.Line6_1 = rowuser.Line176;
			if (rowT657P1.Line6_1 < 0.0) rowT657P1.Line6_1 = 0.0;
			rowT657P1.Line6 = rowT657P1.Line6_1 * 0.5;

			rowT657P1.Line7 = rowT657P1.Line5 - rowT657P1.Line6;
			rowT657P1.Line8 = rowuser .Line173;
			
			rowT657P1.Line9 = rowT657P1.Line7 + rowT657P1.Line8;
			if (rowT657P1.Line9 <  0.0) rowT657P1.Line9 = 0.0;
			// Line10 is the smaller of Line4 and Line9, both already floored at zero.
			rowT657P1.Line10 = (rowT657P1.Line4 < rowT657P1.Line9) ? rowT657P1.Line4 : rowT657P1.Line9;
			rowT657P1.Line11_a = userTaxableIncome.Line253;
			// Line11_a is Line253 held at or below Line7 and then floored at zero.
			if (rowT657P1.Line11_a > rowT657P1.Line7) rowT657P1.Line11_a = rowT657P1.Line7;
			if (rowT657P1.Line11_a < 0) rowT657P1.Line11_a = 0;
			rowT657P1.Line11_b = GetValue ("T936", "Line7");
			rowT657P1.Line11 = Sub(rowT657P1.Line11_a,  rowT657P1.Line11_b);
			rowT657P1.Line12 = userNetIncome.Line217;
			rowT657P1.Line13 = rowT657P1.Line11 + rowT657P1.Line12;
			rowT657P1.Line14 = Sub(rowT657P1.Line10, rowT657P1.Line13);
			
			rowT657P1.Line22 = rowT657P1.Line10 + rowT657P1.Line22_1;
			rowT657P1.Line23 = rowT657P1.Line15 + rowT657P1.Line16 + rowT657P1.Line17 + rowT657P1.Line18 + rowT657P1.Line19 + rowT657P1.Line20 + rowT657P1.Line21 + rowT657P1.Line22;
			rowT657P1.Line27 = rowT657P1.Line13; 
			rowT657P1.Line28 = GetValue ("T936", "LineC");
			
			
			rowT657P1.Line30 = rowT657P1.Line24 + rowT657P1.Line25 + rowT657P1.Line26 + rowT657P1.Line27 + rowT657P1.Line28 + rowT657P1.Line29;
			rowT657P1.Line31 = Sub(rowT657P1.Line23, rowT657P1.Line30);

			bool valid1 = false;
			bool valid2 = false;
			bool valid3 = false;
			bool valid4 = false;
			bool valid5 = false;

			// A null Q1 counts as yes. When a question starts with "N", only its section's final
			// line is zeroed, and its other lines keep whatever they held.
			if( rowT657P1.IsQ1Null () || !rowT657P1.Q1.StartsWith("N")  )
			{
				
				// Each section takes a fixed limit minus Lk and caps it at half of some amounts;
				// here Line36 is half of Line35_3, and Line37 is the smaller of Line34 and Line36.
				rowT657P2.Line32  =	250000.0;
				rowT657P2.Line33 = rowT657P3.Lk;
				rowT657P2.Line34 = Sub(rowT657P2.Line32, rowT657P2.Line33);
				rowT657P2.Line35_1 = row2017 .L6680;
				rowT657P2.Line35_2 = row2017 .L6687;
				rowT657P2.Line35_3 = rowT657P2.Line35_1 + rowT657P2.Line35_2;
				rowT657P2.Line36 = rowT657P2.Line35_3  * 0.5;
				rowT657P2.Line37 = rowT657P2.Line34;
				if (rowT657P2.Line37 > rowT657P2.Line36) rowT657P2.Line37 = rowT657P2.Line36;
				valid1 = true;
			}
			else
				rowT657P2.Line37 = 0;
			
			if (rowT657P1 .IsQ2Null() || !rowT657P1.Q2.StartsWith("N"))
			{
				rowT657P2.Line38 = 375000.0;
				rowT657P2.Line39 = rowT657P3.Lk;
				rowT657P2.Line40 = Sub(rowT657P2.Line38, rowT657P2.Line39);
				rowT657P2.Line41 = row2017.Tot1;
				rowT657P2.Line42 = row2017 .L_E;
				rowT657P2.Line43_1 = rowT657P2.Line41 + rowT657P2.Line42;
				if (rowT657P2.Line43_1 < 0.0) rowT657P2.Line43_1 = 0.0;
				rowT657P2.Line43 = rowT657P2.Line43_1 * 0.5;
				rowT657P2.Line44 = rowT657P2.Line40;
				if (rowT657P2.Line44 > rowT657P2.Line43) rowT657P2.Line44 = rowT657P2.Line43;
				// Later sections carry earlier results. Line45 is Line37. Line54 is Line46, or
				// Line37 when Zero reports Line46 as zero. Line63 falls back from Line55 to Line46
				// to Line37 the same way. Negatives are raised to zero.
				rowT657P2.Line45 = rowT657P2.Line37;
				if (rowT657P2.Line45 < 0.0) rowT657P2.Line45 = 0.0;
				rowT657P2.Line46 = rowT657P2.Line44 + rowT657P2.Line45;
				valid2 = true;
			}
			else
				rowT657P2.Line46 = 0.0;


			if (rowT657P1 .IsQ3Null() || !rowT657P1.Q3.StartsWith("N"))
			{
				rowT657P2.Line47 =  400000.0;
				rowT657P2.Line48 = rowT657P3.Lk;
				rowT657P2.Line48_1 = Sub(rowT657P2.Line47, rowT657P2.Line48);
				rowT657P2.Line50 = row2017.Tot1;
				rowT657P2.Line51 = row2017 .L_E;
				rowT657P2.Line52_1 = rowT657P2.Line50 + rowT657P2.Line51;
				if (rowT657P2.Line52_1 < 0.0) rowT657P2.Line52_1 = 0.0;
				rowT657P2.Line52 = rowT657P2.Line52_1 * 0.5;
				rowT657P2.Line53 = rowT657P2.Line48_1;
				if (rowT657P2.Line53 > rowT657P2.Line52) rowT657P2.Line53 = rowT657P2.Line52;
				rowT657P2.Line54 = rowT657P2.Line46;
				if (Zero(rowT657P2.Line54)) rowT657P2.Line54 = rowT657P2.Line37;
				if (rowT657P2.Line54 < 0.0) rowT657P2.Line54 = 0.0;
				rowT657P2.Line55 = rowT657P2.Line53+  rowT657P2.Line54;
				valid3 = true;
			}
			else
				rowT657P2.Line55 = 0.0;

			if (rowT657P1 .IsQ4Null() || !rowT657P1.Q4.StartsWith("N"))
			{
				rowT657P2.Line56 = 406800.0;
				rowT657P2.Line57 = rowT657P3.Lk;
				rowT657P2.Line58 = Sub(rowT657P2.Line56, rowT657P2.Line57);
				rowT657P2.Line59 = row2017.Tot3;
				rowT657P2.Line60 = row2017 .L_E;
				rowT657P2.Line61_1 = rowT657P2.Line59 + rowT657P2.Line60;
				if (rowT657P2.Line61_1 < 0.0) rowT657P2.Line61_1 = 0.0;
				rowT657P2.Line61 = rowT657P2.Line61_1 * 0.5;
				rowT657P2.Line62 = rowT657P2.Line58;
				if (rowT657P2.Line62 > rowT657P2.Line61) rowT657P2.Line62 = rowT657P2.Line61;
				rowT657P2.Line63 = rowT657P2.Line55;
				if (Zero(rowT657P2.Line63)) rowT657P2.Line63 = rowT657P2.Line46;
				if (Zero(rowT657P2.Line63)) rowT657P2.Line63 = rowT657P2.Line37;
				if (rowT657P2.Line63 < 0.0) rowT657P2.Line63 = 0.0;
				rowT657P2.Line64 = rowT657P2.Line62 + rowT657P2.Line63;
				valid4 = true;
			}
			else
				rowT657P2.Line64 = 0.0;
			
			
			if (rowT657P1 .IsQ5Null () || !rowT657P1.Q5.StartsWith("N"))
			{
				rowT657P2.Line66 = 500000.0;
				rowT657P2.Line67 = rowT657P3.Lk;
				// This section subtracts Line64 along with Lk from its limit, and Line72A is
				// Line69 capped at Line72.
				rowT657P2.Line68 = Sub(rowT657P2.Line66,rowT657P2.Line67 +  rowT657P2.Line64);
				rowT657P2.Line69_1 = row2017.Tot2;
				rowT657P2.Line69 = rowT657P2.Line69_1 * 0.5;
				if (rowT657P2.Line69 < 0.0) rowT657P2.Line69 = 0.0;
				rowT657P2.Line70 = rowT657P2.Line68;
				if (rowT657P2.Line70 > rowT657P2.Line69) rowT657P2.Line70 = rowT657P2.Line69;
				rowT657P2.Line71 = rowT657P2.Line64;
				rowT657P2.Line72 = rowT657P2.Line71 + rowT657P2.Line70;
				rowT657P2.Line72A = rowT657P2.Line69;
				if (rowT657P2.Line72A > rowT657P2.Line72) rowT657P2.Line72A = rowT657P2.Line72;
				valid5 = true;
			}
			else
				rowT657P2.Line72A = 0.0;
			
			rowT657P2.Line73 = 412088.0;
			rowT657P2.Line74 = rowT657P3.Lk;
			// Line75 is this last limit minus Lk and Line72A, and Line79 below is Line78 capped at
			// Line75.
			rowT657P2.Line75 = Sub(rowT657P2.Line73,rowT657P2.Line74 +  rowT657P2.Line72A);
			rowT657P2.Line76_1 = rowuser.Line107;
			rowT657P2.Line76_2 = rowuser.Line110;
			rowT657P2.Line76_3 = rowuser.Line124;
			rowT657P2.Line76_4 = row2017.Tot2;
			rowT657P2.Line76_5 = row2017.L_E ;
			rowT657P2.Line76_6 = rowT657P2.Line76_1 + rowT657P2.Line76_2 + rowT657P2.Line76_3 + rowT657P2.Line76_4 + rowT657P2.Line76_5;
			if (rowT657P2.Line76_6 < 0.0)
				rowT657P2.Line76_6 = 0.0;
			rowT657P2.Line76 = rowT657P2.Line76_6 * 0.5;
			rowT657P2.Line77 = rowuser.Line173;
			rowT657P2.Line78 = rowT657P2.Line76 + rowT657P2.Line77;
			rowT657P2.Line79 = rowT657P2.Line78;
			if (rowT657P2.Line79 > rowT657P2.Line75) rowT657P2.Line79 = rowT657P2.Line75;

			// The start value is below zero, so the first enabled section always replaces it. Each
			// later enabled section replaces it when smaller or when the running value is still
			// negative. With only Line37 of 100 and Line46 of 80 enabled, Line80 is 80; with no
			// section enabled, Line80 stays -0.001.
			double val = -0.001;

			if (valid1)
				val = rowT657P2.Line37;
			
			if (valid2)
			{
				if (val > rowT657P2.Line46 || val < 0.0)
					val = rowT657P2.Line46;
			}

			if (valid3)
			{
				if (val > rowT657P2.Line55 || val < 0.0)
					val = rowT657P2.Line55;
			}

			if (valid4)
			{
				if (val > rowT657P2.Line64 || val < 0.0)
					val = rowT657P2.Line64;
			}

			if (valid5)
			{
				if (val > rowT657P2.Line72A || val < 0.0)
					val = rowT657P2.Line72A;
			}

			rowT657P2.Line80 = val;
			rowT657P2.Line81 = rowT657P2.Line79 + rowT657P2.Line80;
			// The longer path runs only when DblGtEq1 holds for Line14, Line31 and Line81, each
			// against Line75. It adds Line88, the smaller of Line84 and Line87, to Line81 to give
			// Line90.
			if (DblGtEq1(rowT657P1.Line14, rowT657P2.Line75) && DblGtEq1(rowT657P1.Line31, rowT657P2.Line75) && DblGtEq1(rowT657P2.Line81, rowT657P2.Line75))
			{
				rowT657P2.Line82 = 500000.0;
				rowT657P2.Line83 = rowT657P3.Lk;
				rowT657P2.Line84 = Sub(rowT657P2.Line82, rowT657P2.Line83 +  rowT657P2.Line81);
				rowT657P2.Line85_1 = rowuser.Line110;
				rowT657P2.Line85_2 = rowuser.Line124;
				rowT657P2.Line85_3 = row2017.Tot2 ;
				rowT657P2.Line85_4 = rowT657P2.Line85_1 + rowT657P2.Line85_2 + rowT657P2.Line85_3;
				if (rowT657P2.Line85_4 < 0.0) rowT657P2.Line85_4 = 0.0;
				rowT657P2.Line85 = rowT657P2.Line85_4 * 0.5;
				rowT657P2.Line86 = rowuser .Line173;
				rowT657P2.Line87 = rowT657P2.Line85 + rowT657P2.Line86;
				rowT657P2.Line88 = rowT657P2.Line84;
				if (rowT657P2.Line88 > rowT657P2.Line87) rowT657P2.Line88 = rowT657P2.Line87;
				rowT657P2.Line89 = rowT657P2.Line81;
				rowT657P2.Line90 =rowT657P2.Line88 + rowT657P2.Line89;
				
				// Line49 becomes the smallest of Line14, Line31 and Line90 unless Line49_1 is
				// checked. Outside loading, a checked value above that minimum is still lowered to
				// it.
				val = rowT657P1.Line14;
				if (val > rowT657P1.Line31 ) val = rowT657P1.Line31;
				if (val > rowT657P2.Line90) val = rowT657P2.Line90;
				if (!IsChecked(rowT657P2 ,"Line49_1"))
					rowT657P2.Line49 = val;
				if (!engMgr.Loading && rowT657P2.Line49 > val) rowT657P2.Line49 = val;
			}
			else
			{
				
				// This path zeroes the longer path's totals so no old values remain, and bounds
				// Line49 by Line81 instead of Line90.
				rowT657P2.Line87 = rowT657P2.Line85_4 = rowT657P2.Line84 = rowT657P2.Line90 = 0.0;

				val = rowT657P1.Line14;
				if (val > rowT657P1.Line31 ) val = rowT657P1.Line31;
				if (val > rowT657P2.Line81) val = rowT657P2.Line81;
				if (!IsChecked(rowT657P2 ,"Line49_1"))
					rowT657P2.Line49 = val;
				if (!engMgr.Loading && rowT657P2.Line49 > val) rowT657P2.Line49 = val;
			}
			
			// Line49 feeds Line254 of taxable income, and the method returns "UserIncome" here as
			// well.
			userTaxableIncome.Line254 = rowT657P2.Line49;
			return "UserIncome";
			
		}		
	}
}
