/*
 * Fills and reconciles NETFILE-only fields, and supplies date checks, fiscal-period checks and
 * SFD-record counting for form processors. ProcessNetfileOnlyLines reads the user's schedules
 * through GetValue, GetMultiValue and the typed rows in engMgr.DataCache. It writes results back
 * through SetValue, engMgr.SetData and the Netfile, T2209, UserSchedule3 and other row objects, so
 * its output depends on those forms already holding their values. Much of its work forces a
 * companion field to 1, or to 0.01, when its partner holds an amount, so paired fields are not
 * left half-filled. Virtual members give empty or false defaults that subclasses can override, and
 * SFDCount sums their answers across the engine's processors.
 */
using System;
using System.Collections.Specialized;
using System.Data;

namespace ZenleRex.TaxEngine
{
    public abstract partial class TaxFormProcessor : NetfileEfileHandlerInterface
    {
        /// <summary>
        /// Runs a fixed sequence of independent adjustments. Several later steps read fields that
        /// earlier steps may have set, such as T691 L16, L4, Netfile.L5031 and L5548, so reordering
        /// the blocks can change results. Many fields are first reset to zero and then rebuilt, so
        /// a repeated run recomputes them instead of adding to the previous totals.
        /// </summary>
        public void ProcessNetfileOnlyLines()
        {
            // Read again further down, where Quebec moves the Line308 and Line310 amounts into
            // L5031 and L5032.
            bool isQuebec = ProvSymbol.Equals("QC");

            // The (int) cast truncates, so an L95 of 0.6 counts as zero here and the dependent
            // T691 lines are cleared.
            if ((int)GetValue("T691", "L95") == 0)
            {
                SetValue("T691", "L19", 0d);
                SetValue("T691", "L22", 0d);

                // L29 is cleared only when both the T1212 Line4 value and the summed T4 Line39
                // values truncate to zero.
                if ((int)GetValue("T1212", "Line4") == 0 &&
                    (int)GetMultiValue("T4", "Line39") == 0)
                {
                    SetValue("T691", "L29", 0d);
                }

                SetValue("T691", "L40", 0d);

            }

            // && binds tighter than ||, so this reads as IsMariedNo5522 OR (L5522_5 checked AND
            // L5522_b not checked). The same L5522_5/L5522_b test decides Netfile.L5773 further
            // down.
            bool isLine5522Eleven = (IsMariedNo5522 || engMgr.IsChecked("NETFILE", "L5522_5") && !engMgr.IsChecked("NETFILE", "L5522_b"));

            // Sets the Line8 flag to 1 when Line9 holds an amount and Line8 is still empty.
            if (isLine5522Eleven && NzeroDol(GetValue("UserSchedule2", "Line9")) &&
                ZeroDol(GetValue("UserSchedule2", "Line8")))
            {
                SetValue("UserSchedule2", "Line8", 1d);
            }

            // Saskatchewan pairs PS2 Line10/Line11 with UserSchedule2, while every other province
            // pairs PS2 Line8/Line9. Otherwise the logic of the two branches is the same.
            if (ProvSymbol.Equals("SK"))
            {
                if (isLine5522Eleven)
                {
                    if (NzeroDol(GetValue("PS2", "Line11")) ||
                        NzeroDol(GetValue("UserSchedule2", "Line9")))
                    {
                        if (ZeroDol(GetValue("PS2", "Line10")))
                        {
                            SetValue("PS2", "Line10", 1d);
                        }
                    }
                }

                // These two checks copy the flag in both directions, so after them PS2 Line10 and
                // UserSchedule2 Line8 are either both empty or both nonzero.
                if (NzeroDol(GetValue("PS2", "Line11")) && ZeroDol(GetValue("UserSchedule2", "Line8")))
                {
                    SetValue("UserSchedule2", "Line8", 1d);
                }
                if (NzeroDol(GetValue("UserSchedule2", "Line8")) && ZeroDol(GetValue("PS2", "Line10")))
                {
                    SetValue("PS2", "Line10", 1d);
                }
            }
            else
            {
                if (isLine5522Eleven)
                {
                    if (NzeroDol(GetValue("PS2", "Line9")) ||
                        NzeroDol(GetValue("UserSchedule2", "Line9")))
                    {
                        if (ZeroDol(GetValue("PS2", "Line8")))
                        {
                            SetValue("PS2", "Line8", 1d);
                        }
                    }
                }

                // Mirrors the Saskatchewan sync using PS2 Line8, so PS2 Line8 and UserSchedule2
                // Line8 end up either both empty or both nonzero.
                if (NzeroDol(GetValue("PS2", "Line8")) && ZeroDol(GetValue("UserSchedule2", "Line8")))
                {
                    SetValue("UserSchedule2", "Line8", 1d);
                }
                if (NzeroDol(GetValue("UserSchedule2", "Line8")) && ZeroDol(GetValue("PS2", "Line8")))
                {
                    SetValue("PS2", "Line8", 1d);
                }
            }

            if (!IsMaried)
            {
                // Spouse-related amounts are cleared whenever IsMaried is false.
                userIncome.L5263 = userIncome.L5267 = 0;
            }

            // Derives L5345 only when Line437 has a value, none of the listed income lines do, and
            // both L5345 and L5347 are still zero, so an existing L5345 is never overwritten.
            if (Nzero(userTaxResult.Line437) && Zero(userIncome.Line101) &&
                Zero(userIncome.Line113) && Zero(userIncome.Line114) && Zero(userIncome.Line115) &&
                Zero(userIncome.Line116) && Zero(userIncome.Line119) && Zero(userIncome.Line129) &&
                Zero(Netfile.L5345) && Zero(Netfile.L5347))
            {
                double Line5345 = 0;

                // Each UserT1Line130 amount is added only when its matching slip box holds a
                // value. For example, a nonzero T4RIF Line28 brings in UserT1Line130 Line03.
                if (Nzero(GetMultiValue(engMgr.DataCache.UserT4RIF, "Line28")))
                {
                    Line5345 += GetValue(engMgr.DataCache.UserT1Line130, "Line03");
                }

                if (Nzero(GetMultiValue(engMgr.DataCache.UserT4A, "Line22")))
                {
                    Line5345 += GetValue(engMgr.DataCache.UserT1Line130, "Line01");
                }

                // The summed T4A Line107 amounts are reduced by the WLPPExp amount through Sub
                // before they join the total.
                double Line107 = GetMultiValue(engMgr.DataCache.UserT4A, "Line107");
                Line107 = Sub(Line107, GetValue(engMgr.DataCache.UserT1Line104, "WLPPExp"));
                Line5345 += Line107;

                Netfile.L5345 = Line5345;
            }

            // FS6 L387 is forced to 1 only for MaritalStatus "1" or "2", and only when L391 is
            // checked.
            if (userInfo.MaritalStatus.Equals("1") || userInfo.MaritalStatus.Equals("2"))
            {
                if (IsChecked("FS6", "L391") && ZeroDol(GetValue("FS6", "L387")))
                {
                    SetValue("FS6", "L387", 1d);
                }
            }

            if (ZeroDol(GetValue("T691", "L11")))
            {
                // The casts truncate toward zero, so a Line122 of -0.5 becomes 0 and does not
                // count as negative. Only a loss of at least one whole dollar sets L11.
                if ((int)userIncome.Line122 < 0 || (((int)userIncome.Line141 < 0 && Netfile.L5507 > 0) ||
                    (int)GetValue("T2038", "L6719") > 0))
                {
                    SetValue("T691", "L11", 1d);
                }
            }

            // T691 L7 is set to 1 for a negative Line126, or when Line160 has an amount while
            // Line126 is zero.
            if ((int)userIncome.Line126 < 0 || (NzeroDol(userIncome.Line160) && ZeroDol(userIncome.Line126)))
            {
                if (ZeroDol(GetValue("T691", "L7")))
                {
                    SetValue("T691", "L7", 1d);
                }
            }

            // The net figure subtracts Line232_5 and Line232_9 from Line232. Either it or Line221
            // being nonzero raises both T691 L4 and L16.
            if (NzeroDol(userNetIncome.Line221) || NzeroDol(userNetIncome.Line232 - (userNetIncome.Line232_5 + userNetIncome.Line232_9)))
            {
                if (ZeroDol(GetValue("T691", "L4")))
                {
                    SetValue("T691", "L4", 1d);
                }
                if (ZeroDol(GetValue("T691", "L16")))
                {
                    SetValue("T691", "L16", 1d);
                }
            }

            if (NzeroDol(userNetIncome.Line224) && ZeroDol(GetValue("T691", "L16")))
            {
                SetValue("T691", "L16", 1d);
            }

            // Example: Line224 100, Line232 50, Line232_5 20 and Line232_9 10 give 100 + 50 - 30 =
            // 120 > 0, so L16 is set. The subtraction is truncated after adding the two parts.
            if (ZeroDol(GetValue("T691", "L16")) &&
                (int)userNetIncome.Line224 + (int)userNetIncome.Line232 - (int)(userNetIncome.Line232_5 + userNetIncome.Line232_9) > 0)
            {
                SetValue("T691", "L16", 1d);
            }

            // L4 is raised from the net Line232 figure only when T691 L95 is zero.
            if (ZeroDol(GetValue("T691", "L95")) && ZeroDol(GetValue("T691", "L4"))
                && (int)userNetIncome.Line232 - (int)(userNetIncome.Line232_5 + userNetIncome.Line232_9) > 0)
            {
                SetValue("T691", "L4", 1d);
            }

            // The as-cast yields null when the row at rowId is not a UserSchedule3Row, and the
            // whole pairing block is then skipped.
            TaxDataRep.UserSchedule3Row user3 = engMgr.DataCache.UserSchedule3.Rows[rowId] as TaxDataRep.UserSchedule3Row;

            if (user3 != null)
            {
                // The P-suffixed fields receive the values as entered, before the pairing below
                // changes any of them.
                user3.Line106P = user3.Line106;
                user3.Line107P = user3.Line107;
                user3.Line109P = user3.Line109;
                user3.Line110P = user3.Line110;
                user3.Line123P = user3.Line123;
                user3.Line124P = user3.Line124;
                user3.Line136P = user3.Line136;
                user3.Line138P = user3.Line138;
                user3.Line151P = user3.Line151;
                user3.Line153P = user3.Line153;
                user3.Line154P = user3.Line154;
                user3.Line155P = user3.Line155;

                // First pass: a first member of at least 1 with an empty partner gives the partner
                // 1. The >= 1 test means a first member of 0.5 never triggers it. The pairs are
                // 106/107, 109/110, 123/124, 136/138, 151/153 and 154/155.
                if (user3.Line106 >= 1 && ZeroDol(user3.Line107))
                {
                    user3.Line107 = 1;
                }

                if (user3.Line109 >= 1 && ZeroDol(user3.Line110))
                {
                    user3.Line110 = 1;
                }

                if (user3.Line123 >= 1 && ZeroDol(user3.Line124))
                {
                    user3.Line124 = 1;
                }

                if (user3.Line136 >= 1 && ZeroDol(user3.Line138))
                {
                    user3.Line138 = 1;
                }

                if (user3.Line151 >= 1 && ZeroDol(user3.Line153))
                {
                    user3.Line153 = 1;
                }

                if (user3.Line154 >= 1 && ZeroDol(user3.Line155))
                {
                    user3.Line155 = 1;
                }

                // Second pass, in the reverse direction: an empty first member whose partner holds
                // a value is set to 1.
                if (ZeroDol(user3.Line106) && NzeroDol(user3.Line107))
                {
                    user3.Line106 = 1;
                }

                if (ZeroDol(user3.Line109) && NzeroDol(user3.Line110))
                {
                    user3.Line109 = 1;
                }

                if (ZeroDol(user3.Line123) && NzeroDol(user3.Line124))
                {
                    user3.Line123 = 1;
                }

                if (ZeroDol(user3.Line136) && NzeroDol(user3.Line138))
                {
                    user3.Line136 = 1;
                }

                if (ZeroDol(user3.Line151) && NzeroDol(user3.Line153))
                {
                    user3.Line151 = 1;
                }

                if (ZeroDol(user3.Line154) && NzeroDol(user3.Line155))
                {
                    user3.Line154 = 1;
                }
            }

            // Truncated values are compared, so exactly one of Line131 and Line132 being nonzero
            // copies a 1 into the other. When both are zero or both are set, nothing changes.
            if ((int)GetValue("UserCapitalGain", "Line132") == 0 && (int)GetValue("UserCapitalGain", "Line131") != 0)
            {
                SetValue("UserCapitalGain", "Line132", 1d);
            }
            else if ((int)GetValue("UserCapitalGain", "Line132") != 0 && (int)GetValue("UserCapitalGain", "Line131") == 0)
            {
                SetValue("UserCapitalGain", "Line131", 1d);
            }

            Netfile.L5522 = F5522;

            // Reset before summing so a repeated run rebuilds L5344 instead of adding to it.
            Netfile.L5344 = 0;

            // A plain multiplication: a Line05 of 1000 adds 150.
            if (Nzero(GetValue(engMgr.DataCache.UserT1Line115, "Line05")))
            {
                Netfile.L5344 += GetValue(engMgr.DataCache.UserT1Line115, "Line05") * 0.15;
            }

            Netfile.L5344 += GetValue(engMgr.DataCache.UserTaxableIncome, "Line256_7");
            Netfile.L5344 += GetValue(engMgr.DataCache.UserFedWorkSheet, "Line314_3");
            Netfile.L5344 += GetMultiValue(engMgr.DataCache.UserT4RSP, "Line20");
            Netfile.L5344 += GetMultiValue(engMgr.DataCache.UserT4RSP, "Line22");

            // Only the part of Line116 left after Sub removes the T1032 L_K amount is added.
            if (Nzero(userIncome.Line116))
            {
                Netfile.L5344 += Sub(userIncome.Line116, GetValue(engMgr.DataCache.T1032, "L_K"));
            }

            // Three slots, index 0, 1 and 2, are built the same way. The ForIcn fields hold income
            // and the ForTcn fields hold tax, both taken through GetValueForCountry with an empty
            // or "T" selector.
            TaxDataRep.T2209Row t2209 = engMgr.DataCache.T2209.Rows[rowId] as TaxDataRep.T2209Row;
            t2209.ForIcn1N = GetValueForCountry(engMgr.DataCache.T5, "Line15", "Line16", "", 0);
            t2209.ForTcn1N = GetValueForCountry(engMgr.DataCache.T5, "Line15", "Line16", "T", 0);

            // When the T5 tax exceeds the income times 0.15 plus 1 and the excess is more than 1,
            // the excess is taken off the income and the tax is recomputed from it. This
            // adjustment is skipped when Line232_2_1_1 is checked.
            if (t2209.ForTcn1N > DolMultiply(t2209.ForIcn1N, 0.15) + 1)
            {
                double test = DolMultiply(t2209.ForIcn1N, 0.15);
                double tcnline4 = Sub(t2209.ForTcn1N, test);

                if (tcnline4 > 1)
                {
                    if (userNetIncome.IsLine232_2_1_1Null() || !IsChecked(userNetIncome.Line232_2_1_1))
                    {
                        t2209.ForIcn1N = Sub(t2209.ForIcn1N, tcnline4);
                        t2209.ForTcn1N = DolMultiply(t2209.ForIcn1N, 0.15);
                    }
                }
            }
            // The T3, T4PS and two T5013 amounts for the same slot are added after the T5
            // adjustment, so they are not part of that excess test.
            t2209.ForIcn1N += GetValueForCountry(engMgr.DataCache.UserT3, "Line25", "Line34", "", 0) +
                          GetValueForCountry(engMgr.DataCache.UserT3, "Line25_1", "Line34", "", 0) +
                          GetValueForCountry(engMgr.DataCache.UserT4PS, "Line37", "Line39", "", 0) +
                          GetValueForCountry(engMgr.DataCache.T5013, "Line55", "Line81", "", 0) +
                          GetValueForCountry(engMgr.DataCache.T5013, "Line156", "Line81", "", 0);

            t2209.ForTcn1N += GetValueForCountry(engMgr.DataCache.UserT3, "Line25", "Line34", "T", 0) +
                          GetValueForCountry(engMgr.DataCache.UserT3, "Line25_1", "Line34", "T", 0) +
                          GetValueForCountry(engMgr.DataCache.UserT4PS, "Line37", "Line39", "T", 0) +
                          GetValueForCountry(engMgr.DataCache.T5013, "Line55", "Line81", "T", 0) +
                          GetValueForCountry(engMgr.DataCache.T5013, "Line156", "Line81", "T", 0);

            // A zero tax clears the income, and an income that truncates to zero clears the tax.
            // For example, an income of 0.6 gives (int)0.6 == 0, so its tax becomes 0.
            if (Zero(t2209.ForTcn1N))
                t2209.ForIcn1N = 0;
            if ((int)t2209.ForIcn1N == 0)
                t2209.ForTcn1N = 0;
            // The combined tax is capped at DolMultiply(income, 0.15) whenever it exceeds that
            // amount by more than 1.
            if (t2209.ForTcn1N > DolMultiply(t2209.ForIcn1N, 0.15) + 1)
                t2209.ForTcn1N = DolMultiply(t2209.ForIcn1N, 0.15);

            // The existing ForIcn1 and ForTcn1 amounts are added after the cap, so they are never
            // limited by it.
            t2209.ForIcn1N += t2209.ForIcn1;
            t2209.ForTcn1N += t2209.ForTcn1;

            // Slot 1 repeats the slot 0 steps: T5 adjustment, slip additions, zero-pairing, cap,
            // then the existing ForIcn2 and ForTcn2 amounts.
            t2209.ForIcn2N = GetValueForCountry(engMgr.DataCache.T5, "Line15", "Line16", "", 1);
            t2209.ForTcn2N = GetValueForCountry(engMgr.DataCache.T5, "Line15", "Line16", "T", 1);

            if (t2209.ForTcn2N > DolMultiply(t2209.ForIcn2N, 0.15) + 1)
            {
                double test = DolMultiply(t2209.ForIcn2N, 0.15);
                double tcnline4 = Sub(t2209.ForTcn2N, test);

                if (tcnline4 > 1)
                {
                    if (userNetIncome.IsLine232_2_1_1Null() || !IsChecked(userNetIncome.Line232_2_1_1))
                    {
                        t2209.ForIcn2N = Sub(t2209.ForIcn2N, tcnline4);
                        t2209.ForTcn2N = DolMultiply(t2209.ForIcn2N, 0.15);
                    }
                }
            }
            t2209.ForIcn2N += GetValueForCountry(engMgr.DataCache.UserT3, "Line25", "Line34", "", 1) +
                          GetValueForCountry(engMgr.DataCache.UserT3, "Line25_1", "Line34", "", 1) +
                          GetValueForCountry(engMgr.DataCache.UserT4PS, "Line37", "Line39", "", 1) +
                          GetValueForCountry(engMgr.DataCache.T5013, "Line55", "Line81", "", 1) +
                          GetValueForCountry(engMgr.DataCache.T5013, "Line156", "Line81", "", 1);

            t2209.ForTcn2N += GetValueForCountry(engMgr.DataCache.UserT3, "Line25", "Line34", "T", 1) +
                          GetValueForCountry(engMgr.DataCache.UserT3, "Line25_1", "Line34", "T", 1) +
                          GetValueForCountry(engMgr.DataCache.UserT4PS, "Line37", "Line39", "T", 1) +
                          GetValueForCountry(engMgr.DataCache.T5013, "Line55", "Line81", "T", 1) +
                          GetValueForCountry(engMgr.DataCache.T5013, "Line156", "Line81", "T", 1);

            if (Zero(t2209.ForTcn2N))
                t2209.ForIcn2N = 0;
            if ((int)t2209.ForIcn2N == 0)
                t2209.ForTcn2N = 0;
            if (t2209.ForTcn2N > DolMultiply(t2209.ForIcn2N, 0.15) + 1)
                t2209.ForTcn2N = DolMultiply(t2209.ForIcn2N, 0.15);

            t2209.ForIcn2N += t2209.ForIcn2;
            t2209.ForTcn2N += t2209.ForTcn2;

            // Slot 2 follows the same sequence, with ForIcn3 and ForTcn3 added last.
            t2209.ForIcn3N = GetValueForCountry(engMgr.DataCache.T5, "Line15", "Line16", "", 2);
            t2209.ForTcn3N = GetValueForCountry(engMgr.DataCache.T5, "Line15", "Line16", "T", 2);

            if (t2209.ForTcn3N > DolMultiply(t2209.ForIcn3N, 0.15) + 1)
            {
                double test = DolMultiply(t2209.ForIcn3N, 0.15);
                double tcnline4 = Sub(t2209.ForTcn3N, test);

                if (tcnline4 > 1)
                {
                    if (userNetIncome.IsLine232_2_1_1Null() || !IsChecked(userNetIncome.Line232_2_1_1))
                    {
                        t2209.ForIcn3N = Sub(t2209.ForIcn3N, tcnline4);
                        t2209.ForTcn3N = DolMultiply(t2209.ForIcn3N, 0.15);
                    }
                }
            }
            t2209.ForIcn3N += GetValueForCountry(engMgr.DataCache.UserT3, "Line25", "Line34", "", 2) +
                          GetValueForCountry(engMgr.DataCache.UserT3, "Line25_1", "Line34", "", 2) +
                          GetValueForCountry(engMgr.DataCache.UserT4PS, "Line37", "Line39", "", 2) +
                          GetValueForCountry(engMgr.DataCache.T5013, "Line55", "Line81", "", 2) +
                          GetValueForCountry(engMgr.DataCache.T5013, "Line156", "Line81", "", 2);

            t2209.ForTcn3N += GetValueForCountry(engMgr.DataCache.UserT3, "Line25", "Line34", "T", 2) +
                          GetValueForCountry(engMgr.DataCache.UserT3, "Line25_1", "Line34", "T", 2) +
                          GetValueForCountry(engMgr.DataCache.UserT4PS, "Line37", "Line39", "T", 2) +
                          GetValueForCountry(engMgr.DataCache.T5013, "Line55", "Line81", "T", 2) +
                          GetValueForCountry(engMgr.DataCache.T5013, "Line156", "Line81", "T", 2);

            if (Zero(t2209.ForTcn3N))
                t2209.ForIcn3N = 0;

            if ((int)t2209.ForIcn3N == 0)
                t2209.ForTcn3N = 0;

            if (t2209.ForTcn3N > DolMultiply(t2209.ForIcn3N, 0.15) + 1)
                t2209.ForTcn3N = DolMultiply(t2209.ForIcn3N, 0.15);

            t2209.ForIcn3N += t2209.ForIcn3;
            t2209.ForTcn3N += t2209.ForTcn3;

            // The income total truncates each slot before adding, while the tax total L431 keeps
            // the cents.
            t2209.L433 = (int)t2209.ForIcn1N + (int)t2209.ForIcn2N + (int)t2209.ForIcn3N;
            t2209.L431 = t2209.ForTcn1N + t2209.ForTcn2N + t2209.ForTcn3N;

            // The B slots combine the existing amounts with the T3 Line24/Line33 values. They get
            // the same zero-pairing but no 0.15 cap.
            t2209.ForBIcn1N = t2209.ForBIcn1 + GetValueForCountry(engMgr.DataCache.UserT3, "Line24", "Line33", "", 0);
            t2209.ForBTcn1N = t2209.ForBTcn1 + GetValueForCountry(engMgr.DataCache.UserT3, "Line24", "Line33", "T", 0);

            if (Zero(t2209.ForBTcn1N))
                t2209.ForBIcn1N = 0;
            if ((int)t2209.ForBIcn1N == 0)
                t2209.ForBTcn1N = 0;

            t2209.ForBIcn2N = t2209.ForBIcn2 + GetValueForCountry(engMgr.DataCache.UserT3, "Line24", "Line33", "", 1);
            t2209.ForBTcn2N = t2209.ForBTcn2 + GetValueForCountry(engMgr.DataCache.UserT3, "Line24", "Line33", "T", 1);

            if (Zero(t2209.ForBTcn2N))
                t2209.ForBIcn2N = 0;

            if ((int)t2209.ForBIcn2N == 0)
                t2209.ForBTcn2N = 0;

            t2209.ForBIcn3N = t2209.ForBIcn3 + GetValueForCountry(engMgr.DataCache.UserT3, "Line24", "Line33", "", 2);
            t2209.ForBTcn3N = t2209.ForBTcn3 + GetValueForCountry(engMgr.DataCache.UserT3, "Line24", "Line33", "T", 2);

            if (Zero(t2209.ForBTcn3N))
                t2209.ForBIcn3N = 0;

            if ((int)t2209.ForBIcn3N == 0)
                t2209.ForBTcn3N = 0;

            // As with L433, each B income slot is truncated before summing, while the tax total
            // L434 keeps the cents.
            t2209.L439 = (int)t2209.ForBIcn1N + (int)t2209.ForBIcn2N + (int)t2209.ForBIcn3N;
            t2209.L434 = t2209.ForBTcn1N + t2209.ForBTcn2N + t2209.ForBTcn3N;

            Netfile.L6089 = Line6089;

            // Reset so that L9907 stays zero unless the conditions below hold.
            Netfile.L9907 = 0;

            // The first UserT4RIF row's Line22_1 text is later compared with "Y".
            string filetax778Line22_1 = engMgr.FindTable("UserT4RIF").Rows[0]["Line22_1"].ToString();

            if (!ZeroDol(userIncome.Line115))
            {
                // When Line115 has an amount and the user is 65 or older, bankrupt, or has the "Y"
                // flag, L9907 becomes the sum of the listed T4A, T5 and T4RIF boxes.
                if (UserAge() >= 65 || engMgr.IsBankrupt || filetax778Line22_1.Equals("Y"))
                {
                    Netfile.L9907 = GetMultiValue("UserT4A", "Line24") + GetMultiValue("UserT4A", "Line24_1") + GetMultiValue("UserT5", "Line19") + GetMultiValue("UserT4RIF", "Line16") + GetMultiValue("UserT4RIF", "Line20");
                }

            }

            // L9917 is 7 only for a user aged 65 or older whose Line113 is zero; every other case
            // stores 0.
            if (UserAge() >= 65)
            {
                if (Zero(userIncome.Line113))
                {
                    Netfile.L9917 = 7;

                }
                else
                {
                    Netfile.L9917 = 0;
                }
            }
            else
            {
                Netfile.L9917 = 0;
            }

            Netfile.L5773 = 0;

            // The first branch repeats the L5522_5/L5522_b test. Otherwise, with L5522_2 checked,
            // L5773 is 1 only when the stored SpouseDOD has eight characters and its first four
            // parse to TAX_YEAR.
            if (engMgr.IsChecked("NETFILE", "L5522_5") && !engMgr.IsChecked("NETFILE", "L5522_b"))
            {
                Netfile.L5773 = 1;

            }
            else if (engMgr.IsChecked("NETFILE", "L5522_2"))
            {
                string spouseDOD = engMgr.GetData("UserInfo", "SpouseDOD").ToString();
                if (spouseDOD.Length == 8)
                {
                    Convert.ToInt32(spouseDOD.Substring(4, 2));
                    Convert.ToInt32(spouseDOD.Substring(6, 2));
                    if (Convert.ToInt32(spouseDOD.Substring(0, 4)) == TaxEngineManager.TAX_YEAR)
                    {
                        Netfile.L5773 = 1;
                    }
                }
            }

            // A zero Line214 clears the listed UserT778 and NETFILE fields together, so none of
            // them keeps an old value.
            if (Zero(userNetIncome.Line214))
            {
                engMgr.SetData("UserT778", "LineB1_1", 0);
                engMgr.SetData("NETFILE", "L9903", 0d);
                engMgr.SetData("UserT778", "LineB2_2", 0);
                engMgr.SetData("UserT778", "LineB3_1", 0);
                engMgr.SetData("NETFILE", "L9971", 0d);
                engMgr.SetData("NETFILE", "L9972", 0d);
                engMgr.SetData("UserT778", "L6795", 0);
                engMgr.SetData("UserT778", "L6794", 0);
                engMgr.SetData("UserT778", "Line6796", 0);
                engMgr.SetData("UserT778", "Line6798", 0);
                engMgr.SetData("UserT778", "Line6801", 0);
                engMgr.SetData("UserT778", "LineB6_3", 0);
            }

            // L5031 is reset, then takes Line308 for Quebec or when the T4 Line17 total is
            // nonzero, and L308 is cleared in that case. L5031 may later be raised to 0.01.
            Netfile.L5031 = 0;
            if (isQuebec || Nzero(GetMultiValue("T4", "Line17")))
            {
                Netfile.L5031 = userFederalTax.Line308;
                Netfile.L308 = 0;
            }

            // For Quebec, a nonzero Line310 moves from L310 into L5032.
            Netfile.L310 = userFederalTax.Line310;
            Netfile.L5032 = 0;
            if (isQuebec && Nzero(userFederalTax.Line310))
            {
                Netfile.L5032 = userFederalTax.Line310;
                Netfile.L310 = 0;
            }

            // L9922 is 7 only when Line207 has a value and Line206 does not.
            if (Nzero(userNetIncome.Line207) && Zero(userNetIncome.Line206))
            {
                Netfile.L9922 = 7;
            }
            else
            {
                Netfile.L9922 = 0;
            }

            Netfile.L9914 = 0;
            if (ProvSymbol.Equals("MB") && Nzero(P479.Line18) && Zero(P479.Line19))
            {
                Netfile.L9914 = 7;
            }

            if (ProvSymbol.Equals("ON"))
            {
                // Example: a stored L6327 of "12345" is left-padded to "000012345" and then
                // prefixed to give "*000012345". An answer other than "TcYes" or "TcNo" leaves
                // L6326 at 0.
                if (GetString(P479, "L6326").Equals("TcYes"))
                {
                    Netfile.L6326 = 1;
                    Netfile.L6327 = GetString(P479, "L6327");
                    while (Netfile.L6327.Length < 9)
                    {
                        Netfile.L6327 = "0" + Netfile.L6327;
                    }

                    Netfile.L6327 = "*" + Netfile.L6327;
                }
                else if (GetString(P479, "L6326").Equals("TcNo"))
                {
                    Netfile.L6326 = 2;
                    Netfile.L6327 = "";
                }
                else
                {
                    Netfile.L6326 = 0;
                    Netfile.L6327 = "";
                }

                // In Ontario, Line466 is cleared whenever Line465 is zero.
                if (Zero(userTaxResult.Line465))
                {
                    userTaxResult.Line466 = 0;
                }
            }

            Netfile.L8001 = 0;
            if (ProvSymbol.Equals("NT") && IsMaried && Nzero(P479.Line8) && Zero(P479.Line11))
            {
                Netfile.L8001 = 7;
            }

            // Line410 is capped at Line406 only when T691 L95 is zero.
            if (userNetFederalTax.Line410 > userNetFederalTax.Line406 && Zero(GetValue(engMgr.DataCache.T691, "L95")))
            {
                userNetFederalTax.Line410 = userNetFederalTax.Line406;
            }

            Netfile.L5351 = GetMultiValue("UserT4AOAS", "Line20") + userNetIncome.Line232_7;

            // L5330 ends as 0, 1 or 2. It is 2 when some T5013 row with an empty Line3 has any of
            // the listed boxes nonzero. It is 1 when no such row exists but some row has a Line3
            // or all of those boxes zero. It stays 0 if Line122 is zero or the table is absent.
            Netfile.L5330 = 0;

            DataTable multiT5013 = engMgr.FindTable("T5013");

            if (NzeroDol(userIncome.Line122) && multiT5013 != null)
            {
                for (int i = 0; i < multiT5013.Rows.Count; i++)
                {
                    try
                    {
                        TaxDataRep.T5013Row t5013 = engMgr.DataCache.T5013.Rows[i] as TaxDataRep.T5013Row;
                        if ((!t5013.IsLine3Null() && t5013.Line3.Length > 0) ||
                            (Zero(t5013.Line20) && Zero(t5013.Line20_1) && Zero(t5013.Line21) && Zero(t5013.Line22) && Zero(t5013.Line35) &&
                            Zero(t5013.Line37) && Zero(t5013.Line41) && Zero(t5013.Line43)))
                        {
                            // Guarded by == 0 so that a later qualifying row cannot replace a 2
                            // already set by an earlier row.
                            if (Netfile.L5330 == 0)
                                Netfile.L5330 = 1;
                        }
                        else if (t5013.IsLine3Null() || t5013.Line3.Length == 0)
                        {
                            if (Nzero(t5013.Line20) || Nzero(t5013.Line20_1) || Nzero(t5013.Line21) || Nzero(t5013.Line22) || Nzero(t5013.Line35) ||
                                  Nzero(t5013.Line37) || Nzero(t5013.Line41) || Nzero(t5013.Line43))
                                Netfile.L5330 = 2;

                        }
                    }
                    catch (Exception) { }//No matching row
                }
            }


            // Runs only while L5549 is zero. Whenever L5549 is set to 1, a zero L5034 is raised to
            // 0.01.
            if (Zero(Netfile.L5549))
            {
                if ((Zero(Netfile.L5548) && Nzero(userIncome.Line101))
                    || Nzero(GetValue(engMgr.DataCache.T1212, "Line4"))
                    || Nzero(Netfile.L5347))
                {
                    Netfile.L5549 = 1;
                    if (Zero(Netfile.L5034))
                        Netfile.L5034 = 0.01;
                }

                DataRowCollection T4Rows = GetRows("T4");
                double block55 = 0;

                // The first T4 with a nonzero Line14 outside Quebec sets L5549 and breaks the
                // loop, which also stops the Quebec sum. Quebec slips add into block55 only while
                // L5548 is 0 or 1.
                foreach (DataRow T4row in T4Rows)
                {
                    double block14 = Convert.ToDouble(T4row["Line14"]);
                    bool notQC = !ProvicialSymbol(T4row["Line10"].ToString()).Equals("QC");

                    if (NzeroDol(block14))
                    {
                        if (notQC)
                        {
                            Netfile.L5549 = 1;
                            if (Zero(Netfile.L5034))
                                Netfile.L5034 = 0.01;
                            break;
                        }
                        else if (Zero(Netfile.L5548) || Netfile.L5548 == 1)
                        {
                            block55 += block14;
                        }
                    }
                }

                // A nonzero Quebec total replaces L5548.
                if (Nzero(block55))
                    Netfile.L5548 = block55;
            }

            // An L5548 other than 0 or 1 with a zero L5033 raises L5033, and a zero L5031, to
            // 0.01.
            if (Nzero(Netfile.L5548) && Netfile.L5548 != 1 && Zero(Netfile.L5033))
            {
                Netfile.L5033 = 0.01;

                if (Zero(Netfile.L5031))
                    Netfile.L5031 = 0.01;
            }

            // Applies the 0.01 rule again for an L5549 that was already set before this method
            // ran.
            if (Nzero(Netfile.L5549) && Zero(Netfile.L5034))
                Netfile.L5034 = 0.01;

        }

        /// <summary>
        /// The base class reports no SFD records, and overriding processors supply their own
        /// answer. SFDCount queries this property on other processors.
        /// </summary>
        public virtual bool HasSFDRecords
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Forwards to HasSFDRecords, so a subclass changes printing by overriding that property.
        /// </summary>
        public bool ShouldPrint            
        {
            get
            {
                return HasSFDRecords;
            }
        }

        /// <summary>
        /// Asked once per T5013 row index by SFDCount. The base returns false for every row.
        /// </summary>
        protected virtual bool T5013HasSFDRecords(int rowIdx)
        {
            return false;
        }

        /// <summary>
        /// Counts one for each T5013 row reporting SFD records and one for each processor found in
        /// the fixed slot ranges: T2124P1 0–23, T2042P1 0–5, T1163P1 0, T776P1 below T776COUNT and
        /// T777 0–2. It also adds each of the first three TL2 rows that has a nonzero L8523, L9200
        /// or L8528. Slots without a processor add nothing.
        /// </summary>
        private int SFDCount
        {
            get
            {
                int count = 0;

                DataTable table = engMgr.FindTable("T5013");
                for (int i = 0; i < table.Rows.Count; ++i)
                {

                    if (T5013HasSFDRecords(i))
                    {
                        ++count;
                    }

                }

                for (int i = 0; i < 24; i++)
                {
                    TaxFormProcessor processor = engMgr.GetProcessor("T2124P1", i);
                    if (processor != null)
                    {
                        if(processor.HasSFDRecords)
                        {
                            ++count;
                        }

                    }
                }
                for (int i = 0; i < 6; i++)
                {
                    TaxFormProcessor processor = engMgr.GetProcessor("T2042P1", i);
                    if (processor != null)
                    {
                        if (processor.HasSFDRecords)
                        {
                            ++count;
                        }

                    }
                }
                TaxFormProcessor processor2 = engMgr.GetProcessor("T1163P1", 0);
                if (processor2 != null)
                {
                    if (processor2.HasSFDRecords)
                    {
                        ++count;
                    }

                }
                for (int i = 0; i < TaxFormT776Processor.T776COUNT; i++)
                {
                    TaxFormProcessor processor = engMgr.GetProcessor("T776P1", i);
                    if (processor != null)
                    {
                        if (processor.HasSFDRecords)
                        {
                            ++count;
                        }

                    }
                }
                for (int i = 0; i < 3; i++)
                {
                    TaxFormProcessor processor = engMgr.GetProcessor("T777", i);
                    if (processor != null)
                    {
                        if (processor.HasSFDRecords)
                        {
                            ++count;
                        }

                    }
                }

                for (int i = 0; i < 3; i++)
                {
                    // TL2 may hold fewer than three rows, and the missing indexes are skipped.
                    if (i >= engMgr.DataCache.TL2.Rows.Count)
                    {
                        continue;
                    }
                    TaxDataRep.TL2Row row = engMgr.DataCache.TL2.Rows[i] as TaxDataRep.TL2Row;
                    if (Nzero(row.L8523) || Nzero(row.L9200) || Nzero(row.L8528))
                    {
                        ++count;
                    }
                }

                return count;
            }
        }

        /// <summary>
        /// The DateTime constructor throws for an impossible combination, such as month 13 or 30
        /// February, and that exception becomes false.
        /// </summary>
        public bool DateIsValid(int year, int month, int day)
        {
            try
            {
                DateTime test = new DateTime(year, month, day);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Expects yyyyMMdd in the first eight characters. A shorter string makes Substring throw,
        /// and non-digit text makes Convert.ToInt32 throw, so both return false. Characters after
        /// the eighth are ignored.
        /// </summary>
        public bool DateIsValid(string date)
        {
            try
            {
                int year = Convert.ToInt32(date.Substring(0, 4));
                int month = Convert.ToInt32(date.Substring(4, 2));
                int day = Convert.ToInt32(date.Substring(6, 2));

                DateTime test = new DateTime(year, month, day);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Appends messages to errors and never throws for malformed dates. Both strings must be
        /// non-null because Length is read first. A missing date of the wrong length stops all
        /// further checks.
        /// </summary>
        protected void FiscalDateCheck(StringCollection errors, string from_date, string to_date, bool isLast, string CCRAForm)
        {
            bool hasError = false;
            if (from_date.Length != 8)
            {
                // No fiscal year start date on form
                errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.FiscalYearStartError, CCRAForm));
                hasError = true;
            }
            if (to_date.Length != 8)
            {
                // No fiscal year end date on form
                errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.MissFiscalYearEnd, CCRAForm));
                hasError = true;
            }

            if (!hasError)
            {
                // The -1 defaults remain when parsing fails. The DateTime constructor then throws
                // below, so a non-numeric date reports a day error and also a year error.
                int year1 = -1, month1 = -1, day1 = -1;
                int year2 = -1, month2 = -1, day2 = -1;

                try
                {
                    year1 = Convert.ToInt32(from_date.Substring(0, 4));
                    month1 = Convert.ToInt32(from_date.Substring(4, 2));
                    day1 = Convert.ToInt32(from_date.Substring(6, 2));

                    year2 = Convert.ToInt32(to_date.Substring(0, 4));
                    month2 = Convert.ToInt32(to_date.Substring(4, 2));
                    day2 = Convert.ToInt32(to_date.Substring(6, 2));
                }
                catch (Exception ex) { }

                bool isCheckedNum = true;
                // Used only when both constructors succeed, because isCheckedNum guards the
                // comparison.
                DateTime dateStart = DateTime.Now;
                DateTime dateEnd = DateTime.Now;

                //Exception throwed if invalid parameter for date class constructor
                try
                {
                    dateStart = new DateTime(year1, month1, day1);
                }
                catch (Exception ex)
                {
                    // Invalid value for fiscal year start date
                    errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.FiscalYearStartDayError, CCRAForm));
                    isCheckedNum = false;
                }

                try
                {
                    dateEnd = new DateTime(year2, month2, day2);
                }
                catch (Exception ex)
                {
                    // Invalid value for fiscal year end date
                    errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.FiscalYearEndDayError, CCRAForm));
                    isCheckedNum = false;
                }

                // fiscal year end must be later than the fiscal year start
                if (isCheckedNum && (dateEnd.CompareTo(dateStart) <= 0))
                {
                    // fiscal year end should be after start date
                    errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.FiscalYearEndStartError, CCRAForm));
                }

                // The start year must be TAX_YEAR or the year before, and the end year must be
                // TAX_YEAR or the year after.
                if (year1 != TaxEngineManager.TAX_YEAR && year1 != (TaxEngineManager.TAX_YEAR - 1))
                {
                    // start yr not tax yr
                    errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.FromDateYearError, CCRAForm));
                }

                if (year2 != TaxEngineManager.TAX_YEAR && year2 != (TaxEngineManager.TAX_YEAR + 1))
                {
                    //end yr not tax yr
                    errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.FiscalYearEndError, CCRAForm));
                }

                // Rejects an end year before the start year, a span of more than one calendar
                // year, or more than 366 days. The 366-day limit lets a period running through a
                // leap day pass.
                if ((year2 - year1) > 1 || (year2 - year1) < 0 || (dateEnd - dateStart).TotalDays > 366)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.FiscalYearMoreThanOneYear, CCRAForm));
                }
            }
        }
        #region Netfile Validation
        /// <summary>
        /// Each read returns a new empty collection in the base class, and overrides supply the
        /// real messages.
        /// </summary>
        protected virtual StringCollection NetfileErrors
        {
            get
            {
                StringCollection errors = new StringCollection();
                return errors;
            }
        }

        /// <summary>
        /// As with NetfileErrors, the base returns a fresh empty collection on each read.
        /// </summary>
        protected virtual StringCollection NetfileWarnings
        {
            get
            {
                StringCollection errors = new StringCollection();
                return errors;
            }
        }
        #endregion
        /// <summary>
        /// True only when every listed UserIncome line truncates to zero, so a value of 0.99 counts
        /// as no income. A line whose read throws is skipped rather than counted as income.
        /// </summary>
        private bool NoIncome
        {
            get
            {
                int[] tableRows = { 101, 102, 104, 113, 114, 115, 116, 117, 119, 120, 121, 122, 125, 126, 127, 128, 129, 130, 135, 137, 139, 141, 143, 147 };
                for (int i = 0; i < tableRows.GetLength(0); i++)
                {
                    try
                    {
                        if (Nzero((int)GetValue(engMgr.DataCache.UserIncome, "Line" + Convert.ToString(tableRows[i]))))
                        {
                            return false;
                        }
                    }
                    catch (Exception) { }
                }
                return true;
            }
        }
    }
}
