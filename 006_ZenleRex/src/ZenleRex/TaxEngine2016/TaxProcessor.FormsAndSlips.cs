/*
 * Computes a return's child-care expense claim, moving-expense totals, discounter and adjustment
 * form amounts, and fields derived from the user's personal details, writing the results back into
 * typed rows of the engine's data cache. Most methods read the row at the shared rowId from a
 * cache table, build totals from that row and from the shared income rows (userIncome,
 * userNetIncome, userTaxResult), and push the final amount into other tables through SetValue or
 * SetData. ProcessT778 writes its deduction to UserNetIncome Line214 before calling
 * ProcessSchedule5, and ProcessNETFILE reruns schedule processing when the L5522 flag changes, so
 * later schedules see the new amounts. Column edits reach ProcessTable through
 * ValueChangedCallBack only while isActive is set. For linked returns, several steps also read or
 * write the spouse's engine manager.
 */
using System;using System.Data;

namespace ZenleRex.TaxEngine
{
    public abstract partial class TaxProcessor : T5013ProcessorBase
    {
        private void ProcessT778()
        {
            // The `as` cast yields null when the row at rowId is not a UserT778Row, and the method
            // then returns without touching anything.
            TaxDataRep.UserT778Row drT778 = engMgr.DataCache.UserT778.Rows[rowId] as TaxDataRep.UserT778Row;
            if (drT778 == null) return;

            // zeroClaim marks that the part B result is not the final claim. It is set in the
            // zeroing branch and when a part C box is checked, and part D then uses LineC14
            // instead of LineB9.
            bool zeroClaim = false;
            // Line235 is included here, and this total is carried into LineD21_1 below.
            double net = userNetIncome.Line236 + userNetIncome.Line214 + userNetIncome.Line235;
            // In linked returns, the spouse engine's own Line214 and Line235 are added on top of
            // the SpouceNetIncome field before the two incomes are compared.
            double spouceNet = userInfo.SpouceNetIncome;
            if (engMgr.IsLinkedReturns)
            {
                spouceNet += spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserNetIncome, "Line214");
                spouceNet += spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserNetIncome, "Line235");
            }

            // This return counts as higher only when its net is strictly larger than the spouse's.
            // A tie is broken by SIN, so with both at 40000 the return with the larger SIN value
            // is the higher one.
            bool isHigher = false;
            if (spouceNet < net) isHigher = true;
            else if (spouceNet == net && userInfo.SIN > userInfo.SpouseSIN) isHigher = true;

            // LineD21_1 keeps the net total from above, including Line235; part D later takes two
            // thirds of it for LineD21.
            drT778.LineD21_1 = net;
            // Any one of the six boxes Ca through Cf selects the part C path further down.
            bool taxCredit = IsChecked(drT778, "Ca") || IsChecked(drT778, "Cb") || IsChecked(drT778, "Cc") || IsChecked(drT778, "Cd") || IsChecked(drT778, "Ce") || IsChecked(drT778, "Cf");
            // Set from isHigher alone, whether or not the filer is married.
            ClaimingT778Credit = !isHigher;
            // exp6 is cleared here and is refilled only in the else branch, so the zeroing branch
            // leaves it at 0.
            drT778.exp6 = 0;
            // Any board value above 52 is reset to 0 and a 0-to-52 range error is reported. Null
            // values are left as they are.
            foreach (DataRow drow in engMgr.DataCache.DependExp.Rows)
            {
                TaxDataRep.DependExpRow deprow = drow as TaxDataRep.DependExpRow;
                if (!deprow.IsboardNull() && deprow.board > 52)
                {
                    deprow.board = 0; engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "0", "52");
                }
            }

            // Zeroing runs only for a married filer with the higher net income, no part C box
            // checked, and only outside loading. The loop clears the "Line"-prefixed columns
            // except Line11_1 and Line12_1, and the Netfile category totals and the counts are
            // reset before LineB9 is written to Line214.
            if (IsMariedForT778 & isHigher && !taxCredit && !engMgr.Loading)
            {
                zeroClaim = true;
                foreach (DataColumn dc in engMgr.DataCache.UserT778.Columns)
                {
                    // The length test runs before Substring, so column names shorter than four
                    // characters are skipped instead of throwing.
                    if (dc.ColumnName.Length >= 4 && dc.ColumnName.Substring(0, 4).Equals("Line")
                        && !dc.ColumnName.Equals("Line11_1") && !dc.ColumnName.Equals("Line12_1")
                        )
                    {
                        if (drT778[dc.ColumnName].GetType().Equals("System.String"))
                        {
                            drT778[dc.ColumnName] = "";
                        }
                        else
                        {
                            drT778[dc.ColumnName] = 0;
                        }
                    }
                }
                // These three Netfile fields hold the per-category expense sums that match the
                // counts LineB3_1, LineB1_1 and LineB2_2 in the dependant loop.
                Netfile.L9971 = Netfile.L9903 = Netfile.L9972 = 0;
                drT778.LineB1_1 = drT778.LineB2_2 = drT778.LineB3_1 = 0;
                SetValue("UserNetIncome", "Line214", drT778.LineB9);
            }
            else
            {
                // Counts and Netfile sums restart at zero because the dependant loop adds to them
                // with +=.
                drT778.LineB1_1 = drT778.LineB2_2 = drT778.LineB3_1 = 0;
                // Any exception in the loop is swallowed, for example from a dob shorter than four
                // characters or with a non-numeric year. Counts and sums gathered before the
                // failure are kept.
                try
                {
                    Netfile.L9972 = Netfile.L9971 = Netfile.L9903 = 0;

                    foreach (DataRow drow in engMgr.DataCache.Dependant.Rows)
                    {
                        TaxDataRep.DependantRow dp = drow as TaxDataRep.DependantRow;
                        if (drow != null && !dp.IsdobNull() && !dp.IsfnameNull())
                        {
                            string dob = dp.dob;
                            // The expense for this dependant's first name is added to the Netfile
                            // sum of whichever category the dependant falls into.
                            double de = DependExp(dp.fname);
                            if (dob.Length > 0)
                            {
                                // Age uses only the year in the first four characters of dob, so
                                // month and day are ignored. For example, with TAX_YEAR 2016, a
                                // dob starting "2010" gives age 6.
                                int year = Convert.ToInt32(dob.Substring(0, 4));
                                int age = TaxEngineManager.TAX_YEAR - year;
                                // Infirm flag "2" is tested first, so such a dependant goes to
                                // LineB2_2 at any age. After that come age 6 or under (no
                                // relationship check), then ages 7 to 16, or up to 17 with infirm
                                // "1". A dependant aged 18 without flag "2" is counted nowhere.
                                if (year <= TaxEngineManager.TAX_YEAR && !dp.IsinfirmNull() && dp.infirm.Equals("2"))
                                {
                                    // A null relationship is accepted; a set one must pass
                                    // ValidChild.
                                    if (dp.IsrelatNull() || ValidChild(dp.relat))
                                    {
                                        drT778.LineB2_2 += 1; Netfile.L9972 += de;
                                    }
                                }
                                else
                                    if (age <= 6)
                                {
                                    drT778.LineB1_1 += 1; Netfile.L9903 += de;
                                }
                                else if ((age <= 16 && age > 6) || (age <= 17 && !dp.IsinfirmNull() && dp.infirm.Equals("1")))
                                {
                                    if (dp.IsrelatNull() || ValidChild(dp.relat))
                                    {
                                        drT778.LineB3_1 += 1; Netfile.L9971 += de;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception) { }
                double otherCredit = 0;
                // The overload called with null supplies the amount stored in exp6, LineB5 and
                // L6795, and passes a second amount out through otherCredit into L6794.
                drT778.exp6 = drT778.LineB5 = DependExp(null, out otherCredit);
                drT778.L6795 = drT778.exp6;
                drT778.L6794 = otherCredit;
                // For Quebec, LineB5 is also copied to line L39 of table TP_C.
                if (ProvSymbol.Equals("QC")) engMgr.SetData("TP_C", "L39", drT778.LineB5);

                // With no expenses, the counts are cleared, so LineB1, Line6796, LineB3 and LineB4
                // all become 0.
                if (Zero(drT778.exp6)) drT778.LineB1_1 = drT778.LineB2_2 = drT778.LineB3_1 = 0;
                // Example: two dependants in LineB1_1, one in LineB2_2 and one in LineB3_1 give
                // 16000, 11000 and 5000, so LineB4 is 32000.
                drT778.LineB1 = drT778.LineB1_1 * 8000;
                drT778.Line6796 = drT778.LineB2_2 * 11000;
                drT778.LineB3 = drT778.LineB3_1 * 5000;
                drT778.LineB4 = drT778.LineB1 + drT778.LineB3 + drT778.Line6796;

                TaxDataRep.UserT1Line130Row ui130 = engMgr.DataCache.UserT1Line130.Rows[rowId] as TaxDataRep.UserT1Line130Row;
                drT778.LineB6_2 = userIncome.Line101 + userIncome.Line104 + GetMultiValue(engMgr.DataCache.UserT4A, "Line104") + ui130.L105_T + userIncome.Line152;
                if (userIncome.Line135 > 0) drT778.LineB6_2 += userIncome.Line135;
                if (userIncome.Line137 > 0) drT778.LineB6_2 += userIncome.Line137;
                if (userIncome.Line139 > 0) drT778.LineB6_2 += userIncome.Line139;
                if (userIncome.Line141 > 0) drT778.LineB6_2 += userIncome.Line141;
                if (userIncome.Line143 > 0) drT778.LineB6_2 += userIncome.Line143;
                drT778.LineB6_1 = drT778.LineB6_2 + drT778.LineB6_3;
                // Two thirds of LineB6_1, kept as an unrounded double; for example, 30000 gives
                // 20000.
                drT778.LineB6 = drT778.LineB6_1 * 2 / 3.0;
                // LineB7 is the smallest of LineB4, LineB5 and LineB6. For example, 32000, 9000
                // and 20000 give 9000.
                double tmp = drT778.LineB4;
                if (tmp > drT778.LineB5) tmp = drT778.LineB5;
                if (tmp > drT778.LineB6) tmp = drT778.LineB6;
                drT778.LineB7 = tmp;

                // Only the lower-income linked return reads the spouse's form. LineB8 takes the
                // spouse's Line214 when the spouse has a part C box checked and is 0 otherwise. In
                // every other case, LineB8 keeps its stored value.
                if (engMgr.IsLinkedReturns && !isHigher)
                {
                    TaxDataRep.UserT778Row drSpouseT778 = engMgr.SpouseEngineMgr.DataCache.UserT778.Rows[rowId] as TaxDataRep.UserT778Row;
                    if (IsChecked(drSpouseT778, "Ca") || IsChecked(drSpouseT778, "Cb") || IsChecked(drSpouseT778, "Cc") || IsChecked(drSpouseT778, "Cd") || IsChecked(drSpouseT778, "Ce") || IsChecked(drSpouseT778, "Cf"))
                    {
                        drT778.LineB8 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserNetIncome, "Line214");
                    }
                    else drT778.LineB8 = 0;
                }

                // The subtraction is floored at zero: 9000 minus 3000 gives 6000, while 2000 minus
                // 3000 gives 0.
                tmp = drT778.LineB7 - drT778.LineB8;
                if (tmp < 0) tmp = 0;
                drT778.LineB9 = tmp;
                SetValue("UserNetIncome", "Line214", drT778.LineB9);

                // With part C, LineB8 and LineB9 are cleared and the Line214 written just above is
                // replaced by LineC14.
                if (taxCredit)
                {
                    drT778.LineB9 =drT778.LineB8 = 0;
                    zeroClaim = true;
                    drT778.LineC4 = drT778.LineB4;
                    // LineC10 is LineB4 times 0.025 through DolMultiply; for example, 32000 gives
                    // 800. LineC11 uses it only when Ca is checked, and LineC12 only when one of
                    // Cb to Cf is checked.
                    drT778.LineC10 = DolMultiply(drT778.LineC4, 0.025);
                    if (IsChecked(drT778, "Ca"))
                    {
                       drT778.LineC11 = drT778.LineC11_1 * drT778.LineC10;
                    }
                    else drT778.LineC11 = 0;
                    if (IsChecked(drT778, "Cb") || IsChecked(drT778, "Cc") || IsChecked(drT778, "Cd") || IsChecked(drT778, "Ce") || IsChecked(drT778, "Cf"))
                    {
                        drT778.LineC12 = drT778.LineC12_1 * drT778.LineC10;
                    }
                    else drT778.LineC12 = 0;
                    drT778.Line6798 = drT778.LineC11 + drT778.LineC12;
                    // LineC14 is the smaller of LineB7 and Line6798. For example, with LineC11_1
                    // at 4 and LineC10 at 800, Line6798 is 3200; against a LineB7 of 9000, LineC14
                    // is 3200.
                    drT778.LineC14 = (drT778.LineB7 < drT778.Line6798) ? drT778.LineB7 : drT778.Line6798;
                    SetValue("UserNetIncome", "Line214", drT778.LineC14);
                }
                else
                {
                    drT778.LineC4 = drT778.LineC10 = 0;
                }
            }

            // Runs after Line214 has been written on whichever branch was taken, so Schedule 5
            // sees the new deduction.
            ProcessSchedule5();

            // Part D runs only when LineB6 equals LineB7 under DblEqual and Schedule 11 Line15 is
            // nonzero.
            if (DblEqual(drT778.LineB6, drT778.LineB7) && Nzero(GetValue(engMgr.DataCache.UserSchedule11, "Line15")))
            {
                // LineD15 is LineB4 times 0.025, and LineD16_1 and LineD17_1 each multiply it.
                drT778.LineD15 = DolMultiply(drT778.LineB4, 0.025);
                drT778.LineD16 = drT778.LineD16_1 * drT778.LineD15;
                drT778.LineD17 = drT778.LineD17_1 * drT778.LineD15;
                drT778.Line6801 = drT778.LineD16 + drT778.LineD17;

                // LineD19 and LineD20 take the amount already claimed away from LineB4 and LineB5.
                // That amount is LineC14 under zeroClaim and LineB9 otherwise.
                if (zeroClaim)
                {
                    drT778.LineD19 = Sub(drT778.LineB4, drT778.LineC14);
                    drT778.LineD20 = Sub(drT778.LineB5, drT778.LineC14);
                }
                else
                {
                    drT778.LineD19 = Sub(drT778.LineB4, drT778.LineB9);
                    drT778.LineD20 = Sub(drT778.LineB5, drT778.LineB9);
                }
                drT778.LineD21 = DolMultiply(drT778.LineD21_1, 2 / 3.0);
                // LineD22 is only meaningful under zeroClaim; otherwise it is 0 and the zeroClaim
                // test on the last cap keeps it out of the minimum.
                if (zeroClaim) drT778.LineD22 = Sub(drT778.Line6798, drT778.LineB6); else drT778.LineD22 = 0;

                // LineD23 is Line6801 capped by LineD19, LineD20, LineD21 and, under zeroClaim,
                // LineD22. For example, 1600 against caps of 29000, 3000 and 15000 stays at 1600.
                drT778.LineD23 = drT778.Line6801;
                if (drT778.LineD23 > drT778.LineD19) drT778.LineD23 = drT778.LineD19;
                if (drT778.LineD23 > drT778.LineD20) drT778.LineD23 = drT778.LineD20;
                if (drT778.LineD23 > drT778.LineD21) drT778.LineD23 = drT778.LineD21;
                if (zeroClaim && drT778.LineD23 > drT778.LineD22) drT778.LineD23 = drT778.LineD22;

                // LineD25 adds the earlier claim back in; for example, LineD23 of 1600 plus LineB9
                // of 6000 gives 7600, which replaces Line214.
                if (zeroClaim) drT778.LineD24 = drT778.LineC14; else drT778.LineD24 = drT778.LineB9;
                drT778.LineD25 = drT778.LineD23 + drT778.LineD24;
                SetValue("UserNetIncome", "Line214", drT778.LineD25);
            }

        }

        private void ProcessNETFILE()
        {
            // InitMarriedStatus refreshes IsMaried before use. For a filer who is not married, the
            // spouse inputs to L5230 and the spouse UCC fields are cleared.
            InitMarriedStatus();
            if (!IsMaried)
            {
                Netfile.L5230_2 = 0;
                Netfile.L5230_3 = 0;
                Netfile.L5230_1 = 0;
                userInfo.SpouceUCCB = 0;
                userInfo.SpouceUCCR = 0;
            }

            // L5230 is L5230_1 capped by half of L5230_2 and/or L5230_3. If only one half is
            // positive, it alone is the cap; otherwise the cap is their sum, so when both are zero
            // the cap is 0. For example, L5230_1 of 900 with inputs of 1000 and 400 gives halves
            // of 500 and 200, so L5230 is 700.
            double l2 = Netfile.L5230_2 * 0.5;
            double l3 = Netfile.L5230_3 * 0.5;

            Netfile.L5230 = 0;

            if (l2 <= 0 && l3 > 0)
            {
                if (l3 < Netfile.L5230_1)
                    Netfile.L5230 = l3;
                else
                    Netfile.L5230 = Netfile.L5230_1;
            }
            else if (l2 > 0 && l3 <= 0)
            {
                if (l2 < Netfile.L5230_1)
                    Netfile.L5230 = l2;
                else
                    Netfile.L5230 = Netfile.L5230_1;
            }
            else if (Netfile.L5230_1 <= (l2 + l3))
                Netfile.L5230 = Netfile.L5230_1;
            else
                Netfile.L5230 = (l2 + l3);

            if (Netfile.L5230 < 0)
                Netfile.L5230 = 0;

            // Only the integer parts are compared: 100.9 against 100.2 compares 100 with 100, and
            // no reset occurs.
            if ((int)Netfile.L9913 > (int)userNetIncome.Line221)
            {
                Netfile.L9913 = 0;
                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.L9913);
            }

            // L5030 becomes 5 only for "Y". L5529 and L5527 below also need a married filer and
            // the text "Yes".
            if (GetString(Netfile, "L5030_1").Equals("Y"))
                Netfile.L5030 = 5;
            else
                Netfile.L5030 = 0;

            if (IsMaried && GetString(Netfile, "L5529_1").Equals("Yes"))
                Netfile.L5529 = 1;
            else
                Netfile.L5529 = 0;

            if (IsMaried && GetString(Netfile, "L5527_1").Equals("Yes"))
                Netfile.L5527 = 1;
            else
                Netfile.L5527 = 0;

            // L5522 remembers the previous state of L5522_1, so schedules rerun only on a change.
            // Switching to Yes reruns Schedule 5. Switching to No reruns Schedule 2, clears
            // Line303 and then reruns Schedule 5.
            if (GetString(Netfile, "L5522_1").Equals("Yes"))
            {
                if (Netfile.L5522 == 0) ProcessSchedule5();
                Netfile.L5522 = 1;
            }
            else
            {
                if (Netfile.L5522 == 1)
                {
                    ProcessSchedule2();
                    userFederalTax.Line303 = 0;
                    ProcessSchedule5();
                }
                Netfile.L5522 = 0;
            }
        }

        private void ProcessSchedules()
        {
            ProcessSchedule2();
            ProcessSchedule9();
        }

        protected virtual void ProcessMovingExpenses()
        {
            // Line219 is rebuilt from zero as the sum of each T1M row's allowed amount.
            // ProcessNetIncome then carries the new total forward.
            userNetIncome.Line219 = 0;
            int n = engMgr.DataCache.T1M.Rows.Count;
            for (int i = 0; i < n; i++)
            {
                userNetIncome.Line219 += ProcessMovingExpenses(i);
            }
            ProcessNetIncome(false);
        }

        /// <summary>
        /// Returns the allowed amount for one T1M row and fills that row's derived lines. A null
        /// row adds 0.
        /// </summary>
        private double ProcessMovingExpenses(int rowid) 
        {
           TaxDataRep.T1MRow drMoving = engMgr.DataCache.T1M.Rows[rowid] as TaxDataRep.T1MRow;

            if (drMoving == null)
                return 0;

                drMoving.Fname = userInfo.FirstName;
                drMoving.Lname = userInfo.LastName;

                // A Dst3 under 40 claims nothing: Line18 and Line20 become 0, while Line16 and
                // Line21 keep their previous values.
                drMoving.Dst3 = Sub(drMoving.Dst1, drMoving.Dst2);

                if (drMoving.Dst3 < 40)
                {
                    drMoving.Line20 = drMoving.Line18 = 0;
                    return 0;
                }

                // Line16 sums columns Line1 through Line15 of this row.
                double sum = 0;
                for (int i = 1; i <= 15; i++)
                {
                    sum += GetValue(engMgr.DataCache.T1M, "Line" + i, rowid);
                }

                // Example: Dst1 of 120 and Dst2 of 20 give Dst3 of 100. A Line16 of 5000 less a
                // Line17 of 1000 gives Line18 of 4000. Line20 is capped at a Line19 of 3000, and
                // Line21 becomes 1000.
                drMoving.Line16 = sum;
                drMoving.Line18 = Sub(drMoving.Line16, drMoving.Line17);
                drMoving.Line20 = drMoving.Line18;
                if (drMoving.Line20 > drMoving.Line19)
                    drMoving.Line20 = drMoving.Line19;

                drMoving.Line21 = Sub(drMoving.Line18, drMoving.Line19);

               return drMoving.Line20;
        }

        private void ProcessT5004()
        {
            TaxDataRep.T5004Row t5004 = engMgr.DataCache.T5004.Rows[rowId] as TaxDataRep.T5004Row;
            if (t5004 == null) return;
            // Stamps the tax year on the row and sets L6765 to the sum of Amt1 through Amt9.
            t5004.Year = _taxYear;
            t5004.L6765 = t5004.Amt1 + t5004.Amt2 + t5004.Amt3 + t5004.Amt4 + t5004.Amt5 + t5004.Amt6 + t5004.Amt7 + t5004.Amt8 + t5004.Amt9;
        }

        /// <summary>
        /// These handlers do nothing in this class; derived processors may override them.
        /// </summary>
        protected virtual void HandleRL2Update()
        {

        }
        protected virtual void HandleT4AChange()
        {
        }

        protected virtual void HandleT4EChange()            
        {
        }

        protected virtual void HandleT4PSChange()
        {
        }
        
        protected virtual void HandleT5Change()
        {
        }

        protected virtual void HandleT3Change()
        {
        }

        protected virtual void HandleT5007Change()
        {
        }

        protected virtual void HandleT5008Change()
        {
        }


        protected virtual void HandleT5013Change()
        {
        }
  
        /// <summary>
        /// Does nothing when there is no UserT4AP table. Values above 12 in Line21 or Line23 are
        /// reset to 0 with a 0-to-12 error. The per-row catch swallows conversion failures such as
        /// a DBNull cell, so a failure on Line21 also skips the Line23 check for that row.
        /// </summary>
        private void ProcessT4AP()
        {
            DataTable t = engMgr.FindTable("UserT4AP");
            if (t == null) return;
            for (int i = 0; i < t.Rows.Count; i++)
            {
                try
                {
                    if (Convert.ToInt32(t.Rows[i]["Line21"]) > 12)
                    {
                        t.Rows[i]["Line21"] = 0; engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "0", "12");
                    }
                    if (Convert.ToInt32(t.Rows[i]["Line23"]) > 12)
                    {
                        t.Rows[i]["Line23"] = 0; engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "0", "12");
                    }
                }
                catch (Exception) { }
            }
        }

        private void ProcessUserT4F()
        {
            // Reprocesses the T2124P1 form processor obtained with index 18, if the manager
            // returns one.
            TaxFormProcessor formProc = engMgr.GetProcessor("T2124P1", 18);
            if (formProc != null)
            {
                formProc.ProcessForm();
            }
         }

        /// <summary>
        /// Maps a changed T4A column to a T2124P1 processor index: Line20 to 6, Line48 to 0 and
        /// Line48P to 12. "ALL" runs each of the three whose multi-row total is positive, and any
        /// other column name does nothing.
        /// </summary>
        private void ProcessUserT4A(string colname)
        {
            if (colname.Equals("Line20"))
            {
                TaxFormProcessor formProc = engMgr.GetProcessor("T2124P1", 6);
                if (formProc != null)
                {
                    formProc.ProcessForm();
                    return;
                }
            }
            else if (colname.Equals("Line48"))
            {
                TaxFormProcessor formProc = engMgr.GetProcessor("T2124P1", 0);
                if (formProc != null)
                {
                    formProc.ProcessForm();
                    return;
                }
            }
            else if (colname.Equals("Line48P"))
            {
                TaxFormProcessor formProc = engMgr.GetProcessor("T2124P1", 12);
                if (formProc != null)
                {
                    formProc.ProcessForm();
                    return;
                }
            }
            else if (colname.Equals("ALL"))
            {
                if (GetMultiValue(engMgr.DataCache.UserT4A, "Line20") > 0)
                {
                    TaxFormProcessor formProc = engMgr.GetProcessor("T2124P1", 6);
                    if (formProc != null)
                    {
                        formProc.ProcessForm();
                    }

                }
                if (GetMultiValue(engMgr.DataCache.UserT4A, "Line48") > 0)
                {
                    TaxFormProcessor formProc = engMgr.GetProcessor("T2124P1", 0);
                    if (formProc != null)
                    {
                        formProc.ProcessForm();
                    }

                }
                if (GetMultiValue(engMgr.DataCache.UserT4A, "Line48P") > 0)
                {
                    TaxFormProcessor formProc = engMgr.GetProcessor("T2124P1", 12);
                    if (formProc != null)
                    {
                        formProc.ProcessForm();
                    }

                }

            }

        }

        private void ProcessRC71()
        {
            TaxDataRep.RC71Row rc71 = engMgr.DataCache.RC71.Rows[rowId] as TaxDataRep.RC71Row;
            // Needs both the RC71 row and the e-file settings; otherwise nothing is computed.
            if (rc71 == null || TaxApplication.EfileSettings == null) return;

            rc71.DiscNumb = TaxApplication.EfileSettings.DiscounterNumber;
            // A postal code shorter than six characters or a missing field makes Substring or the
            // concatenation throw. The exception is swallowed, which can leave UserAddr1 set and
            // UserAddr2 unchanged.
            try
            {
                rc71.UserAddr1 = userInfo.IsStNameNull() ? "" : userInfo.StName;
                rc71.UserAddr2 = userInfo.City + " " + userInfo.ProvTerr + ", "
                    + userInfo.PostalCode.Substring(0, 3)  + " " + userInfo.PostalCode.Substring(3, 3);
            }
            catch (Exception) { }

            // B1 is 85 percent of a result under 300, and 255 from 300 upward. B2 applies 0.95 to
            // the result less 300. For example, a result of 1000 gives 255 plus 665, so B3 is 920.
            double result = userTaxResult.Line484;
            if (result < 300)
                rc71.B1 = result * 0.85;
            else
                rc71.B1 = 255;
            rc71.B2 = Sub(result, 300) * 0.95;
            rc71.B3 = rc71.B1 + rc71.B2;
            // When Discounted is checked, L6507 is raised to B3 if it is lower, but never while
            // loading; a higher entered value is kept. When unchecked, L6507 is 0.
            if (IsChecked(rc71, "Discounted"))
            {
                if (rc71.L6507 < rc71.B3 && !engMgr.Loading)
                    rc71.L6507 = rc71.B3;
            }
            else
                rc71.L6507 = 0;
            // D1, D2 and D4 are capped at 1.5, 3.9 and 2.1; D3 and D5 are summed uncapped into
            // Dtot.
            if (rc71.D1 > 1.5) rc71.D1 = 1.5;
            if (rc71.D2 > 3.9) rc71.D2 = 3.9;
            if (rc71.D4 > 2.1) rc71.D4 = 2.1;
            rc71.Dtot = rc71.D1 + rc71.D2 + rc71.D3 + rc71.D4 + rc71.D5;
            // E is L6507 less Dtot, and F is the result less L6507.
            rc71.E = Sub(rc71.L6507, rc71.Dtot);
            rc71.F = Sub(result, rc71.L6507);
        }
        private void ProcessRC72()
        {
            TaxDataRep.RC72Row rc72 = engMgr.DataCache.RC72.Rows[rowId] as TaxDataRep.RC72Row;
            // LineC is LineA less Line484, and LineE is LineC less LineD.
            rc72.LineC = Sub(rc72.LineA, userTaxResult.Line484);
            rc72.LineE = Sub(rc72.LineC, rc72.LineD);
        }

        private void ProcessT1ADJ()
        {
            TaxDataRep.T1ADJRow drT1ADJ = engMgr.DataCache.T1ADJ.Rows[rowId] as TaxDataRep.T1ADJRow;
            // The full name is stored last name first.
            drT1ADJ.FullName = userInfo.LastName + " " + userInfo.FirstName;

            foreach (DataRow dr in engMgr.DataCache.T1ADJ_C.Rows)
            {
                TaxDataRep.T1ADJ_CRow row = dr as TaxDataRep.T1ADJ_CRow;
                if (row == null) continue;

                // NewAmt is OldAmt plus or minus Delta, depending on AddMinus. A null or other
                // sign leaves NewAmt unchanged.
                if (!row.IsAddMinusNull() && row.AddMinus.Equals("+"))
                {
                    row.NewAmt = row.OldAmt + row.Delta;
                }
                else if (!row.IsAddMinusNull() && row.AddMinus.Equals("-"))
                {
                    row.NewAmt = row.OldAmt - row.Delta;
                }
            }
        }

        private void ValueChangedCallBack(object sender, TaxEngineManager.ProcessColumnChangedEventArgs args)
        {
            // Column-change events are dropped while the processor is inactive.
            if (isActive)
                ProcessTable(args.tableName, args.columnName, args.row);
        }

        protected virtual void processUserInfo(string colName)
        {
            InitMarriedStatus();

            string address;

            // In Yukon, a first-nation ID from the list sets Tlicho to "Yes", unless the column
            // being processed is Tlicho itself. Any other nonempty ID is cleared and reported.
            // P428 is refreshed in Yukon even when the ID is empty.
            if (ProvSymbol.Equals("YT"))
            {
                string firstNationId = GetString(userInfo, "FirstNationId");
                if (firstNationId.Length > 0)
                {
                    switch (firstNationId)
                    {
                        case "11001":
                        case "11002":
                        case "11003":
                        case "11004":
                        case "11006":
                        case "11007":
                        case "11009":
                        case "11010":
                        case "11011":
                        case "11012":
                        case "11013":
                            if (!colName.Equals("Tlicho"))
                            userInfo.Tlicho = "Yes";
                            break;
                        default:
                            userInfo.FirstNationId = "";
                            engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.InvalidFirstNatID);
                            break;
                    }
                }

                engMgr.RefreshTable("P428");
            }

            userInfo.NameInit = userInfo.FirstName + " " + GetString(userInfo, "Initial");

            if (userInfo.IsStreetNoNull()) userInfo.StreetNo = "";
            if (userInfo.IsStreetNameNull()) userInfo.StreetName = "";

            // The street line is apartment, dash, street number, space, street name. For example,
            // "4", "12" and "Main St" give "4-12 Main St", stored in StreetNo. A care-of prefix
            // goes into StName only, and city and province are appended for FullAddress.
            address = "";
            {
                if (!userInfo.IsAptNumbNull() && userInfo.AptNumb.Length > 0)
                {
                    address += userInfo.AptNumb + "-";
                }
                if (!userInfo.IsStreetNumbNull() && userInfo.StreetNumb.Length > 0)
                {
                    address += userInfo.StreetNumb + " ";
                }
                address += userInfo.StreetName;

                userInfo.StreetNo = address;

                if (!userInfo.IsCareOfNull() && userInfo.CareOf.Length != 0)
                {
                    address = "C/O " + userInfo.CareOf + " " + address;
                }
                userInfo.StName = address.Trim();

                if (!userInfo.IsCityNull() && userInfo.City.Length != 0)
                {
                    address += " " + userInfo.City;
                }
                if (!userInfo.IsProvTerrNull() && userInfo.ProvTerr.Length != 0)
                {
                    address += " " + userInfo.ProvTerr;
                }
                userInfo.FullAddress = address;

                // For Quebec, StCpRR joins the street name, a PO box and a rural route with ", ".
                // The box gets a "CP " or "PO Box " prefix by form language unless it already
                // contains BOX, CP or C. in any case; for example, "Main St, PO Box 12".
                if (ProvSymbol.Equals("QC"))
                {
                    string addrStrNameCPRR = userInfo.StreetName;
                    if (!userInfo.IsPoBoxNull() && userInfo.PoBox.Length != 0)
                    {
                        string poBox = MakeValidAddress(userInfo.PoBox);
                        if (!poBox.ToUpper().Contains("BOX")
                            && !poBox.ToUpper().Contains("CP")
                            && !poBox.ToUpper().Contains("C.")
                            )
                        {
                            if(TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH)
                            {
                                poBox = "CP " + poBox;
                            }
                            else
                            {
                                poBox = "PO Box " + poBox;
                            }
                        }
                        addrStrNameCPRR += ", " + poBox;
                    }
                    if (!userInfo.IsRRNull() && userInfo.RR.Length != 0)
                    {
                        string sep = ", ";
                        if (addrStrNameCPRR.Length == 0) sep = "";
                        addrStrNameCPRR += sep + userInfo.RR;
                    }
                    engMgr.SetData("TP_D", "StCpRR", addrStrNameCPRR);
                }
            }

            if (engMgr.IsLinkedReturns && spouseEngMgr != null && spouseEngMgr.DataCache != null)
            {
                // When both linked returns choose GstYes, the spouse is switched to GstNo.
                if (!userInfo.IsGSTCreditNull() && userInfo.GSTCredit.Equals("GstYes") && spouseEngMgr.GetString(spouseEngMgr.DataCache.UserInfo, "GSTCredit").Equals("GstYes"))
                {
                    spouseEngMgr.SetData("UserInfo", "GSTCredit", "GstNo");
                }
                // When both Line117 and SpouceUCCB are nonzero, Line117 is cleared with
                // notification forced on so that its dependants recalculate. The earlier
                // notification setting is then restored and an error is reported.
                if (Nzero(userIncome.Line117) && Nzero(userInfo.SpouceUCCB))
                {
                    
                    bool enabled = engMgr.EnableInMemDbNotification;
                    engMgr.EnableInMemDbNotification = true;

                    if (!DblEqual(userIncome.Line117 , 0))
                        userIncome.Line117 = 0;
                    
                    engMgr.EnableInMemDbNotification = enabled;
                    engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.UCCBError);
                }
                // The spouse's Line117 always receives this return's SpouceUCCB, including after
                // the clearing above.
                spouseEngMgr.SetData(spouseEngMgr.DataCache.UserIncome, "Line117", userInfo.SpouceUCCB);
            }

            // Changes to the spouse income fields or to the entry or departure date rerun
            // ProcessIncome.
            if (colName.Equals(engMgr.DataCache.UserInfo.SpouceNetIncomeColumn.ColumnName) ||
                colName.Equals(engMgr.DataCache.UserInfo.SpouceUCCBColumn.ColumnName) ||
                colName.Equals(engMgr.DataCache.UserInfo.SpouceUCCRColumn.ColumnName) ||
                colName.Equals(engMgr.DataCache.UserInfo.SpouceRDSPIColumn.ColumnName) ||
                colName.Equals(engMgr.DataCache.UserInfo.SpouceRDSPRColumn.ColumnName) ||
                colName.Equals("DepartureDate") || colName.Equals("EntryDate"))
            {
                ProcessIncome();
            }

            // A citizen answer other than CitYes clears ElectionsCanada; a null answer leaves it
            // unchanged.
            if (!userInfo.IsCitizenNull() && !userInfo.Citizen.Equals("CitYes"))
            {
                userInfo.ElectionsCanada = "";
            }

            // RC71 is recomputed only when ProductVersion is nonzero.
            if ((int)TaxApplication.ProductVersion != 0) ProcessRC71();

            if (!IsMaried)
            {
                if (Nzero(userInfo.SpouceUCCB) || Nzero(userInfo.SpouceUCCR))
                {
                    userInfo.SpouceUCCB = 0;
                    userInfo.SpouceUCCR = 0;
                }
            }

            // Only a 10-character number is split, with the home phone tried first. For example,
            // "1234567890" gives "123", "456" and "7890".
            if (!userInfo.IsPhoneHomeNull() && (userInfo.PhoneHome.Length == 10))
            {
                userTaxResult.AreaCode = userInfo.PhoneHome.Substring(0, 3);
                userTaxResult.Phone1 = userInfo.PhoneHome.Substring(3, 3);
                userTaxResult.Phone2 = userInfo.PhoneHome.Substring(6, 4);
            }else if (!userInfo.IsPhoneWorkNull() && (userInfo.PhoneWork.Length == 10))
            {
                userTaxResult.AreaCode = userInfo.PhoneWork.Substring(0, 3);
                userTaxResult.Phone1 = userInfo.PhoneWork.Substring(3, 3);
                userTaxResult.Phone2 = userInfo.PhoneWork.Substring(6, 4);
            }

            // A GSTCredit change reruns ProcessIncome after all the fields above have been
            // updated.
            if(colName.Equals("GSTCredit"))
                ProcessIncome();
        }
    }
}
