/*
 * Recalculates a tax return after a table changes. ProcessTable takes the changed table, column
 * and row. T5013 handling or a per-form processor may first rewrite the table name, and a switch
 * on that name then runs the form's own calculation and usually a downstream income, net income or
 * tax pass. While a full return refresh is running, flagged by the StartRefresh/EndRefresh
 * handlers, most downstream passes are skipped, and the T1032, UserT3 and T5 tables are queued in
 * _specialTabs for replay when the refresh ends. ProcessTable2 runs a similar switch with no
 * refresh checks. Both disable notifications while they work, then run any deferred net federal
 * and provincial tax pass in finally and restore the saved state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using static ZenleRex.TaxEngine.TaxDataRep;
using System.Collections.Specialized;

namespace ZenleRex.TaxEngine
{
    public abstract partial class TaxProcessor:T5013ProcessorBase
    {
        #region T1135
        /// <summary>
        /// Rebuilds the T1135 summary row from its seven attachment tables, AT1 to AT7. Each
        /// table's numeric columns are summed over all its rows. The sums set a per-section
        /// attachment flag and are added to the four on-form amounts of the matching line. Example:
        /// AT1 rows with Col2 of 100 and 250 give col2Tot 350, so L1Att is 1 and L1_4_5 is L1_4_1
        /// through L1_4_4 plus 350.
        /// </summary>
        private void ProcessT1135()
        {
            // The summary row is taken by rowId from the cached T1135 table, whichever attachment
            // table triggered the call.
            TaxDataRep.T1135Row row =
                engMgr.DataCache.T1135.Rows[rowId] as TaxDataRep.T1135Row;

            // Edits to the confirmation, filing time or amended-confirmation columns return at
            // once. Storing those values neither stamps ChngTime nor recomputes any total.
            if (this.ProcessingColName.Equals("Confirmation") ||
                this.ProcessingColName.Equals("FileTime") || 
                this.ProcessingColName.Equals("ConfAmend"))
            {
                return;
            }

            // Once a confirmation longer than five characters exists, any other edit stamps
            // ChngTime with the current local short date, a space and the 24-hour time, such as
            // "14:05". The date part follows the current culture's short date format.
            if (!row.IsConfirmationNull() && row.Confirmation.Length > 5)
            {
                DateTime dt = System.DateTime.Now;
                string chngTime = dt.ToShortDateString() + " " + dt.ToString("HH:mm");
                row.ChngTime = chngTime;
            }

            // The four accumulators are shared by every section and reset to zero before each
            // loop. Each section reads only the columns it sums: two for AT1, four for AT4 and
            // three for the others.
            double col2Tot = 0, col3Tot = 0, col4Tot = 0, col5Tot = 0;
            col5Tot = col4Tot = col3Tot = col2Tot = 0;

            // An empty AT1 table leaves both totals at zero, so L1Att becomes 0 and the grand
            // totals equal the sum of the four on-form amounts.
            foreach (TaxDataRep.T1135_AT1Row r1 in engMgr.DataCache.T1135_AT1.Rows)
            {
                // Null cells are skipped, so blank attachment rows add nothing. Non-null values
                // are converted to double before they are summed.
                if (!r1.IsCol2Null()) col2Tot += (double)r1.Col2;
                if (!r1.IsCol3Null()) col3Tot += (double)r1.Col3;
            }
            // The flag is 0 when every summed column compares equal to zero through DblEqual, and
            // 1 otherwise. A set of rows whose values cancel to zero also yields 0.
            row.L1Att = (DblEqual(col2Tot, 0.0) && DblEqual(col3Tot, 0.0)) ? 0 : 1;
            // Column 2 totals feed line _4_5 and column 3 totals feed line _5_5. Each is the sum
            // of the four on-form cells plus the attachment total.
            row.L1_4_5 = row.L1_4_1 + row.L1_4_2 + row.L1_4_3 + row.L1_4_4 + col2Tot;
            row.L1_5_5 = row.L1_5_1 + row.L1_5_2 + row.L1_5_3 + row.L1_5_4 + col3Tot;

            col5Tot = col4Tot = col3Tot = col2Tot = 0;

            foreach (TaxDataRep.T1135_AT2Row r2 in engMgr.DataCache.T1135_AT2.Rows)
            {
                if (!r2.IsCol2Null()) col2Tot += (double)r2.Col2;
                if (!r2.IsCol3Null()) col3Tot += (double)r2.Col3;
                if (!r2.IsCol4Null()) col4Tot += (double)r2.Col4;
            }
            // AT2 adds a third column: Col4 totals feed L2_6_5 and also count toward L2Att.
            row.L2Att = (DblEqual(col2Tot, 0.0) && DblEqual(col3Tot, 0.0) && DblEqual(col4Tot, 0.0)) ? 0 : 1;
            row.L2_4_5 = row.L2_4_1 + row.L2_4_2 + row.L2_4_3 + row.L2_4_4 + col2Tot;
            row.L2_5_5 = row.L2_5_1 + row.L2_5_2 + row.L2_5_3 + row.L2_5_4 + col3Tot;
            row.L2_6_5 = row.L2_6_1 + row.L2_6_2 + row.L2_6_3 + row.L2_6_4 + col4Tot;

            col5Tot = col4Tot = col3Tot = col2Tot = 0;

            foreach (TaxDataRep.T1135_AT3Row r3 in engMgr.DataCache.T1135_AT3.Rows)
            {
                if (!r3.IsCol2Null()) col2Tot += (double)r3.Col2;
                if (!r3.IsCol3Null()) col3Tot += (double)r3.Col3;
                if (!r3.IsCol4Null()) col4Tot += (double)r3.Col4;
            }
            row.L3Att = (DblEqual(col2Tot, 0.0) && DblEqual(col3Tot, 0.0) && DblEqual(col4Tot, 0.0)) ? 0 : 1;
            row.L3_4_5 = row.L3_4_1 + row.L3_4_2 + row.L3_4_3 + row.L3_4_4 + col2Tot;
            row.L3_5_5 = row.L3_5_1 + row.L3_5_2 + row.L3_5_3 + row.L3_5_4 + col3Tot;
            row.L3_6_5 = row.L3_6_1 + row.L3_6_2 + row.L3_6_3 + row.L3_6_4 + col4Tot;

            col5Tot = col4Tot = col3Tot = col2Tot = 0;

            foreach (TaxDataRep.T1135_AT4Row r4 in engMgr.DataCache.T1135_AT4.Rows)
            {
                if (!r4.IsCol2Null()) col2Tot += (double)r4.Col2;
                if (!r4.IsCol3Null()) col3Tot += (double)r4.Col3;
                if (!r4.IsCol4Null()) col4Tot += (double)r4.Col4;
                if (!r4.IsCol5Null()) col5Tot += (double)r4.Col5;
            }
            // AT4 is the one section with four attachment columns. Its Col5 total feeds L4_7_5 and
            // also takes part in L4Att.
            row.L4Att = (DblEqual(col2Tot, 0.0) && DblEqual(col3Tot, 0.0) && DblEqual(col4Tot, 0.0) && DblEqual(col5Tot, 0.0)) ? 0 : 1;
            row.L4_4_5 = row.L4_4_1 + row.L4_4_2 + row.L4_4_3 + row.L4_4_4 + col2Tot;
            row.L4_5_5 = row.L4_5_1 + row.L4_5_2 + row.L4_5_3 + row.L4_5_4 + col3Tot;
            row.L4_6_5 = row.L4_6_1 + row.L4_6_2 + row.L4_6_3 + row.L4_6_4 + col4Tot;
            row.L4_7_5 = row.L4_7_1 + row.L4_7_2 + row.L4_7_3 + row.L4_7_4 + col5Tot;

            col5Tot = col4Tot = col3Tot = col2Tot = 0;

            foreach (TaxDataRep.T1135_AT5Row r5 in engMgr.DataCache.T1135_AT5.Rows)
            {
                if (!r5.IsCol2Null()) col2Tot += (double)r5.Col2;
                if (!r5.IsCol3Null()) col3Tot += (double)r5.Col3;
                if (!r5.IsCol4Null()) col4Tot += (double)r5.Col4;
            }
            row.L5Att = (DblEqual(col2Tot, 0.0) && DblEqual(col3Tot, 0.0) && DblEqual(col4Tot, 0.0)) ? 0 : 1;
            row.L5_4_5 = row.L5_4_1 + row.L5_4_2 + row.L5_4_3 + row.L5_4_4 + col2Tot;
            row.L5_5_5 = row.L5_5_1 + row.L5_5_2 + row.L5_5_3 + row.L5_5_4 + col3Tot;
            row.L5_6_5 = row.L5_6_1 + row.L5_6_2 + row.L5_6_3 + row.L5_6_4 + col4Tot;

            col5Tot = col4Tot = col3Tot = col2Tot = 0;

            foreach (TaxDataRep.T1135_AT6Row r6 in engMgr.DataCache.T1135_AT6.Rows)
            {
                if (!r6.IsCol2Null()) col2Tot += (double)r6.Col2;
                if (!r6.IsCol3Null()) col3Tot += (double)r6.Col3;
                if (!r6.IsCol4Null()) col4Tot += (double)r6.Col4;
            }
            row.L6Att = (DblEqual(col2Tot, 0.0) && DblEqual(col3Tot, 0.0) && DblEqual(col4Tot, 0.0)) ? 0 : 1;
            row.L6_4_5 = row.L6_4_1 + row.L6_4_2 + row.L6_4_3 + row.L6_4_4 + col2Tot;
            row.L6_5_5 = row.L6_5_1 + row.L6_5_2 + row.L6_5_3 + row.L6_5_4 + col3Tot;
            row.L6_6_5 = row.L6_6_1 + row.L6_6_2 + row.L6_6_3 + row.L6_6_4 + col4Tot;

            col5Tot = col4Tot = col3Tot = col2Tot = 0;

            foreach (TaxDataRep.T1135_AT7Row r7 in engMgr.DataCache.T1135_AT7.Rows)
            {
                if (!r7.IsCol2Null()) col2Tot += (double)r7.Col2;
                if (!r7.IsCol3Null()) col3Tot += (double)r7.Col3;
                if (!r7.IsCol4Null()) col4Tot += (double)r7.Col4;
            }
            row.L7Att = (DblEqual(col2Tot, 0.0) && DblEqual(col3Tot, 0.0) && DblEqual(col4Tot, 0.0)) ? 0 : 1;
            row.L7_4_5 = row.L7_4_1 + row.L7_4_2 + row.L7_4_3 + row.L7_4_4 + col2Tot;
            row.L7_5_5 = row.L7_5_1 + row.L7_5_2 + row.L7_5_3 + row.L7_5_4 + col3Tot;
            row.L7_6_5 = row.L7_6_1 + row.L7_6_2 + row.L7_6_3 + row.L7_6_4 + col4Tot;
        }
        #endregion

        /// <summary>
        /// Clamps a negative entry to zero when the field last entered belongs to a slip table. The
        /// table, column and index come from the current engine manager's entry fields, not from
        /// the table that ProcessTable is dispatching. Example: a value of -50 in a listed table
        /// becomes 0.0, while 0 and positive values are left unchanged.
        /// </summary>
        private void RunSanityOnTslip()
        {
            // The lookup collection is built from tslipTabs on the first call and reused after
            // that, so later changes to tslipTabs are not seen.
            if (tslipCol == null)
            {
                tslipCol = new StringCollection();
                tslipCol.AddRange(tslipTabs);
            }
            // The conditions short-circuit. An empty entry table name, or a table not in the list,
            // skips the GetValue read and leaves the value alone.
            if (TaxApplication.CurrentEngineManager.EntryTableName.Length > 0 &&
               tslipCol.Contains(TaxApplication.CurrentEngineManager.EntryTableName) &&
               GetValue(TaxApplication.CurrentEngineManager.EntryTableName,
                         TaxApplication.CurrentEngineManager.EntryColumnName,
                         TaxApplication.CurrentEngineManager.EntryColIndex) < 0.0)
            {
                SetValue(TaxApplication.CurrentEngineManager.EntryTableName,
                         TaxApplication.CurrentEngineManager.EntryColumnName,
                         TaxApplication.CurrentEngineManager.EntryColIndex, 0.0);
            }
        }

        /// <summary>
        /// Passes this processor's province symbol on to the static RL1 copy.
        /// </summary>
        private void InitRL1()
        {
            TaxProcessor.InitReLeve1(engMgr, this.ProvSymbol);
        }
        /// <summary>
        /// Copies T4 slip amounts into the RL1 row with the same index. This happens when the
        /// return's province is QC, or when the T4's Line10 maps to QC through ProvicialSymbol. The
        /// method returns early when the T4 or RL1 table is missing.
        /// </summary>
        public static void InitReLeve1(TaxEngineManager engMgr, string provSymb)
        {
            DataTable dtT4 = engMgr.FindTable("T4");
            DataTable dtT4A = engMgr.FindTable("UserT4A");
            DataTable dtRL1 = engMgr.FindTable("RL1");
            if (dtT4 == null || dtRL1 == null)return;

            // The loop covers the larger of the T4 and UserT4A row counts. Example: with 2 T4 rows
            // and 3 UserT4A rows, i runs from 0 to 2, and reading dtT4.Rows[2] throws. The empty
            // catch absorbs that, so nothing is written for that index.
            int maxCount = dtT4.Rows.Count;
            if (maxCount < dtT4A.Rows.Count) maxCount = dtT4A.Rows.Count;
            for (int i = 0; i < maxCount; i++)
            {
                // An exception at one index is swallowed, and the loop moves on to the next index.
                try
                {

                    //
                    //process prov specific fields
                    //
                    if (provSymb.Equals("QC") ||
                        engMgr.ProvicialSymbol(dtT4.Rows[i]["Line10"].ToString()).Equals("QC"))
                    {
                        // Each copy is guarded by a null check, so a blank T4 cell leaves the RL1
                        // cell as it was. The mapping is EmpNm to EmpNm, Line17 to LineB, Line18
                        // to LineC, Line44 to LineF, Line42 to LineM, Line46 to LineN, Line55 to
                        // LineH and Line85 to L235.
                        if (!dtT4.Rows[i].IsNull(dtT4.Columns["EmpNm"]))
                            engMgr.SetData("RL1", "EmpNm", i, dtT4.Rows[i]["EmpNm"]);
                        if (!dtT4.Rows[i].IsNull(dtT4.Columns["Line17"]))
                            engMgr.SetData("RL1", "LineB", i, dtT4.Rows[i]["Line17"]);
                        if (!dtT4.Rows[i].IsNull(dtT4.Columns["Line18"]))
                            engMgr.SetData("RL1", "LineC", i, dtT4.Rows[i]["Line18"]);
                        // LineD is written without a null guard, as T4 Line20 plus UserT4A Line32
                        // at the same index. Example: 1200 + 300 gives 1500.
                        engMgr.SetData("RL1", "LineD", i,
                            engMgr.GetValue(engMgr.DataCache.T4, "Line20", i) +
                            engMgr.GetValue(engMgr.DataCache.UserT4A, "Line32", i));
                        if (!dtT4.Rows[i].IsNull(dtT4.Columns["Line44"]))
                            engMgr.SetData("RL1", "LineF", i, dtT4.Rows[i]["Line44"]);

                        if (!dtT4.Rows[i].IsNull(dtT4.Columns["Line42"]))
                            engMgr.SetData("RL1", "LineM", i, dtT4.Rows[i]["Line42"]);
                        if (!dtT4.Rows[i].IsNull(dtT4.Columns["Line46"]))
                            engMgr.SetData("RL1", "LineN", i, dtT4.Rows[i]["Line46"]);
                        if (!dtT4.Rows[i].IsNull(dtT4.Columns["Line55"]))
                            engMgr.SetData("RL1", "LineH", i, dtT4.Rows[i]["Line55"]);
                        if (!dtT4.Rows[i].IsNull(dtT4.Columns["Line85"]))
                            engMgr.SetData("RL1", "L235", i, dtT4.Rows[i]["Line85"]);
                    }
                }
                catch (Exception)
                { }
            }
        }

        #region ProcessTab
        /// <summary>
        /// Marks the start of a full return refresh. _specialTabs is replaced with a new empty
        /// collection, so anything queued by an earlier refresh is dropped.
        /// </summary>
        private void engMgr_StartRefreshReturn(object sender)
        {
            _processingReturnRefresh = true;
            _specialTabs = new StringCollection();
        }
        /// <summary>
        /// The refresh flag is cleared first so that replayed ProcessTable calls take their normal
        /// branches. If nothing was queued and the processor is active, one ProcessIncome covers
        /// the whole return. Otherwise each queued table is reprocessed, and isActive is not
        /// checked on that path.
        /// </summary>
        private void engMgr_EndRefreshReturn(object sender)
        {
            _processingReturnRefresh = false;
            //process post refresh return functions
            if (_specialTabs.Count == 0 && this.isActive == true)
            {
                ProcessIncome();
                return;
            }
            foreach (string tabName in _specialTabs)
            {
                // Each queued table is replayed with column "All" and row -1. StringCollection
                // keeps duplicates, so a table queued twice during a refresh is processed twice.
                ProcessTable(tabName, "All", -1);
            }
        }
        /// <summary>
        /// Dispatches one table change. The table, column and row are stored in the Processing*
        /// properties for the form methods to read. The two deferred-pass flags are reset here and
        /// checked in finally, so any that are set during dispatch cause one extra pass at the end.
        /// </summary>
        private void ProcessTable(string tabName, string colName, int row)
        {
            // The prior notification state is saved so that it can be restored exactly on every
            // exit path, including exceptions and nested calls.
            bool holdNotify = engMgr.DisableNotification;
            try
            {
                _ProvTaxHandlingNeeded = false;
                _ProcessNetFederalTaxNeedHandling = false;
                engMgr.DisableNotification = true;
                this.ProcessingTableName = tabName;
                this.ProcessingColName = colName;
                this.ProcessingRowId = row;
                

                // Handle T5013 specific tabs
                if (tabName.Equals("T5013"))
                {
                    // ProcessT5013 returns the table name under which the switch below continues.
                    // HandleT5013Change then runs regardless of that result.
                    tabName = ProcessT5013(colName, row);
                    HandleT5013Change();
                }
                else
                {
                    // For other tables, the per-form processor's ProcessForm result replaces
                    // tabName. It can redirect to another case or return an empty string to stop.
                    // When there is no processor, the original name is kept.
                    TaxFormProcessor processor = engMgr.GetProcessor(tabName, row);
                    if (processor != null)
                    {
                        tabName = processor.ProcessForm(tabName, colName);
                    }
                }

                // An empty name ends the call. The finally block still runs the deferred passes
                // and resets the processing context.
                if (tabName.Length == 0)
                {
                    engMgr.DisableNotification = holdNotify;
                    return;
                }

                switch (tabName)
                {
                    case "UserInfo":
                        // Exceptions from UserInfo processing are swallowed, so a failed profile
                        // edit does not skip the finally block's deferred work.
                        try
                        {
                            processUserInfo(colName);
                        }
                        catch (Exception)
                        {
                        }
                        break;

                    case "UserNetIncome":
                        // During a refresh, cases that check the flag first skip their work
                        // entirely. The recalculation comes later from EndRefresh, either as
                        // ProcessIncome or through the replayed queued tables.
                        if (_processingReturnRefresh) break;
                        ProcessSchedule7();
                        ProcessNetIncome(false);
                        break;

                    case "UserT778":
                    case "Alimony":
                        if (_processingReturnRefresh) break;
                        ProcessNetIncome(false);
                        break;

                    case "UserFedWorkSheet":
                        if (_processingReturnRefresh) break;
                        ProcessWorkSheet();
                        ProcessNetIncome(false);
                        break;

                    case "UserTaxableIncome":
                        if (_processingReturnRefresh) break;
                        ProcessTaxableIncome();
                        break;

                    case "UserTaxResult":
                    case "L476Details":
                        if (_processingReturnRefresh) break;
                        ProcessTaxResult();
                        break;

                    case "FS13":
                    case "FS12":
                    case "FS12Att":
                    case "UserT5006":
                    case "UserNetFederalTax":
                        if (_processingReturnRefresh) break;
                        ProcessFederalTax();
                        break;

                    case "UserFederalTax":
                        if (_processingReturnRefresh) break;
                        ProcessFederalTax();
                        // Here, edits to Line362_1 or Line395_1 also rerun the whole income
                        // calculation after federal tax.
                        if (this.ProcessingColName.Equals("Line362_1") ||
                            this.ProcessingColName.Equals("Line395_1"))
                            ProcessIncome();
                        break;

                    case "UserSchedule2":
                        if (_processingReturnRefresh) break;
                        ProcessSchedule2();
                        ProcessFederalTax();
                        break;

                    case "UserSchedule4":
                    case "L221_2Details":
                        if (_processingReturnRefresh) break;
                        ProcessSchedule4();
                        ProcessT936();
                        ProcessIncome();
                        break;

                    // For FS5 and the similar cases below, the form's own calculation runs even
                    // during a refresh. Only the downstream ProcessIncome is skipped.
                    case "FS5":
                    case "FS5List":
                        ProcessSchedule5();
                        if (_processingReturnRefresh) break;
                        ProcessIncome();
                        break;

                    case "BusLoss":
                        ProcessBusinessLoss();
                        if (_processingReturnRefresh) break;
                        ProcessIncome();
                        break;

                    case "FS8":
                    case "CPT20":
                    case "FSQ8":
                        ProcessSchedule8();
                        if (_processingReturnRefresh) break;
                        ProcessIncome();
                        break;

                    case "T929":
                    case "L232Details":
                        if (_processingReturnRefresh) break;
                        ProcessNetIncome(false);
                        break;

                    // T1M, T5004, RC72, RC71, RC383, T1ADJ, the T1135 tables and T183 have no
                    // refresh check. They behave the same inside and outside a refresh.
                    case "T1M":
                        ProcessMovingExpenses();
                        break;

                    case "UserSchedule9":
                    case "S9Details":
                        ProcessSchedule9();
                        if (_processingReturnRefresh) break;
                        ProcessFederalTax();
                        break;

                    case "UserSchedule11":
                    case "T2202":
                        // The negative-value clamp runs before the refresh check, so slip entries
                        // are clamped even during a refresh.
                        RunSanityOnTslip();
                        if (_processingReturnRefresh) break;
                        ProcessIncome();
                        break;

                    case "T1172":
                        ProcessT1172();
                        if (_processingReturnRefresh) break;
                        ProcessFederalTax();
                        break;

                    case "T1170":
                        ProcessT1170();
                        if (_processingReturnRefresh) break;
                        ProcessIncome();
                        break;

                    case "T1206":
                        ProcessT1206();
                        if (_processingReturnRefresh) break;
                        ProcessNetIncome(false);
                        break;

                    case "T2017":
                        ProcessT2017();
                        if (_processingReturnRefresh) break;
                        ProcessIncome();
                        break;

                    case "T936":
                        ProcessT936();
                        if (_processingReturnRefresh) break;
                        ProcessIncome(); break;

                    case "T2209":
                        ProcessT2209();
                        if (_processingReturnRefresh) break;
                        ProcessFederalTax();
                        break;

                    case "TL2":
                    case "TL2_1":
                        ProcessTL2();
                        if (_processingReturnRefresh) break;
                        ProcessNetIncome(false);
                        break;

                    case "T5004":
                        ProcessT5004();
                        break;

                    case "T691":
                    case "T2038":
                        if (_processingReturnRefresh) break;
                        ProcessNetFederalTax();
                        break;

                    case "T1032":
                        // During a refresh, T1032 is queued and computed in full after the refresh
                        // ends.
                        if (_processingReturnRefresh)
                        {
                            _specialTabs.Add(tabName);
                            break;
                        }
                        // For linked returns, the spouse manager's T1032 processing is suspended
                        // while this return's T1032 is computed, then resumed.
                        if (engMgr.IsLinkedReturns)
                        {
                            engMgr.SpouseEngineMgr.SuspendProcessing("T1032");
                        }
                        PreProcessT1032();
                        ProcessT1032();
                        if (engMgr.IsLinkedReturns)
                        {
                            engMgr.SpouseEngineMgr.ResumeProcessing("T1032");
                        }
                        //need to recalculate the row as the result for L250 changes
                        //Since T3 and T5 percedes T1032, the below calculation was too early
                        //Therefore we add this flag to delay this calculation.
                        _skipT1032Processing = true;
                        ProcessIncome();
                        _skipT1032Processing = false;
                        break;

                    case "RC72":
                        ProcessRC72();
                        break;

                    case "UserSchedule7":
                    case "RRSP1Details":
                    case "RRSP2Details":
                    case "RC62":
                    case "T1212":
                    case "RC359":
                    case "MedDetails":
                    case "UserIncome":
                    case "UserT4AOAS":
                    case "UserT1Line104":
                    case "UserT1Line130":
                    case "L130Details":
                    case "NETFILE":
                        RunSanityOnTslip();
                        if (_processingReturnRefresh) break;
                        ProcessIncome();
                        break;
                    case "T4":
                        RunSanityOnTslip();
                        // T4 edits re-sync RL1 from the T4 rows. Edits to Line78 also run the T4F
                        // calculation.
                        InitRL1();
                        if (colName.Equals("Line78"))
                        {
                            ProcessUserT4F();
                        }
                        if (_processingReturnRefresh) break;
                        ProcessIncome();
                        break;
                    case "RL1":
                        if (_processingReturnRefresh) break;
                        ProcessIncome();
                        break;
                    case "UserT5007":
                        RunSanityOnTslip();
                        HandleT5007Change();
                        // For Manitoba returns, an edit to UserT5007 Line11 opens form MBL6130
                        // when GetMultiValue for Line11 is nonzero. This navigation happens even
                        // during a refresh, because the refresh check comes after it.
                        if (colName.Equals("Line11") && ProvSymbol.Equals("MB"))
                        {
                            if(Nzero(GetMultiValue(engMgr.DataCache.UserT5007, "Line11")))
                                engMgr.GotoForm(null, "MBL6130");
                        }
                        if (_processingReturnRefresh) break;
                        ProcessIncome();
                        break;
                    case "T5008":
                        HandleT5008Change();
                        ProcessS3();
                        if (_processingReturnRefresh) break;
                        ProcessIncome();
                        break;

                    case "T2091":
                        ProcessT2091();
                        ProcessS3();
                        if (_processingReturnRefresh) break;
                        ProcessIncome();
                        break;

                    case "UserT4AP":
                    case "UserT4RSP":
                    case "UserT4RIF":
                        RunSanityOnTslip();
                        HandleRL2Update();
                        if (_processingReturnRefresh) break;
                        ProcessIncome();
                        break;

                    case "UserT4E":
                        RunSanityOnTslip();
                        HandleT4EChange();
                        if (_processingReturnRefresh) break;
                        ProcessIncome();
                        break;
                    case "UserT4PS":
                        HandleT4PSChange();
                        if (_processingReturnRefresh) break;
                        ProcessIncome();
                        break;
                    case "UserT4F":
                        ProcessUserT4F();
                        if (_processingReturnRefresh) break;
                        ProcessIncome();
                        break;

                    case "UserT4A":
                    case "T4ARCA":
                        RunSanityOnTslip();
                        ProcessUserT4A(colName);
                        HandleT4AChange();
                        if (_processingReturnRefresh) break;
                        ProcessIncome();
                        break;

                    case "UserT3":
                        RunSanityOnTslip();
                        // UserT3 and T5 are clamped and then queued during a refresh. When they
                        // run, the order is: slip handling, then ProcessIncome(false), then T936
                        // from that first pass, then a full ProcessIncome that picks up the T936
                        // result.
                        if (_processingReturnRefresh)
                        {
                            _specialTabs.Add("UserT3");
                            break;
                        }
                        HandleT3Change();
                        ProcessS3();
                        ProcessIncome(false);
                        ProcessT936();
                        ProcessIncome();
                        break;

                    case "T5":
                        RunSanityOnTslip();
                        if (_processingReturnRefresh)
                        {
                            _specialTabs.Add("T5");
                            break;
                        }
                        HandleT5Change();
                        ProcessIncome(false);
                        ProcessT936();
                        ProcessIncome();
                        break;

                    case "FS10":
                        ProcessSchedule10();
                        if (_processingReturnRefresh) break;
                        ProcessFederalTax();
                        break;
                    case "FS6":
                        if (_processingReturnRefresh) break;
                        ProcessTaxResult();
                        break;

                    case "RC71":
                        ProcessRC71();
                        break;

                    case "RC267":
                    case "RC268":
                    case "RC269":
                        if (_processingReturnRefresh) break;
                        ProcessNetIncome(false);
                        break;

                    case "RC383":
                        // Recomputes the RC383 row found by rowId: Line3 is L5875 plus L5881,
                        // L5882 is Line4 plus Line5, and Line9 is L5883 plus L5897. Example: Line4
                        // 300 and Line5 200 give L5882 500. With L5883 400 and L5897 250, Line9 is
                        // 650, so L5883 stays 400 and L5897 is recomputed by Sub from 500 and 400.
                        RC383Row row2 = engMgr.DataCache.RC383.Rows[rowId] as RC383Row;
                        row2.Line3 = row2.L5875 + row2.L5881;
                        row2.L5882 = row2.Line4 + row2.Line5;
                        row2.Line9 = row2.L5883 + row2.L5897;
                        if (row2.Line9 > row2.L5882)
                        {
                            // L5883 is capped at L5882 when it alone exceeds L5882; the capped
                            // value is then used to compute L5897.
                            if (row2.L5883 > row2.L5882) row2.L5883 = row2.L5882;
                            row2.L5897 = Sub(row2.L5882, row2.L5883);
                            row2.Line9 = row2.L5883 + row2.L5897;
                        }
                        break;

                    case "T1ADJ":
                    case "T1ADJ_C":
                        ProcessT1ADJ();
                        break;

                    // Every T1135 table goes to the same method, which rebuilds the whole summary
                    // whichever attachment changed.
                    case "T1135":
                    case "T1135_AT1":
                    case "T1135_AT2":
                    case "T1135_AT3":
                    case "T1135_AT4":
                    case "T1135_AT5":
                    case "T1135_AT6":
                    case "T1135_AT7":
                        ProcessT1135();
                        break;

                    case "T1223":
                        ProcessT1223();
                        if (_processingReturnRefresh) break;
                        ProcessIncome();
                        break;

                    case "T183":
                        // LR gets the tax year string, with " R" appended when Refile is checked.
                        if (IsChecked("T183", "Refile"))
                        {
                            engMgr.SetData("T183", "LR", TaxEngineManager.TAX_YEARST + " R");
                        }
                        else
                        {
                            engMgr.SetData("T183", "LR", TaxEngineManager.TAX_YEARST);
                        }
                        break;
                    default:
                        // Any other table is offered to HandleProvincialTax. When it returns true,
                        // federal tax is rerun, except during a refresh.
                        if (this.HandleProvincialTax(tabName, colName, row))
                        {
                            if (!_processingReturnRefresh) ProcessFederalTax();
                        }
                        break;
                }
            }
            finally
            {
                // The deferred passes run here once each, net federal before provincial, even
                // after an early return or an exception. The flags and processing context are then
                // cleared to "" and -1, so later callers see no stale values, and the notification
                // state is restored.
                if (_ProcessNetFederalTaxNeedHandling) ProcessNetFederalTax();
                if (_ProvTaxHandlingNeeded) ProcessProvincialTax();
                _ProcessNetFederalTaxNeedHandling = false;
                _ProvTaxHandlingNeeded = false;
                this.ProcessingTableName = "";
                this.ProcessingColName = "";
                this.ProcessingRowId = -1;
                engMgr.DisableNotification = holdNotify;
            }
        }

        /// <summary>
        /// Dispatches a table change as ProcessTable does, but with no refresh checks or queueing,
        /// so every listed case runs its full recalculation. UserT5006, CPT20, FSQ8, T2202, RL1,
        /// RC72, RC383, the T1135 tables and T183 have no case here and fall through to
        /// HandleProvincialTax.
        /// </summary>
        private void ProcessTable2(string tabName, string colName, int row)
        {
            bool holdNotify = engMgr.DisableNotification;
            try
            {
                _ProvTaxHandlingNeeded = false;
                _ProcessNetFederalTaxNeedHandling = false;
                engMgr.DisableNotification = true;
                this.ProcessingTableName = tabName;
                this.ProcessingColName = colName;
                this.ProcessingRowId = row;


                // Handle T5013 specific tabs
                if (tabName.Equals("T5013"))
                {
                    tabName = ProcessT5013(colName, row);
                    HandleT5013Change();
                }
                else
                {
                    TaxFormProcessor processor = engMgr.GetProcessor(tabName, row);
                    if (processor != null)
                    {
                        tabName = processor.ProcessForm(tabName, colName);
                    }
                }

                if (tabName.Length == 0)
                {
                    engMgr.DisableNotification = holdNotify;
                    return;
                }

                switch (tabName)
                {
                    case "UserInfo":
                        try
                        {
                            processUserInfo(colName);
                        }
                        catch (Exception)
                        {
                        }
                        break;

                    case "UserNetIncome":
                        ProcessSchedule7();
                        ProcessNetIncome(false);
                        break;

                    case "UserT778":
                    case "Alimony":
                        ProcessNetIncome(false);
                        break;

                    case "UserFedWorkSheet":
                        ProcessWorkSheet();
                        ProcessNetIncome(false);
                        break;

                    case "UserTaxableIncome":
                        ProcessTaxableIncome();
                        break;

                    case "UserTaxResult":
                    case "L476Details":
                        ProcessTaxResult();
                        break;

                    // UserFederalTax shares this case, so Line362_1 and Line395_1 edits do not
                    // rerun income on this path.
                    case "UserFederalTax":
                    case "FS13":
                    case "FS12":
                    case "FS12Att":
                    case "UserNetFederalTax":
                        ProcessFederalTax();
                        break;

                    case "UserSchedule2":
                        ProcessSchedule2();
                        ProcessFederalTax();
                        break;

                    case "UserSchedule4":
                    case "L221_2Details":
                        ProcessSchedule4();
                        ProcessT936();
                        ProcessIncome();
                        break;

                    case "FS5":
                    case "FS5List":
                        ProcessSchedule5();
                        ProcessIncome();
                        break;

                    case "BusLoss":
                        ProcessBusinessLoss();
                        ProcessIncome();
                        break;

                    case "FS8":
                        ProcessSchedule8();
                        ProcessIncome();
                        break;

                    case "T929":
                    case "L232Details":
                        ProcessNetIncome(false);
                        break;

                    case "T1M":
                        ProcessMovingExpenses();
                        break;

                    case "UserSchedule9":
                    case "S9Details":
                        ProcessSchedule9();
                        ProcessFederalTax();
                        break;

                    // UserSchedule11 reruns income here without the negative-value clamp.
                    case "UserSchedule11":

                        ProcessIncome();
                        break;

                    case "T1172":
                        ProcessT1172();
                        ProcessFederalTax();
                        break;

                    case "T1170":
                        ProcessT1170();
                        ProcessIncome();
                        break;

                    case "T1206":
                        ProcessT1206();
                        ProcessNetIncome(false);
                        break;

                    case "T2017":
                        ProcessT2017();
                        ProcessIncome();
                        break;

                    case "T936":
                        ProcessT936();
                        ProcessIncome(); break;

                    case "T2209":
                        ProcessT2209();
                        ProcessFederalTax();
                        break;

                    case "TL2":
                    case "TL2_1":
                        ProcessTL2();
                        ProcessNetIncome(false);
                        break;

                    case "T5004":
                        ProcessT5004();
                        break;

                    case "T691":
                    case "T2038":
                        ProcessNetFederalTax();
                        break;

                  case "T1032":
                        if (engMgr.IsLinkedReturns)
                        {
                            engMgr.SpouseEngineMgr.SuspendProcessing("T1032");
                        }
                        PreProcessT1032();
                        ProcessT1032();
                        if (engMgr.IsLinkedReturns)
                        {
                            engMgr.SpouseEngineMgr.ResumeProcessing("T1032");
                        }
                        //need to recalculate the row as the result for L250 changes
                        //Since T3 and T5 percedes T1032, the below calculation was too early
                        //Therefore we add this flag to delay this calculation.
                        _skipT1032Processing = true;
                        ProcessIncome();

                        _skipT1032Processing = false;
                        break;

                    case "UserSchedule7":
                    case "RRSP1Details":
                    case "RRSP2Details":
                    case "RC62":
                    case "T1212":
                    case "RC359":
                    case "MedDetails":
                    case "UserIncome":
                    case "UserT4AOAS":
                    case "UserT1Line104":
                    case "UserT1Line130":
                    case "L130Details":
                    case "NETFILE":
                        RunSanityOnTslip();
                        ProcessIncome();
                        break;
                    case "T4":
                        RunSanityOnTslip();
                        InitRL1();
                        if (colName.Equals("Line78"))
                        {
                            ProcessUserT4F();
                        }
                        ProcessIncome();
                        break;
                    case "UserT5007":
                        RunSanityOnTslip();
                        HandleT5007Change();
                        if (colName.Equals("Line11") && ProvSymbol.Equals("MB"))
                        {
                            if (Nzero(GetMultiValue(engMgr.DataCache.UserT5007, "Line11")))
                                engMgr.GotoForm(null, "MBL6130");
                        }
                        ProcessIncome();
                        break;
                    case "T5008":
                        HandleT5008Change();
                        ProcessS3();
                        ProcessIncome();
                        break;

                    case "T2091":
                        ProcessT2091();
                        ProcessS3();
                        ProcessIncome();
                        break;

                    case "UserT4AP":
                    case "UserT4RSP":
                    case "UserT4RIF":
                        RunSanityOnTslip();
                        HandleRL2Update();
                        ProcessIncome();
                        break;

                    case "UserT4E":
                        RunSanityOnTslip();
                        HandleT4EChange();
                        ProcessIncome();
                        break;
                    case "UserT4PS":
                        // Unlike ProcessTable, this path clamps negative slip values for UserT4PS
                        // before handling the change.
                        RunSanityOnTslip();
                        HandleT4PSChange();
                        ProcessIncome();
                        break;
                    case "UserT4F":
                        ProcessUserT4F();
                        ProcessIncome();
                        break;

                    case "UserT4A":
                    case "T4ARCA":
                        RunSanityOnTslip();
                        ProcessUserT4A(colName);
                        HandleT4AChange();
                        ProcessIncome();
                        break;

                    case "UserT3":
                        RunSanityOnTslip();
                        HandleT3Change();
                        ProcessS3();
                        ProcessIncome(false);
                        ProcessT936();
                        ProcessIncome();
                        break;

                    case "T5":
                        RunSanityOnTslip();
                        HandleT5Change();
                        ProcessIncome(false);
                        ProcessT936();
                        ProcessIncome();
                        break;

                    case "FS10":
                        ProcessSchedule10();
                        ProcessFederalTax();
                        break;
                    case "FS6":
                        ProcessTaxResult();
                        break;

                    case "RC71":
                        ProcessRC71();
                        break;

                    case "RC267":
                    case "RC268":
                    case "RC269":
                        ProcessNetIncome(false);
                        break;

                    case "T1ADJ":
                    case "T1ADJ_C":
                        ProcessT1ADJ();
                        break;

                    case "T1223":
                        ProcessT1223();
                        ProcessIncome();
                        break;

                    default:
                        // Federal tax is rerun whenever the provincial handler returns true, since
                        // there is no refresh gate on this path.
                        if (this.HandleProvincialTax(tabName, colName, row))
                        {
                            
                            ProcessFederalTax();
                        }
                        break;
                }
            }
            finally
            {
                if (_ProcessNetFederalTaxNeedHandling) ProcessNetFederalTax();
                if (_ProvTaxHandlingNeeded) ProcessProvincialTax();
                _ProcessNetFederalTaxNeedHandling = false;
                _ProvTaxHandlingNeeded = false;
                this.ProcessingTableName = "";
                this.ProcessingColName = "";
                this.ProcessingRowId = -1;
                engMgr.DisableNotification = holdNotify;
            }
        }
        #endregion

        #region EndLoadingCallBack
        /// <summary>
        /// An empty hook. Overrides run while notifications are disabled and before the income
        /// recalculation in EndLoadingCallBack.
        /// </summary>
        protected virtual void OnEndLoading()
        {
            ;
        }
        /// <summary>
        /// Handles the end of loading a return. The call is ignored when this processor is
        /// inactive, the sender is not a TaxEngineManager, or its SIN differs from this manager's
        /// SIN. That keeps another return's load from recalculating this one.
        /// </summary>
        public void EndLoadingCallBack(object sender)
        {
            TaxEngineManager engMgr2 = sender as TaxEngineManager;
            if (this.isActive == false || engMgr2 == null || engMgr2.SIN != engMgr.SIN) return;
            engMgr.DisableNotification = true;
            try
            {
                OnEndLoading();
                this.ProcessIncome();
            }
            finally
            {
                // Notification is set to false here, whatever its value was before the callback.
                engMgr.DisableNotification = false;
            }
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// Reprocesses a table on a refresh event when the processor is active. Column "ALL" and
        /// row 0 match none of the column checks such as Line78 or Line11, so those branches do not
        /// fire.
        /// </summary>
        private void engMgr_ProcessTableRefresh(object sender, string tableName)
        {
            if (this.isActive == false) return;
            ProcessTable(tableName, "ALL", 0);
        }
        #endregion
    }
}
