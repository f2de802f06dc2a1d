/*
 * Supplies the Quebec form set for a return: page-layout files, bar-code regions, and the ordered
 * lists of form names to print or record. GetPrintForms does most of the work. It first runs the
 * Quebec processor's Netfile processing, then reads the processor's Require flags to build the
 * print list in a fixed order. Along the way it writes an annex count into the engine's QC_NETFILE
 * data, refills the TP128 and TP80 keying-summary data, and tells the engine to exclude the tables
 * of schedules that are not needed. GetRecordPrintForms reuses that list and appends forms chosen
 * from line values. The catalogue _QuebecForms is built for each instance from static page arrays
 * and a static id counter, and AllForms records MR69's position in the shared static
 * QC_MAX_PUB_FORMID.
 */
using System;
using System.Collections.Specialized;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;

namespace ZenleRex.Forms
{
    /// <summary>
    /// Quebec variant of the provincial forms object. Each override either returns Quebec page
    /// files and regions, or builds name lists from a QuebecTaxProcessor. Most of the state it
    /// changes lives in the tax engine (data values, excluded tables, processor summary data), not
    /// in fields of this class. The exceptions are the form catalogue and the two static values,
    /// _frmId and QC_MAX_PUB_FORMID.
    /// </summary>
    public class ZenleRexQCForms : ZenleRexProvForms
    {
        /// <summary>
        /// Five bar-code regions for page 3. Each region is built from a top-left offset and a
        /// bottom-right corner, and entries 1 to 4 also carry a side value (25, 25, -100, -75) that
        /// the BarCodeSpace constructor interprets. A new array is built on every read, so a caller
        /// that changes the returned array does not affect later reads.
        /// </summary>
        public override BarCodeSpace[] BarCodeOffsetP3
        {
            get
            {
                BarCodeSpace[] bcArray = new BarCodeSpace[5];
                // Top Bar Code
                STPoint offset = new STPoint(42, 28);
                STPoint bottomRight = new STPoint(796, 162);
                bcArray[0] = new BarCodeSpace(offset, bottomRight);

                // Bottom Left 1st
                offset = new STPoint(37, 1098);
                // Entry 1 runs from (37, 1098) to (1256, 1609). Entry 2 is a narrow strip from
                // (32, 1053) to (398, 1112), so the two boxes overlap between y 1098 and 1112 for
                // x up to 398.
                bottomRight = new STPoint(1256, 1609);
                // The same local is reused for every region, so each region must assign side
                // before its constructor call or it takes the previous region's value.
                int side = 25;
                bcArray[1] = new BarCodeSpace(offset, bottomRight, side);

                // Bottom Left 2nd 
                offset = new STPoint(32, 1053);
                bottomRight = new STPoint(398, 1112);
                side = 25;
                bcArray[2] = new BarCodeSpace(offset, bottomRight, side);

                // Top Level 2 Bar Code
                offset = new STPoint(42, 178);
                // Entry 3 covers the band between y 178 and 1081. That band sits under the top
                // code's region, which ends at y 162, and above the bottom regions.
                bottomRight = new STPoint(1246, 1081);
                // The two level-2 regions use negative side values, unlike the positive 25 of
                // entries 1 and 2.
                side = -100;
                bcArray[3] = new BarCodeSpace(offset, bottomRight, side);

                // Bottom Level 2 Bar Code
                offset = new STPoint(32, 1078);
                // Entry 4 covers nearly the same box as entry 1 (32 to 1260 wide, 1078 to 1614
                // high) but with side -75 instead of 25.
                bottomRight = new STPoint(1260, 1614);
                side = -75;
                bcArray[4] = new BarCodeSpace(offset, bottomRight, side);
                // The size of five is fixed where the array is created, so adding a region means
                // raising that size as well as assigning the new slot.
                return bcArray;
            }
        }

        /// <summary>
        /// Builds the ordered list of form names to print for a Quebec return. As side effects it
        /// sets the engine's QC_NETFILE annex count, clears and refills the TP128 and TP80
        /// keying-summary data, and excludes the tables of schedules that are not required. The
        /// result is laid out as: TPFW, the annex keying pages, the TPFZ summaries, the TPFY
        /// summaries, farming and fishing forms, TP1D, schedules and other forms, and last the
        /// TP128 and TP80 forms found earlier.
        /// </summary>
        public override System.Collections.Specialized.StringCollection GetPrintForms(ZenleRex.TaxEngine.TaxProcessor processor)
        {
            // The argument must be a QuebecTaxProcessor. The as-cast yields null for any other
            // type, and the ProcessForNetfile call a few lines down then throws a
            // NullReferenceException.
            QuebecTaxProcessor quebecProcessor = processor as QuebecTaxProcessor;
            // Three lists are kept so that items found together in one loop can land in different
            // parts of the result. Summaries go into the middle of the result, and the schedules
            // they describe go at the very end.
            StringCollection printCollection = new StringCollection();
            StringCollection summaryPrintCollection = new StringCollection();
            StringCollection schedulePrintCollection = new StringCollection();

            // This runs before any Require flag or engine processor is read below, so whatever it
            // computes is already in place when they are checked.
            quebecProcessor.ProcessForNetfile();
            // TPFW is added unconditionally and is always the first name in the result.
            printCollection.Add("TPFW");

            // Each annex flag is true when at least one of its schedules is required. A return
            // that needs only Schedule G, for example, makes anx2 true and leaves anx1 and anx3
            // false.
            bool anx1 = quebecProcessor.RequireSA || quebecProcessor.RequireSB 
                || quebecProcessor.RequireSC || quebecProcessor.RequireSD;
            bool anx2 = quebecProcessor.RequireSF_A || quebecProcessor.RequireSG
                || quebecProcessor.RequireSI || quebecProcessor.RequireSL
                || quebecProcessor.RequireSJ;
            // anx3 gathers twelve schedule flags, and any one of them is enough to print the third
            // annex keying page.
            bool anx3 = quebecProcessor.RequireSE || quebecProcessor.RequireSH
                || quebecProcessor.RequireSK || quebecProcessor.RequireSM || quebecProcessor.RequireSN
                || quebecProcessor.RequireSO || quebecProcessor.RequireSP || quebecProcessor.RequireSQ
                || quebecProcessor.RequireST || quebecProcessor.RequireSV
                || quebecProcessor.RequireSR || quebecProcessor.RequireSS;
            // spcAnx groups the TP1029_TM and TP274 forms. Like anx3, it only decides whether a
            // TPFX1 page prints and plays no part in the AnxCnt value below.
            bool spcAnx = quebecProcessor.RequireTP1029_TM || quebecProcessor.RequireTP274;
            // The four TPFX1 pages are added independently, so any subset can appear, always in
            // the order 1, 2, 3, 4.
            if (anx1)
            {
                printCollection.Add("TPFX1_1");
            }
            if (anx2)
            {
                printCollection.Add("TPFX1_2");
            }
            if (anx3)
            {
                printCollection.Add("TPFX1_3");
            }
            if (spcAnx)
            {
                printCollection.Add("TPFX1_4");
            }

            // AnxCnt records which of the first two annexes exist: only anx1 gives "1", only anx2
            // gives "2", both give "3", and neither gives an empty string. anx3 and spcAnx do not
            // affect it.
            if (anx1 && !anx2)
            {
                taxEngine.SetData("QC_NETFILE", "AnxCnt", "1");
            }
            else if (!anx1 & anx2)
            {
                taxEngine.SetData("QC_NETFILE", "AnxCnt", "2");
            }
            else if (anx1 & anx2)
            {
                taxEngine.SetData("QC_NETFILE", "AnxCnt", "3");
            }
            else
            {
                // An empty string is written instead of leaving the value alone, so a count set by
                // an earlier call is overwritten when neither annex applies now.
                taxEngine.SetData("QC_NETFILE", "AnxCnt", "");
            }
            // schs counts only processors that have SFD records, so summary numbers stay dense. If
            // slots 0 and 3 qualify, they become TPFY(1) and TPFY(2), while the schedules keep
            // their slot numbers, TP128(1) and TP128(4).
            int schs = 1;
            // The static keying-summary data is cleared before this loop refills it, so entries
            // from a previous call do not remain when fewer processors qualify now.
            TP128Processor.ClearKeyingSummaryData();
            // The loop bound comes from the T776 processor's count, so the number of TP128 slots
            // checked follows that constant, not the twelve TP128 catalogue entries.
            for (int i = 0; i < TaxFormT776Processor.T776COUNT; i++)
            {
                // A slot with no processor, or one of another type, becomes null through the
                // as-cast and is skipped by the test below.
                TP128Processor FormQCTP128 = taxEngine.GetProcessor("TP128", i) as TP128Processor;
                if (FormQCTP128 != null && FormQCTP128.HasSFDRecords)
                {
                    // The zero-based index passed to the processor matches the one-based number in
                    // the TPFY name added next: schs 1 gives index 0 and TPFY(1).
                    FormQCTP128.SetKeyingSummaryData(schs - 1);
                    summaryPrintCollection.Add("TPFY(" + schs.ToString() + ")");
                    // The schedule name uses the slot number plus one, not schs, so it names the
                    // actual TP128 copy even when earlier slots were skipped.
                    schedulePrintCollection.Add("TP128(" + (i + 1).ToString() + ")");
                    schs++;
                }
            }
            // Restarting at 1 makes the TP80 summaries share TPFY numbers with the TP128
            // summaries, so the first qualifying TP80 is again TPFY(1).
            schs = 1;
            // TP80 summary data is cleared separately from the TP128 data, again right before this
            // loop fills it.
            TP80Processor.ClearKeyingSummaryData();
            // Slots 0 to 17 of the T2124P1 processor are read as three blocks of six. Slots 0-5
            // map to TP80, 6-11 to TP80C and 12-17 to TP80P, each numbered i % 6 + 1, so slot 13
            // becomes TP80P(2).
            for (int i = 0; i < 18; i++)
            {
                string name = "TP80(";
                // The larger bound is tested first, so slots 12 and up get the TP80P prefix before
                // the 6-and-up test can claim them.
                if (i >= 12)
                {
                    name = "TP80P(";
                }
                else if (i >= 6)
                {
                    name = "TP80C(";
                }
                // The fishing loop further down reads slots 18 to 23 under the same processor
                // name. The bound of 18 here keeps the two ranges apart.
                TP80Processor FormBCTP80 = taxEngine.GetProcessor("T2124P1", i) as TP80Processor;
                if (FormBCTP80 != null && FormBCTP80.HasSFDRecords)
                {
                    FormBCTP80.SetKeyingSummaryData(schs - 1);
                    string ss = "TPFY(" + schs.ToString() + ")";
                    // The Contains test keeps one TPFY entry per number. With two TP128 summaries
                    // and one TP80 summary, the TP128 loop adds TPFY(1) and TPFY(2), and the TP80
                    // loop adds nothing new.
                    if (!summaryPrintCollection.Contains(ss))
                    {
                        summaryPrintCollection.Add(ss);
                    }
                    // The prefix chosen above plus the position within its block gives each of the
                    // 18 slots a distinct name. Slot 7, for example, gives TP80C(2).
                    schedulePrintCollection.Add(name + ((i % 6) + 1).ToString() + ")");
                    schs++;
                }
            }

            // These are keying-summary pages for the two copies of each TP1029 renovation form:
            // copy index 0 gives the (1) name and index 1 the (2) name. They come before the TPFY
            // summaries in the result.
            if (quebecProcessor.RequireTP1029_RV(0))
            {
                printCollection.Add("TPFZ1(1)");
            }

            if (quebecProcessor.RequireTP1029_RV(1))
            {
                printCollection.Add("TPFZ1(2)");
            }

            if (quebecProcessor.RequireTP1029_AE(0))
            {
                printCollection.Add("TPFZ2(1)");
            }

            if (quebecProcessor.RequireTP1029_AE(1))
            {
                printCollection.Add("TPFZ2(2)");
            }

            // An RE copy needs two summary pages, TPFZ3 and TPFZ4, where the RV and AE copies need
            // one each.
            if (quebecProcessor.RequireTP1029_RE(0))
            {
                printCollection.Add("TPFZ3(1)");
                printCollection.Add("TPFZ4(1)");
            }

            if (quebecProcessor.RequireTP1029_RE(1))
            {
                printCollection.Add("TPFZ3(2)");
                printCollection.Add("TPFZ4(2)");
            }

            // The TPFY summaries go after the TPFZ pages and before the farming, fishing and
            // return forms. They keep the order in which the two loops first added them.
            foreach (string s in summaryPrintCollection)
            {
                printCollection.Add(s);
            }

            // Farming forms come from T2042P1 slots 0 to 5 and are kept only when the processor
            // reports ShouldPrint. Slot i gives FT2042(i + 1).
            for (int i = 0; i < 6; ++i)
            {
                TaxFormProcessor proc = taxEngine.GetProcessor("T2042P1", i);
                if (proc != null && proc.ShouldPrint)
                {
                    printCollection.Add("FT2042(" + Convert.ToString(i + 1) + ")");
                }
            }

            // Fishing forms read T2124P1 slots 18 to 23, so slot 18 + i gives FT2121(i + 1); slot
            // 20, for example, prints as FT2121(3). These slots match the numbers the FT2121
            // catalogue entries carry.
            for (int i = 0; i < 6; ++i)
            {
                TaxFormProcessor proc = taxEngine.GetProcessor("T2124P1", 18 + i);
                if (proc != null && proc.ShouldPrint)
                {
                    printCollection.Add("FT2121(" + Convert.ToString(i+1) + ")");
                }
            }
            // TP1D comes after every summary and business form, and the schedules follow it
            // directly.
            printCollection.Add("TP1D");
            // Every schedule from A to V follows one pattern: if the schedule is required its name
            // is added, otherwise the engine is told to exclude the tables that schedule owns. A
            // schedule can own several tables; A owns four and C three.
            if (quebecProcessor.RequireSA)
            {
                printCollection.Add("SA");
            }
            else
            {
                // The exclusion calls run only on the not-required path. Tables of schedules that
                // are required are left as they are.
                taxEngine.ExcludeTable("TP_A_A");
                taxEngine.ExcludeTable("TP_A_B");
                taxEngine.ExcludeTable("TP_A_C");
                taxEngine.ExcludeTable("TP_A_D");
            }
            if (quebecProcessor.RequireSB)
            {
                printCollection.Add("SB");
            }
            else
            {
                taxEngine.ExcludeTable("TP_B");
            }
            if (quebecProcessor.RequireSC)
            {
                printCollection.Add("SC");
            }
            else
            {
                // Besides its own table, Schedule C's exclusion also drops the T778List and
                // DependExp tables.
                taxEngine.ExcludeTable("TP_C");
                taxEngine.ExcludeTable("T778List");
                taxEngine.ExcludeTable("DependExp");
            }
            if (quebecProcessor.RequireSD)
            {
                printCollection.Add("SD");
            }
            else
            {
                taxEngine.ExcludeTable("TP_SD");
            }
            if (quebecProcessor.RequireSE)
            {
                printCollection.Add("SE");
                // The E attachment is checked only inside the required branch, so TPEATT never
                // appears without SE before it.
                if (quebecProcessor.RequireSE_att)
                {
                    printCollection.Add("TPEATT");
                }
            }
            else
            {
                taxEngine.ExcludeTable("TP_E");
            }
            if (quebecProcessor.RequireSF)
            {
                printCollection.Add("SF");
            }
            else
            {
                taxEngine.ExcludeTable("TP_F");
            }
            if (quebecProcessor.RequireSG)
            {
                printCollection.Add("SG");
            }
            else
            {
                taxEngine.ExcludeTable("TP_G");
            }
            if (quebecProcessor.RequireSH)
            {
                printCollection.Add("SH");
            }
            else
            {
                taxEngine.ExcludeTable("TP_H");
            }
            if (quebecProcessor.RequireSI)
            {
                printCollection.Add("SI");
                // SIAtt follows the same rule as TPEATT and SOAtt: it is only considered once its
                // schedule is required, and it comes straight after that schedule.
                if (quebecProcessor.RequireSIAtt)
                {
                    printCollection.Add("SIAtt");
                }
            }
            else
            {
                taxEngine.ExcludeTable("TP_I");
            }
            if (quebecProcessor.RequireSJ)
            {
                printCollection.Add("SJ");
            }
            else
            {
                taxEngine.ExcludeTable("TP_J");
            }
            if (quebecProcessor.RequireSK)
            {
                printCollection.Add("SK");
            }
            else
            {
                taxEngine.ExcludeTable("TP_K");
            }
            if (quebecProcessor.RequireSL)
            {
                printCollection.Add("SL");
            }
            else
            {
                taxEngine.ExcludeTable("TP_L");
            }
            if (quebecProcessor.RequireSM)
            {
                printCollection.Add("SM");
            }
            else
            {
                taxEngine.ExcludeTable("TP_M");
            }
            if (quebecProcessor.RequireSN)
            {
                printCollection.Add("SN");
            }
            else
            {
                taxEngine.ExcludeTable("TP_N");
            }
            if (quebecProcessor.RequireSO)
            {
                printCollection.Add("SO");
                if (quebecProcessor.RequireSOAtt)
                {
                    printCollection.Add("SOAtt");
                }
            }
            else
            {
                taxEngine.ExcludeTable("TP_O");
            }
            if (quebecProcessor.RequireSP)
            {
                printCollection.Add("SP");
            }
            else
            {
                // Schedule P owns two tables, and both are excluded when it is not required.
                taxEngine.ExcludeTable("TP_P");
                taxEngine.ExcludeTable("TP_P1");
            }
            if (quebecProcessor.RequireSQ)
            {
                printCollection.Add("SQ");
            }
            else
            {
                taxEngine.ExcludeTable("TP_Q");
            }
            if (quebecProcessor.RequireSR)
            {
                printCollection.Add("SR");
            }
            else
            {
                taxEngine.ExcludeTable("TP_R");
            }
            if (quebecProcessor.RequireSS)
            {
                printCollection.Add("SS");
            }
            else
            {
                taxEngine.ExcludeTable("TP_S");
            }
            if (quebecProcessor.RequireST)
            {
                printCollection.Add("ST");
            }
            else
            {
                taxEngine.ExcludeTable("TP_T");
            }
            if (quebecProcessor.RequireSV)
            {
                printCollection.Add("SV");
            }
            else
            {
                taxEngine.ExcludeTable("TP_V");
            }
            // From here on most forms just add a name when required and exclude nothing. LM is the
            // exception: it excludes LM_3_M when it is not required, and its flag property is
            // RequiredLM.
            if (quebecProcessor.RequireLE35)
            {
                printCollection.Add("LE35");
            }
            if (quebecProcessor.RequiredLM)
            {
                printCollection.Add("LM");
            }
            else
            {
                taxEngine.ExcludeTable("LM_3_M");
            }

            if (quebecProcessor.RequireLM53)
            {
                printCollection.Add("LM53");
            }
            if (quebecProcessor.RequireTP1029_8_66_2)
            {
                printCollection.Add("TP1029_8_66_2");
            }
            if (quebecProcessor.RequireTP1129)
            {
                printCollection.Add("TP1129");
            }
            if (quebecProcessor.RequireTP350_1)
            {
                printCollection.Add("TP350_1");
            }
            if (quebecProcessor.RequireTP232_1)
            {
                printCollection.Add("TP232_1");
            }
            if (quebecProcessor.RequireTP75_2)
            {
                printCollection.Add("TP75_2");
            }
            // Each required TP59 copy brings the matching TP64_3 copy with the same number
            // straight after it.
            if (quebecProcessor.RequireTP59(0))
            {
                printCollection.Add("TP59(1)");
                printCollection.Add("TP64_3(1)");
            }
            if (quebecProcessor.RequireTP59(1))
            {
                printCollection.Add("TP59(2)");
                printCollection.Add("TP64_3(2)");
            }
            if (quebecProcessor.RequireTP274)
            {
                printCollection.Add("TP274");
            }
            if (quebecProcessor.RequireTP772)
            {
                printCollection.Add("TP772");
            }
            if (quebecProcessor.RequireTP726_7)
            {
                printCollection.Add("TP726_7");
            }
            if (quebecProcessor.RequireTP776_1_ND)
            {
                printCollection.Add("TP776_1_ND");
            }
            if (quebecProcessor.RequireTP78)
            {
                printCollection.Add("TP78");
            }
            if (quebecProcessor.RequireTP965_32)
            {
                printCollection.Add("TP965_32");
            }
            if (quebecProcessor.RequireTP965_55)
            {
                printCollection.Add("TP965_55");
            }
            if (quebecProcessor.RequireTP752_0_0_6)
            {
                printCollection.Add("TP752_0_0_6");
            }
            // The renovation forms print per copy as the main form followed by its attachment
            // (RV1, AE1, RE1), copy 1 before copy 2, with the RV, AE and RE groups in that order.
            // Each Require method takes a zero-based copy index, while the names use one-based
            // numbers.
            if (quebecProcessor.RequireTP1029_RV(0))
            {
                printCollection.Add("TP1029_RV(1)");
            }
            if (quebecProcessor.RequireTP1029_RV1(0))
            {
                printCollection.Add("TP1029_RV1(1)");
            }
            if (quebecProcessor.RequireTP1029_RV(1))
            {
                printCollection.Add("TP1029_RV(2)");
            }
            if (quebecProcessor.RequireTP1029_RV1(1))
            {
                printCollection.Add("TP1029_RV1(2)");
            }
            if (quebecProcessor.RequireTP1029_AE(0))
            {
                printCollection.Add("TP1029_AE(1)");
            }
            if (quebecProcessor.RequireTP1029_AE1(0))
            {
                printCollection.Add("TP1029_AE1(1)");
            }
            if (quebecProcessor.RequireTP1029_AE(1))
            {
                printCollection.Add("TP1029_AE(2)");
            }
            if (quebecProcessor.RequireTP1029_AE1(1))
            {
                printCollection.Add("TP1029_AE1(2)");
            }
            if (quebecProcessor.RequireTP1029_RE(0))
            {
                printCollection.Add("TP1029_RE(1)");
            }
            if (quebecProcessor.RequireTP1029_RE1(0))
            {
                printCollection.Add("TP1029_RE1(1)");
            }
            if (quebecProcessor.RequireTP1029_RE(1))
            {
                printCollection.Add("TP1029_RE(2)");
            }
            if (quebecProcessor.RequireTP1029_RE1(1))
            {
                printCollection.Add("TP1029_RE1(2)");
            }
            if (quebecProcessor.RequireTP1029_TM)
            {
                printCollection.Add("TP1029_TM");
            }
            // Three copies of TPZ1029_MD_5 are checked, at indexes 0 to 2, matching the three
            // catalogue entries that share one page list.
            if (quebecProcessor.RequireTPZ1029MD5(0))
            {
                printCollection.Add("TPZ1029_MD_5(1)");
            }
            if (quebecProcessor.RequireTPZ1029MD5(1))
            {
                printCollection.Add("TPZ1029_MD_5(2)");
            }
            if (quebecProcessor.RequireTPZ1029MD5(2))
            {
                printCollection.Add("TPZ1029_MD_5(3)");
            }
            if (quebecProcessor.RequireVD358)
            {
                printCollection.Add("VD358");
            }
            // TP348 also has three copies, with indexes 0 to 2 giving the names (1) to (3).
            if (quebecProcessor.RequireTP348(0))
            {
                printCollection.Add("TP348(1)");
            }
            if (quebecProcessor.RequireTP348(1))
            {
                printCollection.Add("TP348(2)");
            }
            if (quebecProcessor.RequireTP348(2))
            {
                printCollection.Add("TP348(3)");
            }
            if (quebecProcessor.RequireTP776_42)
            {
                printCollection.Add("TP776_42");
            }

            // The schedules gathered by the TP128 and TP80 loops go last, all TP128 forms before
            // all TP80 forms, in slot order within each group.
            foreach (string s in schedulePrintCollection)
            {
                printCollection.Add(s);
            }
            // Each name is added at most once per call. For the TPFY numbers shared between the
            // two loops, the Contains check is what guarantees this.
            return printCollection;
        }

        /// <summary>
        /// Returns a new empty collection on every read, so anything a caller adds to it is lost
        /// with that instance.
        /// </summary>
        public virtual StringCollection PrintForms
        {
            get
            {
                return new StringCollection();
            }
        }

        /// <summary>
        /// Empty override: for Quebec, building condensed print forms does nothing, whatever
        /// processor or form manager is passed.
        /// </summary>
        public override void BuildCondensedPrintForms(TaxProcessor processor, ZenleRexDynamicFormMgr frm)
        {
        }

        /// <summary>
        /// No bar-code regions are defined for page 1. Callers get null, not an empty array, and
        /// need a null test before indexing.
        /// </summary>
        public override BarCodeSpace[] BarCodeOffsetP1
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Also returns null, so page 2 has no bar-code regions from this class.
        /// </summary>
        public virtual BarCodeSpace[] BarCodeOffsetP2
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Quebec layouts for pages 1, 3 and 4 of the general return. The paths are relative and
        /// use backslash separators, like every page file in this class.
        /// </summary>
        public override string T1P1
        {
            get { return "Quebec\\T1GenP1.tfd"; }
        }
        public override string T1P3
        {
            get { return "Quebec\\T1GenP3.tfd"; }
        }
        public override string T1P4
        {
            get { return "Quebec\\T1GenP4.tfd"; }
        }

        /// <summary>
        /// Non-guest products get the full catalogue. The guest product gets a copy built without
        /// the MR69 entry on the pass that locates it. Both paths set QC_MAX_PUB_FORMID on first
        /// use to MR69's index plus one, which is the number of catalogue entries up to and
        /// including MR69.
        /// </summary>
        public override ZenleRexForm[] AllForms
        {
            get
            {
                // For non-guest versions all forms are included
                if (ZenleRex.TaxEngine.TaxApplication.ProductVersion != ZenleRex.TaxEngine.ProductVersionType.Guest)
                {
                    // The search runs only while the static value is still -1, so it happens once
                    // per process and its result is then used by every instance.
                    if (ZenleRexQCForms.QC_MAX_PUB_FORMID == -1)
                    {
                        for (int i = 0; i < _QuebecForms.Length; i++)
                        {
                            if (_QuebecForms[i].name.Equals("MR69"))
                            {
                                // If MR69 were at index 3, the value would become 4. The break
                                // stops at the first match.
                                ZenleRexQCForms.QC_MAX_PUB_FORMID = i + 1;
                                break;
                            }
                        }
                    }
                    // The catalogue array itself is returned, not a copy, so changes made by the
                    // caller are visible in this instance's catalogue.
                    return _QuebecForms;
                }

                // For guest version return limited forms
                ZenleRexForm[] forms = new ZenleRexForm[_QuebecForms.Length];
                int j = 0;
                for (int i = 0; i < _QuebecForms.Length; i++)
                {
                    // MR69 is left out only on the pass that first records its position. The
                    // continue skips both the copy and the j increment, so the entries after MR69
                    // shift down by one.
                    if (ZenleRexQCForms.QC_MAX_PUB_FORMID == -1 && _QuebecForms[i].name.Equals("MR69"))
                    {
                        ZenleRexQCForms.QC_MAX_PUB_FORMID = i + 1;
                        continue;
                    }
                    forms[j++] = _QuebecForms[i];
                }
                return forms;
            }
        }

        /// <summary>
        /// Static, and so shared by all instances. -1 means MR69's position has not been found yet;
        /// AllForms replaces it with that position plus one.
        /// </summary>
        public static int QC_MAX_PUB_FORMID = -1;

        /// <summary>
        /// All parameters go straight to the provincial base constructor. The catalogue field is
        /// filled by its initializer as part of creating the object.
        /// </summary>
        public ZenleRexQCForms(ZenleRex.TaxEngine.TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight) :
            base(taxEngine, tabG, deviceWidth, deviceHeight)
        {
        }

        public override StringCollection GetRecordPrintForms(ZenleRex.TaxEngine.TaxProcessor processor)
        {
            StringCollection col = GetPrintForms(processor);
            if (Nzero(GetValue("TP_GR", "L142_5")) ||
                Nzero(GetValue("TP_GR", "L201_9")) ||
                Nzero(GetValue("TP_GR", "L225_5")) ||
                Nzero(GetValue("TP_GR", "L201_9")) ||
                Nzero(GetValue("TP_GR", "L297_7")) ||
                Nzero(GetValue("TP_D", "Line401")) ||
                Nzero(GetValue("TP_GR", "L414_14")) ||
                Nzero(GetValue("TP_GR", "L432_32")) ||
                Nzero(GetValue("TP_GR", "L445_21")) ||
                Nzero(GetValue("TP_GR", "L466_30"))
                )
            {
                // These additions come after the TP128 and TP80 schedules, so they form the tail
                // of the record list, in the order GR, TP1Line250, TPD297, TP1Line462.
                col.Add("GR");
            }
            if (Nzero(GetValue("TP_D", "Line401")))
            {
                col.Add("TP1Line250");
            }
            if (Nzero(GetValue("TP_D", "Line297")))
            {
                col.Add("TPD297");
            }
            if (Nzero(GetValue("TP_D", "Line462")))
            {
                col.Add("TP1Line462");
            }
            return col;
        }

        /// <summary>
        /// In the given collection, replaces the page files of the federal forms FS6, FS13 and FS1A
        /// with Quebec layouts. A form that FindForm does not return is skipped, so a collection
        /// without these forms is left unchanged.
        /// </summary>
        public override void ReplaceFedForms(ZenleRexForms forms)
        {
            ZenleRexForm form = forms.FindForm("FS6");
            if (form != null)
            {
                // The TaxForms array is replaced as a whole, not appended to. Schedule 6 gets a
                // two-page set and FS13 a single page.
                form.TaxForms = new String[] {
                    "Quebec\\5005-s6-p1.tfd",
                    "Quebec\\5005-s6-p2.tfd"
                };
            }
            form = forms.FindForm("FS13");
            if (form != null)
            {
                form.TaxForms = new String[] { "Quebec\\5005-s13.tfd" };
            }
            form = forms.FindForm("FS1A");
            if (form != null)
            {
                form.TaxForms = new String[] { 
                    "Quebec\\5000-S1A-p1.tfd",
                    "Quebec\\5000-S1A-p2.tfd"
                };
            }
        }

        /// <summary>
        /// Page lists for multi-page forms, in print order and numbered from p1. Catalogue entries
        /// pass one of these in place of single file names, and several entries share one array.
        /// </summary>
        private static string[] t1p_d_Form = {
            "Quebec\\tp1_D_p1.tfd",
            "Quebec\\tp1_D_p2.tfd",
            "Quebec\\tp1_D_p3.tfd",
            "Quebec\\tp1_D_p4.tfd"
        };

        /// <summary>
        /// Six pages of work charts, used by the GR catalogue entry that GetRecordPrintForms adds.
        /// </summary>
        private static string[] t1p_gr_Form = {
            "Quebec\\tp1_GC_p1.tfd",
            "Quebec\\tp1_GC_p2.tfd",
            "Quebec\\tp1_GC_p3.tfd",
            "Quebec\\tp1_GC_p4.tfd",
            "Quebec\\tp1_GC_p5.tfd",
            "Quebec\\tp1_GC_p6.tfd"
        };

        private static string[] tp772 = {
            "Quebec\\TP772_p1.tfd",
            "Quebec\\TP772_p2.tfd",
            "Quebec\\TP772_p3.tfd"
        };

        private static string[] tp752_0_14 = {
            "Quebec\\TP752_0_14_p1.tfd",
            "Quebec\\TP752_0_14_p2.tfd",
            "Quebec\\TP752_0_14_p3.tfd",
            "Quebec\\TP752_0_14_p4.tfd"
        };

        private static string[] tp128 = {
            "Quebec\\TP128_p1.tfd",
            "Quebec\\TP128_p2.tfd",
            "Quebec\\TP128_p3.tfd"
        };

        private static string[] sg = {
            "Quebec\\tp1_G_p1.tfd",
            "Quebec\\tp1_G_p2.tfd",
            "Quebec\\tp1_G_p3.tfd"
        };

        private static string[] sv = {
            "Quebec\\tp1_V_p1.tfd",
            "Quebec\\tp1_V_p2.tfd",
            "Quebec\\tp1_V_p3.tfd"
        };

        private static string[] tpx1 = {
            "Quebec\\TPF1X_p1.tfd",
            "Quebec\\TPF1X_p2.tfd",
            "Quebec\\TPF1X_p3.tfd"
        };

        private static string[] tp75_2 = {
            "Quebec\\TP75_2_p1.tfd",
            "Quebec\\TP75_2_p2.tfd",
            "Quebec\\TP75_2_p3.tfd"
        };

        private static string[] tp78 = {
            "Quebec\\TP78_p1.tfd",
            "Quebec\\TP78_p2.tfd",
            "Quebec\\TP78_p3.tfd"
        };

        private static string[] tp776_42 = {
            "Quebec\\TP776_42_p1.tfd",
            "Quebec\\TP776_42_p2.tfd",
            "Quebec\\TP776_42_p3.tfd",
            "Quebec\\TP776_42_p4.tfd",
            "Quebec\\TP776_42_p5.tfd",
            "Quebec\\TP776_42_p6.tfd"
        };


        /// <summary>
        /// A single-page list shared by both TPFY entries, which differ only in their third
        /// argument, 0 and 1.
        /// </summary>
        private static string[] tpy = {
            "Quebec\\TPF1Y.tfd"
        };

        /// <summary>
        /// Four TP80 pages followed by two TP80_1 pages.
        /// </summary>
        private static string[] tp80 = {
            "Quebec\\TP80_p1.tfd",
            "Quebec\\TP80_p2.tfd",
            "Quebec\\TP80_p3.tfd",
            "Quebec\\TP80_p4.tfd",
            "Quebec\\TP80_1_p1.tfd",
            "Quebec\\TP80_1_p2.tfd"
        };

        private static string[] tp348 = {
            "Quebec\\TP348_p1.tfd",
            "Quebec\\TP348_p2.tfd"
        };

        private static string[] tp59 = {
            "Quebec\\TP59_p1.tfd",
            "Quebec\\TP59_p2.tfd"
        };

        private static string[] tp726_7 = {
            "Quebec\\TP726_7_p1.tfd",
            "Quebec\\TP726_7_p2.tfd",
            "Quebec\\TP726_7_p3.tfd",
            "Quebec\\TP726_7_p4.tfd"
        };


        private static string[] tp776_1_nd = {
            "Quebec\\TP776_1_ND_p1.tfd",
            "Quebec\\TP776_1_ND_p2.tfd",
            "Quebec\\TP776_1_ND_p3.tfd"
        };

        private static string[] tp64_3 = {
            "Quebec\\TP64_3_p1.tfd",
            "Quebec\\TP64_3_p2.tfd"
        };

        /// <summary>
        /// Shared by the three TPZ1029_MD_5 entries, whose third arguments are 0, 1 and 2.
        /// </summary>
        private static string[] tpz1029md5 = {
            "Quebec\\TPZ1029_MD_5_p1.tfd",
            "Quebec\\TPZ1029_MD_5_p2.tfd" 
        };

        private static string[] mr69 = {
            "Quebec\\MR69_p1.tfd",
            "Quebec\\MR69_p2.tfd",
            "Quebec\\MR69_p3.tfd",
            "Quebec\\MR69_p4.tfd"
        };

        private static string[] LE35 = {
            "Quebec\\LE_35_p1.tfd",
            "Quebec\\LE_35_p2.tfd",
            "Quebec\\LE_35_p3.tfd",
            "Quebec\\LE_35_p4.tfd"
        };

        private static string[] TP1029_ER = {
            "Quebec\\TP1029_ER_p1.tfd",
            "Quebec\\TP1029_ER_p2.tfd",
            "Quebec\\TP1029_ER_p3.tfd",
            "Quebec\\TP1029_ER_p4.tfd"
        };

        private static string[] TP1029_ER_sup = {
            "Quebec\\TP1029_ER_Att_p1.tfd",
            "Quebec\\TP1029_ER_Att_p2.tfd"
        };

        /// <summary>
        /// Shared by TP1029_RV(1) and TP1029_RV(2), which pass 0 and 10 as their third argument.
        /// The AE and RE pairs and the three attachment lists use the same 0 and 10 values.
        /// </summary>
        private static string[] TP1029_RV = {
            "Quebec\\TP1029_RV_p1.tfd",
            "Quebec\\TP1029_RV_p2.tfd",
            "Quebec\\TP1029_RV_p3.tfd",
            "Quebec\\TP1029_RV_p4.tfd",
            "Quebec\\TP1029_RV_p5.tfd"
        };

        private static string[] TP1029_RE = {
            "Quebec\\TP1029_RE_p1.tfd",
            "Quebec\\TP1029_RE_p2.tfd",
            "Quebec\\TP1029_RE_p3.tfd",
            "Quebec\\TP1029_RE_p4.tfd",
            "Quebec\\TP1029_RE_p5.tfd"
        };

        private static string[] TP1029_RE_sup = {
            "Quebec\\TP1029_RE_Att_p1.tfd",
            "Quebec\\TP1029_RE_Att_p2.tfd"
        };

        private static string[] TP1029_AE = {
            "Quebec\\TP1029_AE_p1.tfd",
            "Quebec\\TP1029_AE_p2.tfd",
            "Quebec\\TP1029_AE_p3.tfd",
            "Quebec\\TP1029_AE_p4.tfd",
            "Quebec\\TP1029_AE_p5.tfd"
        };

        private static string[] TP1029_AE_sup = {
            "Quebec\\TP1029_AE_Att_p1.tfd",
            "Quebec\\TP1029_AE_Att_p2.tfd"
        };

        private static string[] TP1029_BF = {
            "Quebec\\TP1029_BF_p1.tfd",
            "Quebec\\TP1029_BF_p2.tfd",
            "Quebec\\TP1029_BF_p3.tfd"
        };

        private static string[] TP1029_RV_sup = {
            "Quebec\\TP1029_RV_Att_p1.tfd",
            "Quebec\\TP1029_RV_Att_p2.tfd"
        };

        /// <summary>
        /// Each TPFZ summary page has its own one-file list, and each list is shared by the (1) and
        /// (2) entries of that page.
        /// </summary>
        private static string[] tpz1 = {
            "Quebec\\TPF1Z_p1.tfd"
        };

        private static string[] tpz2 = {
            "Quebec\\TPF1Z_p2.tfd"
        };

        private static string[] tpz3 = {
            "Quebec\\TPF1Z_p3.tfd"
        };

        private static string[] tpz4 = {
            "Quebec\\TPF1Z_p4.tfd"
        };

        /// <summary>
        /// Every catalogue entry reads and then increments this counter, in declaration order.
        /// Because it is static, the first instance numbers its entries from 500 and any later
        /// instance continues where the previous one stopped. Moving an entry changes its id and
        /// the id of every entry after it.
        /// </summary>
        private static int _frmId = 500;

        /// <summary>
        /// Form type for TP274, whose page set holds three printed pages plus an attachment file.
        /// </summary>
        private class ZenleRexTP274Form : ZenleRexForm
        {
            public ZenleRexTP274Form(int id, string name, int row, string enDesc, string frDesc)
                : base(id, name, row, enDesc, frDesc, true)
            {
                // TpsFiles lists all four files, the attachment included, while AddPrintForms
                // below prints only the first three.
                TpsFiles = new String[4] {
                    TP274[0],
                    TP274[1],
                    TP274[2],
                    TP274[3]
                };
            }

            /// <summary>
            /// Adds the three main pages to col and returns one row value per added page, each
            /// equal to this form's row. count must match the number of Add calls above it.
            /// </summary>
            public override int[] AddPrintForms(StringCollection col)
            {
                int count = 3;
                col.Add(TP274[0]);
                col.Add(TP274[1]);
                col.Add(TP274[2]);
                int[] printRows = new int[count];
                for (int i = 0; i < count; i++)
                {
                    printRows[i] = row;
                }
                return printRows;
            }

            /// <summary>
            /// Static, so it is initialized before any instance constructor reads it, even though
            /// it is declared after the constructor.
            /// </summary>
            private static string[] TP274 = {
            "Quebec\\TP274_p1.tfd",
            "Quebec\\TP274_p2.tfd",
            "Quebec\\TP274_p3.tfd",
            "Quebec\\TP274_Att.tfd"
        };
        }

        /// <summary>
        /// Catalogue of Quebec forms. Each entry takes the next id from _frmId and a name that the
        /// print lists refer to, then either one or two page files, or a number and a page array,
        /// followed by English and French descriptions and a flag. MR69's place matters because
        /// AllForms counts the entries up to it. The typed entries (TP128, TP80, TP274, farming,
        /// fishing) carry slot numbers matching the processor slots read in GetPrintForms, such as
        /// 18 to 23 for FT2121.
        /// </summary>
        private ZenleRexForm[] _QuebecForms = {
			new ZenleRexForm(_frmId++, "TP1D", -1, t1p_d_Form, "TP-1.D-V: Income Tax Return", "TP-1.D: Déclaration de revenus", false),
    		new ZenleRexForm(_frmId++, "QCSUM", "Quebec\\LongSum_p1.tfd", "Quebec\\LongSum_p2.tfd", "Summary: Quebec Summary", "Résumé: Résumé du Québec", false),
			new ZenleRexForm(_frmId++, "SA", "Quebec\\tp1_A_p1.tfd", "Quebec\\tp1_A_p2.tfd", "Schedule A: Amount for Dependants and Amount Transferred by a Child Pursuing Studies", "Annexe A: Montant pour personnes à charge et montant transféré par un enfant aux études", true),
			new ZenleRexForm(_frmId++, "SB", "Quebec\\tp1_B_p1.tfd", "Quebec\\tp1_B_p2.tfd" , "Schedule B: Tax Relief Measures", "Annexe B: Allègements fiscaux", true),
			new ZenleRexForm(_frmId++, "SC", "Quebec\\tp1_C_p1.tfd", "Quebec\\tp1_C_p2.tfd", "Schedule C: Tax Credit for Child-Care Expenses", "Annexe C: Crédit d’impôt pour frais de garde d’enfants", true),
			new ZenleRexForm(_frmId++, "SD", "Quebec\\tp1_SD_p1.tfd","Quebec\\tp1_SD_p2.tfd", "Schedule D: Solidarity Tax Credit", "Annexe D: Crédit d’impôt pour solidarité", true),
            new ZenleRexForm(_frmId++, "SE", "Quebec\\tp1_E.tfd", "Schedule E: Tax Adjustments and Credits", "Annexe E: Redressements et crédits d'impôt", true),
            new ZenleRexForm(_frmId++, "SF", "Quebec\\tp1_F.tfd", "Schedule F: Contribution to the Health Services Fund", "Annexe F: Cotisation au Fonds des services de santé (FSS)", true),
            new ZenleRexForm(_frmId++, "SG", -1, sg, "Schedule G: Capital Gains and Losses", "Annexe G: Gains et pertes en capital", true),
            new ZenleRexForm(_frmId++, "SH", "Quebec\\tp1_H_p1.tfd", "Quebec\\tp1_H_p2.tfd", "Schedule H: Tax Credit for Caregivers", "Annexe H: Crédit d'impôt pour aidant naturel", true),
			new ZenleRexForm(_frmId++, "SI", "Quebec\\tp1_I_p1.tfd", "Quebec\\tp1_I_p2.tfd", "Schedule I: Additional Contribution for Subsidized Educational Childcare", "Annexe I: Contribution additionnelle pour services de garde éducatifs à l’enfance subventionnés", true),
			new ZenleRexForm(_frmId++, "SIAtt", "Quebec\\tp1_I_att.tfd", "Schedule I: Additional Contribution for Subsidized Educational Childcare(Attachment)", "Annexe I: Contribution additionnelle pour services de garde éducatifs à l’enfance subventionnés(Attachement)", true),
			new ZenleRexForm(_frmId++, "SJ", "Quebec\\tp1_J_p1.tfd","Quebec\\tp1_J_p2.tfd", "Schedule J: Tax Credit for Home-Support Services for Seniors", "Annexe J: Crédit d'impôt pour maintien à domicile d’une personne âgée", true),
			new ZenleRexForm(_frmId++, "SK", "Quebec\\tp1_K_p1.tfd", "Quebec\\tp1_K_p2.tfd", "Schedule K: Premium Payable Under the Québec Prescription Drug Insurance Plan", "Annexe K: Cotisation au régime d’assurance médicaments du Québec", false),
            new ZenleRexForm(_frmId++, "SL", "Quebec\\tp1_L.tfd", "Schedule L: Business Income", "Annexe L: Revenus d’entreprise", true),
            new ZenleRexForm(_frmId++, "SM", "Quebec\\tp1_M.tfd", "Schedule M: Interest Paid on a Student Loan", "Annexe M: Intérêts payés sur un prêt étudiant", true),
            new ZenleRexForm(_frmId++, "SN", "Quebec\\tp1_N.tfd", "Schedule N: Adjustment of Investment Expenses", "Annexe N: Rajustement des frais de placement", true),
            new ZenleRexForm(_frmId++, "SO", "Quebec\\tp1_O.tfd", "Schedule O: Tax Credit for Respite of Caregivers", "Annexe O: Crédit d’impôt pour répit à un aidant naturel", true),
            new ZenleRexForm(_frmId++, "SOAtt", "Quebec\\tp1_O_att.tfd", "Schedule O: Tax Credit for Respite of Caregivers(Attachment)", "Annexe O: Crédit d’impôt pour répit à un aidant naturel(Attachement)", true),
			new ZenleRexForm(_frmId++, "SP", "Quebec\\tp1_P_p1.tfd", "Quebec\\tp1_P_p2.tfd", "Schedule P: Tax Credits Respecting the Work Premium", "Annexe P: Crédits d’impôt relatifs à la prime au travail", true),
			new ZenleRexForm(_frmId++, "SQ", "Quebec\\tp1_Q.tfd", "Schedule Q: Retirement Income Transferred to Your Spouse", "Annexe Q: Revenus de retraite transférés à votre conjoint au 31 décembre", true),
			new ZenleRexForm(_frmId++, "SR", "Quebec\\tp1_R.tfd", "Schedule R: Québec Parental Insurance Plan (QPIP) Premium", "Annexe R: Cotisation au Régime québécois d’assurance parentale (RQAP)", true),
			new ZenleRexForm(_frmId++, "SS", "Quebec\\tp1_S.tfd", "Schedule S: Amount Transferred by a Child 18 or Over Enrolled in Post-Secondary Studies", "Annexe S: Montant transféré par un enfant majeur aux études postsecondaires", true),
			new ZenleRexForm(_frmId++, "ST", "Quebec\\tp1_T_p1.tfd","Quebec\\tp1_T_p2.tfd", "Schedule T: Tuition or Examination Fees", "Annexe T: Frais de scolarité ou d’examen et montant des frais de scolarité ou d’examen transféré par un enfant", true),
            new ZenleRexForm(_frmId++, "SV", -1, sv, "Schedule V: Tax Credits for Donations and Gifts", "Annexe V: Crédits d’impôt pour dons", true),

            new ZenleRexForm(_frmId++, "LE35", -1, LE35, "LE-35-V: Cotisation au RRQ pour un travail autonome", "LE-35: Cotisation au RRQ pour un travail autonome", true),
            new ZenleRexForm(_frmId++, "LM", "Quebec\\LM_3_M.tfd", "LM-3.M-V: Request for Direct Deposit", "LM-3.M: Demande d’inscription au dépôt direct", true),
            new ZenleRexForm(_frmId++, "LM53", "Quebec\\LM53.tfd", "LM-53-V: Insurable Earnings Under the QPIP and Pensionable...", "LM-53: Rétribution cotisable d’un responsable d’une ressource...", true),
			new ZenleRexForm(_frmId++, "TP_1_R", "Quebec\\TP_1_R.tfd", "TP-1.R-V: Request for an Adjustment to an Income Tax Return", "TP-1.R: Demande de redressement d’une déclaration de revenus", true),
            new ZenleRexTP128Form(_frmId++, "TP128(1)", 0, "TP-128-V(1): Rental Income and Expenses", "TP-128(1): Revenus et dépenses de location d’un bien immeuble"),
            new ZenleRexTP128Form(_frmId++, "TP128(2)", 1, "TP-128-V(2): Rental Income and Expenses", "TP-128(2): Revenus et dépenses de location d’un bien immeuble"),
            new ZenleRexTP128Form(_frmId++, "TP128(3)", 2, "TP-128-V(3): Rental Income and Expenses", "TP-128(3): Revenus et dépenses de location d’un bien immeuble"),
            new ZenleRexTP128Form(_frmId++, "TP128(4)", 3, "TP-128-V(4): Rental Income and Expenses", "TP-128(4): Revenus et dépenses de location d’un bien immeuble"),
            new ZenleRexTP128Form(_frmId++, "TP128(5)", 4, "TP-128-V(5): Rental Income and Expenses", "TP-128(5): Revenus et dépenses de location d’un bien immeuble"),
            new ZenleRexTP128Form(_frmId++, "TP128(6)", 5, "TP-128-V(6): Rental Income and Expenses", "TP-128(6): Revenus et dépenses de location d’un bien immeuble"),
            new ZenleRexTP128Form(_frmId++, "TP128(7)", 6, "TP-128-V(7): Rental Income and Expenses", "TP-128(7): Revenus et dépenses de location d’un bien immeuble"),
            new ZenleRexTP128Form(_frmId++, "TP128(8)", 7, "TP-128-V(8): Rental Income and Expenses", "TP-128(8): Revenus et dépenses de location d’un bien immeuble"),
            new ZenleRexTP128Form(_frmId++, "TP128(9)", 8, "TP-128-V(9): Rental Income and Expenses", "TP-128(9): Revenus et dépenses de location d’un bien immeuble"),
            new ZenleRexTP128Form(_frmId++, "TP128(10)", 9, "TP-128-V(10): Rental Income and Expenses", "TP-128(10): Revenus et dépenses de location d’un bien immeuble"),
            new ZenleRexTP128Form(_frmId++, "TP128(11)", 10, "TP-128-V(11): Rental Income and Expenses", "TP-128(11): Revenus et dépenses de location d’un bien immeuble"),
            new ZenleRexTP128Form(_frmId++, "TP128(12)", 11, "TP-128-V(12): Rental Income and Expenses", "TP-128(12): Revenus et dépenses de location d’un bien immeuble"),
		    new ZenleRexTP80Form(_frmId++, "TP80(1)", 0, "TP-80-V(1): Business Income and Expenses", "TP-80(1): Revenus et dépenses d’entreprise"),
		    new ZenleRexTP80Form(_frmId++, "TP80(2)", 1, "TP-80-V(2): Business Income and Expenses", "TP-80(2): Revenus et dépenses d’entreprise"),
     		new ZenleRexTP80Form(_frmId++, "TP80(3)", 2, "TP-80-V(3): Business Income and Expenses", "TP-80(3): Revenus et dépenses d’entreprise"),
		    new ZenleRexTP80Form(_frmId++, "TP80(4)", 3, "TP-80-V(4): Business Income and Expenses", "TP-80(4): Revenus et dépenses d’entreprise"),
		    new ZenleRexTP80Form(_frmId++, "TP80(5)", 4, "TP-80-V(5): Business Income and Expenses", "TP-80(5): Revenus et dépenses d’entreprise"),
		    new ZenleRexTP80Form(_frmId++, "TP80(6)", 5, "TP-80-V(6): Business Income and Expenses", "TP-80(6): Revenus et dépenses d’entreprise"),
		    new ZenleRexTP80Form(_frmId++, "TP80C(1)", 6, "TP-80-V(1): Commission Income and Expenses", "TP-80(1): Revenus et dépenses de Commissions"),
		    new ZenleRexTP80Form(_frmId++, "TP80C(2)", 7, "TP-80-V(2): Commission Income and Expenses", "TP-80(2): Revenus et dépenses de Commissions"),
     		new ZenleRexTP80Form(_frmId++, "TP80C(3)", 8, "TP-80-V(3): Commission Income and Expenses", "TP-80(3): Revenus et dépenses de Commissions"),
		    new ZenleRexTP80Form(_frmId++, "TP80C(4)", 9, "TP-80-V(4): Commission Income and Expenses", "TP-80(4): Revenus et dépenses de Commissions"),
		    new ZenleRexTP80Form(_frmId++, "TP80C(5)", 10, "TP-80-V(5): Commission Income and Expenses", "TP-80(5): Revenus et dépenses de Commissions"),
		    new ZenleRexTP80Form(_frmId++, "TP80C(6)", 11, "TP-80-V(6): Commission Income and Expenses", "TP-80(6): Revenus et dépenses de Commissions"),
		    new ZenleRexTP80Form(_frmId++, "TP80P(1)", 12, "TP-80-V(1): Profession Income and Expenses", "TP-80(1): Revenus et dépenses de profession"),
		    new ZenleRexTP80Form(_frmId++, "TP80P(2)", 13, "TP-80-V(2): Profession Income and Expenses", "TP-80(2): Revenus et dépenses de profession"),
     		new ZenleRexTP80Form(_frmId++, "TP80P(3)", 14, "TP-80-V(3): Profession Income and Expenses", "TP-80(3): Revenus et dépenses de profession"),
		    new ZenleRexTP80Form(_frmId++, "TP80P(4)", 15, "TP-80-V(4): Profession Income and Expenses", "TP-80(4): Revenus et dépenses de profession"),
		    new ZenleRexTP80Form(_frmId++, "TP80P(5)", 16, "TP-80-V(5): Profession Income and Expenses", "TP-80(5): Revenus et dépenses de profession"),
		    new ZenleRexTP80Form(_frmId++, "TP80P(6)", 17, "TP-80-V(6): Profession Income and Expenses", "TP-80(6): Revenus et dépenses de profession"),
            new ZenleRexForm(_frmId++, "TP1029_8_36", "Quebec\\TP1029_8_36_p1.tfd", "Quebec\\TP1029_8_36_p2.tfd","TP-1029.8.36.EC: Tax Credit for the Acquisition or Lease of a New Fuel-Efficient Vehicle", "TP-1029.8.36.EC: Crédit d'impôt pour acquisition ou location d'un véhicule neuf écoénergétique", true),
            new ZenleRexForm(_frmId++, "TP1029_8_66_2", "Quebec\\TP1029_8_66_2.tfd", "TP-1029.8.66.2-V: Tax Credit for the Treatment of Infertility", "TP-1029.8.66.2: Crédit d'impôt pour traitement de l'infertilité", true),
            new ZenleRexForm(_frmId++, "TP1029_BF", 0, TP1029_BF, "TP-1029.BF-V: Tax Shield ", "TP-1029.BF: Crédit d’impôt Bouclier fiscal ", true),
            new ZenleRexForm(_frmId++, "TPZ1029_MD_5(1)", 0 , tpz1029md5, "TPZ-1029.MD.5-V(1): Tax Credit for Home-Support Services for Seniors", "TPZ-1029.MD.5(1): Crédit d’impôt pour maintien à domicile d’une personne âgée", true),
            new ZenleRexForm(_frmId++, "TPZ1029_MD_5(2)", 1 , tpz1029md5, "TPZ-1029.MD.5-V(2): Tax Credit for Home-Support Services for Seniors", "TPZ-1029.MD.5(2): Crédit d’impôt pour maintien à domicile d’une personne âgée", true),
            new ZenleRexForm(_frmId++, "TPZ1029_MD_5(3)", 2 , tpz1029md5, "TPZ-1029.MD.5-V(3): Tax Credit for Home-Support Services for Seniors", "TPZ-1029.MD.5(3): Crédit d’impôt pour maintien à domicile d’une personne âgée", true),

            new ZenleRexForm(_frmId++, "TP1029_RV(1)", 0, TP1029_RV, "TP-1029.RV-V(1): RénoVert Tax Credit", "TP-1029.RV(1): Crédit d’impôt RénoVert", true),
       	    new ZenleRexForm(_frmId++, "TP1029_RV(2)", 10, TP1029_RV, "TP-1029.RV-V(2): RénoVert Tax Credit", "TP-1029.RV(2): Crédit d’impôt RénoVert", true),
			new ZenleRexForm(_frmId++, "TP1029_RV1(1)", 0, TP1029_RV_sup, "TP-1029.RV-V(1)-ATT: RénoVert Tax Credit", "TP-1029.RV(1)-ATT: Crédit d’impôt RénoVert", true),
            new ZenleRexForm(_frmId++, "TP1029_RV1(2)", 10, TP1029_RV_sup, "TP-1029.RV-V(2)-ATT: RénoVert Tax Credit", "TP-1029.RV(2)-ATT: Crédit d’impôt RénoVert", true),
            new ZenleRexForm(_frmId++, "TP1029_AE(1)", 0, TP1029_AE, "TP-1029.AE-V(1): Tax Credit for the Upgrading of Residential Waste Water Treatment Systems", "TP-1029.AE(1): Crédit d’impôt pour mise aux normes d’installations d’assainissement des eaux usées résidentielles", true),
       		new ZenleRexForm(_frmId++, "TP1029_AE(2)", 10, TP1029_AE, "TP-1029.AE-V(2): Tax Credit for the Upgrading of Residential Waste Water Treatment Systems", "TP-1029.AE(2): Crédit d’impôt pour mise aux normes d’installations d’assainissement des eaux usées résidentielles", true),
			new ZenleRexForm(_frmId++, "TP1029_AE1(1)", 0, TP1029_AE_sup, "TP-1029.AE-V(1)-ATT: Tax Credit for the Upgrading of Residential Waste Water Treatment Systems", "TP-1029.AE(1)-ATT: Crédit d’impôt pour mise aux normes d’installations d’assainissement des eaux usées résidentielles", true),
            new ZenleRexForm(_frmId++, "TP1029_AE1(2)", 10, TP1029_AE_sup, "TP-1029.AE-V(2)-ATT: Tax Credit for the Upgrading of Residential Waste Water Treatment Systems", "TP-1029.AE(2)-ATT: Crédit d’impôt pour mise aux normes d’installations d’assainissement des eaux usées résidentielles", true),
            new ZenleRexForm(_frmId++, "TP1029_RE(1)", 0, TP1029_RE, "TP-1029.RE-V(1): Tax Credit for the Restoration of a Secondary Residence", "TP-1029.RE(1): Crédit d’impôt pour remise en état  d’une résidence secondaire", true),
            new ZenleRexForm(_frmId++, "TP1029_RE(2)", 10, TP1029_RE, "TP-1029.RE-V(2): Tax Credit for the Restoration of a Secondary Residence", "TP-1029.RE(2): Crédit d’impôt pour remise en état  d’une résidence secondaire", true),
			new ZenleRexForm(_frmId++, "TP1029_RE1(1)", 0, TP1029_RE_sup, "TP-1029.RE-V(1)-ATT: Tax Credit for the Restoration of a Secondary Residence", "TP-1029.RE(1)-ATT: Crédit d’impôt pour remise en état  d’une résidence secondaire", true),
            new ZenleRexForm(_frmId++, "TP1029_RE1(2)", 10, TP1029_RE_sup, "TP-1029.RE-V(2)-ATT: Tax Credit for the Restoration of a Secondary Residence", "TP-1029.RE(2)-ATT: Crédit d’impôt pour remise en état  d’une résidence secondaire", true),

            new ZenleRexForm(_frmId++, "TP1029_TM", "Quebec\\TP1029_TM_p1.tfd", "Quebec\\TP1029_TM_p2.tfd", "TP-1029.TM-V: Grant for Seniors to Offset a Municipal Tax Increase", "TP-1029.TM: Subvention pour aînés relative à une hausse de taxes municipales", true),
            new ZenleRexTP274Form(_frmId++, "TP274", -1, "TP-274-V: Designation of Property as a Principal Residence", "TP-274: Désignation d’un bien comme résidence principale"),
            new ZenleRexForm(_frmId++, "TP348(1)", 0, tp348, "TP-348-V(1): Moving Expenses", "TP-348(1): Frais de déménagement", true),
            new ZenleRexForm(_frmId++, "TP348(2)", 1, tp348, "TP-348-V(2): Moving Expenses", "TP-348(2): Frais de déménagement", true),
            new ZenleRexForm(_frmId++, "TP348(3)", 2, tp348, "TP-348-V(3): Moving Expenses", "TP-348(3): Frais de déménagement", true),
            new ZenleRexForm(_frmId++, "TP59(1)", 0, tp59, "TP-59-V(1): Employment Expenses of Salaried Employees and Employees Who Earn Commissions", "TP-59(1): Dépenses d’emploi pour un employé salarié ou un employé à la commission", true),
            new ZenleRexForm(_frmId++, "TP59(2)", 1, tp59, "TP-59-V(2): Employment Expenses of Salaried Employees and Employees Who Earn Commissions", "TP-59(2): Dépenses d’emploi pour un employé salarié ou un employé à la commission", true),
            new ZenleRexForm(_frmId++, "TP64_3(1)", 0, tp64_3, "TP-64.3-V(1): General Employment Conditions", "TP-64.3(1): Conditions générales d’emploi", true),
            new ZenleRexForm(_frmId++, "TP64_3(2)", 1, tp64_3, "TP-64.3-V(2): General Employment Conditions", "TP-64.3(2): Conditions générales d’emploi", true),
            new ZenleRexForm(_frmId++, "TP75_2", -1, tp75_2, "TP-75.2-V: Employment Expenses of Salaried Tradespeople", "TP-75.2: Dépenses d’emploi  pour une personne de métier salariée", true),
            new ZenleRexForm(_frmId++, "TP78", -1, tp78, "TP-78-V: Employment Expenses  of Forestry Workers", "TP-78: Dépenses d’emploi  pour un travailleur forestier", true),
            new ZenleRexForm(_frmId++, "TP78_4", "Quebec\\TP78_4.tfd", "TP-78.4-V: Employment Expenses of Salaried Musicians", "TP-78.4: Dépenses d’emploi pour un musicien salarié", true),
            new ZenleRexForm(_frmId++, "TP232_1", "Quebec\\TP232_1_p1.tfd", "Quebec\\TP232_1_p2.tfd","TP-232.1-V: Business Investment Loss", "TP-232.1: Perte à l’égard d'un placement dans une entreprise", true),
            new ZenleRexForm(_frmId++, "TP350_1", "Quebec\\TP350_1_p1.tfd", "Quebec\\TP350_1_p2.tfd", "TP-350.1-V: Calculation of the Deduction for Residents of Designated Remote Areas", "TP-350.1: Calcul de la déduction pour résident d'une région éloignée reconnue", true),
            new ZenleRexForm(_frmId++, "TP726_7", -1, tp726_7, "TP-726.7-V: Capital Gains Deduction on Qualified Property", "TP-726.7: Déduction pour gains en capital sur biens admissibles", true),
            new ZenleRexForm(_frmId++, "VD358", "Quebec\\VD358_p1.tfd", "Quebec\\VD358_p2.tfd", "VD-358-V: Québec Sales Tax Rebate for Employees and Partners", "VD-358: Remboursement de la TVQ pour un salarié ou un membre d’une société de personnes", true),
            new ZenleRexForm(_frmId++, "TP772", -1, tp772, "TP-772-V: Foreign Tax Credit", "TP-772: Crédit pour impôt étranger", true),
            new ZenleRexForm(_frmId++, "TP752_0_0_6", "Quebec\\TP752_0_0_6_p1.tfd", "Quebec\\TP752_0_0_6_p2.tfd", "TP-752.0.0.6-V: Adjustment for Income Replacement Indemnities Received from a Public Compensation Plan Outside Québec", "TP-752.0.0.6: Redressement pour indemnités de remplacement du revenu reçues d’un régime public d’indemnisation hors du Québec", true),
            new ZenleRexForm(_frmId++, "TP776_1_ND", -1, tp776_1_nd, "TP-776.1.ND-V : Tax Credit for Recent Graduates Working in Remote Resource Regions", "TP-776.1.ND: Crédit d’impôt pour nouveau diplômé travaillant dans une région ressource éloignée", true),
            new ZenleRexForm(_frmId++, "TP965_32", "Quebec\\TP965_32.tfd", "TP-965.39.4-V: Calculation of the CIP Deduction", "TP-965.39.4: Calcul de la déduction relative au RIC", true),
            new ZenleRexForm(_frmId++, "TP965_55", "Quebec\\TP965_55.tfd", "TP-965.55-V: Recovery of Deductions for  a Stock Savings Plan II (SSP II) ", "TP-965.55: Recouvrement de déductions pour  un régime d’épargne-actions (REA II)", true),
            new ZenleRexForm(_frmId++, "TP776_42", -1, tp776_42, "TP-776.42-V: Alternative Minimum Tax", "TP-776.42: Impôt minimum de remplacement", true),
            new ZenleRexForm(_frmId++, "TP1026", "Quebec\\TP1026_0_1_P.tfd", "TP-1026.0.1.P-V: Balance Due", "TP-1026.0.1.P: Solde à payer", true),
            new ZenleRexForm(_frmId++, "GR", -1, t1p_gr_Form, "TP-1.D.GR-V: Work Charts", "TP-1.D.GR: Grilles de calcul", false),
            new ZenleRexForm(_frmId++, "QC_Netfile", "Quebec\\Netfile.tfd", "NetFile: Additional Information", "NetFile: Informations additionnelles", true),
            new ZenleRexForm(_frmId++, "TP1000TE", "Quebec\\TP1000_TE.tfd", "TP-1000.TE-V: Online Filing of the Personal Income Tax Return by an Accredited Person", "TP-1000.TE: Transmission par Internet de la déclaration de revenus du particulier", true),
            new ZenleRexForm(_frmId++, "MR69", -1, mr69, "MR-69-V: Power of Attorney, Authorization to Communicate Information, or Revocation", "MR-69: Autorisation relative à la communication de renseignements, procuration ou révocation", true),
            new ZenleRexFarmingForm(_frmId++, "FT2042(1)", 0, "T2042(1):Farming activities", "T2042(1):Entreprise agricole"),
            new ZenleRexFarmingForm(_frmId++, "FT2042(2)", 1, "T2042(2):Farming activities", "T2042(2):Entreprise agricole"),
            new ZenleRexFarmingForm(_frmId++, "FT2042(3)", 2, "T2042(3):Farming activities", "T2042(3):Entreprise agricole"),
            new ZenleRexFarmingForm(_frmId++, "FT2042(4)", 3, "T2042(4):Farming activities", "T2042(4):Entreprise agricole"),
            new ZenleRexFarmingForm(_frmId++, "FT2042(5)", 4, "T2042(5):Farming activities", "T2042(5):Entreprise agricole"),
            new ZenleRexFarmingForm(_frmId++, "FT2042(6)", 5, "T2042(6):Farming activities", "T2042(6):Entreprise agricole"),
            new ZenleRexFishingForm(_frmId++, "FT2121(1)", 18, "T2121(1): Statement of fishing activities", "T2121(1): État des résultats des activités d’une entreprise de pêche"),
            new ZenleRexFishingForm(_frmId++, "FT2121(2)", 19, "T2121(2): Statement of fishing activities", "T2121(2): État des résultats des activités d’une entreprise de pêche"),
            new ZenleRexFishingForm(_frmId++, "FT2121(3)", 20, "T2121(3): Statement of fishing activities", "T2121(3): État des résultats des activités d’une entreprise de pêche"),
            new ZenleRexFishingForm(_frmId++, "FT2121(4)", 21, "T2121(4): Statement of fishing activities", "T2121(4): État des résultats des activités d’une entreprise de pêche"),
            new ZenleRexFishingForm(_frmId++, "FT2121(5)", 22, "T2121(5): Statement of fishing activities", "T2121(5): État des résultats des activités d’une entreprise de pêche"),
            new ZenleRexFishingForm(_frmId++, "FT2121(6)", 23, "T2121(6): Statement of fishing activities", "T2121(6): État des résultats des activités d’une entreprise de pêche"),
            new ZenleRexForm(_frmId++, "TPFW", "Quebec\\TPF1W.tfd", "TPF-1W-V: Keying Summary", "TPF-1.W: Sommaire des champs", true),
     		new ZenleRexForm(_frmId++, "TPFX1_1", "Quebec\\TPF1X_p1.tfd", "TPF-1.X-V(P1): Keying summary for the schedules", "TPF-1.X(P1): Sommaire des champs à saisir des annexes", true),
            new ZenleRexForm(_frmId++, "TPFX1_2", "Quebec\\TPF1X_p2.tfd", "TPF-1.X-V(P2): Keying summary for the schedules", "TPF-1.X(P2): Sommaire des champs à saisir des annexes", true),
            new ZenleRexForm(_frmId++, "TPFX1_3", "Quebec\\TPF1X_p3.tfd", "TPF-1.X-V(P3): Keying summary for the schedules", "TPF-1.X(P3): Sommaire des champs à saisir des annexes", true),
            new ZenleRexForm(_frmId++, "TPFX1_4", "Quebec\\TPF1X_p4.tfd", "TPF-1.X-V(P4): Keying summary for the schedules", "TPF-1.X(P4): Sommaire des champs à saisir des annexes", true),
            new ZenleRexForm(_frmId++, "TPFY(1)", 0, tpy, "TPF-1.Y-V: Keying summary for Form TP-128-V, Form TP-80-V, and  Form TP-80.1-V ", "TPF-1.Y: Sommaire des champs à saisir des formulaires TP-128, TP-80 et TP-80.1", true),
            new ZenleRexForm(_frmId++, "TPFY(2)", 1, tpy, "TPF-1.Y-V: Keying summary for Form TP-128-V, Form TP-80-V, and  Form TP-80.1-V", "TPF-1.Y: Sommaire des champs à saisir des formulaires TP-128, TP-80 et TP-80.1", true),
            new ZenleRexForm(_frmId++, "TPFZ1(1)", 0, tpz1,
    "TPF-1.Z-V: Keying summary for Forms TP-1029.RV-V, TP-1029.AE-V and TP-1029.RE-V", "TPF-1.Y: Sommaire des champs à saisir des formulaires TP-1029.RV, TP-1029.AE et TP-1029.RE", true),
            new ZenleRexForm(_frmId++, "TPFZ1(2)", 10, tpz1,
    "TPF-1.Z-V: Keying summary for Forms TP-1029.RV-V, TP-1029.AE-V and TP-1029.RE-V", "TPF-1.Y: Sommaire des champs à saisir des formulaires TP-1029.RV, TP-1029.AE et TP-1029.RE", true),
            new ZenleRexForm(_frmId++, "TPFZ2(1)", 0, tpz2,
    "TPF-1.Z-V: Keying summary for Forms TP-1029.RV-V, TP-1029.AE-V and TP-1029.RE-V", "TPF-1.Y: Sommaire des champs à saisir des formulaires TP-1029.RV, TP-1029.AE et TP-1029.RE", true),
            new ZenleRexForm(_frmId++, "TPFZ2(2)", 10, tpz2,
    "TPF-1.Z-V: Keying summary for Forms TP-1029.RV-V, TP-1029.AE-V and TP-1029.RE-V", "TPF-1.Y: Sommaire des champs à saisir des formulaires TP-1029.RV, TP-1029.AE et TP-1029.RE", true),
            new ZenleRexForm(_frmId++, "TPFZ3(1)", 0, tpz3,
    "TPF-1.Z-V: Keying summary for Forms TP-1029.RV-V, TP-1029.AE-V and TP-1029.RE-V", "TPF-1.Y: Sommaire des champs à saisir des formulaires TP-1029.RV, TP-1029.AE et TP-1029.RE", true),
            new ZenleRexForm(_frmId++, "TPFZ3(2)", 10, tpz3,
    "TPF-1.Z-V: Keying summary for Forms TP-1029.RV-V, TP-1029.AE-V and TP-1029.RE-V", "TPF-1.Y: Sommaire des champs à saisir des formulaires TP-1029.RV, TP-1029.AE et TP-1029.RE", true),
            new ZenleRexForm(_frmId++, "TPFZ4(1)", 0, tpz4,
    "TPF-1.Z-V: Keying summary for Forms TP-1029.RV-V, TP-1029.AE-V and TP-1029.RE-V", "TPF-1.Y: Sommaire des champs à saisir des formulaires TP-1029.RV, TP-1029.AE et TP-1029.RE", true),

            new ZenleRexForm(_frmId++, "TPFZ4(2)", 10, tpz4,
    "TPF-1.Z-V: Keying summary for Forms TP-1029.RV-V, TP-1029.AE-V and TP-1029.RE-V", "TPF-1.Y: Sommaire des champs à saisir des formulaires TP-1029.RV, TP-1029.AE et TP-1029.RE", true),

            new ZenleRexForm(_frmId++, "TP1Line250", "Quebec\\TP_D250.tfd", "Line 250: Other deductions", "Ligne 250: Autres déductions", true),
            new ZenleRexForm(_frmId++, "TPD246", "Quebec\\TP_D246.tfd", "Line 246: Overpayment deductions", "Ligne 246: Déduction pour remboursement de sommes reçues en trop", true),
            new ZenleRexForm(_frmId++, "TPD297", "Quebec\\TP_D297.tfd", "Line 297: Miscellaneous deductions", "Ligne 297: Déductions diverses", true),
            new ZenleRexForm(_frmId++, "TP1Line462", "Quebec\\TP_D462.tfd", "Line 462: Other credits", "Ligne 462: Autres crédits", true),
            new ZenleRexForm(_frmId++, "TPEATT", "Quebec\\tp1_E_att.tfd", "SE-Att: Property tax refund for forest producers(second unit)", "AE-Att:Remboursement de taxes foncières accordé aux producteurs forestiers(2ème unité)", true)
    	};
    }
}
