/*
 * Computes Quebec schedules B, C, E and F by reading the main-return row TP_D, federal tax rows
 * and the per-schedule rows in the Quebec data repository, and writing each result back into those
 * rows. Several results are posted into TP_D lines (361, 381, 455, 413, 432, 446) that other
 * calculations read. When the return is linked to a spouse, spouse figures come from _spDataRep,
 * SP_D and the spouse engine manager, and some edits are pushed back to the spouse. The Require*
 * properties decide whether a schedule is needed. The *NetTab methods blank field mappings in a
 * copy of a netfile table.
 */
using System;
using System.Data;
using System.Collections.Specialized;  // StringCollection

namespace ZenleRex.TaxEngine
{
    public partial class QuebecTaxProcessor: ProvincialTaxProcessor
    {
		// Methods

        private void ProcessSB()
        {
			TP_B.Line10  = TP_D.Line275;
            TP_B.Line12  = TP_D.Line51;
            TP_B.Line14  = TP_B.Line10 + TP_B.Line12;
            TP_B.Line16  = VAL_SBLine16;
            TP_B.Line18  = Sub(TP_B.Line14, TP_B.Line16);

            // When linked and the cell being edited is TP_B.Line33, the spouse engine recalculates
            // its TP_B so the spouse return picks up the new amount.
            if (_isQcLinked && ProcessingTableName.Equals("TP_B") && ProcessingColName.Equals("Line33"))
            {
                engMgr.SpouseEngineMgr.RefreshTable("TP_B");  // Recalculate Spouse Provincial Tax
            }

            bool QCMarried = IsQcMaried;

            // Line21 is reset first so it stays zero unless the L21_1 branch below sets it.
            TP_B.Line21 = 0d;

            // Line20 needs L20_1 checked and either no marriage or L20_2 checked; Line21 also
            // needs L21_1 and no marriage. For example, married with L20_1 checked but not L20_2
            // gives Line20 = 0.
            if (IsChecked(TP_B, "L20_1"))
            {
                if (!QCMarried || IsChecked(TP_B, "L20_2"))
                {
                    TP_B.Line20 = VAL_SBLine20;

                    if (IsChecked(TP_B, "L21_1") && !QCMarried)
                    {
                        // Line21 is VAL_SBLine21 reduced by VAL_SBLine21_1 for each unit entered
                        // in Line21_1.
                        TP_B.Line21 = Sub(VAL_SBLine21, VAL_SBLine21_1 * TP_B.Line21_1);
                    }
                }
                else
                {
                    TP_B.Line20 = 0d;
                }
            }
            else
            {
                TP_B.Line20 = 0d;
            }

            if (UserAge() >= 65)
                TP_B.Line22 = VAL_SBLine22;
            else
                TP_B.Line22 = 0d;

            if (IsQcMaried && SpouseAge() >= 65)
                TP_B.Line23 = VAL_SBLine23;
            else
                TP_B.Line23 = 0d;

            // For a married taxpayer Line33 keeps its entered value unless the spouse value
            // replaces it further down.
            if (!IsQcMaried)
                TP_B.Line33 = 0d;

            // Part 1 is computed only when TP_D Line122 or Line123 is nonzero; otherwise its lines
            // are cleared. Line1_2 is never reset here and is used as entered.
            if ( Nzero(TP_D.Line122) || Nzero(TP_D.Line123) )
            {
                TaxQCDataRep.TP_D250Row L250 = (TaxQCDataRep.TP_D250Row)_qcDataRep.TP_D250.Rows[0];
                TaxQCDataRep.TP_D297Row L297 = (TaxQCDataRep.TP_D297Row)_qcDataRep.TP_D297.Rows[0];
                TaxQCDataRep.TP_QRow  commercialUsageTP  = (TaxQCDataRep.TP_QRow)_qcDataRep.TP_Q.Rows[0];
                double PUCommercialOut = 0.0;
                bool CanDeductPU = false;

                // PUCommercialOut is Line10_2 scaled by Line22/Line20 of TP_Q. For example, 1000 ×
                // 3000 / 10000 = 300. The ratio stays 0 when Line22 is zero.
                if (Nzero(commercialUsageTP.Line10_2))
                {
                    double percentage = 0.0;
                    if (Nzero(commercialUsageTP.Line22))
                        percentage = commercialUsageTP.Line22 / commercialUsageTP.Line20;
                    PUCommercialOut = commercialUsageTP.Line10_2 * percentage;
                    CanDeductPU = true;
                }
                // When linked, a nonzero spouse TP_Q share replaces the taxpayer's share and
                // clears CanDeductPU.
                if (_isQcLinked)
                {
                    TaxQCDataRep.TP_QRow spCommercialUsageTP  = (TaxQCDataRep.TP_QRow)_spDataRep.TP_Q.Rows[0];
                    if (Nzero(spCommercialUsageTP.Line10_2))
                    {
                        double percentage = 0.0;
                        if (Nzero(spCommercialUsageTP.Line22))
                            percentage = spCommercialUsageTP.Line22 / spCommercialUsageTP.Line20;
                        PUCommercialOut = spCommercialUsageTP.Line10_2 * percentage;
                        CanDeductPU = false;
                    }
                }

                // With CanDeductPU true (the taxpayer's own share), nothing is taken off Line1_1.
                // With it false, the share is taken off Line1_1. Line1_5 subtracts the share in
                // both cases.
                TP_B.Line1_1 = Sub(TP_D.Line122 + TP_D.Line123, CanDeductPU? 0:PUCommercialOut);
                TP_B.Line1_4 = L297.Line9 + L297.Line12 + L297.Line18;
                TP_B.Line1_5 = Sub(TP_D.Line245, PUCommercialOut);
                TP_B.Line1_6 = TP_B.Line1_2 + TP_B.Line1_3 + TP_B.Line1_4 + TP_B.Line1_5;
                // Line1_7 is Line1_1 less the total at Line1_6, capped at VAL_SBLine7Max.
                TP_B.Line1_7 = Sub(TP_B.Line1_1, TP_B.Line1_6);
                if ((DblGreater(TP_B.Line1_7, VAL_SBLine7Max)))
                {
                    TP_B.Line1_7 = VAL_SBLine7Max;
                }
            }
            else
            {
                TP_B.Line1_1 = 0d;
                TP_B.Line1_3 = 0d;
                TP_B.Line1_4 = 0d;
                TP_B.Line1_5 = 0d;
                TP_B.Line1_6 = 0d;
                TP_B.Line1_7 = 0d;
            }

            if (_isQcLinked)
            {
                // Part 2 mirrors part 1 for the spouse using SP_D and _spDataRep, with the roles
                // swapped: here the spouse's own TP_Q share sets CanDeductPU true and overrides
                // the taxpayer's share.
                if ( Nzero(SP_D.Line122) || Nzero(SP_D.Line123) )
                {
                    TaxQCDataRep.TP_D250Row L250 = (TaxQCDataRep.TP_D250Row)_spDataRep.TP_D250.Rows[0];
                    TaxQCDataRep.TP_D297Row L297 = (TaxQCDataRep.TP_D297Row)_spDataRep.TP_D297.Rows[0];
                    TaxQCDataRep.TP_QRow  spCommercialUsageTP  = (TaxQCDataRep.TP_QRow)_spDataRep.TP_Q.Rows[0];
                    TaxQCDataRep.TP_QRow  commercialUsageTP = (TaxQCDataRep.TP_QRow)_qcDataRep.TP_Q.Rows[0];
                    double PUCommercialOut = 0.0;
                    bool CanDeductPU = false;

                    if (Nzero(commercialUsageTP.Line10_2))
                    {
                        double percentage = 0.0;
                        if (Nzero(commercialUsageTP.Line22))
                            percentage = commercialUsageTP.Line22 / commercialUsageTP.Line20;
                        PUCommercialOut = commercialUsageTP.Line10_2 * percentage;
                        CanDeductPU = false;
                    }
                    if (Nzero(spCommercialUsageTP.Line10_2))
                    {
                        double percentage = 0.0;
                        if (Nzero(spCommercialUsageTP.Line22))
                            percentage = spCommercialUsageTP.Line22 / spCommercialUsageTP.Line20;
                        PUCommercialOut = spCommercialUsageTP.Line10_2 * percentage;
                        CanDeductPU = true;
                    }

                    TP_B.Line2_1 = Sub(SP_D.Line122 + SP_D.Line123, CanDeductPU? 0:PUCommercialOut);
                    TP_B.Line2_3 = SP_D.Line293;

                    TP_B.Line2_4 = L297.Line9 + L297.Line12 + L297.Line18;
                    TP_B.Line2_5 = Sub(SP_D.Line245, PUCommercialOut);
                }
                else
                {
                    TP_B.Line2_1 = 0d;
                    TP_B.Line2_3 = 0d;
                    TP_B.Line2_4 = 0d;
                    TP_B.Line2_5 = 0d;
                    TP_B.Line2_6 = 0d;
                    TP_B.Line2_7 = 0d;
                }
            }
            else if ( !IsQcMaried )
            {
                // When unlinked and unmarried, the part 2 inputs are cleared. When married but
                // unlinked, they keep the entered values and are summed below.
                TP_B.Line2_1 = 0d;
                TP_B.Line2_3 = 0d;
                TP_B.Line2_4 = 0d;
                TP_B.Line2_5 = 0d;
                TP_B.Line2_6 = 0d;
            }

            // Line2_6 and Line2_7 are recomputed on every path, so the zeros set for them above
            // are replaced by sums of whatever Line2_2 to Line2_5 hold at this point.
            TP_B.Line2_6 = TP_B.Line2_2 + TP_B.Line2_3 + TP_B.Line2_4 + TP_B.Line2_5;
            TP_B.Line2_7 = Sub(TP_B.Line2_1, TP_B.Line2_6);
            if ((DblGreater(TP_B.Line2_7, VAL_SBLine7Max)))
            {
                TP_B.Line2_7 = VAL_SBLine7Max;
            }

            TP_B.Line27 = TP_B.Line1_7;
            TP_B.Line28 = TP_B.Line2_7;
            // Line30 totals the credit amounts. Line31 takes VAL_SBLine31Per of the family income
            // above the threshold, and Line32 is what remains.
            TP_B.Line30 = TP_B.Line20 + TP_B.Line21 + TP_B.Line22 + TP_B.Line23 + TP_B.Line27 + TP_B.Line28;
            TP_B.Line31 = DolMultiply(TP_B.Line18,VAL_SBLine31Per);
            TP_B.Line32 = Sub(TP_B.Line30, TP_B.Line31);

            // Linked and L33_1 unchecked: Line33 is read from the spouse's TP_D.Line361. The next
            // lines post this return's Line34 into its own TP_D.Line361, so each spouse's Line33
            // draws on the other's Line34.
            if (IsLinked && !IsChecked(TP_B, "L33_1"))
                TP_B.Line33 = SPValue("TP_D", "Line361");

            TP_B.Line34 = Sub(TP_B.Line32, TP_B.Line33);
            TP_D.Line361 = TP_B.Line34;

            // L36_2 sums LineJ over all RL1 slips and LineB over all RL22 slips.
            TP_B.L36_2 = GetMultiValue( engMgr.DataCache.RL1, "LineJ") + GetMultiValue(_qcDataRep.RL22, "LineB");
            TP_B.L36_1 = userFederalTax.Line330;

            double MedicalExpAtt  = TaxGlobalContants.MedicalExpAtt;
            double MedicalExpVan  = TaxGlobalContants.MedicalExpVan;
            double MedicalExpMov  = TaxGlobalContants.MedicalExpMov;
            bool Checked                = IsChecked(userFederalTax, "L330_AO");
            bool Checked2               = IsChecked(userFederalTax, "L330_AO2");
            // Each pair of federal Line330 sub-amounts is capped at its TaxGlobalContants limit.
            // The A and A2 amounts escape the cap when their L330_AO or L330_AO2 box is checked; V
            // and M are always capped. For example, Line330_V of 3000 with a MedicalExpVan of 2000
            // adds 2000.
            TP_B.L36_1 = ((userFederalTax.Line330_A > MedicalExpAtt && !Checked)? MedicalExpAtt : userFederalTax.Line330_A) + ((userFederalTax.Line330_A2 > MedicalExpAtt && !Checked2)? MedicalExpAtt : userFederalTax.Line330_A2);
            TP_B.L36_1 += ((userFederalTax.Line330_V > MedicalExpVan)? MedicalExpVan : userFederalTax.Line330_V) + ((userFederalTax.Line330_V2 > MedicalExpVan)? MedicalExpVan : userFederalTax.Line330_V2);
            TP_B.L36_1 += ((userFederalTax.Line330_M > MedicalExpMov)? MedicalExpMov : userFederalTax.Line330_M) + ((userFederalTax.Line330_M2 > MedicalExpMov)? MedicalExpMov : userFederalTax.Line330_M2);

            TP_B.L36_1 += userFederalTax.Line330_O;
            TP_B.L36_1 += GetMultiValue(engMgr.DataCache.T4, "Line85") + GetMultiValue(engMgr.DataCache.UserT4A, "Line135");
            // Line36 gathers L36_1 to L36_3 plus TP_K.Line98, less L36_4, and then adds the
            // federal DP and PS amounts.
            TP_B.Line36 = Sub(TP_B.L36_1 + TP_B.L36_2 + TP_B.L36_3 + TP_K.Line98, TP_B.L36_4);
            TP_B.Line36 += userFederalTax.Line330_DP;
            TP_B.Line36 += userFederalTax.Line330_PS;

            // SavedLine330_TP holds the federal Line330_TP entry that was last lowered; restoring
            // it first lets the amount grow back when Line36 rises.
            if (SavedLine330_TP > userFederalTax.Line330_TP)
            {
                userFederalTax.Line330_TP = SavedLine330_TP;
            }

            //Rule to balance the net-income ( Taxable income in QC Rev.Qc. input) and Total Points (Federal 330)
            if ( userFederalTax.Line330_TP > TP_B.Line36 && !engMgr.Loading )
            {
                if (SavedLine330_TP < userFederalTax.Line330_TP)
                {
                    SavedLine330_TP = userFederalTax.Line330_TP;
                }
                userFederalTax.Line330_TP = TP_B.Line36;
            }
            else
            {
                SavedLine330_TP = 0d;
            }

            // Line36 cannot go below zero after Line330_TP is taken off.
            TP_B.Line36 -= userFederalTax.Line330_TP;

            if (TP_B.Line36 < 0d)
                TP_B.Line36 = 0d;

            TP_B.Line37 = TP_B.Line14;
            // Line39 is VAL_SBLine39Per of family income (copied into Line37); the remainder
            // Line40 is posted to TP_D.Line381.
            TP_B.Line39 = DolMultiply(TP_B.Line37, VAL_SBLine39Per);
            TP_B.Line40 = Sub(TP_B.Line36, TP_B.Line39);
            TP_D.Line381 = TP_B.Line40;

            TP_B.Line36N = TP_B.Line36;

            // Line46 is set on every path. The block below needs ParD checked, family income at
            // most VAL_SBLine41Thr, age 18 or over, EmploymentIncome above VAL_SBLine41Min and
            // IsQCResidentOnDec31.
            TP_B.Line46 = VAL_SBLine46;
            if (IsChecked(TP_B, "ParD") &&  TP_B.Line14 <= VAL_SBLine41Thr
            && UserAge() >= 18 && EmploymentIncome > VAL_SBLine41Min && IsQCResidentOnDec31)
            {
                TaxQCDataRep.TP_D250Row L250 = (TaxQCDataRep.TP_D250Row)_qcDataRep.TP_D250.Rows[0];
                TP_B.Line41 = TP_B.Line40 ;
                TP_B.Line42 = L250.L07;
                TP_B.Line43 = TP_B.Line41 + TP_B.Line42;
                // Line44 is VAL_SBLine44Per of Line40 plus L250.L07, capped at VAL_SBLine44Max. It
                // is then reduced by VAL_SBLine48Per of the family income above Line46, giving
                // Line50.
                TP_B.Line44 = DolMultiply(TP_B.Line43, VAL_SBLine44Per);
                if ((DblGreater(TP_B.Line44, VAL_SBLine44Max)))
                {
                    TP_B.Line44 = VAL_SBLine44Max;
                }

                TP_B.Line45 = TP_B.Line14;
                TP_B.Line47 = Sub(TP_B.Line45, TP_B.Line46);
                TP_B.Line48 = DolMultiply(TP_B.Line47, VAL_SBLine48Per);
                TP_B.Line50 = Sub(TP_B.Line44, TP_B.Line48);
            }
            else
            {
                TP_B.Line41 = 0d;
                TP_B.Line42 = 0d;
                TP_B.Line43 = 0d;
                TP_B.Line44 = 0d;
                TP_B.Line45 = 0d;
                TP_B.Line47 = 0d;
                TP_B.Line48 = 0d;
                TP_B.Line50 = 0d;
            }


            // The N lines keep copies of the final Line36, Line41 and Line42 values.
            TP_B.Line41N = TP_B.Line41;
            TP_B.Line42N = TP_B.Line42;

            TP_B.Line62 = TP_BLine62;
            TP_B.Line64 = Sub(TP_B.Line60, TP_B.Line62);
            TP_B.Line67 = TP_B.Line64 + TP_B.Line66;
            TP_B.Line69 = DolMultiply(TP_B.Line67, 0.2000);
        }

        private double EmploymentIncome
        {
        	get
            {
	            TaxQCDataRep.TP_LRow TP_L = (TaxQCDataRep.TP_LRow)_qcDataRep.TP_L.Rows[0];
	            double baseLine = Sub(TP_D.Line101, TP_D.Line102) + TP_D.Line105 + TP_D.Line107;
	            double add = TP_D.Line107_2;

	            double expense = TP_D.Line205 + TP_D.Line207;
				double commonExpense = add + expense;
				double lineOut = Sub(baseLine, commonExpense);

				double lineWS = 0;
				if (TP_L.Line22 > 0)
				{
					lineWS += TP_L.Line22;
				}
				if (TP_L.Line23 > 0)
				{
					lineWS += TP_L.Line23;
				}
				if (TP_L.Line24 > 0)
				{
					lineWS += TP_L.Line24;
				}
				if (TP_L.Line25 > 0)
				{
					lineWS += TP_L.Line25;
				}
				if (TP_L.Line26 > 0)
				{
					lineWS += TP_L.Line26;
				}

            double DSA_393value = GetValue("TP_D154", "Line2");
				double TP_CLine385 = GetValue("TP_D154", "Line12");

				return lineOut + lineWS + DSA_393value + TP_CLine385;
        	}
        }

        /// <summary>
        /// Looks up a percentage in the two-column _rates table: an income below the first bound
        /// gives 75, and one at or above the last bound gives 26. Otherwise it returns the rate of
        /// the row i whose range is above bound i−1 and at most bound i. If no row matches, it
        /// falls through to 0.
        /// </summary>
        private static double TP_C_Rate(double inc)
        {
            int l = _rates.GetLength(0);

            if (inc < _rates[0, 0])
                return 75.0;
            else if (inc >= _rates[l-1, 0])
                return 26.0;

            for(int i=1; i<l; i++)
            {
                if(inc > _rates[i-1, 0] && inc <= _rates[i, 0])
                {
                    return _rates[i, 1];
                }
            }

            return 0;
        }

        public bool RequireSC
        {
            get
            {
                // Schedule C is needed when either the L98 result or the L96 amount is nonzero.
                TaxQCDataRep.TP_CRow TP_C = (TaxQCDataRep.TP_CRow)_qcDataRep.TP_C.Rows[0];
                return (Nzero(TP_C.L98) || Nzero(TP_C.L96));
            }
        }

        private void ProcessSC()
        {
        	// Schedule C counts dependants by category and limits the net expenses to per-category
        	// amounts. It applies the rate from _rates for family income, splits the result
        	// through L96, and posts L98 to TP_D.Line455.
        	TaxQCDataRep.TP_CRow TP_C = (TaxQCDataRep.TP_CRow)_qcDataRep.TP_C.Rows[0];
            int       count7  = 0;
            int       count18 = 0;
            int       countDis = 0;
            int       countDep18 = 0;

            // Any exception while scanning dependants, such as a dob whose first four characters
            // are not digits, is swallowed. The counts keep whatever was reached before it.
            try
            {
                foreach ( DataRow dr in engMgr.DataCache.Dependant.Rows)
                {
                    TaxDataRep.DependantRow row = (TaxDataRep.DependantRow)dr;
                    if ( dr != null && !row.IsdobNull() && !row.IsfnameNull())
                    {
                        string dob       = row.dob;
                        double exp       = DependExp(row.fname, true);
                        int    dependAge = 0;
                        int    year      = 0;

                        if ( dob.Length > 0 )
                        {
                            // Age is TAX_YEAR minus the birth year in the first four characters of
                            // dob, so a birth year six below TAX_YEAR gives 6. countDep18 counts
                            // under-18 dependants whether or not they have expenses.
                            year = Convert.ToInt32(dob.Substring(0, 4));
                            dependAge = (TaxEngineManager.TAX_YEAR - year);
                            if (dependAge < 18)
                                countDep18++;
                        }

                        // Only dependants with a nonzero expense are classed, checked in this
                        // order: infirm "2" goes to countDis, then age 6 or less goes to count7.
                        // Next, age 7–16, or age up to 17 with infirm "1", goes to count18, unless
                        // the relationship is a parent or grandparent in English or French.
                        if ( dob.Length > 0 && Nzero(exp) )
                        {
                            if (year <= TaxEngineManager.TAX_YEAR && !row.IsinfirmNull() && row.infirm.Equals("2"))
                            {
                                countDis++;
                            }
                            else if ( dependAge <= 6 )
                            {
                                count7++;
                            }
                            else if ( ( dependAge <= 16 && dependAge > 6 ) || ( dependAge <= 17 && !row.IsinfirmNull() && row.infirm.Equals("1")) )
                            {
                                if (!row.IsrelatNull() && (row.relat.Equals("Mother") || row.relat.Equals("Father") || row.relat.Equals("Grandmother") || row.relat.Equals("Grandfather") ||
                                                            row.relat.Equals("Mère")   || row.relat.Equals("Père")   || row.relat.Equals("Grand-mère")  || row.relat.Equals("Grand-père")) )
                                    continue;

                                count18++;
                            }
                        }
                    }
                }
            }
            catch ( Exception )
            {
            }

            // L39 is the expense total from DependExp with no name.
            TP_C.L39 = DependExp(null, true);

            // L40 subtracts RL5 LineJ and RL1 L201 amounts, including the spouse's when linked.
            TP_C.L40 = GetMultiValue("RL5", "LineJ") + GetMultiValue("RL1", "L201");
            if (_isQcLinked)
                TP_C.L40 += spouseEngMgr.GetMultiValue("RL5", "LineJ") + spouseEngMgr.GetMultiValue("RL1", "L201");

            TP_C.L41 = Sub(TP_C.L39, TP_C.L40);
            TP_D.L448_3 = countDep18;

            // Per-dependant ceilings are 11000, 9000 and 5000. For example, one disabled and two
            // young children give L50 = 11000 + 18000 = 29000; L85 is L41 limited to L50.
            TP_C.L43 = countDis * 11000;

            TP_C.L45 = count7 * 9000;

            TP_C.L47 = count18 * 5000;

            TP_C.L42 = countDis;
            TP_C.L44 = count7;
            TP_C.L46 = count18;

            TP_C.L50 = TP_C.L43 + TP_C.L45 + TP_C.L47;
            // Family income L80 is TP_D 275 plus 19 (L76) plus L78, which is TP_D.Line51 and, when
            // linked, the spouse's TP_D.Line19.
            TP_C.L76 = TP_D.Line275 + TP_D.Line19;
            TP_C.L78 = TP_D.Line51;
            if ( _isQcLinked )
                TP_C.L78 += spouseEngMgr.GetValue( "TP_D", "Line19");

            TP_C.L80 = TP_C.L76 + TP_C.L78;
            TP_C.L85 = TP_C.L41;
            if (TP_C.L85 > TP_C.L50)
            {
                TP_C.L85 = TP_C.L50;
            }

            // Same lookup as TP_C_Rate, written inline, except that L92 keeps its previous value
            // when no range matches. L94 is L85 × L92/100; for example, 10000 at 26 gives 2600.
            int n = _rates.GetLength(0);

            if (TP_C.L80 < _rates[0, 0])
                TP_C.L92 = 75;
            else if (TP_C.L80 >= _rates[n - 1, 0])
                TP_C.L92 = 26;
            else
            {
                double inc = TP_C.L80;
                for (int i = 1; i < n; i++)
                {
                    if (inc > _rates[i - 1, 0] && inc <= _rates[i, 0])
                    {
                        TP_C.L92 = _rates[i, 1];
                        break;
                    }
                }
            }

            TP_C.L94 = DolMultiply(TP_C.L85, TP_C.L92/100);

			// Outside loading, L96 may not exceed L94.
			if ( TP_C.L96 > TP_C.L94 && !engMgr.Loading)
			{
				TP_C.L96 = TP_C.L94;
			}

			// With L96_1 unchecked, L96 is set to L94 when linked and not ClaimingT778Credit, and
			// to 0 otherwise.
			if ( IsChecked(TP_C, "L96_1") == false )
			{
				if ( IsLinked )
				{
					if ( ! ClaimingT778Credit )
						TP_C.L96 = TP_C.L94;
					else
						TP_C.L96 = 0.0;
				}
				else
					TP_C.L96 = 0.0;
			}
			else
			{
				// With L96_1 checked and linked, an L96_1 edit is copied to the spouse. An L96
				// edit writes L94 minus L96 into the spouse's L96. For example, L94 of 2600 and an
				// entry of 1000 set the spouse's L96 to 1600.
				if ( IsLinked )
				{
					// Update married spouse L96 or L96_1 if user edit the other one
					if ( engMgr.EntryColumnName.Equals( "L96_1" ) )
					{
						engMgr.SetData( _spDataRep.TP_C, "L96_1", TP_C.L96_1 );
					}

					if ( engMgr.EntryColumnName.Equals( "L96" ) )
					{
						if ( TP_C.L96 > TP_C.L94 )
						{
							TP_C.L96 = TP_C.L94;
						}

						double NewL96_1 = Sub(TP_C.L94, TP_C.L96);
                  	    SetValue( _spDataRep.TP_C, "L96", NewL96_1 );
					}
				}
			}

            // L98 is L94 less L96 and is posted to TP_D.Line455.
            TP_C.L98 = Sub(TP_C.L94, TP_C.L96);
			TP_D.Line455 = TP_C.L98;
		}

        private void SetAnnexeCErrors(StringCollection errors)
        {
            // Adds nothing unless schedule C is needed. One error is added when none of the
            // L10–L17 boxes is checked.
            if (!RequireSC) return;

        	TaxQCDataRep.TP_CRow TP_C = (TaxQCDataRep.TP_CRow)_qcDataRep.TP_C.Rows[0];

        	if ( !IsChecked(TP_C, "L10") && !IsChecked(TP_C, "L11") && !IsChecked(TP_C, "L12") && !IsChecked(TP_C, "L13") &&
                 !IsChecked(TP_C, "L14") && !IsChecked(TP_C, "L15") && !IsChecked(TP_C, "L16") && !IsChecked(TP_C, "L17")  )
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ANNEXEC_ERROR1));
            }

            bool bErrNoSSN     = false;
            int countDep = 0;

     	    // Counts DependExp rows with a first name and a nonzero exp_qcT. One error is added if
     	    // any such row's prov value, with spaces and hyphens removed, does not parse as a
     	    // positive integer. Another is added when more than 7 such rows exist. For example,
     	    // "123 456-789" parses, while an empty value does not.
     	    for (int row = engMgr.RowCount("DependExp"), i = 0; i < row; i++)
        	{
        		string fname = engMgr.GetString("DependExp", "fname", i);
        		string lname = engMgr.GetString("DependExp", "lname", i);
				double exp   = GetValue( "DependExp", "exp_qcT", i);

        	    if (fname.Trim().Length != 0 && NzeroDol(exp))
        	    {
        	        UInt64 prov = 0;

        	        countDep++;

        	        if ( !UInt64.TryParse(engMgr.GetString("DependExp", "prov", i).Replace(" ", "").Replace("-", ""), out prov) || prov <= 0 )
        	        {
        	        	if ( NzeroDol(exp) )
        	        	bErrNoSSN = true;
        	        }
        	    }
        	}

        	if ( bErrNoSSN )
        		errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ANNEXEC_ERROR2));

        	if ( countDep > 7 )
        		errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ANNEXEC_ERROR3));
        }

        public bool RequireSE
        {
            get
            {
                // Schedule E is needed when any of these entered or computed TP_E lines is
                // nonzero.
                return (  Nzero(TP_E.Line402) ||
                          Nzero(TP_E.Line409) || Nzero(TP_E.Line411) ||
                          Nzero(TP_E.Line13) || Nzero(TP_E.Line15) || Nzero(TP_E.Line17) ||
                          Nzero(TP_E.Line21) || Nzero(TP_E.Line22) || Nzero(TP_E.Line60)
                       )
                       ;
            }
        }

        public bool RequireSE_att
        {
            get
            {
                // Driven by the second column's Line30_1 result from ProcessSE_C.
                return Nzero(TP_E.Line30_1);
            }
        }

        private DataTable AnnexeENetTab(QCNetfileDS.AnnexeEDataTable dt)
        {
        	// Works on a copy, so dt is left as passed. Blanking _Table and Col of a row leaves
        	// that CHAMP field with no source. E18 is blanked when Line10 equals Line18.
        	TaxQCDataRep.TP_ERow TP_E = (TaxQCDataRep.TP_ERow)_qcDataRep.TP_E.Rows[0];

            DataTable t = dt.Copy();
            if (TP_E.Line10 == TP_E.Line18)
            {
            	foreach (DataRow dr in t.Select("CHAMP='E18'"))
            	{
                	QCNetfileDS.AnnexeERow r = (QCNetfileDS.AnnexeERow)dr;
                	r._Table = "";
                	r.Col   = "";
            	}
			}

            // When Line30_1 is positive, the copy is returned with only the E18 change. Otherwise
            // the E211–E311 fields are also blanked.
            if (TP_E.Line30_1 > 0)
            {
                // AcceptChanges commits the blanked values in the copy so its rows read as
                // unchanged.
                t.AcceptChanges();
                return t;
            }

            foreach (DataRow dr in t.Select("CHAMP='E211' or CHAMP='E221' or CHAMP='E231' or CHAMP='E241' or CHAMP='E251' or CHAMP='E311'"))
            {
            	QCNetfileDS.AnnexeERow r = (QCNetfileDS.AnnexeERow)dr;
                r._Table = "";
                r.Col   = "";
            }

            t.AcceptChanges();
            return t;
        }

        private void ProcessSE_A()
        {
        	// Line413 is Line401 plus Line402, less Line406, Line409 and Line411, and is posted to
        	// TP_D.Line413. ProcessTP772 runs after Line406 is set and before Line412 reads
        	// Line409 and Line411.
        	TP_E.Line401 = TP_D.Line401;
            TP_E.Line405 = TP_E.Line401 + TP_E.Line402;
            TP_E.Line406 = TP_D.Line399;

            ProcessTP772();

            // Always calculate this line
            if (Zero(userNetFederalTax.Line429))
            {
                // E4092 is "Yes" when the federal net Line429 is zero, and "No" otherwise.
                TP_E.E4092 = "Yes";
            }
            else
            {
                TP_E.E4092 = "No";
            }

            TP_E.Line412 = TP_E.Line406 + TP_E.Line409 + TP_E.Line411;

            TP_E.Line413 = TP_E.Line405 - TP_E.Line412;
            TP_D.Line413 = TP_E.Line413;
        }

        private void ProcessSE_B()
        {
            // Line14 is TP_D 430 less 431 less Line13. ProcessTP776_42 runs before Line14 is
            // compared with Line15.
            TP_E.Line10 = TP_D.Line430;
            TP_E.Line11 = TP_D.Line431;
            TP_E.Line12 = Sub(TP_E.Line10, TP_E.Line11);
            TP_E.Line14 = Sub(TP_E.Line12, TP_E.Line13);

            ProcessTP776_42();

            // The larger of the two goes to Line16, and Line15 is zeroed when Line14 wins. For
            // example, 500 against 300 gives Line16 = 500 and Line15 = 0.
            if (TP_E.Line14 > TP_E.Line15)
            {
                TP_E.Line16 = TP_E.Line14;
                TP_E.Line15 = 0;
            }
            else
            {
                TP_E.Line16 = TP_E.Line15;
            }

            // Line18, which is Line16 less Line17, is posted to TP_D.Line432.
            TP_E.Line18 = Sub(TP_E.Line16, TP_E.Line17);

            TP_E.Line18_1 = TP_E.Line18;
            TP_D.Line432 = TP_E.Line18;
        }

        private void ProcessSE_C()
        {
        	// Two columns, unsuffixed and _1, are computed. Line24 is forced to 0 in the first,
        	// while the second's Line24_1 takes the first column's Line30.
        	TP_E.Line23 = TP_E.Line21 + TP_E.Line22;
            TP_E.Line24 = 0;
            TP_E.Line25 = Sub(TP_E.Line23, TP_E.Line24);

            double ratio = 0;
            // The ratio Line27/Line28 is rounded to 4 decimals and used only when Line28 is
            // nonzero and not below Line27. For example, 1/3 gives 0.3333, so Line29 is 33.33 and
            // Line30 is Line26 × 0.3333.
            if (Nzero(TP_E.Line28) && TP_E.Line28 >= TP_E.Line27)
            {
                ratio = Math.Round(TP_E.Line27 / TP_E.Line28, 4, MidpointRounding.AwayFromZero);
            }
            TP_E.Line29 = DolMultiply(ratio, 100);
            TP_E.Line30 = DolMultiply(TP_E.Line26, ratio);
            TP_E.Line31 = Sub(TP_E.Line25, TP_E.Line30);
            TP_E.Line24_1 = TP_E.Line30;

            TP_E.Line21_1 = TP_E.Line21;
            TP_E.Line22_1 = TP_E.Line22;
            TP_E.Line23_1 = TP_E.Line21_1 + TP_E.Line22_1;
            TP_E.Line25_1 = Sub(TP_E.Line23_1, TP_E.Line24_1);

            ratio = 0;
            if (Nzero(TP_E.Line28_1) && TP_E.Line28_1 >= TP_E.Line27_1)
            {
                ratio = Math.Round(TP_E.Line27_1 / TP_E.Line28_1, 4, MidpointRounding.AwayFromZero);
            }
            TP_E.Line29_1 = DolMultiply(ratio, 100);
            TP_E.Line30_1 = DolMultiply(TP_E.Line26_1, ratio);
            TP_E.Line31_1 = Sub(TP_E.Line25_1, TP_E.Line30_1);

            // Line32 adds each column's Line30 only when that column's remainder is nonzero;
            // Line60 is 85% of Line32.
            TP_E.Line32 = 0.0;
            TP_E.Line60 = 0.0;
            if (Nzero(TP_E.Line31))
            {
                TP_E.Line32 = TP_E.Line30;
            }

            if (Nzero(TP_E.Line31_1))
            {
                TP_E.Line32 += TP_E.Line30_1;
            }

            TP_E.Line60 = DolMultiply(TP_E.Line32, 0.85);
        }

        public bool RequireSF
        {
            get
            {
                // Line446 is set by ProcessSF, so this follows the last schedule F result.
                return (Nzero(TP_D.Line446));
            }
        }

        public bool RequireSF_A
        {
            get
            {
                TaxQCDataRep.TP_FRow TP_F = (TaxQCDataRep.TP_FRow)_qcDataRep.TP_F.Rows[0];
                // False whenever Line446 is zero; otherwise true when any of the entered schedule
                // F lines is nonzero.
                if ( Zero(TP_D.Line446) ) return false;

                return  ( Nzero(TP_F.Line20) ||
                          Nzero(TP_F.Line30) ||  Nzero(TP_F.Line31) || Nzero(TP_F.Line33) ||
                          Nzero(TP_F.Line41) ||  Nzero(TP_F.Line42) || Nzero(TP_F.Line44) || Nzero(TP_F.Line45) ||
                          Nzero(TP_F.Line60) ||  Nzero(TP_F.Line62)
                       );
            }
        }

        private DataTable AnnexeFNetTab(QCNetfileDS.AnnexeFDataTable dt)
        {
        	// In the copy, the F76 and F80 fields lose their mapping when Line80A exceeds
        	// VAL_SFLine82A.
        	TaxQCDataRep.TP_FRow TP_F = (TaxQCDataRep.TP_FRow)_qcDataRep.TP_F.Rows[0];

            DataTable t = dt.Copy();
            if (DblGreater(TP_F.Line80A, VAL_SFLine82A))
            {
                foreach (DataRow dr in t.Select("CHAMP='F76' or CHAMP='F80'"))
                {
                    QCNetfileDS.AnnexeFRow r = (QCNetfileDS.AnnexeFRow)dr;
                    r._Table = "";
                    r.Col   = "";
                }
            }

            t.AcceptChanges();
            return t;
        }

        private void ClearEndOfForm(TaxQCDataRep.TP_FRow TP_F)
        {
            // Zeros the totals Line68 and Line70 and both result columns, A and B.
            TP_F.Line68  = 0;
            TP_F.Line70  = 0;
            TP_F.Line76A = 0;
            TP_F.Line78A = 0;
            TP_F.Line80A = 0;
            TP_F.Line82A = 0;
            TP_F.Line76B = 0;
            TP_F.Line78B = 0;
            TP_F.Line80B = 0;
            TP_F.Line82B = 0;
        }

        private void ProcessSF()
        {
            // Line36 is Line18 (TP_D.Line199 less Line12 and Line14) less the total of the listed
            // deductions at Line34. The rest of the form runs only when Line36 is above
            // VAL_SFThresholdA.
            TaxQCDataRep.TP_FRow  TP_F  = (TaxQCDataRep.TP_FRow)_qcDataRep.TP_F.Rows[0];
            TaxQCDataRep.TP_D250Row TP_L250 = (TaxQCDataRep.TP_D250Row)_qcDataRep.TP_D250.Rows[0];

            TP_F.Line10 = TP_D.Line199;

            // Line12 follows TP_D.Line101 unless L12_1 is checked. A checked entry is kept but
            // lowered to Line101 when larger, outside loading.
            if (!IsChecked(TP_F, "L12_1"))
            {
                TP_F.Line12 = TP_D.Line101;
            }
            else if (TP_F.Line12 > TP_D.Line101 && !engMgr.Loading)
            {
                TP_F.Line12 = TP_D.Line101;
            }
            TP_F.Line14 = TP_D.Line105;
            TP_F.Line16 = TP_F.Line12 + TP_F.Line14;
            TP_F.Line18 = Sub(TP_F.Line10, TP_F.Line16);

            TP_F.Line22 = TP_D.Line114;
            TP_F.Line23 = TP_D.Line128;
            TP_F.Line24 = TP_D.Line166 + TP_D.Line167;
            TP_F.Line25 = Sub(TP_F.Line23, TP_F.Line24);
            TP_F.Line26 = TP_D.Line142;
            TP_F.Line28 = TP_D.Line147;
            TP_F.Line29 = TP_D.Line148;
            TP_F.Line30 = TP_D.Line295_2;
            TP_F.Line34 = TP_F.Line20 + TP_F.Line22 + TP_F.Line25 + TP_F.Line26 + TP_F.Line28 + TP_F.Line29 + TP_F.Line30 + TP_F.Line31 + TP_F.Line33;
            TP_F.Line36 = Sub(TP_F.Line18, TP_F.Line34);
            TP_F.Line77A = VAL_SFLine77A;
            TP_F.Line81B = VAL_SFLine81B;
            TP_F.Line81A = 0;
            TP_F.Line77B = VAL_SFLine77B;

            if ( !DblGreater(TP_F.Line36, VAL_SFThresholdA) )
            {
                TP_D.Line446 = 0;
                this.ClearEndOfForm(TP_F);
                return;
            }

            TP_F.Line43 = TP_D.Line248;
            TP_F.Line45 = TP_L250.L04 + TP_L250.L05 + TP_L250.L06 + TP_L250.L11 + TP_L250.L14 + TP_L250.L15;
            TP_F.Line46 = TP_D.Line245;
            TP_F.Line54 = TP_D.Line225;
            TP_F.Line56 = TP_D.Line231;
            TP_F.Line58 = TP_D.Line234;
            TP_F.Line68 = TP_F.Line41 + TP_F.Line42 + TP_F.Line43 + TP_F.Line44 + TP_F.Line45 +
                          TP_F.Line46 + TP_F.Line54 + TP_F.Line56 + TP_F.Line58 + TP_F.Line60 +
                          TP_F.Line62;

            TP_F.Line70 = Sub(TP_F.Line36, TP_F.Line68);

            // Above VAL_SFThresholdC, column B is used: (Line70 − Line77B) × 1%, capped at
            // VAL_SFLine80B, plus Line81B, capped at VAL_SFLine82B. Between the two thresholds,
            // column A is used with Line81A of 0. The unused column is zeroed.
            if ( DblGreater(TP_F.Line70, VAL_SFThresholdA) )
            {
                if (DblGreater(TP_F.Line70, VAL_SFThresholdC))
                {
                    TP_F.Line76B = TP_F.Line70;
                    TP_F.Line78B = Sub(TP_F.Line76B, TP_F.Line77B);
                    TP_F.Line80B = DolMultiply(TP_F.Line78B, 0.010);
                    if (TP_F.Line80B > VAL_SFLine80B)
                    {
                        TP_F.Line80B = VAL_SFLine80B;
                    }
                    TP_F.Line82B = TP_F.Line80B + TP_F.Line81B;
                    if (DblGreater(TP_F.Line82B, VAL_SFLine82B))
                    {
                        TP_F.Line82B = VAL_SFLine82B;
                    }
                    TP_D.Line446 = TP_F.Line82B;
                    TP_F.Line76A = 0;
                    TP_F.Line78A = 0;
                    TP_F.Line80A = 0;
                    TP_F.Line82A = 0;
                }
                else
                {
                    TP_F.Line76A = TP_F.Line70;
                    TP_F.Line78A = Sub(TP_F.Line76A, TP_F.Line77A);
                    TP_F.Line80A = DolMultiply(TP_F.Line78A, 0.010);
                    TP_F.Line82A = TP_F.Line80A + TP_F.Line81A;
                    if (DblGreater(TP_F.Line82A, VAL_SFLine82A))
                    {
                        TP_F.Line82A = VAL_SFLine82A;
                    }
                    TP_D.Line446 = TP_F.Line82A;
                    TP_F.Line76B = 0;
                    TP_F.Line78B = 0;
                    TP_F.Line80B = 0;
                    TP_F.Line82B = 0;
                }
            }
            else
            {
                TP_F.Line76A = 0;
                TP_F.Line78A = 0;
                TP_F.Line80A = 0;
                TP_F.Line82A = 0;
                TP_F.Line76B = 0;
                TP_F.Line78B = 0;
                TP_F.Line80B = 0;
                TP_F.Line82B = 0;
                TP_D.Line446 = 0;
            }
        }

        public bool RequireSH
        {
            get
            {
                // Besides returning whether Line53 or L84 is nonzero, each read splits any
                // non-empty L10_1, L12_1, L10_2 and L12_2 into their a and b fields.
                bool rtn = ( Nzero(TP_H.Line53) || Nzero(TP_H.L84));
                string ret;

                if (!TP_H.IsL10_1Null() && (TP_H.L10_1.Length > 0))
                {
                    TP_H.L10_1a = this.PreProcessSHKeyingSum(TP_H.L10_1, out ret);
                    TP_H.L10_1b = ret;
                }

                if (!TP_H.IsL12_1Null() && (TP_H.L12_1.Length > 0))
                {
                    TP_H.L12_1a = this.PreProcessSHKeyingSum(TP_H.L12_1, out ret);
                    TP_H.L12_1b = ret;
                }

                if (!TP_H.IsL10_2Null() && (TP_H.L10_2.Length > 0))
                {
                    TP_H.L10_2a = this.PreProcessSHKeyingSum(TP_H.L10_2, out ret);
                    TP_H.L10_2b = ret;
                }

                if (!TP_H.IsL12_2Null() && (TP_H.L12_2.Length > 0))
                {
                    TP_H.L12_2a = this.PreProcessSHKeyingSum(TP_H.L12_2, out ret);
                    TP_H.L12_2b = ret;
                }

                return rtn;
            }
        }

        private string PreProcessSHKeyingSum(string origVal, out string secVal)
        {
            // Returns the first 11 characters and puts the next at most 9 in secVal; anything past
            // 20 is dropped. For example, 25 characters give 11 and 9, 15 give 11 and 4, and 11 or
            // fewer give the whole string with an empty secVal.
            string returnVal = "";
            secVal = "";

            if (origVal.Length <= 11)
            {
                returnVal = origVal;
            }
            else
            {
                returnVal = origVal.Substring(0, 11);
                if (origVal.Length > 20)
                    secVal = origVal.Substring(11, 9);
                else
                    secVal = origVal.Substring(11);
            }

            return returnVal;
        }
    }
}
