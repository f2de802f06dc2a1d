/*
 * Computes net income for one return row: it fills the CPP, OAS and related deduction worksheets
 * (RC267, RC268 and RC269), assembles the deduction lines on UserNetIncome, and derives Line233,
 * Line234 and Line236 from total income in userIncome.Line150. ProcessNetIncome calls the RC359,
 * T778 and Schedule 8 steps before it reads their results. With linked returns it exchanges net
 * income with the spouse engine and may call ProcessIncome or itself again. It ends with
 * ProcessTaxableIncome. The helpers Line104Amount, Line115Amount and Line130Amount total income
 * boxes from T4A, T4RIF, T3, T5 and detail tables into the UserT1Line1xx rows, and Line115Amount
 * also sets _pensionTax for T1032.
 */
using System;
using System.Data;


namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// Summary description for TaxProcessor.
    /// </summary>
    public abstract partial class TaxProcessor : T5013ProcessorBase
    {
        /// <summary>
        /// When calcLine236Only is true, the work stops once Line236 is set, so the spouse
        /// exchange, ProcessT929, Line215 and ProcessTaxableIncome are skipped.
        /// </summary>
        private void ProcessNetIncome(bool calcLine236Only)
        {
            // All three worksheets are read at rowId, and only uni is null-checked, so rc267 and
            // rc268 must exist whenever uni does.
            TaxDataRep.RC267Row rc267 = engMgr.DataCache.RC267.Rows[rowId] as TaxDataRep.RC267Row;
            TaxDataRep.RC268Row rc268 = engMgr.DataCache.RC268.Rows[rowId] as TaxDataRep.RC268Row;
            TaxDataRep.UserNetIncomeRow uni = engMgr.DataCache.UserNetIncome.Rows[rowId] as TaxDataRep.UserNetIncomeRow;

            if (uni == null)
                return;

            // During a return refresh nothing is recomputed, and the stored values are left as
            // they are.
            if (_processingReturnRefresh)
                return;

            // Old Age Security
            //
            rc267.L5124 = rc267.L5124_1;
            if (rc267.L5124 > rc267.L5124_2)
                rc267.L5124 = rc267.L5124_2;

            // CPP
            //
            rc267.L5123_1 = DolMultiply(rc267.L5122, 0.18d);
            // The cap is applied to an 18% product, so an L5122 of 200000 gives 36000, which is
            // cut to 26010.
            rc267.L5123_2 = 26010d;
            rc267.L5123 = rc267.L5123_1;
            if (rc267.L5123 > rc267.L5123_2)
                rc267.L5123 = rc267.L5123_2;

            // Canada Pension Plan Spouse1
            //
            rc268.L5125 = rc268.L5125_1;
            if (rc268.L5125 > rc268.L5125_2)
                rc268.L5125 = rc268.L5125_2;
            // Line 5125_3 ignored because shouldn't be a need to enter bonus/commission/retro pay for single user
            rc268.L5125_4 = Sub(GetValue(engMgr.DataCache.UserSchedule7, "Limit") + GetPAR(), userNetIncome.Line205);
            rc268.L5125_5 = GetValue(engMgr.DataCache.UserSchedule7, "Line10");
            rc268.L5125_6 = Sub(rc268.L5125_4, rc268.L5125_5);
            rc268.L5125_7 = rc268.L5125_6;
            // L5125_7 is the smaller of the schedule-based remainder L5125_6 and L5125, so the
            // Line207 total below never takes more than L5125.
            if (rc268.L5125_7 > rc268.L5125)
                rc268.L5125_7 = rc268.L5125;

            // CPP Spouse1
            rc268.L5123_1 = 26010d;
            rc268.L5123_3 = DolMultiply(rc268.L5123_3_1, 0.1d);
            rc268.L5123_5 = DolMultiply(rc268.L5123_5_1, 0.1d);
            rc268.L5123_6 = rc268.L5123_5;
            if (rc268.L5123_6 < rc268.L5123_4)
                rc268.L5123_6 = rc268.L5123_4;

            rc268.L5123_7 = 0;
            // L5123_7 is the smallest of L5123_1 and whichever of L5123_2, L5123_3 and L5123_6 are
            // nonzero, and a zero limit is ignored rather than treated as a cap. When all three
            // are zero the result stays 0. Example: _2 = 0, _3 = 4000, _6 = 9000 gives 4000.
            if (Nzero(rc268.L5123_2) || Nzero(rc268.L5123_3) || Nzero(rc268.L5123_6))
            {
                rc268.L5123_7 = rc268.L5123_1;
                if (Nzero(rc268.L5123_2) && rc268.L5123_7 > rc268.L5123_2)
                    rc268.L5123_7 = rc268.L5123_2;
                if (Nzero(rc268.L5123_3) && rc268.L5123_7 > rc268.L5123_3)
                    rc268.L5123_7 = rc268.L5123_3;
                if (Nzero(rc268.L5123_6) && rc268.L5123_7 > rc268.L5123_6)
                    rc268.L5123_7 = rc268.L5123_6;
            }
            rc268.L5123 = rc268.L5123_7;

            // A nonzero L5125 with a zero L5123 forces L5123 to 1.0, so the spouse line is never
            // left empty while L5125 holds an amount.
            if (!ZeroDol(rc268.L5125) && ZeroDol(rc268.L5123))
                rc268.L5123 = 1.0d;

            TaxDataRep.RC269Row rc269 = engMgr.DataCache.RC269.Rows[rowId] as TaxDataRep.RC269Row;

            rc269.L1_1 = GetMultiValue(engMgr.DataCache.T4, "Line26");

            rc269.L1_3 = rc269.L1_1 + rc269.L5118;

            // L1_3 is capped at T2204MaxLine1 before T2204MaxLine2 is subtracted, and the
            // difference is capped again at 51400 before the CPPContribPer rate is applied.
            if (rc269.L1_3 > T2204MaxLine1)
                rc269.L1_3 = T2204MaxLine1;

            rc269.L1_3_1 = T2204MaxLine2;

            rc269.L1_4 = Sub(rc269.L1_3, rc269.L1_3_1);

            if (rc269.L1_4 > 51400d)
                rc269.L1_4 = 51400d;

            rc269.L1_5 = DolMultiply(rc269.L1_4, CPPContribPer);
            rc269.L1_5_1 = userFederalTax.Line308;
            rc269.L1_6 = Sub(rc269.L1_5, rc269.L1_5_1);

            // L5120 cannot exceed L5119, which keeps L2_2 = L5119 − L5120 from going negative
            // through this path.
            rc269.L5120 = rc269.L1_6;
            if (rc269.L5120 > rc269.L5119)
                rc269.L5120 = rc269.L5119;

            // Canada Pension Plan Spouse2
            //
            rc269.L2_2 = Sub(rc269.L5119, rc269.L5120);
            rc269.L2_3 = rc269.L5121 + rc269.L2_2;
            rc269.L2_4 = DolMultiply(rc269.L5122, 0.09d);
            rc269.L2_5 = 13005d;
            // L2_6 takes the lowest of the running total L2_3, 9% of L5122 and the fixed 13005.
            // Example: L2_3 = 5000 with L5122 = 40000 gives L2_4 = 3600, so L2_6 = 3600.
            rc269.L2_6 = rc269.L2_3;
            if (rc269.L2_6 > rc269.L2_4)
                rc269.L2_6 = rc269.L2_4;
            if (rc269.L2_6 > rc269.L2_5)
                rc269.L2_6 = rc269.L2_5;

            // CPP Spouse2
            //
            rc269.L3_1 = DolMultiply(rc269.L3_1_1, 0.18d);
            rc269.L3_2 = 26010d;
            // The same 18% rate and 26010 ceiling used for rc267 are applied here to L3_1_1.
            rc269.L5123 = rc269.L3_1;
            if (rc269.L5123 > rc269.L3_2)
                rc269.L5123 = rc269.L3_2;

            // Income tax income calculation
            //
            Netfile.L5122 = rc267.L5122 + rc269.L5122;
            //
            Netfile.L5123 = rc267.L5123 + rc268.L5123 + rc269.L5123;

            // Line 236 of the T1 return
            //
            uni.Line206 = GetMultiValue(engMgr.DataCache.T4, "Line52") + GetMultiValue(engMgr.DataCache.UserT4A, "Line34")
                        + rc267.L5123 + rc268.L5123 + rc269.L5123;

            uni.Line207_1 = GetMultiValue(engMgr.DataCache.T4, "Line20") + GetMultiValue(engMgr.DataCache.UserT4A, "Line32");
            // Line207 adds the capped worksheet results from above (rc267.L5124, rc268.L5125_7 and
            // rc269.L2_6), so the three CPP/OAS blocks must run first.
            uni.Line207 = uni.Line207_1 + uni.Line207_O + rc267.L5124 + rc268.L5125_7 + rc269.L2_6;

            uni.Line212_3 = GetMultiValue(engMgr.DataCache.T4, "Line44");
            uni.Line212 = uni.Line212_3 + uni.Line212_1;

            // ProcessRC359 has to run before Line229, because Line229 reads RC359.L6821, which
            // ProcessRC359 writes.
            ProcessT778();
            ProcessSchedule8();
            ProcessRC359();

            uni.Line229 = GetValue(engMgr.DataCache.RC359, "L6821") + GetMultiValue(engMgr.DataCache.TL2, "Line12")
                         + GetMultiValue(engMgr.DataCache.T777, "L9368") + GetMultiValue(engMgr.DataCache.UserT4PS, "Line36")
                         + GetMultiValue(engMgr.DataCache.T4, "Line77");

            uni.Line232_3 = GetDetailedAmount(engMgr.DataCache.L232Details);
            // This line mixes uni and the userNetIncome field: Line232_2_1_2 is taken from the
            // field.
            uni.Line232_2 = uni.Line232_2_1 + uni.Line232_2_2 + userNetIncome.Line232_2_1_2;
            uni.Line232 = GetMultiValue(engMgr.DataCache.UserT4AOAS, "Line20") + userNetIncome.Line232_7
                        + GetMultiValue(engMgr.DataCache.UserT4E, "Line30") + GetValue(engMgr.DataCache.T1206, "L6836")
                        + uni.Line232_5 + uni.Line232_1 + uni.Line232_2
                        + uni.Line232_4 + uni.Line232_3 + uni.Line232_8
                        + uni.Line232_9 + uni.Line232_10;

            // L5479 and Line232_6 hold the same sum, T4E Line30 plus Line232_5.
            Netfile.L5479 = GetMultiValue(engMgr.DataCache.UserT4E, "Line30") + uni.Line232_5;   // New user EI
            Netfile.L5378_1 = GetMultiValue(engMgr.DataCache.UserT4E, "Line18") + uni.Line232_8 + L144Ind;
            Netfile.L5378 = Netfile.L5378_1 + Netfile.L5378_2;
            uni.Line232_6 = GetMultiValue(engMgr.DataCache.UserT4E, "Line30") + uni.Line232_5;

            // Alimony/Annuity paid rules

            ComputeAlimony();

            // When Line220 exceeds Line230, an error is reported and Line220 is cleared, so the
            // total below counts 0 for it.
            if (uni.Line220 > uni.Line230)
            {
                engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Line1GTLine2, "220", "230");

                // avoid duplicate error 340
                bool savedNotifyFlag = engMgr.EnableInMemDbNotification;
                // The notification flag is saved and restored around this single write, so the
                // caller's setting applies to every later change.
                engMgr.EnableInMemDbNotification = true;  //For these change will need ProcessTaxableIncome
                if (!DblEqual(uni.Line220, 0))
                    uni.Line220 = 0;

                engMgr.EnableInMemDbNotification = savedNotifyFlag;
            }

            // --------------------------------
            // Accumulate to Line 233 (Total income ) for Federal and Provincial
            // Also, calculate Line 234 (Step 2 - NET INCOME FOR TAX PURPOSES) for Federal and
            // Provincial
            // --------------------------------
            uni.Line213 = GetMultiValue(engMgr.DataCache.RC62, "Line12");

            double amount = 0;

            // Amount for federal and provincial
            //
            amount = 0;

            amount += uni.Line207;
            amount += uni.Line208;
            amount += uni.Line210;
            amount += uni.Line212;
            amount += uni.Line213;
            amount += uni.Line214;
            amount += uni.Line217;
            amount += uni.Line219;
            amount += uni.Line220;
            amount += uni.Line221;
            // Line223 counts only for a Quebec return, and on any other return it is zeroed so
            // that no stale value remains.
            if (_IsQuebecReturn)
                amount += uni.Line223;
            else
                uni.Line223 = 0;

            amount += uni.Line222;
            amount += uni.Line224;

            amount += uni.Line229;
            amount += uni.Line231;
            amount += uni.Line232;

            uni.Line233 = amount;

            // Line234 is total income minus the deductions, floored at 0. Example: Line150 = 30000
            // and deductions of 35000 give 0, not −5000.
            double num30 = userIncome.Line150 - amount;
            uni.Line234 = num30 < 0 ? 0 : num30;

            // --------------------------------
            // Process Line 236
            // --------------------------------
            DoBenefitRepayment();

            // Line235 is copied from the federal worksheet after DoBenefitRepayment has run, which
            // must come first for the worksheet value to be current.
            uni.Line235 = GetValue(engMgr.DataCache.UserFedWorkSheet, "Line235_21");

            double num = uni.Line234 - uni.Line235;   // federal and provincial
            uni.Line236 = num < 0 ? 0 : num;

            if (calcLine236Only)
                return;

            // If net income changed from _usedNetIncome on a linked return, income is rerun once,
            // and _calledRecursively stops that rerun from starting another.
            if (!_calledRecursively && engMgr.IsLinkedReturns && !DblEqual(_usedNetIncome, uni.Line236))
            {
                _calledRecursively = true;
                ProcessIncome();
                _calledRecursively = false;
            }

            // Check interactions
            //
            if (engMgr.IsLinkedReturns)
            {
                // myValue is this return's stored spouse income, and spValue is what the spouse's
                // engine currently holds as this return's net income.
                double myValue = userInfo.SpouceNetIncome;
                double spValue = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserInfo, "SpouceNetIncome");
                
                // If the stored spouse income equals this return's own Line236, it is refreshed
                // from the spouse's current Line236.
                if (DblEqual(myValue, uni.Line236)) 
                {
                    userInfo.SpouceNetIncome = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserNetIncome, "Line236");  // Mod or Orig
                }
                if (!DblEqual(spValue, uni.Line236)) 
                {
                    spouseEngMgr.SetData(spouseEngMgr.DataCache.UserInfo, "SpouceNetIncome", uni.Line236);
					if (!_avoidInfiniteLoop)
					{
                        // Both conditions together recompute only when myValue is not strictly
                        // below both spValue and Line236 and not strictly above both. Example: my
                        // = 18, sp = 20 and Line236 = 15 recompute, but my = 10 does not.
                        // _avoidInfiniteLoop allows a single nested pass, and the return skips the
                        // rest because the nested call already completed it.
                        if (!(myValue < spValue && myValue < uni.Line236)) 
                        {
                            if (!(myValue > spValue && myValue > uni.Line236)) 
                            {
                                _avoidInfiniteLoop = true;
                                ProcessNetIncome(false);
                                return;
                            }
                        }
					}

					// The guard is cleared after any change of spouse value, so the next change
					// can recompute once more.
					_avoidInfiniteLoop = false;
                }
                    
                if (MyIncMoreSpInc)
                    ClaimProvSpousalCredits(true);
                else
                    ClaimProvSpousalCredits(false);

                // The cast truncates Line236 before the zero test, so for example 0.75 is tested
                // as 0.
                String data = Zero((int)uni.Line236) ? "Yes" : "No";
                spouseEngMgr.SetData(spouseEngMgr.DataCache.UserInfo, "SpouseNoInc", data);
            }

            ProcessT929();

            // Line215 is added only after the spouse exchange and ProcessT929. The Line236 sent to
            // the spouse therefore excludes it, while ProcessTaxableIncome sees the recomputed
            // lines that include it.
            if (Nzero(uni.Line215))
            {
                amount += uni.Line215;
                uni.Line233 = amount;

                num30 = userIncome.Line150 - amount;
                uni.Line234 = num30 < 0 ? 0 : num30;

                num = uni.Line234 - uni.Line235;   // federal and provincial
                uni.Line236 = num < 0 ? 0 : num;

            }
            ProcessTaxableIncome();
        }

        /// <summary>
        /// Returns true on the first match: a "Y" in Line22_1 of the first UserT4RIF row, a
        /// bankrupt return, or age 65 or more. The first row of that table is indexed without a
        /// check, so it has to exist.
        /// </summary>
        private bool ReportOnLine115()
        {
            if (engMgr.FindTable("UserT4RIF").Rows[0]["Line22_1"].ToString().Equals("Y"))
                return true;
        
            if (engMgr.IsBankrupt)
                return true;

            if (UserAge() >= 65)
                return true;

            return false;
        }

        /// <summary>
        /// Declared virtual, so a derived processor can supply a different percentage. Both Line9
        /// and Line10 of RC359 use it.
        /// </summary>
        protected virtual double RC359_PROV_PER
        {
            get
            {
                return 47.00;
            }
        }

        /// <summary>
        /// Chain: Line4 = Line2 − Line3, Line6 = 20% of Line4, L6821 = Line1 − Line6, Line10 =
        /// L6821 × rate. Example: 1000, 600 and 100 give 500, 100 and 900, then 423 at 47%. Line10
        /// is also copied to userNetFederalTax.Line418_2.
        /// </summary>
        private void ProcessRC359()
        {
            TaxDataRep.RC359Row row = engMgr.DataCache.RC359.Rows[rowId] as TaxDataRep.RC359Row;
            row.Line4 = Sub(row.Line2, row.Line3);
            row.Line6 = DolMultiply(row.Line4, 0.20);
            row.L6821 = Sub(row.Line1, row.Line6);

            row.Line9 = Convert.ToString(RC359_PROV_PER);
			row.Line10 = DolMultiply(row.L6821, (RC359_PROV_PER / 100d));

            userNetFederalTax.Line418_2 = row.Line10;
        }

        /// <summary>
        /// Sums nine T4A fields through GetValue with 0 as its third argument, and the loop adds
        /// the same fields from every row after index 0. Line02 receives that sum without the T4A
        /// Line104 and Line107 totals. Those totals are then added back in the result net of
        /// GrantExp and WLPPExp.
        /// </summary>
        private double ComputeLine104T4ALine128()
        {
            double amount = GetValue(engMgr.DataCache.UserT4A, "Line104", 0);
            amount += GetValue(engMgr.DataCache.UserT4A, "Line28_1", 0);
            amount += GetValue(engMgr.DataCache.UserT4A, "Line107", 0);
            amount += GetValue(engMgr.DataCache.UserT4A, "Line118", 0);
            amount += GetValue(engMgr.DataCache.UserT4A, "Line119", 0);
            amount += GetValue(engMgr.DataCache.UserT4A, "Line127", 0);
            amount += GetValue(engMgr.DataCache.UserT4A, "Line132", 0);
            amount += GetValue(engMgr.DataCache.UserT4A, "Line152", 0);
            amount += GetValue(engMgr.DataCache.UserT4A, "Line156", 0);

            double tmp = 0;

            DataTable dataTable = engMgr.DataCache.UserT4A;
            if (dataTable != null)
            {
                try
                {
                    // The loop starts at index 1, so the fields read through GetValue above are
                    // not counted a second time here. Any exception ends the summing and keeps tmp
                    // as summed so far.
                    for (int i = 1; i < dataTable.Rows.Count; i++)
                    {
                        TaxDataRep.UserT4ARow row = engMgr.DataCache.UserT4A.Rows[i] as TaxDataRep.UserT4ARow;
                        if (row != null)
                        {
                            tmp += row.Line28_1;
                            tmp += row.Line104;
                            tmp += row.Line107;
                            tmp += row.Line118;
                            tmp += row.Line119;
                            tmp += row.Line127;
                            tmp += row.Line132;
                            tmp += row.Line152;
                            tmp += row.Line156;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            // The Line104 and Line107 totals leave the Line02 figure here and return below, each
            // reduced by its own expense field.
            amount -= GetMultiValue(engMgr.DataCache.UserT4A, "Line104");
            amount -= GetMultiValue(engMgr.DataCache.UserT4A, "Line107");
            SetValue("UserT1Line104", "Line02", amount + tmp);

            double tmp1 = GetMultiValue(engMgr.DataCache.UserT4A, "Line104");
            tmp1 = Sub(tmp1, GetValue(engMgr.DataCache.UserT1Line104, "GrantExp"));
            amount += tmp1;

            double tmp2 = GetMultiValue(engMgr.DataCache.UserT4A, "Line107");
            tmp2 = Sub(tmp2, GetValue(engMgr.DataCache.UserT1Line104, "WLPPExp"));
            amount += tmp2;

            return amount + tmp;
        }

        private double Line130Amount()
        {
            double amount = 0, temp = 0;
            TaxDataRep.UserSchedule11Row us11 = engMgr.DataCache.UserSchedule11.Rows[rowId] as TaxDataRep.UserSchedule11Row;
            TaxDataRep.UserT1Line130Row row = engMgr.DataCache.UserT1Line130.Rows[rowId] as TaxDataRep.UserT1Line130Row;

            //
            double value = GetMultiValue(engMgr.DataCache.UserT4A, "Line105");   //Line 1
            double limit = 500;
            row.L105 = value;

            // When Schedule 11 Line6_1 or Line3_1 is nonzero, the whole Line105 amount is split
            // between L105_1 and L105_2 instead of using the fixed 500 limit.
            if (us11.Line6_1 != 0 || us11.Line3_1 != 0)
            {
                row.L105_1 = value;
                // L105_2 is held to at most the box amount, except while loading, and then L105_1
                // takes the rest. Example: value 2000 and L105_2 800 give L105_1 1200 and L105_T
                // 800.
                if (row.L105_2 > value && !engMgr.Loading)
                    row.L105_2 = value;

                row.L105_1 = Sub(value, row.L105_2);
                row.L105_T = Sub(value, row.L105_1);

                amount = row.L105_T;
            }
            else
            {
                // Without Schedule 11 amounts, 500 is set aside and the remainder is counted.
                // Example: value 2000 gives 1500, and L105_2 is reset unless loading.
                row.L105_1 = limit;
                if (!engMgr.Loading)
                    row.L105_2 = 0;

                amount = Sub(value, limit);
                row.L105_T = amount;
            }
            if (value == 0)
                row.L105_1 = 0;
            //

            amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line18");

            // T4A Line24 and Line133 count here only when ReportOnLine115 is false. Line115Amount
            // adds them when it is true, so each is counted in only one place.
            if (!ReportOnLine115()) // Report only if pension was claimed on user's net income
            {
                amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line24");
                amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line133");
            }
            amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line26");
            amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line27");
            amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line30");
            amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line40");
            amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line42");
            amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line106");
            amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line109");
            amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line117");
            amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line123");
            amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line125");
            amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line129");
            amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line130");
            amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line134");
            amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line150");
            amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line154");
            amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line28");
            amount += GetMultiValue(engMgr.DataCache.T4, "Line66");  // T4 page 2 block L
            amount += GetMultiValue(engMgr.DataCache.T4, "Line67");  // T4 page 2 block M
            amount += GetMultiValue(engMgr.DataCache.T4ARCA, "Line14");  // T4 ARCA page 2 block "Pension income" 185
            amount += GetMultiValue(engMgr.DataCache.T4ARCA, "Line16");  // T4 ARCA page 2 block "Other income from retirement compensation arrangements"
            amount += GetMultiValue(engMgr.DataCache.T4ARCA, "Line18");  // T4 ARCA page 2 block "Retiring allowances".
            amount += GetMultiValue(engMgr.DataCache.T4ARCA, "Line20");  // T4 ARCA page 2 block "Retiring allowances".
            
            SetValue("UserT1Line130", "Line01", amount);

            temp = GetT3Value("Line22");      // Box 13 + 49 +120
            // T3 Line31 is taken out of Line26, floored at 0, because Line115Amount reports Line31
            // itself.
            double line26 = GetT3Value("Line26");
            line26 -= GetT3Value("Line31");
            if (line26 < 0)
                line26 = 0;
            temp += line26;
            SetValue("UserT1Line130", "Line02", temp);

            amount += temp;   // cumulative Box additions

            // SetF5345ForT4A runs after the T4A and T3 totals, and it reads only the T4A and T4RIF
            // tables.
            SetF5345ForT4A();

            // Do box 18 etc. ("xx" indicates boxes retained in line 130)
            //
            temp = GetMultiValue(engMgr.DataCache.UserT4RIF, "Line18");
            // Same split as for T4A: T4RIF Line16 and Line20 go to Line115Amount when
            // ReportOnLine115 is true.
            if (!ReportOnLine115()) // Report only if pension was claimed on user's net income
            {
                temp += GetMultiValue(engMgr.DataCache.UserT4RIF, "Line16");
                temp += GetMultiValue(engMgr.DataCache.UserT4RIF, "Line20");
            }
            temp += GetMultiValue(engMgr.DataCache.UserT4RIF, "Line22");
            SetValue("UserT1Line130", "Line03", temp);

            amount += temp;
            //

            bool RC1200or1201Used = false;
            // The flag is set if L6811 is nonzero, and otherwise by L6810. ProcessT936 runs only
            // when the flag is set.
            temp = GetValue(engMgr.DataCache.UserT1Line130, "L6811");
            if (Nzero(temp))
                RC1200or1201Used = true;
            else
            {
                temp = GetValue(engMgr.DataCache.UserT1Line130, "L6810");
                RC1200or1201Used = Nzero(temp);
            }

            temp = GetDetailedAmount(engMgr.DataCache.L130Details);
            SetValue("UserT1Line130", "Line04", temp);

            amount += temp;

            if (RC1200or1201Used)
                ProcessT936();

            return amount;
        }

        /// <summary>
        /// L5345_1 is zeroed first and then rebuilt, so repeated runs do not accumulate, and L5345
        /// is that sum plus L5345_2.
        /// </summary>
        private void SetF5345ForT4A()
        {
            Netfile.L5345_1 = 0;

            // For each T4A row with a nonzero Line22, six box amounts are added together.
            foreach (TaxDataRep.UserT4ARow row in engMgr.DataCache.UserT4A.Rows)
            {
                if (row != null && Nzero(row.Line22))
                {
                    double value = row.Line18 + row.Line28 + row.Line28_1 + row.Line20 + row.Line48 + row.Line48P;
                    if (Nzero(value))
                        Netfile.L5345_1 += value;
                }
            }

            // For T4RIF the test is on Line28 and the amount added is Line22, the reverse of the
            // T4A fields.
            foreach (TaxDataRep.UserT4RIFRow row in engMgr.DataCache.UserT4RIF.Rows)
            {
                if (row != null && Nzero(row.Line28))
                {
                    double value = row.Line22;
                    if (Nzero(value))
                        Netfile.L5345_1 += value;
                }
            }

            Netfile.L5345 = Netfile.L5345_1 + Netfile.L5345_2;
        }

        /// <summary>
        /// Sums Line22 for each T4A row with a nonzero Line16. Rows with only Line24 or Line133
        /// count only when report is true, matching how Line115Amount includes those boxes.
        /// </summary>
        private double T4APensionTax(bool report)
        {
            double value = 0;
            foreach (TaxDataRep.UserT4ARow row in engMgr.DataCache.UserT4A.Rows)
            {
                if (row != null)
                {
                    if (Nzero(row.Line16) ||
                        (report && Nzero(row.Line24)) || (report && Nzero(row.Line133)))
                        value += row.Line22;
                }
            }
            return value;
        }

        /// <summary>
        /// Adds Line28 of every T4RIF row whose Line16 or Line20 is nonzero, the two boxes that
        /// Line115Amount counts.
        /// </summary>
        private double T4RIFPensionTax
        {
            get
            {
                double value = 0;
                foreach (TaxDataRep.UserT4RIFRow row in engMgr.DataCache.UserT4RIF.Rows)
                {
                    if (row != null)
                    {
                        if (Nzero(row.Line16) || Nzero(row.Line20)) // Line 19/20 OR 17/18
                            value += row.Line28;
                    }
                }
                return value;
            }
        }

        /// <summary>
        /// Adds Line30 of every T4RSP row with a nonzero Line16.
        /// </summary>
        private double T4RSPPensionTax
        {
            get
            {
                double value = 0;
                foreach (TaxDataRep.UserT4RSPRow row in engMgr.DataCache.UserT4RSP.Rows)
                {
                    if (row != null)
                    {
                        if (Nzero(row.Line16))  // 18 OR 16
                            value += row.Line30;
                    }
                }
                return value;
            }
        }
        //T4ARCA
        private double T4ARCAPensionTax
        {
            // Adds Line22 of every T4ARCA row with a nonzero Line17.
            get
            {
                double value = 0;
                foreach (TaxDataRep.T4ARCARow row in engMgr.DataCache.T4ARCA.Rows)
                {
                    if (row != null)
                    {
                        if (Nzero(row.Line17))  
                            value += row.Line22; //pension income
                    }
                }
                return value;
            }
        }
        //T4ARCA
        private double Line115Amount()
        {
            double amount = 0, temp = 0;

            // Both pension-tax fields are reset first, so they only ever reflect this call.
            _pensionTax = 0;
            _t4ARCAPensionTax = 0;
            // Line2Box holds only when LSplit is checked and LSp is not, and pension tax is
            // gathered only then.
            bool Line2Box = IsChecked(engMgr.DataCache.T1032, "LSplit") && !IsChecked(engMgr.DataCache.T1032, "LSp");
            bool Report = ReportOnLine115();

            amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line16");
            amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line24_1");
            amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line133_1");

            if (Report)  // Report only if pension was claimed on user's net income
            {
                amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line24");
                amount += GetMultiValue(engMgr.DataCache.UserT4A, "Line133");
            }

            SetValue("UserT1Line115", "Line01", amount);

            // T4A pension tax is added only when the T4A amounts just summed are nonzero.
            if (Line2Box && Nzero(amount))
                _pensionTax += T4APensionTax(Report);

            temp = GetT3Value("Line31");
            SetValue("UserT1Line115", "Line04", temp);
            amount += temp;

            temp = 0;

            double T5t = GetT5Value("Line19_1");

            // T5 Line19 is added only in this branch. The Line19_1 value in T5t enters the total
            // only here, while the other branch writes it to Line03 without adding it.
            if (Report)  // Report only if pension was claimed on user's net income
            {
                temp = GetMultiValue(engMgr.DataCache.UserT4RIF, "Line16");
                temp += GetMultiValue(engMgr.DataCache.UserT4RIF, "Line20");

                SetValue("UserT1Line115", "Line02", temp);
                amount += temp;

                if (Line2Box && Nzero(temp))
                    _pensionTax += T4RIFPensionTax;

                T5t += GetT5Value("Line19");
                amount += T5t;
                SetValue("UserT1Line115", "Line03", T5t);
            }
            else
            {
                SetValue("UserT1Line115", "Line02", 0);
                SetValue("UserT1Line115", "Line03", T5t);
            }
            amount += GetValue(engMgr.DataCache.UserT1Line115, "Line05");
            amount += GetValue(engMgr.DataCache.UserT1Line115, "Line05_1");
            amount += GetValue(engMgr.DataCache.UserT1Line115, "Line06");
            amount += GetValue(engMgr.DataCache.UserT1Line115, "Line07");

            // T4RSP tax joins _pensionTax only at age 65 or over. _t4ARCAPensionTax is stored on
            // its own and not added to the value written to T1032 L6804_1.
            if (Line2Box)
            {
                if (UserAge() >= 65)
                {
                    _pensionTax += T4RSPPensionTax;
                    _t4ARCAPensionTax = T4ARCAPensionTax;
                }
                SetValue("T1032", "L6804_1", _pensionTax);
            }

            return amount;
        }

        private double Line104Amount()
        {
            // This method uses row 0 of UserT1Line104, not rowId, and the ComputeLine104T4ALine128
            // call below also writes to UserT1Line104.
            TaxDataRep.UserT1Line104Row row = engMgr.DataCache.UserT1Line104.Rows[0] as TaxDataRep.UserT1Line104Row;
            //
            double amount = 0, temp = 0;
            //

            double computeAmount = ComputeLine104T4ALine128();

            // The result is the T4A subtotal plus detail entries, T4PS Line35, T5 Line17_1, Line06
            // and Foreign, and each part that is computed here is also stored on the row.
            temp = GetDetailedAmount(engMgr.DataCache.L104Details);
            row.Line05 = temp;
            amount = computeAmount + temp;

            // --- Box 35
            temp = GetMultiValue(engMgr.DataCache.UserT4PS, "Line35");   //910
            row.Line03 = temp;
            amount += temp;

            // --- Additional box
            temp = GetT5Value("Line17_1");
            row.Line04 = temp;
            //
            return amount + temp + row.Line06 + row.Foreign;
        }

        /// <summary>
        /// ProcessIncome does nothing during a return refresh, like ProcessNetIncome. Otherwise it
        /// calls the overload with true.
        /// </summary>
        private void ProcessIncome()
        {
            if (_processingReturnRefresh)
                return;
            ProcessIncome(true);
        }
    }
}
