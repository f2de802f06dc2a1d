/*
 * Computes and files a farm income statement held in three cached form rows (T1163P1, T1163P2,
 * T1163P3) plus a linked T1175 schedule. ProcessForm pads the fiscal-period dates and totals the
 * income and expense lines. It then runs ProcessCCA to fill the six class rows of T1175P1 and
 * carry their results into the expense page, prorates net income through HandleFiscalYearChange,
 * and writes gross income to the shared userIncome record. NetfileErrors validates the entered
 * data. GenerateNetfileSFD and GenerateXMLNetfileSFD each rerun ProcessForm with notifications
 * suppressed, then emit the data as delimited text segments or as an XML object; all three walk
 * the static NetTable. ClearForm blanks every column except SIN in the three tables.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.IO;

using ZenleRex.TaxEngine.CRAXML;

namespace ZenleRex.TaxEngine
{
	/// <summary>
	/// Each instance works on one filing row, the inherited rowId. The same index is used into
	/// T1163P1, T1163P2, T1163P3, T1175P1 and T1175P2, so every one of these tables must hold a row
	/// at that index for the values to line up.
	/// </summary>
	public class TaxFormT1163Processor :T5013ProcessorBase
	{

		/// <summary>
		/// Typed rows are looked up once in the constructor and reused by every member. An as-cast
		/// yields null when the row is of another type, and ProcessForm returns at once if any of
		/// the three is null.
		/// </summary>
		private TaxDataRep.T1163P1Row row1;
		private TaxDataRep.T1163P2Row row2;
		private TaxDataRep.T1163P3Row row3;

		public TaxFormT1163Processor(TaxEngineManager currentEngineMgr) : base(currentEngineMgr)
		{
			row1 = engMgr.DataCache.T1163P1.Rows[rowId] as TaxDataRep.T1163P1Row;
			row2 = engMgr.DataCache.T1163P2.Rows[rowId] as TaxDataRep.T1163P2Row;
			row3 = engMgr.DataCache.T1163P3.Rows[rowId] as TaxDataRep.T1163P3Row;
            // This runs on every construction, so any value held in C21 of the third page is
            // replaced. NetTable pairs C21 with amount C31 on that page, so this value is reported
            // as the code for C31 in both filing outputs.
            row3.C21 = 575;			
		}
		
		/// <summary>
		/// Maps a class number to the percent rate written into E8 by ProcessCCA. For example,
		/// class 8 returns 20, class 43.2 returns 50, and class 19, which is not listed, returns 0.
		/// </summary>
		double percentForClass(double classNumber)
		{
			// The fractional classes are tested before the switch because the int cast truncates
			// them. Without this test, 43.2 would become 43 and return 30 instead of 50.
			if(DblEqual(classNumber, 10.1) || DblEqual(classNumber, 43.1 ))
				return 30;
			if(DblEqual(classNumber, 43.2))
				return 50;
			
			switch((int)classNumber)
			{
				case 1:	
					return 4;
				case 2:		
				case 4:
					return 6;
				case 3:
				case 26:
					return 5;
				case 5:
				case 6:
					return 10;
				case 7:
					return 15;
				case 8:
					return 20;
				case 9:
				case 39:
				case 41:
				case 44:
					return 25;
				case 10:
				case 28:
				case 38:
				case 40:
				case 43:
				case 46:
					return 30;
				case 11:
					return 35;				
				case 12:
				case 13:
				case 14:
				case 23:
				case 25:
				case 27:
				case 34:
					return 100;				
				case 16:
					return 40;
				case 17:
					return 8;
				case 18:
					return 60;
				case 20:
					return 20;			
				case 21:
				case 22:
				case 29:
				case 53:
					return 50;
				case 30:
					return 40;
				case 31:
					return 5;
				case 32:
					return 10;
				case 42:
					return 12;									
				case 33:
				case 37:
					return 15;
				case 35:
					return 7;
				case 45:
					return 45;
				case 50:
					return 55;
			}
			// Any class not listed, including 0, gets a rate of 0. E8 for that row is then 0, so
			// the limit dem_8 computed in ProcessCCA is also 0.
			return 0;
		}				
		/// <summary>
		/// Sums the net amounts of the six addition slots (A51 to A54, B51, B52) whose class column
		/// exactly equals cls, and writes the sum to E3 of the given class row. For example, with
		/// A11 = 8, A12 = 10, A13 = 8, A51 = 1000 and A53 = 500, cls 8 gives 1500. The slot nets
		/// must already be computed, which ProcessCCA does before calling this.
		/// </summary>
		void InitCCAAdditions(TaxDataRep.T1175P2Row ccarow2, double cls, int ccaRowIdx)
		{
			double sum = 0;
			if( ccarow2.A11 == cls) sum += ccarow2.A51;
			if( ccarow2.A12 == cls) sum += ccarow2.A52;
			if( ccarow2.A13 == cls) sum += ccarow2.A53;
			if( ccarow2.A14 == cls) sum += ccarow2.A54;
			if( ccarow2.B11 == cls) sum += ccarow2.B51;		
			if( ccarow2.B12 == cls) sum += ccarow2.B52;

			SetValue("T1175P1" , "E3" + ccaRowIdx , sum);
		}
		
		/// <summary>
		/// Does the same for the four disposition slots (C51, C52, D51, D52) and writes the sum to
		/// E4 of the class row. A slot whose class is 0 never matches, because ProcessCCA only
		/// calls this for nonzero classes.
		/// </summary>
		void InitCCADispositions(TaxDataRep.T1175P2Row ccarow2, double cls, int ccaRowIdx)
		{
			double sum = 0;
			if( ccarow2.C11 == cls) sum += ccarow2.C51;
			if( ccarow2.C12 == cls) sum += ccarow2.C52;
			if( ccarow2.D11 == cls) sum += ccarow2.D51;
			if( ccarow2.D12 == cls) sum += ccarow2.D52;

			SetValue("T1175P1" , "E4" + ccaRowIdx , sum);
		}

		/// <summary>
		/// Fills the six class rows of T1175P1 from the slot entries on T1175P2 and computes each
		/// row's limit and closing balance. It then totals the claims and the building and property
		/// subtotals. Finally it writes L9936 and L9896_1 on the expense page, which ProcessForm
		/// reads after this returns.
		/// </summary>
		void ProcessCCA()
		{
			TaxDataRep.T1175P1Row row1= engMgr.DataCache.T1175P1.Rows[rowId] as TaxDataRep.T1175P1Row;
			TaxDataRep.T1175P2Row row2= engMgr.DataCache.T1175P2.Rows[rowId] as TaxDataRep.T1175P2Row;

            // Only classes in this list get E3, E4 and E8 filled. The match below uses ==, so a
            // class must equal one of these literals exactly.
            double[] classes ={1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 10.1, 11, 12, 13, 14, 16, 17,18, 20, 21, 22, 23, 25, 26, 27, 28,
							29, 30, 31, 32, 33, 34, 35, 37, 38, 39, 40, 41, 42, 43, 43.1, 43.2, 44, 45, 46, 50};

			// Slot nets are computed first because InitCCAAdditions and InitCCADispositions read
			// A51 through D52. Moving these lines after the class loop would feed the previous
			// run's values into E3 and E4.
			row2.A51 = Sub(row2.A31 ,row2.A41);
			row2.A52 = Sub(row2.A32 ,row2.A42);
			row2.A53 = Sub(row2.A33 ,row2.A43);
			row2.A54 = Sub(row2.A34 ,row2.A44);

			row2.L9925 = row2.A51 + row2.A52 + row2.A53 + row2.A54;

			row2.B51 = Sub(row2.B31 ,row2.B41);
			row2.B52 = Sub(row2.B32 ,row2.B42);		
			row2.L9927 = row2.B51 + row2.B52;

			row2.C51 = Sub(row2.C31 ,row2.C41);
			row2.C52 = Sub(row2.C32 ,row2.C42);	
			row2.L9926 = row2.C51 + row2.C52;

			row2.D51 = Sub(row2.D31 ,row2.D41);
			row2.D52 = Sub(row2.D32 ,row2.D42);	
			row2.L9928 = row2.D51 + row2.D52;

			// Marks classes already handled, so a class typed into two of the six rows is filled
			// only in the first. The later row keeps whatever E3, E4 and E8 it already held.
			bool []processed = new bool[classes.Length];
			for(int i=0; i < classes.Length; i++ )
				processed[i] = false;

			// Row indexes run 1 to 6, so the column names become E11 to E16 for the class, E31 to
			// E36 for additions, E41 to E46 for dispositions and E81 to E86 for the rate.
			for(int ccaRowIdx=1; ccaRowIdx < 7 ; ccaRowIdx++)
			{				
				double cls = GetValue("T1175P1" , "E1" + ccaRowIdx);
				// A zero or blank class skips the row entirely, leaving its E3, E4 and E8
				// unchanged.
				if( Nzero(cls) )
				{			
					for(int i=0; i < classes.Length; i++ )
					{
						if( !processed[i] && cls == classes[i])
						{
							processed[i] = true;
							InitCCAAdditions(row2, cls, ccaRowIdx);
							InitCCADispositions(row2, cls, ccaRowIdx);
							SetValue("T1175P1" , "E8" + ccaRowIdx , percentForClass(cls));
						}
					}
				}
			}

			// The table is fetched so that E9 can be lowered by writing the row cell directly.
			// When the table is not found, the cap below is skipped and E9 stays as entered.
			DataTable t = engMgr.FindTable("T1175P1");

			for(int ccaRowIdx=1; ccaRowIdx < 7 ; ccaRowIdx++)
			{		
				// For example, E2 = 10000, E3 = 4000, E4 = 0 and E8 = 30 give E5 = 14000,
				// half-additions E6 = 2000, E7 = 12000 and dem_8 = 3600. An entered E9 of 5000 is
				// lowered to 3600, and E10 becomes 14000 - 3600 = 10400.
				double split1 = GetValue("T1175P1" , "E2" + ccaRowIdx);
				double split2 = GetValue("T1175P1" , "E3" + ccaRowIdx);
				double split3 = GetValue("T1175P1" , "E4" + ccaRowIdx);

				SetValue("T1175P1" , "E5"+ ccaRowIdx , split1 + split2 - split3);
				double rowDiff = Sub(split2, split3);
				SetValue("T1175P1" , "E6"+ ccaRowIdx , rowDiff/2);
				SetValue("T1175P1" , "E7"+ ccaRowIdx , Sub(GetValue("T1175P1" , "E5" + ccaRowIdx),rowDiff/2));

				double dem_8 = GetValue("T1175P1" , "E7" + ccaRowIdx ) * GetValue("T1175P1" , "E8" + ccaRowIdx ) / 100;

				// E9 holds the entered claim and is only ever lowered, never raised, to dem_8. A
				// blank or zero E9 stays 0 unless dem_8 is negative.
				if(t != null && dem_8 < GetValue("T1175P1" , "E9" + ccaRowIdx ))
					t.Rows[rowId]["E9" + ccaRowIdx] = dem_8;
					
				// E10 must follow the cap so that it is computed from the final E9.
				SetValue("T1175P1" , "E10" + ccaRowIdx, GetValue("T1175P1" , "E5" + ccaRowIdx ) - GetValue("T1175P1" , "E9" + ccaRowIdx ));
			}	

			// Adds the six final E9 values into E9i, which then feeds L9936 below.
			double sum = 0;
			for(int i=1; i < 7 ; i++)
				sum += GetValue("T1175P1" , "E9" + i );

			row1.E9i= sum;			

			// Each part is an amount times a percent. For example, P41 = 2000 and P51 = 30 give
			// P61 = 600.
			row1.P61 = row1.P41 * row1.P51 / 100;	
			row1.P62 = row1.P42 * row1.P52 / 100;
			row1.Pii = row1.P61 + row1.P62;

			// B_St is the subtotal of eight entries, and B_T adds B_Bu to it. B_T becomes L9896_1,
			// while B_C is subtracted from the claim total for L9936.
			row1.B_St = row1.B_H + row1.B_E + row1.B_I + row1.B_M + row1.B_Mr + row1.B_P + row1.B_C + row1.B_O;
			row1.B_T = row1.B_St + row1.B_Bu;
			// The int casts truncate, so 1234.75 becomes 1234. ProcessForm reads L9936 in TotalE
			// and L9896_1 in L9896 only after calling this method.
			row3.L9936 =(int)Sub(row1.Pii + row1.E9i, row1.B_C);
			row3.L9896_1 =(int)row1.B_T;
		}

		
		/// <summary>
		/// Recomputes the whole statement from the entered fields and always returns "UserIncome",
		/// including on the early exit. The order matters: income totals, then expense subtotals,
		/// then ProcessCCA, then TotalE and net income, then proration and farming-loss adjustment.
		/// </summary>
		public override string ProcessForm()
		{
			if (row1 == null || row2 == null || row3 == null)
				return "UserIncome";
			
			// Two-character months above 12 are reported and cleared, and non-numeric ones are
			// cleared silently through the catch. One-character months get a leading zero, so "3"
			// becomes "03". The padding lets HandleFiscalYearChange and the filing code build
			// eight-character yyyymmdd strings.
			string frm = GetString(row1, "FrmMon");
			if (frm.Length == 2)
			{
				try
				{
					if (int.Parse(frm) > 12)
					{
						engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "1", "12");
						row1.FrmMon = "";
					}
				}
				catch (Exception) 
				{
					row1.FrmMon = "";
				}
			}
			else if (frm.Length == 1)
				row1.FrmMon = "0" + row1.FrmMon;
			
			// Days follow the same rule with 31 as the upper bound for every month. An impossible
			// date such as 02/30 passes here and only fails when HandleFiscalYearChange builds a
			// DateTime.
			frm = GetString(row1, "FrmDay");
			if (frm.Length == 2)
			{
				try
				{
					if (int.Parse(frm) > 31)
					{
						engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "1", "31");
						row1.FrmDay = "";
					}
				}
				catch (Exception) 
				{
					row1.FrmDay = "";
				}
			}
			else if (frm.Length == 1)
				row1.FrmDay = "0" + row1.FrmDay;

			// The end month uses the same bound and padding as the start month.
			string to = GetString(row1, "ToMon");
			if (to.Length == 2)
			{
				try
				{
					if (int.Parse(to) > 12)
					{
						engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "1", "12");
						row1.ToMon = "";
					}
				}
				catch (Exception) 
				{
					row1.ToMon = "";
				}
			}
			else if (to.Length == 1)
				row1.ToMon = "0" + row1.ToMon;
			
			// The end day uses the same bound and padding as the start day.
			to = GetString(row1, "ToDay");
			if (to.Length == 2)
			{
				try
				{
					if (int.Parse(to) > 31)
					{
						engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "1", "31");
						row1.ToDay = "";
					}
				}
				catch (Exception) 
				{
					row1.ToDay = "";
				}
			}
			else if (to.Length == 1)
				row1.ToDay = "0" + row1.ToDay;

			
			// Setting Dsstr to "##" when CpPrd starts with Y keeps it out of "Yes"/"No".
			// NetfileErrors requires exactly that when CpPrd is "Yes".
			if (!row1.IsCpPrdNull() && row1.CpPrd.StartsWith("Y"))
				row1.Dsstr = "##";

			int intValue = 0;		
			row1.MyName = GetString(userInfo, "FirstName") + " " +
				          GetString(userInfo, "LastName");

			// The loop over i from 1 to 28 reads C31 through C328 of T1163P2. NetTable pairs these
			// same amount columns with the commodity-code columns C21 through C228.
			for(int i=1; i < 29  ; i++)
				intValue += GetInt("T1163P2", "C3" + i);
			row2.L9950 = intValue;

			intValue = row2.or32;
			intValue += row2.or33;
			// LB collects the remaining income lines plus or32 and or33. Gross is the commodity
			// total plus LB.
			row2.LB = intValue + row2.L9540 + row2.L9544 + row2.L9574 + row2.L9575 + row2.L9601 + row2.L9605 +
				row2.L9607 + row2.L9610 + row2.L9611 + row2.L9612 +	row2.L9613 + row2.L9614 + row2.L9600;

			row2.Gross =row2.L9950 + row2.LB ;
			
			// Gross is copied both to the shared income record's Line168 and to L9959, which
			// drives net income below.
			userIncome.Line168 = row1.L9959 = row2.Gross;

			intValue = 0;
			// Reads C31 through C314 of T1163P3, the commodity expense amounts.
			for(int i=1; i < 15  ; i++)
				intValue += GetInt("T1163P3", "C3" + i);
			row3.L9960 =intValue;

			intValue = 0;
			// The loop starts at 2, so it reads ex32 through ex318, matching the ex entries in
			// NetTable.
			for(int i=2; i < 19  ; i++)
				intValue += GetInt("T1163P3", "ex3" + i);

			row3.TotalD = intValue + row3.L9661 + row3.L9662 + row3.L9663 + row3.L9665 + row3.L9713 + row3.L9714 + 
				row3.L9764 + row3.L9799 + row3.L9801 + row3.L9802 + row3.L9815 + row3.L9836 + row3.L9953 + row3.L9822;

			// Must run before TotalE, which includes L9936, and before L9896, which adds L9896_1.
			// Both values are set inside ProcessCCA.
			ProcessCCA();

			row3.L9896 = row3.L9896_1 + row3.L9896_2;

			intValue = 0;
			// Reads Nex31 through Nex38 for the first part of TotalE.
			for(int i=1; i < 9  ; i++)
				intValue += GetInt("T1163P3", "Nex3" + i);

			row3.TotalE = intValue + row3.L9760 + row3.L9765 + row3.L9792 + row3.L9795 + row3.L9796 +
				row3.L9798 + row3.L9804 + row3.L9805 + row3.L9807 + row3.L9808 +
				row3.L9809 + row3.L9810 + row3.L9811 + row3.L9816 + row3.L9819 +
				row3.L9820 + row3.L9821 + row3.L9823 + row3.L9824 + row3.L9825 +
				row3.L9826 + row3.L9827 + row3.L9829 + row3.L9935 + row3.L9936 +
				row3.L9937 + row3.L9938 + row3.L9896;
			
			row3.Total = row3.L9960  + row3.TotalD + row3.TotalE;

			row1.L9968 = row3.Total;
			// Net income is gross (L9959) minus total expenses (L9968). The _sub copy is then
			// reduced by L9940 and increased by L9941 plus L9942 to form La.
			row1.L9969_sub = row1.L9969 = row1.L9959 - row1.L9968;
			
			row1.L9940_sub = row1.L9969_sub - row1.L9940;

			row1.L9942_tot = row1.L9941 + row1.L9942;
			row1.La = row1.L9940_sub + row1.L9942_tot;

			// A YourPer of 0 is treated as full ownership. Otherwise the share is truncated to an
			// integer; for example, La = 50001 and YourPer = 40 give Lb = 20000.
			if (row1.YourPer == 0)
			{
				row1.Lb = 0;
				row1.L9944 = row1.La;
			}
			else
            {
                row1.Lb = (int)(row1.La * row1.YourPer / 100);
                row1.L9944 = row1.Lb;
            }
			
			row1.L99Tot = row1.L9944 + row1.L9934;
			row1.L9946 = row1.L99Tot + row1.L9974;
			
			// Must follow L9946, which it uses for LineF and for proration. row3.Result, read on
			// the next line, is set only inside this call.
			HandleFiscalYearChange(row1.L9946);


			row1.L9946_1 = (int)row3.Result;

	        if (Nzero(row1.L9946) && Zero(row1.L9959))
	            row1.L9959N = 1;
	        else  
			    row1.L9959N = row1.L9959;

			if (Zero(row1.L9946) && Nzero(row1.L9959))
				row1.L9946N = 1;
			else  
				row1.L9946N = row1.L9946;

			if (Zero(row1.L9969) && Nzero(row1.L9959))
				row1.L9969N = 1;
			else  
				row1.L9969N = row1.L9969;
			


			/* Net Farming Loss Processing Starts here */
			row1.L9946_2 = 0;
			// Applies only to a loss when Sec31 is checked on this form but not on the income
			// record. The loss is capped at 32500, and the allowed part is 2500 plus half of the
			// rest. For example, a loss of 10000 gives 2500 + 3750 = 6250, so L9946_1 becomes
			// -6250. A loss of 40000 is capped and gives -17500.
			if (row1.L9946_1 < 0  && IsChecked(row1, "Sec31") && !IsChecked(userIncome, "Sec31"))
			{
				double maxFarmingLoss = -row1.L9946_1;
				if (maxFarmingLoss > 32500)	maxFarmingLoss = 32500;
				double onHalf = 2500 + Sub(maxFarmingLoss, 2500) * 0.5;
				if (maxFarmingLoss > onHalf)	row1.L9946_1 = (int)(- onHalf);					
				row1.L9946_2 = - row1.L9946;
			}
			/* Net Farming Loss Processing Ends here */

			SetFarmingFields();
			return "UserIncome";
		}
		/// <summary>
		/// Computes the proration chain on row3 and leaves row3.Result, which ProcessForm copies
		/// into L9946_1. LineG, the prorated extra income, is added only when Elec1 is checked,
		/// both period dates are complete, and the period ends before December 31 of TAX_YEAR.
		/// </summary>
		void HandleFiscalYearChange(double l9946 )
		{
			// These concatenations reach eight characters only after ProcessForm has padded the
			// month and day, for example "2016" + "03" + "01".
			string from = GetString(row1, "FrmYear") + GetString(row1, "FrmMon") + GetString(row1, "FrmDay");
			string to = GetString(row1, "ToYear") + GetString(row1, "ToMon") + GetString(row1, "ToDay");

			// LineG is reset first, so any path that does not prorate adds nothing to LineH.
			row3.LineG = 0;
			row3.LineF = l9946;

			// BN is updated only when all three parts are present. Otherwise it keeps its previous
			// value.
			if (!row1.IsBN1Null() && !row1.IsBN2Null() && !row1.IsBN3Null())
				row3.BN = row1.BN1 + row1.BN2 + row1.BN3;
				
			if (from.Length == 8 && to.Length==8 && IsChecked(row3 , "Elec1"))
			{
				int fromYear = -1;	
				int fromMonth = -1;	
				int fromDay = -1;	
				int toYear = -1;	
				int toMonth = -1;	
				int toDay = -1;

				// A non-numeric part or an impossible date such as 20160230 throws here and is
				// swallowed. LineG stays 0 and the chain below still runs.
				try
				{	

					fromYear = Convert.ToInt32(from.Substring(0, 4));
					fromMonth = Convert.ToInt32(from.Substring(4, 2));
					fromDay = Convert.ToInt32(from.Substring(6, 2));
                    toYear = Convert.ToInt32(to.Substring(0, 4));
                    toMonth = Convert.ToInt32(to.Substring(4, 2));
                    toDay = Convert.ToInt32(to.Substring(6, 2));

					DateTime fromDT = new DateTime(fromYear, fromMonth, fromDay); 
					DateTime toDT = new DateTime(toYear, toMonth, toDay); 
					DateTime yearStart = new DateTime(TaxEngineManager.TAX_YEAR, 1, 1);
					DateTime yearEnd = new DateTime(TaxEngineManager.TAX_YEAR, 12 ,31);

					// A period ending on or after December 31 takes the else branch. That branch
					// zeroes LineI and leaves LineG at 0.
					if (toDT < yearEnd )
					{
						// The whole year is the divisor unless the period starts in the tax year.
						// In that case the divisor is the period's own length, both ends counted.
						int totalDays = TaxFormProcessor.NumberOfDaysInYear;
						if (fromDT >= yearStart)
						{
							TimeSpan ts1 = toDT - fromDT;
							totalDays = (int)ts1.TotalDays + 1;
						}

						if (toDT < yearEnd)
						{
							TimeSpan ts2 = yearEnd - toDT;
				        	// For example, a period from January 1 to September 30 leaves 92 days,
				        	// and 92 / 274 gives the share of L9946 added as LineG.
				        	double dif1 = (int) ts2.TotalDays / (double) totalDays;
							row3.LineG = DolMultiply(l9946, dif1);
						}
					}
					else
						row3.LineI = 0;
				}
				catch(Exception){}
			}
			else
				row3.LineI = 0;

			row3.LineF = l9946;
			
			// The chain is LineH = LineG + LineF, LineJ = LineH - LineI, LineC = LineA + LineB,
			// LineE = LineC - LineD, and Result = LineE + LineJ. For example, LineF = 10000 and
			// LineG = 3000, with the other lines at 0, give a Result of 13000.
			row3.LineH = row3.LineG + row3.LineF;
			row3.LineJ =row3.LineH - row3.LineI;
			row3.LineC = row3.LineA + row3.LineB;
			row3.LineE = row3.LineC - row3.LineD;
			row3.Result = row3.LineE + row3.LineJ;
		}		
        /// <summary>
        /// Reports data to file when either gross income or total expenses is nonzero.
        /// NetfileErrors and GenerateNetfileSFD gate on the same test.
        /// </summary>
        public override bool HasSFDRecords
        {
            get
            {
                return (!Zero(row2.Gross) || !Zero(row3.Total));
            }
        }

		#region Netfile Errors and Warnings

		/// <summary>
		/// Builds the list of filing errors from the current row values without recomputing them.
		/// An empty list means nothing blocks filing.
		/// </summary>
		protected override StringCollection NetfileErrors
		{
			get
			{	                
				StringCollection errors = new StringCollection();

				// Returns an empty list when there is neither income nor expense, so an unused
				// form raises no errors.
				if (Zero(row2.Gross) && Zero(row3.Total))
                    return errors;

                string prov = engMgr.ProvSymbol;

                // Only the four listed province symbols are accepted. Any other returns a single
                // error carrying ResDec31, and no further checks run.
                if (!prov.Equals("ON") && !prov.Equals("AB") && !prov.Equals("PE") && !prov.Equals("SK"))
				{					
					string yearEnd = GetString("UserInfo", "ResDec31");
					errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.T1163NotValid , yearEnd));
					return errors;
				}

				// MethodAcc must be "1" or "2". When it is "1", lines L9937, L9938, L9941 and
				// L9942 must all be zero.
				if (!GetString(row1, "MethodAcc").Equals("1") && !GetString(row1, "MethodAcc").Equals("2") )
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_59));
				else if (!GetString(row1, "MethodAcc").Equals("2") )
				{
					if ( Nzero(row3.L9937) || Nzero(row3.L9938) || Nzero(row1.L9941) || Nzero(row1.L9942))
						errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.SeAccountMethodCash , "T1163"));
				}

				// SolePar must be "Sp" or "P". Later code treats "P" as a partnership needing
				// partner data.
				if (!GetString(row1, "SolePar").Equals("Sp") && !GetString(row1, "SolePar").Equals("P") )					
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_60));

				string from = GetString(row1, "FrmYear") + GetString(row1, "FrmMon") + GetString(row1, "FrmDay");
				string to = GetString(row1, "ToYear") + GetString(row1, "ToMon") + GetString(row1, "ToDay");

                FiscalDateCheck(errors, from, to, IsChecked(row1 , "Last") , "T1163"); 

				// The period must end in the year named by TAX_YEARST.
				if (! GetString(row1, "ToYear").Equals(TaxEngineManager.TAX_YEARST))
					errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.ERROR_58, "T1163"));

                // An unset province comes back as two spaces, which is reported as missing.
                // Otherwise the farm province must match the filer's ResSelf province after the
                // same conversion.
                string propv = ProvicialSymbol(GetString(row1, "FarmProv"));
                
                if (propv.Equals("  "))
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_62)); 
                else if (!ProvicialSymbol(propv).Equals(ProvicialSymbol(GetString("UserInfo", "ResSelf"))))
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_64));

                // An empty PartId is allowed. A nine-character numeric value skips further checks.
                // Otherwise a non-empty raw PartId must be nine characters and pass
                // ValidPartNumber.
                string strValue = GetString(row1, "PartId");
                if (strValue.Length != 0)
                {                    
                    long value = 0;
                    if (strValue.Length != 9 ||  !long.TryParse(strValue, out value))
                    {
                        if (!row1.IsPartIdNull() && row1.PartId.Length != 0)
                        {
                            if (row1.PartId.Length != 9 || !ValidPartNumber(row1.PartId))
                                errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.PartNumberError, "T1163"));
                        }
                    }
                }

				// Only the first failing test is reported. A missing address or a postal code that
				// is not six characters comes first, then an invalid code, then a code outside the
				// province.
				if (GetString(row1, "FarmAddr").Length == 0 || GetString(row1, "FarmCP").Length != 6)
					errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.SFDAddressMissing, "T1163")); 
				else if (!ValidPostalCode(GetString(row1, "FarmCP")))
					errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.SFDInvalidPostalCode, "T1163"));
				else if (!ValidPCForProv(GetString(row1, "FarmCP")))
					errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.SFDInvalidPCForProv, "T1163"));

				// IC must be present and be either a farming code or a business code. The message
				// names a guide title in French or English, chosen by the language flag.
				if (GetString(row1, "IC").Length == 0 || 
					(!ValidFarmingCode(GetString(row1, "IC")) && !ValidBusProfCode(GetString(row1, "IC"))))
				{
                    string naics;
                    if (TaxEngineNLS.IsFrensh)
                        naics = "d’impôt RC4060, Revenus d’agriculture et PCSRA";
                    else
                        naics = "RC4060 Farming Income and the CAIS Program";
					errors.Add(TaxEngineNLS.ErrorMessage2(MSGID.NAICS_Not_Valid, "T1163", naics));
				}

				// A non-empty Nisa must pass the mod-10 check and, if numeric, must not exceed
				// 30000000. Each failure adds the same message, so it can appear twice.
				strValue = GetString(row1, "Nisa");
				if (strValue.Length != 0)
				{
					if (!CheckMod10(strValue))
						errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_63));

					int intVal = 0;
					if (int.TryParse(strValue, out intVal) && intVal > 30000000)
						errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_63));
				}

				// A missing, blank or "0" years-farmed value is an error.
				if (row1.IsYearNNull() || row1.YearN.Trim().Equals("0") || row1.YearN.Trim().Length == 0)
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.N_YEARS_FARM_MISSING));

				strValue = GetString(row1, "Aafc");
				if (!strValue.Equals("No") && !strValue.Equals("Yes"))
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.T1163QuestionAafc));
				strValue = GetString(row1, "CpPrd");
				if (!strValue.Equals("No") && !strValue.Equals("Yes"))
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.T1163QUESTION1));
				// When CpPrd is "No", Dsstr must be "Yes" or "No". When CpPrd is "Yes", Dsstr must
				// be neither, which the "##" set by ProcessForm satisfies.
				if (strValue.Equals("No"))
				{
					strValue = GetString(row1, "Dsstr");
					if (!strValue.Equals("No") && !strValue.Equals("Yes"))
						errors.Add(TaxEngineNLS.ErrorMessage(MSGID.T1163QUESTION1));
				}
				else if (strValue.Equals("Yes"))
				{
					strValue = GetString(row1, "Dsstr");
					if (strValue.Equals("No") || strValue.Equals("Yes"))
						errors.Add(TaxEngineNLS.ErrorMessage(MSGID.T1163QUESTION1));
				}

				// Reports at most one error for partner slots that have a first name but no last
				// name.
				for(int i=0; i<5 ; i++)
				{
					if (GetString("T1163P1", "P"+ Convert.ToString(i + 1) + "FName").Length != 0 &&
						GetString("T1163P1", "P"+ Convert.ToString(i + 1) + "LName").Length == 0 )
					{
						errors.Add(TaxEngineNLS.ErrorMessage(MSGID.PARTNER_NAME_ERROR));
						break;
					}
				}

				// A partner slot counts as present when it has a last name. A partnership must
				// have at least one present partner.
				if (GetString(row1, "SolePar").Equals("P"))
				{
					// Partner's name and percentage   
					bool found = false;
					bool[] exits = new bool[5];
					for(int i=0; i<5 ; i++)
					{	
						if (GetString("T1163P1", "P"+ Convert.ToString(i + 1) + "LName").Length != 0)
						{ 
							exits[i] = true;
							found = true;					
						}
						else
							exits[i] = false;
					}
					if (!found)
						errors.Add(TaxEngineNLS.ErrorMessage2(MSGID.PARTNER_NOT_FOUND, "T1163", "2"));
					else
					{
						string nisa = row1.IsNisaNull() ? "" : row1.Nisa;
						// The percentage total starts with the filer's own YourPer. For example,
						// YourPer 50, P1Per 30 and P2Per 20 sum to 100 and pass.
						double percent = row1.YourPer;
						for(int i=0; i<5 ; i++)
						{	
							string s = Convert.ToString(i + 1);
							double dval = GetValue("T1163P1", "P"+ s + "Per");
							
							if (exits[i])
							{
								string sin = GetString("T1163P1", "P"+ s + "Sin");

								//validity check
								if (sin.Length == 8)
								{
									// Only eight-character SINs are checked. After the first match
									// with the filer's Nisa, nisa becomes "00", so no later
									// partner is flagged against the filer's number.
									if (sin.Equals(nisa))
									{
										errors.Add(TaxEngineNLS.ErrorMessage2(MSGID.PARTNER_SIN_DUPLICATE, "T1163", sin));
										nisa = "00";
									}

									if (!CheckMod10(sin))
										errors.Add(TaxEngineNLS.ErrorMessage2(MSGID.PARTNER_PIN_NOT_VALID, "T1163", GetString("T1163P1", "P"+ Convert.ToString(i + 1) + "LName")));

									// Compares with every earlier slot, including slots without a
									// last name, so one repeated SIN can raise several duplicate
									// errors.
									for(int j=0; j < i ; j++)
									{
										string s1 = Convert.ToString(j + 1);
										string s2 = GetString("T1163P1", "P"+ s1 + "Sin");
										if (sin.Equals(s2) ||sin.Equals(nisa))
											errors.Add(TaxEngineNLS.ErrorMessage2(MSGID.PARTNER_SIN_DUPLICATE, "T1163", sin));
									}
								}

								if (Zero(dval))
									errors.Add(TaxEngineNLS.ErrorMessage2(MSGID.PARTNER_NO_PERC, "T1163", GetString("T1163P1", "P"+ Convert.ToString(i + 1) + "LName")));
							}
							
							// Every slot's percentage is added, present or not, so a stray
							// percentage on an unnamed slot still affects the 100 check.
							percent += dval;
						}

						// The total must fall strictly between 99.99 and 100.01, which allows
						// small rounding differences.
						if (!(percent > 99.99 && percent < 100.01))
							errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.PARTNER_PER_GT_100, "T1163"));
					}
				}

				// Only page 2 and page 3 entries are checked here. An entry whose first column
				// starts with a letter names a commodity-code column. When its amount has a
				// nonzero integer part, that code must be non-empty and not "0".
				for(int i=0; i < NetTable.GetLength(0); i++)
				{
					DataRow dataRow = null;
					switch(NetTable[i,2])
					{
						case "2":
							dataRow = row2;
							break;
						case "3":
							dataRow = row3;
							break;
						default:
							dataRow = null;
							break;
					}
					if (dataRow != null)
					{
						double val =ToDbl(dataRow[NetTable[i,1]]);
						if ((int) val != 0)
						{
							val = Math.Round(val, 2);

							//line number not digit
							if (!Char.IsDigit(NetTable[i,0].ToCharArray()[0]))
							{
								string s1 = dataRow[NetTable[i,0]].ToString();
								if (s1.Length == 0 || s1.Equals("0"))
									errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.T1163_AMNT_NO_COMD, Convert.ToString((int) val)));
							}
						}
					}
				}

				return errors;
			}
		}

		#endregion 
		
		#region Netfile

		/// <summary>
		/// Writes the statement as segments ended by a carriage return, adding one to segCount for
		/// each segment, and returns the new count. It returns segCount unchanged when both totals
		/// are zero. The order of segments and FGS groups below is the output format.
		/// </summary>
		public override int GenerateNetfileSFD(StreamWriter outStream, int segCount, int nextSFDId)
		{
			char endOfLineChar =Convert.ToChar(0x0D);
			int selfEmpType = 6; //Electronic filing can be only used by business self-employee.

			if (Zero(row2.Gross) && Zero(row3.Total))
                return segCount;

			// ProcessForm runs with notifications off so the figures written are current, and the
			// previous flag is restored afterwards.
			bool notificationFlag = engMgr.DisableNotification;
			engMgr.DisableNotification = true;
			ProcessForm();
			engMgr.DisableNotification = notificationFlag;			

			string seq = Convert.ToString(nextSFDId);
			outStream.Write("TFS*1Z*SFD*55*" + seq + endOfLineChar); 
			segCount++;
			outStream.Write("FGS*X2" + endOfLineChar); 
			segCount++;

			// The three parts are joined as they stand, and the segment is omitted when all are
			// empty.
			string s = GetString(row1, "BN1") +  GetString(row1, "BN2")+ GetString(row1, "BN3");
			if (s.Length != 0)
			{
				outStream.Write("REF*GT*" + s + endOfLineChar);
				segCount++;
			}
			outStream.Write("REF*IJ*" + GetString(row1, "IC") + endOfLineChar); 
			segCount++;
			if (!row1.IsPartIdNull() && row1.PartId.Length == 9)
			{
				outStream.Write("REF*M8*" + row1.PartId + endOfLineChar); 
				segCount++;
			}

			s = GetString(row1, "FrmYear") + GetString(row1, "FrmMon") + GetString(row1, "FrmDay");
			outStream.Write("DTM*193*" + s + endOfLineChar); 
			segCount++;

			s = GetString(row1, "ToYear") + GetString(row1, "ToMon") + GetString(row1, "ToDay");
			outStream.Write("DTM*194*" + s + endOfLineChar); 
			segCount++;

			// An empty farm name is sent as a single space. Longer names are cut to 30 characters.
			s = GetString(row1, "FarmName");
			if (s.Length == 0)
				s = " ";
			else if (s.Length > 30)
				s = s.Substring(0, 30);
			outStream.Write("N1*DH*" + s + endOfLineChar); 
			segCount++;

			// Any exception while writing the address is swallowed, and the segment is then left
			// out.
			try
			{
				if (GetString(row1, "FarmAddr").Length != 0 && GetString(row1, "FarmCP").Length == 6)
				{
				   string str = GetString(row1, "FarmAddr").ToUpper();
				   if (str.Length > 30)
					   str = str.Substring(0, 30);
					outStream.Write("N3*" + str + "*" + GetString(row1, "FarmCP") + endOfLineChar); 
					segCount++;
				}
			}
			catch(Exception)
			{
			}

			outStream.Write("TIA*ACM**" + GetString(row1, "MethodAcc") + endOfLineChar);
			segCount++;
			outStream.Write("TIA*BTC**" + Convert.ToString(selfEmpType) + endOfLineChar);
			segCount++;

			if (IsChecked(row1, "Last"))
			{
				outStream.Write("TIA*FYB**1" + endOfLineChar);
				segCount++;
			}

			// The share is written as hundredths padded to four digits. For example, 40 gives
			// "4000" and 5.5 gives "0550". Zero and 100 are skipped, and values giving more than
			// four digits fail the length test.
			if (!row1.IsYourPerNull() && Nzero(row1.YourPer) && !DblEqual(row1.YourPer, 100))
			{
				s = Convert.ToString((int)(row1.YourPer * 100));
				while (s.Length < 4)
					s = "0" + s;
				if (s.Length == 4)
				{
					outStream.Write("TIA*PSB*****" + s + endOfLineChar);
					segCount++;
				}
			}

			// Here a partner counts as present when its percentage field is non-empty.
			// NetfileErrors uses the last name instead.
			bool[] exits = new bool[5];
			bool found = false;
			for(int i=0; i<5 ; i++)
			{	
				if (GetString("T1163P1", "P"+ Convert.ToString(i + 1) + "Per").Length != 0)
				{ 
					exits[i] = true;
					found = true;					
				}
				else
					exits[i] = false;
			}

			if (found)
			{
				int exId=1;
				for(int i=0; i<5 ; i++)
				{	
					if (exits[i])
					{
						string s1 = Convert.ToString(i + 1);
						string s2 = GetString("T1163P1", "P"+ s1 + "Sin");
						// A SIN that is not eight characters is sent as eight zeros.
						if (s2.Length != 8)
							s2 = "00000000";

						// Groups are numbered P1, P2 and so on among present partners only, so a
						// gap in the slots does not create a gap in the numbering.
						outStream.Write("FGS*P" + Convert.ToString(exId) + endOfLineChar); 
						segCount++;
						outStream.Write("N1*2K**50*" + s2 + endOfLineChar); 
						segCount++;

						s = MakeValidName(GetString("T1163P1", "P"+ s1 + "FName"), 30);
						if (s.Length == 0)
							s = " ";
						string s0 = MakeValidName(GetString("T1163P1", "P"+ s1 + "LName"), 30);
						if (s0.Length == 0)
							s0 = " ";

						outStream.Write("IN2*02*" + s + endOfLineChar); 
						segCount++;
						outStream.Write("IN2*05*" + s0 + endOfLineChar); 
						segCount++;

						// The percentage is scaled by 10000 and padded to six digits. For example,
						// 25 gives "250000" and 5 gives "050000". A zero result omits the segment.
						int intV = (int) (ToDbl(row1["P" + s1 + "Per"]) * 10000);
						if (intV != 0)
						{
							s2 = Convert.ToString(intV);
							while (s2.Length < 6)
								s2 = "0" + s2;
							s2 = s2.Substring(0,6);
							outStream.Write("TIA*POP*****"+ s2 + endOfLineChar);
							segCount++;
						}						
						exId++;
					}
				}
			}

			// Contact segments are written only when both first and last names, or a business
			// name, are given. The address segments also require street, city, province and postal
			// code.
			outStream.Write("FGS*CA" + endOfLineChar); 
			segCount++;
			try
			{
				if ((GetString(row1, "CtFname").Length != 0 && GetString(row1, "CtLname").Length != 0) ||
					GetString(row1, "CtBname").Length != 0 )
				{
					outStream.Write("N1*N2*CI" + endOfLineChar);
					segCount++;
					
					s = GetString(row1, "CtFname");
					if (s.Length > 30)
						s = s.Substring(0,30);
					if (s.Length != 0)
					{
						outStream.Write("IN2*02*" + MakeValidName(s, 30) + endOfLineChar);
						segCount++;
					}
					s =	GetString(row1, "CtLname");
					if (s.Length > 30)
						s = s.Substring(0,30);
					if (s.Length != 0)
					{
						outStream.Write("IN2*05*" + MakeValidName(s, 30) + endOfLineChar);
						segCount++;
					}
					s =	GetString(row1, "CtBname");
					if (s.Length > 30)
						s = s.Substring(0,30);
					if (s.Length != 0)
					{
						outStream.Write("IN2*11*"+ MakeValidName(s, 30) + endOfLineChar);
						segCount++;
					}					
					if (GetString(row1, "CtAdr").Length != 0 && GetString(row1, "Ctcity").Length != 0 &&
						GetString(row1, "CtPr").Length != 0 && GetString(row1, "CtPC").Length != 0)
					{
						s = row1.CtAdr;
						if (s.Length > 30)
							s = s.Substring(0,30);
						outStream.Write("N3*"+ MakeValidAddress(s, 50) + endOfLineChar); 
						segCount++;
						
						s = row1.Ctcity;
						if (s.Length > 28)
							s = s.Substring(0,28);
						outStream.Write("N4*" + s  + "*" + ProvicialSymbol(row1.CtPr)+ "*" + row1.CtPC + endOfLineChar); 
						segCount++;
					}
				}
			}
			catch(Exception){}
			
			// "Sp" sends 1, and every other value, including blank, sends 2.
			s = GetString(row1, "SolePar");
			if (s.Equals("Sp"))
			{
				outStream.Write("TIA*BCT**1" + endOfLineChar);
				segCount++;
			}
			else
			{
				outStream.Write("TIA*BCT**2" + endOfLineChar);
				segCount++;
			}			
			try
			{
				// The area code and number are sent only when both are nonzero and together make
				// exactly ten digits.
				if (row1.CtFax_1 != 0 && row1.CtFax != 0)
				{
					s = Convert.ToString(row1.CtFax_1) + Convert.ToString(row1.CtFax);
					if (s.Length == 10)
					{
						outStream.Write("TIA*FAX**" + s + endOfLineChar);
						segCount++;
					}
				}
				if (row1.CtPh_1 != 0 && row1.CtPh != 0)
				{
					s = Convert.ToString(row1.CtPh_1) + Convert.ToString(row1.CtPh);
					if (s.Length == 10)
					{
						outStream.Write("TIA*PHO**" + s + endOfLineChar);
						segCount++;
					}
				}
			}
			catch(Exception){}
			
			// Each checkbox is sent as 1 when checked and 0 otherwise.
			s = IsChecked(row1, "feeder") ? "1" : "0";
			outStream.Write("TIA*FEE**" + s + endOfLineChar);
			segCount++;
			s = IsChecked(row1, "land") ? "1" : "0";
			outStream.Write("TIA*LAN**" + s + endOfLineChar);
			segCount++;
			s = IsChecked(row1, "tenant") ? "1" : "0";
			outStream.Write("TIA*TEN**" + s + endOfLineChar);
			segCount++;
			// A blank Nisa becomes eight zeros, and shorter values are left-padded, so "123"
			// becomes "00000123". Longer values are sent unchanged.
			s = GetString(row1, "Nisa");
			s = s.Length == 0 ? "00000000" : s;
			if (s.Length != 8)
				while (s.Length < 8)
					s = "0" + s;
			outStream.Write("TIA*PIN**" + s + endOfLineChar);
			segCount++;
			
			if (GetString(row1, "HasCt").Equals("Yes"))
			{
				outStream.Write("TIA*CNI**1" + endOfLineChar);
				segCount++;
			}
			// YearN is padded to two characters, so "7" becomes "07".
			s = Convert.ToString(row1.YearN);
			if (s.Length < 2)
				s = "0" + s;

			outStream.Write("TIA*YRF**" + s + endOfLineChar); 
			segCount++;
			
			s = ProvicialSymbol(GetString(row1, "FarmProv"));
			outStream.Write("TIA*PMF**" + s + endOfLineChar);
			segCount++;
			// "No" sends 2, and any other value sends 1.
			s = GetString(row1, "CpPrd").Equals("No") ? "2" : "1";
			outStream.Write("TIA*CPC**" + s + endOfLineChar);
			segCount++;
			s = GetString(row1, "Aafc").Equals("No")?"2":"1";
			outStream.Write("TIA*FEE**" + s + endOfLineChar);
			segCount++;
			if (GetString(row1, "Dsstr").Equals("Yes"))
			{
				outStream.Write("TIA*DCP**1" + endOfLineChar);
				segCount++;
			}
			outStream.Write("FGS*PP" + endOfLineChar); 
			segCount++;

			// Only "Yes" sends 1; blank or "No" sends 2.
			if (GetString(row1, "Aafc").Equals("Yes"))
			{
				outStream.Write("TIA*FPO**1" + endOfLineChar);
				segCount++;
			}
			else
			{
				outStream.Write("TIA*FPO**2" + endOfLineChar);
				segCount++;
			}
			outStream.Write("FGS*F2" + endOfLineChar); 
			segCount++;

			// Supplies the amounts for the NetTable entries whose source is T1175.
			TaxDataRep.T1175P2Row row12 = engMgr.DataCache.T1175P2.Rows[rowId] as TaxDataRep.T1175P2Row;
			for(int i=0; i < NetTable.GetLength(0); i++)
			{
				DataRow dataRow = null;
				// Any source other than "1", "2" or "T1175", including "3", reads from row3.
				switch(NetTable[i,2])
				{
					case "1":
						dataRow = row1;
						break;
					case "2":
						dataRow = row2;
						break;
					case "T1175":
						dataRow = row12;
						break;
					default:
						dataRow = row3;
						break;
				}
				// Amounts whose integer part is 0 are skipped. The sent amount is rounded to cents
				// and then truncated, so 123.7 is sent as 123 and 123.999 as 124.
				double val =ToDbl(dataRow[NetTable[i,1]]);
                if ((int)val != 0)
                {
                    val = Math.Round(val, 2);
                    s = Convert.ToString((int)val);
                    // A numeric first column is the line code itself. Otherwise the code is read
                    // from the named column and left-padded to three digits, so "7" becomes "007".
                    if (Char.IsDigit(NetTable[i, 0].ToCharArray()[0]))
                    {
                        outStream.Write("TIA*" + NetTable[i, 0] + "*" + s + endOfLineChar);
                        segCount++;
                    }
                    else
                    {
                        string s2 = dataRow[NetTable[i, 0]].ToString();
                        while (s2.Length < 3)
                            s2 = "0" + s2;
                        outStream.Write("TIA*" + s2 + "*" + s + endOfLineChar);
                        segCount++;
                    }
                }
			}

			// A zero L9944 would be skipped by the loop above, so it is sent explicitly with the
			// amount 1.
			if (row1.L9944 == 0 )
			{
				outStream.Write("TIA*9944*1" + endOfLineChar);
				segCount++;
			}
			return segCount;
		}

        /// <summary>
        /// Fills the XML farming data object with the same content as the text output and attaches
        /// it to selectedFinancialData. It reruns ProcessForm with notifications off but, unlike
        /// the text output, does not stop early when both totals are zero.
        /// </summary>
        public override void GenerateXMLNetfileSFD(SelectedFinancialDataType selectedFinancialData, int id)
        {
            AgriStabilityAgriInvestProgramFarmingDataType item = new AgriStabilityAgriInvestProgramFarmingDataType();
            
            bool notificationFlag = engMgr.DisableNotification;
            engMgr.DisableNotification = true;
            ProcessForm();
            engMgr.DisableNotification = notificationFlag;

            item.NAICSCode = GetString(row1, "IC");
            if (!row1.IsPartIdNull() && row1.PartId.Length == 9)
                item.PartnershipNumber = row1.PartId;

            string s = GetString(row1, "FrmYear") + GetString(row1, "FrmMon") + GetString(row1, "FrmDay");
            item.FiscalPeriodStartDate = ToXmlDate(s);
            s = GetString(row1, "ToYear") + GetString(row1, "ToMon") + GetString(row1, "ToDay");
            item.FiscalPeriodEndDate = ToXmlDate(s);

            s = GetString(row1, "FarmName");
            if (s.Length > 30) 
                s = s.Substring(0, 30);
            if (s.Length != 0)
            {
                item.FarmName = new FarmName();
                item.FarmName.Value = s;
            }

            try
            {
                if (GetString(row1, "FarmAddr").Length != 0 && GetString(row1, "FarmCP").Length == 6)
                {
                    string s1 = GetString(row1, "FarmAddr").ToUpper();
                    if (s1.Length > 30)
                        s1 = s1.Substring(0, 30);
                    item.FarmAddress = new BusinessAddressType();
                    item.FarmAddress.AddressPostalCode = GetString(row1, "FarmCP");
                    item.FarmAddress.BusinessAddressStreetText = new BusinessAddressStreetText();
                    item.FarmAddress.BusinessAddressStreetText.Value = s1;
                }
            }
            catch (Exception)
            {
            }

            // Any MethodAcc other than "2", including blank, maps to Item1.
            if(GetString(row1, "MethodAcc").Equals("2") )
                item.AccountingMethodCode = AccountingMethodCode.Item2;
            else
                item.AccountingMethodCode = AccountingMethodCode.Item1;
                
           


            if (IsChecked(row1, "Last"))
            {
                item.FinalBusinessYearIndicator = FinalBusinessYearIndicator.Item1;
                item.FinalBusinessYearIndicatorSpecified = true;
            }

            if (!row1.IsYourPerNull() && Nzero(row1.YourPer) && !DblEqual(row1.YourPer, 100))
            {
                s = Convert.ToString((int)(row1.YourPer * 100));
                while (s.Length < 4)
                    s = "0" + s;
                if (s.Length == 4)
                {
                    item.BusinessOwnershipPercent = s;
                    item.BusinessOwnershipPercentSpecified = true;
                }
            }

            // A partner is included when its percentage times 10000 lies strictly between 0 and
            // 1000000, that is, above 0 and below 100.
            bool[] exits = new bool[5];
            int count = 0;
            for (int i = 0; i < 5; i++)
            {
                string s1 = Convert.ToString(i + 1);
                int intV = (int)(ToDbl(row1["P" + s1 + "Per"]) * 10000);
                if (intV > 0 && intV < 1000000)
                {
                    exits[i] = true;
                    count++;
                }
                else
                    exits[i] = false;
            }

            if (count != 0)
            {
                int exId = 0;
                // The array is sized to the count from the first loop. The second loop applies the
                // same test, so exId fills it exactly.
                item.PartnerCoOwnerData = new PartnerCoOwnerDataType[count];

                for (int i = 0; i < 5; i++)
                {
                    if (exits[i])
                    {
                        PartnerCoOwnerDataType pt = new PartnerCoOwnerDataType();
                        item.PartnerCoOwnerData[exId] = pt;
                        exId++;

                        string s1 = Convert.ToString(i + 1);
                        string s2 = GetString("T1163P1", "P" + s1 + "Sin");
                        if (s2.Length == 8)
                            pt.PartnerPIN = s2;
                        else
                            pt.PartnerPIN = "00000000";

                        s = MakeValidName(GetString("T1163P1", "P" + s1 + "FName"), 30);
                        if (s.Length != 0)
                        {
                            pt.PartnerName = new IndividualNameType();
                            pt.PartnerName.GivenName = new GivenName1();
                            pt.PartnerName.GivenName.Value = s;
                        }

                        string s0 = MakeValidName(GetString("T1163P1", "P" + s1 + "LName"), 30);
                        if (s0.Length != 0)
                        {
                            if (pt.PartnerName == null)
                                pt.PartnerName = new IndividualNameType();
                            pt.PartnerName.FamilyName = new FamilyName1();
                            pt.PartnerName.FamilyName.Value = s0;
                        }

                        int intV = (int)(ToDbl(row1["P" + s1 + "Per"]) * 10000);
                        if (intV > 0 && intV < 1000000)
                        {
                            s2 = Convert.ToString(intV);
                            while (s2.Length < 6)
                                s2 = "0" + s2;
                            pt.PartnerBusinessOwnershipPercent = s2;
                        }

                    }
                }
            }

            // Same contact rules as the text output. Any exception is swallowed and leaves
            // whatever contact data was already built.
            try
            {
                if ((GetString(row1, "CtFname").Length != 0 && GetString(row1, "CtLname").Length != 0) ||
                    GetString(row1, "CtBname").Length != 0)
                {
                    item.ContactData = new ContactDataType();
                    s = GetString(row1, "CtFname");
                    if (s.Length > 30)
                        s = s.Substring(0, 30);
                    if (s.Length != 0)
                    {
                        item.ContactData.ContactName = new IndividualNameType();
                        item.ContactData.ContactName.GivenName = new GivenName1();
                        item.ContactData.ContactName.GivenName.Value = MakeValidName(s, 30);
                    }
                    s = GetString(row1, "CtLname");
                    if (s.Length > 30)
                        s = s.Substring(0, 30);
                    if (s.Length != 0)
                    {
                        if (item.ContactData.ContactName == null)
                            item.ContactData.ContactName = new IndividualNameType();
                        
                        item.ContactData.ContactName.FamilyName = new FamilyName1();
                        item.ContactData.ContactName.FamilyName.Value = MakeValidName(s, 30);
                    }
                    s = GetString(row1, "CtBname");
                    if (s.Length > 30)
                        s = s.Substring(0, 30);
                    if (s.Length != 0)
                    {
                        item.ContactData.ContactBusinessName = new ContactBusinessName();
                        item.ContactData.ContactBusinessName.Value = MakeValidName(s, 30);
                    }

                    if (GetString(row1, "CtAdr").Length != 0 && GetString(row1, "Ctcity").Length != 0 &&
                        GetString(row1, "CtPr").Length != 0 && GetString(row1, "CtPC").Length != 0)
                    {
                        s = row1.CtAdr;
                        if (s.Length > 30)
                            s = s.Substring(0, 30);
                        item.ContactData.ContactAddress = new ContactAddressType();
                        item.ContactData.ContactAddress.BusinessAddressStreetText = new BusinessAddressStreetText();
                        item.ContactData.ContactAddress.BusinessAddressStreetText.Value = MakeValidAddress(s, 50);
                       
                        s = row1.Ctcity;
                        if (s.Length > 28)
                            s = s.Substring(0, 28);
                        item.ContactData.ContactAddress.AddressMunicipalityName = new AddressMunicipalityName();
                        item.ContactData.ContactAddress.AddressMunicipalityName.Value = MakeValidAddress(s);
                        item.ContactData.ContactAddress.AddressProvinceCode = XmlProvCode(row1.CtPr);
                        item.ContactData.ContactAddress.AddressPostalCode = row1.CtPC;
                        
                    }
                }
            }
            catch (Exception) { }

            s = GetString(row1, "SolePar");
            if (s.Equals("Sp"))
            {
                item.AgriStabilityAgriInvestProgramBusinessTypeCode = AgriStabilityAgriInvestProgramBusinessTypeCode.Item1;
            }
            else
            {
                item.AgriStabilityAgriInvestProgramBusinessTypeCode = AgriStabilityAgriInvestProgramBusinessTypeCode.Item2;
            }
            try
            {
                if (row1.CtFax_1 != 0 && row1.CtFax != 0)
                {
                    s = Convert.ToString(row1.CtFax_1) + Convert.ToString(row1.CtFax);
                    if (s.Length == 10)
                    {
                        // ContactData is created on demand here and for HasCt, because the name
                        // block above may not have created it.
                        if (item.ContactData == null)
                            item.ContactData = new ContactDataType();
                        item.ContactData.ContactFaxNumber = new NorthAmericanTelephoneNumberType();
                        item.ContactData.ContactFaxNumber.TelephoneAreaCode = Convert.ToString(row1.CtFax_1);
                        item.ContactData.ContactFaxNumber.TelephoneLocalNumber = Convert.ToString(row1.CtFax);
                    }
                }
                if (row1.CtPh_1 != 0 && row1.CtPh != 0)
                {
                    s = Convert.ToString(row1.CtPh_1) + Convert.ToString(row1.CtPh);
                    if (s.Length == 10)
                    {
                        if (item.ContactData == null)
                            item.ContactData = new ContactDataType();
                        item.ContactData.ContactTelephoneNumber = new NorthAmericanTelephoneNumberType();
                        item.ContactData.ContactTelephoneNumber.TelephoneAreaCode = Convert.ToString(row1.CtPh_1);
                        item.ContactData.ContactTelephoneNumber.TelephoneLocalNumber = Convert.ToString(row1.CtPh);
                    }
                }
                
                if (GetString(row1, "HasCt").Equals("Yes"))
                {
                    if (item.ContactData == null)
                        item.ContactData = new ContactDataType();
                    item.ContactData.ContactPersonIndicator = ContactPersonIndicator.Item1;
                    item.ContactData.ContactPersonIndicatorSpecified = true;
                }
            }
            catch (Exception) { }

            s = IsChecked(row1, "feeder") ? "1" : "0";
            // Each checkbox becomes 1 or 0.
            item.FeederAssociationMemberIndicator = Int32.Parse(s);
            s = IsChecked(row1, "land") ? "1" : "0";
            item.LandlordCropShareIndicator = Int32.Parse(s);
            s = IsChecked(row1, "tenant") ? "1" : "0";
            item.TenantCropShareIndicator = Int32.Parse(s);
            // The combined-farm indicator is always set to Item2, whatever was entered.
            item.CombinedFarmOperationData = new CombinedFarmOperationDataType();
            item.CombinedFarmOperationData.CombinedFarmOperationIndicator = CombinedFarmOperationIndicator.Item2;
            s = GetString(row1, "Nisa");
            s = s.Length == 0 ? "00000000" : s;
            if (s.Length != 8)
                while (s.Length < 8)
                    s = "0" + s;
            item.AgriStabilityAgriInvestProgramParticipantIDNumber = s;
            s = Convert.ToString(row1.YearN);
            if (s.Length < 2)
                s = "0" + s;
            item.FarmedYearCount = s;

            s = ProvicialSymbol(GetString(row1, "FarmProv"));
            item.MainFarmsteadProvinceCode = XmlProvCode(s);
            
            // Enum.Parse accepts the numeric strings "1" and "0". CpPrd "No" maps to value 1 and
            // anything else to 0; Aafc follows the same mapping below.
            s = GetString(row1, "CpPrd").Equals("No") ? "1" : "0";
            item.ProductionCycleCompletionIndicator = (ProductionCycleCompletionIndicator)System.Enum.Parse(typeof(ProductionCycleCompletionIndicator), s);
            
            if (GetString(row1, "Dsstr").Equals("Yes"))
            {
                item.ProductionCycleDisasterIndicator = ProductionCycleDisasterIndicator.Item1;
                item.ProductionCycleDisasterIndicatorSpecified = true;
            }
            s = GetString(row1, "Aafc").Equals("No") ? "1" : "0";
            item.PublicOfficeAAFCEmployeeIndicator = (PublicOfficeAAFCEmployeeIndicator)System.Enum.Parse(typeof(PublicOfficeAAFCEmployeeIndicator), s);

            // The first pass over NetTable only counts entries so the arrays can be sized. There
            // are generic lines, page 2 commodities and other commodities. The second pass must
            // apply the same tests, or its indexes run past the arrays.
            TaxDataRep.T1175P2Row row12 = engMgr.DataCache.T1175P2.Rows[rowId] as TaxDataRep.T1175P2Row;
            int lineCount = 0;
            int tCommods = 0;
            int bCommods = 0;
            DataRow dataRow;
            for (int i = 0; i < NetTable.GetLength(0); i++)
            {
                switch (NetTable[i, 2])
                {
                    case "1":
                        dataRow = row1;
                        break;
                    case "2":
                        dataRow = row2;
                        break;
                    case "T1175":
                        dataRow = row12;
                        break;
                    default:
                        dataRow = row3;
                        break;
                }
                double val = ToDbl(dataRow[NetTable[i, 1]]);
                if ((int)val != 0)
                {
                    if (Char.IsDigit(NetTable[i, 0].ToCharArray()[0]))
                    {
                        if (  !NetTable[i, 0].Equals("9950") && !NetTable[i, 0].Equals("9960"))
                            lineCount++;
                    }
                    else if (NetTable[i, 2].Equals("2"))
                        tCommods++;
                    else
                        bCommods++;
                }
            }

            // Reserves the slot filled by the explicit 9944 line in the second pass.
            if (row1.L9944 == 0)
                lineCount++;

            int g2 = 0;
            CommodityType[] t5commodity2 = null;
            CommodityType[] t5commodity3 = null;
            CommodityTotalReturnLineType[] cRet2 = null;
            GenericReturnLineType[] rl = null;
            
            // One commodity total is made for each page that has at least one commodity amount, so
            // g2 is 0, 1 or 2.
            if (tCommods != 0)
                g2++;
            if (bCommods != 0)
                g2++;
            if (g2 != 0)
            {
                cRet2 = new CommodityTotalReturnLineType[g2];
                if (tCommods != 0)
                    t5commodity2 = new CommodityType[tCommods];

                if (bCommods != 0)
                    t5commodity3 = new CommodityType[bCommods];
            }

            if (lineCount != 0)
                rl = new GenericReturnLineType[lineCount];

            int lineid = 0;
            int c2id = 0;
            int c3id = 0;

            for (int i = 0; i < NetTable.GetLength(0); i++)
            {
                switch (NetTable[i, 2])
                {
                    case "1":
                        dataRow = row1;
                        break;
                    case "2":
                        dataRow = row2;
                        break;
                    case "T1175":
                        dataRow = row12;
                        break;
                    default:
                        dataRow = row3;
                        break;
                }
                double val = ToDbl(dataRow[NetTable[i, 1]]);
                if ((int)val != 0)
                {
                    val = Math.Round(val, 2);
                    if (Char.IsDigit(NetTable[i, 0].ToCharArray()[0]))
                    {
                        if (!NetTable[i, 0].Equals("9950") && !NetTable[i, 0].Equals("9960"))
                        {
                            val = Math.Round(val, 2);
                            rl[lineid++] = RTLine(NetTable[i, 0], val, "T1163", -1);
                        }
                    }
                    else
                    {
                        CommodityType ct = new CommodityType();
                        // The amount is sent as its truncated integer after rounding to cents. The
                        // code is padded to three digits as in the text output.
                        ct.CommodityAmount = Convert.ToString((int) val);
                        string s2 = dataRow[NetTable[i, 0]].ToString();
                        while (s2.Length < 3)
                            s2 = "0" + s2;
                        ct.CommodityCode = s2;

                        if (NetTable[i, 2].Equals("2"))
                            t5commodity2[c2id++] = ct;
                        else
                            t5commodity3[c3id++] = ct;
                    }
                }
            }
            if (row1.L9944 == 0)
                rl[lineid++] = RTLineN("9944", 1);
                                   
            
            // When both exist, the page 2 total (9950) comes first and the page 3 total (9960)
            // second.
            if(g2 != 0)
            {
                int id3 = 0;
                if (tCommods != 0)
                {
                    cRet2[id3] = new CommodityTotalReturnLineType();
                    cRet2[id3].Commodity = t5commodity2;
                    cRet2[id3].CommodityTotalFieldCode = CommodityTotalFieldCode.Item9950;
                    cRet2[id3].FieldAmount = Convert.ToString(row2.L9950);
                    id3++;
                }
                if (bCommods != 0)
                {
                    cRet2[id3] = new CommodityTotalReturnLineType();
                    cRet2[id3].Commodity = t5commodity3;
                    cRet2[id3].CommodityTotalFieldCode = CommodityTotalFieldCode.Item9960;
                    cRet2[id3].FieldAmount = Convert.ToString(row3.L9960);
                }

                item.CommodityTotalReturnLine = cRet2;
            }

            
            if(lineCount != 0 )
                item.ReturnLine = rl; 
            
            selectedFinancialData.Item = item;            
            selectedFinancialData.ItemElementName = ItemChoiceType.AgriStabilityAgriInvestProgramFarmingData;            
        }
		#endregion 

		#region Clear

		/// <summary>
		/// Blanks every column except SIN in the three T1163 tables through SetData. It returns
		/// false when any step throws and true otherwise.
		/// </summary>
		public static bool ClearForm(TaxEngineManager engMgr, int row_id)
		{
            TaxDataRep.T1163P1Row row1 = engMgr.DataCache.T1163P1.Rows[row_id] as TaxDataRep.T1163P1Row;
            TaxDataRep.T1163P2Row row2 = engMgr.DataCache.T1163P2.Rows[row_id] as TaxDataRep.T1163P2Row;
            TaxDataRep.T1163P3Row row3 = engMgr.DataCache.T1163P3.Rows[row_id] as TaxDataRep.T1163P3Row;

			try
			{
				// Processing is suspended so each SetData call does not trigger recomputation. The
				// finally block resumes it and refreshes T1163P1 even when clearing fails.
				engMgr.SuspendProcessing(true);
				foreach(DataColumn column in row1.Table.Columns)
				{
                    if (!column.ColumnName.Equals("SIN"))
					    engMgr.SetData("T1163P1", column.ColumnName, "");
				}
				foreach(DataColumn column in row2.Table.Columns)
				{
                    if (!column.ColumnName.Equals("SIN"))
                        engMgr.SetData("T1163P2", column.ColumnName, "");
				}
				foreach(DataColumn column in row3.Table.Columns)
				{
                    if (!column.ColumnName.Equals("SIN"))
                        engMgr.SetData("T1163P3", column.ColumnName, "");
				}
			}
			catch (Exception)
			{
				return false;			
			}
			finally
			{
				engMgr.ResumeProcessing();
				engMgr.RefreshTable("T1163P1");				
			}
			return true;
		}		

		#endregion 

		/// <summary>
		/// Each entry gives the reported line code or commodity-code column, the amount column, and
		/// the source row ("1", "2", "3" or "T1175"). A first column starting with a letter names a
		/// column whose value is the commodity code. NetfileErrors and both filing methods depend
		/// on this order and format.
		/// </summary>
		private static string[,] NetTable = new string[,]
		{
			{"9950", "L9950", "2"},
			{"C21", "C31", "2"}, {"C22", "C32", "2"}, {"C23", "C33", "2"}, {"C24", "C34", "2"},
			{"C25", "C35", "2"}, {"C26", "C36", "2"}, {"C27", "C37", "2"}, {"C28", "C38", "2"},
			{"C29", "C39", "2"}, {"C210", "C310", "2"}, {"C211", "C311", "2"}, {"C212", "C312", "2"},
			{"C213", "C313", "2"}, {"C214", "C314", "2"}, {"C215", "C315", "2"}, {"C216", "C316", "2"},
			{"C217", "C317", "2"}, {"C218", "C318", "2"}, {"C219", "C319", "2"}, {"C220", "C320", "2"},
			{"C221", "C321", "2"}, {"C222", "C322", "2"}, {"C223", "C323", "2"}, {"C224", "C324", "2"},
			{"C225", "C325", "2"}, {"C226", "C326", "2"}, {"C227", "C327", "2"}, {"C228", "C328", "2"},
			{"9540", "L9540", "2"}, {"9544", "L9544", "2"}, {"9574", "L9574", "2"}, {"9575", "L9575", "2"},
			{"9601", "L9601", "2"}, {"9605", "L9605", "2"}, {"9607", "L9607", "2"}, {"9610", "L9610", "2"},
			{"9611", "L9611", "2"}, {"9612", "L9612", "2"}, {"9613", "L9613", "2"}, {"9614", "L9614", "2"},
			{"9600", "L9600", "2"},
			{"or22", "or32", "2"}, {"or23", "or33", "2"},
			{"9960", "L9960", "3"},
			{"C21", "C31", "3"}, {"C22", "C32", "3"}, {"C23", "C33", "3"}, {"C24", "C34", "3"},
			{"C25", "C35", "3"}, {"C26", "C36", "3"}, {"C27", "C37", "3"}, {"C28", "C38", "3"},
			{"C29", "C39", "3"}, {"C210", "C310", "3"}, {"C211", "C311", "3"}, {"C212", "C312", "3"},
			{"C213", "C313", "3"}, {"C214", "C314", "3"},
			{"9661", "L9661", "3"}, {"9662", "L9662", "3"}, {"9663", "L9663", "3"}, {"9665", "L9665", "3"},
			{"9713", "L9713", "3"}, {"9714", "L9714", "3"}, {"9764", "L9764", "3"}, {"9799", "L9799", "3"},
			{"9801", "L9801", "3"}, {"9802", "L9802", "3"}, {"9815", "L9815", "3"}, {"9822", "L9822", "3"},
			{"9836", "L9836", "3"}, {"9953", "L9953", "3"},
			{"ex22", "ex32", "3"}, {"ex23", "ex33", "3"}, {"ex24", "ex34", "3"}, {"ex25", "ex35", "3"},
			{"ex26", "ex36", "3"}, {"ex27", "ex37", "3"}, {"ex28", "ex38", "3"}, {"ex29", "ex39", "3"},
			{"ex210", "ex310", "3"}, {"ex211", "ex311", "3"}, {"ex212", "ex312", "3"}, {"ex213", "ex313", "3"},
			{"ex214", "ex314", "3"}, {"ex215", "ex315", "3"}, {"ex216", "ex316", "3"}, {"ex217", "ex317", "3"},
			{"ex218", "ex318", "3"},
			{"9760", "L9760", "3"}, {"9765", "L9765", "3"}, {"9792", "L9792", "3"}, {"9795", "L9795", "3"},
			{"9796", "L9796", "3"}, {"9798", "L9798", "3"}, {"9804", "L9804", "3"}, {"9805", "L9805", "3"},
			{"9807", "L9807", "3"}, {"9808", "L9808", "3"}, {"9809", "L9809", "3"}, {"9810", "L9810", "3"},
			{"9811", "L9811", "3"}, {"9816", "L9816", "3"}, {"9819", "L9819", "3"}, {"9820", "L9820", "3"},
			{"9821", "L9821", "3"}, {"9823", "L9823", "3"}, {"9824", "L9824", "3"}, {"9825", "L9825", "3"},
			{"9826", "L9826", "3"}, {"9827", "L9827", "3"}, {"9829", "L9829", "3"}, {"9935", "L9935", "3"},
			{"9936", "L9936", "3"}, {"9937", "L9937", "3"}, {"9938", "L9938", "3"}, {"9896", "L9896", "3"},
			{"Nex21", "Nex31", "3"}, {"Nex22", "Nex32", "3"}, {"Nex23", "Nex33", "3"}, {"Nex24", "Nex34", "3"},
			{"Nex25", "Nex35", "3"}, {"Nex26", "Nex36", "3"}, {"Nex27", "Nex37", "3"}, {"Nex28", "Nex38", "3"},
			{"9959", "L9959N", "1"}, {"9968", "L9968", "1"}, {"9969", "L9969N", "1"}, {"9940", "L9940", "1"},
			{"9941", "L9941", "1"}, {"9942", "L9942", "1"}, {"9944", "L9944", "1"}, {"9934", "L9934", "1"},
			{"9974", "L9974", "1"}, {"9946", "L9946N", "1"},
			{"9900", "LineG", "3"}, {"9901", "LineI", "3"},
			{"9923", "L9923", "T1175"}, {"9924", "L9924", "T1175"}, {"9929", "L9929", "T1175"}, {"9930", "L9930", "T1175"},
			{"9931", "L9931", "T1175"}, {"9932", "L9932", "T1175"}, {"9933", "L9933", "T1175"}
		};
	}
}
