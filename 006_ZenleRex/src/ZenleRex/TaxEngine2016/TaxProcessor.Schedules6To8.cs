/*
 * Fills the schedule rows of the in-memory tax data set for the current rowId and pushes their
 * results into shared return lines. ProcessSchedule6 first settles its Yes, No and "###" flags
 * from bankruptcy, death date, entry and departure dates, marital status and dependant ages. It
 * then sums income lines, picks constants by ProvSymbol and writes userTaxResult.Line453.
 * ProcessSchedule7 caps deduction amounts against available room and limits, and sets
 * userNetIncome.Line208 and two userIncome lines. ProcessQCSchedule8 derives contribution amounts
 * from T4 totals and other schedules into Line308, Line310, Line222 and Line448, while ClearFS8
 * and ClearRC381 zero rows once a trigger field is positive. The methods share the
 * engMgr.DataCache rows chosen by rowId, so results depend on what earlier passes left there.
 */
using System;
using System.Text;
using System.Data;

namespace ZenleRex.TaxEngine
{
    public abstract partial class TaxProcessor : T5013ProcessorBase
    {
        #region ProcessSchedule6

        /// <summary>
        /// Works in two phases: flag resolution first, then the arithmetic. The isChkedL382,
        /// isChkedL381 and isChkedL394 locals are captured after the flags are settled, and every
        /// provincial branch and total below reads them.
        /// </summary>
        private void ProcessSchedule6(TaxDataRep.FS6Row row)
        {
            // Default threshold for the final test on L15; each province case below replaces it
            // with its own value.
            double bcLowerInc = 35429;
            double s6Line5Amount = S6Line5Amount;
            // The flag starts false for a bankrupt filer and is then cleared further by the
            // death-date and entry/departure checks.
            bool isChkedFlg = !engMgr.IsBankrupt;

            if (engMgr.IsDeceased)
            {
                string dtOfDeath = engMgr.GetString(engMgr.DataCache.UserInfo, "DateOfDeath");
                // Month comes from characters 4–5 and day from characters 6–7, so DateOfDeath must
                // hold at least 8 digits or Substring throws.
                int dodMonth = Convert.ToInt32(dtOfDeath.Substring(4, 2));
                int dodDay = Convert.ToInt32(dtOfDeath.Substring(6, 2));

                // A death on or before month 6, day 30 of TAX_YEAR clears the flag; a later death
                // leaves it to the entry/departure test.
                if (new DateTime(TaxEngineManager.TAX_YEAR, dodMonth, dodDay) <= new DateTime(TaxEngineManager.TAX_YEAR, 6, 30))
                    isChkedFlg = false;
            }

            if (isChkedFlg)
            {
                string entryDate = "";
                string departureDate = "";

                if (!userInfo.IsEntryDateNull())
                    entryDate = GetString(userInfo, "EntryDate");

                if (!userInfo.IsDepartureDateNull())
                    departureDate = GetString(userInfo, "DepartureDate");

                // Only a filer with neither an entry date nor a departure date keeps the flag.
                // Missing dates are read as empty strings, so null rows count as absent.
                isChkedFlg = entryDate.Length == 0 && departureDate.Length == 0;
            }

            if (!isChkedFlg)
            {
                // When the flag is false, all four answers are forced to the "###" marker, which
                // IsChecked is relied on to treat as unchecked in the tests further down.
                row.L382 = "###";
                row.L381 = "###";
                row.L391 = "###";
                row.L392 = "###";
            }

            int age = GetInt(engMgr.DataCache.UserSchedule11, "Line6_1");

            // L392 is set to "Yes" only when it is blank or holds a "#" marker and Nzero reports
            // userFederalTax.Line316, so an explicit user answer is never overwritten here.
            if ((row.IsL392Null() || row.L392.Length == 0 || row.L392.StartsWith("#")) && Nzero(userFederalTax.Line316))
            {
                row.L392 = "Yes";
            }

            // hasCandidate is never true while the engine is loading, so the clearing rule below
            // can fire on it only during a live recalculation.
            bool hasCandidate = ((age > 3) && !IsChecked(row, "L392") && !engMgr.Loading);

            // Under any of these conditions, each of the four answers is reset to "###" unless it
            // is null or an explicit "No", so a user's "No" survives.
            if (((UserAge() < 19 && !IsMaried && !HasChildrens)) ||
                (hasCandidate && !IsChecked(row, "L381")) || IsChecked(Netfile, "TPIncar"))
            {
                if (!row.IsL382Null() && !row.L382.Equals("No"))
                    row.L382 = "###";
                if (!row.IsL381Null() && !row.L381.Equals("No"))
                    row.L381 = "###";
                if (!row.IsL391Null() && !row.L391.Equals("No"))
                    row.L391 = "###";
                if (!row.IsL392Null() && !row.L392.Equals("No"))
                    row.L392 = "###";
            }

            // The else branch also runs for a married filer whose L382 is already "No". That
            // resets L394 to "###" even though L382 is kept.
            if (IsMaried && (row.IsL382Null() || !row.L382.Equals("No")))
            {
                if (GetString(Netfile, "L5527_1").Equals("Yes"))
                    row.L382 = "No";

                // Marital status codes other than "1" and "2", combined with L5522_1 checked and
                // L5522_3 unchecked, force both L382 and L394 to "No".
                if (!userInfo.MaritalStatus.Equals("1") && !userInfo.MaritalStatus.Equals("2") &&
                    IsChecked(Netfile, "L5522_1") && !IsChecked(Netfile, "L5522_3"))
                {
                    row.L382 = "No";
                    row.L394 = "No";
                }
            }
            else
            {
                if (!row.IsL382Null() && row.L382.Equals("Yes"))
                    row.L382 = "###";
                row.L394 = "###";
            }

            // Captured after all the L382 adjustments above, so later steps see the settled value
            // rather than the stored input.
            bool isChkedL382 = IsChecked(row, "L382");

            // Skipped when L381 is an explicit "No". Otherwise L381 becomes "Yes" if a dependant
            // born in a year giving an age under 19 is found, and a stale "Yes" is cleared
            // otherwise.
            if (row.IsL381Null() || !row.L381.Equals("No"))
            {
                // Starts at 99 so that with no dependant rows the under-19 test fails. Age is
                // TAX_YEAR minus the 4-digit birth year, for example 2000 born in a TAX_YEAR of
                // 2016 gives 16.
                int nSDependantAge = 99;
                try
                {
                    foreach (DataRow r in engMgr.DataCache.Dependant.Rows)
                    {
                        TaxDataRep.DependantRow dr = r as TaxDataRep.DependantRow;
                        // Only birth dates of exactly 8 characters are parsed. The loop stops at
                        // the first dependant under 19 so that age survives to the test below.
                        if ((r != null) && !dr.IsdobNull() &&
                            (dr.dob.Length == 8) && int.TryParse(dr.dob.Substring(0, 4), out nSDependantAge)
                            )
                        {
                            nSDependantAge = TaxEngineManager.TAX_YEAR - nSDependantAge;
                            if (nSDependantAge < 19)
                                break;
                        }
                    }
                }
                catch (Exception)
                {
                }

                if (nSDependantAge < 19)
                {
                    row.L381 = "Yes";
                }
                else if (!row.IsL381Null() && row.L381.Equals("Yes"))
                {
                    row.L381 = "###";
                }
            }

            bool isChkedL381 = IsChecked(row, "L381");
            // This is a derived local, independent of the row's L394 text. It is true only when
            // neither L382 nor L381 is checked, and it picks between the paired thresholds further
            // down.
            bool isChkedL394 = (isChkedL382 == false) && (isChkedL381 == false);

            row.L1_3 = userIncome.Line101 + userIncome.Line104;

            // The cast with as yields null for a row of another type, and then the next line
            // throws.
            TaxDataRep.UserT1Line130Row drUT = engMgr.DataCache.UserT1Line130.Rows[rowId] as TaxDataRep.UserT1Line130Row;
            row.L383 = drUT.L105_T;

            row.L1_5 = s6Line5Amount;

            // S3Line124Offset is taken off Line236 before it enters the filer's side of the income
            // sums.
            row.L1_9 = Sub(userNetIncome.Line236, S3Line124Offset);

            row.L1_11 = userNetIncome.Line213 + userNetIncome.Line232_9;

            //  Get Adiusted Income
            row.L1_13 = userIncome.Line117 + userIncome.Line125;

            if (isChkedL382)
            {
                if (engMgr.IsLinkedReturns)
                {
                    // With linked returns the spouse-side fields come from the spouse's own
                    // return. Otherwise only L2_9, L2_11 and L2_13 are set here, and L2_3, L384,
                    // L2_5, L386 and L389 keep whatever the row already holds.
                    InitS6SpFieldsFromSpRet(row);
                }
                else
                {
                    row.L2_9 = Sub(userInfo.SpouceNetIncome, Netfile.L5230);
                    row.L2_11 = userInfo.SpouceUCCR + userInfo.SpouceRDSPR;
                    row.L2_13 = userInfo.SpouceUCCB + userInfo.SpouceRDSPI;
                }
            }
            else
            {
                // Without L382 checked, every spouse-side input is zeroed so the totals below
                // carry only the filer's amounts.
                row.L2_3 = 0;
                row.L384 = 0;
                row.L2_5 = 0;
                row.L386 = 0;
                row.L2_9 = 0;
                row.L389 = 0;
                row.L2_11 = 0;
                row.L2_13 = 0;
            }

            // L385 and L388 are not assigned in this method, so they enter these sums as they
            // already stand in the row. Example: L1_3 1000, L383 200, L1_5 300, L385 0 give L1_7
            // 1500.
            row.L1_7 = row.L1_3 + row.L383 + row.L1_5 + row.L385;
            row.L387 = row.L2_3 + row.L384 + row.L2_5 + row.L386;
            row.L8 = row.L1_7 + row.L387;
            row.L1_12 = row.L1_9 + row.L388 + row.L1_11;
            row.L1_14 = Sub(row.L1_12, row.L1_13);
            row.L2_12 = row.L2_9 + row.L389 + row.L2_11;
            row.L390 = Sub(row.L2_12, row.L2_13);

            row.L15 = row.L1_14 + row.L390;

            // These two assignments and the constants below are the defaults. A ProvSymbol
            // matching no case keeps them.
            row.L17 = 3000.00;
            row.L30 = 1150.00;

            double so19Line1 = 25;
            double so19Line2 = 25;
            double so21Line2 = 15;
            double so21Line4 = 15;
            double s06Line32 = 0.25;
            double s06Line22 = 1028.00;
            double s06Line21 = 1868.00;
            double s06Line24 = 11675.00;
            double s06Line27 = 16122.00;
            double s06Line20 = 18531.00;
            double s06Line25 = 28575.00;
            double s06Line38 = 7.50;
            double s06Line26 = 15.00;
            double s06Line34 = 514.00;

            // Every case sets each so19 pair and each so21 pair to equal values, as the defaults
            // do. So the L38_1 choice below only changes which of s06Line38 and s06Line26 lands in
            // L38.
            switch (ProvSymbol)
            {
                case "BC":
                    bcLowerInc = 35912;
                    row.L17 = 4750.00;
                    row.L30 = 2295.00;

                    so19Line2 = so19Line1 = 20.40;
                    s06Line22 = 1242.00;
                    s06Line21 = 1972.00;
                    s06Line24 = 12786.00;
                    s06Line27 = 17234.00;
                    so21Line4 = so21Line2 = 16.50;
                    s06Line32 = 0.21;
                    s06Line34 = 573.00;
                    s06Line20 = 20308.00;
                    s06Line25 = 29170.00;
                    s06Line38 = 8.50;
                    s06Line26 = 17.00;
                    break;

                case "AB":
                    bcLowerInc = 34762;
                    row.L17 = 2760.00;
                    row.L30 = 910.00;

                    so19Line2 = so19Line1 = 20.00;
                    s06Line22 = 1123.00;
                    s06Line21 = 1684.00;
                    s06Line24 = 12230.00;
                    s06Line27 = 16678.00;
                    so21Line4 = so21Line2 = 15.00;
                    s06Line32 = 0.25;
                    s06Line34 = 514.00;
                    s06Line20 = 19717.00;
                    s06Line25 = 27908.00;
                    s06Line38 = 7.50;
                    s06Line26 = 15.00;
                    break;

                case "NU":
                    bcLowerInc = 48768;
                    row.L17 = 6000.00;
                    row.L30 = 4800.00;
                    // For this province the percentage rates double when either L382 or L381 is
                    // checked, for example 10.20 versus 5.10.
                    if (isChkedL382 || isChkedL381)
                    {
                        so19Line2 = so19Line1 = 10.20;
                        so21Line4 = so21Line2 = 8.20;
                    }
                    else
                    {
                        so19Line1 = so19Line2 = 5.10;
                        so21Line4 = so21Line2 = 4.10;
                    }
                    s06Line22 = 659.00;
                    s06Line21 = 1319.00;
                    s06Line24 = 22237.00;
                    s06Line27 = 28352.00;
                    s06Line32 = 0.25;
                    s06Line34 = 322.00;
                    s06Line20 = 38359.00;
                    s06Line25 = 44474.00;
                    s06Line38 = 7.50;
                    s06Line26 = 15.00;
                    break;

                case "QC":
                    // Tax amounts and rates are different!
                    bcLowerInc = 29019.39;
                    s06Line32 = 0.20;
                    s06Line24 = 12067.39;
                    s06Line27 = 12067.39;

                    if (isChkedL382 && isChkedL381)
                    {
                        row.L17 = 3600.00;

                        so19Line2 = so19Line1 = 8.00;
                        s06Line21 = s06Line22 = 1007.20;

                        s06Line24 = 18682.79;
                        s06Line27 = 18682.79;
                        s06Line20 = 23718.79;
                        s06Line25 = 23718.79;
                    }
                    else if (isChkedL382)
                    {
                        row.L17 = 3600.00;

                        so19Line2 = so19Line1 = 20.50;
                        s06Line21 = s06Line22 = 2580.95;

                        s06Line24 = 18529.30;
                        s06Line27 = 18529.30;
                        s06Line20 = 31434.05;
                        s06Line25 = 31434.05;
                    }
                    else if (isChkedL381)
                    {
                        row.L17 = 2400.00;

                        so19Line2 = so19Line1 = 12.00;
                        s06Line21 = s06Line22 = 967.68;

                        s06Line24 = 12135.63;
                        s06Line27 = 12135.63;
                        s06Line20 = 16974.03;
                        s06Line25 = 16974.03;
                    }
                    else // not any of the dependants, mainly for provincial rate of any possible condition
                    {
                        row.L17 = 2400.00;

                        so19Line2 = so19Line1 = 20.50;
                        s06Line21 = s06Line22 = 1653.12;

                        s06Line24 = 12067.39;
                        s06Line27 = 12067.39;
                        // The rate is raised only in this branch. row.L32 below then records
                        // whichever s06Line32 this case ended with.
                        s06Line32 = 0.40;
                        s06Line20 = 20332.99;
                        s06Line25 = 20332.99;
                    }

                    row.L30 = 1200.00;
                    row.L32 = s06Line32;
                    so21Line4 = so21Line2 = 20;
                    s06Line34 = 530.06;
                    s06Line38 = 10.0;
                    s06Line26 = 20.00;
                    break;
            }
            // L19 and L26 are percentages and are divided by 100 when used. L38 receives either
            // s06Line38 or s06Line26.
            if (IsChecked(row, "L38_1"))
            {
                row.L19 = so19Line1;
                row.L26 = so21Line2;
                row.L38 = s06Line38;
            }
            else
            {
                row.L19 = so19Line2;
                row.L26 = so21Line4;
                row.L38 = s06Line26;
            }

            //  Get Basic Tax & Other Federal Credits
            if (IsChecked(row, "L391"))
            {
                // L20 applies the percentage in L19 to L18, the part of L8 beyond L17. Example:
                // L18 of 7000 at a rate of 25 gives 25 / 100 as the multiplier.
                row.L16 = row.L8;
                row.L18 = Sub(row.L16, row.L17);
                row.L20 = DolMultiply(row.L18, row.L19 / 100);

                if (isChkedL394)
                {
                    row.L21 = s06Line22;
                    row.L24 = s06Line24;
                }
                else
                {
                    row.L21 = s06Line21;
                    row.L24 = s06Line27;
                }

                row.L22 = row.L20;
                // L22 is the smaller of L20 and L21. Example: L20 1750 against L21 1028 leaves L22
                // at 1028.
                if (row.L22 > row.L21) row.L22 = row.L21;

                row.L23 = row.L15;
                row.L25 = Sub(row.L23, row.L24);
                row.L27 = DolMultiply(row.L25, row.L26 / 100);
                // L28 is the L22 amount less the income-based reduction L27, and it feeds
                // userTaxResult.Line453 through one of the two branches below.
                row.L28 = Sub(row.L22, row.L27);
            }
            else
            {
                row.L16 = 0.0;
                row.L18 = 0.0;
                row.L20 = 0.0;
                row.L21 = 0.0;
                row.L24 = 0.0;
                row.L22 = 0.0;
                row.L23 = 0.0;
                row.L25 = 0.0;
                row.L27 = 0.0;
                row.L28 = 0.0;
            }
            //  Get Net Provincial Tax 
            if (IsChecked(row, "L392"))
            {
                // This part starts from L1_7, the first-column income total, not from the combined
                // L8 used above.
                row.L29 = row.L1_7;
                row.L31 = Sub(row.L29, row.L30);
                row.L33 = DolMultiply(row.L31, s06Line32);
                row.L34 = s06Line34;
                // L34 is the smaller of the constant s06Line34 and the computed L33.
                if (row.L34 > row.L33) row.L34 = row.L33;
                row.L35 = row.L15;
                if (isChkedL394)
                {
                    row.L36 = s06Line20;
                }
                else
                {
                    row.L36 = s06Line25;
                }
                row.L37 = Sub(row.L35, row.L36);
                row.L39 = DolMultiply(row.L37, row.L38 / 100);
                row.L40 = Sub(row.L34, row.L39);
                // L41 copies L28, so L42 is the sum of both parts and becomes Line453.
                row.L41 = row.L28;
                row.L42 = row.L40 + row.L41;

                userTaxResult.Line453 = row.L42;
            }
            else
            {
                row.L29 = 0;
                row.L31 = 0;
                row.L33 = 0;
                row.L34 = 0;
                row.L35 = 0;
                row.L36 = 0;
                row.L37 = 0;
                row.L39 = 0;
                row.L40 = 0;
                row.L41 = 0;
                row.L42 = 0;

                // When L392 is unchecked, Line453 carries only the L28 result, which is itself 0
                // when L391 is also unchecked.
                userTaxResult.Line453 = row.L28;
            }

            // Netfile.L5532 is only ever cleared here, never set. Combined line-15 income above
            // the province's threshold zeroes it.
            if (row.L15 > bcLowerInc)
                Netfile.L5532 = 0;
        }

        #endregion ProcessSchedule6

        #region ProcessSchedule7

        /// <summary>
        /// Uses the row at rowId and returns early when it is not a UserSchedule7Row. Outputs go to
        /// userNetIncome.Line208 and userIncome.Line129_2 and Line129_3.
        /// </summary>
        private void ProcessSchedule7()
        {
            TaxDataRep.UserSchedule7Row row = engMgr.DataCache.UserSchedule7.Rows[rowId] as TaxDataRep.UserSchedule7Row;

            if (row == null)
                return;

            double Temp = 0;

            // Line2 and Line3 are loaded from the detail tables only for a filer aged 71 or under,
            // a married filer with a spouse aged 71 or under, or when Line11 is nonzero; otherwise
            // both are zero.
            if ((UserAge() <= 71 || (IsMaried && SpouseAge() <= 71) || Nzero(row.Line11)))
            {
                row.Line2 = GetDetailedAmount(engMgr.DataCache.RRSP1Details);
                row.Line3 = GetDetailedAmount(engMgr.DataCache.RRSP2Details);
            }
            else
            {
                row.Line2 = 0;
                row.Line3 = 0;
            }

            double LifelongLearningPlan = 0;

            // Each of Line3_1 and Line3_2 is capped at 2500 before summing. Example: 3000 and 1000
            // give 2500 + 1000 = 3500.
            if (row.Line3_1 > 2500.0)
            {
                LifelongLearningPlan += 2500.0;
            }
            else
            {
                LifelongLearningPlan += row.Line3_1;
            }

            if (row.Line3_2 > 2500.0)
            {
                LifelongLearningPlan += 2500.0;
            }
            else
            {
                LifelongLearningPlan += row.Line3_2;
            }

            row.Line4 = row.Line2 + row.Line3 + LifelongLearningPlan;
            row.Line5_1 = row.Line1 + row.Line4;
            // Line5 excludes the LifelongLearningPlan amount, which is added back only after the
            // Line13 cap further down.
            row.Line5 = row.Line1 + row.Line2 + row.Line3;

            // Line6 is capped at Line5. Line7 is then cut so that Line6 + Line7 cannot exceed
            // Line5.
            if (row.Line6 > row.Line5)
                row.Line6 = row.Line5;

            row.Line8 = row.Line6 + row.Line7;

            if (row.Line8 > row.Line5)
            {
                row.Line7 = Sub(row.Line5, row.Line6);
                row.Line8 = row.Line6 + row.Line7;
            }
            userIncome.Line129_2 = Sub(row.HBPmin, row.Line6);
            userIncome.Line129_3 = Sub(row.LLPmin, row.Line7);
            // Line9 is the remainder of Line5 after Line8, floored at 0. Example: Line5 5000 and
            // Line8 1500 give 3500.
            Temp = row.Line5 - row.Line8;
            row.Line9 = (Temp > 0) ? Temp : 0;
            row.LimitT = Sub(row.Limit, userNetIncome.Line205);

            // Outside loading, Line10 is capped at Line9, and when Line11 is zero it is further
            // capped at LimitT, the limit less Line205.
            if (row.Line10 > row.Line9 && !engMgr.Loading)
            {
                row.Line10 = row.Line9;

                if (Zero(row.Line11) && row.Line10 > row.LimitT)
                {
                    row.Line10 = row.LimitT;
                }
            }

            row.Line12 = row.Line10 + row.Line11;
            // Line13 is the smaller of Line12 and Line9.
            row.Line13 = (row.Line12 < row.Line9) ? row.Line12 : row.Line9;

            // When Line11 exceeds the allowed Line13, Line11 is zeroed with
            // EnableInMemDbNotification forced on, and the prior setting is restored afterwards.
            // The totals are then recomputed and an error is reported.
            if (row.Line11 > row.Line13)
            {
                bool bflag = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                row.Line11 = 0;
                engMgr.EnableInMemDbNotification = bflag;
                row.Line12 = row.Line10 + row.Line11;
                row.Line13 = (row.Line12 < row.Line9) ? row.Line12 : row.Line9;
                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.S7Line240);
            }

            // The LifelongLearningPlan amount is added after capping, so it is never limited by
            // Line9.
            row.Line13 += LifelongLearningPlan;

            userNetIncome.Line208 = row.Line13;
            // Subtracting LifelongLearningPlan again undoes the addition above. Example: Line9
            // 3500, Line13 3000 before the 500 addition, gives Line14 500, floored at 0.
            row.Line14 = row.Line9 - (row.Line13 - LifelongLearningPlan);

            if (row.Line14 < 0)
                row.Line14 = 0;

            row.Line15 = GetMultiValue(engMgr.DataCache.UserT4RSP, "Line27");
            row.Line17 = GetMultiValue(engMgr.DataCache.UserT4RSP, "Line25");
        }

        #endregion ProcessSchedule7

        #region ProcessSchedule8

        /// <summary>
        /// Writes Line2 contribution figures first and sets Line448. It then takes either the Line3
        /// path, when Line2_2 is zero, and returns, or the Line4 path. Both paths end by setting
        /// userNetIncome.Line222 and userFederalTax.Line310.
        /// </summary>
        protected void ProcessQCSchedule8(bool hasSelfEmployment)
        {
            TaxDataRep.FS8QRow row8Q = engMgr.DataCache.FS8Q.Rows[rowId] as TaxDataRep.FS8QRow;

            // Line2_3 is the smaller of Line2_1 and Line2_2.
            row8Q.Line2_3 = row8Q.Line2_1;

            if (row8Q.Line2_3 > row8Q.Line2_2)
                row8Q.Line2_3 = row8Q.Line2_2;

            // The maximum is scaled by LineA / 12, and the same scaling is used for L371 and both
            // later maximums.
            row8Q.Line2_4 = DolMultiply(T2204MaxLine2, (row8Q.LineA / 12));
            row8Q.Line2_5 = Sub(row8Q.Line2_3, row8Q.Line2_4);

            // The T4 Line17 total is stored both in Netfile.L5033 and in Line2_6.
            Netfile.L5033 = row8Q.Line2_6 = engMgr.GetMultiValue(engMgr.DataCache.T4, "Line17");
            row8Q.Line2_7 = DolMultiply(row8Q.Line2_5, CPPQCContriPer);
            row8Q.Line2_8 = Sub(row8Q.Line2_6, row8Q.Line2_7);

            userFederalTax.Line308 = row8Q.Line2_6;
            // With self-employment, Line308 keeps the full T4 amount here. The Line4 path may
            // reduce it later.
            if (userFederalTax.Line308 > row8Q.Line2_7 && !hasSelfEmployment)
                userFederalTax.Line308 = row8Q.Line2_7;

            // L373 is tested here before it is refreshed from LE35 further down, so this test sees
            // the value already in the row.
            if (!engMgr.IsBankrupt && !hasSelfEmployment && Zero(row8Q.L373))
                userTaxResult.Line448 = row8Q.Line2_8;
            else
                userTaxResult.Line448 = 0;

            // Results below 0.02 are zeroed, and the value is then mirrored into TP_D Line452.
            if (userTaxResult.Line448 < 0.02)
                userTaxResult.Line448 = 0;

            SetValue("TP_D", "Line452", userTaxResult.Line448);

            double Temp = GetMultiValue(engMgr.DataCache.T4, "Line81");
            // L371 is the TP_L Line27 amount less the T4 Line81 total, scaled by LineA / 12 and
            // floored at 0.
            row8Q.L371 = DolMultiply(GetValue("TP_L", "Line27") - Temp, (row8Q.LineA / 12));

            if (row8Q.L371 < 0)
                row8Q.L371 = 0;

            row8Q.L373 = GetValue("LE35", "Line22_1");

            Netfile.L371 = row8Q.L371;
            Netfile.L373 = row8Q.L373;

            // A zero Line2_2 takes the Line3 path, which caps L371 + L373 at the scaled
            // T2204MaxLine1, takes half of Line3_7, and returns before Part 4.
            if (Zero(row8Q.Line2_2))
            {
                row8Q.Line3_3 = row8Q.L371 + row8Q.L373;

                double maxline1 = DolMultiply(T2204MaxLine1, (row8Q.LineA / 12));

                if (row8Q.Line3_3 > maxline1)
                    row8Q.Line3_3 = maxline1;

                row8Q.Line3_4 = DolMultiply(T2204MaxLine2, (row8Q.LineA / 12));
                row8Q.Line3_5 = Sub(row8Q.Line3_3, row8Q.Line3_4);
                row8Q.Line3_7 = DolMultiply(row8Q.Line3_5, CPPContribOnSelf);
                row8Q.Line3_8 = DolMultiply(row8Q.Line3_7, 0.5);
                userNetIncome.Line222 = row8Q.Line3_8;
                userFederalTax.Line310 = row8Q.Line3_8;
                return;
            }

            row8Q.Line4_3 = row8Q.L371 + row8Q.L373;
            row8Q.Line4_4 = row8Q.Line2_6;
            row8Q.Line4_7 = Sub(row8Q.Line2_6, row8Q.Line2_7);
            row8Q.Line4_8 = Sub(row8Q.Line4_4, row8Q.Line4_7);
            // Line4_9 and Line4_13 both receive the same CPPQCMultiplier result.
            row8Q.Line4_13 = row8Q.Line4_9 = DolMultiply(row8Q.Line4_8, CPPQCMultiplier);
            row8Q.Line4_12 = Sub(row8Q.Line2_1, row8Q.Line2_4);
            row8Q.Line4_14 = Sub(row8Q.Line4_12, row8Q.Line4_13);
            row8Q.Line4_15 = row8Q.Line4_3;

            // Line4_15 is the smaller of Line4_3 and Line4_14.
            if (row8Q.Line4_15 > row8Q.Line4_14)
                row8Q.Line4_15 = row8Q.Line4_14;

            row8Q.Line4_16 = Sub(row8Q.Line2_4, row8Q.Line2_2);
            row8Q.Line4_17 = Sub(row8Q.Line4_3, row8Q.Line4_12);
            row8Q.Line4_18 = Sub(row8Q.Line4_16, row8Q.Line4_17);
            row8Q.Line4_19 = Sub(row8Q.Line4_15, row8Q.Line4_18);
            row8Q.Line4_20 = DolMultiply(row8Q.Line4_19, CPPContribOnSelf);
            // Line4_21 doubles Line2_8, and Line4_22 is Line4_20 reduced by it.
            row8Q.Line4_21 = DolMultiply(row8Q.Line2_8, 2);
            row8Q.Line4_22 = Sub(row8Q.Line4_20, row8Q.Line4_21);

            // For a self-employed filer who is not bankrupt, TP_D Line452 is overwritten with half
            // of Line4_21 less Line4_20. Line308 is reduced by the same amount.
            if (!engMgr.IsBankrupt && hasSelfEmployment)
            {
                double tmp = DolMultiply(Sub(row8Q.Line4_21, row8Q.Line4_20), 0.5);
                SetValue("TP_D", "Line452", tmp);
                userFederalTax.Line308 = Sub(userFederalTax.Line308, tmp);
            }

            // Half of Line4_22 becomes both Line222 and Line310, replacing anything set earlier in
            // this call.
            row8Q.Line4_23 = DolMultiply(row8Q.Line4_22, 0.5);
            userNetIncome.Line222 = row8Q.Line4_23;
            userFederalTax.Line310 = row8Q.Line4_23;
        }

        /// <summary>
        /// Sums six userIncome lines and subtracts the T4 Line81 total with plain arithmetic, so
        /// the result can be negative.
        /// </summary>
        private double SelfEmplInc
        {
            get
            {
                double value = GetMultiValue(engMgr.DataCache.T4, "Line81");

                return userIncome.Line122 + userIncome.Line135 + userIncome.Line137 +
                    userIncome.Line139 + userIncome.Line141 + userIncome.Line143 - value;
            }
        }

        #endregion

        public bool IsUsingRC381 { get { return _isUseRC381; } }

        /// <summary>
        /// Each row is handled on its own. When any of its trigger fields is positive, every column
        /// except SIN is set to 0; otherwise the row is left as is.
        /// </summary>
        private void ClearFS8()
        {
            TaxDataRep.FS8Row fs8r = engMgr.DataCache.FS8.Rows[rowId] as TaxDataRep.FS8Row;
            TaxDataRep.FS8QRow fs8Qr = engMgr.DataCache.FS8Q.Rows[rowId] as TaxDataRep.FS8QRow;

            // For FS8 the triggers are Line3_2, L373 and L399. For FS8Q below they are Line2_2,
            // L371 and L373.
            if (fs8r.Line3_2 > 0 || fs8r.L373 > 0 ||
                fs8r.L399 > 0)
            {
                foreach (DataColumn col in engMgr.DataCache.FS8.Columns)
                {
                    if (!col.ColumnName.Equals("SIN"))
                        fs8r[col] = 0;
                }
            }

            if (fs8Qr.Line2_2 > 0 || fs8Qr.L371 > 0 || fs8Qr.L373 > 0)
            {
                foreach (DataColumn col in engMgr.DataCache.FS8Q.Columns)
                {
                    if (!col.ColumnName.Equals("SIN"))
                        fs8Qr[col] = 0;
                }
            }
        }

        /// <summary>
        /// Returns without change when Line1_3, Line1_4, Line3_4 and Line4_3 are all zero or
        /// negative. Otherwise it zeroes every column except SIN.
        /// </summary>
        private void ClearRC381()
        {
            TaxDataRep.RC381Row rc38R = engMgr.DataCache.RC381.Rows[rowId] as TaxDataRep.RC381Row;

            if (rc38R.Line1_3 <= 0 && rc38R.Line1_4 <= 0 &&
                rc38R.Line3_4 <= 0 && rc38R.Line4_3 <= 0)
                return;

            foreach (DataColumn col in engMgr.DataCache.RC381.Columns)
            {
                if (!col.ColumnName.Equals("SIN"))
                    rc38R[col] = 0;
            }
        }
    }
}
