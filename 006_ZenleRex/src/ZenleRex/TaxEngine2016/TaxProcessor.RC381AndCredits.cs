using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Diagnostics;

namespace ZenleRex.TaxEngine
{
    public abstract partial class TaxProcessor : T5013ProcessorBase
    {

        #region Protected Methods
        private void SetCPPQPPFields(int age, int cppMonths, int qppMonths,
            out double L5549, out double L5548)
        {
            // Adds up L365 for slips that show contributions or fall in the 18–70 age band, before
            // the per-slip age zeroing and caps; it becomes Netfile.L5554.
            double L5553 = 0;
            double L365 = 0;
            bool selfEmpl = false;
            double T2204AmountQC = 0;
            double T2204AmountNOT_QC = 0;
            double T2204AmountLimitedQC = 0;
            double T2204AmountLimitedNOT_QC = 0;
            // Once any slip counts as Quebec, L5548 is forced to at least 1 near the end.
            bool anyQuebecSlip = false;
            Netfile.L5554 = 0;
            L5549 = 0;
            L5548 = 0;
            DataRowCollection rows = GetRows("T4");
            bool foundPension = false;
            // The RL1 row is matched to the T4 row by the same index, so the two tables must stay
            // in the same order; a row that cannot be fetched is skipped.
            for (int rowid = 0; rowid < rows.Count; rowid++)
            {
                DataRow dr = null;
                try
                {
                    dr = rows[rowid];
                }
                catch (Exception)
                {
                    continue;
                }
                TaxDataRep.T4Row t4 = dr as TaxDataRep.T4Row;
                double line17_rl1 = t4.Line17;
                double line16_rl1 = t4.Line16;
                bool isQC = (ProvicialSymbol(dr["Line10"].ToString()).Equals("QC")
                    && (line17_rl1 > 0 || (Zero(line16_rl1) && t4.Line14 > 1)));
                if (anyQuebecSlip == false & isQC)
                {
                    anyQuebecSlip = true;
                }
                double T4Line14AndLine81 = t4.Line14;
                T4Line14AndLine81 += t4.Line81;//T4 amount (line 14 + line 81)
                bool T4Line28_1_CPPExime = IsChecked(dr, "Line28_1");
                // Slips with no employment amount leave the self-employment flag unchanged.
                if (Nzero(T4Line14AndLine81))
                {
                    selfEmpl = T4Line28_1_CPPExime;
                }
                L365 = 0;
                // A failed RL1 lookup is swallowed, which leaves L365 at 0 so that T4 Line26 is
                // used next.
                if (isQC && rowid < engMgr.DataCache.RL1.Rows.Count)
                {
                    try
                    {
                        L365 = (engMgr.DataCache.RL1.Rows[rowid] as TaxDataRep.RL1Row).LineG;
                    }
                    catch (Exception)
                    {
                    }
                }
                if (Zero(L365))
                {
                    L365 = t4.Line26;//T4 Line 26
                }
                foundPension = !foundPension && (L365 > 1);
                if (Zero(L365) && !T4Line28_1_CPPExime)
                {
                    L365 += T4Line14AndLine81;
                }
                // The Line28_1 exemption clears L365 even when RL1 or Line26 supplied a value.
                if (T4Line28_1_CPPExime)
                {
                    L365 = 0;
                }

                // This runs before the age zeroing below, so a slip with contributions adds its
                // full L365 even outside the 18–70 band.
                if (line17_rl1 > 0 || line16_rl1 > 0 || (age >= 18 && age <= 70))
                {
                    L5553 += L365;
                }
                // Quebec slips keep their amounts past age 70; every slip is zeroed under 18.
                if (age < 18 || (!isQC && age > 70))
                {
                    L365 = 0;
                    T4Line14AndLine81 = 0;
                }
                // Each slip is capped on its own, so the totals across several slips can exceed
                // T2204MaxLine1.
                if (T4Line14AndLine81 > T2204MaxLine1)
                {
                    T4Line14AndLine81 = T2204MaxLine1;
                }
                if (L365 > T2204MaxLine1)
                {
                    L365 = T2204MaxLine1;
                }


                if (isQC)
                {
                    T2204AmountQC += T4Line14AndLine81;
                }
                else
                {
                    T2204AmountNOT_QC += T4Line14AndLine81;
                }
                if (isQC)
                {
                    T2204AmountLimitedQC += L365;
                }
                else
                {
                    T2204AmountLimitedNOT_QC += L365;
                }
            }
            // When L5030 is 5, the larger of the capped and raw totals is prorated. For example,
            // capped 30000, raw 40000 and 6 CPP months give 40000 × 0.5.
            if (Netfile.L5030 == 5)
            {
                Netfile.L5549 = DolMultiply((T2204AmountLimitedNOT_QC > T2204AmountNOT_QC ?
                    T2204AmountLimitedNOT_QC : T2204AmountNOT_QC), (cppMonths / 12.0));
                Netfile.L5548 = DolMultiply((T2204AmountLimitedQC > T2204AmountQC ?
                    T2204AmountLimitedQC : T2204AmountQC), (qppMonths / 12.0));
            }
            else
            {
                // Otherwise a part year uses the prorated maximum and a full year uses the capped
                // total; the result is then limited to the capped total. With 6 months the value
                // is min(T2204MaxLine1 / 2, T2204AmountLimitedNOT_QC).
                if (cppMonths < 12)
                {
                    Netfile.L5549 = DolMultiply(T2204MaxLine1, (cppMonths / 12.0));
                }
                else
                {
                    Netfile.L5549 = T2204AmountLimitedNOT_QC;
                }
                if (qppMonths < 12)
                {
                    Netfile.L5548 = DolMultiply(T2204MaxLine1, (qppMonths / 12.0));
                }
                else
                {
                    Netfile.L5548 = T2204AmountLimitedQC;
                }
                if (Netfile.L5549 > T2204AmountLimitedNOT_QC)
                {
                    Netfile.L5549 = T2204AmountLimitedNOT_QC;
                }
                if (Netfile.L5548 > T2204AmountLimitedQC)
                {
                    Netfile.L5548 = T2204AmountLimitedQC;
                }
            }
            Netfile.L5033 = 0;
            Netfile.L5034 = 0;
            // The out values are captured here, before the marker adjustments below change the
            // Netfile fields.
            L5549 = Netfile.L5549;
            L5548 = Netfile.L5548;
            bool hasSelfEmployed = HasSelfEmploymentN;
            // When no earnings were counted but the last employed slip was exempt, 1 acts as a
            // nonzero marker.
            if ((Zero(L5553) && selfEmpl))
            {
                Netfile.L5554 = 1;
            }
            else
            {
                Netfile.L5554 = L5553;
            }

            if (Nzero(Netfile.L5554))
            {
                Netfile.L5033 = engMgr.GetMultiValue(engMgr.DataCache.T4, "Line17");
                Netfile.L5034 = engMgr.GetMultiValue(engMgr.DataCache.T4, "Line16");
            }
            //Added for T1032 line 4 <= T1032 line 3
            if (Netfile.L5554 > T2204MaxLine1)
            {
                Netfile.L5554 = T2204MaxLine1;
            }
            // For self-employed returns, 0.01 keeps a nonzero L5549 from being wiped by the next
            // check.
            if ((Zero(Netfile.L5034) && !Zero(Netfile.L5549)) & hasSelfEmployed)
            {
                Netfile.L5034 = 0.01;
            }
            // Earnings without contributions are cleared, and contributions without earnings get 1
            // so the pair stays consistent.
            if (Zero(Netfile.L5034))
            {
                Netfile.L5549 = 0;
            }
            else if (Zero(Netfile.L5549))
            {
                Netfile.L5549 = 1;
            }
            // Same rule for the Quebec pair, except that 1 is not filled in when foundPension is
            // true.
            if (Zero(Netfile.L5033))
            {
                Netfile.L5548 = 0;
            }
            else if (Zero(Netfile.L5548) && !foundPension)
            {
                Netfile.L5548 = 1;
            }

            // When one side has both earnings and contributions and self-employment, L373 or (for
            // non-Quebec returns) L399 is present, the other side's earnings get 1.
            if ((_IsQuebecReturn && Zero(Netfile.L5548) && Nzero(Netfile.L5033) && Nzero(Netfile.L5549)
             && (hasSelfEmployed || Nzero(Netfile.L373))))
            {
                Netfile.L5548 = 1;
            }
            else if ((!_IsQuebecReturn && Zero(Netfile.L5549) && Nzero(Netfile.L5034) && Nzero(Netfile.L5548)
                && (hasSelfEmployed || Nzero(Netfile.L373) || Nzero(Netfile.L399))))
            {
                Netfile.L5549 = 1;
            }
            if ((anyQuebecSlip && Zero(Netfile.L5548)))
            {
                Netfile.L5548 = 1;
            }

            // Quebec earnings with no QPP contribution get a 0.01 contribution marker.
            if (Nzero(Netfile.L5548) && Zero(Netfile.L5033))
            {
                Netfile.L5033 = 0.01;
            }
        }

        /// <summary>
        /// Cuts toward zero at five decimals: 0.123456789 × 100000 = 12345.6789 → 12345 → 0.12345.
        /// It relies on value × 100000 fitting an int, so |value| must stay below about 21474; here
        /// it only gets a share between 0 and 1.
        /// </summary>
        protected double Truncate5Decimal(double value)
        {
            double times = 100000;
            return (int)Math.Truncate(times * value) / times;
        }

        private void ProcessRC381(bool isQuebec)
        {
            TaxDataRep.RC381Row RC381row = (engMgr.DataCache.RC381.Rows[rowId] as TaxDataRep.RC381Row);
            TaxDataRep.FS8Row FS8row = (engMgr.DataCache.FS8.Rows[rowId] as TaxDataRep.FS8Row);
            // synch self-employment status with spouse
            bool HasSelfEmploymentInFS8_or_T2125 = HasSelfEmployment;
            // On linked returns, this return's self-employment status is pushed to the spouse's
            // SpouseSelfEmployed value. This happens before Line122 is added at 242, so Line122
            // alone does not reach the spouse.
            if (engMgr.IsLinkedReturns)
            {
                bool hasSelfEmploymentN = spouseEngMgr.GetString(spouseEngMgr.DataCache.UserInfo, "SpouseSelfEmployed").Equals("SpouseSelfEmpl");
                if (HasSelfEmploymentInFS8_or_T2125 && !hasSelfEmploymentN)
                {
                    spouseEngMgr.SetData(spouseEngMgr.DataCache.UserInfo, "SpouseSelfEmployed", "SpouseSelfEmpl");
                }
                else if (!HasSelfEmploymentInFS8_or_T2125 & hasSelfEmploymentN)
                {
                    spouseEngMgr.SetData(spouseEngMgr.DataCache.UserInfo, "SpouseSelfEmployed", "nil");
                }
            }
            HasSelfEmploymentInFS8_or_T2125 |= Nzero(userIncome.Line122);
            double T2204AmountQC = 0;
            double T2204AmountNOT_QC = 0;
            double L365 = 0;
            double sumAmount1 = 0;
            Netfile.L371 = 0;

            // get T4 and RL1
            DataRowCollection rows = GetRows("T4");
            // Unlike SetCPPQPPFields, a slip counts as Quebec here on province alone.
            for (int rowid = 0; rowid < rows.Count; rowid++)
            {
                DataRow dr = null;
                try
                {
                    dr = rows[rowid];
                }
                catch (Exception)
                {
                    continue;
                }
                TaxDataRep.T4Row t4 = dr as TaxDataRep.T4Row;
                L365 = 0;
                bool isQC = ProvicialSymbol(dr["Line10"].ToString()).Equals("QC");// Quebec
                if (isQC && rowid < engMgr.DataCache.RL1.Rows.Count)// RL-1
                {
                    try
                    {
                        //"Line26" is renamed as "LineG" in RL-1
                        L365 = (engMgr.DataCache.RL1.Rows[rowid] as TaxDataRep.RL1Row).LineG;
                    }
                    catch (Exception)
                    {
                    }
                }
                //Always get it from T4 too!
                if (Zero(L365))
                {
                    L365 = t4.Line26;
                }

                // The raw-earnings fallback applies only in the 18–70 age band for slips without
                // the exemption, and is capped per slip.
                if (Zero(L365) && !IsChecked(dr, "Line28_1") && UserAge() >= 18 && UserAge() <= 70)
                {
                    L365 = Convert.ToDouble(dr["Line14"]);
                    L365 += Convert.ToDouble(dr["Line81"]);
                    if (L365 > T2204MaxLine1)
                    {
                        L365 = T2204MaxLine1;
                    }
                }
                //This variable records line14+line81
                if (t4 != null && !t4.IsLine14Null()) { sumAmount1 += t4.Line14; }
                if (t4 != null && !t4.IsLine81Null()) { sumAmount1 += t4.Line81; }

                if (IsChecked(dr, "Line28_1"))
                {
                    L365 = 0;
                }
                if (isQC)
                {
                    T2204AmountNOT_QC += L365;
                }
                else
                {
                    T2204AmountQC += L365;
                }
            }
            // Get some variable for the calculations
            int age = UserAge();
            bool deceased = engMgr.IsDeceased;
            bool prorate_period = false;
            double T2204AmountLimited = T2204MaxLine2;
            int MonthsOfYear = 12;
            bool PensionDeceased = false;
            int deceaseMonth = -1;
            int dprorateNumber = prorateNumber(false, isQuebec,
                out prorate_period, out T2204AmountLimited, out MonthsOfYear,
                out PensionDeceased, out deceaseMonth);
            // Both month counts default to 12 and change only when prorateNumber returns nonzero
            // or flags a proration period.
            RC381row.LineA = 12;
            RC381row.LineB = 12;
            int L5032 = 12;
            if (dprorateNumber != 0 | prorate_period)
            {
                //Always set months to calculate the L5549 to DeceasedMonth from Netfile                
                if (Nzero(T2204AmountQC) & HasSelfEmploymentInFS8_or_T2125 && deceaseMonth != -1)
                {
                    RC381row.LineA = deceaseMonth;
                    L5032 = dprorateNumber;
                }
                else
                {
                    RC381row.LineA = L5032 = dprorateNumber;
                }
                RC381row.LineB = MonthsOfYear;
            }
            // Dividing by 12.0 keeps this in floating point; integer division would give 0 for any
            // LineA below 12. With LineA = 6 this is half of T2204MaxLine1.
            RC381row.Line1_1 = DolMultiply(T2204MaxLine1, RC381row.LineA / 12.0);
            RC381row.Line1_2 = DolMultiply(T2204MaxLine1, RC381row.LineB / 12.0);

            // Process L5549 and L5548
            double l5549 = 0, l5548 = 0;
            // Must run after LineA and LineB are final, because both prorate it.
            SetCPPQPPFields(age, RC381row.LineA, RC381row.LineB, out l5549, out l5548);
            RC381row.Line1_3 = l5549;
            RC381row.Line1_4 = l5548;
            if (T2204AmountQC > T2204MaxLine1)
            { T2204AmountQC = T2204MaxLine1; }
            if (T2204AmountNOT_QC > T2204MaxLine1)
            { T2204AmountNOT_QC = T2204MaxLine1; }
            RC381row.Line1_5 = RC381row.Line1_3 + RC381row.Line1_4;
            RC381row.Line1_6 = RC381row.Line1_3;
            RC381row.Line1_7 = RC381row.Line1_5;
            // Line1_8 is the non-Quebec share of total earnings. For example, 30000 and 10000 give
            // 0.75; it is 0 when there are no earnings.
            if (RC381row.Line1_7 > 0.0001)
            {
                RC381row.Line1_8 = Truncate5Decimal(RC381row.Line1_6 / RC381row.Line1_7);
            }
            else
            {
                RC381row.Line1_8 = 0;
            }
            // Line1_10 is the maximum prorated by that share; Line1_11 takes the smaller of the
            // maximum and that amount, and Line1_12 is then limited by Line1_11.
            RC381row.Line1_9 = RC381row.Line1_1;
            RC381row.Line1_10 = DolMultiply(RC381row.Line1_9, RC381row.Line1_8);
            RC381row.Line1_11 = RC381row.Line1_1;
            if (RC381row.Line1_11 > RC381row.Line1_10)
            {
                RC381row.Line1_11 = RC381row.Line1_10;
            }
            RC381row.Line1_12 = RC381row.Line1_3;
            if (RC381row.Line1_12 > RC381row.Line1_11)
            {
                RC381row.Line1_12 = RC381row.Line1_11;
            }

            // Line1_14 is T2204MaxLine2 prorated by LineA and scaled by the same share. What
            // remains in Line1_16, times CPPContribPer, is the required CPP contribution in
            // Line1_17.
            RC381row.Line1_14 = DolMultiply(T2204MaxLine2, RC381row.LineA / 12.0);
            RC381row.Line1_15 = DolMultiply(RC381row.Line1_14, RC381row.Line1_8);
            RC381row.Line1_16 = Sub(RC381row.Line1_12, RC381row.Line1_15);
            RC381row.Line1_17 = DolMultiply(RC381row.Line1_16, CPPContribPer);
            RC381row.Line1_18 = engMgr.GetMultiValue(engMgr.DataCache.T4, "Line16");
            // The Quebec side can use only the room left under the LineB-prorated maximum after
            // the non-Quebec portion (Line1_21). Its required contribution, at CPPQCContriPer,
            // lands in Line1_27.
            RC381row.Line1_19 = RC381row.Line1_2;
            RC381row.Line1_20 = RC381row.Line1_11;
            RC381row.Line1_21 = Sub(RC381row.Line1_19, RC381row.Line1_20);
            RC381row.Line1_22 = RC381row.Line1_4;
            if (RC381row.Line1_22 > RC381row.Line1_21)
            {
                RC381row.Line1_22 = RC381row.Line1_21;
            }
            RC381row.Line1_23 = DolMultiply(T2204MaxLine2, RC381row.LineB / 12.0);
            RC381row.Line1_24 = RC381row.Line1_15;
            RC381row.Line1_25 = Sub(RC381row.Line1_23, RC381row.Line1_24);
            RC381row.Line1_26 = Sub(RC381row.Line1_22, RC381row.Line1_25);
            RC381row.Line1_27 = DolMultiply(RC381row.Line1_26, CPPQCContriPer);
            RC381row.Line1_28 = engMgr.GetMultiValue(engMgr.DataCache.T4, "Line17");
            RC381row.Line1_29 = RC381row.Line1_18;
            RC381row.Line1_30 = RC381row.Line1_28;
            // Line1_31 is the total deducted, Line1_34 the total required, and Line1_35 the
            // difference.
            RC381row.Line1_31 = RC381row.Line1_29 + RC381row.Line1_30;

            RC381row.Line1_32 = RC381row.Line1_17;
            RC381row.Line1_33 = RC381row.Line1_27;
            RC381row.Line1_34 = RC381row.Line1_32 + RC381row.Line1_33;
            RC381row.Line1_35 = Sub(RC381row.Line1_31, RC381row.Line1_34);
            userFederalTax.Line308 = RC381row.Line1_31;
            if (userFederalTax.Line308 > RC381row.Line1_34)
            {
                if (!HasSelfEmploymentInFS8_or_T2125)
                {
                    userFederalTax.Line308 = RC381row.Line1_34;
                }
            }
            if (!engMgr.IsBankrupt && !HasSelfEmploymentInFS8_or_T2125)
            {
                userTaxResult.Line448 = RC381row.Line1_35;
            }
            else
            {
                userTaxResult.Line448 = 0;
            }
            if (userTaxResult.Line448 < 0.02)
            {
                userTaxResult.Line448 = 0;
            }
            // For Quebec this value is mirrored to TP_D Line452; the part 4 self-employed branch
            // overwrites it.
            if (isQuebec)
            {
                SetValue("TP_D", "Line452", userTaxResult.Line448);
            }
            if (!isQuebec)
            {
                double L370 = userIncome.Line122 +
                    userIncome.Line135 + userIncome.Line137 + userIncome.Line139 +
                    userIncome.Line141 + userIncome.Line143;
                double line81_amt = GetMultiValue(engMgr.DataCache.T4, "Line81");
                L370 -= line81_amt;
                Netfile.L371 = 0;
                if (Nzero(line81_amt))
                {
                    if (L370 > 1)
                    {
                        Netfile.L371 = L370;
                    }
                }
                TaxDataRep.CPT20Row CPT20Row = (engMgr.DataCache.CPT20.Rows[rowId] as TaxDataRep.CPT20Row);
                FS8row.L373 = CPT20Row.Line11;
                RC381row.Line3_1 = DolMultiply(L370, RC381row.LineA / 12.0);
                // With L5030 equal to 5, CPT20 is calculated from sumAmount1; otherwise it is
                // cleared and contributes 0.
                if (Netfile.L5030 == 5)
                {
                    RC381row.Line3_3 = ProcessCPT20(sumAmount1, RC381row.LineA, deceased);
                }
                else    //L399
                {
                    RC381row.Line3_3 = 0;
                    ClearCPT20();
                }

                // SetCPPQPPFields read Netfile.L373 and L399 before these assignments, so within
                // one call it sees the values stored there earlier.
                Netfile.L373 = FS8row.L373;
                Netfile.L399 = RC381row.Line3_3;
                // Line3_4 is the self-employment earnings base: prorated L370 plus L373 plus the
                // CPT20 amount.
                RC381row.Line3_4 = RC381row.Line3_1 + FS8row.L373 + RC381row.Line3_3;
                RC381row.Line3_5 = RC381row.Line1_18;
                RC381row.Line3_6 = RC381row.Line3_5;
                RC381row.Line3_7 = RC381row.Line1_17;
                // Line3_8 and Line3_9 split the deducted CPP around the required amount. Without
                // clamping, Line3_9 = Line1_18 − (Line1_18 − Line1_17) = Line1_17. It is then
                // scaled by CPPMultiplier, and the Quebec side by CPPQCMultiplier.
                RC381row.Line3_8 = Sub(RC381row.Line3_6, RC381row.Line3_7);
                RC381row.Line3_9 = Sub(RC381row.Line3_5, RC381row.Line3_8);
                RC381row.Line3_10 = DolMultiply(RC381row.Line3_9, CPPMultiplier);
                RC381row.Line3_11 = RC381row.Line1_28;
                RC381row.Line3_12 = RC381row.Line3_11;
                RC381row.Line3_13 = RC381row.Line1_27;
                RC381row.Line3_14 = Sub(RC381row.Line3_12, RC381row.Line3_13);
                RC381row.Line3_15 = Sub(RC381row.Line3_11, RC381row.Line3_14);
                RC381row.Line3_16 = DolMultiply(RC381row.Line3_15, CPPQCMultiplier);
                RC381row.Line3_17 = RC381row.Line3_10 + RC381row.Line3_16;
                RC381row.Line3_18 = RC381row.Line1_1;
                RC381row.Line3_19 = RC381row.Line1_14;
                // Line3_22 is the earnings room left after the maximum less Line1_14 and less the
                // amounts already covered by employment contributions; Line3_23 limits
                // self-employment earnings to it.
                RC381row.Line3_20 = Sub(RC381row.Line3_18, RC381row.Line3_19);
                RC381row.Line3_21 = RC381row.Line3_17;
                RC381row.Line3_22 = Sub(RC381row.Line3_20, RC381row.Line3_21);
                RC381row.Line3_23 = RC381row.Line3_4;
                if (RC381row.Line3_23 > RC381row.Line3_22)
                {
                    RC381row.Line3_23 = RC381row.Line3_22;
                }
                // Line3_28 reduces the remaining room by any self-employment earnings beyond
                // Line3_20, and Line3_29 is what Line3_30 is applied to.
                RC381row.Line3_24 = Sub(RC381row.Line1_14, RC381row.Line1_5);
                RC381row.Line3_25 = RC381row.Line3_4;
                RC381row.Line3_26 = RC381row.Line3_20;
                RC381row.Line3_27 = Sub(RC381row.Line3_25, RC381row.Line3_26);
                RC381row.Line3_28 = Sub(RC381row.Line3_24, RC381row.Line3_27);
                RC381row.Line3_29 = Sub(RC381row.Line3_23, RC381row.Line3_28);
                RC381row.Line3_30 = DolMultiply(RC381row.Line3_29, 0.099);
                // Twice the employment overpayment is offset against the self-employment
                // contribution in Line3_32.
                RC381row.Line3_31 = DolMultiply(RC381row.Line1_35, 2);
                RC381row.Line3_32 = Sub(RC381row.Line3_30, RC381row.Line3_31);
                if (!engMgr.IsBankrupt & HasSelfEmploymentInFS8_or_T2125)
                {
                    userTaxResult.Line448 = DolMultiply(Sub(RC381row.Line3_31, RC381row.Line3_30), 0.5);
                    if (userTaxResult.Line448 > 0)
                    {
                        userFederalTax.Line308 = Sub(userFederalTax.Line308, userTaxResult.Line448);
                    }
                }
                RC381row.Line3_33 = DolMultiply(RC381row.Line3_32, 0.5);
                userTaxResult.Line421 = RC381row.Line3_32;
                userNetIncome.Line222 = RC381row.Line3_33;
                userFederalTax.Line310 = RC381row.Line3_33;
            }
            else
            {
                double dblMaxLine82OrT4 = GetMultiValue(engMgr.DataCache.T4, "Line81");
                RC381row.Line4_1 = DolMultiply(GetValue("TP_L", "Line27") - dblMaxLine82OrT4, RC381row.LineB / 12.0);
                if (RC381row.Line4_1 < 0)
                {
                    RC381row.Line4_1 = 0;
                }
                RC381row.Line4_2 = GetValue("LE35", "Line22_1");
                RC381row.Line4_3 = RC381row.Line4_1 + RC381row.Line4_2;
                FS8row.L1 = RC381row.Line4_1;
                FS8row.L2 = RC381row.Line4_2;
                Netfile.L371 = FS8row.L1;
                Netfile.L373 = RC381row.Line4_2;
                RC381row.Line4_4 = RC381row.Line1_18;
                RC381row.Line4_5 = RC381row.Line4_4;
                RC381row.Line4_6 = RC381row.Line1_17;
                RC381row.Line4_7 = Sub(RC381row.Line4_5, RC381row.Line4_6);
                RC381row.Line4_8 = Sub(RC381row.Line4_4, RC381row.Line4_7);
                RC381row.Line4_9 = DolMultiply(RC381row.Line4_8, CPPMultiplier);
                RC381row.Line4_10 = RC381row.Line1_28;
                RC381row.Line4_11 = RC381row.Line4_10;
                RC381row.Line4_12 = RC381row.Line1_27;
                RC381row.Line4_13 = Sub(RC381row.Line4_11, RC381row.Line4_12);
                RC381row.Line4_14 = Sub(RC381row.Line4_10, RC381row.Line4_13);
                RC381row.Line4_15 = DolMultiply(RC381row.Line4_14, CPPQCMultiplier);
                RC381row.Line4_16 = RC381row.Line4_9 + RC381row.Line4_15;
                RC381row.Line4_17 = RC381row.Line1_2;
                // Part 4 uses the LineB-prorated Quebec figures (Line1_2, Line1_23) where part 3
                // uses the LineA-based ones.
                RC381row.Line4_18 = RC381row.Line1_23;
                RC381row.Line4_19 = Sub(RC381row.Line4_17, RC381row.Line4_18);
                RC381row.Line4_20 = RC381row.Line4_16;
                RC381row.Line4_21 = Sub(RC381row.Line4_19, RC381row.Line4_20);
                RC381row.Line4_22 = RC381row.Line4_3;
                if (RC381row.Line4_22 > RC381row.Line4_21)
                {
                    RC381row.Line4_22 = RC381row.Line4_21;
                }
                RC381row.Line4_23 = Sub(RC381row.Line1_23, RC381row.Line1_5);
                RC381row.Line4_24 = RC381row.Line4_3;
                RC381row.Line4_25 = RC381row.Line4_19;
                RC381row.Line4_26 = Sub(RC381row.Line4_24, RC381row.Line4_25);
                RC381row.Line4_27 = Sub(RC381row.Line4_23, RC381row.Line4_26);
                RC381row.Line4_28 = Sub(RC381row.Line4_22, RC381row.Line4_27);
                RC381row.Line4_29 = DolMultiply(RC381row.Line4_28, CPPContribOnSelf);
                RC381row.Line4_30 = DolMultiply(RC381row.Line1_35, 2);
                RC381row.Line4_31 = Sub(RC381row.Line4_29, RC381row.Line4_30);
                if (!engMgr.IsBankrupt & HasSelfEmploymentInFS8_or_T2125)
                {
                    double line452 = DolMultiply(Sub(RC381row.Line4_30, RC381row.Line4_29), 0.5);
                    SetValue("TP_D", "Line452", line452);
                    userFederalTax.Line308 = Sub(userFederalTax.Line308, line452);
                }
                RC381row.Line4_32 = DolMultiply(RC381row.Line4_31, 0.5);
                userNetIncome.Line222 = RC381row.Line4_32;
                userFederalTax.Line310 = RC381row.Line4_32;
            }
        }

        private void ProcessT2038()
        {
            double LE;
            TaxDataRep.T2038Row T2038Row = (engMgr.DataCache.T2038.Rows[rowId] as TaxDataRep.T2038Row);
            if (T2038Row == null)
            {
                return;
            }
            T2038Row.L6712_1 = T2038Row.L6712 * 0.15;
            T2038Row.L6715_1 = T2038Row.L6715 * 0.15;
            T2038Row.L6714_1 = T2038Row.L6714 * 0.1;
            T2038Row.L6723_1 = T2038Row.L6723 * 0.05;
            T2038Row.LA = T2038Row.L6712_1 + T2038Row.L6715_1 + T2038Row.L6725 + T2038Row.L6714_1 + T2038Row.L6723_1;
            T2038Row.L6717_1 = T2038Row.L6717 * 0.15;
            // Each of C11 to C14 is capped at 20000 and the capped value is stored back in the
            // row.
            if (T2038Row.C11 > 20000)
            {
                T2038Row.C11 = 20000;
            }
            if (T2038Row.C12 > 20000)
            {
                T2038Row.C12 = 20000;
            }
            if (T2038Row.C13 > 20000)
            {
                T2038Row.C13 = 20000;
            }
            if (T2038Row.C14 > 20000)
            {
                T2038Row.C14 = 20000;
            }
            T2038Row.L6718 = 0;
            // A C amount counts only when its matching A text is present and non-empty.
            if (!T2038Row.IsNull("A11") && T2038Row.A11.Length != 0) { T2038Row.L6718 += T2038Row.C11; }
            if (!T2038Row.IsNull("A12") && T2038Row.A12.Length != 0) { T2038Row.L6718 += T2038Row.C12; }
            if (!T2038Row.IsNull("A13") && T2038Row.A13.Length != 0) { T2038Row.L6718 += T2038Row.C13; }
            if (!T2038Row.IsNull("A14") && T2038Row.A14.Length != 0) { T2038Row.L6718 += T2038Row.C14; }
            T2038Row.L6718_1 = T2038Row.L6718 * 0.1;
            T2038Row.L6719_3 = T2038Row.L6719_N * 40000;
            T2038Row.L6719 = T2038Row.L6719_2 + T2038Row.L6719_3;
            T2038Row.L6719_1 = T2038Row.L6719 * 0.25;
            // L6730_6 is the smaller of L6730_4 and L6730_5.
            T2038Row.L6730_6 = T2038Row.L6730_4;
            if (T2038Row.L6730_6 > T2038Row.L6730_5)
            {
                T2038Row.L6730_6 = T2038Row.L6730_5;
            }
            T2038Row.L6730 = T2038Row.L6730_3 + T2038Row.L6730_6;
            T2038Row.LB = T2038Row.L6717_1 + T2038Row.L6718_1 + T2038Row.L6719_1;
            T2038Row.L_i = T2038Row.L6726 * 0.15;
            T2038Row.L_ii = T2038Row.L6713 * 0.2;
            T2038Row.L_iiiT = T2038Row.L_i + T2038Row.L_ii;
            T2038Row.L_iii = T2038Row.L6730 + T2038Row.L_iiiT;
            // Adds to Line406 rather than assigning it, so the result depends on Line406 holding
            // its base value when this runs.
            userNetFederalTax.Line406 += T2038Row.L_iii;
            T2038Row.Col2 = T2038Row.LA;
            T2038Row.Col3 = T2038Row.LB;
            T2038Row.Col5 = Sub(T2038Row.Col1 + T2038Row.Col2 + T2038Row.Col3, T2038Row.Col4);
            T2038Row.L_F = T2038Row.Col7 = 0;
            T2038Row.LSub = Sub(userNetFederalTax.Line406, userNetFederalTax.Line410);
            T2038Row.L_D = Sub(T2038Row.LSub, userNetFederalTax.Line414);
            LE = T2038Row.Col5;
            if (LE > T2038Row.L_D)
            {
                LE = T2038Row.L_D;
            }
            // Without the L_EOver override, L_E follows LE. The write happens only when the value
            // differs, with notifications turned on for it and restored afterwards.
            if (!IsChecked(T2038Row, "L_EOver"))
            {
                bool orig = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                if (!DblEqual(T2038Row.L_E, LE))
                {
                    T2038Row.L_E = LE;
                }
                engMgr.EnableInMemDbNotification = orig;
            }
            // An overridden L_E larger than the limit is pulled back down, except while loading.
            // For example, an entered 900 with LE = 600 becomes 600.
            if (T2038Row.L_E > LE && !engMgr.Loading)
            {
                bool orig = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                if (!DblEqual(T2038Row.L_E, LE))
                {
                    T2038Row.L_E = LE;
                }
                engMgr.EnableInMemDbNotification = orig;
            }
            T2038Row.Col6 = T2038Row.L_E;
            userNetFederalTax.Line412 = T2038Row.L_E;
            // T691 must be processed before its L95 and L59 are read. A nonzero L95 moves the
            // credit from Col6 to Col7, limited by L_F instead of L_D.
            engMgr.GetProcessor("T691", 0).ProcessForm();
            LE = GetValue(engMgr.DataCache.T691, "L95");
            if (Nzero(LE))
            {
                T2038Row.Col6 = 0;
                T2038Row.L_F_T = userNetFederalTax.Line405 + T2038Row.L_D;
                T2038Row.L_F = Sub(T2038Row.L_F_T, GetValue(engMgr.DataCache.T691, "L59"));
                LE = T2038Row.Col5;
                if (LE > T2038Row.L_F)
                {
                    LE = T2038Row.L_F;
                }
                T2038Row.Col7 = LE;
                userNetFederalTax.Line412 = LE;
            }
            T2038Row.G1 = Sub(T2038Row.Col5, T2038Row.Col1);
            T2038Row.G2 = Sub(T2038Row.Col6 + T2038Row.Col7, T2038Row.Col1);
            T2038Row.G = Sub(T2038Row.G1, T2038Row.G2);
            T2038Row.H = T2038Row.L6720 + T2038Row.L6721 + T2038Row.L6722;
            if (T2038Row.H > T2038Row.G)
            {
                T2038Row.H = T2038Row.G;
            }
            T2038Row.I1 = Sub(T2038Row.Col2, T2038Row.Col4);
            T2038Row.I2 = Sub(T2038Row.Col6 + T2038Row.Col7, T2038Row.Col1);
            T2038Row.I3 = T2038Row.H;
            T2038Row.I4 = T2038Row.I2 + T2038Row.I3;
            T2038Row.I5 = T2038Row.Col3;
            T2038Row.I6 = Sub(T2038Row.I4, T2038Row.I5);
            T2038Row.I = Sub(T2038Row.I1, T2038Row.I6);

            T2038Row.J1 = T2038Row.I;
            if (!IsChecked(T2038Row, "Jover"))
            {
                bool orig = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                if (!DblEqual(T2038Row.J2, T2038Row.I))
                {
                    T2038Row.J2 = T2038Row.I;
                }
                engMgr.EnableInMemDbNotification = orig;
            }
            if (T2038Row.J2 > T2038Row.I && !engMgr.Loading)
            {
                T2038Row.J2 = T2038Row.I;
            }
            T2038Row.J = T2038Row.J2 * 0.4;
            userTaxResult.Line454 = T2038Row.J;

            T2038Row.Col8 = T2038Row.H + T2038Row.J;
            // Col9 is whatever Col5 credit remains after Col6, Col7 and Col8, floored at 0.
            T2038Row.Col9 = T2038Row.Col5 - T2038Row.Col6 - T2038Row.Col7 - T2038Row.Col8;
            if (T2038Row.Col9 < 0)
            {
                T2038Row.Col9 = 0;
            }
        }

        /// <summary>
        /// Fills the T2091 row at rowId and writes the final amount to Schedule 3 Line158_2; does
        /// nothing when the row is null.
        /// </summary>
        private void ProcessT2091()
        {
            TaxDataRep.UserSchedule3Row UserSchedule3Row = (engMgr.DataCache.UserSchedule3.Rows[rowId] as TaxDataRep.UserSchedule3Row);
            TaxDataRep.T2091Row T2091Row = (engMgr.DataCache.T2091.Rows[rowId] as TaxDataRep.T2091Row);
            if (T2091Row == null)
            {
                return;
            }
            // Line1 and Line4 are capped at 10, and Line2 and Line5 at the number of years since
            // 1982.
            if (T2091Row.Line1 > 10)
            {
                T2091Row.Line1 = 10;
            }
            int yearSince1982 = TaxEngineManager.TAX_YEAR - 1982; //2016 - 1982
            if (T2091Row.Line2 > yearSince1982)
            {
                T2091Row.Line2 = yearSince1982;
            }
            if (T2091Row.Line4 > 10)
            {
                T2091Row.Line4 = 10;
            }
            yearSince1982 = TaxEngineManager.TAX_YEAR - 1982; //2016 - 1982
            if (T2091Row.Line5 > yearSince1982)
            {
                T2091Row.Line5 = yearSince1982;
            }

            T2091Row.Line3 = T2091Row.Line1 + T2091Row.Line2;
            T2091Row.Line6 = T2091Row.Line4 + T2091Row.Line5;
            T2091Row.Line13 = T2091Row.Line7;
            T2091Row.Line14 = T2091Row.Line9;
            T2091Row.Line15 = T2091Row.Line8;
            T2091Row.Line16 = T2091Row.Line14 + T2091Row.Line15;
            T2091Row.Line17 = Sub(T2091Row.Line13, T2091Row.Line16);
            T2091Row.Line18 = T2091Row.Line17;
            // Line19 is Line3 + 1 unless Line3 is 0 or L19O is checked. For example, Line1 = 3 and
            // Line2 = 5 give Line3 = 8 and Line19 = 9.
            T2091Row.Line19 = ((T2091Row.Line3 != 0) && ((T2091Row.IsL19ONull() || (!IsChecked(T2091Row.L19O)))) ? T2091Row.Line3 + 1 : T2091Row.Line3);
            T2091Row.Line20 = T2091Row.Line18 * T2091Row.Line19;
            T2091Row.Line21 = T2091Row.Line6;
            // A zero divisor gives 0 instead of dividing.
            T2091Row.Line22 = ((T2091Row.Line21) != 0 ? T2091Row.Line20 / T2091Row.Line21 : 0);
            T2091Row.Line23 = Sub(T2091Row.Line17, T2091Row.Line22);
            T2091Row.Line24 = T2091Row.Line11;
            T2091Row.Line25 = T2091Row.Line10;
            T2091Row.Line26 = Sub(T2091Row.Line24, T2091Row.Line25);
            T2091Row.Line27 = T2091Row.Line26;
            // Line28 applies the same +1 rule to Line1 alone.
            T2091Row.Line28 = ((T2091Row.Line1 != 0) && ((T2091Row.IsL19ONull() || (!IsChecked(T2091Row.L19O)))) ? T2091Row.Line1 + 1 : T2091Row.Line1);
            T2091Row.Line29 = T2091Row.Line27 * T2091Row.Line28;
            T2091Row.Line30 = T2091Row.Line4;
            T2091Row.Line31 = ((T2091Row.Line30) != 0 ? T2091Row.Line29 / T2091Row.Line30 : 0);
            T2091Row.Line32 = Sub(T2091Row.Line26, T2091Row.Line31);
            // When Line1 is 0, the whole Line33 to Line44 section is zeroed.
            if (T2091Row.Line1 == 0)
            {
                T2091Row.Line33 = T2091Row.Line34 = T2091Row.Line35 = T2091Row.Line36 = T2091Row.Line37 = T2091Row.Line38 = T2091Row.Line39 = T2091Row.Line41 = T2091Row.Line43 = T2091Row.Line44 = 0;
                T2091Row.Line40 = T2091Row.Line42 = 0;
            }
            else
            {
                T2091Row.Line33 = T2091Row.Line7;
                T2091Row.Line34 = T2091Row.Line11;
                T2091Row.Line35 = T2091Row.Line12;
                T2091Row.Line36 = T2091Row.Line8;
                T2091Row.Line37 = T2091Row.Line34 + T2091Row.Line35 + T2091Row.Line36;
                T2091Row.Line38 = Sub(T2091Row.Line33, T2091Row.Line37);
                T2091Row.Line39 = T2091Row.Line38;
                T2091Row.Line40 = T2091Row.Line2;
                T2091Row.Line41 = T2091Row.Line39 * T2091Row.Line40;
                T2091Row.Line42 = T2091Row.Line5;
                T2091Row.Line43 = (T2091Row.Line42) != 0 ? T2091Row.Line41 / T2091Row.Line42 : 0;
                T2091Row.Line44 = Sub(T2091Row.Line38, T2091Row.Line43);
            }
            T2091Row.Line45 = T2091Row.Line11;
            T2091Row.Line46 = T2091Row.Line7;
            T2091Row.Line47 = Sub(T2091Row.Line45, T2091Row.Line46);
            T2091Row.Line48 = T2091Row.Line32;
            T2091Row.Line49 = T2091Row.Line44;
            T2091Row.Line50 = T2091Row.Line48 + T2091Row.Line49;
            T2091Row.Line51 = T2091Row.Line47;
            T2091Row.Line51Q = T2091Row.Line44 - T2091Row.Line47;
            T2091Row.Line52 = Sub(T2091Row.Line50, T2091Row.Line51);
            T2091Row.Line53 = T2091Row.Line23;
            // Line53 is limited by Line52 only when Line1 is nonzero.
            if (((T2091Row.Line1 != 0)) && (T2091Row.Line53 > T2091Row.Line52))
            {
                T2091Row.Line53 = T2091Row.Line52;
            }
            T2091Row.Line54 = T2091Row.Line53;
            T2091Row.Line56 = Sub(T2091Row.Line54, T2091Row.Line55);

            UserSchedule3Row.Line158_2 = T2091Row.Line56;
        }

        private void ProcessT929()
        {
            TaxDataRep.T929Row T929Row = (engMgr.DataCache.T929.Rows[rowId] as TaxDataRep.T929Row);
            if (T929Row == null)
            {
                return;
            }
            T929Row.Line1 = T929Row.amt1 + T929Row.amt2 + T929Row.amt3 + T929Row.amt4;
            if (Zero(T929Row.Line1) && Zero(T929Row.Line3))
            {
                userNetIncome.Line215 = 0;
                T929Row.Line11 = T929Row.Line4 = T929Row.Line3 = T929Row.Line6 = T929Row.Line7 = T929Row.Line9 = T929Row.Line10 = 0;
                return;
            }
            T929Row.Line3 = Sub(T929Row.Line1, T929Row.Line2);
            // Line4 totals the earned-income lines used as the base.
            T929Row.Line4 = userIncome.Line101 + userIncome.Line104 + userIncome.Line122 +
                userIncome.Line130 + userIncome.Line135 + userIncome.Line137 + userIncome.Line139 +
                userIncome.Line141 + userIncome.Line143;
            T929Row.Line5 = userNetIncome.Line236;
            T929Row.Line6 = T929Row.Line4;
            T929Row.Line7 = Sub(T929Row.Line5, T929Row.Line6);
            // Line9 is the smaller of net income above that base and Line8_1 × 375, capped at
            // 15000. For example, Line8_1 = 10 gives 3750.
            T929Row.Line8 = T929Row.Line8_1 * 375;
            T929Row.Line9 = (T929Row.Line7 < T929Row.Line8) ? T929Row.Line7 : T929Row.Line8;
            if (T929Row.Line9 > 15000) { T929Row.Line9 = 15000; }
            T929Row.Line10 = T929Row.Line4 + T929Row.Line9;
            T929Row.Line11 = T929Row.Line3;
            if (T929Row.Line11 > T929Row.Line10)
            {
                T929Row.Line11 = T929Row.Line10;
            }
            userNetIncome.Line215 = T929Row.Line11;
        }
        #endregion
    }
}
