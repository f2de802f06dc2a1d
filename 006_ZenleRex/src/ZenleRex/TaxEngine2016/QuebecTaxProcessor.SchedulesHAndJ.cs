using System;
using System.Collections.Specialized;


namespace ZenleRex.TaxEngine
{
	/// <summary>
	/// This is a derived class of ProvincialTaxProcessor in NativeDelegates;
	/// or rather, an implementation of the abstract class.
	/// This specific class will build a Quebec return.
	/// </summary>
	public partial class QuebecTaxProcessor : ProvincialTaxProcessor
	{
		#region Annexe H WorkSheets
		/// <summary>
		/// Returns 0 if date is invalid; number of days between From and To otherwise;
		/// From = "0101" for example means Jan 1.
		/// </summary>
		/// <param name="year">The year that Start date and End date are in</param>
		/// <param name="Fcol">Start date column name</param>
		/// <param name="Tcol">End date column name</param>
		/// <returns>Days between Start date and End date</returns>
		private int NumberOfDays(int year, string Fcol, string Tcol)
		{
			int fMon = 0;
			int fDay = 0;
			int tMon = 0;
			int tDay = 0;

			// 07/07/2011 bugfix: just protecting against casting exceptions.
			if (!TP_H.IsNull(Fcol) && !TP_H.IsNull(Tcol))
			{
				string from = (string)TP_H[Fcol];
				string to = (string)TP_H[Tcol];
				if (from.Length == 4 && to.Length == 4
					&& int.TryParse(from.Substring(0, 2), out fMon)
					&& int.TryParse(from.Substring(2), out fDay)
					&& int.TryParse(to.Substring(0, 2), out tMon)
					&& int.TryParse(to.Substring(2), out tDay))
				{
					// This only screens the upper bounds; zero or impossible dates are left to the
					// DateTime constructor below.
					if (!(fMon > 12 || fDay > 31 || tMon > 12 || tDay > 31))
					{
						try
						{
							// Month or day 0, or a day past the month's end such as "0230", makes
							// the DateTime constructor throw; the catch turns that into 0 days.
							DateTime f = new DateTime(year, fMon, fDay);
							DateTime t = new DateTime(year, tMon, tDay);
							if (t > f)
							{
								TimeSpan s = t - f;
								// The count includes both ends, so "0101" to "0103" gives 3 days;
								// equal dates fall through and return 0, as does an end date
								// before the start.
								return s.Days + 1;
							}
						}
						catch (System.Exception)
						{
							return 0;
						}
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Pre-processing for Annexe H.
		/// 03/13/2010 Update for tax year 2009. The rules about Short Year was changed so that
		/// Annexe H will be used maximum three times (for three years) where previous tax years
		/// allowed only twice.
		/// </summary>
		private void PreProcessSH()
		{
			// The three periods are counted in the prior, current and next tax year, so a Dec 31
			// to Jan 1 span is continuous across two columns.
			int cnt1 = NumberOfDays(TaxEngineManager.TAX_YEAR - 1, "L64F_1", "L64T_1");
            int cnt2 = NumberOfDays(TaxEngineManager.TAX_YEAR, "L66F_1", "L66T_1");
			int cnt3 = NumberOfDays(TaxEngineManager.TAX_YEAR + 1, "L68F_1", "L68T_1");

			int dayExist12 = 0;
			int dayExist22 = 0;
			int dayExist32 = 0;
			// The day counts for the first person are only taken when L10_1 holds text; otherwise
			// they stay 0 and every flag derived from them below is cleared.
			if (!TP_H.IsL10_1Null() && TP_H.L10_1.Length != 0)
			{
				dayExist12 = NumberOfDays(TaxEngineManager.TAX_YEAR - 1, "L24F_1", "L24T_1");
				dayExist22 = NumberOfDays(TaxEngineManager.TAX_YEAR, "L26F_1", "L26T_1");
				dayExist32 = NumberOfDays(TaxEngineManager.TAX_YEAR + 1, "L28F_1", "L28T_1");
			}

			int dayExist13 = 0;
			int dayExist23 = 0;
			int dayExist33 = 0;
			if (!TP_H.IsL10_2Null() && TP_H.L10_2.Length != 0)
			{
				dayExist13 = NumberOfDays(TaxEngineManager.TAX_YEAR - 1, "L24F_2", "L24T_2");
				dayExist23 = NumberOfDays(TaxEngineManager.TAX_YEAR, "L26F_2", "L26T_2");
				dayExist33 = NumberOfDays(TaxEngineManager.TAX_YEAR + 1, "L28F_2", "L28T_2");
			}

			// The raw count goes to the Lxx field and the capped copy to LxxN; only the LxxN
			// copies are limited to 365 below, so a leap-year 366 survives in Lxx.
			TP_H.L64N_1 = TP_H.L64_1 = cnt1;
			TP_H.L66N_1 = TP_H.L66_1 = cnt2;
			TP_H.L68N_1 = TP_H.L68_1 = cnt3;
			TP_H.L24N_1 = TP_H.L24_1 = dayExist12;
			TP_H.L26N_1 = TP_H.L26_1 = dayExist22;
			TP_H.L28N_1 = TP_H.L28_1 = dayExist32;

			TP_H.L24N_2 = TP_H.L24_2 = dayExist13;
			TP_H.L26N_2 = TP_H.L26_2 = dayExist23;
			TP_H.L28N_2 = TP_H.L28_2 = dayExist33;

            // 03/13/2010 Update for tax year 2009
            // Restrict all days to no more than 365 days as before.
            if (TP_H.L64N_1 > 365) TP_H.L64N_1 = 365;
            if (TP_H.L66N_1 > 365) TP_H.L66N_1 = 365;
			if (TP_H.L68N_1 > 365) TP_H.L68N_1 = 365;

            if (TP_H.L24N_1 > 365) TP_H.L24N_1 = 365;
			if (TP_H.L26N_1 > 365) TP_H.L26N_1 = 365;
			if (TP_H.L28N_1 > 365) TP_H.L28N_1 = 365;

            if (TP_H.L24N_2 > 365) TP_H.L24N_2 = 365;
			if (TP_H.L26N_2 > 365) TP_H.L26N_2 = 365;
			if (TP_H.L28N_2 > 365) TP_H.L28N_2 = 365;

            // 03/14/2013 reordered to avoid confusion
            // 02/09/2015 Line73/75 changed to Line74/76
            if (cnt2 == 365 || cnt2 == 366)
            {
                TP_H.L74 = "";
                TP_H.L76 = "Yes";
            }
            else if (cnt2 > 182)
			{
				TP_H.L74 = "Yes";
				TP_H.L76 = "";
			}
			else
			{
				TP_H.L74 = "";
				TP_H.L76 = "";
			}

            // 02/19/2016 No more than three Annexe H allowed in TY2015
            if ((cnt1 + cnt2 >= 365 && !TP_H.IsL64T_1Null() && TP_H.L64T_1.Equals("1231")
                && !TP_H.IsL66F_1Null() && TP_H.L66F_1.Equals("0101"))
			|| (cnt2 + cnt3 >= 365 && !TP_H.IsL66T_1Null() && TP_H.L66T_1.Equals("1231")
                && !TP_H.IsL68F_1Null() && TP_H.L68F_1.Equals("0101")))
			{
				TP_H.L78 = "Yes";
			}
			else
			{
				TP_H.L78 = "";
			}

            // 03/14/2013 reordered
            if (dayExist22 == 365 || dayExist22 == 366)
			{
				TP_H.L34_1 = "";
				TP_H.L36_1 = "Yes";
			}
			else if (dayExist22 > 182)
			{
				TP_H.L34_1 = "Yes";
				TP_H.L36_1 = "";
			}
			else
			{
				TP_H.L34_1 = "";
				TP_H.L36_1 = "";
			}

            // 02/19/2016 No more than three Annexe H allowed in TY2015
            if (dayExist22 == 365 || dayExist22 == 366 || 
                (dayExist12 + dayExist22 >= 365 
					&& !TP_H.IsL24T_1Null() && TP_H.L24T_1.Equals("1231")
					&& !TP_H.IsL26F_1Null() && TP_H.L26F_1.Equals("0101"))
			|| (dayExist22 + dayExist32 >= 365 
					&& !TP_H.IsL26T_1Null() && TP_H.L26T_1.Equals("1231")
					&& !TP_H.IsL28F_1Null() && TP_H.L28F_1.Equals("0101")))
			{
				TP_H.L38_1 = "Yes";
			}
			else
			{
				TP_H.L38_1 = "";
			}

            // 03/14/2013 reordered to avoid confusion
            if (dayExist23 == 365 || dayExist23 == 366)
			{
				TP_H.L34_2 = "";
				TP_H.L36_2 = "Yes";
			}
			else if (dayExist23 > 182)
			{
				TP_H.L34_2 = "Yes";
				TP_H.L36_2 = "";
			}
			else
			{
				TP_H.L34_2 = "";
				TP_H.L36_2 = "";
			}

            // 02/19/2016 No more than three Annexe H allowed in TY2015
            if (dayExist23 == 365 || dayExist23 == 366 
				|| (dayExist13 + dayExist23 >= 365 
					&& !TP_H.IsL24T_2Null() && TP_H.L24T_2.Equals("1231")
					&& !TP_H.IsL26F_2Null() && TP_H.L26F_2.Equals("0101"))
				|| (dayExist23 + dayExist33 >= 365 
					  && !TP_H.IsL26T_2Null() && TP_H.L26T_2.Equals("1231")
					  && !TP_H.IsL28F_2Null() && TP_H.L28F_2.Equals("0101")))
			{
				TP_H.L38_2 = "Yes";
			}
			else
			{
				TP_H.L38_2 = "";
			}
		}

		/// <summary>
		/// This method reads in all tax amounts and gives them back to AnnexeH datatables.
		/// </summary>
		private void ProcessSH()
		{
			// First, set default for Column 2
			TP_H.Line41_1 = VAL_SHLine41;
			TP_H.Line43_1 = VAL_SHLine43;
			TP_H.Line41_2 = VAL_SHLine41;
			TP_H.Line43_2 = VAL_SHLine43;

			// Calculation occurs only when the given tables are updated
			if (!ProcessingTableName.Equals("TP_H")
				&& !ProcessingTableName.Equals("UserInfo"))
			{
				return;
			}

			// Pre process the given table to update calculated fields
			PreProcessSH();

			// Mailing address check
			if (!IsChecked(TP_H, "Add_1"))
			{
				if (!userInfo.IsFullAddressNull())
				{
					TP_H.Adress = userInfo.FullAddress;
				}
				if (!userInfo.IsPostalCodeNull())
				{
					TP_H.PC = userInfo.PostalCode;
				}
			}

            // L84 needs both a Quebec spouse aged 70 or more and at least one of the L74, L76, L78
            // or L80 boxes checked; any other case forces 0.
            if (IsQcMaried && SpouseAge() >= 70)
            {
                if (IsChecked(TP_H, "L74") || IsChecked(TP_H, "L76") || IsChecked(TP_H, "L78") || IsChecked(TP_H, "L80"))
                {
                    TP_H.L84 = VAL_SHLine84;
                }
                else
                {
                    TP_H.L84 = 0;
                }
            }
            else
            {
                TP_H.L84 = 0;
            }

            // ****** Process 70-design stuff ********
            int m = 0;
            int d = 0;

            if (!TP_H.IsL10_1Null() && !TP_H.IsL12_1Null() && TP_H.L10_1.Length > 0 && TP_H.L12_1.Length > 0)
            {
                if
                (IsChecked(TP_H, "L38_1") || IsChecked(TP_H, "L40_1"))
                {
                    // Line46 is the Line44 amount times VAL_SHLine46Per, then capped at
                    // VAL_SHLine47 into Line47 before it reduces Line41.
                    TP_H.Line44_1 = Sub(TP_H.Line42_1, TP_H.Line43_1);
                    TP_H.Line46_1 = TP_H.Line44_1 * VAL_SHLine46Per;
                    if (TP_H.Line46_1 > VAL_SHLine47)
                    {
                        TP_H.Line47_1 = VAL_SHLine47;
                    }
                    else
                    {
                        TP_H.Line47_1 = TP_H.Line46_1;
                    }
                    TP_H.Line48_1 = Sub(TP_H.Line41_1, TP_H.Line47_1);
                    TP_H.Line49_1 = 0;
                    // L18_1 is read as an 8-character date starting with a 4-digit year; the
                    // prorated part applies only when that year is exactly TAX_YEAR minus 18.
                    // Line49 then takes d twelfths of Line48, using the two characters after the
                    // year, e.g. Line48 1200 and d 5 give 500.
                    if (!TP_H.IsL18_1Null() && TP_H.L18_1.Length == 8
                        && Int32.TryParse(TP_H.L18_1.Substring(0, 4), out m)
                        && TaxEngineManager.TAX_YEAR - m == 18
                        && Int32.TryParse(TP_H.L18_1.Substring(4, 2), out d) && d > 0)
                    {
                        TP_H.Line49_1 = (TP_H.Line48_1 / 12) * d;
                    }
                    TP_H.Line51_1 = TP_H.Line50_1 + TP_H.Line49_1;
                    double diff = Sub(TP_H.Line48_1, TP_H.Line51_1);
                    // Without a checked override, Line52 is recomputed every time; with an
                    // override the user's value is kept but never allowed above the computed
                    // difference.
                    if (TP_H.IsL52Ov_1Null() || !IsChecked(TP_H.L52Ov_1))
                    {
                        TP_H.Line52_1 = diff;
                    }
                    // While the engine is loading, a stored value above the difference is left
                    // alone so saved returns are not changed on open.
                    if (TP_H.Line52_1 > diff && !engMgr.Loading)
                    {
                        TP_H.Line52_1 = diff;
                    }
                }
                else
                {
                    TP_H.Line44_1 = 0;
                    TP_H.Line46_1 = 0;
                    TP_H.Line47_1 = 0;
                    TP_H.Line48_1 = 0;
                    TP_H.Line49_1 = 0;
                    TP_H.Line51_1 = 0;
                    TP_H.Line52_1 = 0;
                }
            }
            else
            {
                TP_H.Line44_1 = 0;
                TP_H.Line46_1 = 0;
                TP_H.Line47_1 = 0;
                TP_H.Line48_1 = 0;
                TP_H.Line49_1 = 0;
                TP_H.Line51_1 = 0;
                TP_H.Line52_1 = 0;
            }

            // 02/10/2016 Protecting null strings, which are never null in practice
            if (!TP_H.IsL10_2Null() && !TP_H.IsL12_2Null() && TP_H.L10_2.Length > 0 && TP_H.L12_2.Length > 0)
			{
                if (IsChecked(TP_H, "L38_2") || IsChecked(TP_H, "L40_2"))
				{
					TP_H.Line44_2 = Sub(TP_H.Line42_2, TP_H.Line43_2);
					TP_H.Line46_2 = TP_H.Line44_2 * VAL_SHLine46Per;
					if (TP_H.Line46_2 > VAL_SHLine47)
					{
						TP_H.Line47_2 = VAL_SHLine47;
					}
					else
					{
						TP_H.Line47_2 = TP_H.Line46_2;
					}
					TP_H.Line48_2 = Sub(TP_H.Line41_2, TP_H.Line47_2);
					TP_H.Line49_2 = 0;
					if (!TP_H.IsL18_2Null() && TP_H.L18_2.Length == 8 
						&& Int32.TryParse(TP_H.L18_2.Substring(0, 4), out m) 
						&& TaxEngineManager.TAX_YEAR - m == 18 
						&& Int32.TryParse(TP_H.L18_2.Substring(4, 2), out d) && d > 0)
					{
						TP_H.Line49_2 = (TP_H.Line48_2 / 12) * d;
					}
					TP_H.Line51_2 = TP_H.Line50_2 + TP_H.Line49_2;
					double diff = Sub(TP_H.Line48_2, TP_H.Line51_2);
					if (TP_H.IsL52Ov_2Null() || !IsChecked(TP_H.L52Ov_2))
					{
						TP_H.Line52_2 = diff;
					}
					if (TP_H.Line52_2 > diff && !engMgr.Loading)
					{
						TP_H.Line52_2 = diff;
					}
				}
				else
				{
					TP_H.Line44_2 = 0;
					TP_H.Line46_2 = 0;
					TP_H.Line47_2 = 0;
					TP_H.Line48_2 = 0;
					TP_H.Line49_2 = 0;
					TP_H.Line51_2 = 0;
					TP_H.Line52_2 = 0;
				}
			}
			else
			{
				TP_H.Line44_2 = 0;
				TP_H.Line46_2 = 0;
				TP_H.Line47_2 = 0;
				TP_H.Line48_2 = 0;
				TP_H.Line49_2 = 0;
				TP_H.Line51_2 = 0;
				TP_H.Line52_2 = 0;
			}
			TP_H.Line53 = TP_H.Line52_1 + TP_H.Line52_2;
		}

		/// <summary>
		/// This method collects possible errors during Annexe H calculation
		/// Apr 12/2016 update for tax year 2015.
		/// </summary>
		/// <param name="errors">The string collection that holds the errors we are generating in this call</param>
		private void ErrorSH(StringCollection errors)
		{
			// This local row shadows the TP_H member, so the checks read row 0 of the data
			// repository directly.
			TaxQCDataRep.TP_HRow TP_H = (_qcDataRep.TP_H.Rows[0] as TaxQCDataRep.TP_HRow);

			// A credit on Line53 or L84 requires at least one of the five L2 boxes to be checked.
			if (Nzero(TP_H.Line53) || Nzero(TP_H.L84))
			{
				if (!IsChecked(TP_H, "L2_1") && !IsChecked(TP_H, "L2_2")
					&& !IsChecked(TP_H, "L2_3") && !IsChecked(TP_H, "L2_4")
					&& !IsChecked(TP_H, "L2_5") )
				{
					errors.Add(TaxEngineNLS.ErrorMessage(MSGID.AnnexeH_Line2));
				}
			}

            // Any "Y" answer on L74 to L80 requires a married taxpayer with a spouse aged 70 or
            // more, mirroring the L84 rule in ProcessSH.
            if ((!TP_H.IsL74Null() && TP_H.L74.StartsWith("Y"))
                || (!TP_H.IsL76Null() && TP_H.L76.StartsWith("Y"))
                || (!TP_H.IsL78Null() && TP_H.L78.StartsWith("Y")
                || (!TP_H.IsL80Null() && TP_H.L80.StartsWith("Y"))))
                {
                if (!IsMaried || SpouseAge() < 70)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.H00H84));
                }
            }
		}
		#endregion //Annexe H WorkSheets

		#region TP_J WorkSheet

		/// <summary>
		/// Do we need TP-J based on our data?
		/// This is a public method that other components needs -- namely UI --
		/// to query this processor from outside.
		/// Oct 10/2016 corrected addres splicing per T1-2015 v16 version.
		/// </summary>
		/// <value>Is TP-J required by the current dataset?</value>
		public bool RequireSJ
		{
			get 
			{
				TaxQCDataRep.TP_JRow TP_J = (_qcDataRep.TP_J.Rows[0] as TaxQCDataRep.TP_JRow);
				bool require = Nzero(TP_D.Line458);
				// Reading this property has side effects: when Line458 is non-zero the address is
				// split into two fields of up to 15 characters each, after removing commas.
				if (require)
				{
					if (!TP_J.IsAdStrNull() && TP_J.AdStr.Length > 0)
					{
						string str = TP_J.AdStr.Replace(",", "");
						if (str.Length <= 15) // max per version -- check NetFileAppendixData.xml.
						{
                            TP_J.AdStr1 = str;
                            TP_J.AdStr2 = "";
						}
						else
						{
                            TP_J.AdStr1 = str.Substring(0, 15);
							// Text past 30 characters is dropped; e.g. a 40-character address
							// keeps characters 0-14 and 15-29.
							if (str.Length > 30)
							{
                                TP_J.AdStr2 = str.Substring(15, 15);
							}
							else
							{
                                TP_J.AdStr2 = str.Substring(15);
							}
						}
					}
				}
				return require;
			}
		}
		/// <summary>
		/// Do we need the given TP-1029.MD5 form based on our data?
		/// This is a public method that other components needs -- namely UI --
		/// to query this processor from outside.
		/// </summary>
		/// <param name="index">Row index of the TP-1029.MD5 form</param>
		/// <returns>Is the TP-1029.MD5 form required by the current dataset?</returns>
		public bool RequireTPZ1029MD5(int index)
		{
			// An index past the last row returns false instead of throwing.
			if (_qcDataRep.TPZ1029MD5.Rows.Count <= index)
			{
				return false;
			}
			TaxQCDataRep.TPZ1029MD5Row row = (_qcDataRep.TPZ1029MD5.Rows[index] as TaxQCDataRep.TPZ1029MD5Row);
			return Nzero(row.Line19);
		}
		/// <summary>
		/// Checks if there are more than 80% WC/suppl. income for individual months
		/// each of those numbers.
		/// Apr 12/2016 correct upper bound method name.
		/// </summary>
		/// <param name="TP_J">The TP_J row that we are doing the checking</param>
		private void DoSanityCheck(TaxQCDataRep.TP_JRow TP_J)
		{
			// **** Upper bound check for Jan to Dec for column 2 under Line 22 ****
			if (!TaxApplication.CurrentEngineManager.EntryTableName.Equals("TP_J"))
			{
				return;
			}
			
			string[] fields = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };
			for (int i = 0; i < 12; i++)
			{
				// Get the (i)th month's total and WC
				double tot = GetValue(_qcDataRep.TP_J, fields[i] + "1");
				double val = GetValue(_qcDataRep.TP_J, fields[i] + "2");
				// Column 2 of each month may not exceed 80% of column 1; e.g. a total of 1000
				// limits column 2 to 800.
				if (val > tot * 0.8)
				{
					SetValue(_qcDataRep.TP_J, fields[i] + "2", DolMultiply(tot, 0.8)); // cap at 80%
				}
			}
			return;
		}
		/// <summary>
		/// This method return contents of TP_J WorkSheet.
		/// </summary>
		private void ProcessSJ()
		{
			TaxQCDataRep.TP_JRow TP_J = (_qcDataRep.TP_J.Rows[0] as TaxQCDataRep.TP_JRow);
			double maxAmtPerChild = VAL_SJLine88Max1Dep0;

			// Sanity check: if the numbers on this worksheet contains an outrageous amount
			// then we have to zero out those numbers!
			DoSanityCheck(TP_J);

			// The maximum depends on how many of ck4/ck5 were answered and how many are Yes
			string ck4Answer = TP_J.Isck4Null() ? "" : TP_J.ck4;
			string ck5Answer = TP_J.Isck5Null() ? "" : TP_J.ck5;
			bool ck4Answered = ck4Answer.StartsWith("Y") || ck4Answer.StartsWith("N");
			bool ck5Answered = ck5Answer.StartsWith("Y") || ck5Answer.StartsWith("N");
			bool ck4Yes = ck4Answer.StartsWith("Y");
			bool ck5Yes = ck5Answer.StartsWith("Y");
			// With both questions answered the "Max2" limits apply, with only one answered the
			// "Max1" limits apply; the number of Yes answers picks Dep0, Dep1 or Dep2. With
			// neither answered the Max1Dep0 default stays.
			if (ck4Answered && ck5Answered)
			{
				if (ck4Yes && ck5Yes)
				{
					maxAmtPerChild = VAL_SJLine88Max2Dep2;
				}
				else if (ck4Yes || ck5Yes)
				{
					maxAmtPerChild = VAL_SJLine88Max2Dep1;
				}
				else
				{
					maxAmtPerChild = VAL_SJLine88Max2Dep0;
				}
			}
			else if (ck4Answered || ck5Answered)
			{
				if (ck4Yes || ck5Yes)
				{
					maxAmtPerChild = VAL_SJLine88Max1Dep1;
				}
				else
				{
					maxAmtPerChild = VAL_SJLine88Max1Dep0;
				}
			}

            // The rate depends on marital status, ages and the ck4/ck5 answers
            double percent = VAL_Pera;
            // The single-with-ck4 rate takes precedence; the both-over-70 rates apply only when
            // that first case does not.
            if (!IsMaried && IsChecked(TP_J, "ck4"))
            {
                percent = VAL_Perb;
            }
            else if (UserAge() >= 70 && SpouseAge() >= 70)
            {
                percent = VAL_Pera2;
                if (IsChecked(TP_J, "ck4") || IsChecked(TP_J, "ck5"))
                {
                    percent = VAL_Perb2;
                }
            }

            // Big time used in Line 10 to 21 calculations
            int ck10 = 0;
			double minAmount10_22 = 0;
			int ckIndex = 0;
			bool foundFirstNonZero = true;

			// CHeck db for sanity: If numbers were not entered as expected, we default to some numbers
			if (TP_J.Line30_1 > VAL_SJLine30)
			{
				TP_J.Line30_1 = VAL_SJLine30;
			}
			if (TP_J.Line30_2 > VAL_SJLine30)
			{
				TP_J.Line30_2 = VAL_SJLine30;
			}

			// Sum up all columns by all months
			TP_J.Line22_2 = TP_J.Jan2 + TP_J.Feb2 + TP_J.Mar2 + TP_J.Apr2 + TP_J.May2 + TP_J.Jun2 + TP_J.Jul2 + TP_J.Aug2 + TP_J.Sep2 + TP_J.Oct2 + TP_J.Nov2 + TP_J.Dec2;
			TP_J.Line22_3 = TP_J.Jan3 + TP_J.Feb3 + TP_J.Mar3 + TP_J.Apr3 + TP_J.May3 + TP_J.Jun3 + TP_J.Jul3 + TP_J.Aug3 + TP_J.Sep3 + TP_J.Oct3 + TP_J.Nov3 + TP_J.Dec3;
			TP_J.Line22_4 = TP_J.Jan4 + TP_J.Feb4 + TP_J.Mar4 + TP_J.Apr4 + TP_J.May4 + TP_J.Jun4 + TP_J.Jul4 + TP_J.Aug4 + TP_J.Sep4 + TP_J.Oct4 + TP_J.Nov4 + TP_J.Dec4;
			TP_J.Line22_5 = TP_J.Jan5 + TP_J.Feb5 + TP_J.Mar5 + TP_J.Apr5 + TP_J.May5 + TP_J.Jun5 + TP_J.Jul5 + TP_J.Aug5 + TP_J.Sep5 + TP_J.Oct5 + TP_J.Nov5 + TP_J.Dec5;
			TP_J.Line22_6 = TP_J.Jan6 + TP_J.Feb6 + TP_J.Mar6 + TP_J.Apr6 + TP_J.May6 + TP_J.Jun6 + TP_J.Jul6 + TP_J.Aug6 + TP_J.Sep6 + TP_J.Oct6 + TP_J.Nov6 + TP_J.Dec6;
			TP_J.Line22_7 = TP_J.Jan7 + TP_J.Feb7 + TP_J.Mar7 + TP_J.Apr7 + TP_J.May7 + TP_J.Jun7 + TP_J.Jul7 + TP_J.Aug7 + TP_J.Sep7 + TP_J.Oct7 + TP_J.Nov7 + TP_J.Dec7;

			// ****** Process Line 22 ********

            // Sum up Column 2 to 7 for the month
            TP_J.Line10 = TP_J.Jan2 + TP_J.Jan3 + TP_J.Jan4 + TP_J.Jan5 + TP_J.Jan6 + TP_J.Jan7;

            // Cap the amount based on the Column1
            if (DblGreater(TP_J.Line10, TP_J.Jan1 * percent)) TP_J.Line10 = TP_J.Jan1 * percent;
			// ck10 counts January plus each later month equal to it; it stays 0 when January is
			// zero.
			bool firstZero = !NzeroDol(TP_J.Line10);
			if (!firstZero)
			{
				ck10 = 1;
			}

            // For Feb to Dec presicely the same thing
            TP_J.Line11 = TP_J.Feb2 + TP_J.Feb3 + TP_J.Feb4 + TP_J.Feb5 + TP_J.Feb6 + TP_J.Feb7;
            if (DblGreater(TP_J.Line11, TP_J.Feb1 * percent)) TP_J.Line11 = TP_J.Feb1 * percent;
            // Months that differ from January feed a second tracker: the first such non-zero month
            // sets minAmount10_22, and ckIndex counts later months equal to it.
            if ((!firstZero) && DblEqual(TP_J.Line10, TP_J.Line11))
            {
                ck10 = ck10 + 1;
            }
            else if (NzeroDol(TP_J.Line11))
            {
                minAmount10_22 = TP_J.Line11;
                foundFirstNonZero = false;
                ckIndex = 1;
            }

            TP_J.Line12 = TP_J.Mar2 + TP_J.Mar3 + TP_J.Mar4 + TP_J.Mar5 + TP_J.Mar6 + TP_J.Mar7;
            if (DblGreater(TP_J.Line12, TP_J.Mar1 * percent)) TP_J.Line12 = TP_J.Mar1 * percent;
            if ((!firstZero) && DblEqual(TP_J.Line10, TP_J.Line12))
            {
                ck10 = ck10 + 1;
            }
            else if (foundFirstNonZero && NzeroDol(TP_J.Line12))
            {
                minAmount10_22 = TP_J.Line12;
                foundFirstNonZero = false;
                ckIndex = 1;
            }
            else if (DblEqual(minAmount10_22, TP_J.Line12) && Nzero(minAmount10_22))
            {
                ++ckIndex;
            }

            TP_J.Line13 = TP_J.Apr2 + TP_J.Apr3 + TP_J.Apr4 + TP_J.Apr5 + TP_J.Apr6 + TP_J.Apr7;
            if (DblGreater(TP_J.Line13, TP_J.Apr1 * percent)) TP_J.Line13 = TP_J.Apr1 * percent;
            if ((!firstZero) && DblEqual(TP_J.Line10, TP_J.Line13))
            {
                ck10 = ck10 + 1;
            }
            else if (foundFirstNonZero && NzeroDol(TP_J.Line13))
            {
                minAmount10_22 = TP_J.Line13;
                foundFirstNonZero = false;
                ckIndex = 1;
            }
            else if (DblEqual(minAmount10_22, TP_J.Line13) && Nzero(minAmount10_22))
            {
                ++ckIndex;
            }

            TP_J.Line14 = TP_J.May2 + TP_J.May3 + TP_J.May4 + TP_J.May5 + TP_J.May6 + TP_J.May7;
            if (DblGreater(TP_J.Line14, TP_J.May1 * percent)) TP_J.Line14 = TP_J.May1 * percent;
            if ((!firstZero) && DblEqual(TP_J.Line10, TP_J.Line14))
            {
                ck10 = ck10 + 1;
            }
            else if (foundFirstNonZero && NzeroDol(TP_J.Line14))
            {
                minAmount10_22 = TP_J.Line14;
                foundFirstNonZero = false;
                ckIndex = 1;
            }
            else if (DblEqual(minAmount10_22, TP_J.Line14) && Nzero(minAmount10_22))
            {
                ++ckIndex;
            }

            TP_J.Line15 = TP_J.Jun2 + TP_J.Jun3 + TP_J.Jun4 + TP_J.Jun5 + TP_J.Jun6 + TP_J.Jun7;
            if (DblGreater(TP_J.Line15, TP_J.Jun1 * percent)) TP_J.Line15 = TP_J.Jun1 * percent;
            if ((!firstZero) && DblEqual(TP_J.Line10, TP_J.Line15))
            {
                ck10 = ck10 + 1;
            }
            else if (foundFirstNonZero && NzeroDol(TP_J.Line15))
            {
                minAmount10_22 = TP_J.Line15;
                foundFirstNonZero = false;
                ckIndex = 1;
            }
            else if (DblEqual(minAmount10_22, TP_J.Line15) && Nzero(minAmount10_22))
            {
                ++ckIndex;
            }

            TP_J.Line16 = TP_J.Jul2 + TP_J.Jul3 + TP_J.Jul4 + TP_J.Jul5 + TP_J.Jul6 + TP_J.Jul7;
            if (DblGreater(TP_J.Line16, TP_J.Jul1 * percent)) TP_J.Line16 = TP_J.Jul1 * percent;
            if ((!firstZero) && DblEqual(TP_J.Line10, TP_J.Line16))
            {
                ck10 = ck10 + 1;
            }
            else if (foundFirstNonZero && NzeroDol(TP_J.Line16))
            {
                minAmount10_22 = TP_J.Line16;
                foundFirstNonZero = false;
                ckIndex = 1;
            }
            else if (DblEqual(minAmount10_22, TP_J.Line16) && Nzero(minAmount10_22))
            {
                ++ckIndex;
            }

            TP_J.Line17 = TP_J.Aug2 + TP_J.Aug3 + TP_J.Aug4 + TP_J.Aug5 + TP_J.Aug6 + TP_J.Aug7;
            if (DblGreater(TP_J.Line17, TP_J.Aug1 * percent)) TP_J.Line17 = TP_J.Aug1 * percent;
            if ((!firstZero) && DblEqual(TP_J.Line10, TP_J.Line17))
            {
                ck10 = ck10 + 1;
            }
            else if (foundFirstNonZero && NzeroDol(TP_J.Line17))
            {
                minAmount10_22 = TP_J.Line17;
                foundFirstNonZero = false;
                ckIndex = 1;
            }
            else if (DblEqual(minAmount10_22, TP_J.Line17) && Nzero(minAmount10_22))
            {
                ++ckIndex;
            }

            TP_J.Line18 = TP_J.Sep2 + TP_J.Sep3 + TP_J.Sep4 + TP_J.Sep5 + TP_J.Sep6 + TP_J.Sep7;
            if (DblGreater(TP_J.Line18, TP_J.Sep1 * percent)) TP_J.Line18 = TP_J.Sep1 * percent;
            if ((!firstZero) && DblEqual(TP_J.Line10, TP_J.Line18))
            {
                ck10 = ck10 + 1;
            }
            else if (foundFirstNonZero && NzeroDol(TP_J.Line18))
            {
                minAmount10_22 = TP_J.Line18;
                foundFirstNonZero = false;
                ckIndex = 1;
            }
            else if (DblEqual(minAmount10_22, TP_J.Line18) && Nzero(minAmount10_22))
            {
                ++ckIndex;
            }

            TP_J.Line19 = TP_J.Oct2 + TP_J.Oct3 + TP_J.Oct4 + TP_J.Oct5 + TP_J.Oct6 + TP_J.Oct7;
            if (DblGreater(TP_J.Line19, TP_J.Oct1 * percent)) TP_J.Line19 = TP_J.Oct1 * percent;
            if ((!firstZero) && DblEqual(TP_J.Line10, TP_J.Line19))
            {
                ck10 = ck10 + 1;
            }
            else if (foundFirstNonZero && NzeroDol(TP_J.Line19))
            {
                minAmount10_22 = TP_J.Line19;
                foundFirstNonZero = false;
                ckIndex = 1;
            }
            else if (DblEqual(minAmount10_22, TP_J.Line19) && Nzero(minAmount10_22))
            {
                ++ckIndex;
            }

            TP_J.Line20 = TP_J.Nov2 + TP_J.Nov3 + TP_J.Nov4 + TP_J.Nov5 + TP_J.Nov6 + TP_J.Nov7;
            if (DblGreater(TP_J.Line20, TP_J.Nov1 * percent)) TP_J.Line20 = TP_J.Nov1 * percent;
            if ((!firstZero) && DblEqual(TP_J.Line10, TP_J.Line20))
            {
                ck10 = ck10 + 1;
            }
            else if (foundFirstNonZero && NzeroDol(TP_J.Line20))
            {
                minAmount10_22 = TP_J.Line20;
                foundFirstNonZero = false;
                ckIndex = 1;
            }
            else if (DblEqual(minAmount10_22, TP_J.Line20) && Nzero(minAmount10_22))
            {
                ++ckIndex;
            }

            TP_J.Line21 = TP_J.Dec2 + TP_J.Dec3 + TP_J.Dec4 + TP_J.Dec5 + TP_J.Dec6 + TP_J.Dec7;
            if (DblGreater(TP_J.Line21, TP_J.Dec1 * percent)) TP_J.Line21 = TP_J.Dec1 * percent;
            if ((!firstZero) && DblEqual(TP_J.Line10, TP_J.Line21))
            {
                ck10 = ck10 + 1;
            }
            else if (foundFirstNonZero && NzeroDol(TP_J.Line21))
            {
                minAmount10_22 = TP_J.Line21;
                foundFirstNonZero = false;
                ckIndex = 1;
            }
            else if (DblEqual(minAmount10_22, TP_J.Line21) && Nzero(minAmount10_22))
            {
                ++ckIndex;
            }
            
			// The January-match count, the first differing amount and its match count are passed
			// on to the TP_GR form.
			TP_GR.L466_21 = minAmount10_22;
			TP_GR.L466_10 = ck10;
			TP_GR.L466_26 = ckIndex;

			// Here's the sum of all
			TP_J.Line22 = TP_J.Line10 + TP_J.Line11 + TP_J.Line12 + TP_J.Line13 + TP_J.Line14 + TP_J.Line15 + TP_J.Line16 + TP_J.Line17 + TP_J.Line18 + TP_J.Line19 + TP_J.Line20 + TP_J.Line21;

			// please note Line 23 is calculated here but maybe not!
            if (!IsQcMaried || SpouseAge() < 70)
			{
				TP_J.Line23 = 0;
			}

			// ****** Process Line 24 - this is different from other lines ********
			// Overflow values will be processed here.
			TP_J.Line24 = TP_J.Line22 + TP_J.Line23;

			// ****** Process Line 30 to 34 ********
			TP_J.Line31_1 = TP_J.Line30_1 * VAL_SJLine31Per;
			TP_J.Line33_1 = TP_J.Line31_1 * TP_J.Line32_1;
			TP_J.Line31_2 = TP_J.Line30_2 * VAL_SJLine31Per;
			TP_J.Line33_2 = TP_J.Line31_2 * TP_J.Line32_2;
			TP_J.Line34 = TP_J.Line33_1 + TP_J.Line33_2;

            // ****** Process Line 36 ********
			TP_J.Line36 = TPZ1029MD5;

			// ****** Process Line 50 to 56 ********
			TP_J.Line74 = TP_J.Line50 + TP_J.Line52 + TP_J.Line54 + TP_J.Line56;


			// ****** Process Line 60 to 72 ********
            // 10/14/2016 no data for Line 64 to 72 in TY2015 per lib/app/qc/T1-2015.xfdf
			// SKIP line 67 to 69 because this table is not used

            TP_J.Line75 = TP_J.Line24 + TP_J.Line34 + TP_J.Line36 + TP_J.Line74;

			// ****** Process Line 80 to 82 ********
			if (Zero(TP_J.Line2))
			{
				TP_J.Line80 = TP_D.Line275;
			}
			else
			{
				TP_J.Line80 = 0;
			}
			if (IsQcMaried && Zero(TP_J.Line2))
			{
				TP_J.Line81 = TP_D.Line51;
			}
			else
			{
				TP_J.Line81 = 0;
			}
			TP_J.Line82 = TP_J.Line80 + TP_J.Line81;

			// ****** Process Line 83 to 90 ********
			TP_J.Line83 = VAL_SJLine83;
			if (Zero(TP_J.Line2))
			{
				// Sub is used here so the reduction runs from Line82 less the threshold on Line83.
				TP_J.Line84 = Sub(TP_J.Line82, TP_J.Line83);
			}
			else
			{
				TP_J.Line84 = 0;
			}
            // 10/14/2016 change consolidated per version 16-2
            TP_J.Line87 = TP_J.Line75;
            TP_J.Line88 = DolMultiply(TP_J.Line87, VAL_SJLine88Per);
            // The credit is the rate on Line87, capped at the per-child maximum chosen above.
            if (TP_J.Line88 > maxAmtPerChild)
			{
				TP_J.Line88 = maxAmtPerChild;
			}
            // A Yes to ck4 or ck5 removes the income reduction entirely.
            if (IsChecked(TP_J, "ck4") || IsChecked(TP_J, "ck5"))
            {
                TP_J.Line89_1 = 0;
            }
            else
            {
                TP_J.Line89_1 = TP_J.Line84;
            }
            // 09/20/2012 it should be Line84 * Line89 % according to rev-01 fill out.
            TP_J.Line89 = DolMultiply(TP_J.Line89_1, VAL_SJLine89Per);
            // 09/20/2012 it should be Line 88 - Line89, according to rev-01 fill out.
            TP_J.Line90 = Sub(TP_J.Line88, TP_J.Line89);
            // The final amount is also capped by VAL_SJLine90Max before it is copied to Line458.
            if (TP_J.Line90 > VAL_SJLine90Max)
            {
                TP_J.Line90 = VAL_SJLine90Max; // 10/14/2016 TY2015 new setting
            }

            TP_D.Line458 = TP_J.Line90;

			// This is a added step in multi-child calculation
			double lineD = GetMultiValue(_qcDataRep.RL19, "LineD");
			// When the RL19 LineD amount is non-zero and ck1 to ck3 are all exactly "Yes", it
			// replaces the computed credit on Line458.
			if (Nzero(lineD) && !TP_J.Isck1Null() && TP_J.ck1.Equals("Yes")
				&& !TP_J.Isck2Null() && TP_J.ck2.Equals("Yes")
				&& !TP_J.Isck3Null() && TP_J.ck3.Equals("Yes"))
			{
				TP_D.Line458 = lineD;
			}
		}
		/// <summary>
		/// Calculate Line 36 of TP_J worksheet based on a loop of TP-1029MD5 table of data.
		/// </summary>
		/// <value>The sum of Line 19 from all TPZ1029MD5s</value>
		private double TPZ1029MD5
		{
			get
			{
				double ret = 0;
				for (int i = 0; i < _qcDataRep.TPZ1029MD5.Rows.Count; i++)
				{
					TaxQCDataRep.TPZ1029MD5Row TPZ1029MD5 = (_qcDataRep.TPZ1029MD5.Rows[i] as TaxQCDataRep.TPZ1029MD5Row);
					// The guard keeps a zero or near-zero Line17 from dividing; Line18 is then 0
					// and so is Line19.
					if (TPZ1029MD5.Line17 > 0.001)
					{
						// Line18 is a percentage, e.g. Line16 30 over Line17 120 gives 25, and
						// Line19 is Line15 times 0.25.
						TPZ1029MD5.Line18 = (TPZ1029MD5.Line16 / TPZ1029MD5.Line17 * 100);
					}
					else
					{
						TPZ1029MD5.Line18 = 0;
					}
					TPZ1029MD5.Line19 = DolMultiply(TPZ1029MD5.Line15, (TPZ1029MD5.Line18 / 100));

					ret += TPZ1029MD5.Line19;

					// Line 8 and Line 9
					// TP-1029.MD-S1 Line 3
					if (Nzero(TPZ1029MD5.Line19))
					{
						TPZ1029MD5.L8 = "";
						string page8 = "";
						if (!TPZ1029MD5.IsL8_1Null() && TPZ1029MD5.L8_1.Length > 0)
						{
							// Parts are joined with ", ", so an empty last part leaves a trailing
							// separator such as "A, ".
							page8 = TPZ1029MD5.L8_1 + ", ";
						}
						if (!TPZ1029MD5.IsL8_2Null() && TPZ1029MD5.L8_2.Length > 0)
						{
							page8 = page8 + TPZ1029MD5.L8_2 + ", ";
						}
						if (!TPZ1029MD5.IsL8_3Null() && TPZ1029MD5.L8_3.Length > 0)
						{
							page8 = page8 + TPZ1029MD5.L8_3;
						}
						TPZ1029MD5.L8 = page8;

						page8 = "";
						if (!TPZ1029MD5.IsL9_1Null() && TPZ1029MD5.L9_1.Length > 0)
						{
							page8 = TPZ1029MD5.L9_1 + ", ";
						}
						if (!TPZ1029MD5.IsL9_2Null() && TPZ1029MD5.L9_2.Length > 0)
						{
							page8 = page8 + TPZ1029MD5.L9_2;
						}
						TPZ1029MD5.L9 = page8;
					}
				}
				return ret;
			}
		}
		#endregion //TP-J WorkSheet
	}
}
