/*
 * Computes Quebec return rows TP_O, TP_P (with its work row TP_P1), TP_Q, TP_R and TP_S for the
 * current taxpayer, and says which of them must be produced. Each Process method reads
 * already-computed values from TP_D, TP_L, TP_D154, slip tables (RL1, RL2, RL5, RL8, T4) and, when
 * the return is linked, the spouse's data, then writes line values back into the rows. The Require
 * properties test lines those methods produced, so they only give meaningful answers after the
 * matching Process call. ProcessSP reads the TP_S Line20 amounts that ProcessSS caps. ProcessSQ
 * writes TP_D.Line245 and Line451_1. RequireSR also writes TP_R.Line34P as a side effect.
 */
using System.Collections.Specialized;

namespace ZenleRex.TaxEngine
{
    #region using

    using System;
    using System.Data;

    #endregion

    public partial class QuebecTaxProcessor : ProvincialTaxProcessor
    {
        #region TP_O
        /// <summary>
        /// Adds the TP_D child and spouse counts into Line22 and subtracts VAL_SOLine23 to get
        /// Line25. It can fill the spouse identity lines and caps Line30. Line32–Line35 are
        /// computed only when both name lines (Line12, Line14) hold text; otherwise they are
        /// zeroed.
        /// </summary>
        private void ProcessSO()
        {

            //Children under 18

            TP_O.Line20 = TP_D.Line275;//this number is fetched after TP_D is processed

            //Spouse in the household
            TP_O.Line21 = TP_D.Line51;//this number is fetched after TP_D is processed

            TP_O.Line22 = TP_O.Line20 + TP_O.Line21;

            TP_O.Line23 = VAL_SOLine23;


            TP_O.Line25 = Sub(TP_O.Line22, TP_O.Line23);

            // Runs only when the column being processed is IsSp and the taxpayer is married, so
            // recalculations started by other columns leave Line10–Line18 as they are.
            if (ProcessingColName.Equals("IsSp") && IsQcMaried)
            {
                if (IsChecked(TP_O, "IsSp"))
                {
                    TP_O.Line10 = "Conjoint";
                    TP_O.Line12 = userInfo.IsSpouseLastNameNull() ? "" : userInfo.SpouseLastName;
                    TP_O.Line14 = userInfo.IsSpouseFirstNameNull() ? "" : userInfo.SpouseFirstName;
                    TP_O.Line16 = userInfo.IsSpouseSINNull() ? 0 : userInfo.SpouseSIN;
                    TP_O.Line18 = userInfo.IsSpouseDOBNull() ? "" : userInfo.SpouseDOB;
                }
                else
                {
                    // Unchecking IsSp blanks the identity lines, which also makes the
                    // Line12/Line14 test below fail and zeroes Line32–Line35.
                    TP_O.Line10 = "";
                    TP_O.Line12 = "";
                    TP_O.Line14 = "";
                    TP_O.Line16 = 0;
                    TP_O.Line18 = "";
                }
            }

            // The cap is applied before Line30 is multiplied at Line32, so an over-limit amount
            // never reaches the product.
            if (DblGreater(TP_O.Line30, VAL_SOLine30Max))
            {
                TP_O.Line30 = VAL_SOLine30Max;
            }

            if (!TP_O.IsLine12Null() && TP_O.Line12.Length != 0 && !TP_O.IsLine14Null() && TP_O.Line14.Length != 0)
            {
                TP_O.Line32 = DolMultiply(TP_O.Line30, VAL_SOLine32Per);

                TP_O.Line33 = DolMultiply(TP_O.Line25, VAL_SOLine33Per);


                TP_O.Line35 = Sub(TP_O.Line32, TP_O.Line33);

            }

            else
            {
                TP_O.Line32 = 0.0;
                TP_O.Line33 = 0.0;
                TP_O.Line35 = 0.0;

            }
        }
        #endregion

        #region SP

        /// <summary>
        /// True when TP_P.Line90 (set by ProcessSP) is nonzero, or when both Line50_1 and Line50_2
        /// contain non-blank text, even if the total is zero.
        /// </summary>
        public bool RequireSP
        {
            get
            {
                string l501 = GetString("TP_P", "Line50_2");
                string l502 = GetString("TP_P", "Line50_1");
                return Nzero(TP_P.Line90) || (l501.Trim().Length > 0 && l502.Trim().Length > 0);
            }
        }

        /// <summary>
        /// Unlike RequireSP, ignores the Line50 text fields and depends only on the computed total.
        /// </summary>
        public bool RequireSP_XML
        {
            get
            {
                return Nzero(TP_P.Line90);
            }
        }


        /// <summary>
        /// Fills L50_1 with at most the first four characters of Line50_1, so "123456" becomes
        /// "1234" and "12" stays "12". A null Line50_1 gives "".
        /// </summary>
        private void NetfilePrepSP()
        {
            TaxQCDataRep.TP_PRow row = (TaxQCDataRep.TP_PRow)_qcDataRep.TP_P.Rows[rowId];
            if (!row.IsLine50_1Null() && row.Line50_1.Length > 4)
                row.L50_1 = row.Line50_1.Substring(0, 4);
            else if (!row.IsLine50_1Null())
                row.L50_1 = row.Line50_1;
            else row.L50_1 = "";
        }
        /// <summary>
        /// Returns true at the first dependant row that has no address (null or empty) and a
        /// relation accepted by ValidChild2. A row with an address never counts.
        /// </summary>
        private bool HasDependantChildForSP
        {
            get
            {
                foreach (TaxDataRep.DependantRow row in engMgr.DataCache.Dependant.Rows)
                {
                    if (row.IsaddrNull() || row.addr.Length == 0)
                    {
                        if (!row.IsrelatNull() && ValidChild2(row.relat))
                            return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Settles eligibility and the ClaimIt/ClaimNot boxes, then builds income totals for the
        /// taxpayer and spouse and the household count Line54. It fills one TP_P1 column set,
        /// "_1_x" when married and "_2_x" otherwise, and Line90 = Line88 + Line89.
        /// </summary>
        private void ProcessSP()
        {
            // These locals hide the class-level rows of the same names inside this method. The
            // local TP_P is what RequireSP's member TP_P is compared against, so both must point
            // at the row at rowId. D154 always uses row 0.
            TaxQCDataRep.TP_PRow TP_P = ((TaxQCDataRep.TP_PRow)_qcDataRep.TP_P.Rows[rowId]);
            TaxQCDataRep.TP_LRow TP_L = ((TaxQCDataRep.TP_LRow)_qcDataRep.TP_L.Rows[rowId]);
            TaxQCDataRep.TP_D154Row D154 = ((TaxQCDataRep.TP_D154Row)_qcDataRep.TP_D154.Rows[0]);

            TaxQCDataRep.TP_SRow TP_S = ((TaxQCDataRep.TP_SRow)_qcDataRep.TP_S.Rows[rowId]);

            #region Early Retirement Check

            // IsCannotAdp is true when the Line6_1 value exceeds 3 and no addressless child
            // dependant exists. For example, 4 with no such child makes the taxpayer ineligible.
            int childCare = GetInt(engMgr.DataCache.UserSchedule11, "Line6_1");

            bool IsMaried = IsQcMaried;

            bool IsCannotAdp = childCare > 3 && !HasDependantChildForSP;

            // Eligible when the taxpayer is 18 or older, or married, is not blocked by
            // IsCannotAdp, and resides in Quebec on December 31.
            bool IsAdpElg = (UserAge() >= 18 || (UserAge() < 18 && IsMaried)) && !IsCannotAdp && IsQCResidentOnDec31;
            // Any nonzero TP_S Line20_1–Line20_4 amount forces ClaimIt to "N" and ineligibility,
            // overriding the user's boxes. ClaimNot is left as is.
            if (!Zero(TP_S.Line20_1 + TP_S.Line20_2 + TP_S.Line20_3 + TP_S.Line20_4))
            {
                TP_P.ClaimIt = "N";
                IsAdpElg = false;
            }
            else
            {
                // With neither box checked, an eligible taxpayer defaults to ClaimIt. When both
                // are checked, the EntryColumnName tests let the box being edited win. A checked
                // ClaimIt forces IsAdpElg true even if the rules above made it false.
                if (!IsChecked(TP_P, "ClaimIt") && !IsChecked(TP_P, "ClaimNot") && IsAdpElg)
                {
                    TP_P.ClaimIt = "Y";
                    TP_P.ClaimNot = "N";
                }
                else if (IsChecked(TP_P, "ClaimIt") && !TaxApplication.CurrentEngineManager.EntryColumnName.Equals("ClaimNot"))
                {
                    TP_P.ClaimNot = "N";
                    IsAdpElg = true;
                }
                else if (IsChecked(TP_P, "ClaimNot") && !TaxApplication.CurrentEngineManager.EntryColumnName.Equals("ClaimIt"))
                {
                    TP_P.ClaimIt = "N";
                    IsAdpElg = false;
                }
            }
            #endregion

            // Line10 is TP_D Line101 + Line105 minus the GetMultiValue total of RL1 L211.
            TP_P.Line10 = Sub(TP_D.Line101 + TP_D.Line105,
                GetMultiValue(engMgr.DataCache.RL1, "L211"));
            TP_P.Line12 = TP_D.Line107;
            TP_P.Line13 = D154.Line3_1;
            // Only positive TP_L Line22–Line26 amounts are added. For example, 500, -200, 0, 300,
            // 0 gives 800.
            TP_P.Line14 = 0.0;
            if (TP_L.Line22 > 0.0) TP_P.Line14 += TP_L.Line22;
            if (TP_L.Line23 > 0.0) TP_P.Line14 += TP_L.Line23;
            if (TP_L.Line24 > 0.0) TP_P.Line14 += TP_L.Line24;
            if (TP_L.Line25 > 0.0) TP_P.Line14 += TP_L.Line25;
            if (TP_L.Line26 > 0.0) TP_P.Line14 += TP_L.Line26;
            TP_P.Line15 = GetValue(_qcDataRep.TP_D154, "Line12");
            TP_P.Line18 = TP_P.Line10 + TP_P.Line12 + TP_P.Line13 + TP_P.Line14 + TP_P.Line15;
            TP_P.Line22 = TP_D.Line293;
            TP_P.Line29 = Sub(TP_P.Line18, TP_P.Line22);


            // Spouse lines come from the spouse's data only when linked. They are zeroed for an
            // unmarried taxpayer. For a married but unlinked taxpayer, Line30–Line34 and Line42
            // keep their stored values. Line35 is never assigned here but is read at Line38.
            if (_isQcLinked)
            {
                TaxQCDataRep.TP_LRow SP_L = ((TaxQCDataRep.TP_LRow)_spDataRep.TP_L.Rows[rowId]);
                TaxQCDataRep.TP_D154Row SP_D154 = ((TaxQCDataRep.TP_D154Row)_spDataRep.TP_D154.Rows[0]);

                TP_P.Line30 = SP_D.Line101 + SP_D.Line105;
                TP_P.Line32 = SP_D.Line107;
                TP_P.Line33 = SP_D154.Line3_1;
                TP_P.Line34 = 0.0;
                if (SP_L.Line22 > 0.0) TP_P.Line34 += SP_L.Line22;
                if (SP_L.Line23 > 0.0) TP_P.Line34 += SP_L.Line23;
                if (SP_L.Line24 > 0.0) TP_P.Line34 += SP_L.Line24;
                if (SP_L.Line25 > 0.0) TP_P.Line34 += SP_L.Line25;
                if (SP_L.Line26 > 0.0) TP_P.Line34 += SP_L.Line26;
                TP_P.Line42 = SP_D.Line293;
            }
            else if (!IsQcMaried)
            {
                TP_P.Line30 = 0;
                TP_P.Line32 = 0;
                TP_P.Line33 = 0;
                TP_P.Line34 = 0;
                TP_P.Line42 = 0;
            }

            if (IsQcMaried)
            {
                TP_P.Line38 = TP_P.Line30 + TP_P.Line32 + TP_P.Line33 + TP_P.Line34 + TP_P.Line35;
                TP_P.Line49 = Sub(TP_P.Line38, TP_P.Line42);
            }
            else
            {
                TP_P.Line49 = 0;
            }
            // Line53 adds the linked spouse's TP_D Line19 to TP_D Line51. Line54 is the count used
            // later at Line78 in both branches.
            TP_P.Line52 = TP_D.Line275 + TP_D.Line19;
            TP_P.Line53 = TP_D.Line51;
            if (_isQcLinked)
            {
                TP_P.Line53 += spouseEngMgr.GetValue("TP_D", "Line19");
            }
            TP_P.Line54 = TP_P.Line52 + TP_P.Line53;
            TP_P.Line56 = VAL_SPLine56;
            TP_P.Line57 = GetLargerInt(_qcDataRep.RL5, "LineV");
            // Line59 is the smaller of Line57 and Line58. For example, 5 and 3 give 3, so Line60 =
            // Line56 × 3.
            if (TP_P.Line57 > TP_P.Line58)
                TP_P.Line59 = TP_P.Line58;
            else
                TP_P.Line59 = TP_P.Line57;
            TP_P.Line60 = TP_P.Line56 * TP_P.Line59;

            ClearTP1();


            // Both column sets receive their constants whatever the marital branch, so the unused
            // set still shows them.
            TP_P1.Line66_1_2 = VAL_SPLine66_1_2;
            TP_P1.Line66_1_1 = VAL_SPLine66_1_1;
            TP_P1.Line66_2_1 = VAL_SPLine66_2_1;
            TP_P1.Line66_2_2 = VAL_SPLine66_2_2;

            TP_P1.Line70_1_1 = VAL_SPLine70_1_1;
            TP_P1.Line70_1_2 = VAL_SPLine70_1_2;
            TP_P1.Line70_2_1 = VAL_SPLine70_2_1;
            TP_P1.Line70_2_2 = VAL_SPLine70_2_2;

            TP_P1.Line80_1_1 = VAL_SPLine80_1_1;
            TP_P1.Line80_1_2 = VAL_SPLine80_1_2;
            TP_P1.Line80_2_1 = VAL_SPLine80_2_1;
            TP_P1.Line80_2_2 = VAL_SPLine80_2_2;

            // IsProSupport enables the second column (_1_2 or _2_2) and its mirrored P fields.
            // Without it, those P fields are forced to 0.
            bool IsProSupport = IsChecked(engMgr.DataCache.UserFedWorkSheet, "Line316") || IsChecked(TP_P, "AdpElg");

            // Rates from an earlier run are reset so that a branch that sets only P74 leaves P75
            // at 0.
            TP_P.P74 = 0;
            TP_P.P75 = 0;

            if (IsQcMaried)
            {
                // The chain is: combined income Line29 + Line49, capped at Line66, minus Line70,
                // then times the rate. For example, with Line72 = 10,000 and a blank Line50_1, the
                // 9% rate gives Line76 = 900, while a filled Line50_1 gives 2,500.
                TP_P1.Line64_1_1 = TP_P.Line29 + TP_P.Line49;
                if (TP_P1.Line64_1_1 < TP_P1.Line66_1_1)
                {
                    TP_P1.Line68_1_1 = TP_P1.Line64_1_1;
                }
                else
                {
                    TP_P1.Line68_1_1 = TP_P1.Line66_1_1;
                }
                TP_P1.Line72_1_1 = Sub(TP_P1.Line68_1_1, TP_P1.Line70_1_1);


                if (TP_P.IsLine50_1Null() || TP_P.Line50_1 == "")
                {
                    TP_P1.Line74_1_1 = "9";
                    TP_P.P74 = 9;
                    TP_P1.Line76_1_1 = DolMultiply(TP_P1.Line72_1_1, TP_P.P74 / 100.0);
                }
                else
                {
                    TP_P1.Line74_1_1 = "25";
                    TP_P.P74 = 25;
                    TP_P1.Line76_1_1 = DolMultiply(TP_P1.Line72_1_1, TP_P.P74 / 100.0);
                }


                // Line82 is the household count minus the Line80 threshold, and 10% of it is taken
                // off Line76. For example, Line82 = 2 gives Line83 = 0.2 and Line84 = Sub(900,
                // 0.2).
                TP_P1.Line78_1_1 = TP_P.Line54;


                TP_P1.Line82_1_1 = Sub(TP_P1.Line78_1_1, TP_P1.Line80_1_1);

                TP_P1.Line83_1_1 = DolMultiply(TP_P1.Line82_1_1, 0.1);

                TP_P1.Line84_1_1 = Sub(TP_P1.Line76_1_1, TP_P1.Line83_1_1);

                // Same chain as the first column, with rates of 11% or 20% chosen by Line50_1.
                if (IsProSupport)
                {
                    TP_P1.Line64_1_2 = TP_P.Line29 + TP_P.Line49;
                    if (TP_P1.Line64_1_2 < TP_P1.Line66_1_2)
                    {
                        TP_P1.Line68_1_2 = TP_P1.Line64_1_2;
                    }
                    else
                    {
                        TP_P1.Line68_1_2 = TP_P1.Line66_1_2;
                    }
                    TP_P1.Line72_1_2 = Sub(TP_P1.Line68_1_2, TP_P1.Line70_1_2);

                    if (TP_P.IsLine50_1Null() || TP_P.Line50_1 == "")
                    {
                        TP_P1.Line75_1_2 = "11";
                        TP_P.P75 = 11;
                        TP_P1.Line76_1_2 = DolMultiply(TP_P1.Line72_1_2, TP_P.P75 / 100.0);
                    }
                    else
                    {
                        TP_P.P75 = 20;
                        TP_P1.Line75_1_2 = "20";
                        TP_P1.Line76_1_2 = DolMultiply(TP_P1.Line72_1_2, TP_P.P75 / 100.0);
                    }
                    TP_P1.Line78_1_2 = TP_P.Line54;

                    TP_P1.Line82_1_2 = Sub(TP_P1.Line78_1_2, TP_P1.Line80_1_2);

                    TP_P1.Line83_1_2 = DolMultiply(TP_P1.Line82_1_2, 0.1);

                    TP_P1.Line84_1_2 = Sub(TP_P1.Line76_1_2, TP_P1.Line83_1_2);

                }

                // Line85 is the larger of the two column results. When IsProSupport is false,
                // Line84_1_2 holds whatever it held before this point.
                TP_P1.Line85_1_2 = TP_P1.Line84_1_1;

                if (TP_P1.Line85_1_2 < TP_P1.Line84_1_2)
                    TP_P1.Line85_1_2 = TP_P1.Line84_1_2;

                // With Over86 unchecked and a linked return, the spouse's TP_P Line89 becomes this
                // taxpayer's Line86. With it checked, edits to Over86 are copied to the spouse,
                // and an edited Line86 is capped at Line85 with the remainder written to the
                // spouse. For example, with Line85 = 1,000, entering 400 gives the spouse 600, and
                // entering 1,200 becomes 1,000 and leaves the spouse 0.
                if (TP_P.IsOver86Null() || !IsChecked(TP_P.Over86))
                {
                    if (_isQcLinked)
                    {
                        TP_P1.Line86_1_2 = GetValue(_spDataRep.TP_P, "Line89");
                    }
                }
                else
                {
                    if (_isQcLinked)
                    {
                        if (engMgr.EntryColumnName.Equals("Over86"))
                        {
                            spouseEngMgr.SetData(_spDataRep.TP_P, "Over86", TP_P.Over86);
                        }
                        if (engMgr.EntryColumnName.Equals("Line86_1_2"))
                        {
                            if (TP_P1.Line86_1_2 > TP_P1.Line85_1_2)
                                TP_P1.Line86_1_2 = TP_P1.Line85_1_2;
                            double v = Sub(TP_P1.Line85_1_2, TP_P1.Line86_1_2);
                            SetValue(_spDataRep.TP_P1, "Line86_1_2", v);
                        }
                    }
                }

                // Line89 carries the net amount only for an eligible taxpayer.
                TP_P1.Line87_1_2 = Sub(TP_P1.Line85_1_2, TP_P1.Line86_1_2);
                if (IsAdpElg)
                    TP_P.Line89 = TP_P1.Line87_1_2;
                else
                    TP_P.Line89 = 0;

                // The P fields mirror TP_P1 onto TP_P; the second-column mirrors are 0 without
                // IsProSupport.
                TP_P.P661 = TP_P1.Line66_1_1;
                TP_P.P662 = IsProSupport ? TP_P1.Line66_1_2 : 0;


                TP_P.P701 = TP_P1.Line70_1_1;

                TP_P.P761 = TP_P1.Line76_1_1;
                TP_P.P762 = IsProSupport ? TP_P1.Line76_1_2 : 0;


                TP_P.P801 = TP_P1.Line80_1_1;
                TP_P.P802 = IsProSupport ? TP_P1.Line80_1_2 : 0;


                TP_P.P831 = TP_P1.Line83_1_1;
                TP_P.P832 = IsProSupport ? TP_P1.Line83_1_2 : 0;

                TP_P.P841 = TP_P1.Line84_1_1;
                TP_P.P842 = IsProSupport ? TP_P1.Line84_1_2 : 0;

                TP_P.P85 = TP_P1.Line85_1_2;

                TP_P.P87 = TP_P1.Line87_1_2;

            }
            else
            {
                // Unmarried branch: same chain on the _2_ columns. The first column uses 9% or 30%
                // chosen by Line50_2. There is no spouse sharing of Line86, Line87_2_2 takes the
                // larger result directly, and P85 is 0.
                TP_P1.Line64_2_1 = TP_P.Line29 + TP_P.Line49;
                if (TP_P1.Line64_2_1 < TP_P1.Line66_2_1)
                {
                    TP_P1.Line68_2_1 = TP_P1.Line64_2_1;
                }
                else
                {
                    TP_P1.Line68_2_1 = TP_P1.Line66_2_1;
                }
                TP_P1.Line72_2_1 = Sub(TP_P1.Line68_2_1, TP_P1.Line70_2_1);


                if (TP_P.IsLine50_2Null() || TP_P.Line50_2 == "")
                {
                    TP_P1.Line74_2_1 = "9";
                    TP_P.P74 = 9;
                    TP_P1.Line76_2_1 = DolMultiply(TP_P1.Line72_2_1, TP_P.P74 / 100.0);
                }
                else
                {
                    TP_P1.Line74_2_1 = "30";
                    TP_P.P74 = 30;
                    TP_P1.Line76_2_1 = DolMultiply(TP_P1.Line72_2_1, TP_P.P74 / 100.0);
                }
                TP_P1.Line78_2_1 = TP_P.Line54;


                TP_P1.Line82_2_1 = Sub(TP_P1.Line78_2_1, TP_P1.Line80_2_1);

                TP_P1.Line83_2_1 = DolMultiply(TP_P1.Line82_2_1, 0.1);

                TP_P1.Line84_2_1 = Sub(TP_P1.Line76_2_1, TP_P1.Line83_2_1);

                if (IsProSupport)
                {
                    TP_P1.Line64_2_2 = TP_P.Line29 + TP_P.Line49;
                    if (TP_P1.Line64_2_2 < TP_P1.Line66_2_2)
                    {
                        TP_P1.Line68_2_2 = TP_P1.Line64_2_2;
                    }
                    else
                    {
                        TP_P1.Line68_2_2 = TP_P1.Line66_2_2;
                    }
                    TP_P1.Line72_2_2 = Sub(TP_P1.Line68_2_2, TP_P1.Line70_2_2);

                    // The second column chooses 11% or 25% by Line50_1, not by Line50_2 as the
                    // first column does.
                    if (TP_P.IsLine50_1Null() || TP_P.Line50_1 == "")
                    {
                        TP_P1.Line75_2_2 = "11";
                        TP_P.P75 = 11;
                        TP_P1.Line76_2_2 = DolMultiply(TP_P1.Line72_2_2, TP_P.P75 / 100.0);
                    }
                    else
                    {
                        TP_P1.Line75_2_2 = "25";
                        TP_P.P75 = 25;
                        TP_P1.Line76_2_2 = DolMultiply(TP_P1.Line72_2_2, TP_P.P75 / 100.0);
                    }
                    TP_P1.Line78_2_2 = TP_P.Line54;

                    TP_P1.Line82_2_2 = Sub(TP_P1.Line78_2_2, TP_P1.Line80_2_2);

                    TP_P1.Line83_2_2 = DolMultiply(TP_P1.Line82_2_2, 0.1);

                    TP_P1.Line84_2_2 = Sub(TP_P1.Line76_2_2, TP_P1.Line83_2_2);
                }

                TP_P1.Line87_2_2 = TP_P1.Line84_2_1;

                if (TP_P1.Line87_2_2 < TP_P1.Line84_2_2)
                    TP_P1.Line87_2_2 = TP_P1.Line84_2_2;

                if (IsAdpElg)
                    TP_P.Line89 = TP_P1.Line87_2_2;
                else
                    TP_P.Line89 = 0;

                TP_P.P661 = TP_P1.Line66_2_1;
                TP_P.P662 = IsProSupport ? TP_P1.Line66_2_2 : 0;


                TP_P.P701 = TP_P1.Line70_2_1;

                TP_P.P761 = TP_P1.Line76_2_1;
                TP_P.P762 = IsProSupport ? TP_P1.Line76_2_2 : 0;


                TP_P.P801 = TP_P1.Line80_2_1;
                TP_P.P802 = IsProSupport ? TP_P1.Line80_2_2 : 0;


                TP_P.P831 = TP_P1.Line83_2_1;
                TP_P.P832 = IsProSupport ? TP_P1.Line83_2_2 : 0;

                TP_P.P841 = TP_P1.Line84_2_1;
                TP_P.P842 = IsProSupport ? TP_P1.Line84_2_2 : 0;

                TP_P.P85 = 0;

                TP_P.P87 = TP_P1.Line87_2_2;

            }
            // Line88 receives Line60 only when eligible, so an ineligible taxpayer ends with
            // Line90 = 0 + 0.
            if (IsAdpElg)
            {
                TP_P.Line88 = TP_P.Line60;
            }
            else
            {
                TP_P.Line88 = 0;
            }
            TP_P.Line90 = TP_P.Line88 + TP_P.Line89;

            // A zero total clears P74, P75 and Line53 after Line54 and Line78 have already used
            // Line53, so this run's results are unchanged.
            if (Zero(TP_P.Line90))
            {
                TP_P.P74 = 0;
                TP_P.P75 = 0;
                TP_P.Line53 = 0;
            }

        }
        #endregion

        #region SQ

        /// <summary>
        /// Both lines are written by ProcessSQ and zeroed by its early exit, so this reflects the
        /// last ProcessSQ run.
        /// </summary>
        public bool RequireSQ
        {
            get
            {
                return (Nzero(TP_D.Line451_1) || Nzero(TP_D.Line245));
            }
        }

        private void ProcessSQ()
        {
            TaxQCDataRep.TP_QRow QRow = ((TaxQCDataRep.TP_QRow)_qcDataRep.TP_Q.Rows[0]);
            int userAge = UserAge();
            // Unless the taxpayer is married, has Split checked and is at least 65, every output
            // and both TP_D lines are zeroed and nothing else runs.
            if (!IsQcMaried || !IsChecked(QRow, "Split") || userAge < 65)
            {
                QRow.Line4 = 0;
                QRow.Line10 = 0;
                QRow.Line18 = 0;
                QRow.Line20 = 0;
                QRow.Line22 = 0;
                TP_D.Line451_1 = 0;
                TP_D.Line245 = 0;

                QRow.Line50 = 0;
                QRow.Line52 = 0;
                QRow.Line53 = 0;
                QRow.Line58 = 0;
                return;
            }
            QRow.Line10_1 = TP_D.Line122;
            QRow.Line10 = QRow.Line10_1 + QRow.Line10_2;
            QRow.Line18 = QRow.Line12 + QRow.Line14 + QRow.Line16;
            QRow.Line20 = Sub(QRow.Line10, QRow.Line18);

            // Line22 defaults to half of Line20. A user amount is kept only when Line22_1 is
            // checked and the amount is not above half. For example, with Line20 = 30,000, an
            // entry of 20,000 becomes 15,000.
            double half_income = DolMultiply(QRow.Line20, 0.5);
            if (!IsChecked(QRow, "Line22_1") || QRow.Line22 > half_income)
                QRow.Line22 = half_income;

            TP_D.Line245 = QRow.Line22;
            QRow.Line52 = QRow.Line22;
            QRow.Line53 = QRow.Line20;

            double calcVal = 0.0;
            // LineJ is summed from each RL2 row that has a nonzero LineA, LineB1, LineB2 or
            // LineK1; other rows add nothing.
            foreach (TaxQCDataRep.RL2Row row in _qcDataRep.RL2.Rows)
            {
                if (row != null)
                {
                    if (((!row.IsLineANull() && Nzero(row.LineA)) ||
                         (!row.IsLineB1Null() && Nzero(row.LineB1)) ||
                         ((!row.IsLineB2Null()) && Nzero(row.LineB2)) ||
                         (!row.IsLineK1Null() && Nzero(row.LineK1))))
                    {
                        calcVal += row.LineJ;
                    }
                }
            }

            QRow.Line50_1 = calcVal;
            QRow.Line50 = QRow.Line50_1 + QRow.Line50_2;


            // Line58 is Line50 scaled by the share Line52/Line53, with a zero Line53 giving 0
            // instead of a division. For example, 2,000 × 15,000 / 30,000 = 1,000.
            if (!Zero(QRow.Line53))
            {
                QRow.Line58 = QRow.Line50 * QRow.Line52 / QRow.Line53;
            }
            else
            {
                QRow.Line58 = 0;
            }


            TP_D.Line451_1 = QRow.Line58;
            // Without a spouse SIN, Line4 keeps its previous value.
            if (!userInfo.IsSpouseSINNull())
                QRow.Line4 = userInfo.SpouseSIN;
        }
        #endregion

        #region SR

        /// <summary>
        /// Reading this property changes data: Line34P is copied from Line34 on every read. When
        /// only Line38 is nonzero, Line34P is set to 0 with engine notifications suppressed, and
        /// the result is true.
        /// </summary>
        public bool RequireSR
        {
            get
            {
                TP_R.Line34P = TP_R.Line34;
                bool result = Nzero(TP_R.Line26) ||
                              Nzero(TP_R.Line24) ||
                              Nzero(TP_R.Line30) ||
                              Nzero(TP_R.Line31) ||
                              Nzero(TP_R.Line44);
                if (!result && Nzero(TP_R.Line38))
                {
                    engMgr.DisableNotification = true;
                    TP_R.Line34P = 0;
                    engMgr.DisableNotification = false;
                    result = true;
                }
                return result;
            }
        }

        /// <summary>
        /// Works on a copy, so dt is not changed. The ID 3048 boundary splits rows into two groups.
        /// The lower group is blanked when Line24 and Line26 are zero, the upper group when Line44
        /// and Line30 are zero. AcceptChanges leaves the blanked rows with no pending changes.
        /// </summary>
        private DataTable AnnexeRNetTab(QCNetfileDS.AnnexeRDataTable dt)
        {
            TaxQCDataRep.TP_LRow TP_L = ((TaxQCDataRep.TP_LRow)_qcDataRep.TP_L.Rows[rowId]);
            DataTable newRTab = dt.Copy();
            if (Zero(TP_R.Line24) && Zero(TP_R.Line26))
            {
                foreach (QCNetfileDS.AnnexeRRow row in newRTab.Rows)
                {
                    if (row.ID <= 3048)
                    {
                        row._Table = "";
                        row.Col = "";
                    }
                }
            }
            if (Zero(TP_R.Line44) && Zero(TP_R.Line30))
            {
                foreach (QCNetfileDS.AnnexeRRow row in newRTab.Rows)
                {
                    if (row.ID > 3048)
                    {
                        row._Table = "";
                        row.Col = "";
                    }
                }
            }
            newRTab.AcceptChanges();
            return newRTab;
        }

        /// <summary>
        /// Line10 is TP_L Line27 floored at 0. L4391 is "Yes" only for an amount strictly between 0
        /// and QPIP_MAX.
        /// </summary>
        private void ProcessSR()
        {
            TaxQCDataRep.TP_LRow TP_L = ((TaxQCDataRep.TP_LRow)_qcDataRep.TP_L.Rows[rowId]);
            TP_R.Line10 = TP_L.Line27;
            if (TP_R.Line10 < 0)
                TP_R.Line10 = 0;
            if (TP_R.Line10 > 0 && TP_R.Line10 < QPIP_MAX)
                TP_R.L4391 = "Yes";
            else
                TP_R.L4391 = "";

            // Line14 is summed from T4 rows whose Line10 is null or maps to a symbol other than
            // "QC". Without a T4 table, the total is 0.
            DataTable t4Tab = engMgr.FindTable("T4");
            double line30 = 0;

            if (t4Tab != null)
            {
                for (int i = 0; i < t4Tab.Rows.Count; i++)
                {
                    if (t4Tab.Rows[i].IsNull(t4Tab.Columns["Line10"]))
                    {
                        if (!t4Tab.Rows[i].IsNull(t4Tab.Columns["Line14"]))
                            line30 += Convert.ToDouble(t4Tab.Rows[i]["Line14"]);
                    }
                    else if (!ProvicialSymbol(t4Tab.Rows[i]["Line10"].ToString()).Equals("QC"))
                    {
                        if (!t4Tab.Rows[i].IsNull(t4Tab.Columns["Line14"]))
                            line30 += Convert.ToDouble(t4Tab.Rows[i]["Line14"]);
                    }
                }
            }
            TP_R.Line30 = line30;
            TP_R.Line32 = TP_R.Line30 + TP_R.Line31;

            TP_R.Line33 = VAL_SRLine33;
            double line34 = 0.0;
            DataTable rl1Tab = engMgr.DataCache.RL1;
            DataTable t4Tab2 = engMgr.DataCache.T4;
            // T4 and RL1 rows are paired by index up to the shorter table. Each row without
            // Line28_3 checked adds the first nonzero of RL1 LineI, T4 Line56 or RL1 LineA. For
            // example, LineI 0 and Line56 45,000 add 45,000. A row whose conversion throws adds
            // nothing.
            if (rl1Tab != null && t4Tab2 != null)
            {
                for (int i = 0; i < t4Tab2.Rows.Count && i < rl1Tab.Rows.Count; i++)
                {
                    DataRow t4Row = t4Tab2.Rows[i];
                    try
                    {
                        bool isAmb = IsChecked(t4Row, "Line28_3");
                        if (!isAmb && !rl1Tab.Rows[i].IsNull(rl1Tab.Columns["LineI"]) && !ZeroDol(Convert.ToDouble(rl1Tab.Rows[i]["LineI"])))
                            line34 += Convert.ToDouble(rl1Tab.Rows[i]["LineI"]);
                        else if (!isAmb && !t4Tab2.Rows[i].IsNull(t4Tab2.Columns["Line56"]) && !ZeroDol(Convert.ToDouble(t4Tab2.Rows[i]["Line56"])))
                            line34 += Convert.ToDouble(t4Tab2.Rows[i]["Line56"]);
                        else if (!isAmb && !rl1Tab.Rows[i].IsNull(rl1Tab.Columns["LineA"]) && !ZeroDol(Convert.ToDouble(rl1Tab.Rows[i]["LineA"])))
                            line34 += Convert.ToDouble(rl1Tab.Rows[i]["LineA"]);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            TP_R.Line34 = line34;

            // Line36 is the smaller of Line32 and the room Line33 − Line34. The rate applies only
            // when Line32 + Line34 reaches QPIP_MAX.
            TP_R.Line35 = Sub(TP_R.Line33, TP_R.Line34);

            if (TP_R.Line32 < TP_R.Line35)
                TP_R.Line36 = TP_R.Line32;
            else
                TP_R.Line36 = TP_R.Line35;

            if (TP_R.Line32 + TP_R.Line34 >= QPIP_MAX)
            {
                TP_R.Line37 = DolMultiply(TP_R.Line36, VAL_SRLine37Per);
            }
            else
            {
                TP_R.Line37 = 0;
            }

            // Line44 is Line37 minus the Line450 − Line451 difference from the tax result.
            TP_R.Line38 = userTaxResult.Line450;
            TP_R.Line40 = userTaxResult.Line451;

            TP_R.Line42 = Sub(TP_R.Line38, TP_R.Line40);
            TP_R.Line44 = Sub(TP_R.Line37, TP_R.Line42);

            TP_R.Line11 = TP_L.Line40;
            TP_R.Line12 = TP_R.Line10 + TP_R.Line11;
            TP_R.Line13 = VAL_SRLine13;
            // Falls back to the RL1 LineA total when the LineI total is zero.
            TP_R.Line14d = GetMultiValue("RL1", "LineI"); //Disability
            if (ZeroDol(TP_R.Line14d)) TP_R.Line14d = GetMultiValue("RL1", "LineA");
            TP_R.Line16 = TP_R.Line32;
            TP_R.Line18 = TP_R.Line14d + TP_R.Line16;
            TP_R.Line20 = Sub(TP_R.Line13, TP_R.Line18);

            // noIncome is set when Line12 does not exceed Line20 and Line11 is nonzero. Line26 is
            // then computed from Line22 − Line11, so the Line24 cap below does not apply on that
            // path.
            bool noIncome = false;
            if (TP_R.Line12 > TP_R.Line20)
            {
                TP_R.Line22 = TP_R.Line20;
            }
            else
            {
                TP_R.Line22 = TP_R.Line12;
                if (Nzero(TP_R.Line11)) noIncome = true;
            }
            if (TP_R.Line12 + TP_R.Line18 >= QPIP_MAX)
            {
                TP_R.Line24 = DolMultiply(TP_R.Line22, VAL_SRLine24Per);
            }
            else
            {
                TP_R.Line24 = 0;
            }

            if (DblGreater(TP_R.Line24, VAL_SRLine24Max))
            {
                TP_R.Line24 = VAL_SRLine24Max;
            }

            if (noIncome) TP_R.Line26 = DolMultiply(DolMultiply(Sub(TP_R.Line22, TP_R.Line11), VAL_SRLine24Per), VAL_SRLine26Per);
            else TP_R.Line26 = DolMultiply(TP_R.Line24, VAL_SRLine26Per);

            // Results of 0.02 or less count as zero, and Line14 shows Line14d only when Line26
            // survives.
            if (TP_R.Line26 <= 0.02)
            {
                TP_R.Line26 = 0;
            }
            if (Nzero(TP_R.Line26)) TP_R.Line14 = TP_R.Line14d;
            else TP_R.Line14 = 0;
        }
        #endregion

        #region SS
        /// <summary>
        /// True when Line16 is nonzero or the four Line20 amounts sum to a nonzero value.
        /// </summary>
        public bool RequireSS
        {
            get
            {
                return Nzero(GetValue(_qcDataRep.TP_S, "Line16")) ||
                    Nzero(GetValue(_qcDataRep.TP_S, "Line20_1") + GetValue(_qcDataRep.TP_S, "Line20_2") +
                          GetValue(_qcDataRep.TP_S, "Line20_3") + GetValue(_qcDataRep.TP_S, "Line20_4"));
            }
        }

        /// <summary>
        /// Builds the room Line16 from capped RL8 amounts, an age-18 part, TP_D lines and 80% of
        /// TP_D Line299, then fits the four Line20 claims into that room.
        /// </summary>
        private void ProcessSS()
        {
            TaxQCDataRep.TP_SRow row = (TaxQCDataRep.TP_SRow)_qcDataRep.TP_S.Rows[0];
            row.Line2 = VAL_SSLine2;
            row.Line1_1 = VAL_SSLine8;
            row.Line4 = GetMultiValue(_qcDataRep.RL8, "LineA");
            if (DblGreater(row.Line4, VAL_SSLine4))
                row.Line4 = VAL_SSLine4;
            // Line6 includes Line2 only when some RL8 amount exists; otherwise it is 0.
            if (Nzero(row.Line4))
                row.Line6 = row.Line2 + row.Line4;
            else
                row.Line6 = 0;
            // Only at age exactly 18 with an 8-character DateOfBirth are the characters at
            // positions 4–5 used. For example, "07" gives Line1_3 = 7 × Line1_1. Convert.ToInt32
            // throws on non-digits.
            if (UserAge() == 18 && !userInfo.IsDateOfBirthNull() && userInfo.DateOfBirth.Length == 8)
            {
                row.Line1_2 = userInfo.DateOfBirth.Substring(4, 2);
                row.Line1_3 = row.Line1_1 * Convert.ToInt32(row.Line1_2);
                row.Line8 = row.Line1_3;
            }
            else
            {
                row.Line1_2 = "";
                row.Line1_3 = 0;
                row.Line8 = 0;
            }

            row.Line10 = DolMultiply(row.Line10_1, 5);

            row.Line9 = TP_D.Line358;
            row.Line11 = row.Line8 + row.Line9 + row.Line10;
            row.Line12 = Sub(row.Line6, row.Line11);
            row.Line13 = TP_D.Line299;
            row.Line14 = DolMultiply(row.Line13, 0.8);
            row.Line16 = Sub(row.Line12, row.Line14);

            // Outside loading, claims are trimmed in order so their running total never exceeds
            // Line16, and earlier lines keep priority. For example, with Line16 = 1,000, entries
            // of 600, 300, 400 and 100 become 600, 300, 100 and 0.
            if (!engMgr.Loading)
            {
                if (row.Line20_1 > row.Line16)
                    row.Line20_1 = row.Line16;
                if (row.Line20_1 + row.Line20_2 > row.Line16)
                    row.Line20_2 = Sub(row.Line16, row.Line20_1);
                if (row.Line20_1 + row.Line20_2 + row.Line20_3 > row.Line16)
                    row.Line20_3 = Sub(row.Line16, (row.Line20_1 + row.Line20_2));
                if (row.Line20_1 + row.Line20_2 + row.Line20_3 + row.Line20_4 > row.Line16)
                    row.Line20_4 = Sub(row.Line16, (row.Line20_1 + row.Line20_2 + row.Line20_3));
            }
        }

        /// <summary>
        /// Because the trimming is skipped while loading, loaded data can still have Line20_1 +
        /// Line20_2 above Line16, and that case is reported here.
        /// </summary>
        private void ErrorSS(StringCollection errors)
        {
            TaxQCDataRep.TP_SRow row = (TaxQCDataRep.TP_SRow)_qcDataRep.TP_S.Rows[0];
            if (row.Line20_1 + row.Line20_2 > row.Line16)
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ScheduleS_err1));
        }
        #endregion

        #region ST

        /// <summary>
        /// True when any of the six listed TP_T lines is nonzero.
        /// </summary>
        public bool RequireST
        {
            get
            {
                return Nzero(TP_T.Line38) ||
                    Nzero(TP_T.Line40) ||
                    Nzero(TP_T.Line46) ||
                    Nzero(TP_T.Line48) ||
                    Nzero(TP_T.Line68) ||
                     Nzero(TP_T.Line66);
            }
        }



        #endregion
    }
}
