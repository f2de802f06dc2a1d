/*
 * Computes several tax form rows in engMgr.DataCache for the current rowId and writes the results
 * back into those rows and into shared return totals such as userNetIncome, userIncome,
 * userFederalTax, userNetFederalTax, userTaxResult and Netfile. ProcessT1032 divides an amount
 * between a primary and a spouse return; on linked returns it reads the spouse's engine and writes
 * its final L_E back there. ProcessT1206 and ProcessBusinessLoss derive lines from entered amounts
 * and factors, and ProcessBusinessLoss then reruns the UserSchedule3 processor and net income.
 * prorateNumber works out a month count, a proration flag and a capped exemption from birth, death
 * and election dates, and FillSectionB and IsUseRC381 test slip conditions. ProcessT2204 totals
 * slip amounts between minimum and maximum limits and splits the result between Line450 and
 * Line312, reading values such as userFedWorkSheet.Line314_8 that are stored elsewhere.
 */
using System;
using System.Data;

namespace ZenleRex.TaxEngine
{
    public abstract partial class TaxProcessor : T5013ProcessorBase
    {
        /// <summary>
        /// Runs only when a T1032 row exists at rowId and _skipT1032Processing is false. The LSp
        /// check decides the side: unchecked is the primary return, which puts the user in the P1
        /// fields and the spouse in the P2 fields, and checked is the spouse return, which swaps
        /// them.
        /// </summary>
        protected void ProcessT1032()
        {
            TaxDataRep.T1032Row cur = engMgr.DataCache.T1032.Rows[rowId] as TaxDataRep.T1032Row;
            if (cur == null || _skipT1032Processing)
                return;

            // When MM_1 is unchecked, the month count MM is forced to 12. Notification is switched
            // on only around this write and then restored, so the caller's notification setting
            // holds for every other write in this method.
            if (!IsChecked(cur, "MM_1"))
            {
                bool oldVal = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                if (cur.MM != 12)
                    cur.MM = 12;
                engMgr.EnableInMemDbNotification = oldVal;
            }
            bool LinkedReturns = engMgr.IsLinkedReturns;
            bool primaryReturn = !IsChecked(cur, "LSp");

            //this code will not display pension transfer information on spouse schedule if Lsp is equal to true
            if (!IsChecked(cur, "LSplit") || PreventSpouseTransfers)
            {
                // With LSplit unchecked or spouse transfers prevented, every amount and identity
                // field on the row is cleared, both split lines are zeroed, Line314 falls back to
                // the worksheet value capped at s1Line314Max, and LSp is set to "###" before
                // returning, so none of the split calculation below runs.
                cur.L6802 = 0;
                cur.L_B = 0;
                cur.L_C = 0;
                cur.L_D = 0;
                cur.L_E = 0;
                cur.L_H = 0;
                cur.L_K = 0;
                cur.L_L = 0;
                cur.L6805 = 0;
                cur.L6803 = 0;
                cur.L6804 = 0;
                cur.P1Fname = cur.P2Fname = cur.P1Lname = cur.P2Lname = "";
                cur.P1SIN = cur.P2SIN = 0;
                userNetIncome.Line210 = 0;
                userIncome.Line116 = 0;
                userFederalTax.Line314 = userFedWorkSheet.Line314_8;
                if (userFederalTax.Line314 > s1Line314Max)
                    userFederalTax.Line314 = s1Line314Max;

                engMgr.SetData("T1032", "LSp", "###");
                return;
            }

            // L6803 is a month count clamped to the range 0 to MM. With MM 12, an entry of 15
            // becomes 12 and -2 becomes 0. It is later divided by MM to prorate L_CC.
            if (cur.L6803 > cur.MM)
                cur.L6803 = cur.MM;

            if (cur.L6803 < 0)
                cur.L6803 = 0;

            if (primaryReturn)
            {
                cur.P1Fname = userInfo.FirstName;
                cur.P1Lname = userInfo.LastName;
                cur.P1SIN = userInfo.SIN;
                cur.P2Fname = "";
                // Spouse name fields are copied only when they are non-null, which keeps the typed
                // row accessors from reading a null column.
                if (!userInfo.IsSpouseFirstNameNull()) cur.P2Fname = userInfo.SpouseFirstName;
                if (!userInfo.IsSpouseLastNameNull()) cur.P2Lname = userInfo.SpouseLastName;
                cur.P2SIN = userInfo.SpouseSIN;
            }
            else
            {
                cur.P2Fname = userInfo.IsFirstNameNull() ? "" : userInfo.FirstName;
                cur.P2Lname = userInfo.IsLastNameNull() ? "" : userInfo.LastName;
                cur.P2SIN = userInfo.SIN;
                cur.P1Fname = "";
                if (!userInfo.IsSpouseFirstNameNull()) cur.P1Fname = userInfo.SpouseFirstName;
                if (!userInfo.IsSpouseLastNameNull()) cur.P1Lname = userInfo.SpouseLastName;
                cur.P1SIN = userInfo.SpouseSIN;
            }

            // Primary return: DoPensionIncome is called before the worksheet Line314_8 value is
            // read into L6802. L6806 takes the T4ARCA Line17 total only when the user is 65 or
            // older.
            if (!IsChecked(cur, "LSp")) // primary tax return
            {
                DoPensionIncome();
                cur.L6802 = GetValue(engMgr.DataCache.UserFedWorkSheet, "Line314_8");
                if (UserAge() >= 65)
                {
                    cur.L6806 = engMgr.GetMultiValue(engMgr.DataCache.T4ARCA, "Line17");
                }
                else
                {
                    cur.L6806 = 0.0;
                }
            }
            else if (LinkedReturns)
            {
                // Spouse side of linked returns: values come from the spouse's own engine manager,
                // so L6802 and its parts L6802_1 to L6802_5 reflect the other person's slips.
                // Parts 3 to 5 start at zero and take their age-gated amounts only when the spouse
                // is 65 or older, while the Line24_1 and Line19_1 amounts are added at any age.
                TaxEngineManager taxMgr = engMgr.SpouseEngineMgr;
                int sA = SpouseAge();
                cur.L6802 = taxMgr.GetValue(taxMgr.DataCache.UserFedWorkSheet, "Line314_8");
                cur.L6802_1 = taxMgr.GetMultiValue(taxMgr.DataCache.UserT4RIF, "Line16") + taxMgr.GetMultiValue(taxMgr.DataCache.UserT4RIF, "Line20");
                cur.L6802_2 = taxMgr.GetMultiValue(taxMgr.DataCache.UserT4RSP, "Line16");
                cur.L6802_4 = cur.L6802_5 = cur.L6802_3 = 0;
                if (sA >= 65)
                {
                    cur.L6802_3 = taxMgr.GetMultiValue(taxMgr.DataCache.UserT4A, "Line24");
                    cur.L6802_4 = taxMgr.GetMultiValue(taxMgr.DataCache.UserT4A, "Line133");
                    cur.L6802_5 = taxMgr.GetT5Value("Line19");
                }
                cur.L6802_3 += taxMgr.GetMultiValue(taxMgr.DataCache.UserT4A, "Line24_1");
                cur.L6802_5 += taxMgr.GetMultiValue(taxMgr.DataCache.T5, "Line19_1");

                // The L6804 components are copied from the spouse's T1032 row, because on the
                // spouse side this method never computes L6804_1 itself.
                cur.L6804_1 = taxMgr.GetValue(taxMgr.DataCache.T1032, "L6804_1");
                cur.L6804_2 = taxMgr.GetValue(taxMgr.DataCache.T1032, "L6804_2");
                cur.L6804_3 = taxMgr.GetValue(taxMgr.DataCache.T1032, "L6804_3");

                if (SpouseAge() >= 65)
                {
                    cur.L6806 = taxMgr.GetMultiValue(taxMgr.DataCache.T4ARCA, "Line17");
                }
                else
                {
                    cur.L6806 = 0.0;
                }
            }
            else
            {
                // Spouse side without linking: L6806 keeps the entered value unless the spouse is
                // under 65, in which case it is zeroed.
                if (SpouseAge() < 65)
                {
                    cur.L6806 = 0.0;
                }
            }

            // L6806_1 is the room left under the 101150 cap after L6802, and L_BB is L6806 limited
            // to that room. For example, with L6802 90000 and L6806 20000 the room is 11150, so
            // L_BB becomes 11150.
            double line113Max = 101150;
            cur.L6806_1 = Sub(line113Max, cur.L6802);
            cur.L_BB = cur.L6806;
            if (cur.L_BB > cur.L6806_1)
            {
                cur.L_BB = cur.L6806_1;
                // modified at manuals request
                if (primaryReturn && cur.L6806 > 0)
                {
                    // When L_BB is capped on the primary return, only the matching share of
                    // _t4ARCAPensionTax is counted. In the example above the ratio is 11150 /
                    // 20000 = 0.5575. The L6806 > 0 check keeps the ratio from dividing by zero.
                    double recPercent = cur.L_BB / cur.L6806;
                    cur.L6804_1 = _pensionTax + (_t4ARCAPensionTax * recPercent);
                }
            }
            else
            {
                if (primaryReturn)
                {
                    cur.L6804_1 = _pensionTax +
                                      _t4ARCAPensionTax;
                }
            }
            // L_CC is the total eligible amount.
            cur.L_CC = cur.L6802 + cur.L_BB;

            // L6804 subtracts the second component from the first and adds the third. At the end
            // of the method it is split by the elected share into L6805.
            cur.L6804 = Sub(cur.L6804_1, cur.L6804_2) + cur.L6804_3;
            // L_B prorates L_CC by L6803/MM. For example, 30000 with 6 of 12 months gives 15000.
            // The float cast makes the ratio fractional.
            cur.L_B = DolMultiply(cur.L_CC, (cur.L6803 / (float)cur.MM));

            // L6803 of zero means no proration, so L_C is the full L_CC; otherwise L_C is the
            // prorated L_B. L_D is half of L_C and is the most L_E may be.
            if (cur.L6803 == 0)
            {
                cur.L_C = cur.L_CC;
            }
            else
            {
                cur.L_C = cur.L_B;
            }
            cur.L_D = DolMultiply(cur.L_C, 0.5);
            // here we take the 50% of net income ------------
            double L_EPercent = 0.0;
            // L_EPercent is the share of L_CC made up by L_BB and is used to remove that share
            // from L_E. It stays 0 when either value is not positive, which also avoids division
            // by zero.
            if (cur.L_BB > 0 && cur.L_CC > 0)
            {
                L_EPercent = cur.L_BB / cur.L_CC;
            }

            // L_E is adjusted only when the engine is not loading, so stored values survive a
            // reload. If L_E_1 is unchecked, L_E follows L_D. Otherwise a user amount above L_D is
            // cut back to L_D, except on the spouse side of linked returns, where it is kept as
            // long as it matches the L_E stored on the other return.
            if (!engMgr.Loading)
            {
                if (!IsChecked(cur, "L_E_1"))
                {
                    cur.L_E = cur.L_D;
                }
                else if (LinkedReturns && (cur.L_E > cur.L_D) && IsChecked(cur, "LSp"))
                {                   
                        double L_ESp = spouseEngMgr.GetValue(spouseEngMgr.DataCache.T1032, "L_E");
                        if (! DblEqual(L_ESp, cur.L_E))
                            cur.L_E = cur.L_D;                    
                }
                else if (cur.L_E > cur.L_D)
                {
                    cur.L_E = cur.L_D;
                }
            }
            // L_JJ is L_E with the L_BB share removed. For example, L_E 10000 with L_EPercent 0.25
            // gives 7500.
            cur.L_JJ = Sub(cur.L_E, DolMultiply(cur.L_E, L_EPercent));
            // The elected amount goes to Line210 on the primary return and to Line116 on the
            // spouse return. The other line is zeroed, so each side counts the amount only once.
            if (!IsChecked(cur, "LSp"))
            {
                userNetIncome.Line210 = cur.L_E;
                userIncome.Line116 = 0;
            }
            else
            {
                userIncome.Line116 = cur.L_E;
                userNetIncome.Line210 = 0;
            }


            if (!IsChecked(cur, "LSp"))
            {
                // The primary return keeps L_CC less L_JJ for Line314, capped at s1Line314Max, and
                // clears the spouse-only lines L_J, L_K and L_L.
                cur.L_H = Sub(cur.L_CC, cur.L_JJ);
                userFederalTax.Line314 = cur.L_H;
                if (userFederalTax.Line314 > s1Line314Max)
                    userFederalTax.Line314 = s1Line314Max;

                cur.L_L = 0.0;
                cur.L_J = 0.0;
                cur.L_K = 0.0;
            }
            else  // spouse return
            {
                // Spouse return: L_J is the spouse's own worksheet value, taken only when Line115
                // or Line129 is non-zero.
                cur.L_H = 0.0;

                if (Zero(userIncome.Line115) && Zero(userIncome.Line129))
                    cur.L_J = 0;
                else
                    cur.L_J = userFedWorkSheet.Line314_8;

                // Special case when L_J is under 2000, the user is under 65 and the spouse is 65
                // or older. L_FF is L6802 less its listed parts, and above 4000 the full L_JJ is
                // used. Otherwise L_K is half of L_FF plus the capped L6806, prorated by L6803/MM
                // when L6803 is set, less the L_BB share of L_E, and kept between 0 and L_JJ. For
                // example, L_FF 3000 and l6806_3 1000 with L6803 0 give 2000 before that
                // subtraction.
                if (cur.L_J < 2000 && UserAge() < 65 && SpouseAge() >= 65)
                {
                    double L_FF = cur.L6802_1 + cur.L6802_2 + cur.L6802_3 + cur.L6802_4 + cur.L6802_5 + cur.L6802_6;
                    L_FF = Sub(cur.L6802, L_FF);
                    if (L_FF > 4000)
                        cur.L_K = cur.L_JJ;
                    else
                    {
                        double l6806_3 = cur.L6806;
                        if (l6806_3 > cur.L6806_1)
                            l6806_3 = cur.L6806_1;
                        double temp = L_FF + l6806_3;
                        if (cur.L6803 == 0)
                            cur.L_K = DolMultiply(temp, .5);
                        else
                            cur.L_K = DolMultiply(DolMultiply(temp, (cur.L6803 / (float)cur.MM)), .5);
                        cur.L_K -= DolMultiply(cur.L_E, L_EPercent);
                        if (cur.L_K < 0.0)
                            cur.L_K = 0.0;
                        if (cur.L_K > cur.L_JJ)
                            cur.L_K = cur.L_JJ;
                    }
                }
                else
                {
                    cur.L_K = cur.L_JJ;
                }
                // L_L adds the transferred L_K to the spouse's own L_J for Line314, again capped
                // at s1Line314Max.
                cur.L_L = cur.L_J + cur.L_K;
                userFederalTax.Line314 = cur.L_L;
                if (userFederalTax.Line314 > s1Line314Max)
                    userFederalTax.Line314 = s1Line314Max;
            }

            // L6805 takes L6804 in the same ratio that L_E bears to L_CC. For example, L6804 4000
            // with L_E 10000 of L_CC 40000 gives 1000. Nzero guards the division.
            double percent = 0.0;
            if (Nzero(cur.L_CC))
            {
                percent = cur.L_E / cur.L_CC;
            }
            cur.L6805 = DolMultiply(cur.L6804, percent);
            // On linked returns the final L_E is written to the spouse's T1032 row. That is the
            // value the other return compares against in the L_E_1 check above.
            if (LinkedReturns)
            {
                spouseEngMgr.SetData(spouseEngMgr.DataCache.T1032, "L_E", cur.L_E);
            }
        }
        /// <summary>
        /// Fills the T1206 row. The factors in Line20, Line23 and Line26 are stored as percentages
        /// from the T1206LineCol fields and are divided by 100 again where they are applied. For
        /// users older than 17, every computed line is cleared, Line424 and T1206LineCol3 are
        /// zeroed, and the method stops.
        /// </summary>
        protected void ProcessT1206()
        {
            TaxDataRep.T1206Row cur = engMgr.DataCache.T1206.Rows[rowId] as TaxDataRep.T1206Row;
            if (cur == null)
                return;

            cur.Line20 = T1206LineCol2 * 100;
            cur.Line23 = T1206LineCol4 * 100;
            cur.Line26 = T1206LineCol5 * 100;

            if (UserAge() > 17)
            {
                cur.Line1 = 0;
                cur.Line3 = 0;
                for (int i = 5; i <= 33; i++)
                {
                    switch (i)
                    {
                        case 20:
                        case 23:
                        case 26:
                            continue;
                    }
                    cur["Line" + Convert.ToString(i)] = 0.0;
                }
                userNetFederalTax.Line424 = 0.0;
                cur.L6838 = 0.0;
                cur.L6837 = 0.0;
                cur.L6836 = 0.0;
                cur.L6834 = 0.0;
                T1206LineCol3 = 0.0;
                return;
            }

            // L6836 combines Line1 and Line3. Line5 is 33 percent of it (10000 gives 3300) and is
            // stored as userNetFederalTax.Line424.
            cur.L6836 = cur.Line1 + cur.Line3;

            // The forumula in the NET, i.e. CALC(NET5012(413v -$2,000.00)x .2667*,5013) relates the calculation of line 408w above, to the line 413v reference, which is "Tax on income from Business or Property *(specified future tax plan payments)",  which under the T1 tax rules, page 111,  actually downloads to line 424 on Schedule 1. So, line 408w against 424sch1 = line 428 result of the calculation of sch1, and ITS final result back to line 428 on this, the 5013/T1206 the final gross on the return. Thus, the sch5 schedule calcs line 428 also downloads line 24 of 428w

            cur.Line5 = DolMultiply(cur.L6836, 0.33);// 23 oct 97

            userNetFederalTax.Line424 = cur.Line5;

            // Calculate line 408w
            cur.Line6 = cur.Line1;

            // Line7 and Line25 both take L6834, and Line8 is the rest of Line6. Each part is
            // multiplied by its own dividend factor, and the sum in Line11 is credited against
            // Line5.
            cur.Line25 = cur.Line7 = cur.L6834;
            cur.Line9 = DolMultiply(cur.Line7, dividEligPer);
            cur.Line8 = Sub(cur.Line6, cur.Line7);
            cur.Line10 = DolMultiply(cur.Line8, dividOtherEligPer);

            cur.Line11 = cur.Line9 + cur.Line10;
            cur.Line12 = Sub(cur.Line5, cur.Line11);
            cur.Line13_1 = userNetFederalTax.Line405;
            // Line13 prorates Line405 by L6837 over L6838. A non-positive L6838 gives 0, avoiding
            // division by zero. The same ratio is applied to Line30_1 further down.
            if (cur.L6838 > 0)
            {
                cur.Line13 = (cur.L6837 / cur.L6838 * cur.Line13_1);
            }
            else
            {
                cur.Line13 = 0;
            }
            cur.Line14 = Sub(cur.Line12, cur.Line13);
            cur.Line15 = userNetFederalTax.Line406;

            cur.Line16 = userNetFederalTax.Line416;

            cur.Line17 = Sub(cur.Line15, cur.Line16);
            // Line18 is the larger of the reduced amount in Line14 and Line15 less Line16.
            cur.Line18 = cur.Line14 > cur.Line17 ? cur.Line14 : cur.Line17;

            #region P3 - TRANSFER LOWER DIV
            // Part 3 applies the T1206LineCol2 factor to the same base L6836 and stores the result
            // in T1206LineCol3 as well as Line21.
            cur.Line19 = cur.L6836;

            cur.Line21 = cur.Line19 * (T1206LineCol2);
            T1206LineCol3 = cur.Line21;
            #endregion
            #region P4 - CALCULATE TAX ON CANADIAN DIVIDENDS

            // Line24 applies the Line23 percentage to Line8, the part of Line6 outside L6834.
            cur.Line22 = cur.Line8;
            cur.Line24 = DolMultiply(cur.Line22,
                                              cur.Line23 / 100.0);

            cur.Line25 = cur.Line7;
            cur.L5589 = 0.0;
            // For the NL province symbol with a positive Line7, the part equal to P428.Line41_1 is
            // taxed at 0.041 and the rest at 0.035, instead of using the Line26 rate. For example,
            // Line7 1000 with L5589 200 gives 800 x 0.035 + 200 x 0.041 = 28 + 8.2 = 36.2.
            if (ProvSymbol.Equals("NL") && cur.Line7 > 0)
            {
                cur.L5589 = P428.Line41_1;
                double eligCAValue = Sub(cur.Line7, cur.L5589);

                cur.Line25 = Sub(cur.Line7, cur.L5589);
                cur.Line27 = DolMultiply(eligCAValue, 0.035) + DolMultiply(cur.L5589, 0.041);
            }
            else
                cur.Line27 = DolMultiply(cur.Line25,
                                               cur.Line26 / 100.0);

            // Line29 subtracts the Part 4 total from Line21, and Line31 then subtracts the
            // prorated Line30. Line33, the larger of Line31 and T1206LineCol7, becomes
            // userTaxResult.Line428.
            cur.Line28 = cur.Line24 + cur.Line27;
            cur.Line29 = Sub(cur.Line21, cur.Line28);
            cur.Line30_1 = T1206LineCol6;

            if (cur.L6838 > 0)
            {
                cur.Line30 = (cur.L6837 / cur.L6838) * cur.Line30_1;
            }
            else
            {
                cur.Line30 = 0;
            }

            cur.Line31 = Sub(cur.Line29, cur.Line30);
            cur.Line32 = T1206LineCol7;

            cur.Line33 = cur.Line31 > cur.Line32 ? cur.Line31 : cur.Line32;

            #endregion

            userTaxResult.Line428 = cur.Line33;
        }
        /// <summary>
        /// Grosses up each entered L*_1 amount by its factor (2, 1.5, 4/3, 4/3, the reciprocal of
        /// L5_2, and 2) and sums them in L7. It then subtracts the L8 to L12 total to get L14 and
        /// limits L15 to LA. For example, L1_1 100 gives L1 200, and L3_1 300 gives L3 400. L5 is
        /// computed only when L5_2 is positive; otherwise it is 0.
        /// </summary>
        private void ProcessBusinessLoss()
        {
            TaxDataRep.BusLossRow cur = engMgr.DataCache.BusLoss.Rows[rowId] as TaxDataRep.BusLossRow;
            if (cur == null)
                return;

            cur.L1 = DolMultiply(cur.L1_1, 2.0);
            cur.L2 = DolMultiply(cur.L2_1, 1.5);
            cur.L3 = DolMultiply(cur.L3_1, 4.0 / 3.0);
            cur.L4 = DolMultiply(cur.L4_1, 4.0 / 3.0);
            if (cur.L5_2 > 0.0)
            {
                cur.L5 = DolMultiply(cur.L5_1, 1 / cur.L5_2);
            }
            else
            {
                cur.L5 = 0.0;
            }
            cur.L6 = cur.L6_1 * 2;
            cur.L7 = cur.L1 + cur.L2 + cur.L3 + cur.L4 + cur.L5 + cur.L6;
            cur.L13 = cur.L8 + cur.L9 + cur.L10 + cur.L11 + cur.L12;
            cur.L14 = Sub(cur.L7, cur.L13);
            cur.LB = cur.L14;
            cur.LC = Sub(cur.LA, cur.LB);
            cur.LD = cur.LC * .5;
            cur.L15 = cur.L14;
            if (cur.L15 > cur.LA)
                cur.L15 = cur.LA;
            // Results go to UserSchedule3 Line178, Line228 and Line217, which is half of LA less
            // LB. The UserSchedule3 processor is then rerun and net income recomputed so the new
            // figures reach the totals built from them.
            SetValue("UserSchedule3", "Line178", cur.L15);
            userNetIncome.Line228 = cur.LA;
            userNetIncome.Line217 = cur.LD;
            TaxFormProcessor pr = engMgr.GetProcessor("UserSchedule3", 0);
            if (pr != null)
                pr.ProcessForm();

            ProcessNetIncome(false);
        }
        /// <summary>
        /// Returns T2204MaxLine2. Inside prorateNumber, an out parameter with the same name hides
        /// this property, so assignments there go to the parameter.
        /// </summary>
        private double CPPExemption
        {
            get
            {
                // cpp exemption is equal to max for spouse as well.
                double ret = T2204MaxLine2;

                // ... do not use years between 60 and 70
                int dummy = (int)GetMultiValue(engMgr.DataCache.UserT4AP, "Line21");

                return ret;
            }
        }
        /// <summary>
        /// Returns a month count and reports through out parameters whether proration applies, the
        /// exemption amount, boxB, whether an earlier-year election was found, and CPT30, a month
        /// taken from the death or election dates (-1 when none applies). The count starts at 12
        /// and is narrowed by a death in the tax year, election start and stop months, the birth
        /// month at ages 18 and 70, and UserT4AP Line21 months.
        /// </summary>
        private int prorateNumber(bool forCpp, bool isQuebec, out bool prorate, out double CPPExemption, out int boxB, out bool isPreviousElection, out int CPT30)
        {
            int LBB_LOCAL = 0;
            prorate = false;
            bool isDeceasedOrInCare = engMgr.IsDeceased;
            int NumInCare = 0;
            boxB = 12;

            int age = UserAge();
            isPreviousElection = false;
            // when client is deceased, the age of the taxpayer must be 
            // calculated as year returned minus birth year
            CPT30 = -1;
            // The death date string is read as a four-character year followed by a two-character
            // month. Only a death in TAX_YEAR limits the months, with NumInCare and CPT30 set to
            // the death month. A death in any other year clears the flag for the rest of the
            // method.
            if (isDeceasedOrInCare)
            {
                string deceasedDate = engMgr.GetData(engMgr.DataCache.UserInfo, "DateOfDeath").ToString();

                int deceasedYear = Convert.ToInt32(deceasedDate.Substring(0, 4));
                int deceasedMonth = Convert.ToInt32(deceasedDate.Substring(4, 2));


                if (deceasedYear == TaxEngineManager.TAX_YEAR)
                {
                    NumInCare = deceasedMonth;
                    CPT30 = deceasedMonth;
                }
                else
                {
                    isDeceasedOrInCare = false;
                }
            }

            // CPPExemption starts at the full T2204MaxLine2 and changes only in the age 60 to 70
            // branch below. All work on the FS8 row is inside a try block, so any exception, such
            // as a missing row or an unparsable date, ends the work and returns LBB_LOCAL as it
            // stood.
            CPPExemption = T2204MaxLine2;
            string birthDay = engMgr.DataCache.UserInfo.Rows[0]["DateOfBirth"].ToString();
            try
            {
                TaxDataRep.FS8Row cur = engMgr.DataCache.FS8.Rows[rowId] as TaxDataRep.FS8Row;

                // 20oct98 - reset election if now disqualified by being under 65 or over 70
                if (age < 65 || age > 70 || _IsQuebecReturn)
                {
                    cur.L372 = 0;
                    cur.L374 = 0;
                }

                // L_372 and L_374 are local copies of the start and stop month entries. An empty
                // L374 with Pr_el checked treats the start month as 1. L_RZ stays -1 when no start
                // month is known.
                int L_372 = cur.L372;
                int L_374 = cur.L374;
                if (L_374 == 0 && !cur.IsPr_elNull() && IsChecked(cur.Pr_el))
                {
                    L_372 = 1;
                }
                SetF5565();
                int L_RZ = -1;

                if (L_372 > 0)
                {
                    L_RZ = L_372;
                }

                int L_SZ = L_374;

                // An eight-character CPT30dt1 date in the tax year sets the start to its month
                // plus one, so month 05 gives 6. An earlier entered L_372 wins, and CPT30 keeps
                // the date's month. An entry that is not earlier clears L372. A date in an earlier
                // year after 2010 marks a previous election and zeroes the start.
                if (!cur.IsCPT30dt1Null()
                    && cur.CPT30dt1.Length == 8)
                {
                    if (cur.CPT30dt1.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST))
                    {
                        L_RZ = Convert.ToInt32(cur.CPT30dt1.Substring(4, 2)) + 1;

                        if (L_372 > 0 && L_372 < L_RZ)
                        {
                            CPT30 = L_RZ - 1;
                            L_RZ = L_372;
                        }
                        else if (cur.L372 > 0 && L_372 >= L_RZ)
                        {
                            //an early date is required for prorating so we need to determine which date (CPP or QPP) is listed first
                            cur.L372 = 0;
                        }
                    }
                    else
                    {
                        int crapYear = -1;
                        if (Int32.TryParse(cur.CPT30dt1.Substring(0, 4), out crapYear)
                            && crapYear < TaxEngineManager.TAX_YEAR 
                            && crapYear > 2010)
                        {
                            isPreviousElection = true;
                            L_RZ = 0;
                            cur.L372 = 0;
                        }
                    }
                }


                // A CPT30dt2 date in the tax year sets the stop month to its month plus one and
                // CPT30 to the months after it: month 03 gives L_SZ 4 and CPT30 9. An earlier
                // entered L_374 takes precedence, while a later one clears L374.
                if (!cur.IsCPT30dt2Null()
                    && cur.CPT30dt2.Length == 8
                    && cur.CPT30dt2.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST))
                {
                    L_SZ = Convert.ToInt32(cur.CPT30dt2.Substring(4, 2)) + 1;
                    if (L_SZ >= 1)
                    {
                        CPT30 = 13 - L_SZ;
                    }
                    if (L_374 > 0 && L_374 < L_SZ)
                    {
                        L_SZ = cur.L374;
                    }
                    else if (L_374 > 0 && L_374 >= L_SZ)
                    {
                        cur.L374 = 0;
                    }
                }

                // The months to count are 13 less the stop month when one is set; otherwise they
                // are the start month less one. Values outside -1 to 12 fall back to -1. With stop
                // month 4 this gives 9.
                if (L_SZ >= 1)
                {
                    L_RZ = 13 - L_SZ;
                }
                else if (L_RZ >= 1)
                {
                    L_RZ--;
                }

                if (L_RZ > 12 || L_RZ < -1)
                {
                    L_RZ = -1;
                }
                // LZZ is the base count from which UserT4AP months are subtracted later. LBB_LOCAL
                // starts at 12 and is narrowed to the death month, and at age 70 to the birth
                // month.
                int LZZ = 12;
                LBB_LOCAL = 12;

                if (isDeceasedOrInCare)
                {
                    LBB_LOCAL = NumInCare;
                }

                if (age == 70)
                {
                    int ai = Convert.ToInt32(birthDay.Substring(4, 2));
                    if (LBB_LOCAL > ai)
                        LBB_LOCAL = ai;
                }

                // Age cases are tried in order. Under 18 gives 0. At 18 the count is the months
                // after the birth month (born in March gives 9). From 65 to 70 with a start or
                // previous election, L_RZ is used. Over 70 gives 0, and a death in the year uses
                // the death month. Anyone else under 70 gets 0 without proration, and age 70 with
                // no election keeps the earlier value.
                if (age < 18)
                {
                    boxB = LBB_LOCAL = 0;
                    prorate = true;
                }
                else if (age == 18)
                {
                    // don't prorate 1 - L_RZ
                    int i1 = 12 - Convert.ToInt32(birthDay.Substring(4, 2));
                    if (LBB_LOCAL > i1)
                        LBB_LOCAL = i1;
                    boxB = LBB_LOCAL;
                    prorate = true;
                }
                else if (age >= 65 && age <= 70 && (L_RZ != -1 || isPreviousElection))
                {
                    LZZ = L_RZ;
                    LBB_LOCAL = LZZ;
                    prorate = true;
                }
                else if (age > 70)
                {
                    LBB_LOCAL = 0;
                    prorate = true;
                }
                else if (isDeceasedOrInCare)
                {
                    if (NumInCare < LBB_LOCAL)
                        LBB_LOCAL = NumInCare;
                    boxB = LBB_LOCAL;
                    prorate = true;
                }
                else if (age < 70)
                {
                    LBB_LOCAL = 0;
                }

                // Between 60 and 70 outside Quebec, the exemption is scaled by lp69, the share of
                // the year left after the UserT4AP Line23 and Line21 months: Line23 0 and Line21 3
                // give (12 - 0 - 3)/12 = 0.75. If earnings plus SelfEmplInc fit under
                // T2204MaxLine1 times that share, the exemption is T2204MaxLine2 times the share.
                // Otherwise an excess limited to cl70 is added, but only when both the excess and
                // lp69 are positive.
                if (age >= 60 && age <= 70 && !isQuebec)
                {
                    double m_19 = GetMultiInt(engMgr.DataCache.UserT4AP, "Line21");
                    double m_23 = GetMultiInt(engMgr.DataCache.UserT4AP, "Line23");
                    double LRZ = 12 - m_23;
                    if (isDeceasedOrInCare)
                        LRZ = LBB_LOCAL - m_23;

                    double m0 = 0;
                    if (isDeceasedOrInCare)
                        m0 = NumInCare;
                    else if (age == 70 && !isQuebec)
                    {
                        int monthTurn70 = Convert.ToInt32(birthDay.Substring(4, 2));
                        m0 = 12 - monthTurn70;
                    }

                    double lp69 = (LRZ - m_19) / 12;
                    double m_21 = GetMultiValue(engMgr.DataCache.T4, "Line14");
                    // UserSelfEmplInc is added to the limit
                    double m_22 = SelfEmplInc;

                    if ((m_21 + m_22) <= (T2204MaxLine1 * lp69))
                        CPPExemption = T2204MaxLine2 * lp69;
                    else
                    {
                        double p19 = 0;
                        if (L_RZ > -1)
                            p19 = 12 - L_RZ;
                        double m_20OverLimit = m_21 + m_22 - T2204MaxLine1 * lp69;

                        double cm20 = p19;
                        if (p19 < m0)
                            cm20 = m0;
                        double cl70 = T2204MaxLine2 * (m_23 - cm20) / 12;
                        double x19 = m_20OverLimit;
                        if (m_20OverLimit > cl70)
                            x19 = cl70;
                        if (x19 > 0 && lp69 > 0)
                            CPPExemption = T2204MaxLine2 * lp69 + x19;
                    }
                    // The result is held at most T2204MaxLine2, and a negative result resets to
                    // the full T2204MaxLine2.
                    if (CPPExemption > T2204MaxLine2)
                        CPPExemption = T2204MaxLine2;
                    if (CPPExemption < 0)
                        CPPExemption = T2204MaxLine2;
                }
                // ---- allocate EPSP months out of eligible 60 - 70 months
                int workboxA = 0;
                // workboxA and workboxB take the largest, not the summed, Line21 and Line23 values
                // across UserT4AP rows, skipping nulls. A row whose value fails to convert is
                // passed over. The results are reported as Netfile.L5555 and L5540.
                int workboxB = 0;
                System.Data.DataTable tbl4AP = engMgr.DataCache.UserT4AP;
                System.Data.DataColumn colEPSP = tbl4AP.Columns["Line21"];
                System.Data.DataColumn colUnemployed = tbl4AP.Columns["Line23"];

                if (tbl4AP != null)
                {
                    for (int row = 0; row < tbl4AP.Rows.Count; row++)
                    {
                        try
                        {
                            if (tbl4AP.Rows[row].IsNull(colEPSP) == false)
                            {
                                int workVal = Convert.ToInt32(tbl4AP.Rows[row][colEPSP.Ordinal]);
                                if (workVal > workboxA)
                                    workboxA = workVal;
                            }

                            if (tbl4AP.Rows[row].IsNull(colUnemployed) == false)
                            {
                                int workVal = Convert.ToInt32(tbl4AP.Rows[row][colUnemployed.Ordinal]);
                                if (workVal > workboxB)
                                    workboxB = workVal;
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
                Netfile.L5555 = workboxA;
                Netfile.L5540 = workboxB;

                int lbb65 = workboxA;
                if (age >= 70 && !isQuebec)
                    lbb65 = workboxA;


                // When there are Line21 months, the count becomes LZZ less those months, floored
                // at 0. This happens when UserT4AP Line14 plus Line16 is non-zero and either T4
                // Line16 is non-zero or forCpp is false, and that path returns at once. For
                // example, LZZ 12 less 4 months gives 8. At age 70 with L_RZ 0 and a count other
                // than 12, the count is left as is, but proration is still reported. Failing that
                // test, the UserT4AP Line16 and T4 Line17 pair is checked the same way.
                if (lbb65 != 0)
                {
                    double m35 = GetMultiValue(engMgr.DataCache.UserT4AP, "Line14") + GetMultiValue(engMgr.DataCache.UserT4AP, "Line16");
                    double m36 = GetMultiValue(engMgr.DataCache.T4, "Line16");
                    if (Nzero(m35))
                    {
                        if (Nzero(m36) || (forCpp == false))
                        {
                            if (!(age == 70 && L_RZ == 0 && LBB_LOCAL != 12))
                            {
                                boxB = LBB_LOCAL = LZZ - lbb65;
                                if (LBB_LOCAL < 0)
                                    boxB = LBB_LOCAL = 0;
                            }
                            prorate = true;
                            return LBB_LOCAL;
                        }
                    }
                    m35 = GetMultiValue(engMgr.DataCache.UserT4AP, "Line16");
                    m36 = GetMultiValue(engMgr.DataCache.T4, "Line17");
                    if (Nzero(m35))
                    {
                        if (Nzero(m36) || (forCpp == false))
                        {
                            boxB = LBB_LOCAL = LZZ - lbb65;
                            if (LBB_LOCAL < 0)
                                boxB = LBB_LOCAL = 0;
                            prorate = true;
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            return LBB_LOCAL;
        }
        /// <summary>
        /// Decides whether section B applies. Under 70 with no positive UserT4AP Line23 total the
        /// answer is false, and a Quebec return with stopedCPP is true. Otherwise each numbered
        /// test below returns true on the first match, and the method returns false when none
        /// match.
        /// </summary>
        private bool FillSectionB(bool isQuebec, bool stopedCPP)
        {
            if (GetMultiValue(engMgr.DataCache.UserT4AP, "Line23") <= 0 && UserAge() < 70)
                return false;


            if (isQuebec & stopedCPP)
                return true;


            // Set.. Pnn ==> results of boolean values for each compound T4 condition
            bool P20, P22, P24, P_Line2_, P7;
            // Each P flag tests one slip condition. P20 is also true when Netfile L5030 is 5, and
            // P7 and P24 also turn true whenever FS8 L2 is non-zero.
            P20 = Nzero(GetMultiValue(engMgr.DataCache.T4, "Line16")) || Netfile.L5030 == 5;
            P22 = Nzero(GetMultiValue(engMgr.DataCache.T4, "Line17"));
            P_Line2_ = Nzero(GetValue(engMgr.DataCache.FS8, "L2"));
            P7 = (userIncome.Line135 + userIncome.Line137 + userIncome.Line139 + userIncome.Line141 + userIncome.Line143) > 1
                  || P_Line2_;
            P24 = GetValue(engMgr.DataCache.FS10, "L12") > 1 || P_Line2_;
            if (P20 && P22)//1
                return true;

            if (isQuebec && P22) //2
                return true;

            if (!isQuebec && P22 && P7)//3
                return true;

            if (isQuebec && P20 && P24)//4
                return true;

            return false;
        }
        /// <summary>
        /// Scans T4 rows with a non-zero Line14 plus Line26. A row counts as Quebec when its Line10
        /// maps to QC and its Line16 is zero, and as other otherwise. The result is true when both
        /// kinds exist, when a Quebec return has any other slip, or when a non-Quebec return has
        /// any Quebec slip.
        /// </summary>
        private bool IsUseRC381
        {
            get
            {
                System.Data.DataRowCollection tbl4 = GetRows("T4");
                bool isAnyT4FromQc = false;
                bool isAnyT4FromOther = false;

                foreach (System.Data.DataRow row in tbl4)
                {
                    double _box14 = Convert.ToDouble(row["Line14"]) +
                              Convert.ToDouble(row["Line26"]);

                    if (!Zero(_box14))
                    {
                        bool t4FromQc = ProvicialSymbol(row["Line10"].ToString()).Equals("QC") 
                            && Zero(Convert.ToDouble(row["Line16"]));
                        // Both flags latch: once a kind has been seen, it stays true for later
                        // rows.
                        if (!isAnyT4FromQc)
                            isAnyT4FromQc = t4FromQc;
                        if (!isAnyT4FromOther)
                            isAnyT4FromOther = !t4FromQc;
                    }
                }

                // The forms for RC381 QC need to be calculated and printed when there is at least one T4 with a non-Quebec box 14 greater than 0 and one with a Quebec box 14 greater than 0 and both boxes 16 are zero.
                if (isAnyT4FromOther && isAnyT4FromQc) return true;

                if (_IsQuebecReturn && isAnyT4FromOther)//we expect a credit on federal
                    return true;

                if (!_IsQuebecReturn && isAnyT4FromQc)//we expect a credit on quebec
                    return true;

                return false;
            }
        }
        /// <summary>
        /// Works out insurable earnings and premiums from T4, UserT4F and FS13, limits them between
        /// T2204EIMin and T2204EIMax, and splits the premium result into userTaxResult.Line450 and
        /// the Line312 amount, which is mirrored into Netfile fields. isQuebec selects the rate and
        /// maximum pair and decides whether Line55 amounts are included.
        /// </summary>
        private void ProcessT2204(bool isQuebec)
        {            
            TaxDataRep.UserT2204Row cur = engMgr.DataCache.UserT2204.Rows[rowId] as TaxDataRep.UserT2204Row;
            if (cur == null)
                return;

            double l6 = GetMultiValue(engMgr.DataCache.T4, "Line24");            
            if (Zero(l6))
            {
                l6 = GetMultiValue(engMgr.DataCache.T4, "Line14") +
                             GetMultiValue(engMgr.DataCache.UserT4F, "Line16") +
                             GetMultiValue(engMgr.DataCache.T4, "Line81");
            }

            double tempEi1 = 0.0;
            System.Data.DataRowCollection tblT4 = GetRows("T4");
            bool denContribution = false;
            double val28_1 = 0.0;
            double ei6806 = 0.0;

            // For each T4 row, Line24 is the earnings amount, falling back to Line14 plus Line81
            // when it is zero, and it is dropped when Line28_2 is checked. A row with Line24, no
            // Line14, a Line80 amount and no Line78 also adds its Line24 to val28_1. Outside
            // Quebec, Line55 is added to ei6806 unless Line28_2 is checked and FS13 L5493 is zero.
            foreach (System.Data.DataRow row in tblT4)
            {                
                denContribution = IsChecked(row, "Line28_2");
                l6 = Convert.ToDouble(row["Line24"]);
                if (Nzero(l6) &&
                    Zero(Convert.ToDouble(row["Line14"])) &&
                    Nzero(Convert.ToDouble(row["Line80"])) &&
                    Zero(Convert.ToDouble(row["Line78"])))
                {
                    val28_1 += l6;
                }
                if (Zero(l6))
                {
                    l6 = Convert.ToDouble(row["Line14"]) + Convert.ToDouble(row["Line81"]);
                }

                if (denContribution)
                    l6 = 0;

                tempEi1 += l6;


                if (isQuebec == false)
                {
                    if (!denContribution || 
                        (int)GetValue(engMgr.DataCache.FS13, "L5493") != 0)
                        ei6806 += Convert.ToDouble(row["Line55"]);
                }
            }
            // limit value of all t4 slips.
            tempEi1 = tempEi1 > T2204EIMax ? T2204EIMax : tempEi1;
            userTaxResult.Line450_1 = tempEi1;
            // denContribution holds the flag of the last T4 row processed. With a zero capped
            // total and that flag set, Netfile.L5478 is 1 instead of the amount.
            if (Zero(tempEi1) && denContribution)
            {
                Netfile.L5478 = 1;
            }
            else
            {
                Netfile.L5478 = tempEi1;
            }
            

            // Line450_2 sums UserT4F Line16, T4 Line78 and val28_1, then is limited to the room
            // left below T2204EIMax. If the maximum were 50000 and tempEi1 45000, a sum of 8000
            // would become 5000. At or above the maximum it is 0.
            userTaxResult.Line450_2 = GetMultiValue(engMgr.DataCache.UserT4F, "Line16") + GetMultiValue(engMgr.DataCache.T4, "Line78") + val28_1;

            if (tempEi1 >= T2204EIMax)
            {
                userTaxResult.Line450_2 = 0;
            }
            else if (T2204EIMax - tempEi1 < userTaxResult.Line450_2)
            {
                userTaxResult.Line450_2 = Sub(T2204EIMax, tempEi1);
            }

            // Both tempEi1 and userTaxResult.Line450_2 are calculated as part of PSInfo7_3
            //---------------
            System.Data.DataRowCollection tblT4F = GetRows("UserT4F");
            // UserT4F Line16 amounts are added on top of the already capped T4 total before Ei1 is
            // stored. When Line16 is zero, Line14 is used instead if Line20 is unchecked. Ei1 can
            // therefore exceed T2204EIMax; the cap is applied again at Ei3.
            foreach (System.Data.DataRow row in tblT4F)
            {
                l6 = Convert.ToDouble(row["Line16"]);
                if (Zero(l6))
                {
                    // when box 16 is zero, box 14 is only used if Line20 is not checked
                    if(!IsChecked(row, "Line20"))
                        l6 = Convert.ToDouble(row["Line14"]);
                }
                tempEi1 += l6;
            }

            cur.Ei1 = tempEi1;
            TaxDataRep.FS13Row fs13Cur = engMgr.DataCache.FS13.Rows[rowId] as TaxDataRep.FS13Row;
            cur.Ei2_1 = fs13Cur.Line1;
            cur.Ei2 = cur.Ei2_1 + cur.Ei2_2;
            // Ei3 is Ei1 plus Ei2, capped at T2204EIMax and set to 0 below T2204EIMin. When Ei3
            // ends at 0, Ei1 is cleared too, so the Ei10 step yields 0.
            cur.Ei3 = cur.Ei1 + cur.Ei2;
            cur.Ei3 = cur.Ei3 > T2204EIMax ? T2204EIMax : cur.Ei3;
            cur.Ei3 = cur.Ei3 < T2204EIMin ? 0.0 : cur.Ei3;
            if (Zero(cur.Ei3))
            {
                cur.Ei1 = 0.0;
            }
            // Ei4 and Ei9 start as the T4 plus UserT4F Line18 totals, and L5028 keeps that amount.
            // Outside Quebec, the Line55 total ei6806 is added to both and reported in L5027.
            cur.Ei4 = cur.Ei9 = GetMultiValue(engMgr.DataCache.T4, "Line18") +
                                    GetMultiValue(engMgr.DataCache.UserT4F, "Line18");

            Netfile.L5028 = cur.Ei4;
            Netfile.L5027 = 0;
            if (!isQuebec)
            {
                Netfile.L5027 = ei6806;
                cur.Ei4 += ei6806;
                cur.Ei9 = cur.Ei4;
            }

            // Ei8 is the premium total Ei6 less Ei7, where Ei7 is the earnings above T2204EIMin.
            cur.Ei5 = fs13Cur.Line10;
            cur.Ei6 = cur.Ei4 + cur.Ei5;
            cur.Ei7 = Sub(cur.Ei3, T2204EIMin);
            cur.Ei8 = Sub(cur.Ei6, cur.Ei7);
            // Ei10 applies the province-specific rate to Ei1 only when Ei1 is at least 2000,
            // capped at the matching maximum.
            double Ei10H1 = cur.Ei1;
            if (Ei10H1 < 2000)
                Ei10H1 = 0;

            if (!isQuebec)
            {
                cur.Ei10 = DolMultiply(Ei10H1, T2204EINqcPerc);
                if (cur.Ei10 > T2204EINqcMax)
                    cur.Ei10 = T2204EINqcMax;
            }
            else
            {
                cur.Ei10 = DolMultiply(Ei10H1, T2204EIQcPerc);
                if (cur.Ei10 > T2204EIQcMax)
                    cur.Ei10 = T2204EIQcMax;
            }

            // Ei12, the larger of Ei9 less Ei10 and Ei8, becomes Line450, limited to Ei9. It is
            // used unless it is 1 or less or the engine is bankrupt. taxA is the smallest of Ei7,
            // Ei9, Ei10, and Ei4 less Ei12.
            cur.Ei11 = Sub(cur.Ei9, cur.Ei10);
            cur.Ei12 = cur.Ei11 > cur.Ei8 ? cur.Ei11 : cur.Ei8;            

            l6 = cur.Ei7 > cur.Ei9 ? cur.Ei9 : cur.Ei7;
            l6 = cur.Ei10 > l6 ? l6 : cur.Ei10;
            double ei13 = Sub(cur.Ei4, cur.Ei12);

            if (l6 > ei13) 
                l6 = ei13;

            double taxA = l6;
            if (cur.Ei12 > 1 && !engMgr.IsBankrupt)
            {
                userTaxResult.Line450 = cur.Ei12;
                if (cur.Ei12 > cur.Ei9)
                    userTaxResult.Line450 = cur.Ei9;
            }
            else
            {
                userTaxResult.Line450 = 0.0;
            }

            // An override applies when Ei1 and Ei2 are both positive, Ei3 exceeds 2000 and Ei8 is
            // under 2000. Line450 becomes 2000 less (Ei3 minus Ei6), at most Ei4, and taxA is the
            // rest of Ei4. For example, Ei3 10000, Ei6 9000 and Ei4 1200 give Line450 1000 and
            // taxA 200.
            if (cur.Ei1 > 0 && cur.Ei2 > 0 && cur.Ei3 > 2000 && cur.Ei8 < 2000 && !engMgr.IsBankrupt)
            {                
                double tempEi12 = Sub(2000, cur.Ei3 - cur.Ei6);
                if (tempEi12 > cur.Ei4)
                {
                    tempEi12 = cur.Ei4;
                }
                userTaxResult.Line450 = tempEi12;
                taxA = Sub(cur.Ei4, tempEi12);
            } 

            // taxA is stored as UserFederalTax Line312. In Netfile it goes to Line312, unless a
            // non-Quebec return has an L5027 amount; then it moves to L5026 and Line312 is 0. On
            // Quebec returns, Netfile L5026 and L5027 are set to 0.
            SetValue("UserFederalTax", "Line312", taxA);
            if (!isQuebec)
            {
                // Line312 is 0 when L5027 holds a value
                if (!Zero(Netfile.L5027))
                {
                    Netfile.Line312 = 0;
                    Netfile.L5026 = taxA;
                }
                else
                {
                    Netfile.Line312 = taxA;
                    Netfile.L5026 = 0;
                }
            }
            else
            {
                Netfile.Line312 = taxA;
                Netfile.L5026 = 0;
                Netfile.L5027 = 0;
            }
        }
        /// <summary>
        /// Finds the first T2124P1 row whose L8299 equals line81 and returns the L9946 of the
        /// T2124P2 row at the same index, pairing the two tables by position. Returns 0 when no row
        /// matches or when either row at an index is not the expected row type.
        /// </summary>
        private double FindAgencyNetIncome(double line81)
        {
            // read the tbl for the UserXF3 record that has a match on Agency Code
            for (int x = 0; x < engMgr.DataCache.T2124P1.Rows.Count; x++)
            {
                TaxDataRep.T2124P1Row xF3 = engMgr.DataCache.T2124P1.Rows[x] as TaxDataRep.T2124P1Row;
                TaxDataRep.T2124P2Row xF4 = engMgr.DataCache.T2124P2.Rows[x] as TaxDataRep.T2124P2Row;
                if (xF3 == null || xF4 == null)
                    return 0.0;
                if (DblEqual(xF3.L8299, line81))
                    return xF4.L9946;
            }

            return 0.0;
        }
    }
}
