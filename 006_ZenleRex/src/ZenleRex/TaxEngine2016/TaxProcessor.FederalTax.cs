/*
 * Computes the federal tax portion of the return by writing results into data-cache rows for the
 * current rowId. ProcessTaxableIncome totals the deductions, sets Line260, calls
 * ProcessFederalTax, runs the schedules, then calls ProcessFederalTax a second time.
 * ProcessFederalTax reads Line260, applies the rate brackets, builds the non-refundable credit
 * total and hands off to ProcessNetFederalTax. ProcessTaxResult runs separately; it totals tax
 * payable against tax withheld and credits, and splits the difference into Line484 or Line485.
 * Several steps read the linked spouse's engine, and the Quebec flag switches which lines are
 * filled and which are zeroed.
 */
using System;
using System.Data;
using System.Linq;

namespace ZenleRex.TaxEngine
{
    public abstract partial class TaxProcessor : T5013ProcessorBase
    {
        #region Federal Processers

        /// <summary>
        /// Fills the federal tax row from taxable income, slip data and schedules, ending in
        /// ProcessNetFederalTax. If the cache row at rowId is not a UserFederalTaxRow, it returns
        /// before touching anything, NETFILE included.
        /// </summary>
        protected void ProcessFederalTax()
        {

            // This local row hides any field of the same name; the Line330_AO checks further down
            // read this.userFederalTax instead.
            TaxDataRep.UserFederalTaxRow userFederalTax = engMgr.DataCache.UserFederalTax.Rows[rowId] as TaxDataRep.UserFederalTaxRow;
            if (userFederalTax == null) return;
            ProcessNETFILE();

            //clear the 5 way fields
            for (int i = 2; i < 9; i++)
                for (int k = 1; k <= 5; k++)
                    if (i != 5) userFederalTax["Line" + i.ToString() + "_" + k.ToString()] = 0;

            // Line1 is the taxable income that picks the rate bracket below.
            userFederalTax.Line1 = userTaxableIncome.Line260;

            // Line3_2..Line3_5 are the lower bounds of brackets two to five, and Line7_2..Line7_5
            // are the fixed tax added for each. Line3_1 and Line7_1 stay at the zero the loop
            // above gave them, so bracket one starts at 0 and adds nothing.
            userFederalTax.Line3_2 = 45282;
            userFederalTax.Line3_3 = 90563;
            userFederalTax.Line3_4 = 140388;
            userFederalTax.Line3_5 = 200000;
            userFederalTax.Line7_2 = 6792;
            userFederalTax.Line7_3 = 16075;
            userFederalTax.Line7_4 = 29029;
            userFederalTax.Line7_5 = 46317;

            // Both factors start at 1, and at most one of them is changed. With bankruptcy,
            // MPersimFactor takes the bankruptcy proration and NewImmigrantFactor stays 1;
            // otherwise NewImmigrantFactor takes ProrateFactor. The later choice `!IsNewImmigrant
            // ? MPersimFactor : NewImmigrantFactor` therefore prorates a new immigrant only when
            // there is no bankruptcy.
            double NewImmigrantFactor = 1, MPersimFactor = 1;

            if (engMgr.IsBankrupt)
                MPersimFactor = ProrateBankRuptFactor; // Bankruptcy
            else
                NewImmigrantFactor = ProrateFactor;
            //-----SCHEDULE 5
            ProcessSchedule5();

            // ProcessSchedule5 runs first, before s1L300BaseAmnt is read and prorated into
            // Line300.
            userFederalTax.Line300 = (float)DolMultiply(s1L300BaseAmnt, !IsNewImmigrant ? MPersimFactor : NewImmigrantFactor);

            userFederalTax.Line301 = GetValue(engMgr.DataCache.UserFedWorkSheet, ("Line301_6"));

            userFederalTax.Line305 = GetValue(engMgr.DataCache.FS5, ("L305CL"));
            userFederalTax.Line306 = GetValue(engMgr.DataCache.FS5, ("L306T"));

            // Line16_17 is a scratch total reused three times in this method. This first value is
            // replaced before any use.
            double Line16_17 = GetMultiValue(engMgr.DataCache.T4, ("Line16"));
            Line16_17 += GetMultiValue(engMgr.DataCache.T4, ("Line17"));

            if (_IsQuebecReturn)
            {
                ProcessSchedule10();
                ProcessT2204(true);
            }
            else
            {
                ClearSchedule10();
                ProcessT2204(false);
            }

            // Adoption expenses are computed unless the Line313_1 override is checked and the
            // filer is married. On linked returns, only the spouse for whom MyIncMoreSpInc is true
            // keeps the amount; the other gets 0.
            bool Line313_1 = IsChecked(userFederalTax, "Line313_1") && IsMaried;
            if (Line313_1 == false)
            {
                userFederalTax.Line313 = GetAdoptionExpenses();
                if (engMgr.IsLinkedReturns && !(this.MyIncMoreSpInc))
                    userFederalTax.Line313 = 0;
            }

            ProcessT1032();

            userFederalTax.Line315 = GetValue(engMgr.DataCache.FS5, ("L315T"));

            userFederalTax.Line316 = GetValue(engMgr.DataCache.UserFedWorkSheet, ("Line316_6"));

            //#7 page 4  On 2016 Schedule 11       
            if (IsChecked(userFederalTax, "Line318_1") == false)
                userFederalTax.Line318 = GetMultiValue(engMgr.DataCache.UserFedWorkSheet, ("Line318_9"));

            // Only one of Line303 and Line305 survives. The larger is kept, and a tie keeps
            // Line305, because DblGtEq is tested first. For example, Line305 = 2000 and Line303 =
            // 1500 leaves Line303 = 0.
            EvaluateLine303();

            //line 303 and 305 is based on relative incomes so:
            if (DblGtEq(userFederalTax.Line305, userFederalTax.Line303))
                userFederalTax.Line303 = 0;
            else
                userFederalTax.Line305 = 0;

            if (engMgr.IsLinkedReturns)
            {
                // On linked returns, Line330_FS and Line330_PS mirror the spouse's transferred
                // amounts Line330_TF and Line330_TP.
                userFederalTax.Line330_FS = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, ("Line330_TF"));
                userFederalTax.Line330_PS = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, ("Line330_TP"));
            }

            //Next page and the bottom
            double medAttempMax = TaxGlobalContants.MedicalExpAtt;
            double medVanMax = TaxGlobalContants.MedicalExpVan;
            double medMovMax = TaxGlobalContants.MedicalExpMov;
            bool Line330_AO = IsChecked(this.userFederalTax, ("L330_AO"));
            bool Line330_AO2 = IsChecked(this.userFederalTax, ("L330_AO2"));

            // Each of the A, V and M medical items, and its second entry, is capped at its own
            // maximum before summing. The A items skip the cap when their override box (L330_AO /
            // L330_AO2) is checked. The V and M items have no override.
            userFederalTax.Line330 =
                    (userFederalTax.Line330_A > medAttempMax && !Line330_AO ? medAttempMax : userFederalTax.Line330_A)
                 + (userFederalTax.Line330_A2 > medAttempMax && !Line330_AO2 ? medAttempMax : userFederalTax.Line330_A2);

            userFederalTax.Line330 += (userFederalTax.Line330_V > medVanMax ? medVanMax : userFederalTax.Line330_V)
                                      + (userFederalTax.Line330_V2 > medVanMax ? medVanMax : userFederalTax.Line330_V2);

            userFederalTax.Line330 += (userFederalTax.Line330_M > medMovMax ? medMovMax : userFederalTax.Line330_M)
                                      + (userFederalTax.Line330_M2 > medMovMax ? medMovMax : userFederalTax.Line330_M2);

            // Line330_O is rebuilt from the MedDetails detail rows on every run, so manual edits
            // to it are replaced.
            userFederalTax.Line330_O = GetDetailedAmount(engMgr.DataCache.MedDetails);

            userFederalTax.Line330 += userFederalTax.Line330_O;

            userFederalTax.Line330 += GetMultiValue(engMgr.DataCache.T4, ("Line85"))
                                    + GetMultiValue(engMgr.DataCache.UserT4A, ("Line135"));

            userFederalTax.Line330 += userFederalTax.Line330_FS;

            userFederalTax.Line330 += userFederalTax.Line330_D;

            userFederalTax.Line330 += userFederalTax.Line330QC;

            // The amount transferred out (Line330_TF) cannot exceed the accumulated Line330. The
            // cap is not applied while the engine is loading, so stored values survive a load. The
            // subtraction is then floored at 0.
            if (userFederalTax.Line330_TF > userFederalTax.Line330 && !engMgr.Loading)
            {
                userFederalTax.Line330_TF = userFederalTax.Line330;
            }
            userFederalTax.Line330 -= userFederalTax.Line330_TF;
            if (userFederalTax.Line330 < 0)
                userFederalTax.Line330 = 0;

            // The threshold is 3% of net income Line236, with a negative Line127 added back. For
            // example, Line236 = 50000 and Line127 = -2000 give 52000 × 0.03 = 1560, which is then
            // limited to medicalExpMax.
            Line16_17 = userNetIncome.Line236;
            if (userIncome.Line127 < 0)
                Line16_17 -= userIncome.Line127;

            Line16_17 = Line16_17 * 0.03;

            userFederalTax.Line330_1 = Line16_17 < medicalExpMax ? Line16_17 : medicalExpMax;

            userFederalTax.Line330_2 = Sub(userFederalTax.Line330, userFederalTax.Line330_1);

            userFederalTax.Line331 = GetValue(engMgr.DataCache.FS5, ("L331T"));

            userFederalTax.Line332 = userFederalTax.Line330_2 + userFederalTax.Line331;

            // Exactly one bracket column is filled. The five-way fields were cleared at the top,
            // so the other columns stay 0. For example, Line1 = 100000 falls in column 3 (above
            // 90563, at most 140388). Line4_3 = 9437, Line6_3 is about 9437 × 0.26 = 2453.62, and
            // Line8 is about 2453.62 + 16075 = 18528.62. A value equal to a bound belongs to the
            // lower bracket.
            if (userFederalTax.Line1 <= userFederalTax.Line3_2)
            {
                userFederalTax.Line2_1 = userFederalTax.Line1;
                userFederalTax.Line4_1 = userFederalTax.Line1 - userFederalTax.Line3_1;
                userFederalTax.Line6_1 = DolMultiply(userFederalTax.Line4_1, 0.15);
                userFederalTax.Line8_1 = userFederalTax.Line6_1 + userFederalTax.Line7_1;
                userFederalTax.Line8 = userFederalTax.Line8_1;
            }
            else if (userFederalTax.Line1 <= userFederalTax.Line3_3 && userFederalTax.Line1 > userFederalTax.Line3_2)
            {
                userFederalTax.Line2_2 = userFederalTax.Line1;
                userFederalTax.Line4_2 = userFederalTax.Line1 - userFederalTax.Line3_2;
                userFederalTax.Line6_2 = DolMultiply(userFederalTax.Line4_2, 0.205);
                userFederalTax.Line8_2 = userFederalTax.Line6_2 + userFederalTax.Line7_2;
                userFederalTax.Line8 = userFederalTax.Line8_2;
            }
            else if (userFederalTax.Line1 <= userFederalTax.Line3_4 && userFederalTax.Line1 > userFederalTax.Line3_3)
            {
                userFederalTax.Line2_3 = userFederalTax.Line1;
                userFederalTax.Line4_3 = userFederalTax.Line1 - userFederalTax.Line3_3;
                userFederalTax.Line6_3 = DolMultiply(userFederalTax.Line4_3, 0.26);
                userFederalTax.Line8_3 = userFederalTax.Line6_3 + userFederalTax.Line7_3;
                userFederalTax.Line8 = userFederalTax.Line8_3;
            }
            else if (userFederalTax.Line1 <= userFederalTax.Line3_5 && userFederalTax.Line1 > userFederalTax.Line3_4)
            {
                userFederalTax.Line2_4 = userFederalTax.Line1;
                userFederalTax.Line4_4 = userFederalTax.Line1 - userFederalTax.Line3_4;
                userFederalTax.Line6_4 = DolMultiply(userFederalTax.Line4_4, 0.29);
                userFederalTax.Line8_4 = userFederalTax.Line6_4 + userFederalTax.Line7_4;
                userFederalTax.Line8 = userFederalTax.Line8_4;
            }
            else
            {
                userFederalTax.Line2_5 = userFederalTax.Line1;
                userFederalTax.Line4_5 = userFederalTax.Line1 - userFederalTax.Line3_5;
                userFederalTax.Line6_5 = DolMultiply(userFederalTax.Line4_5, 0.33);
                userFederalTax.Line8_5 = userFederalTax.Line6_5 + userFederalTax.Line7_5;
                userFederalTax.Line8 = userFederalTax.Line8_5;
            }

            // Line363 defaults to Line101 + Line104. With the Line363_1 override checked, the
            // entered amount is kept but cannot exceed that sum. Either way, line363Max caps it.
            double eligible = userIncome.Line101 + userIncome.Line104;
            if (IsChecked(userFederalTax, "Line363_1"))
            {
                if (userFederalTax.Line363 > eligible)
                    userFederalTax.Line363 = eligible;
            }
            else
                userFederalTax.Line363 = eligible;

            if (userFederalTax.Line363 > line363Max)
                userFederalTax.Line363 = line363Max;
            // Only one of the two NETFILE fields carries Line308, chosen by the Quebec flag; the
            // other is reset to 0 first.
            Netfile.L5031 = 0;
            Netfile.L308 = 0;
            if (_IsQuebecReturn)
                Netfile.L5031 = userFederalTax.Line308;
            else
                Netfile.L308 = userFederalTax.Line308;

            // The computed count replaces Line352 unless the Line352_1 override is checked or the
            // engine is loading. A negative count leaves the value alone, except on linked
            // returns, where it becomes 0. Whatever the source, the value is capped at 22.
            if (!IsChecked(userFederalTax, "Line352_1") && !engMgr.Loading)
            {
                int count = this.Line352Count;
                if (count >= 0)
                    userFederalTax.Line352 = count;
                else if (engMgr.IsLinkedReturns)
                    userFederalTax.Line352 = 0;
            }

            if (userFederalTax.Line352 > 22)
                userFederalTax.Line352 = 22;

            SetLine370();

            // Line367 is the count times line367MaxB, prorated with the same factor choice as
            // Line300.
            userFederalTax.Line352_2 = userFederalTax.Line352 * line367MaxB;
            userFederalTax.Line367 = DolMultiply(userFederalTax.Line352_2, !IsNewImmigrant ? MPersimFactor : NewImmigrantFactor);

            //  S13
            if (userFederalTax.Line369 > line369Max) userFederalTax.Line369 = line369Max;

            ProcessS13();

            // Line362 and Line395 exclude each other. Checking Line362_1 sets Line362 to 3000,
            // zeroes Line395 and writes the fixed text "###" into Line395_1, so the Line395_1 box
            // no longer reads as checked.
            if (IsChecked(userFederalTax, "Line362_1"))
            {
                userFederalTax.Line362 = 3000;
                userFederalTax.Line395 = 0;
                userFederalTax.Line395_1 = "###";
            }
            else
            {
                userFederalTax.Line362 = 0;
                if (IsChecked(userFederalTax, "Line395_1"))
                    userFederalTax.Line395 = 3000;
                else
                    userFederalTax.Line395 = 0;
            }

            // From here, Line16_17 accumulates the non-refundable credit base that becomes
            // Line335.
            Line16_17 = 0; // for temporariy store the total for credit

            Line16_17 += userFederalTax.Line300;
            Line16_17 += userFederalTax.Line301;
            Line16_17 += userFederalTax.Line303;
            Line16_17 += userFederalTax.Line305;
            Line16_17 += userFederalTax.Line367;
            Line16_17 += userFederalTax.Line306;
            Line16_17 += userFederalTax.Line308;
            Line16_17 += userFederalTax.Line310;
            Line16_17 += userFederalTax.Line312;
            Line16_17 += userFederalTax.Line317;
            Line16_17 += userFederalTax.Line362;
            Line16_17 += userFederalTax.Line395;
            // Line375, Line376 and Line378 count only on Quebec returns; otherwise they are zeroed
            // so no stale value remains.
            if (_IsQuebecReturn)
            {
                Line16_17 += userFederalTax.Line375;
                Line16_17 += userFederalTax.Line376;
                Line16_17 += userFederalTax.Line378;
            }
            else
            {
                userFederalTax.Line375 = 0;
                userFederalTax.Line376 = 0;
                userFederalTax.Line378 = 0;
            }

            SetLine324(!IsNewImmigrant ? MPersimFactor : NewImmigrantFactor);
            // SCHEDULE 2
            userFederalTax.Line326 = DolMultiply(GetValue(engMgr.DataCache.UserSchedule2, "Line9"),
                MPersimFactor);

            //Schedule 3
            userFederalTax.Line364_1 = userFederalTax.Line364 + GetMultiValue(engMgr.DataCache.T4, "Line84");

            if (IsMaried)
            {
                if (userFederalTax.Line364_3 > userFederalTax.Line364_1)
                    userFederalTax.Line364_3 = userFederalTax.Line364_1;
                userFederalTax.Line364_1 += userFederalTax.Line364_2;
                userFederalTax.Line364_1 = Sub(userFederalTax.Line364_1, userFederalTax.Line364_3);
            }
            else userFederalTax.Line364_2 = userFederalTax.Line364_3 = 0;

            // ProcessSchedule11 and ProcessS12 run before Line398 and the later lines are added to
            // the credit base.
            ProcessSchedule11();

            userFederalTax.Line398 = ProcessS12();

            Line16_17 += userFederalTax.Line363;
            Line16_17 += userFederalTax.Line364_1;
            Line16_17 += userFederalTax.Line370;
            Line16_17 += userFederalTax.Line398;
            Line16_17 += userFederalTax.Line369;
            Line16_17 += userFederalTax.Line313;
            Line16_17 += userFederalTax.Line314;
            Line16_17 += userFederalTax.Line315;
            Line16_17 += userFederalTax.Line316;
            Line16_17 += userFederalTax.Line318;
            Line16_17 += userFederalTax.Line319;
            Line16_17 += userFederalTax.Line323;
            Line16_17 += userFederalTax.Line324_1;
            Line16_17 += userFederalTax.Line326;
            Line16_17 += userFederalTax.Line332;
            Line16_17 += GetValue(engMgr.DataCache.RC269, "L5120");

            userFederalTax.Line335 = Line16_17;


            // Line338 is 15% of the credit base Line335. Line350 adds Line349 to it before
            // ProcessNetFederalTax uses the result.
            userFederalTax.Line338 = DolMultiply(Line16_17, 0.15);
            userFederalTax.Line350 = userFederalTax.Line338 + userFederalTax.Line349;

            // here figure out net federal tax
            ProcessNetFederalTax();
        }

        #endregion

        #region Tax Result
        /// <summary>
        /// Works out the balance of the return: tax payable (Line482) against deductions and
        /// withholdings (Line435). It returns early if the cache row at rowId is not a
        /// UserTaxResultRow. It depends on userFederalTax and userNetFederalTax already being
        /// computed.
        /// </summary>
        protected void ProcessTaxResult()
        {
            TaxDataRep.UserTaxResultRow userTaxResult =
                engMgr.DataCache.UserTaxResult.Rows[rowId] as TaxDataRep.UserTaxResultRow;
            if (userTaxResult == null) return;

            TaxDataRep.T1032Row T1032 = engMgr.DataCache.T1032.Rows[rowId] as TaxDataRep.T1032Row;

            userTaxResult.Line422 = GetValue(engMgr.DataCache.UserFedWorkSheet, ("Line235_21"));

            // Line437 starts as the income tax deducted on all supported slip types, summed across
            // their rows.
            userTaxResult.Line437 = GetMultiValue(engMgr.DataCache.T4, ("Line22"))
                                   + GetMultiValue(engMgr.DataCache.UserT4AOAS, ("Line22"))
                                   + GetMultiValue(engMgr.DataCache.UserT4RSP, "Line30")
                                   + GetMultiValue(engMgr.DataCache.UserT4A, ("Line22"))
                                   + GetMultiValue(engMgr.DataCache.UserT4E, ("Line22"))
                                   + GetMultiValue(engMgr.DataCache.UserT4E, ("Line24"))
                                   + GetMultiValue(engMgr.DataCache.UserT4F, ("Line22"))
                                   + GetMultiValue(engMgr.DataCache.UserT4RIF, ("Line28"))
                                   + GetMultiValue(engMgr.DataCache.UserT4AP, ("Line22"))
                                   + GetMultiValue(engMgr.DataCache.T5013, ("Line80"))
                                   + GetMultiValue(engMgr.DataCache.T4ARCA, ("Line22"));

            // The T1032 amount L6805 moves Line437 in one of two directions. When LSp is
            // unchecked, it is subtracted, and this filer's side (L437_1_x) records the before and
            // after values. When LSp is checked, it is added, and the L437_2_x side is filled. The
            // opposite side comes from the spouse's T1032 on linked returns, or is derived locally
            // from L6805. For example, Line437 = 8000 and L6805 = 1000 with LSp unchecked give
            // L437_1_1 = 8000 and L437_1_3 = 7000.
            if (!IsChecked(engMgr.DataCache.T1032, ("LSp")))
            {
                T1032.L437_1_1 = userTaxResult.Line437;
                userTaxResult.Line437 -= T1032.L6805;
                T1032.L437_1_3 = userTaxResult.Line437;
                if (IsLinked)
                {
                    T1032.L437_2_1 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.T1032, "L437_2_1");
                    T1032.L437_2_3 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.T1032, "L437_2_3");
                }
                else
                {
                    T1032.L437_2_3 = T1032.L437_2_1 + T1032.L6805;
                }
            }
            else
            {
                T1032.L437_2_1 = userTaxResult.Line437;
                userTaxResult.Line437 += T1032.L6805;
                T1032.L437_2_3 = userTaxResult.Line437;
                if (IsLinked)
                {
                    T1032.L437_1_1 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.T1032, "L437_1_1");
                    T1032.L437_1_3 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.T1032, "L437_1_3");
                }
                else
                {
                    T1032.L437_1_3 = Sub(T1032.L437_1_1, T1032.L6805);
                }
            }


            // On non-Quebec returns, RL1 box E and the T4E and T4AOAS Line23 amounts are added.
            // Line437_3 snapshots the total before Line437_1 is added. The total is then floored
            // at 0.
            if (!_IsQuebecReturn)
            {
                userTaxResult.Line437 += GetMultiValue(engMgr.DataCache.RL1, "LineE");
                userTaxResult.Line437 += GetMultiValue(engMgr.DataCache.UserT4E, ("Line23"));
                userTaxResult.Line437 += GetMultiValue(engMgr.DataCache.UserT4AOAS, ("Line23"));
                userTaxResult.Line437_3 = userTaxResult.Line437; //RC269 added in summary
                userTaxResult.Line437 += userTaxResult.Line437_1;
            }

            if (userTaxResult.Line437 < 0)
                userTaxResult.Line437 = 0;

            if (_IsQuebecReturn)
            {
                // On Quebec returns, Line438 is capped at 45% of the slip tax totals. T4 rows
                // whose Line10 province resolves to QC are excluded, and the T1032 amount is added
                // or subtracted the same way as above. A T4 row that fails to read or convert is
                // skipped silently.
                bool SuppTaxAmntClaimed = false;
                if (Nzero(userTaxResult.Line438))
                {
                    //bring in totals again
                    double maxProvsSupportAmnt = 0;

                    DataTable T4 = engMgr.FindTable("T4");
                    if (T4 != null)
                    {
                        for (int index = 0; index < T4.Rows.Count; ++index)
                        {
                            try
                            {
                                if (!T4.Rows[index].IsNull(T4.Columns["Line22"]) && !ProvicialSymbol(T4.Rows[index]["Line10"].ToString()).Equals("QC"))
                                    maxProvsSupportAmnt += System.Convert.ToDouble(T4.Rows[index]["Line22"]);
                            }
                            catch (System.Exception)
                            {
                            }
                        }
                    }
                    maxProvsSupportAmnt += GetMultiValue(engMgr.DataCache.UserT4AOAS, ("Line22"));
                    maxProvsSupportAmnt += GetMultiValue(engMgr.DataCache.UserT4RSP, "Line30");
                    maxProvsSupportAmnt += GetMultiValue(engMgr.DataCache.UserT4A, ("Line22"));
                    maxProvsSupportAmnt += GetMultiValue(engMgr.DataCache.UserT4E, ("Line22"))
                                        + GetMultiValue(engMgr.DataCache.UserT4E, ("Line24"));
                    maxProvsSupportAmnt += GetMultiValue(engMgr.DataCache.UserT4F, ("Line22"));
                    maxProvsSupportAmnt += GetMultiValue(engMgr.DataCache.UserT4RIF, ("Line28"));
                    maxProvsSupportAmnt += GetMultiValue(engMgr.DataCache.UserT4AP, ("Line22"));
                    maxProvsSupportAmnt += GetMultiValue(engMgr.DataCache.T5013, ("Line80"));
                    if (!IsChecked(engMgr.DataCache.T1032, ("LSp")))
                        maxProvsSupportAmnt -= GetValue(engMgr.DataCache.T1032, ("L6805"));

                    else maxProvsSupportAmnt += GetValue(engMgr.DataCache.T1032, ("L6805"));
                    maxProvsSupportAmnt = DolMultiply(maxProvsSupportAmnt, 0.45);

                    if (userTaxResult.Line438 > maxProvsSupportAmnt)
                    {
                        SuppTaxAmntClaimed = true;
                        userTaxResult.Line438 = maxProvsSupportAmnt;
                    }
                }

                userTaxResult.Line439 = Sub(userTaxResult.Line437, userTaxResult.Line438);
                // Line451 is Line450 minus the federal Line376.
                userTaxResult.Line451 = Sub(userTaxResult.Line450, userFederalTax.Line376);

                userTaxResult.Line432 = 0;
                userTaxResult.Line448 = 0;
                userTaxResult.Line479 = 0;
                userTaxResult.Line441 = 0;

                // When T691 L95 is non-zero, Line440 is 16.5% of T691 L102; otherwise it is 16.5%
                // of Line429 from net federal tax.
                if (Nzero(GetValue(engMgr.DataCache.T691, "L95")))
                    userTaxResult.Line440 = DolMultiply(GetValue(engMgr.DataCache.T691, "L102"), 0.165);
                else
                    userTaxResult.Line440 = DolMultiply(userNetFederalTax.Line429, 0.165);


                Netfile.L5349 = 0; Netfile.L5350 = 0;

                // Provincial tax is recomputed when Line438 was cut back, or when the column being
                // processed is Line438, because the provincial side can depend on that value.
                if (SuppTaxAmntClaimed || ProcessingColName.Equals("Line438"))
                    ProcessProvincialTax();
            }
            else
            {
                // On non-Quebec returns, the Quebec-only lines are zeroed. L5349 is RL1 box E plus
                // Line437_1. L5350 is 0 when L5349 is zero. Otherwise it is Line437_2 plus box A
                // of each RL1 row with a positive box E and a non-null box A.
                userTaxResult.Line439 = 0;
                userTaxResult.Line440 = 0;
                userTaxResult.Line451 = 0;
                userTaxResult.Line438 = 0;
                Netfile.L5349 = GetMultiValue(engMgr.DataCache.RL1, "LineE") + this.userTaxResult.Line437_1;

                if (Zero(Netfile.L5349))
                    Netfile.L5350 = 0;
                else
                {
                    Netfile.L5350 = this.userTaxResult.Line437_2;
                    foreach (TaxDataRep.RL1Row row in engMgr.DataCache.RL1.Rows)
                        if (!row.IsLineENull() && row.LineE > 0 && !row.IsLineANull())
                            Netfile.L5350 += row.LineA;
                }
            }

            DoMedicalClaim();


            // Line452 comes from the worksheet only when there is no bankruptcy. It is then zeroed
            // when either the entry date or the departure date string is exactly 4 characters
            // long.
            if (!engMgr.IsBankrupt)
                userTaxResult.Line452 = GetValue(engMgr.DataCache.UserFedWorkSheet, ("Line452_16"));
            else
                userTaxResult.Line452 = 0;

            if (Nzero(userTaxResult.Line452))
            {
                if (!userInfo.IsEntryDateNull() && userInfo.EntryDate.Length == 4
                    || !userInfo.IsDepartureDateNull() && userInfo.DepartureDate.Length == 4)
                {
                    userTaxResult.Line452 = 0;
                }
            }

            userTaxResult.Line456 = this.GetT3Value("Line38");

            //#7 /p9  on 2016 fed481 part1  

            if (!ProvSymbol.Equals("YT"))
                userTaxResult.Line441 = userTaxResult.Line432 = 0;

            //tax withheld from T4, 4A, RCA
            double TotTaxWheld = 0, taxdeductabil;

            // Line435 totals the withholding and payment lines Line420 to Line432.
            TotTaxWheld += userTaxResult.Line420;
            TotTaxWheld += userTaxResult.Line421;
            TotTaxWheld += userTaxResult.Line422;
            TotTaxWheld += userTaxResult.Line428; // GET,HST
            TotTaxWheld += userTaxResult.Line430;
            TotTaxWheld += userTaxResult.Line432;

            userTaxResult.Line435 = TotTaxWheld;

            // The payable total starts from Line439 on Quebec returns and from Line437 otherwise.
            // Line440 and the lines below are then added to it.
            if (_IsQuebecReturn)
                taxdeductabil = userTaxResult.Line439;//interim total fed tax on taxable income
            else
                taxdeductabil = userTaxResult.Line437;//interim total fed tax on taxable income

            //SCHEDULE6
            ProcessSchedule6();

            userTaxResult.Line476 = GetDetailedAmount(engMgr.DataCache.L476Details);

            // The expenses on Line468 are capped at 1000 before Line469, 15% of them, is computed.
            if (userTaxResult.Line468 > 1000)
                userTaxResult.Line468 = 1000;

            // With the cap, Line469 is at most 0.15 × 1000 = 150.
            userTaxResult.Line469 = DolMultiply(userTaxResult.Line468, 0.15);

            taxdeductabil += userTaxResult.Line440; //tax to prov

            taxdeductabil += userTaxResult.Line451;//ref20150071 of TP
            taxdeductabil += userTaxResult.Line452; //refundable medical expense supplement
            taxdeductabil += userTaxResult.Line453; //refundable QC Contribution
            taxdeductabil += userTaxResult.Line454; //divind tax adj
            taxdeductabil += userTaxResult.Line456;
            taxdeductabil += userTaxResult.Line457;
            taxdeductabil += userTaxResult.Line459;
            taxdeductabil += userTaxResult.Line469;
            taxdeductabil += userTaxResult.Line476;
            // Line448, Line450, Line479 and Line441 join the payable total only on non-Quebec
            // returns.
            if (!_IsQuebecReturn)
            {
                taxdeductabil += userTaxResult.Line448; // Line463 - abatement ref 20090075 of TP
                taxdeductabil += userTaxResult.Line450; // Net provincial tax
                taxdeductabil += userTaxResult.Line479;
                taxdeductabil += userTaxResult.Line441;
            }

            userTaxResult.Line482 = taxdeductabil;
            // The sign of Line483 chooses the output line. For example, Line435 = 5000 and Line482
            // = 6000 give Line483 = -1000, so Line484 = 1000 and Line485 = 0. A zero difference
            // goes to Line485 = 0.
            userTaxResult.Line483 = userTaxResult.Line435 - userTaxResult.Line482;

            if (userTaxResult.Line483 < 0)
            {
                userTaxResult.Line484 = -userTaxResult.Line483;
                userTaxResult.Line485 = 0;
            }
            else
            {
                userTaxResult.Line485 = userTaxResult.Line483;
                userTaxResult.Line484 = 0;
            }

            handleLine466();

            // Any exception thrown by InitSummery is swallowed, so the result lines above stay
            // set.
            try
            {
                InitSummery();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Zeroes Line465 and Line466. It is virtual, so a derived processor can supply its own
        /// values, and it runs after Line483 to Line485 are set.
        /// </summary>
        protected virtual void handleLine466()
        {
            userTaxResult.Line465 = 0;
            userTaxResult.Line466 = 0;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Computes Line250. The base is Line234 − Line117 − Line125 + Line213 + Line232_9. When
        /// that base is above Line250Max and Line146 is positive, the result is Sub(Line146, B) +
        /// Line144 + Line145, with B = Sub(Line235, Line113 + FWS.Line235_1_4). In every other case
        /// the result is Line147.
        /// </summary>
        private double LINE250
        {
            get
            {
                double line250
                    = userNetIncome.Line234 - userIncome.Line117 - userIncome.Line125
                    + userNetIncome.Line213 + userNetIncome.Line232_9;
                if (line250 > Line250Max
                    && userIncome.Line146 > 0)
                {
                    if (userIncome.Line146 > 0)
                    {
                        double B = Sub(userNetIncome.Line235, userIncome.Line113 + FWS.Line235_1_4);
                        return Sub(userIncome.Line146, B) + userIncome.Line144 + userIncome.Line145;
                    }
                    else
                        return 0;
                }
                else
                    return userIncome.Line147;
            }
        }


        /// <summary>
        /// Fills the taxable income row, derives Line260 and drives the federal calculation. It
        /// returns early if the cache row at rowId is not a UserTaxableIncomeRow.
        /// </summary>
        private void ProcessTaxableIncome()
        {
            TaxDataRep.UserTaxableIncomeRow userTaxableIncome =
                engMgr.DataCache.UserTaxableIncome.Rows[rowId] as TaxDataRep.UserTaxableIncomeRow;
            if (userTaxableIncome == null) return;


            userTaxableIncome.Line244 = GetMultiValue(engMgr.DataCache.T4, ("Line43"));
            userTaxableIncome.Line248 = GetMultiValue(engMgr.DataCache.T4, ("Line37"));

            double li;
            // Line250 is recomputed from LINE250 unless its override flag is set or the engine is
            // loading. It is written only when the value differs. An overridden or loaded value is
            // instead capped at Line147.
            if ((userTaxableIncome.IsLine250_OVNull() || !IsChecked(userTaxableIncome.Line250_OV)) && !engMgr.Loading)
            {
                double L250 = LINE250;
                if (!DblEqual(L250, userTaxableIncome.Line250))
                    userTaxableIncome.Line250 = L250;
            }
            else
            {
                if (userTaxableIncome.Line250 > userIncome.Line147)
                    userTaxableIncome.Line250 = userIncome.Line147;
            }



            userTaxableIncome.Line249_1 = GetMultiValue(engMgr.DataCache.T4, ("Line39"))
                                        + GetMultiValue(engMgr.DataCache.T4, ("Line41"));

            // Line249_2 is half of T1212 Line4. Line249 adds it to the T4 Line39 and Line41
            // amounts and T691 L30.
            userTaxableIncome.Line249_2 = GetValue(engMgr.DataCache.T1212, "Line4") * 0.5;

            userTaxableIncome.Line249 = userTaxableIncome.Line249_1 + userTaxableIncome.Line249_2
                                        + GetValue(engMgr.DataCache.T691, "L30");

            userTaxableIncome.Line256_1
                = GetValue(engMgr.DataCache.UserT4E, ("Line21"));

            userTaxableIncome.Line256_2
                = GetValue(engMgr.DataCache.UserT1Line115, "Line05") * 0.15
                + GetValue(engMgr.DataCache.UserT1Line115, "Line05_1") * 0.5;

            userTaxableIncome.Line256 = userTaxableIncome.Line256_1 + userTaxableIncome.Line256_2
                 + userTaxableIncome.Line256_3 + userTaxableIncome.Line256_4 + userTaxableIncome.Line256_5
                 + userTaxableIncome.Line256_6 + userTaxableIncome.Line256_7;

            userTaxableIncome.Line251 = userTaxableIncome.L5353 + userTaxableIncome.L6792 + userTaxableIncome.Line251_1;

            // li accumulates the deductions from Line244 to Line256. That total is stored as
            // Line257 and subtracted from net income.
            li = 0;
            li += userTaxableIncome.Line244;
            li += userTaxableIncome.Line248;
            li += userTaxableIncome.Line249;
            li += userTaxableIncome.Line250;
            li += userTaxableIncome.Line251;

            userTaxableIncome.Line252 = userTaxableIncome.Line252_1 + userTaxableIncome.Line5492 + userTaxableIncome.Line5496;
            li += userTaxableIncome.Line252;
            li += userTaxableIncome.Line253;
            li += userTaxableIncome.Line254;

            // The T2222 processor runs only when T2222 Line15 is non-zero, and it runs before
            // Line255 and Line256 are added to li.
            if (Nzero(GetValue(engMgr.DataCache.T2222, "Line15")))
            {
                TaxFormProcessor t2222proc = engMgr.GetProcessor("T2222", 0);
                if (t2222proc != null)
                    t2222proc.ProcessForm();
            }

            li += userTaxableIncome.Line255;
            li += userTaxableIncome.Line256;
            userTaxableIncome.Line257 = li;

            // Line260 is net income Line236 minus the deductions, floored at 0. For example, 60000
            // − 5000 gives 55000, and 3000 − 5000 gives 0. The T1A check runs only when the new
            // value differs from the old one.
            double dtmp = userTaxableIncome.Line260;
            double dval = userNetIncome.Line236 - li;
            userTaxableIncome.Line260 = dval < 0 ? 0 : dval;

            if (!DblEqual(dtmp, userTaxableIncome.Line260))
            {
                Line260Changed();
            }

            // ProcessFederalTax runs both before and after ProcessSchedules, so the second pass
            // recomputes the federal lines from whatever the schedules left in the cache.
            ProcessFederalTax();
            ProcessSchedules();
            ProcessFederalTax();
        }

        /// <summary>
        /// Reprocesses the T1A form, if a processor is registered, when its Line260 no longer
        /// matches this return's Line260. It reads this.userTaxableIncome, not a local row.
        /// </summary>
        private void Line260Changed()
        {
            TaxDataRep.T1ARow t1a = engMgr.DataCache.T1A.Rows[rowId] as TaxDataRep.T1ARow;
            if (!DblEqual(this.userTaxableIncome.Line260, t1a.Line260))
            {
                TaxFormProcessor fp = engMgr.GetProcessor("T1A", 0);
                if (fp != null)
                    fp.ProcessForm();
            }
        }

        /// <summary>
        /// Reprocesses the T1A form whenever a processor is registered; there is no comparison
        /// first.
        /// </summary>
        private void Line150Changed()
        {
            TaxDataRep.T1ARow t1a = engMgr.DataCache.T1A.Rows[rowId] as TaxDataRep.T1ARow;
            TaxFormProcessor fp = engMgr.GetProcessor("T1A", 0);
            if (fp != null)
                fp.ProcessForm();
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Sums Line2 over the UserT10 rows whose Line1 text equals TaxEngineManager.TAX_YEARST. It
        /// returns 0 when the table is missing, skips rows with a null Line1 or Line2, and silently
        /// ignores rows whose values fail to convert.
        /// </summary>
        private double GetPAR()
        {
            double tot = 0;
            DataTable t10 = engMgr.FindTable("UserT10");
            if (t10 == null) return 0;
            for (int index = 0; index < t10.Rows.Count; ++index)
            {
                try
                {
                    if (!t10.Rows[index].IsNull(t10.Columns["Line1"])
                            && t10.Rows[index]["Line1"].ToString().Equals(TaxEngineManager.TAX_YEARST)
                            && !t10.Rows[index].IsNull(t10.Columns["Line2"]))
                        tot += System.Convert.ToDouble(t10.Rows[index]["Line2"]);
                }
                catch (System.Exception)
                {
                }
            }
            return tot;
        }
        #endregion
    }
}
