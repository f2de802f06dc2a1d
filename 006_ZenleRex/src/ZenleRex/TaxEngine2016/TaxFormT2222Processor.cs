/*
 * Fills one T2222 row from two date periods and a list of attached rows, then writes its final
 * line into Line255 of taxable income. ProcessForm parses each period's yyyyMMdd start and end
 * strings into an inclusive day count and a month count. It rejects periods under six months and
 * overlapping periods by reporting an error and clearing the bad date fields. It then files each
 * count under zone A or B according to Zn1 and Zn2. ProcessT2222Att totals the attached rows into
 * Col6T and Col7T, which must happen before Line18 and Line19 read them.
 */
using System;

namespace ZenleRex.TaxEngine 
{
	public class TaxFormT2222Processor :  TaxFormProcessor
	{
		public TaxFormT2222Processor(TaxEngineManager currentEngineMgr) : base(currentEngineMgr)
		{
		}

		/// <summary>
		/// Sets Col6 or Col7 on each T2222Att row and stores their sums in Col6T and Col7T of the
		/// given row. If a row throws, the loop stops silently and the totals reached so far are
		/// still stored.
		/// </summary>
		private void ProcessT2222Att( TaxDataRep.T2222Row t2222)
		{
			// The loop below sets this variable to each row in turn.
			TaxDataRep.T2222AttRow rowuser = null;
			double col6Total = 0;
			double col7Total = 0;


			System.Data.DataTable tbT2222Att = engMgr.FindTable("T2222Att");
			if (tbT2222Att != null)
			{
				try
				{
					for (int i = 0; i < tbT2222Att.Rows.Count; i++)
					{
						rowuser = engMgr.DataCache.T2222Att.Rows[i] as TaxDataRep.T2222AttRow;
						if (rowuser != null)
						{
					
							// Zone is uppercased and kept only if it is A or B, otherwise it
							// becomes empty; the field is written back only when that changes it,
							// so "a" is stored as "A".
							if (!rowuser.IsZoneNull())
							{
								string sZone =  rowuser.Zone;
								if (sZone .Length != 0)
									sZone = sZone.ToUpper();
								if (!(sZone.Equals("A") || sZone .Equals("B")))
									sZone = "";
								if (!( rowuser .Zone .Equals(sZone )))
									rowuser .Zone = sZone ;
							}
					
							// Zone A puts the smallest of Col3, Col4 and Col5 into Col6 and zeroes
							// Col7, zone B does the same into Col7, and any other zone zeroes
							// both. Example: Col3 900, Col4 600, Col5 750 gives 600.
							if (!rowuser.IsZoneNull() && rowuser.Zone .Equals("A") ) // A
							{
								rowuser.Col7 = 0;
								rowuser.Col6 = rowuser.Col3 ;
								if (rowuser.Col6 > rowuser.Col4) rowuser.Col6 = rowuser.Col4 ;
								if (rowuser.Col6 > rowuser.Col5) rowuser.Col6 = rowuser.Col5 ;
							}
							else if (!rowuser.IsZoneNull() && rowuser.Zone .Equals("B")) // B
							{
								rowuser.Col6 = 0;
								rowuser.Col7 = rowuser.Col3 ;
								if (rowuser.Col7 > rowuser.Col4) rowuser.Col7 = rowuser.Col4 ;
								if (rowuser.Col7 > rowuser.Col5) rowuser.Col7 = rowuser.Col5 ;
							}	
							else
							{
								rowuser.Col6 = 0;
								rowuser.Col7 = 0;
							}

							col6Total += rowuser.Col6;
							col7Total += rowuser.Col7;
						}
					}
				}
				catch (Exception)
				{}
			}
			t2222.Col6T = col6Total;
			t2222.Col7T = col7Total;



		}


		public override string ProcessForm()
		{
			// Returns "UserIncome" with nothing changed when the row at rowId is not a T2222Row.
			TaxDataRep.T2222Row rowuser = engMgr.DataCache.T2222.Rows[rowId] as TaxDataRep.T2222Row;
			if (rowuser == null) return "UserIncome";

			int taxyear = TaxEngineManager.TAX_YEAR ;
			// Day counts are cut off at this last day: the year's end, or the pre-bankruptcy date
			// when the engine is bankrupt.
			DateTime lastDay1 = new DateTime(taxyear, 12, 31);
			if (engMgr.IsBankrupt) lastDay1 = engMgr.PreBankruptDate;


			int NdA1 = 0 ;
			int NdA2 = 0 ;
			// All four zone day counts restart at zero, so a zone not chosen below keeps zero
			// rather than an older value.
			rowuser.NdA1 = rowuser.NdA2 = 0;
			rowuser.NdB1 = rowuser.NdB2 = 0;
			// Empty zones default to A for the first period and B for the second.
			if (GetString(rowuser, "Zn1").Length == 0) rowuser.Zn1 = "A";
			if (GetString(rowuser, "Zn2").Length == 0) rowuser.Zn2 = "B";

			DateTime D1 = DateTime.Now, D2 = DateTime.Now, D3 = DateTime.Now, D4 = DateTime.Now;

			int m1;
			int m2;
			int day1, day2;
			string sDate1 = GetString(rowuser, "FDate1");
			string sDate2 = GetString(rowuser, "TDate1");
			// A value of -1 marks the period as not counted; the overlap check below runs only
			// when both periods got a month count.
			int nMonthDiff_1 = -1;
			if (sDate1.Length == 8 && sDate2.Length == 8)
			{
				try
				{

					// A start year other than the tax year is clamped to the tax year's first day
					// and the months before it are added back. A start two or more years earlier
					// adds 12; otherwise it adds 12 minus the start month plus 1, so month 9 adds
					// 4.
					int nMonthAdjust = 0;
					if (! sDate1 .Substring (0, 4).Equals(TaxEngineManager.TAX_YEARST))
					{
						if (Convert.ToInt32(sDate1.Substring(0,4)) < (TaxEngineManager.TAX_YEAR -1))
							nMonthAdjust = 12;
						else
							nMonthAdjust = 12 - Convert.ToInt32(sDate1 .Substring (4,2)) + 1;
						sDate1 = TaxEngineManager.TAX_YEARST  + "0101";
					}
				
					// An end in the following year is clamped to the tax year's last day and adds
					// its month number, so month 2 adds 2. An end in any other year keeps its
					// month and day, which are read in the tax year.
					if ( !sDate2 .Substring (0, 4).Equals(TaxEngineManager.TAX_YEARST ) && Convert.ToInt32(sDate2.Substring(0, 4)) == (TaxEngineManager.TAX_YEAR + 1))
					{
						nMonthAdjust += Convert.ToInt32(sDate2 .Substring (4,2)); 
						sDate2 = TaxEngineManager.TAX_YEARST  + "1231";	
					}

					m1 = Convert.ToInt32(sDate1.Substring(4, 2));
					day1 = Convert.ToInt32(sDate1.Substring(6, 2));
					D1 = new DateTime(taxyear, m1, day1);
					try
					{
						m2 = Convert.ToInt32(sDate2.Substring(4, 2));
						day2 = Convert.ToInt32(sDate2.Substring(6, 2));
						D2 = new DateTime(taxyear, m2, day2); 

						// Counts only when the start precedes both the cut-off day and the end.
						// Days are inclusive, so the first and last day of a 31-day month give 31.
						if (lastDay1 > D1  && D2 > D1)
						{
							if (D2 > lastDay1) D2 = lastDay1;
							TimeSpan ts1 = D2 - D1;
							NdA1 = ts1.Days  + 1;
							nMonthDiff_1 = m2 - m1 + 1 + nMonthAdjust;
							// Fewer than six months zeroes the count, reports an error and clears
							// the end date with notifications forced on, then restores the earlier
							// notification setting. For example, months 3 to 7 inside the tax year
							// give 5.
							if ( m2 - m1 + 1 + nMonthAdjust < 6)
							{
								NdA1 = 0;
								engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.T2222_SPAN_LESS6Months);
								bool flag = engMgr.EnableInMemDbNotification;
								engMgr.EnableInMemDbNotification = true;
								if (!rowuser.IsTDate1Null() && !rowuser.TDate1.Equals(""))
									rowuser.TDate1 = "";
								engMgr.EnableInMemDbNotification = flag;
							}
						}
					}
					catch (Exception)
					{
						// A bad end date clears only TDate1, and a bad start date in the outer
						// catch clears FDate1; either way the period counts zero days.
						NdA1 = 0;
						rowuser.TDate1 = "";
						engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.DateNotValid);
					}
				}
				catch (Exception)
				{
					NdA1 = 0;
					rowuser.FDate1 = "";
					engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.DateNotValid);
				}
			}
			
		
			sDate1 = GetString(rowuser, "FDate2");
			sDate2 = GetString(rowuser, "TDate2");
			int nMonthDiff_2 = -1;
			if (sDate1.Length == 8 && sDate2.Length == 8)
			{

				try
				{

					int nMonthAdjust = 0;
					if (! sDate1 .Substring (0, 4).Equals(TaxEngineManager.TAX_YEARST))
					{
						if (Convert.ToInt32(sDate1.Substring(0,4)) < (TaxEngineManager.TAX_YEAR  -1))
							nMonthAdjust = 12;
						else
							nMonthAdjust = 12 - Convert.ToInt32(sDate1 .Substring (4,2)) + 1;
						sDate1 = TaxEngineManager.TAX_YEARST  + "0101";
					}
				
					if ( !sDate2 .Substring (0, 4).Equals(TaxEngineManager.TAX_YEARST ) && Convert.ToInt32(sDate2.Substring(0, 4)) == TaxEngineManager.TAX_YEAR  + 1)
					{
						nMonthAdjust += Convert.ToInt32(sDate2 .Substring (4,2)); 
						sDate2 = TaxEngineManager.TAX_YEARST  + "1231";	
					}

					m1 = Convert.ToInt32(sDate1.Substring(4, 2));
					day1 = Convert.ToInt32(sDate1.Substring(6, 2));
					D3 = new DateTime(taxyear, m1, day1);
					try
					{
						m2 = Convert.ToInt32(sDate2.Substring(4, 2));
						day2 = Convert.ToInt32(sDate2.Substring(6, 2));
						D4 = new DateTime(taxyear, m2, day2); 
						
						if (lastDay1 > D3 && D4 > D3)
						{
							if (D4 > lastDay1) D4 = lastDay1;
							NdA2 = D4.Subtract(D3).Days + 1;
							nMonthDiff_2 = m2 - m1 + 1 + nMonthAdjust;
							if (m2 - m1 + 1 + nMonthAdjust < 6)
							{
								NdA2 = 0;
								engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.T2222_SPAN_LESS6Months);
								bool flag = engMgr.EnableInMemDbNotification;
								engMgr.EnableInMemDbNotification = true;
								if (!rowuser.IsTDate2Null() && !rowuser.TDate2.Equals(""))
									rowuser.TDate2 = "";
								engMgr.EnableInMemDbNotification = flag;
							
							}
						}
					}
					catch (Exception)
					{
						NdA2 = 0;
						bool flag = engMgr.EnableInMemDbNotification;
						engMgr.EnableInMemDbNotification = true;
						if (!rowuser.IsTDate2Null() && !rowuser.TDate2.Equals(""))
							rowuser.TDate2 = "";
						engMgr.EnableInMemDbNotification = flag;
						engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.DateNotValid);
					}
				}
				catch (Exception)
				{
					NdA2 = 0;
					bool flag = engMgr.EnableInMemDbNotification;
					engMgr.EnableInMemDbNotification = true;
					if (!rowuser.IsFDate2Null() && !rowuser.FDate2.Equals(""))
						rowuser.FDate2 = "";
					engMgr.EnableInMemDbNotification = flag;
					engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.DateNotValid);
				}
			}

			if (nMonthDiff_1 != -1 && nMonthDiff_2 != -1)
			{
				// Periods that only share an end day are not treated as overlapping; periods
				// starting on the same day are.
				if ( (D1 >= D3) && ( D1 < D4) || ( (D3 > D1) && ( D3 < D2) ) )
				{
					NdA1 = 0;
					NdA2 = 0;
					engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.T2222_AandBOverlap);
					bool flag = engMgr.EnableInMemDbNotification;
					engMgr.EnableInMemDbNotification = true;
					rowuser.TDate1 = "";
					rowuser.TDate2 = "";
					engMgr.EnableInMemDbNotification = flag;
				}
			}

			// Zones are reread by table and column name and normalized as in the attached rows.
			// The period's day count goes to the A or B field of that zone, and an invalid zone is
			// stored empty and counts nowhere.
			sDate1 = GetString("T2222", "Zn1");
			if (sDate1.Length != 0)
				sDate1 = sDate1.ToUpper();
			if (!( sDate1.Equals ("A") || sDate1.Equals ("B") ))
				sDate1 = "";
			rowuser.Zn1 = sDate1;
			if (sDate1 .Equals ("A"))
				rowuser.NdA1 = NdA1;
			else if (sDate1 .Equals ("B"))
				rowuser.NdB1 = NdA1;

			sDate1 = GetString("T2222", "Zn2");
			if (sDate1.Length != 0)
				sDate1 = sDate1.ToUpper();
			if (!( sDate1.Equals ("A") || sDate1.Equals ("B") ))
				sDate1 = "";
			rowuser.Zn2 = sDate1;
			if (sDate1 .Equals ("A"))
				rowuser.NdA2 = NdA2;
			else if (sDate1 .Equals ("B"))
				rowuser.NdB2 = NdA2;
		
			rowuser.NdAT = rowuser.NdA1 + rowuser.NdA2;
			rowuser.NdBT = rowuser.NdB1 + rowuser.NdB2;

			// Each zone total is capped at the year's day count with an error, which also bounds
			// the short casts below.
			int totalDays = TaxFormProcessor.NumberOfDaysInYear;
			if (rowuser.NdAT > totalDays)
			{
				engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.T2222DaysError, "A", Convert.ToString(totalDays));
				rowuser.NdAT = totalDays;
			}
			if (rowuser.NdBT > totalDays)
			{
				engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.T2222DaysError,  "B", Convert.ToString(totalDays));
				rowuser.NdBT = totalDays;
			}

			ProcessT2222Att( rowuser);
			// Zone A days are multiplied by 11.0 and zone B days by 5.5. Line6_1, Line8, Line11_1
			// and Line13 are read as already stored on the row.
			rowuser.Line5_1 = (short)rowuser .NdAT ;
			rowuser.Line5 = rowuser.Line5_1 * 11.0;
			rowuser.Line6 = rowuser.Line6_1 * 11.0;
			rowuser.Line7 = rowuser.Line5 + rowuser.Line6;
			rowuser.Line9 = Sub(rowuser.Line7, rowuser.Line8);

			rowuser.Line10_1 = (short)rowuser .NdBT ;
			rowuser.Line10 = rowuser.Line10_1 * 5.5;
			rowuser.Line11 = rowuser.Line11_1 * 5.5;
			rowuser.Line12 = rowuser.Line10 + rowuser.Line11;
			rowuser.Line14 = Sub(rowuser.Line12, rowuser.Line13);

			rowuser.Line15 = rowuser.Line9 + rowuser.Line14;
			rowuser.Line16_1 = userNetIncome.Line236;
			// Line17 is Line15 capped at 20% of Line236; for example, a Line236 of 50000 caps it
			// at 10000.
			rowuser.Line16 = rowuser.Line16_1 *  0.20;

			rowuser.Line17 = rowuser.Line15;
			if (rowuser.Line17 > rowuser.Line16) rowuser.Line17 = rowuser.Line16;
			rowuser.Line18 = rowuser.Col6T;
			// Only half of the Col7 total counts, so a Col7T of 800 gives a Line19 of 400.
			rowuser.Line19_1 = rowuser.Col7T;
			rowuser.Line19 = rowuser.Line19_1 * 0.5;
			rowuser.Line20 = rowuser.Line18 + rowuser.Line19;
			rowuser.Line21 = rowuser.Line17 + rowuser.Line20;

			// On success the result feeds Line255 and the method returns "UserTaxableIncome".
			userTaxableIncome.Line255 = rowuser.Line21;
			return "UserTaxableIncome";
			
		}		
	}

}
