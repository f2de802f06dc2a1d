/*
 * Fills Schedule 8, Schedule 9, Schedule 10 (Quebec only), Schedule 13 and CPT20 form rows. It
 * reads T4, RL1, T4A and T5013 slip tables from the engine's data cache and writes results into
 * the user's income, federal-tax, tax-result and Netfile rows. Each routine fetches its form row
 * by the shared rowId and fills the form lines in order, since later lines read values that
 * earlier lines just stored on the same row. ProcessSchedule8 either delegates to RC381 and clears
 * FS8, or clears RC381 and computes FS8, calling ProcessCPT20 or ClearCPT20; ProcessCPT20 reads
 * the _isUseRC381 flag that ProcessSchedule8 sets first. On linked returns, Schedules 8 and 9 also
 * write into the spouse's engine manager.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using ZenleRex.TaxEngine;

namespace ZenleRex.TaxEngine
{
    public abstract partial class TaxProcessor : T5013ProcessorBase
    {
        #region Schedule 8
        protected void ProcessSchedule8()
        {
            // On the RC381 path the RC381 routine does the work and FS8 is cleared; the stored
            // flag later tells ProcessCPT20 to take its Line6 from RC381 Line1_14 instead of FS8
            // Line3_4.
            if (IsUseRC381)
            {
                this._isUseRC381 = true;
                this.ProcessRC381(this._IsQuebecReturn);
                ClearFS8();
                return;
            }
            else
            {
                this._isUseRC381 = false;
            }
            // Only the FS8 path reaches here, so the RC381 row is cleared and just one of the two
            // schedules holds values.
            ClearRC381();
            TaxDataRep.FS8Row fs8Row = (this.engMgr.DataCache.FS8.Rows[this.rowId]) as TaxDataRep.FS8Row;
            TaxDataRep.FS8QRow fs8QRow = (this.engMgr.DataCache.FS8Q.Rows[this.rowId]) as TaxDataRep.FS8QRow;
            bool isSelfEmployed = this.HasSelfEmployment;
            // For linked returns the spouse's SpouseSelfEmployed field follows this return: it is
            // set to SpouseSelfEmpl when this filer is self-employed and not yet marked, and to
            // nil when no longer self-employed. Line122 is folded in after this, so only
            // HasSelfEmployment drives the spouse flag.
            if (this.engMgr.IsLinkedReturns)
            {
                bool isSpouseSelfEmployed = this.spouseEngMgr.GetString(this.spouseEngMgr.DataCache.UserInfo, "SpouseSelfEmployed").Equals("SpouseSelfEmpl");
                if (isSelfEmployed && !isSpouseSelfEmployed)
                    this.spouseEngMgr.SetData(this.spouseEngMgr.DataCache.UserInfo, "SpouseSelfEmployed", "SpouseSelfEmpl");
                else if (!isSelfEmployed && isSpouseSelfEmployed)
                    this.spouseEngMgr.SetData(this.spouseEngMgr.DataCache.UserInfo, "SpouseSelfEmployed", "nil");
            }
            // From here on, any nonzero Line122 also counts as self-employment.
            isSelfEmployed |= Nzero(userIncome.Line122);
            double sumMax = 0.0;
            double max = 0.0;
            double T2204Line1 = 0.0;
            double pensionSalaryIncome = 0.0;
            // L371 is reset here and set again only on the non-Quebec path, and only when agency
            // net income is found.
            Netfile.L371 = 0;
            System.Data.DataRowCollection rows = this.GetRows("T4");
            // For each T4 the slip amount is RL1 LineG for a Quebec slip, else T4 Line26. If that
            // is still zero, Line28_1 is unchecked and age is 18 to 70, it becomes Line14 plus
            // Line81, capped at T2204MaxLine1. Quebec amounts add to max, others to sumMax.
            for (int i = 0; i < rows.Count; i++)
            {
                System.Data.DataRow row;
                // A row that cannot be fetched is skipped instead of stopping the schedule.
                try
                {
                    row = rows[i];
                }
                catch (Exception)
                {
                    continue;
                }
                TaxDataRep.T4Row t4 = row as TaxDataRep.T4Row;

                T2204Line1 = 0;
                bool isQuebec = ProvicialSymbol(row["Line10"].ToString()).Equals("QC");
                // RL1 rows are paired with T4 rows by position only, so the i-th RL1 goes with the
                // i-th T4; a missing or unreadable RL1 leaves the amount at zero.
                if (isQuebec && (i < this.engMgr.DataCache.RL1.Rows.Count))
                {
                    try
                    {
                        T2204Line1 = (this.engMgr.DataCache.RL1.Rows[i] as TaxDataRep.RL1Row).LineG;
                    }
                    catch (Exception)
                    {
                    }

                }
                if (Zero(T2204Line1))
                    T2204Line1 = t4.Line26;
                // Example: Line14 of 40000 and Line81 of 5000 give 45000, which is then cut to
                // T2204MaxLine1 if higher.
                if (Zero(T2204Line1) && !this.IsChecked(row, "Line28_1") && this.UserAge() >= 18 && this.UserAge() <= 70)
                {
                    T2204Line1 = Convert.ToDouble(row["Line14"]);
                    T2204Line1 += Convert.ToDouble(row["Line81"]);

                    if (T2204Line1 > TaxProcessor.T2204MaxLine1)
                        T2204Line1 = TaxProcessor.T2204MaxLine1;
                }
                // A checked Line28_1 forces the slip amount to zero whatever was picked above.
                if (IsChecked(row, "Line28_1"))
                    T2204Line1 = 0;
                // pensionSalaryIncome sums Line14 and Line81 of every T4 regardless of province or
                // Line28_1, and is later passed to ProcessCPT20.
                if (t4 != null && !t4.IsLine14Null())
                    pensionSalaryIncome += t4.Line14;
                if (t4 != null && !t4.IsLine81Null())
                    pensionSalaryIncome += t4.Line81;

                if (isQuebec)
                    max += T2204Line1;
                else
                    sumMax += T2204Line1;
            }
            bool isQuebecReturns = this._IsQuebecReturn;
            int age = this.UserAge();
            // livedInProvinceXLeastAs starts as the deceased flag and is forced false outside ages
            // 18 to 70. When it is true and the return is not prorated, the proration below uses
            // 12 months instead of LineA.
            bool livedInProvinceXLeastAs = this.engMgr.IsDeceased;
            if (age > 70 || age < 18)
                livedInProvinceXLeastAs = false;
            bool nonEli = false;
            double max2204line2 = TaxProcessor.T2204MaxLine2;
            int lineA = 12;
            int lineAd = -1;
            bool isProrated = false;
            int month = 12;
            // All out parameters must be assigned by prorateNumber, so the defaults above are
            // overwritten. It returns the month count and supplies non-eligibility, the line-2
            // maximum, the Quebec LineA, whether proration applies and an alternate count lineAd
            // (-1 when absent).
            int month2 = this.prorateNumber(false, isQuebecReturns, out nonEli, out max2204line2, out lineA, out isProrated, out lineAd);
            // Both LineA fields default to 12 and change only when prorateNumber reports a nonzero
            // month count or non-eligibility.
            fs8Row.LineA = fs8QRow.LineA = 12;//public LineA
            if ((month2 != 0) || nonEli)
            {
                // Outside the deceased-within-age case, the line-2 maximum goes back to the full
                // T2204MaxLine2, discarding prorateNumber's value.
                if (!livedInProvinceXLeastAs)
                    max2204line2 = TaxProcessor.T2204MaxLine2;
                // With non-Quebec slip amounts, self-employment and an alternate count, FS8 LineA
                // takes lineAd while month keeps month2; otherwise both take month2. month later
                // prorates self-employed net income.
                if (Nzero(sumMax) && isSelfEmployed && lineAd != -1)
                {
                    fs8Row.LineA = lineAd;
                    month = month2;
                }
                else
                    month = fs8Row.LineA = month2;

                if (isQuebecReturns)
                {
                    fs8QRow.LineA = lineA;
                }
            }
            if (isQuebecReturns)
            {
                // The maximum is prorated by LineA/12; for example, LineA 6 gives half of
                // T2204MaxLine1.
                fs8QRow.Line2_1 = DolMultiply(TaxProcessor.T2204MaxLine1, (double)fs8QRow.LineA / 12.0);//Line5.2
            }
            else
            {
                fs8Row.Line3_1 = DolMultiply(TaxProcessor.T2204MaxLine1, (double)fs8Row.LineA / 12.0);//line6.1
            }
            double tCPP = 0;
            double QPP = 0;
            // SetCPPQPPFields derives tCPP and QPP from age and both LineA values; they land on
            // FS8 Line3_2 and FS8Q Line2_2.
            this.SetCPPQPPFields(age, fs8Row.LineA, fs8QRow.LineA, out tCPP, out QPP);
            fs8Row.Line3_2 = tCPP;//line6.2
            fs8QRow.Line2_2 = QPP;//Line5.3
            if (max > TaxProcessor.T2204MaxLine1)
                max = TaxProcessor.T2204MaxLine1;
            if (sumMax > TaxProcessor.T2204MaxLine1)
                sumMax = TaxProcessor.T2204MaxLine1;
            if (isQuebecReturns)
            {
                // Quebec returns finish in ProcessQCSchedule8; everything in the else branch is
                // the non-Quebec calculation.
                this.ProcessQCSchedule8(isSelfEmployed);
            }
            else
            {
                TaxDataRep.CPT20Row cpt20 = this.engMgr.DataCache.CPT20.Rows[this.rowId] as TaxDataRep.CPT20Row;
                // L373 is copied from CPT20 Line11, the same line ProcessCPT20 subtracts from its
                // Line10.
                fs8Row.L373 = cpt20.Line11;
                // Line3_3 is the smaller of the prorated maximum and Line3_2; Line3_5 then takes
                // off the prorated line-2 maximum through Sub.
                fs8Row.Line3_3 = fs8Row.Line3_1;//line6.3
                if (fs8Row.Line3_3 > fs8Row.Line3_2)
                    fs8Row.Line3_3 = fs8Row.Line3_2;
                fs8Row.Line3_4 = DolMultiply(max2204line2, (double)fs8Row.LineA / 12.0);//line6.4
                fs8Row.Line3_5 = Sub(fs8Row.Line3_3, fs8Row.Line3_4);//line6.5
                // Line3_6 totals T4 Line16 over all slips. A self-employed filer with no Line16
                // and L5549 above 1 gets 0.01 in L5034, so that field is nonzero while Line3_6
                // stays zero.
                Netfile.L5034 = fs8Row.Line3_6 = this.engMgr.GetMultiValue(this.engMgr.DataCache.T4, "Line16");//line6.6
                if (Zero(Netfile.L5034) && (Netfile.L5549 > 1) && isSelfEmployed)
                {
                    Netfile.L5034 = 0.01;
                }
                fs8Row.Line3_7 = DolMultiply(fs8Row.Line3_5, TaxProcessor.CPPContribPer);//line6.7
                fs8Row.Line3_8 = Sub(fs8Row.Line3_6, fs8Row.Line3_7);//line6.8
                // Line308 starts at the Line16 total and is capped at Line3_7 only for employees;
                // a self-employed filer keeps the full amount, which Part 5 may reduce.
                userFederalTax.Line308 = fs8Row.Line3_6;//last
                if (userFederalTax.Line308 > fs8Row.Line3_7 && !isSelfEmployed) userFederalTax.Line308 = fs8Row.Line3_7;
                // This reads the L399 already on the row, which this method sets only further
                // down. Line448 gets Line3_8 when not bankrupt, L373 and L399 are zero, and the
                // filer is not self-employed or has LineA 0; LineA 0 also zeroes Line308.
                if (!engMgr.IsBankrupt && (!isSelfEmployed || fs8Row.LineA == 0) && Zero(fs8Row.L373) && Zero(fs8Row.L399))
                {
                    userTaxResult.Line448 = fs8Row.Line3_8;
                    if (fs8Row.LineA == 0)
                        userFederalTax.Line308 = 0;
                }
                else
                {
                    userTaxResult.Line448 = 0;
                }
                // Amounts under 0.02 are treated as nothing to refund.
                if (userTaxResult.Line448 < 0.02) userTaxResult.Line448 = 0;
                double netIncome = userIncome.Line122 + userIncome.Line135 + userIncome.Line137 + userIncome.Line139 + userIncome.Line141 + userIncome.Line143;
                double agencyNetIncome = 0;
                DataTable t4Table = engMgr.DataCache.T4;
                if (t4Table != null)
                {
                    for (int k = 0; k < t4Table.Rows.Count; k++)
                    {
                        // A row that is not a T4Row or throws is skipped by the empty catch.
                        try
                        {
                            TaxDataRep.T4Row t4 = t4Table.Rows[k] as TaxDataRep.T4Row;
                            if (t4.Line81 > 0)
                            {
                                agencyNetIncome += this.FindAgencyNetIncome(t4.Line81);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                netIncome -= agencyNetIncome;
                // With agency income present, L371 takes the net income when above 1, or 1 when it
                // is zero; other values leave it at 0.
                if (Nzero(agencyNetIncome))
                {
                    if (netIncome > 1)
                    {
                        Netfile.L371 = netIncome;
                    }
                    else if (Zero(netIncome))
                    {
                        Netfile.L371 = 1;
                    }
                }

                // These outputs are reset so each branch below sets only its own lines.
                Netfile.L373 = 0;
                Netfile.L399 = 0;
                userNetIncome.Line222 = 0;
                userTaxResult.Line421 = 0;

                userFederalTax.Line310 = 0;

                // With zero Line3_2, Part 4 applies. Net income is prorated, L373 added and the
                // sum capped at the prorated T2204MaxLine1, then the prorated line-2 maximum is
                // taken off. The rest is multiplied by 0.099 and halved, and Part 5 is zeroed.
                // Example: Line4_5 of 10000 gives Line4_7 990 and Line4_8 495.
                if (Zero(fs8Row.Line3_2))
                {
                    //Line 4.1
                    fs8Row.Line5_1 = 0;
                    //Line 4.2
                    fs8Row.Line4_1 = DolMultiply(netIncome, (livedInProvinceXLeastAs && !isProrated ? 12 : fs8Row.LineA) / 12.0);
                    Netfile.L373 = fs8Row.L373;
                    //Line 4.3
                    fs8Row.Line4_3 = fs8Row.Line4_1 + fs8Row.L373;
                    double l4_3_max = DolMultiply(TaxProcessor.T2204MaxLine1, (livedInProvinceXLeastAs && !isProrated ? 12 : fs8Row.LineA) / 12.0);
                    if (fs8Row.Line4_3 > l4_3_max)
                        fs8Row.Line4_3 = l4_3_max;
                    //Line 4.4
                    fs8Row.Line4_4 = DolMultiply(max2204line2, (livedInProvinceXLeastAs && !isProrated ? 12 : fs8Row.LineA) / 12.0);
                    //Line 4.5
                    fs8Row.Line4_5 = Sub(fs8Row.Line4_3, fs8Row.Line4_4);
                    //Line 4.7
                    fs8Row.Line4_7 = DolMultiply(fs8Row.Line4_5, 0.099);
                    //Line 4.8
                    fs8Row.Line4_8 = DolMultiply(fs8Row.Line4_7, 0.5);

                    userTaxResult.Line421 = fs8Row.Line4_7;
                    userNetIncome.Line222 = fs8Row.Line4_8;
                    userFederalTax.Line310 = fs8Row.Line4_8;
                    fs8Row.Line5_4 = fs8Row.Line5_5 = fs8Row.Line5_8 = fs8Row.Line5_9 = fs8Row.Line5_10 =
                        fs8Row.Line5_13 = fs8Row.Line5_15 = fs8Row.Line5_16 = fs8Row.Line5_17 = fs8Row.Line5_18 =
                        fs8Row.Line5_19 = fs8Row.Line5_20 = fs8Row.Line5_21 = fs8Row.Line5_22 = fs8Row.Line5_23 = fs8Row.Line5_24 = 0;
                    fs8Row.L399 = 0;
                }
                else
                {
                    //Line 4.1 nonQC
                    fs8Row.Line5_1 = 0;
                    
                    // Part 5 runs only for self-employment or a nonzero L373 or L399; otherwise
                    // the outputs reset above stay zero.
                    if (isSelfEmployed || !Zero(fs8Row.L373) || !Zero(fs8Row.L399))
                    {
                        int lineAdUsed = month;
                        fs8Row.Line5_1 = DolMultiply(netIncome, (livedInProvinceXLeastAs && !isProrated ? 12 : lineAdUsed) / 12.0);
                        Netfile.L373 = fs8Row.L373;
                        // CPT20 is computed only when Netfile L5030 equals 5; any other value
                        // clears the CPT20 row and zeroes L399.
                        if (Netfile.L5030 == 5)
                        {
                            Netfile.L399 = fs8Row.L399 = this.ProcessCPT20(pensionSalaryIncome, fs8Row.LineA, livedInProvinceXLeastAs);
                        }
                        else
                        {
                            Netfile.L399 = fs8Row.L399 = 0;
                            this.ClearCPT20();
                        }
                        // Line5_4 totals prorated net income, L373 and L399. Line5_16 is that
                        // total capped at Line5_15, which is the prorated room left after the
                        // Line5_9 contribution, scaled by CPPMultiplier.
                        fs8Row.Line5_4 = fs8Row.Line5_1 + fs8Row.L373 + fs8Row.L399;
                        fs8Row.Line5_5 = fs8Row.Line3_6;
                        fs8Row.Line5_8 = Sub(fs8Row.Line5_5, fs8Row.Line3_7);
                        fs8Row.Line5_9 = Sub(fs8Row.Line5_5, fs8Row.Line5_8);
                        fs8Row.Line5_10 = DolMultiply(fs8Row.Line5_9, TaxProcessor.CPPMultiplier);
                        fs8Row.Line5_13 = Sub(fs8Row.Line3_1, fs8Row.Line3_4);
                        fs8Row.Line5_15 = Sub(fs8Row.Line5_13, fs8Row.Line5_10);
                        fs8Row.Line5_16 = fs8Row.Line5_4;//Line 5_4 (SE)
                        if (fs8Row.Line5_16 > fs8Row.Line5_15)
                            fs8Row.Line5_16 = fs8Row.Line5_15;
                        fs8Row.Line5_17 = Sub(fs8Row.Line3_4, fs8Row.Line3_2);
                        fs8Row.Line5_18 = Sub(fs8Row.Line5_4, fs8Row.Line5_13);//Line 5_4 (SE)
                        fs8Row.Line5_19 = Sub(fs8Row.Line5_17, fs8Row.Line5_18);
                        fs8Row.Line5_20 = Sub(fs8Row.Line5_16, fs8Row.Line5_19);
                        fs8Row.Line5_21 = DolMultiply(fs8Row.Line5_20, 0.099);

                        // Line5_22 doubles Line5_8, the part of the Line16 total above Line3_7,
                        // and Line5_23 is what Line5_21 exceeds it by.
                        fs8Row.Line5_22 = DolMultiply(fs8Row.Line5_8, 2.00);
                        fs8Row.Line5_23 = Sub(fs8Row.Line5_21, fs8Row.Line5_22);
                        // A self-employed, non-bankrupt filer with nonzero LineA and no L373 or
                        // L399 gets half of Line5_22 minus Line5_21 on Line448, taken off Line308
                        // when positive. Example: 600 and 400 give 100.
                        if (!engMgr.IsBankrupt && isSelfEmployed && fs8Row.LineA != 0 && Zero(fs8Row.L373) && Zero(fs8Row.L399))
                        {
                            userTaxResult.Line448 = DolMultiply(Sub(fs8Row.Line5_22, fs8Row.Line5_21), 0.5);
                            if (userTaxResult.Line448 > 0)
                            {
                                userFederalTax.Line308 = Sub(userFederalTax.Line308, userTaxResult.Line448);
                            }
                        }
                        else
                        {
                            userTaxResult.Line448 = 0;
                        }

                        // Line421 gets the full Line5_23, and Line222 and Line310 get half of it;
                        // Part 4 lines are zeroed so only Part 5 shows.
                        fs8Row.Line5_24 = DolMultiply(fs8Row.Line5_23, 0.5);
                        userTaxResult.Line421 = fs8Row.Line5_23;
                        userNetIncome.Line222 = fs8Row.Line5_24;   
                        userFederalTax.Line310 = fs8Row.Line5_24;
                        fs8Row.Line4_1 = fs8Row.Line4_3 = fs8Row.Line4_4 = fs8Row.Line4_5 = fs8Row.Line4_7 = fs8Row.Line4_8 = 0;
                    }
                    
                }
            }
        }
        /// <summary>
        /// True when this filer's Line236 is above the spouse's net income; equal incomes go to the
        /// return with the larger SIN.
        /// </summary>
        protected bool MyIncMoreSpInc
        {
            get
            {
                if (userInfo.SpouceNetIncome < userNetIncome.Line236)
                    return true;
                else if (userInfo.SpouceNetIncome == userNetIncome.Line236
                    && userInfo.SIN > userInfo.SpouseSIN)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Zeros only computed CPT20 lines; entered lines such as L3_2, L3_3, L4_1 to L4_3, L5_2,
        /// L5_3, L2_9 and Line11 are kept.
        /// </summary>
        private void ClearCPT20()
        {
            TaxDataRep.CPT20Row cpt20 = this.engMgr.DataCache.CPT20.Rows[this.rowId] as TaxDataRep.CPT20Row;
            cpt20.L3_1 = cpt20.Line1 = cpt20.L3_4 = 0;
            cpt20.Line2 = cpt20.L4_4 = 0;
            cpt20.L5_1 = cpt20.L5_4 = 0;
            cpt20.Line3 = 0;
            cpt20.Line4 = 0;
            cpt20.Line5 = 0;
            cpt20.Line6 = 0;
            cpt20.Line7 = 0;
            cpt20.Line8_1 = 0;
            cpt20.Line8 = 0;
            cpt20.Line10 = 0;
            cpt20.Line12 = 0;
        }
        /// <summary>
        /// Returns Line12, which ProcessSchedule8 stores as L399. Line5 totals the three parts,
        /// capped at T2204MaxLine1 and prorated. Line6 comes from RC381 or FS8, limited to Line1,
        /// and Line12 is Line7 less grossed-up contributions and Line11.
        /// </summary>
        private double ProcessCPT20(double t4Income, int lineA, bool isDead)
        {
            TaxDataRep.CPT20Row cpt20 = this.engMgr.DataCache.CPT20.Rows[this.rowId] as TaxDataRep.CPT20Row;
            TaxDataRep.FS8Row fs8Row = (this.engMgr.DataCache.FS8.Rows[this.rowId]) as TaxDataRep.FS8Row;
            TaxDataRep.RC381Row rc381 = (this.engMgr.DataCache.RC381.Rows[this.rowId]) as TaxDataRep.RC381Row;

            cpt20.L3_1 = t4Income;
            cpt20.L5_1 = this.engMgr.GetMultiValue(this.engMgr.DataCache.T4, "Line16");
            cpt20.Line1 = cpt20.L3_4 = cpt20.L3_1 + cpt20.L3_2 + cpt20.L3_3;
            cpt20.Line2 = cpt20.L4_4 = cpt20.L4_1 + cpt20.L4_2 + cpt20.L4_3;
            cpt20.L5_4 = cpt20.L5_1 + cpt20.L5_2 + cpt20.L5_3;
            cpt20.Line3 = cpt20.L2_9;
            cpt20.Line4 = cpt20.Line2 + cpt20.Line3;
            cpt20.Line5 = cpt20.Line1 + cpt20.Line4;
            if (cpt20.Line5 > TaxProcessor.T2204MaxLine1)
                cpt20.Line5 = TaxProcessor.T2204MaxLine1;
            // Example: Line5 of 30000 with lineA 6 becomes 15000; isDead always uses the full
            // year.
            cpt20.Line5 = DolMultiply(cpt20.Line5, (isDead ? 12 : lineA) / 12.0);
            if (this._isUseRC381)
            {
                cpt20.Line6 = rc381.Line1_14; //x
            }
            else
            {
                cpt20.Line6 = fs8Row.Line3_4; //x
            }

            if (cpt20.Line6 > cpt20.Line1) cpt20.Line6 = cpt20.Line1;

            cpt20.Line7 = Sub(cpt20.Line5, cpt20.Line6);
            cpt20.Line8_1 = cpt20.L5_4;
            // Multiplying by the reciprocal rate turns the T4 Line16 contributions into the
            // earnings they imply; Line9 does the same for T4 Line17 with CPPQCContriPer.
            cpt20.Line8 = DolMultiply(cpt20.Line8_1, 1 / TaxProcessor.CPPContribPer);
            cpt20.Line9_1 = this.engMgr.GetMultiValue(this.engMgr.DataCache.T4, "Line17");
            cpt20.Line9 = DolMultiply(cpt20.Line9_1, 1 / TaxProcessor.CPPQCContriPer);
            cpt20.Line10 = Sub(cpt20.Line7, cpt20.Line8 + cpt20.Line9);
            cpt20.Line12 = Sub(cpt20.Line10, cpt20.Line11);
            return cpt20.Line12;
        }

        /// <summary>
        /// The pool is slip Line46 and Line103 amounts, S9 details, FromSp and FromLastY. Giving to
        /// the spouse and carrying forward reduce it to the claim. The claim is limited against net
        /// income, split at 200, rated and written to Line349.
        /// </summary>
        private void ProcessSchedule9()
        {
            TaxDataRep.UserSchedule9Row sch9 = this.engMgr.DataCache.UserSchedule9.Rows[this.rowId] as TaxDataRep.UserSchedule9Row;
            if (sch9 == null) return;
            double netIncome = userNetIncome.Line236;
            // A negative Line127 lowers the net income used for the 75 percent limit.
            if (userIncome.Line127 < 0) netIncome += userIncome.Line127;
            // NonElig counts only on Quebec returns; elsewhere it is zeroed before the claim
            // subtracts it.
            if (!this._IsQuebecReturn)
                sch9.NonElig = 0;
            sch9.Line1_1 = GetMultiValue(engMgr.DataCache.T4, "Line46")
                    + GetMultiValue(engMgr.DataCache.UserT4A, "Line46")
                    + GetMultiValue(engMgr.DataCache.T5013, "Line103");
            double tempPost = GetDetailedAmount(engMgr.DataCache.S9Details);
            sch9.Line1_2 = tempPost;
            tempPost = sch9.Line1_1 + tempPost
                + GetValue(engMgr.DataCache.UserSchedule9, "FromSp")
                + GetValue(engMgr.DataCache.UserSchedule9, "FromLastY");
            //Line4
            if (sch9.ToSp > tempPost && !engMgr.Loading)
            {
                sch9.ToSp = tempPost;
            }
            tempPost = Sub(tempPost, sch9.ToSp);
            //Line 5
            if (sch9.ToNextY > tempPost && !engMgr.Loading)
            {
                sch9.ToNextY = tempPost;
            }
            sch9.Claim = Sub(tempPost, sch9.ToNextY + sch9.NonElig);
            sch9.Line1 = sch9.Claim;
            // The amount given away becomes the spouse's FromSp, which the spouse's own Schedule 9
            // adds to its pool.
            if (engMgr.IsLinkedReturns)
            {
                spouseEngMgr.SetData(spouseEngMgr.DataCache.UserSchedule9, "FromSp", sch9.ToSp);
            }

            sch9.Line9 = sch9.Line9_1 = sch9.Line10 = 0.0;
            sch9.Line5 = sch9.Line1 + sch9.Line2 + sch9.Line333 + sch9.Line334;
            sch9.Line6 = DolMultiply(netIncome, 0.75);
            // Line5 below 75 percent of net income is allowed whole. Otherwise the limit is that
            // 75 percent plus a quarter of Line337 and Line339, capped at net income and Line5.
            // Example: net income 10000, Line5 9000 and Line9_1 2000 give 7500 plus 500, so 8000.
            if (sch9.Line5 < sch9.Line6)
            {
                sch9.Line340 = sch9.Line5;
            }
            else
            {
                sch9.Line9_1 = sch9.Line337 + sch9.Line339;
                sch9.Line9 = DolMultiply(sch9.Line9_1, 0.25);
                sch9.Line10 = sch9.Line9 + sch9.Line6;
                if (sch9.Line10 > netIncome)
                    sch9.Line10 = netIncome;
                sch9.Line340 = sch9.Line10;
                if (sch9.Line340 > sch9.Line5)
                    sch9.Line340 = sch9.Line5;
            }
            sch9.Line15 = sch9.Line340 + sch9.Line342;
            // Line16 is the first 200 of Line15 and Line17 the rest; Line20 and Line21 reduce
            // those parts by Line354.
            sch9.Line16 = sch9.Line15 < 200 ? sch9.Line15 : 200;
            sch9.Line17 = sch9.Line18 = sch9.Line15 - sch9.Line16;
            sch9.Line20 = Sub(sch9.Line18, sch9.Line354);
            sch9.Line21 = sch9.Line16;
            if (sch9.Line21 > sch9.Line354) sch9.Line21 = sch9.Line354;
            sch9.Line22 = sch9.Line20 + sch9.Line21;
            sch9.Line23 = userTaxableIncome.Line260;
            sch9.Line24 = 200000;
            // Line26 is the part of Line22 inside taxable income over 200000, rated at 0.33 and
            // removed from Line28 before its 0.29 rate. Example: Line17 1000, Line22 1000 and
            // taxable 200300 give Line26 300 (99) and Line28 700 (203).
            sch9.Line25 = Sub(sch9.Line23, sch9.Line24);
            sch9.Line26 = sch9.Line22;
            if (sch9.Line26 > sch9.Line25) sch9.Line26 = sch9.Line25;
            if (sch9.Line26 > 0)
            {
                sch9.Line28 = Sub(sch9.Line17, sch9.Line26);
            }
            else
            {
                sch9.Line28 = sch9.Line17;
            }

            sch9.Line30 = sch9.Line16;
            sch9.Line27 = DolMultiply(sch9.Line26, 0.33);
            sch9.Line29 = DolMultiply(sch9.Line28, 0.29);
            sch9.Line31 = DolMultiply(sch9.Line30, 0.15);
            sch9.Line33 = DolMultiply(sch9.Line343, 0.25);
            sch9.Line34 = sch9.Line27 + sch9.Line29 + sch9.Line31 + sch9.Line33;

            // The credit is written by table and column name rather than through the typed
            // userFederalTax row.
            SetValue("UserFederalTax", "Line349", sch9.Line34);
        }
        #endregion

        #region Schedule 10

        /// <summary>
        /// Resets the Schedule 10 results and their federal and Netfile copies; nothing changes
        /// when no FS10 row exists.
        /// </summary>
        private void ClearSchedule10()
        {
            TaxDataRep.FS10Row fs10 = this.engMgr.DataCache.FS10.Rows[this.rowId] as TaxDataRep.FS10Row;
            if (fs10 == null) return;
            Netfile.L5029 = 0;
            userFederalTax.Line375 = 0;//T100
            userFederalTax.Line376 = 0;
            fs10.L1 = 0;
            fs10.L377 = 0;
            fs10.L380 = 0;
            fs10.L379 = 0;
            userFederalTax.Line378 = 0;
        }

        /// <summary>
        /// With Claim checked, net income less Line1_2 plus L5493 and L5494 is limited to the room
        /// left under T2204EIMax and multiplied by the Quebec or other rate. Unchecked, or over the
        /// insurable maximum, the credit is zero. ProcessT2204 runs on every path.
        /// </summary>
        private void ProcessS13()
        {
            TaxDataRep.FS13Row fs13 = this.engMgr.DataCache.FS13.Rows[this.rowId] as TaxDataRep.FS13Row;
            TaxDataRep.UserT2204Row t2204 = this.engMgr.DataCache.UserT2204.Rows[this.rowId] as TaxDataRep.UserT2204Row;
            Netfile.L5363_2 = 0;
            bool isQC = ProvSymbol.Equals("QC");
            if (!IsChecked(fs13, "Claim"))
            {
                fs13.Line1 = 0;
                fs13.Line4 = 0;
                fs13.Line7 = 0;
                fs13.Line8 = 0;
                fs13.Line10 = 0;
                userFederalTax.Line317 = 0;
                userTaxResult.Line430 = 0;
                Netfile.L5363_2 = fs13.L5493 = fs13.L5494 = 0;
                ProcessT2204(isQC);
                return;
            }
            //Line5
            fs13.Line5 = T2204EIMax;

            //Line 1.1
            double netIncome = 0;
            netIncome += userIncome.Line122;
            netIncome += userIncome.Line135;
            netIncome += userIncome.Line137;
            netIncome += userIncome.Line139;
            netIncome += userIncome.Line141;
            netIncome += userIncome.Line143;
            fs13.Line1_1 = netIncome;
            //Line 1.3
            fs13.Line1 = Sub(fs13.Line1_1, fs13.Line1_2);

            //Line4
            fs13.Line4 = fs13.Line1 + fs13.L5493 + fs13.L5494;
            // L5363_2 mirrors L5494; it was zeroed at the start, so it stays zero when Claim is
            // unchecked.
            Netfile.L5363_2 = fs13.L5494;

            //Line5 amount criteria
            double insureIncomeMax = isQC ? T2204EIQcMax : T2204EINqcMax;
            // Over the insurable maximum only the credit lines are zeroed; Line1 and Line4 keep
            // their values.
            if (t2204.Ei5 > insureIncomeMax)
            {
                fs13.Line8 = 0;
                fs13.Line10 = 0;
                userFederalTax.Line317 = 0;
                userTaxResult.Line430 = 0;
                ProcessT2204(isQC);
                return;
            }

            //Line6
            fs13.L5478 = userTaxResult.Line450_1 + fs13.L5478_1;
            if (fs13.L5478 > T2204EIMax)
                fs13.L5478 = T2204EIMax;

            //Line7
            fs13.Line7 = Sub(fs13.Line5, fs13.L5478);

            //Line8
            fs13.Line8 = fs13.Line4;
            if (fs13.Line8 > fs13.Line7)
                fs13.Line8 = fs13.Line7;
            //Line 9
            if (isQC)
                fs13.Line10 = DolMultiply(fs13.Line8, T2204EIQcPerc);
            else
                fs13.Line10 = DolMultiply(fs13.Line8, T2204EINqcPerc);

            userFederalTax.Line317 = fs13.Line10;
            userTaxResult.Line430 = fs13.Line10;
            ProcessT2204(isQC);
        }

        /// <summary>
        /// Runs only for Quebec returns with an FS10 row. It builds the employment amounts from T4
        /// slips, then the two Line375/Line376 credits, the Line450 refund and the Line223/Line378
        /// split, in that order.
        /// </summary>
        protected void ProcessSchedule10()
        {
            TaxDataRep.FS10Row fs10 = this.engMgr.DataCache.FS10.Rows[this.rowId] as TaxDataRep.FS10Row;
            if (fs10 == null || !this._IsQuebecReturn)
                return;
            //Line2
            double line2 = 71500;
            double line12 = T2204EIMax;
            double abateAmount = T2204EIQcMax;
            fs10.L2 = fs10.L13 = line2;
            double line1_1 = this.GetMultiValue(this.engMgr.DataCache.UserT1Line104, "Foreign");
            double line3_1 = 0;
            double line9_1 = 0;
            double line1POST = 0;
            double allIncomes = 0;
            userFederalTax.Line375 = 0;
            DataTable t4Table = this.engMgr.DataCache.T4;
            if (t4Table != null)
            {
                for (int i = 0; i < t4Table.Rows.Count; i++)
                {
                    try
                    {
                        // Quebec slips add Line56, or Line14, to line3_1 unless Line28_3 is
                        // checked, and their Line55 to Line375. Other slips add Line14 to the
                        // foreign amount. All slips add Line18 to line9_1, and Line24 or Line14
                        // plus Line81 to line1POST.
                        if (!t4Table.Rows[i].IsNull(t4Table.Columns["Line10"]) && this.ProvicialSymbol(t4Table.Rows[i]["Line10"].ToString()).Equals("QC"))
                        {
                            bool isChecked = this.IsChecked(t4Table.Rows[i], "Line28_3");
                            if (!isChecked && !t4Table.Rows[i].IsNull(t4Table.Columns["Line56"]) && !ZeroDol(Convert.ToDouble(t4Table.Rows[i]["Line56"])))
                                line3_1 += Convert.ToDouble(t4Table.Rows[i]["Line56"]);
                            else if (!isChecked && !t4Table.Rows[i].IsNull(t4Table.Columns["Line14"]))
                                line3_1 += Convert.ToDouble(t4Table.Rows[i]["Line14"]);

                            if (!t4Table.Rows[i].IsNull(t4Table.Columns["Line55"]))
                                userFederalTax.Line375 += Convert.ToDouble(t4Table.Rows[i]["Line55"]);
                            if (userFederalTax.Line375 > line375Max)
                                userFederalTax.Line375 = line375Max;
                        }
                        else
                        {
                            if (!t4Table.Rows[i].IsNull(t4Table.Columns["Line14"]))
                                line1_1 += Convert.ToDouble(t4Table.Rows[i]["Line14"]);
                        }
                        if (!t4Table.Rows[i].IsNull(t4Table.Columns["Line18"]))
                            line9_1 += Convert.ToDouble(t4Table.Rows[i]["Line18"]);

                        if (!t4Table.Rows[i].IsNull(t4Table.Columns["Line24"]) && !ZeroDol(Convert.ToDouble(t4Table.Rows[i]["Line24"])))
                            line1POST += Convert.ToDouble(t4Table.Rows[i]["Line24"]);
                        else if (!t4Table.Rows[i].IsNull(t4Table.Columns["Line14"]))
                        {
                            line1POST += Convert.ToDouble(t4Table.Rows[i]["Line14"]);
                            if (!t4Table.Rows[i].IsNull(t4Table.Columns["Line81"]))
                                line1POST += Convert.ToDouble((t4Table.Rows[i]["Line81"]));
                        }

                        // allIncomes uses the same Line56-else-Line14 choice for every unchecked
                        // slip regardless of province.
                        if (!this.IsChecked(t4Table.Rows[i], "Line28_3") && !t4Table.Rows[i].IsNull(t4Table.Columns["Line56"]) && !ZeroDol(Convert.ToDouble(t4Table.Rows[i]["Line56"])))
                            allIncomes += Convert.ToDouble(t4Table.Rows[i]["Line56"]);
                        else if (!this.IsChecked(t4Table.Rows[i], "Line28_3") && !t4Table.Rows[i].IsNull(t4Table.Columns["Line14"]))
                            allIncomes += Convert.ToDouble(t4Table.Rows[i]["Line14"]);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // L5029 is 2 with no outside amount but a nonzero Line101; a nonzero Line376 later
            // resets it to 0.
            if (Zero(line1_1) && Nzero(this.userIncome.Line101))
            {
                Netfile.L5029 = 2;
            }
            else
                Netfile.L5029 = 0;
            fs10.L1_1 = line1_1;
            fs10.L3_1 = line3_1;
            fs10.L9_1 = line9_1;
            fs10.L377 = fs10.L1 = fs10.L1_1 + fs10.L1_2;
            // Line1 is zeroed when it plus Line3_1 is under 2000, but L377 keeps the unadjusted
            // sum, floored at zero.
            if (fs10.L1 + fs10.L3_1 < 2000) fs10.L1 = 0;
            if (fs10.L377 < 0) fs10.L377 = 0;
            fs10.L3 = fs10.L3_1 + fs10.L3_2;
            if (fs10.L3 > line2) fs10.L3 = line2;
            double Line379POST = 0;
            bool isTPEmpty = false;
            fs10.L14 = allIncomes + fs10.L1_2 + fs10.L3_2;
            // Unless L12Over is checked, L12 comes from TP_L Line27 and counts only when it plus
            // L14 reaches 2000; otherwise L12 and L3 are zeroed. With the override, the entered
            // L12 is kept, and a shortfall zeroes L3 and later L5.
            if (!this.IsChecked(fs10, "L12Over"))
            {
                Line379POST = this.GetValue("TP_L", "Line27");
                if (Line379POST + fs10.L14 >= 2000)
                {
                    fs10.L12 = Line379POST;
                    fs10.L379Nil = "";
                }
                else
                {
                    fs10.L12 = 0;
                    fs10.L3 = 0;
                }
                double incs = 0;
                incs += this.userIncome.Line135N;
                incs += this.userIncome.Line137N;
                incs += this.userIncome.Line139N;
                incs += this.userIncome.Line141N;
                incs += this.userIncome.Line143N;

                // A zero or negative amount alongside nonzero N income lines marks L379Nil.
                if ((Line379POST < 0 || Zero(Line379POST)) && Nzero(incs))
                    fs10.L379Nil = "Yes";
            }
            else
            {
                Line379POST = fs10.L12;
                if (fs10.L12 + fs10.L14 < 2000)
                {
                    fs10.L3 = 0;
                    isTPEmpty = true;
                }
            }
            fs10.L380 = fs10.L3;
            // A zero L380 becomes 1 when Line101 or L5363 is nonzero, and a nonpositive L379
            // becomes 1 when L379Nil is checked.
            if (Zero(fs10.L380))
            {
                if (Nzero(userIncome.Line101) || Nzero(Netfile.L5363))
                    fs10.L380 = 1;
            }
            fs10.L379 = Line379POST;
            if (fs10.L379 < 0 || ZeroDol(fs10.L379))
            {
                if (this.IsChecked(fs10, "L379Nil"))
                    fs10.L379 = 1;
            }
            // Line375 is capped at L3 times 0.00559 and at line375Max; for example, L3 of 50000
            // allows 279.50.
            double threshold = DolMultiply(fs10.L3, 0.00559);
            if (threshold > line375Max)
                threshold = line375Max;
            if (userFederalTax.Line375 > threshold)
                userFederalTax.Line375 = threshold;
            fs10.L9 = fs10.L9_1 + fs10.L9_2;
            // L5 is Line1 limited to the room under L2 after L3. Example: 71500 less 50000 leaves
            // 21500, so an L1 of 30000 gives L6 of 117.82 before the line375Max cap.
            fs10.L4 = Sub(fs10.L2, fs10.L3);
            fs10.L5 = fs10.L1;
            if (fs10.L5 > fs10.L4) fs10.L5 = fs10.L4;
            if (isTPEmpty) fs10.L5 = 0;
            fs10.L6 = DolMultiply(fs10.L5, 0.00548);
            if (fs10.L6 > line375Max)
                fs10.L6 = line375Max;
            userFederalTax.Line376 = fs10.L6;
            if (Nzero(userFederalTax.Line376))
            {
                Netfile.L5029 = 0;
            }
            // L7 is capped at T2204EIMax and zeroed below T2204EIMin. L8 is capped at
            // T2204EIQcMax, Line450 is what L9 exceeds L8 by unless bankrupt, and Line312 is the
            // smaller of L8 and L9.
            fs10.L7 = line1POST + fs10.L1_2 + fs10.L3_2;
            if (fs10.L7 > line12) fs10.L7 = line12;
            if (fs10.L7 < T2204EIMin) fs10.L7 = 0;
            fs10.L8 = DolMultiply(fs10.L7, TaxProcessor.T2204EIQcPerc);
            if (fs10.L8 > abateAmount)
                fs10.L8 = abateAmount;
            fs10.L10 = fs10.L8;
            fs10.L11 = Sub(fs10.L9, fs10.L10);
            if (!engMgr.IsBankrupt)
            {
                userTaxResult.Line450 = fs10.L11;
            }
            else
                userTaxResult.Line450 = 0;
            userFederalTax.Line312 = fs10.L8;
            if (userFederalTax.Line312 > fs10.L9) userFederalTax.Line312 = fs10.L9;
            fs10.L13 = line2;
            // L16 is L12 limited to L15 and floored at zero. Example: L16 of 10000 gives L17
            // 97.30, under the 695.7 cap, and L18 42.50 to Line223, leaving 54.80 for Line378.
            fs10.L14 = allIncomes + fs10.L1_2 + fs10.L3_2;
            fs10.L15 = Sub(fs10.L13, fs10.L14);
            fs10.L16 = fs10.L12;
            if (fs10.L16 > fs10.L15) fs10.L16 = fs10.L15;
            if (fs10.L16 < 0) fs10.L16 = 0;
            fs10.L17 = DolMultiply(fs10.L16, 0.00973);
            if (fs10.L17 > 695.7) fs10.L17 = 695.7;
            fs10.L18 = DolMultiply(fs10.L17, 0.4368);
            userNetIncome.Line223 = fs10.L18;
            fs10.L19 = fs10.L17;
            fs10.L20 = fs10.L18;
            fs10.L21 = Sub(fs10.L19, fs10.L20);
            userFederalTax.Line378 = fs10.L21;
            if (userFederalTax.Line378 > line375Max)
                userFederalTax.Line378 = line375Max;
            // L380 is L3, or 1 when that is zero, so Line375 is dropped whenever L3 is under 2000.
            if (fs10.L380 < 2000)
                userFederalTax.Line375 = 0;
        }
        #endregion
    }
}
