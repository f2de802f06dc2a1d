/*
 * Computes several Quebec worksheets on rows of a typed dataset, each read as Rows[0] of its table
 * in _qcDataRep, so each table needs at least one row. ProcessTP1029_BF posts its result to
 * TP_D.Line460, ProcessTP776_1_ND posts to TP_D.Line392 and ProcessSI posts to TP_D.Line434.
 * ProcessTP1029_8_66_2 stores and returns its Line20. The Require* properties report whether a
 * form's result line is nonzero, and RequireSI also splits keyed strings as a side effect. The
 * cached row fields (TP_D, TP_P, TP_P1, SP_D) must be set before any Process method runs. When
 * IsLinked, values also come from the spouse's dataset and engine manager, and several lines take
 * the larger of the two spouses' amounts.
 */
using System;
using System.Data;

namespace ZenleRex.TaxEngine
{
    public partial class QuebecTaxProcessor : ProvincialTaxProcessor
    {
        /// <summary>
        /// Dataset that every form row in this class is read from and written to.
        /// </summary>
        private TaxQCDataRep _qcDataRep;
        /// <summary>
        /// Spouse's dataset, read in the linked-spouse paths and by FillFromSpouseTP1029_BF.
        /// </summary>
        private TaxQCDataRep _spDataRep;

        private bool _addingRow;
        private bool _isQcLinked;

        private const double TP726_7Line40Max1 = 406800d;
        private const double TP726_7Line40Max2 = 500000d;

        // Dataset rows
        private TaxQCDataRep.TP_DRow TP_D;
        /// <summary>
        /// Spouse's TP_D row. A null value means no spouse data, and TpIncMoreSpInc then returns
        /// false.
        /// </summary>
        private TaxQCDataRep.TP_DRow SP_D;
        private TaxQCDataRep.TP_GRRow TP_GR;
        private TaxQCDataRep.TP_PRow TP_P;
        private TaxQCDataRep.TP_P1Row TP_P1;
        private TaxQCDataRep.TP_TRow TP_T;
        private TaxQCDataRep.TP_RRow TP_R;
        private TaxQCDataRep.TP_BRow TP_B;
        private TaxQCDataRep.TP_ERow TP_E;
        private TaxQCDataRep.TP_KRow TP_K;
        private TaxQCDataRep.TP_ORow TP_O;
        private TaxQCDataRep.TP_HRow TP_H;
        private TaxQCDataRep.TP776_42Row TP776_42;

        // Datatables
        private DataTable _dt4;
        private DataTable _dt4A;
        private DataTable _dt4AP;
        private DataTable _dt4A28;
        private DataTable _dt4RSP;
        private DataTable _dt4RIF;

        private DataTable _QcdtRL2;
        private DataTable _QcdtRL1;
        private DataTable _QcdtRL1_O;

        private bool runOnceTP_Q;
        private double SavedLine330_TP;
        private bool avoid_reentry;

        // Properties

        public bool RequireTP1029_BF
        {
            // Reads the Line98 result that ProcessTP1029_BF writes, so it reflects the last run of
            // that method.
            get
            {
                TaxQCDataRep.TP1029_BFRow tp1029bf_Row = (TaxQCDataRep.TP1029_BFRow)_qcDataRep.TP1029_BF.Rows[0];
                return Nzero(tp1029bf_Row.Line98);
            }
        }

        /// <summary>
        /// Copies only the spouse's Line23. When the spouse's value is null, the taxpayer's own
        /// Line23 is left as it was.
        /// </summary>
        private void FillFromSpouseTP1029_BF()
        {
            TaxQCDataRep.TP1029_BFRow tp1029bf_Row = (TaxQCDataRep.TP1029_BFRow)_qcDataRep.TP1029_BF.Rows[0];
            TaxQCDataRep.TP1029_BFRow spTp1029bf_Row = (TaxQCDataRep.TP1029_BFRow)_spDataRep.TP1029_BF.Rows[0];

            // Check Line 23 value
            if (!spTp1029bf_Row.IsLine23Null())
            {
                tp1029bf_Row.Line23 = spTp1029bf_Row.Line23;
            }
        }

        /// <summary>
        /// Zeroes the result lines and the posted TP_D.Line460, so an early exit leaves no stale
        /// credit behind. Intermediate lines such as Line10 to Line79 keep whatever they last held.
        /// </summary>
        private void ClearTP1029_BF()
        {
            TaxQCDataRep.TP1029_BFRow tp1029bf_Row = (TaxQCDataRep.TP1029_BFRow)_qcDataRep.TP1029_BF.Rows[0];

            tp1029bf_Row.Line81 = tp1029bf_Row.Line84 = tp1029bf_Row.Line90 = tp1029bf_Row.Line96 = tp1029bf_Row.Line98 = 0.00;
            TP_D.Line460 = 0.00;
        }

        /// <summary>
        /// When both spouses' Line299 are equal, the larger SIN decides. For example, with 40000 on
        /// both sides, this is true only if userInfo.SIN exceeds userInfo.SpouseSIN.
        /// </summary>
        private bool TpIncMoreSpInc
        {
            get
            {
                if (SP_D == null)
                    return false;

                if (TP_D.Line299 > SP_D.Line299)
                    return true;
                else if (TP_D.Line299 == SP_D.Line299 && userInfo.SIN > userInfo.SpouseSIN)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Builds the credit in stages. First it gathers income for the taxpayer (Line10 to Line29)
        /// and the spouse (Line30 to Line49), then applies two income tests (Line50 and Line60).
        /// Next it reduces base amounts by 10% of Line70 above thresholds, keeping the larger
        /// result (Line79), then adds the TP_C part (Line90). Each early exit goes through
        /// ClearTP1029_BF.
        /// </summary>
        private void ProcessTP1029_BF()
        {
            TaxQCDataRep.TP1029_BFRow tp1029bf_Row = (TaxQCDataRep.TP1029_BFRow)_qcDataRep.TP1029_BF.Rows[0];
            TaxQCDataRep.TP_D154Row tp_d154_Row = (TaxQCDataRep.TP_D154Row)_qcDataRep.TP_D154.Rows[0];
            TaxQCDataRep.TP_LRow tp_l_Row = (TaxQCDataRep.TP_LRow)_qcDataRep.TP_L.Rows[0];
            TaxQCDataRep.TP_CRow tp_c_Row = (TaxQCDataRep.TP_CRow)_qcDataRep.TP_C.Rows[0];
            bool isMaried = IsQcMaried;
            bool QCValDisabled = false;

            // The override is honoured only for a married taxpayer without a linked spouse. When
            // set, it stops Line71_1_1, Line71_1_2, Line80, Line82 and Line85 from being reloaded
            // from TP_P1 and TP_C, so the stored values are used instead.
            if (isMaried && !IsLinked)
            {
                QCValDisabled = (!tp1029bf_Row.IsL80OveNull() && IsChecked(tp1029bf_Row.L80Ove));
            }

            // Clears and exits when NoClm is checked. It also exits when TP_C L94, TP_P1
            // Line85_1_2 and TP_P Line90 are all zero, and Line80 is either not in use or is zero
            // too.
            if ((!tp1029bf_Row.IsNoClmNull() && IsChecked(tp1029bf_Row.NoClm)) ||
                (Zero(tp_c_Row.L94) && Zero(TP_P1.Line85_1_2) && Zero(TP_P.Line90) && (!QCValDisabled || (QCValDisabled && Zero(tp1029bf_Row.Line80)))))
            {
                ClearTP1029_BF();
                return;
            }

            bool isWork;
            if (IsLinked)
            {
                TaxQCDataRep.TP1029_BFRow spTp1029bf_Row = (TaxQCDataRep.TP1029_BFRow)_spDataRep.TP1029_BF.Rows[0];

                // With a linked spouse, the computation goes on only if this taxpayer checked
                // Line98_1 or has the higher income. Otherwise the spouse's flag is set to "N" and
                // this side is cleared.
                if ((tp1029bf_Row.IsLine98_1Null() || !IsChecked(tp1029bf_Row.Line98_1)) && (!TpIncMoreSpInc))
                {
                    spTp1029bf_Row.Line98_1 = "N";
                    ClearTP1029_BF();
                    return;
                }

                // Mirrors the flag to the spouse only when Line98_1 itself is the field being
                // edited. A recompute triggered by any other field therefore leaves the spouse's
                // flag alone.
                if (TaxApplication.CurrentEngineManager.EntryColumnName.Equals("Line98_1"))
                {
                    spTp1029bf_Row.Line98_1 = tp1029bf_Row.Line98_1;
                }
            }

            // Three TP_D income lines combined through Sub with the sum of every L211 entry in the
            // RL1 table.
            tp1029bf_Row.Line10 = Sub(TP_D.Line101 + TP_D.Line107 + TP_D.Line105, GetMultiValue((DataTable)engMgr.DataCache.RL1, "L211"));       //RL1
            tp1029bf_Row.Line11 = tp_d154_Row.Line2;       //D-154 work income-line 2
            tp1029bf_Row.Line12 = tp_d154_Row.Line3_1;
            tp1029bf_Row.Line13 = tp_d154_Row.Line12;
            // A negative Line27 counts as 0.
            tp1029bf_Row.Line14 = (tp_l_Row.Line27 < 0) ? 0 : tp_l_Row.Line27;
            tp1029bf_Row.Line18 = tp1029bf_Row.Line10 + tp1029bf_Row.Line11 + tp1029bf_Row.Line12 + tp1029bf_Row.Line13 + tp1029bf_Row.Line14;

            // Line20 to Line24 are not derived here. They hold stored or keyed values, and Line23
            // may come from the spouse through FillFromSpouseTP1029_BF.
            tp1029bf_Row.Line28 = tp1029bf_Row.Line20 + tp1029bf_Row.Line21 + tp1029bf_Row.Line22 + tp1029bf_Row.Line23 + tp1029bf_Row.Line24;
            tp1029bf_Row.Line29 = Sub(tp1029bf_Row.Line18, tp1029bf_Row.Line28);
            // A linked spouse's Line30 to Line34 are pulled from the spouse's rows, while an
            // unlinked married taxpayer keeps the stored values. For a single taxpayer every
            // spouse line is zeroed, so Line50 equals Line29.
            if (isMaried)
            {
                if (IsLinked)
                {
                    TaxQCDataRep.TP_D154Row sp_d154_Row = (TaxQCDataRep.TP_D154Row)_spDataRep.TP_D154.Rows[0];
                    TaxQCDataRep.TP_LRow sp_l_Row = (TaxQCDataRep.TP_LRow)_spDataRep.TP_L.Rows[0];

                    tp1029bf_Row.Line30 = Sub(SP_D.Line101 + SP_D.Line107 + SP_D.Line105, GetMultiValue((DataTable)engMgr.SpouseEngineMgr.DataCache.RL1, "L211"));
                    tp1029bf_Row.Line31 = sp_d154_Row.Line2;
                    tp1029bf_Row.Line32 = sp_d154_Row.Line3_1;
                    tp1029bf_Row.Line33 = sp_d154_Row.Line12;
                    tp1029bf_Row.Line34 = (sp_l_Row.Line27 < 0) ? 0 : sp_l_Row.Line27;
                }
                tp1029bf_Row.Line38 = tp1029bf_Row.Line30 + tp1029bf_Row.Line31 + tp1029bf_Row.Line32 + tp1029bf_Row.Line33 + tp1029bf_Row.Line34;
                tp1029bf_Row.Line48 = tp1029bf_Row.Line40 + tp1029bf_Row.Line41 + tp1029bf_Row.Line42 + tp1029bf_Row.Line43 + tp1029bf_Row.Line44;

                tp1029bf_Row.Line49 = Sub(tp1029bf_Row.Line38, tp1029bf_Row.Line48);
            }
            else
            {
                tp1029bf_Row.Line38 = tp1029bf_Row.Line30 = tp1029bf_Row.Line31 = tp1029bf_Row.Line32 = tp1029bf_Row.Line33 = tp1029bf_Row.Line34 = 0;
                tp1029bf_Row.Line48 = tp1029bf_Row.Line40 = tp1029bf_Row.Line41 = tp1029bf_Row.Line42 = tp1029bf_Row.Line43 = tp1029bf_Row.Line44 = 0;
                tp1029bf_Row.Line49 = tp1029bf_Row.Line53 = tp1029bf_Row.Line57 = 0;
            }
            tp1029bf_Row.Line50 = tp1029bf_Row.Line29 + tp1029bf_Row.Line49;

            // No combined amount means no credit, so the result is zeroed and cleared.
            if (Zero(tp1029bf_Row.Line50))
            {
                TP_D.Line460 = tp1029bf_Row.Line98 = 0;
                ClearTP1029_BF();
                return;
            }
            // Line 55
            tp1029bf_Row.Line52 = TP_D.Line275;
            tp1029bf_Row.Line53 = TP_D.Line51;
            tp1029bf_Row.Line55 = tp1029bf_Row.Line52 + tp1029bf_Row.Line53;
            // Line 59
            tp1029bf_Row.Line59 = tp1029bf_Row.Line56 + tp1029bf_Row.Line57;
            // Line 60
            tp1029bf_Row.Line60 = Sub(tp1029bf_Row.Line55, tp1029bf_Row.Line59);
            if (Zero(tp1029bf_Row.Line60))
            {
                TP_D.Line460 = tp1029bf_Row.Line98 = 0;
                ClearTP1029_BF();
                return;
            }

            // Each person's Line29 or Line49 counts up to 3000, and Line68 is the smaller of
            // Line60 and that total. For example, Line29 5000 and Line49 1000 give Line67 4000.
            // With Line60 10000, Line68 is 4000, Line69 is 3000, and Line70 is Line55 − 3000.
            tp1029bf_Row.Line65 = tp1029bf_Row.Line29;
            if (tp1029bf_Row.Line65 > 3000)
                tp1029bf_Row.Line65 = 3000;
            tp1029bf_Row.Line66 = tp1029bf_Row.Line49;
            if (tp1029bf_Row.Line66 > 3000)
                tp1029bf_Row.Line66 = 3000;
            tp1029bf_Row.Line67 = tp1029bf_Row.Line65 + tp1029bf_Row.Line66;
            tp1029bf_Row.Line68 = tp1029bf_Row.Line60;
            if (tp1029bf_Row.Line68 > tp1029bf_Row.Line67)
                tp1029bf_Row.Line68 = tp1029bf_Row.Line67;
            tp1029bf_Row.Line69 = DolMultiply(tp1029bf_Row.Line68, 0.75); 

            tp1029bf_Row.Line70 = tp1029bf_Row.Line55 - tp1029bf_Row.Line69;

            // The second computation (.3) runs only when the federal worksheet's Line316 or TP_P's
            // AdpElg is checked.
            isWork = IsChecked((DataTable)engMgr.DataCache.UserFedWorkSheet, "Line316") || IsChecked(TP_P, "AdpElg");
            
            // Resets the mirrored L-fields and Line77_1_2 before branching. When isWork is false,
            // the second result therefore stays zero and the comparison below keeps the first
            // result.
            tp1029bf_Row.L71_1_1 = tp1029bf_Row.L73_1_1 = tp1029bf_Row.L74_1_1 = tp1029bf_Row.L75_1_1 = tp1029bf_Row.L77_1_1 = 0;
            tp1029bf_Row.L71_1_2 = tp1029bf_Row.L72_2 = tp1029bf_Row.L73_1_2 = tp1029bf_Row.L74_1_2 = 0;
            tp1029bf_Row.L75_1_2 = tp1029bf_Row.L77_1_2 = tp1029bf_Row.L72_1 = 0;
            tp1029bf_Row.Line77_1_2 = 0;


            // For a married taxpayer the base amount comes from TP_P1 unless the override is on. A
            // linked spouse's larger TP_P1 amount replaces it.
            if (isMaried)
            {
                if (!QCValDisabled)
                {
                    // .2.1.
                    tp1029bf_Row.Line71_1_1 = TP_P1.Line76_1_1;
                }
                tp1029bf_Row.L71_1_1 = tp1029bf_Row.Line71_1_1;

                if (IsLinked)
                {
                    TaxQCDataRep.TP_P1Row sp_p1_Row = (TaxQCDataRep.TP_P1Row)_spDataRep.TP_P1.Rows[0];
                    if (sp_p1_Row.Line76_1_1 > tp1029bf_Row.L71_1_1)
                        tp1029bf_Row.Line71_1_1 = tp1029bf_Row.L71_1_1 = sp_p1_Row.Line76_1_1;
                }

                // .2.2.
                tp1029bf_Row.Line73_1_1 = tp1029bf_Row.L73_1_1 = 16190;
                // .2.3.
                tp1029bf_Row.L72_1 = tp1029bf_Row.Line70;
                // .2.4.
                tp1029bf_Row.Line74_1_1 = tp1029bf_Row.L74_1_1 = Sub(tp1029bf_Row.L72_1, tp1029bf_Row.L73_1_1);
                // .2.5.
                tp1029bf_Row.Line75_1_1 = tp1029bf_Row.L75_1_1 = DolMultiply(tp1029bf_Row.L74_1_1, 0.10);
                // .2.6.
                tp1029bf_Row.Line77_1_1 = tp1029bf_Row.L77_1_1 = Sub(tp1029bf_Row.L71_1_1, tp1029bf_Row.L75_1_1);

                // Same reduction with a different threshold, applied to the TP_P1 Line76_1_2 base.
                if (isWork)
                {
                    if (!QCValDisabled)
                    {
                        // .3.1.
                        tp1029bf_Row.Line71_1_2 = TP_P1.Line76_1_2;
                    }
                    tp1029bf_Row.L71_1_2 = tp1029bf_Row.Line71_1_2;
                    // .3.2.
                    tp1029bf_Row.Line73_1_2 = tp1029bf_Row.L73_1_2 = 19444;
                    // .3.3.
                    tp1029bf_Row.L72_2 = tp1029bf_Row.Line70;
                    // .3.4.
                    tp1029bf_Row.Line74_1_2 = tp1029bf_Row.L74_1_2 = Sub(tp1029bf_Row.L72_2, tp1029bf_Row.L73_1_2);
                    // .3.5
                    tp1029bf_Row.Line75_1_2 = tp1029bf_Row.L75_1_2 = DolMultiply(tp1029bf_Row.L74_1_2, 0.10);
                    // .3.6.
                    tp1029bf_Row.Line77_1_2 = tp1029bf_Row.L77_1_2 = Sub(tp1029bf_Row.L71_1_2, tp1029bf_Row.L75_1_2);
                }
                // .3
                tp1029bf_Row.L78 = tp1029bf_Row.Line78_1 = tp1029bf_Row.Line77_1_1;
                // Line78_1 and L78 keep the larger of the two reduced amounts.
                if (tp1029bf_Row.Line78_1 < tp1029bf_Row.Line77_1_2)
                {
                    tp1029bf_Row.L78 = tp1029bf_Row.Line78_1 = tp1029bf_Row.Line77_1_2;
                }
                // .4
                tp1029bf_Row.Line79 = tp1029bf_Row.Line78_1;
            }
            else
            {
                // .2.1.
                tp1029bf_Row.Line71_2_1 = tp1029bf_Row.L71_1_1 = TP_P1.Line76_2_1;
                // .2.2.
                tp1029bf_Row.Line73_2_1 = tp1029bf_Row.L73_1_1 = 10464;
                // .2.3.
                tp1029bf_Row.L72_1 = tp1029bf_Row.Line70;
                // .2.4.
                tp1029bf_Row.Line74_2_1 = tp1029bf_Row.L74_1_1 = Sub(tp1029bf_Row.L72_1, tp1029bf_Row.L73_1_1);
                // .2.5.
                tp1029bf_Row.Line75_2_1 = tp1029bf_Row.L75_1_1 = DolMultiply(tp1029bf_Row.L74_1_1, 0.10);
                // .2.6
                tp1029bf_Row.Line77_2_1 = tp1029bf_Row.L77_1_1 = Sub(tp1029bf_Row.L71_1_1, tp1029bf_Row.L75_1_1);

                if (isWork)
                {
                    // .3.1. 
                    tp1029bf_Row.Line71_2_2 = tp1029bf_Row.L71_1_2 = TP_P1.Line76_2_2;
                    // .3.2.
                    tp1029bf_Row.Line73_2_2 = tp1029bf_Row.L73_1_2 = 13366;
                    // .3.3.
                    tp1029bf_Row.L72_2 = tp1029bf_Row.Line70;
                    // .3.4.
                    tp1029bf_Row.Line74_2_2 = tp1029bf_Row.L74_1_2 = Sub(tp1029bf_Row.L72_2, tp1029bf_Row.L73_1_2);
                    // .3.5.
                    tp1029bf_Row.Line75_2_2 = tp1029bf_Row.L75_1_2 = DolMultiply(tp1029bf_Row.L74_1_2, 0.10);
                    // .3.6
                    tp1029bf_Row.Line77_2_2 = tp1029bf_Row.L77_1_2 = Sub(tp1029bf_Row.L71_1_2, tp1029bf_Row.L75_1_2);
                }
                // .3
                tp1029bf_Row.L78 = tp1029bf_Row.Line78_2 = tp1029bf_Row.Line77_2_1;
                if (tp1029bf_Row.Line78_2 < tp1029bf_Row.Line77_2_2)
                {
                    tp1029bf_Row.L78 = tp1029bf_Row.Line78_2 = tp1029bf_Row.Line77_2_2;
                }
                // .4
                tp1029bf_Row.Line79 = tp1029bf_Row.Line78_2;
            }

            // Line80 is taken from TP_P1 unless the override is on, and a linked spouse's larger
            // value wins. For a single taxpayer it always comes from Line87_2_2.
            if (isMaried)
            {
                if (!QCValDisabled)
                {
                    tp1029bf_Row.Line80 = TP_P1.Line85_1_2;
                }
                if (IsLinked)
                {
                    if (tp1029bf_Row.Line80 < spouseEngMgr.GetValue("TP_P1", "Line85_1_2"))
                    {
                        tp1029bf_Row.Line80 = spouseEngMgr.GetValue("TP_P1", "Line85_1_2");
                    }
                }
            }
            else
            {
                tp1029bf_Row.Line80 = TP_P1.Line87_2_2;
            }

            tp1029bf_Row.Line81 = Sub(tp1029bf_Row.Line79, tp1029bf_Row.Line80);
            // The cap depends on marital status. For example, Line79 600 and Line80 100 give
            // Line81 500, which is cut to 450 for a married taxpayer or 225 for a single one.
            double Line81Max = (isMaried ? 450 : 225);
            if (tp1029bf_Row.Line81 > Line81Max)
            {
                tp1029bf_Row.Line81 = Line81Max;
            }

            // Line82 and Line85 come from TP_C unless the override is on. A linked spouse's larger
            // values replace them.
            if (!QCValDisabled)
            {
                tp1029bf_Row.Line82 = tp_c_Row.L85;
                tp1029bf_Row.Line85 = tp_c_Row.L94;
            }

            if (IsLinked)
            {
                if (tp1029bf_Row.Line82 < spouseEngMgr.GetValue("TP_C", "L85"))
                {
                    tp1029bf_Row.Line82 = spouseEngMgr.GetValue("TP_C", "L85");
                }

                if (tp1029bf_Row.Line85 < spouseEngMgr.GetValue("TP_C", "L94"))
                {
                    tp1029bf_Row.Line85 = spouseEngMgr.GetValue("TP_C", "L94");
                }
            }

            // TP_C_Rate returns a percentage, which is divided by 100 before applying it. For
            // example, Line82 2000 at rate 30 gives Line84 600. With Line85 100, Line90 is Line84
            // less Line85, taken through Sub, which is 500 here.
            tp1029bf_Row.Line83 = TP_C_Rate(tp1029bf_Row.Line70);
            tp1029bf_Row.Line84 = DolMultiply(tp1029bf_Row.Line82, (tp1029bf_Row.Line83 / 100));
            tp1029bf_Row.Line90 = Sub(tp1029bf_Row.Line84, tp1029bf_Row.Line85);
            tp1029bf_Row.Line96 = tp1029bf_Row.Line81 + tp1029bf_Row.Line90;
            tp1029bf_Row.Line98 = tp1029bf_Row.Line96;
            // A checked Line98_1 halves the result, so 900 becomes 450.
            if (!tp1029bf_Row.IsLine98_1Null() && IsChecked(tp1029bf_Row.Line98_1))
            {
                tp1029bf_Row.Line98 = DolMultiply(tp1029bf_Row.Line98, 0.5);
            }

            // Posts the credit to TP_D, and RequireTP1029_BF tests the same Line98 value.
            TP_D.Line460 = tp1029bf_Row.Line98;
        }

        public bool RequireTP1029_8_66_2
        {
            // Reads the Line20 that ProcessTP1029_8_66_2 writes.
            get
            {
                TaxQCDataRep.TP1029_8_66_2Row tp1029_8_66_2Row = (TaxQCDataRep.TP1029_8_66_2Row)_qcDataRep.TP1029_8_66_2.Rows[0];
                return Nzero(tp1029_8_66_2Row.Line20);
            }
        }

        /// <summary>
        /// The rate from GetPerc is looked up only when the Line4_B to Line8_B total is positive.
        /// The amount is capped at 20000. For example, Line9_B 25000 at 60% gives Line12 20000 and
        /// Line16 12000. Line9_A is forced to 0 on every run.
        /// </summary>
        private double ProcessTP1029_8_66_2()
        {
            TaxQCDataRep.TP1029_8_66_2Row tp1029_8_66_2Row = (TaxQCDataRep.TP1029_8_66_2Row)_qcDataRep.TP1029_8_66_2.Rows[0];
            tp1029_8_66_2Row.Line3 = TP_D.Line275 + TP_D.Line51;
            tp1029_8_66_2Row.Line9_A = 0;

            tp1029_8_66_2Row.Line9_B = tp1029_8_66_2Row.Line4_B + tp1029_8_66_2Row.Line5_B + tp1029_8_66_2Row.Line6_B + tp1029_8_66_2Row.Line7_B + tp1029_8_66_2Row.Line8_B;
            if (tp1029_8_66_2Row.Line9_B > 0)
                tp1029_8_66_2Row.Line15 = GetPerc(tp1029_8_66_2Row.Line3);
            else
                tp1029_8_66_2Row.Line15 = 0;

            tp1029_8_66_2Row.Line12 = tp1029_8_66_2Row.Line9_B;
            if (tp1029_8_66_2Row.Line12 > 20000)
            {
                tp1029_8_66_2Row.Line12 = 20000;
            }
            tp1029_8_66_2Row.Line16 = DolMultiply(tp1029_8_66_2Row.Line12, tp1029_8_66_2Row.Line15 / 100d);

            // With a linked spouse, Line19 takes the spouse's Line20 only when Line19_1 is present
            // and unchecked. Otherwise the stored Line19 stays. The result is both stored in
            // Line20 and returned.
            if (IsLinked)
            {
                if (!tp1029_8_66_2Row.IsLine19_1Null() && !IsChecked(tp1029_8_66_2Row.Line19_1))
                {
                    TaxQCDataRep.TP1029_8_66_2Row sptp1029_8_66_2Row = (TaxQCDataRep.TP1029_8_66_2Row)_spDataRep.TP1029_8_66_2.Rows[0];
                    tp1029_8_66_2Row.Line19 = sptp1029_8_66_2Row.Line20;
                }
            }

            tp1029_8_66_2Row.Line20 = Sub(tp1029_8_66_2Row.Line16, tp1029_8_66_2Row.Line19);
            return tp1029_8_66_2Row.Line20;
        }

        /// <summary>
        /// Maps income to a whole percentage from 80 down to 20, doubling the income for an
        /// unmarried taxpayer. Between the bounds it starts at 79 and drops one point per band,
        /// with band widths alternating 1199 and 1200. For example, 52000 passes 51744 (50545 +
        /// 1199), drops to 78, then stops below 52944, so it returns 78. An income of 51000 returns
        /// 79.
        /// </summary>
        private int GetPerc(double inc)
        {
            double[] A = { 50545, 120308 };
            double[] B = { 1199, 1200 };
            double checkVal = (IsMaried ? inc : inc * 2);

            if (checkVal <= A[0])
            {
                return 80;
            }
            else if (checkVal > A[1])
            {
                return 20;
            }
            else
            {
                int perc = 79;
                double divisor = B[0];
                double valueGreater = A[0] + divisor;
                bool alternate = true;
                while (valueGreater < checkVal)
                {
                    perc--;
                    divisor = alternate ? B[1] : B[0];
                    valueGreater += divisor;
                    alternate = !alternate;
                }
                return perc;
            }
        }

        public bool RequireTP776_1_ND
        {
            // Reads the Line22 that ProcessTP776_1_ND writes.
            get
            {
                TaxQCDataRep.TP776_1_NDRow tp776_1_NDRow = (TaxQCDataRep.TP776_1_NDRow)_qcDataRep.TP776_1_ND.Rows[0];
                return Nzero(tp776_1_NDRow.Line22);
            }
        }

        /// <summary>
        /// Line8, Line14 and Line21 are fixed limits rewritten on every run. Line5 is Line401 less
        /// 20% of three TP_D lines and less two others, and acts as a ceiling on the total.
        /// </summary>
        private void ProcessTP776_1_ND()
        {
            TaxQCDataRep.TP776_1_NDRow tp776_1_NDRow = (TaxQCDataRep.TP776_1_NDRow)_qcDataRep.TP776_1_ND.Rows[0];
            tp776_1_NDRow.Line8 = 8000;
            tp776_1_NDRow.Line14 = 10000;
            tp776_1_NDRow.Line21 = 3000;

            tp776_1_NDRow.Line1 = TP_D.Line401;
            tp776_1_NDRow.Line2_1 = TP_D.Line359 + TP_D.Line361 + TP_D.Line367;
            tp776_1_NDRow.Line2 = DolMultiply(tp776_1_NDRow.Line2_1, 0.2);
            tp776_1_NDRow.Line3 = TP_D.Line391 + TP_D.Line397;
            tp776_1_NDRow.Line4 = tp776_1_NDRow.Line2 + tp776_1_NDRow.Line3;
            tp776_1_NDRow.Line5 = Sub(tp776_1_NDRow.Line1, tp776_1_NDRow.Line4);

            // Line11 is the smaller of Line8 − Line9 and 40% of Line6. For example, Line6 10000
            // and Line9 0 give Line7 4000, Line10 8000 and Line11 4000.
            tp776_1_NDRow.Line7 = DolMultiply(tp776_1_NDRow.Line6, 0.4);
            tp776_1_NDRow.Line10 = Sub(tp776_1_NDRow.Line8, tp776_1_NDRow.Line9);
            tp776_1_NDRow.Line11 = tp776_1_NDRow.Line10;
            if (tp776_1_NDRow.Line11 > tp776_1_NDRow.Line7)
                tp776_1_NDRow.Line11 = tp776_1_NDRow.Line7;

            // Line16 repeats Line11, so the first part uses up room under Line14 before Line19 is
            // set. Line19 is the smaller of Line14 − (Line15 + Line16) and 40% of Line12.
            // Continuing the example with Line12 20000 and Line15 0, Line18 is 6000, Line13 is
            // 8000, and Line19 is 6000.
            tp776_1_NDRow.Line13 = DolMultiply(tp776_1_NDRow.Line12, 0.4);
            tp776_1_NDRow.Line16 = tp776_1_NDRow.Line11;
            tp776_1_NDRow.Line17 = tp776_1_NDRow.Line15 + tp776_1_NDRow.Line16;
            tp776_1_NDRow.Line18 = Sub(tp776_1_NDRow.Line14, tp776_1_NDRow.Line17);
            tp776_1_NDRow.Line19 = tp776_1_NDRow.Line18;
            if (tp776_1_NDRow.Line19 > tp776_1_NDRow.Line13)
                tp776_1_NDRow.Line19 = tp776_1_NDRow.Line13;

            tp776_1_NDRow.Line20 = tp776_1_NDRow.Line11 + tp776_1_NDRow.Line19;
            // The total is capped by Line5 and then by Line21. In the example, Line20 10000 is cut
            // to 3000 when Line5 is at least 3000.
            double tp776_1_NDTotal = tp776_1_NDRow.Line20;
            if (tp776_1_NDTotal > tp776_1_NDRow.Line5)
                tp776_1_NDTotal = tp776_1_NDRow.Line5;

            if (tp776_1_NDTotal > tp776_1_NDRow.Line21)
                tp776_1_NDTotal = tp776_1_NDRow.Line21;

            // Without the L22Ov override the computed total is written. With it, the keyed value
            // is kept but lowered to the total, except while the engine is loading, so a saved
            // value loads as stored.
            if (tp776_1_NDRow.IsL22OvNull() || !IsChecked(tp776_1_NDRow.L22Ov))
                tp776_1_NDRow.Line22 = tp776_1_NDTotal;

            if (tp776_1_NDRow.Line22 > tp776_1_NDTotal && !engMgr.Loading)
                tp776_1_NDRow.Line22 = tp776_1_NDTotal;

            // Posts the result to TP_D.Line392.
            TP_D.Line392 = tp776_1_NDRow.Line22;
        }

        public bool RequireSI
        {
            // Reading this property has side effects. When TP_D.Line434 is nonzero, each nonempty
            // keyed string among Line31_1 to Line32_4 is split into its "a" and "b" fields.
            get
            {
                TaxQCDataRep.TP_IRow tp_i_Row = (TaxQCDataRep.TP_IRow)_qcDataRep.TP_I.Rows[0];

                bool val = Nzero(TP_D.Line434);

                //pre-process...
                if (val)
                {
                    string valSec;

                    if (!tp_i_Row.IsLine31_1Null() && tp_i_Row.Line31_1.Length > 0)
                    {
                        tp_i_Row.Line31_1a = PreProcessSIKeyingSum(tp_i_Row.Line31_1, out valSec);
                        tp_i_Row.Line31_1b = valSec;
                    }

                    if (!tp_i_Row.IsLine32_1Null() && tp_i_Row.Line32_1.Length > 0)
                    {
                        tp_i_Row.Line32_1a = PreProcessSIKeyingSum(tp_i_Row.Line32_1, out valSec);
                        tp_i_Row.Line32_1b = valSec;
                    }

                    if (!tp_i_Row.IsLine31_2Null() && tp_i_Row.Line31_2.Length > 0)
                    {
                        tp_i_Row.Line31_2a = PreProcessSIKeyingSum(tp_i_Row.Line31_2, out valSec);
                        tp_i_Row.Line31_2b = valSec;
                    }

                    if (!tp_i_Row.IsLine32_2Null() && tp_i_Row.Line32_2.Length > 0)
                    {
                        tp_i_Row.Line32_2a = PreProcessSIKeyingSum(tp_i_Row.Line32_2, out valSec);
                        tp_i_Row.Line32_2b = valSec;
                    }

                    if (!tp_i_Row.IsLine31_3Null() && tp_i_Row.Line31_3.Length > 0)
                    {
                        tp_i_Row.Line31_3a = PreProcessSIKeyingSum(tp_i_Row.Line31_3, out valSec);
                        tp_i_Row.Line31_3b = valSec;
                    }

                    if (!tp_i_Row.IsLine32_3Null() && tp_i_Row.Line32_3.Length > 0)
                    {
                        tp_i_Row.Line32_3a = PreProcessSIKeyingSum(tp_i_Row.Line32_3, out valSec);
                        tp_i_Row.Line32_3b = valSec;
                    }

                    if (!tp_i_Row.IsLine31_4Null() && tp_i_Row.Line31_4.Length > 0)
                    {
                        tp_i_Row.Line31_4a = PreProcessSIKeyingSum(tp_i_Row.Line31_4, out valSec);
                        tp_i_Row.Line31_4b = valSec;
                    }

                    if (!tp_i_Row.IsLine32_4Null() && tp_i_Row.Line32_4.Length > 0)
                    {
                        tp_i_Row.Line32_4a = PreProcessSIKeyingSum(tp_i_Row.Line32_4, out valSec);
                        tp_i_Row.Line32_4b = valSec;
                    }
                }

                return val;
            }
        }

        public bool RequireSIAtt
        {
            // True when any of child slots 5 to 8 has a positive total on Line44.
            get
            {
                TaxQCDataRep.TP_IRow tp_i_Row = (TaxQCDataRep.TP_IRow)_qcDataRep.TP_I.Rows[0];

                return ((tp_i_Row.Line44_5 > 0) || (tp_i_Row.Line44_6 > 0) || (tp_i_Row.Line44_7 > 0) || (tp_i_Row.Line44_8 > 0));
            }
        }

        /// <summary>
        /// Splits a keyed string into its first 10 characters and the next up to 4 characters. For
        /// example, a 12-character input gives 10 and 2, and a 16-character input gives 10 and 4
        /// with the last 2 dropped. Input of 10 characters or fewer leaves secVal empty, and a null
        /// origVal would throw, which is why callers check for null first.
        /// </summary>
        private string PreProcessSIKeyingSum(string origVal, out string secVal)
        {
            string result = "";

            secVal = "";

            if (origVal.Length <= 10)
            {
                result = origVal;
            }
            else
            {
                result = origVal.Substring(0, 10);

                if (origVal.Length > 14)
                    secVal = origVal.Substring(10, 4);
                else
                    secVal = origVal.Substring(10);
            }

            return result;
        }

        /// <summary>
        /// Combines the incomes, clamps eight child slots, picks up to two slots, derives a rate
        /// from Line20, and multiplies that rate by each picked slot's Line40 value. The sum is
        /// posted to TP_D.Line434.
        /// </summary>
        private void ProcessSI()
        {
            TaxQCDataRep.TP_IRow tp_i_Row = (TaxQCDataRep.TP_IRow)_qcDataRep.TP_I.Rows[0];
            // Cap applied to each slot's Line40 and Line41 values and to their sum on Line44.
            int line80_8__5024Max = 261;
            tp_i_Row.Line81 = 75820.00;
            // The 0.70 is written to Line85 and also kept in QCRate, which is added to Line84
            // below.
            double QCRate = tp_i_Row.Line85 = 0.70;

            tp_i_Row.Line10 = TP_D.Line275;

            // A single taxpayer gets no spouse income and no Line41 entries. A linked spouse
            // supplies Line12 from the spouse's TP_D, while an unlinked married taxpayer keeps the
            // stored Line12.
            if (!IsMaried)
                tp_i_Row.Line12 = tp_i_Row.Line18 = tp_i_Row.Line41_1 = tp_i_Row.Line41_2 = tp_i_Row.Line41_3 = tp_i_Row.Line41_4 = tp_i_Row.Line41_5 = tp_i_Row.Line41_6 = tp_i_Row.Line41_7 = tp_i_Row.Line41_8 = 0;
            else if (IsLinked)
                tp_i_Row.Line12 = SP_D.Line275;

            tp_i_Row.Line14 = tp_i_Row.Line10 + tp_i_Row.Line12;
            tp_i_Row.Line20 = tp_i_Row.Line16 + tp_i_Row.Line18;

            // At or below the threshold, Line84, Line102, Line107 and TP_D.Line434 are zeroed
            // and the method returns.
            if (tp_i_Row.Line14 <= 50545.00 || tp_i_Row.Line20 < 50545.00)
            {
                tp_i_Row.Line80 = tp_i_Row.Line82 = tp_i_Row.Line83 = tp_i_Row.Line84 = 0.00;
                tp_i_Row.Line85 = tp_i_Row.Line86 = tp_i_Row.Line88 = 0.00;
                tp_i_Row.Line87 = tp_i_Row.Line102 = tp_i_Row.Line107 = 0;                
                TP_D.Line434 = 0.00;
                return;
            }
           
            // For each of the eight slots, Line40 and Line41 are clamped to 261 and then their sum
            // is clamped too. For example, 200 and 100 give Line44 300, which is cut to 261.
            if (tp_i_Row.Line40_1 > line80_8__5024Max)
                tp_i_Row.Line40_1 = line80_8__5024Max;
            if (tp_i_Row.Line41_1 > line80_8__5024Max)
                tp_i_Row.Line41_1 = line80_8__5024Max;

            tp_i_Row.Line44_1 = tp_i_Row.Line40_1 + tp_i_Row.Line41_1;

            if (tp_i_Row.Line44_1 > line80_8__5024Max) 
                tp_i_Row.Line44_1 = line80_8__5024Max;

            if (tp_i_Row.Line40_2 > line80_8__5024Max)
                tp_i_Row.Line40_2 = line80_8__5024Max;
            if (tp_i_Row.Line41_2 > line80_8__5024Max)
                tp_i_Row.Line41_2 = line80_8__5024Max;

            tp_i_Row.Line44_2 = tp_i_Row.Line40_2 + tp_i_Row.Line41_2;

            if (tp_i_Row.Line44_2 > line80_8__5024Max)
                tp_i_Row.Line44_2 = line80_8__5024Max;

            if (tp_i_Row.Line40_3 > line80_8__5024Max)
                tp_i_Row.Line40_3 = line80_8__5024Max;
            if (tp_i_Row.Line41_3 > line80_8__5024Max)
                tp_i_Row.Line41_3 = line80_8__5024Max;

            tp_i_Row.Line44_3 = tp_i_Row.Line40_3 + tp_i_Row.Line41_3;

            if (tp_i_Row.Line44_3 > line80_8__5024Max)
                tp_i_Row.Line44_3 = line80_8__5024Max;

            if (tp_i_Row.Line40_4 > line80_8__5024Max)
                tp_i_Row.Line40_4 = line80_8__5024Max;
            if (tp_i_Row.Line41_4 > line80_8__5024Max)
                tp_i_Row.Line41_4 = line80_8__5024Max;

            tp_i_Row.Line44_4 = tp_i_Row.Line40_4 + tp_i_Row.Line41_4;

            if (tp_i_Row.Line44_4 > line80_8__5024Max)
                tp_i_Row.Line44_4 = line80_8__5024Max;

            if (tp_i_Row.Line40_5 > line80_8__5024Max)
                tp_i_Row.Line40_5 = line80_8__5024Max;
            if (tp_i_Row.Line41_5 > line80_8__5024Max)
                tp_i_Row.Line41_5 = line80_8__5024Max;

            tp_i_Row.Line44_5 = tp_i_Row.Line40_5 + tp_i_Row.Line41_5;

            if (tp_i_Row.Line44_5 > line80_8__5024Max)
                tp_i_Row.Line44_5 = line80_8__5024Max;

            if (tp_i_Row.Line40_6 > line80_8__5024Max)
                tp_i_Row.Line40_6 = line80_8__5024Max;
            if (tp_i_Row.Line41_6 > line80_8__5024Max)
                tp_i_Row.Line41_6 = line80_8__5024Max;

            tp_i_Row.Line44_6 = tp_i_Row.Line40_6 + tp_i_Row.Line41_6;

            if (tp_i_Row.Line44_6 > line80_8__5024Max)
                tp_i_Row.Line44_6 = line80_8__5024Max;

            if (tp_i_Row.Line40_7 > line80_8__5024Max)
                tp_i_Row.Line40_7 = line80_8__5024Max;
            if (tp_i_Row.Line41_7 > line80_8__5024Max)
                tp_i_Row.Line41_7 = line80_8__5024Max;

            tp_i_Row.Line44_7 = tp_i_Row.Line40_7 + tp_i_Row.Line41_7;

            if (tp_i_Row.Line44_7 > line80_8__5024Max)
                tp_i_Row.Line44_7 = line80_8__5024Max;

            if (tp_i_Row.Line40_8 > line80_8__5024Max)
                tp_i_Row.Line40_8 = line80_8__5024Max;
            if (tp_i_Row.Line41_8 > line80_8__5024Max)
                tp_i_Row.Line41_8 = line80_8__5024Max;
            
            tp_i_Row.Line44_8 = tp_i_Row.Line40_8 + tp_i_Row.Line41_8;

            if (tp_i_Row.Line44_8 > line80_8__5024Max)
                tp_i_Row.Line44_8 = line80_8__5024Max;

            // Runs two passes over the slots whose Line47 is checked, each taking the one with the
            // highest Line44. LastPickAge excludes the slot chosen in the first pass. The strict <
            // keeps the lower-numbered slot on ties. For example, checked totals 100, 250 and 250
            // in slots 1 to 3 pick slot 2 first and then slot 3.
            int PickedChildHighest;
            int PickedChildOthers;
            int PickedChildCount;
            int LastPickAge;

            PickedChildCount = PickedChildOthers = PickedChildHighest = LastPickAge = 0;
            
            for(int i = 0; i < 2; i++)            
            {
                //first check which child is the eldest and not just eligible
                int EldestChildVal = 0;
                int EldestChildPos = 0;
                int EldestChildValAge = 0;
                if (LastPickAge != 1 && !tp_i_Row.IsLine47_1Null() && IsChecked(tp_i_Row.Line47_1))
                {
                    EldestChildVal = tp_i_Row.Line44_1;
                    EldestChildValAge = tp_i_Row.Line40_1;
                    EldestChildPos = 1;
                }

                if (LastPickAge != 2 && !tp_i_Row.IsLine47_2Null() && IsChecked(tp_i_Row.Line47_2) && EldestChildVal < tp_i_Row.Line44_2)
                {
                    EldestChildVal = tp_i_Row.Line44_2;
                    EldestChildValAge = tp_i_Row.Line40_2;
                    EldestChildPos = 2;
                }

                if (LastPickAge != 3 && !tp_i_Row.IsLine47_3Null() && IsChecked(tp_i_Row.Line47_3) && EldestChildVal < tp_i_Row.Line44_3)
                {
                    EldestChildVal = tp_i_Row.Line44_3;
                    EldestChildValAge = tp_i_Row.Line40_3;
                    EldestChildPos = 3;
                }

                if (LastPickAge != 4 && !tp_i_Row.IsLine47_4Null() && IsChecked(tp_i_Row.Line47_4) && EldestChildVal < tp_i_Row.Line44_4)
                {
                    EldestChildVal = tp_i_Row.Line44_4;
                    EldestChildValAge = tp_i_Row.Line40_4;
                    EldestChildPos = 4;
                }

                if (LastPickAge != 5 && !tp_i_Row.IsLine47_5Null() && IsChecked(tp_i_Row.Line47_5) && EldestChildVal < tp_i_Row.Line44_5)
                {
                    EldestChildVal = tp_i_Row.Line44_5;
                    EldestChildValAge = tp_i_Row.Line40_5;
                    EldestChildPos = 5;
                }

                if (LastPickAge != 6 && !tp_i_Row.IsLine47_6Null() && IsChecked(tp_i_Row.Line47_6) && EldestChildVal < tp_i_Row.Line44_6)
                {
                    EldestChildVal = tp_i_Row.Line44_6;
                    EldestChildValAge = tp_i_Row.Line40_6;
                    EldestChildPos = 6;
                }

                if (LastPickAge != 7 && !tp_i_Row.IsLine47_7Null() && IsChecked(tp_i_Row.Line47_7) && EldestChildVal < tp_i_Row.Line44_7)
                {
                    EldestChildVal = tp_i_Row.Line44_7;
                    EldestChildValAge = tp_i_Row.Line40_7;
                    EldestChildPos = 7;
                }

                if (LastPickAge != 8 && !tp_i_Row.IsLine47_8Null() && IsChecked(tp_i_Row.Line47_8) && EldestChildVal < tp_i_Row.Line44_8)
                {
                    EldestChildVal = tp_i_Row.Line44_8;
                    EldestChildValAge = tp_i_Row.Line40_8;
                    EldestChildPos = 8;
                }

                LastPickAge = EldestChildPos;

                // PickedChildCount holds the first pick's slot number and serves as a flag. The
                // first pick's Line40 goes to PickedChildHighest and the second pick's goes to
                // PickedChildOthers. A pass that finds no slot leaves both unchanged.
                if (EldestChildPos != 0)
                {
                    //pick first child for highest AND NOT
                    //pick remaining childs
                    if (PickedChildCount == 0)
                    {
                        PickedChildHighest = EldestChildValAge;
                        PickedChildCount = EldestChildPos;
                    }
                    else
                    {
                        PickedChildOthers = EldestChildValAge;
                    }
                }
            }

            //re-assign calculated
            tp_i_Row.Line102 = PickedChildHighest;
            tp_i_Row.Line107 = PickedChildOthers;

            // Line84 is 0 up to 75820 and a flat 12.45 above 158820. In between, it is 3.9% of the
            // excess over Line81, scaled by the factor below. For example, Line20 101820 gives
            // Line82 26000, Line83 1014 and Line84 about 3.90.
            if (tp_i_Row.Line20 <= 75820.00)
            {
                tp_i_Row.Line80 = tp_i_Row.Line83 = tp_i_Row.Line82 = 0.00;
                tp_i_Row.Line84 = 0.00;
            }
            else if (tp_i_Row.Line20 <= 158820.00)
            {
                tp_i_Row.Line80 = tp_i_Row.Line20;
                if (tp_i_Row.Line80 > 158820.00)
                {
                    tp_i_Row.Line80 = 158820.00;
                }
                tp_i_Row.Line82 = Sub(tp_i_Row.Line80, tp_i_Row.Line81);
                tp_i_Row.Line83 = DolMultiply(tp_i_Row.Line82, 0.039);                
                tp_i_Row.Line84 = DolMultiply(tp_i_Row.Line83, 0.0038461538461538464);
            }
            else
            {                
                tp_i_Row.Line84 = 12.45;
            }

            if (tp_i_Row.Line102 > line80_8__5024Max) 
                tp_i_Row.Line102 = line80_8__5024Max;

            if (tp_i_Row.Line107 > line80_8__5024Max)
                tp_i_Row.Line107 = line80_8__5024Max;

            // Adding 0.70 to the top tier's 12.45 gives exactly the 13.15 cap. Line95 is half the
            // rate.
            tp_i_Row.Line90 = tp_i_Row.Line84 + QCRate;

            if (tp_i_Row.Line90 > 13.15)
                tp_i_Row.Line90 = 13.15;

            tp_i_Row.Line92 = tp_i_Row.Line90;
            tp_i_Row.Line95 = DolMultiply(tp_i_Row.Line92, (0.50));
            // Line100 and Line105 are set only when their slot value is positive; otherwise they
            // keep their stored values.
            if (tp_i_Row.Line102 > 0)
            {
                tp_i_Row.Line100 = tp_i_Row.Line90;
            }
            tp_i_Row.Line103 = DolMultiply(tp_i_Row.Line100, tp_i_Row.Line102);
            if (tp_i_Row.Line107 > 0)
            {
                tp_i_Row.Line105 = tp_i_Row.Line95;
            }
            tp_i_Row.Line108 = DolMultiply(tp_i_Row.Line105, tp_i_Row.Line107);
            // The total goes to both Line112 and TP_D.Line434, which RequireSI tests. For example,
            // rate 4.60 × 200 plus 2.30 × 100 gives 920 + 230 = 1150.
            TP_D.Line434 = tp_i_Row.Line112 = tp_i_Row.Line103 + tp_i_Row.Line108;
        }
    }
}
