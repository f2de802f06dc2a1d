using System;
using System.Data;
using System.Data.Odbc;
using System.Management;
using System.Security.Cryptography;


namespace ZenleRex.TaxEngine
{
	public partial class QuebecTaxProcessor : ProvincialTaxProcessor
	{
		#region "Quebec P428 Methods"
		/// <summary>
		/// Each row total is set before any later line reads it, so moving a step can leave a later
		/// total built on a stale value.
		/// </summary>
		protected override void ProcessP428()
		{
			// With no TP_D row nothing is computed and every dependent row keeps its old values.
			if (TP_D == null) return;
			TP_D.Line350 = DolMultiplyQC(Line350, ProrateFactor);
			SetSPObjects();
			if (_isQcLinked)
			{
				TP_D.Line51 = SP_D.Line275;
				if (Zero(TP_D.Line51)) TP_D.L511 = "Y";
				else TP_D.L511 = "";
				TP_D.Line123 = GetValue(_spDataRep.TP_Q, "Line22");
				if (!engMgr.Loading)
				{
					if (SP_D.Line430 < 0) TP_D.Line431 = -SP_D.Line430;
					else TP_D.Line431 = 0;
				}
				TP_D.Line451_3 = GetValue(_spDataRep.TP_Q, "Line58");
				TP_D.Line477 = SP_D.Line476;
			}
			else if (!IsQcMaried)
			{
				TP_D.Line51 = 0;
				TP_D.Line123 = 0;
			}
			// SetLine95 runs only when the field being edited is T4 Line10.
			if (ProcessingTableName.Equals("T4") && ProcessingColName.Equals("Line10")) SetLine95();
			// 1st row  
			TP_D.Line97 = GetMultiValue(engMgr.DataCache.RL1, "LineH");
			// The base for the contribution comes from FS10 L3, falling back to the T4 Line56
			// total when that is zero. The contribution is capped at Line97Max, and any RL1 box H
			// amount above it goes to Line457; for example, Line97 500 against a computed 450
			// gives 50.
			double theAmount = GetValue(engMgr.DataCache.FS10, "L3");
			if (Zero(theAmount)) theAmount = GetMultiValue(engMgr.DataCache.T4, "Line56");
			double qpIPContrib = DolMultiplyQC(theAmount, QPPReqContrib);
			if (qpIPContrib > Line97Max) qpIPContrib = Line97Max;
			if (DblGreater(TP_D.Line97, qpIPContrib)) TP_D.Line457 = Sub(TP_D.Line97, qpIPContrib); else TP_D.Line457 = 0;
			TP_D.Line96 = GetMultiValue(engMgr.DataCache.T4, "Line16");
			TP_D.Line98 = GetMultiValue(engMgr.DataCache.T4, "Line17");
			TP_D.Line98_1 = 0;
			TP_D.Line96_1 = 0;
			// For each T4 row an amount is chosen and added to Line96_1 or Line98_1; it goes to
			// Line98_1 only when the T4 province is QC and box 16 is zero.
			DataRowCollection Ddrs = GetRows("T4");
			bool hasNoRL1 = false;
			for (int i = 0; i < Ddrs.Count; i++)
			{
				DataRow dr = default(DataRow);
				// A row that can't be fetched is skipped rather than stopping the whole
				// computation.
				try
				{
					dr = Ddrs[i];
				}
				catch (Exception)
				{
					continue;
				}
				double rl1LineA = 0;

				TaxDataRep.T4Row td = dr as TaxDataRep.T4Row;
				bool ProvIsQC = !td.IsLine10Null() && ProvicialSymbol(td.Line10).Equals("QC");
				if (ProvIsQC)
				{
					try
					{
						// The RL1 row is matched to the T4 row by index. Any failure here leaves
						// the amount at 0, so the T4 Line26 fallback applies.
						rl1LineA = (engMgr.DataCache.RL1.Rows[i] as TaxDataRep.RL1Row).LineG;
					}
					catch (Exception)
					{
					}
				}

				if (Zero(rl1LineA)) rl1LineA = td.Line26;
				// hasNoRL1 turns true once any row has a nonzero amount from RL1 box G or T4
				// Line26, and it stays true for the rest of the loop.
				if (!hasNoRL1) hasNoRL1 = Nzero(rl1LineA);
				// The Line14 plus Line81 fallback is used only for users aged 18 or over whose row
				// does not have Line28_1 checked. A checked Line28_1 then forces the row to zero
				// whatever was found.
				if (Zero(rl1LineA) && !IsChecked(dr, "Line28_1") && UserAge() >= 18)
				{
					rl1LineA = td.Line14;
					rl1LineA += td.Line81; // qc
				}
				if (IsChecked(dr, "Line28_1")) rl1LineA = 0;

				if (rl1LineA > VAL_L445_16Max) rl1LineA = VAL_L445_16Max; //maximum total
				double dBox16 = td.Line16;
				if (!ProvIsQC || Nzero(dBox16)) TP_D.Line96_1 += rl1LineA;
				else TP_D.Line98_1 += rl1LineA;
			}			
			// When no row had a box G or Line26 amount and both sums together are under 3500, both
			// are cleared; for example, 2000 plus 1000 gives 3000, so both become 0.
			if (!hasNoRL1 && TP_D.Line98_1 + TP_D.Line96_1 < 3500) { TP_D.Line98_1 = 0; TP_D.Line96_1 = 0; }
			// 2nd row
			TP_D.Line100 = GetMultiValue(engMgr.DataCache.RL1, "LineM");
			DataRowCollection dt4 = engMgr.DataCache.T4.Rows;
			DataRowCollection rl1 = engMgr.DataCache.RL1.Rows;
			TaxQCDataRep.QC_NETFILERow qcNetfile = _qcDataRep.QC_NETFILE.Rows[0] as TaxQCDataRep.QC_NETFILERow;
			// RL1 and T4 rows are paired by index up to the shorter count. LineG1 takes box G when
			// it is nonzero; otherwise it takes box A when Line28_1 is unchecked and A exceeds
			// VAL_L445_6; otherwise it is 0. L981E becomes "Yes" only in that last branch when
			// Line28_1 is checked and A differs from J, so the last slip's outcome decides the
			// flag.
			for (int i = 0; i < dt4.Count && i < rl1.Count; i++)
			{
				TaxDataRep.RL1Row dt = engMgr.DataCache.RL1.Rows[i] as TaxDataRep.RL1Row;
				DataRow ss = dt4[i];
				if (!dt.IsLineGNull() && Nzero(dt.LineG))
				{
					dt.LineG1 = dt.LineG;
					qcNetfile.L981E = "";
				}
				else if (!IsChecked(ss, "Line28_1") && dt.LineA > VAL_L445_6) // --- L445 = 6 VAL_L445_6
				{
					dt.LineG1 = dt.LineA;
					qcNetfile.L981E = "";
				}
				else
				{
					if (IsChecked(ss, "Line28_1") && !DblEqual(dt.LineA, dt.LineJ)) qcNetfile.L981E = "Yes";
					dt.LineG1 = 0;
				}
			}
			TP_D.Line100 = GetMultiValue(engMgr.DataCache.RL1, "LineM");
			// 3nd row
			TP_D.Line101_1 = T4Line14 + GetMultiValue(engMgr.DataCache.RL1, "LineA") + GetMultiValue(engMgr.DataCache.RL1, "LineR1"); // WC    
			TP_D.Line101_1 += Sub(GetMultiValue(_qcDataRep.RL25, "LineD"), GetMultiValue(_qcDataRep.RL25, "LineD2"));
			double dPart2 = GetValue(engMgr.DataCache.UserT1Line104, "Foreign");
			// Line94 is set to "Yes" when the UserT1Line104 foreign amount is nonzero; this method
			// never clears it.
			if (Nzero(dPart2)) TP_D.Line94 = "Yes";
			double ctct = GetValue(_qcDataRep.QC_NETFILE, "Line101_3");
			TP_D.Line101 = TP_D.Line101_1 + TP_D.Line101_2 + dPart2 + ctct;
			// 4th row
			TP_D.Line102_1 = L102;
			TP_D.Line102 = TP_D.Line102_1 + TP_D.Line102_2 + ctct;
			// 5th row
			TP_D.Line105 = Line105Amount;
			double L275RowValue = TP_D.Line105;
			// 6th row
			TP_D.Line107 = LINE107;
			// 7th row
			TP_D.Line110 = GetMultiValue(_qcDataRep.RL6, "LineA");
			// 8th row
			TP_D.Line111 = Sub(GetMultiValue(engMgr.DataCache.UserT4E, "Line14"), GetMultiValue(engMgr.DataCache.UserT4E, "Line36"));
			// 9th row
			TP_D.Line114 = GetMultiValue(engMgr.DataCache.UserT4AOAS, "Line18");
			// 10th row
			TP_D.Line119 = GetMultiValue(_qcDataRep.RL2, "LineC1");
			// 11th row
			TP_D.Line122 = GetMultiValue(_qcDataRep.RL2, "LineA");
			TP_D.Line122 += GetMultiValue(_qcDataRep.RL2, "LineB1");
			TP_D.Line122 += GetMultiValue(_qcDataRep.RL2, "LineB2");
			TP_D.Line122 += GetMultiValue(_qcDataRep.RL2, "LineK1");
			TP_D.Line122 += GetMultiValue(_qcDataRep.RL3, "LineJ");
			TP_D.Line122 += GetMultiValue(_qcDataRep.RL16, "LineD");
			TP_D.Line122 += GetValue(engMgr.DataCache.UserT1Line115, "Line05");
			TP_D.Line122 += GetValue(engMgr.DataCache.UserT1Line115, "Line05_1");
			TP_D.Line122 += GetValue(engMgr.DataCache.UserT1Line115, "Line06");
			TP_D.Line122 += GetValue(engMgr.DataCache.UserT1Line115, "Line07");
			if (engMgr.IsDeceased) TP_D.Line122 += GetMultiValue(_qcDataRep.RL2, "LineE");
			// 12th row
			TP_D.Line166 = System.Math.Round(GetMultiValue(_qcDataRep.RL3, "LineA1") + GetMultiValue(_qcDataRep.RL16, "LineC1") +
					GetMultiValue(_qcDataRep.RL25, "LineA1") + GetMultiValue("T5013", "Line52") / dividDeterm + TP_D.Line128_1, 2, MidpointRounding.AwayFromZero);
			// Each T5013 amount is divided by its own factor before it joins the RL3, RL16 and
			// RL25 amounts, and the sum is rounded to cents away from zero.
			TP_D.Line167 = System.Math.Round(GetMultiValue(_qcDataRep.RL3, "LineA2") + GetMultiValue(_qcDataRep.RL16, "LineC2") +
					GetMultiValue(_qcDataRep.RL25, "LineA2") + GetMultiValue("T5013", "Line51") / dividOrdin + TP_D.Line128_2, 2, MidpointRounding.AwayFromZero);
			// ---
			double value1 = GetMultiValue(_qcDataRep.RL3, "LineA1") + GetMultiValue(_qcDataRep.RL25, "LineA1") + TP_D.Line128_1;
			double value2 = GetMultiValue(_qcDataRep.RL3, "LineA2") + GetMultiValue(_qcDataRep.RL25, "LineA2") + TP_D.Line128_2;
			// Each sum is rounded to cents before it is multiplied by its factor, and the total is
			// rounded again. For example, value1 of 100.005 becomes 100.01 before it is multiplied
			// by dividDeterm.
			double value3 = System.Math.Round(value1,2,MidpointRounding.AwayFromZero) * dividDeterm + System.Math.Round(value2,2,MidpointRounding.AwayFromZero) * dividOrdin;   // Round determ and ordin before sum them


			value3 = System.Math.Round(value3,2,MidpointRounding.AwayFromZero);

			TP_D.Line128 = value3 + GetMultiValue(_qcDataRep.RL16, "LineI") + GetMultiValue("T5013", "Line52") + GetMultiValue("T5013", "Line51");
			
			// 13th row
			TP_D.Line130_1 = GetMultiValue(_qcDataRep.RL3, "LineD");
			TP_D.Line130_1 += GetMultiValue(_qcDataRep.RL3, "LineE");
			TP_D.Line130_1 += GetMultiValue(_qcDataRep.RL3, "LineF");
			TP_D.Line130_1 += GetMultiValue(_qcDataRep.RL3, "LineH");
			TP_D.Line130_1 += GetMultiValue(_qcDataRep.RL16, "LineF");
			TP_D.Line130_1 += GetMultiValue(_qcDataRep.RL16, "LineG1");
			TP_D.Line130_1 += GetMultiValue(_qcDataRep.RL1O, "LineRO");
			TP_D.Line130_1 += GetT5008Amount();
			TaxDataRep.UserSchedule4Row dr4 = (engMgr.DataCache.UserSchedule4.Rows[rowId] as TaxDataRep.UserSchedule4Row);
			TP_D.Line130_3 = dr4.Line121_2;
			TP_D.Line130_3 += dr4.Line121_3;
			TP_D.Line130_3 += dr4.Line121_4;
			TP_D.Line130_3 += dr4.Line121_5;
			TP_D.Line130 = TP_D.Line130_1 + TP_D.Line130_2 + TP_D.Line130_3;
			// 16th - 17th row
			ProcessSG();
			// ProcessWC142 runs after ProcessSG. Line142 then takes TP_GR.L142_5 only when it is
			// positive, and 0 otherwise.
			ProcessWC142();
			if (TP_GR.L142_5 > 0) TP_D.Line142 = TP_GR.L142_5;
			else TP_D.Line142 = 0;
			// 18th row
			TP_D.Line147 = GetMultiValue(_qcDataRep.RL5, "LineA") + GetMultiValue(_qcDataRep.RL5, "LineB");
			// 19th-21st row
			TP_D.Line289T = TP_D.Line289 + TP_D.Line289_1;
			TP_D.Line148 = LINE148;
			// 22th row - 23th row			
			TaxQCDataRep.TP_D207Row td207 = (_qcDataRep.TP_D207.Rows[0] as TaxQCDataRep.TP_D207Row);
			TaxQCDataRep.TP_D154Row td154 = _qcDataRep.TP_D154.Rows[0] as TaxQCDataRep.TP_D154Row;
			td207.Line6_2 = 0;
			Compute275(L275RowValue);
			ProcessTP75_2();
			Compute275(L275RowValue);
			// 25th row
			double line117_1 = userIncome.Line117_1;

			if (IsMariedNo5522 && !DblEqual(TP_D.Line275, TP_D.Line51))
			{
				if (TP_D.Line275 > TP_D.Line51) line117_1 = 0;
				else if (Zero(line117_1)) line117_1 = userInfo.SpouceUCCB;
			}
			// Line278 adds the RL1 box CC total from _QcdtRL1_O to the line117_1 amount.
			TP_D.Line278 = line117_1 + GetMultiValue(_QcdtRL1_O, "LineCC");
			// 26th row
			TP_D.Line276 = Line276;
			// 27th row
			TP_D.Line279 = TP_D.Line275 + TP_D.Line276 + TP_D.Line278;
			// 36th-44th row
			ProcessTP965_32();
			TP_D.Line287 = TP_D.Line287_1 + TP_D.Line287_2 + TP_D.Line287_3;
			// Line286 is 1 when only 287_1 is nonzero, 3 or 4 when 287_2 or 287_3 is the first
			// nonzero, 80 when more than one is nonzero, and 0 when none is. For example, 287_2 of
			// 50 and 287_3 of 20 give 3, then 80.
			int Val286 = Nzero(TP_D.Line287_1) ? 1 : 0;
			if (Nzero(TP_D.Line287_2)) Val286 = Val286 == 0 ? 3 : 80;
			if (Nzero(TP_D.Line287_3)) Val286 = Val286 == 0 ? 4 : 80;
			TP_D.Line286 = Val286;
			ProcessTP726_7();
			// --
			TP_D.Line295_2 = GetValue(_qcDataRep.TP_D154, "Line1");
			TP_D.Line295_4 = GetValue(engMgr.DataCache.T1206, "L6836");
			TP_D.Line295 = TP_D.Line295_1 + TP_D.Line295_2 + TP_D.Line295_3 + TP_D.Line295_4 + TP_D.Line295_5;
			// Reading Line297 also fills the TP_D297 row and sets Line296.
			TP_D.Line297 = Line297;
			TP_D.Line298 = TP_D.Line287 + TP_D.Line289T + TP_D.Line290 + TP_D.Line292 + TP_D.Line293 + TP_D.Line295 + TP_D.Line297;
			TP_D.Line299 = Sub(TP_D.Line279, TP_D.Line298);
			// ---
			// 46th - 50th row		
			ProcessSS();
			// 51th row
			TP_D.Line358 = GetMultiValue(_qcDataRep.RL5, "LineM") + ProcessTP752_0_0_6();
			if (DblGreater(TP_D.Line358, VAL_Line358Max)) TP_D.Line358 = VAL_Line358Max;
			TP_D.Line359 = Sub(TP_D.Line350, TP_D.Line358);
			// 53th-56th row		
			ProcessSA();
			// After this, Line376 is 0 unless federal Line316 is checked. It is prorated L376Base
			// when L376_1 is unchecked, or when L376_1 is checked but the entry exceeds L376Base;
			// otherwise the user's entry stays.
			TP_D.Line367 = TP_D.L367_22 + TP_D.L367_29 + TP_D.L367_56;
			// 57th row
			if (!IsChecked(engMgr.DataCache.UserFedWorkSheet, "Line316"))
				TP_D.Line376 = 0;
			else if (!IsChecked(TP_D, "L376_1")) TP_D.Line376 = DolMultiplyQC(L376Base, ProrateFactor);
			else if (TP_D.Line376 > L376Base) TP_D.Line376 = DolMultiplyQC(L376Base, ProrateFactor);
			// 59th-60th row
			ProcessWC401();
			// 61th row-62th row
			ProcessST();
			ProcessSM();
			// 64th row
			TP_D.Line388 = TP_D.Line359 + TP_D.Line361 + TP_D.Line367 + TP_D.Line376 + TP_D.Line378 + TP_D.Line381 + TP_D.Line385;
			TP_D.Line389 = DolMultiplyQC(TP_D.Line388, 0.2);
			ProcessSV();
			// Line390 is capped at L390Max after ProcessSV sets it.
			if (TP_D.Line390 > L390Max) TP_D.Line390 = L390Max;
			// 65th row
			TP_D.Line3901 = "";
			// The Line3901 code is cleared, then set to "01" when federal Line362 is positive, or
			// else "02" when federal Line395 is positive. Line390 is copied into the matching
			// qcNetfile field, and the other field is left unchanged.
			if (Nzero(TP_D.Line390))
			{
				if (userFederalTax.Line362 > 0)
				{
					TP_D.Line3901 = "01";
					qcNetfile.L390_2 = TP_D.Line390;
				}
				else if (userFederalTax.Line395 > 0)
				{
					TP_D.Line3901 = "02";
					qcNetfile.L390_3 = TP_D.Line390;
				}
			}
			ProcessWC391();
			// 66th row
			TP_D.Line397_1 = Sub(userNetIncome.Line212 + userNetIncome.Line212_2, TP_D.L397_1);
			TP_D.Line397 = DolMultiplyQC(TP_D.Line397_1, 0.1);
			ProcessTP776_1_ND();

			// 67th row
			TP_D.Line399 = TP_D.Line389 + TP_D.Line390 + TP_D.Line391 + TP_D.Line392 + TP_D.Line395 + TP_D.Line397 + TP_D.Line398 + TP_D.Line398_1;
			// 68th row-69th row
			TP_D.Line406 = TP_D.Line399;
			TP_D.Line413 = Sub(TP_D.Line401, TP_D.Line406);
			ProcessSE_A();
			ProcessWC414();
			TP_D.Line415 = System.Math.Round(TP_D.Line166, 2, MidpointRounding.AwayFromZero) * L166CreditPerc + System.Math.Round(TP_D.Line167, 2, MidpointRounding.AwayFromZero) * L167CreditPerc;
			TP_D.Line415 = System.Math.Round(TP_D.Line415, 2,MidpointRounding.AwayFromZero);
			TP_D.Line422 = GetMultiValue(_qcDataRep.RL26, "LineB");
			ProcessLine424();
			// 71th row
			TP_D.Line425 = TP_D.Line414 + TP_D.Line415 + TP_D.Line422 + TP_D.Line424;
			TP_D.Line430 = TP_D.Line413 - TP_D.Line425;
			if (_isQcLinked && TP_D.Line430 < 0) TP_D.Line431 = 0;
			else if (!IsQcMaried) TP_D.Line431 = 0;
			ProcessSE_B();
			ProcessSI();
			if (!TP_D.IsLine437Null() && TP_D.Line437.Length > 0 && !IsChecked(TP_D, "Line438_1")) TP_D.Line438 = Line438; else TP_D.Line438 = 0;
			TP_D.Line439 = GetValue("TP_R", "Line24") + GetValue("TP_R", "Line44");
			TP_D.Line441 = GetMultiValue(_qcDataRep.RL19, "LineA");
			TP_D.Line441 += GetMultiValue(_qcDataRep.RL19, "LineB");
			TP_D.Line441 += GetMultiValue(_qcDataRep.RL19, "LineC");
			TP_D.Line441 += GetMultiValue(_qcDataRep.RL19, "LineD");
			TP_D.Line441 += GetMultiValue(_qcDataRep.RL19, "LineG");
			TP_D.Line443 = TP_D.Line443_1 + TP_D.Line443_2 + TP_D.Line443_3 + TP_D.Line443_4 + TP_D.Line443_5 + TP_D.Line443_6;
			TP_D.Line442 = TP_DLine442;
			TP_D.Line445 = 0;
			if (TP_D.Line98 < Line98Max)
			{
				if (RequireLE35)
				{
					TaxQCDataRep.LE35Row le35 = (_qcDataRep.LE35.Rows[0] as TaxQCDataRep.LE35Row);
					TP_D.Line445 = le35.Line63;
				}
				else TP_D.Line445 = TP_GR.L445_21;
			}
			ProcessSF();
			ProcessSK();
			// Line447 is read from TP_K after ProcessSK has filled it.
			TP_D.Line447 = TP_K.Line98;
			ProcessWC448();
			TP_D.Line450 = TP_D.Line432 + TP_D.Line434 + TP_D.Line438 + TP_D.Line439 + TP_D.Line441 + TP_D.Line443 + TP_D.Line445 + TP_D.Line446 + TP_D.Line448 + TP_D.Line447;
			double line23 = GetMultiValue(engMgr.DataCache.UserT4E, "Line23");
			double conge = GetMultiValue(_qcDataRep.RL6, "LineG");
			if (DblEqual(line23, conge)) line23 = 0;
			TP_D.Line451 = GetMultiValue(engMgr.DataCache.RL1, "LineE");
			TP_D.Line451 += GetMultiValue(_qcDataRep.RL2, "LineJ");
			TP_D.Line451 += conge;
			TP_D.Line451 += GetMultiValue(_qcDataRep.RL25, "LineI");
			TP_D.Line451 += line23;
			TP_D.Line451 += GetMultiValue(engMgr.DataCache.UserT4AOAS, "Line23");
			
			TP_D.Line451_2 = Sub(TP_D.Line451, TP_D.Line451_1);

			// ProcessLE35 runs only when both Netfile L5549 and L5548 are nonzero.
			if (Nzero(Netfile.L5549) && Nzero(Netfile.L5548)) ProcessLE35();

			TP_D.Line454 = userTaxResult.Line438;
			ProcessSC();
			ProcessSP();
			TP_D.Line456 = TP_P.Line90;
			ProcessSJ();
			ProcessVD358();
			TP_D.Line462 = LINE462;
			ProcessTP1029_BF();
			TP_D.Line465 = TP_D.Line451_2 + TP_D.Line451_3 + TP_D.Line452 + TP_D.Line453 + TP_D.Line454 + TP_D.Line455 + TP_D.Line456 + TP_D.Line457 + TP_D.Line458 + TP_D.Line459 + TP_D.Line460 + TP_D.Line462;
			ProcessWC466();
			TP_D.Line468 = TP_D.Line465 + TP_D.Line466;
			TP_D.Line470 = TP_D.Line450 - TP_D.Line468;
			if (!engMgr.Loading)
			{
				if (TP_D.Line470 < 0)
				{
					TP_D.Line475 = 0;
					TP_D.Line479 = 0;
					TP_D.Line477 = 0;
					TP_D.Line481 = 0;
					TP_D.Line474 = -TP_D.Line470;
					if (TP_D.Line476 > TP_D.Line474) TP_D.Line476 = TP_D.Line474;
					TP_D.Line478 = Sub(TP_D.Line474, TP_D.Line476);
					if (IsChecked(TP_D, "Line480_1") && TP_D.Line478 <= 3000 && Zero(TP_D.Line476)) TP_D.Line480 = TP_D.Line478;
					else TP_D.Line480 = 0;
				}
				else
				{
					TP_D.Line474 = 0;
					TP_D.Line478 = 0;
					TP_D.Line480 = 0;

					TP_D.Line474 = TP_D.Line478 = 0;
					TP_D.Line475 = TP_D.Line470;

					if (TP_D.Line477 > TP_D.Line475) TP_D.Line477 = TP_D.Line475;
					TP_D.Line479 = Sub(TP_D.Line475, TP_D.Line477);
				}
			}
		}
		#endregion
		
		#region privates

		/// <summary>
		/// Sums RL1 box A over slips whose box B is zero and whose A equals J+K+L+P+V+W. For
		/// example, A 500 with J 300 and K 200 adds 500.
		/// </summary>
		double L102
		{
			get
			{
				double total102 = 0;
				foreach (TaxDataRep.RL1Row row in engMgr.DataCache.RL1.Rows)
				{
					if (ZeroDol(row.LineB) && DblEqual(row.LineA, row.LineJ + row.LineK + row.LineL + row.LineP + row.LineV + row.LineW)) total102 += row.LineA;
				}
				return total102;
			}
		}

		private void Compute275(double line105)
		{
			TaxQCDataRep.QC_NETFILERow qcNetfile = _qcDataRep.QC_NETFILE.Rows[0] as TaxQCDataRep.QC_NETFILERow;
			// 38th row
			TP_D.Line154 = LINE154;
			// 39th row
			ProcessSL();
			TP_D.Line164 = GetValue("TP_L", "Line34");
			// The line105 parameter is summed here instead of TP_D.Line105.
			TP_D.Line199 = TP_D.Line101 + line105 + TP_D.Line107 + TP_D.Line110 + TP_D.Line111 + TP_D.Line114 +
				TP_D.Line119 + TP_D.Line122 + TP_D.Line123 + TP_D.Line128 + TP_D.Line130 + TP_D.Line136 +
				TP_D.Line139 + TP_D.Line142 + TP_D.Line147 + TP_D.Line148 + TP_D.Line154 + TP_D.Line164;
			// 41th-42th row
			TP_D.Line201 = LINE201;
			TP_D.Line205_1 = GetMultiValue(engMgr.DataCache.RL1, "LineD");
			TP_D.Line205 = TP_D.Line205_1 + TP_D.Line205_2;
			// 44th-45th row
			TP_D.Line207 = LINE207;
			TP_D.Line214 = GetValue(engMgr.DataCache.UserSchedule7, "Line10");
			// 47th-48th row
			TP_D.Line212 = GetValue(engMgr.DataCache.UserSchedule7, "Line6") + GetValue(engMgr.DataCache.UserSchedule7, "Line7");
			ProcessWC225();
			// Line225 is read from TP_GR only after ProcessWC225 has filled it.
			TP_D.Line225 = TP_GR.L225_5;
			// 49th-52th row
			TP_D.Line231_1 = GetMultiValue(_qcDataRep.RL15, "Line15");
			TP_D.Line231 = TP_D.Line231_1 + TP_D.Line231_2 + TP_D.Line231_3;
			ProcessTP232_1();
			// Line236 is always set to zero here.
			TP_D.Line236 = 0;
			// 57th row
			ComputeL275(qcNetfile);			
			ProcessTP350_1();
			ComputeL275(qcNetfile);
		}

		private void ComputeL275(TaxQCDataRep.QC_NETFILERow QC_NETFILE)
		{
			TP_D.Line241_1 = userNetIncome.Line224;
			// QC_NETFILE Line241_3 is taken off the sum of 241_1 and 241_2.
			TP_D.Line241 = Sub(TP_D.Line241_1 + TP_D.Line241_2, QC_NETFILE.Line241_3);
			ProcessSR();
			ProcessWC445();
			// 61th
			if (!RequireLE35) TP_D.Line248 = GetValue("TP_R", "Line26") + TP_GR.L445_37;
			else
			{
				TaxQCDataRep.LE35Row le35 = (_qcDataRep.LE35.Rows[0] as TaxQCDataRep.LE35Row);
				TP_D.Line248 = GetValue("TP_R", "Line26") + le35.Line64;
			}
			
			ProcessSQ();

			// --
			// 62th row
			TP_D.Line246 = TP_D246;

			// 63th row
			TP_D.Line250 = TP_D250;
			ProcessSN();
			TP_D.Line254 = TP_D.Line201 + TP_D.Line205 + TP_D.Line207 + TP_D.Line214 + TP_D.Line225 + TP_D.Line228 + TP_D.Line231 + TP_D.Line234 + TP_D.Line236 + TP_D.Line241 + TP_D.Line245 + TP_D.Line246 + TP_D.Line248 + TP_D.Line250 + TP_D.Line252;
			TP_D.Line256 = Sub(TP_D.Line199, TP_D.Line254);
			TP_D.Line275 = TP_D.Line256 + TP_D.Line260;
		}

		double Line297
		{
			get
			{
				TaxQCDataRep.TP_D297Row td297 = _qcDataRep.TP_D297.Rows[0] as TaxQCDataRep.TP_D297Row;
				td297.Line1 = userTaxableIncome.Line248;				
				
				td297.Line2_1 = DolMultiplyQC(userTaxableIncome.Line249, 0.5);
				td297.Line2 = td297.Line2_1 + td297.Line2_2 + td297.Line2_3 + td297.Line2_4;
				ProcessWC297();
				td297.Line12 = userTaxableIncome.Line256_2 + userTaxableIncome.Line256_5 + userTaxableIncome.Line256_7;
				td297.Line16 = TP_GR.L297_7;
				double total297 = td297.Line1 + td297.Line2 + td297.Line3 + td297.Line4 + td297.Line5 + td297.Line6 + td297.Line7 + td297.Line8 + td297.Line9;
				total297 += td297.Line12 + td297.Line13 + td297.Line14;
				total297 += td297.Line16 + td297.Line17;
				total297 += td297.Line19 + td297.Line20 + td297.Line21 + td297.Line22 + td297.Line23 + td297.Line24 + td297.Line25 + td297.Other;
				int val296 = 0;
				if (Nzero(td297.Line1)) val296 = 1;
				if (Nzero(td297.Line2)) val296 = val296 == 0 ? 2 : 88;
				if (Nzero(td297.Line3)) val296 = val296 == 0 ? 3 : 88;
				if (Nzero(td297.Line4)) val296 = val296 == 0 ? 4 : 88;
				if (Nzero(td297.Line5)) val296 = val296 == 0 ? 5 : 88;
				if (Nzero(td297.Line6)) val296 = val296 == 0 ? 6 : 88;
				if (Nzero(td297.Line7)) val296 = val296 == 0 ? 7 : 88;
				if (Nzero(td297.Line8)) val296 = val296 == 0 ? 8 : 88;
				if (Nzero(td297.Line9)) val296 = val296 == 0 ? 9 : 88;
				if (Nzero(td297.Line12)) val296 = val296 == 0 ? 12 : 88;
				if (Nzero(td297.Line13)) val296 = val296 == 0 ? 13 : 88;
				if (Nzero(td297.Line14)) val296 = val296 == 0 ? 14 : 88;
				if (Nzero(td297.Line16)) val296 = val296 == 0 ? 16 : 88;
				if (Nzero(td297.Line17)) val296 = val296 == 0 ? 17 : 88;
				if (Nzero(td297.Line19)) val296 = val296 == 0 ? 19 : 88;
				if (Nzero(td297.Line20)) val296 = val296 == 0 ? 20 : 88;
				if (Nzero(td297.Line21)) val296 = val296 == 0 ? 21 : 88;
				if (Nzero(td297.Line22)) val296 = val296 == 0 ? 22 : 88;
				if (Nzero(td297.Line23)) val296 = val296 == 0 ? 23 : 88;
				if (Nzero(td297.Line24)) val296 = val296 == 0 ? 24 : 88;
				if (Nzero(td297.Line25)) val296 = val296 == 0 ? 25 : 88;
				if (Nzero(td297.Other)) val296 = 88;
				TP_D.Line296 = val296;
				return total297;
			}
		}

		/// <summary>
		/// Returns the number of the only nonzero field tested, 77 when more than one is nonzero,
		/// and 0 when none is. For example, L05 alone gives 5, and L05 with L09 gives 77.
		/// </summary>
		int L249Code(TaxQCDataRep.TP_D250Row L250)
		{
			int val249 = 0;
			if (Nzero(L250.L03)) val249 = 3;
			if (Nzero(L250.L04)) val249 = val249 == 0 ? 4 : 77;
			if (Nzero(L250.L05)) val249 = val249 == 0 ? 5 : 77;
			if (Nzero(L250.L06)) val249 = val249 == 0 ? 6 : 77;
			if (Nzero(L250.L07)) val249 = val249 == 0 ? 7 : 77;
			if (Nzero(L250.L08)) val249 = val249 == 0 ? 8 : 77;
			if (Nzero(L250.L09)) val249 = val249 == 0 ? 9 : 77;
			if (Nzero(L250.L11)) val249 = val249 == 0 ? 11 : 77;
			if (Nzero(L250.L12)) val249 = val249 == 0 ? 12 : 77;
			if (Nzero(L250.L14)) val249 = val249 == 0 ? 14 : 77;
			if (Nzero(L250.L15)) val249 = val249 == 0 ? 15 : 77;
			if (Nzero(L250.L16)) val249 = val249 == 0 ? 17 : 77;
			return val249;
		}

		/// <summary>
		/// Fills L011, L012 and L0113 from slips. RL6 box D is taken out of T4E Line30 in L0111 and
		/// placed on its own in L0114. The result sums all sixteen fields, including ones entered
		/// by the user.
		/// </summary>
		double TP_D246
		{
			get
			{
				TaxQCDataRep.TP_D246Row td246 = _qcDataRep.TP_D246.Rows[0] as TaxQCDataRep.TP_D246Row;
				td246.L011 = GetMultiValue(engMgr.DataCache.UserT4AOAS, "Line20");
				td246.L012 = GetMultiValue(_qcDataRep.RL5, "LineH");
				double membership = GetMultiValue(_qcDataRep.RL6, "LineD");
				td246.L0111 = Sub(GetMultiValue(engMgr.DataCache.UserT4E, "Line30"), membership);
				td246.L0113 = GetMultiValue(_qcDataRep.RL5, "LineP");
				td246.L0114 = membership;
				return td246.L011 + td246.L012 + td246.L013 + td246.L014 + td246.L015 + td246.L016 + td246.L017 + td246.L018 + td246.L019 + td246.L0110 + td246.L0111 + td246.L0112 + td246.L0113 + td246.L0114 + td246.L0115 + td246.L0116;
			}
		}

		/// <summary>
		/// Fills L03 to L06 and L10, totals L08 and L16 from their parts, sets Line249 and returns
		/// the sum of the listed fields; L10 counts only through L16.
		/// </summary>
		double TP_D250
		{
			get
			{
				TaxQCDataRep.TP_D250Row L250 = _qcDataRep.TP_D250.Rows[0] as TaxQCDataRep.TP_D250Row;
				L250.L03 = userNetIncome.Line235;
				L250.L04 = GetValue("UserSchedule7", "Line11");
				L250.L05 = GetMultiValue(_qcDataRep.RL2, "LineI");
				L250.L06 = userNetIncome.Line232_10;
				// ---
				L250.L08 = L250.L081 + L250.L082 + L250.L083 + L250.L084;
				L250.L10 = GetMultiValue(_qcDataRep.RL20, "LineB");
				L250.L16 = L250.L161 + L250.L162 + L250.L10;
				// L12_1 copies L12 unless L12_O is checked, and it is never allowed above L12.
				if (!IsChecked(L250, "L12_O")) L250.L12_1 = L250.L12;
				if (L250.L12_1 > L250.L12) L250.L12_1 = L250.L12;
				// Line249 is set from the final field values just before the total is returned.
				TP_D.Line249 = L249Code(L250);
				return L250.L03 + L250.L04 + L250.L05 + L250.L06 + L250.L07 + L250.L08 + L250.L09 + L250.L11 + L250.L12 + L250.L14 + L250.L15 + L250.L16;
			}
		}
		#endregion
	}
}
