using System;
using System.Xml;
using System.Data;
using System.Reflection;
using System.Collections.Specialized;
using System.Xml.Serialization;

using ZenleRex.TaxEngine.MRQXML;
using static ZenleRex.TaxEngine.TaxQCDataRep;

namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// Each public ProcessForm overload runs the base T776 calculation first and only then the
    /// TP-128 recalculation, so TP-128 values always derive from freshly computed T776 data.
    /// </summary>
    public class TP128Processor : TaxFormT776Processor
    {
        private static char cr = System.Convert.ToChar(13);
        // always of type TaxQCDataRep
        private TaxQCDataRep _qcDataRep; 

        /// <summary>
        /// Shared by all instances and loaded at most once; it stays null until T776TP128map is
        /// first read.
        /// </summary>
        private static DataTable _TP128map = null;
        /// <summary>
        /// Lazily loads the mapping from the embedded resource on first use and returns the cached
        /// table afterwards; each row gives a source table and column (Ftab, Fcol) and a target
        /// table and column (Ttab, Tcol).
        /// </summary>
        private static DataTable T776TP128map
        {
            get
            {
                if (_TP128map != null)
                    return _TP128map;

                System.IO.Stream eStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(assemblyName + ".Provinces.Quebec.TP128map.xml");
                DataSet ds = new DataSet();
                ds.ReadXml(eStream);
                // Copy gives a standalone table with the same schema and rows, so the cache does
                // not depend on the temporary DataSet.
                _TP128map = ds.Tables["TP128map"].Copy();
                return _TP128map;
            }
        }

        // current TP128 row
        private TP128Row tprow;
        // current TP128T row
        private TP128TRow tprowT;
        // current TP1086_23_12 row
        private TP1086_23_12Row tp1086_23_12row;
        // current TP1086_23_12A row
        private TP1086_23_12ARow TP1086_23_12Arow;

        /// <summary>
        /// Stays false until the first LocalProcessForm call has copied all mapped T776 content
        /// into this copy.
        /// </summary>
        private bool _initialized;

        /// <summary>
        /// TP-128 row constructor is different between from T776 and XML. 
        /// In XML import case we need to collect all 5 TP1086_23_12 rows before going further. 
        /// Yet we do not know how many TP-128s are there, it could be 1 or 5.
        /// Now TP128 rows are always created in the TaxRepository with foreign key to matching T776 row.
        /// The TaxQCDataRep this TP-128 will deal with is the provincial database of the engine manager.
        /// </summary>
        /// <param name="currentEngineMgr"></param>
        /// <param name="rowid"></param>
        public TP128Processor(TaxEngineManager currentEngineMgr, int rowid) : base(currentEngineMgr, rowid)
        {
            // The provincial database is expected to be a TaxQCDataRep; every table access below
            // goes through this reference.
            _qcDataRep = currentEngineMgr.ProvincialDb as TaxQCDataRep;
            // Each of the three loops stops at the first row whose Seq equals rowid, and that
            // typed row stays in the field for use by all later methods.
            foreach (DataRow r in _qcDataRep.TP128.Rows)
            {
                tprow = r as TP128Row;
                if (tprow.Seq == rowid)
                    break;
            }
            foreach (DataRow r in _qcDataRep.TP1086_23_12.Rows)
            {
                tp1086_23_12row = r as TP1086_23_12Row;
                if (tp1086_23_12row.Seq == rowid)
                    break;
            }
            foreach (DataRow r in _qcDataRep.TP1086_23_12A.Rows)
            {
                TP1086_23_12Arow = r as TP1086_23_12ARow;
                if (TP1086_23_12Arow.Seq == rowid)
                    break;
            }

            // The first TP128T row holds the summary boxes 390 to 394 that every TP-128 copy
            // writes to.
            tprowT = _qcDataRep.TP128T.Rows[0] as TP128TRow;

            // Deferring the T776 copy to the first LocalProcessForm call lets the base calculation
            // run before values are pulled across.
            _initialized = false;
        }

        /// <summary>
        /// Reports this processor as Quebec so that the shared base logic takes its provincial
        /// branches.
        /// </summary>
        protected override bool IsQC
        {
            get { return true; }
        }

        /// <summary>
        /// T776 content → TP-128
        /// </summary>
        private void CopyT776Content()
        {
            // Every mapping row is applied for this processor's row, overwriting any TP-128 value
            // in the target column with the current T776 value.
            DataTable mapping = T776TP128map;
            string ftab = "", fcol = "", ttab = "", tcol = "";
            foreach (DataRow r in mapping.Rows)
            {
                ftab = (string)r["Ftab"];
                fcol = (string)r["Fcol"];
                ttab = (string)r["Ttab"];
                tcol = (string)r["Tcol"];
                engMgr.SetData(ttab, tcol, row, engMgr.GetData(ftab, fcol, row));
            }
            // Box 246_1 is the sum of T776 columns L9281, L8810 and L9200; ProcessForm recomputes
            // the same sum when one of those three columns changes.
            engMgr.SetData("TP128", "L246_1", row,
                GetValue(engMgr.DataCache.T776P1, "L9281", row) +
                GetValue(engMgr.DataCache.T776P1, "L8810", row) +
                GetValue(engMgr.DataCache.T776P1, "L9200", row)
                );
            // Box 346_1 uses the same three columns with the _1 suffix, mirroring box 246_1.
            engMgr.SetData("TP128", "L346_1", row,
                GetValue(engMgr.DataCache.T776P1, "L9281_1", row) +
                GetValue(engMgr.DataCache.T776P1, "L8810_1", row) +
                GetValue(engMgr.DataCache.T776P1, "L9200_1", row)
                );

            // L373 is only taken from L9945 when SolePar is not "P"; unlike ProcessForm, this
            // first copy leaves L373 unchanged for the "P" case.
            if (!GetString(engMgr.DataCache.T776P1, "SolePar", row).Equals("P"))
                engMgr.SetData(_qcDataRep.TP128, "L373", row, GetValue(engMgr.DataCache.T776P1, "L9945", row));

            // The T776 province text is turned into the symbol that NetfileErrors later expects to
            // be exactly 2 characters long.
            string province = GetString(engMgr.DataCache.T776P1, "PrProv", row);
            engMgr.SetData(_qcDataRep.TP128, "L18_2", row, ProvicialSymbol(province));

            //HACK: the following code is to match HR block after import roundtrip, 
            //        not need for XML case since text is parsed into different elements.
            if (!tprow.IsL16_1Null() && tprow.L16_1.Length != 0 &&
                !tprow.IsL16_2Null() && tprow.L16_2.Length != 0 &&
                tprow.L16_2.Contains(tprow.L16_1))
            {
                // Example: L16_1 "12" and L16_2 "12, Main St" give ", Main St" after the Replace
                // and Trim, and the comma check then removes every comma, leaving " Main St".
                tprow.L16_2 = tprow.L16_2.Replace(tprow.L16_1, "");
                tprow.L16_2 = tprow.L16_2.Trim();
                if (tprow.L16_2.StartsWith(","))
                    tprow.L16_2 = tprow.L16_2.Replace(",", "");
            }
            // Runs after the full copy because the mapping has just reset the A columns to the
            // unscaled T776 amounts, so the box 38 percentage is applied exactly once.
            FixCCAAmounts();
        }
        /// <summary>
        /// Applies the percentage of box 38 to the mapped CCA columns 2 to 4.
        /// </summary>
        private void FixCCAAmounts()
        {
            DataTable mapping = T776TP128map;
            string tcol = "";

            double perc = 0;
            // Example: L38 = 60 gives perc = 0.6; when L38 is zero, perc stays 0 and the method
            // returns without changing anything.
            if (Nzero(tprow.L38)) perc = tprow.L38 / 100.0;
            if (perc <= 0 || perc > 100) return;

            foreach (DataRow r in mapping.Rows)
            {
                tcol = (string)r["Tcol"];

                // Only CCA grid columns start with "A", and their second character is the grid row
                // digit.
                if (tcol.StartsWith("A"))
                {
                    int i = 0;

                    // Example: "A23" has digit 2 and is scaled, while "A1x" and "A5x" fall outside
                    // 2 to 4; because only one character is read, an "A10x" column counts as 1 and
                    // is skipped.
                    if (Int32.TryParse(tcol.Substring(1, 1), out i))
                        if (i > 1 && i < 5)
                        {
                            SetValue(_qcDataRep.TP128, tcol, _rowId,
                                GetValue(_qcDataRep.TP128, tcol, _rowId) * perc);
                        }
                }
            }
        }
        public override string ProcessForm(string tabName, string colName)
        {
            // The base T776 calculation runs first, so the values copied below are already
            // recomputed.
            string ret = base.ProcessForm();

            DataTable mapping = T776TP128map;
            string ftab = "", fcol = "", ttab = "", tcol = "";
            foreach (DataRow r in mapping.Rows)
            {
                ftab = (string)r["Ftab"];
                fcol = (string)r["Fcol"];
                // Only the first mapping row whose source matches the edited table and column is
                // applied; the break at the end of this block stops the search.
                if (fcol.Equals(colName) && ftab.Equals(tabName))
                {
                    ttab = (string)r["Ttab"];
                    tcol = (string)r["Tcol"];
                    engMgr.SetData(ttab, tcol, row, engMgr.GetData(ftab, fcol, row));

                    // A copied CCA amount is the full T776 figure, so an A2 to A4 target is scaled
                    // by the box 38 percentage right away; any break here leaves the mapping loop.
                    if (tcol.StartsWith("A")) //CCA 
                    {
                        // recalculate Class Amounts columns
                        double perc = 0;
                        if (Nzero(tprow.L38)) perc = tprow.L38 / 100.0;
                        if (perc <= 0 || perc > 100) break;
                        int i = 0;
                        if (!Int32.TryParse(tcol.Substring(1, 1), out i))
                            break;
                        if (i <= 1 || i >= 5)
                            break;
                        SetValue(_qcDataRep.TP128, tcol, _rowId,
                            GetValue(_qcDataRep.TP128, tcol, _rowId) * perc);
                    }

                    // When box 38 itself changes, every A column is copied again from T776 before
                    // rescaling; scaling the current values again would compound the old and new
                    // percentages.
                    if (tcol.Equals("L38")) //CCA Percentage
                    {
                        foreach (DataRow c in mapping.Rows)
                            if (((string)c["Tcol"]).StartsWith("A"))
                                engMgr.SetData((string)c["Ttab"], (string)c["Tcol"], row,
                                    engMgr.GetData((string)c["Ftab"], (string)c["Fcol"], row));
                        FixCCAAmounts();
                    }
                    break;
                }
            }

            // L110 always follows T776 L8299, whatever column was edited.
            tprow.L110 = row1.L8299;

            // L9281, L8810, L9200 -> L246_1
            foreach (string s in _exceptColumns1)
                if (s.Equals(colName))
                {
                    // Recomputes box 246_1 only when the edited column is one of its three T776
                    // sources.
                    engMgr.SetData("TP128", "L246_1", row,
                        GetValue(engMgr.DataCache.T776P1, "L9281", row) +
                        GetValue(engMgr.DataCache.T776P1, "L8810", row) +
                        GetValue(engMgr.DataCache.T776P1, "L9200", row)
                        );
                    break;
                }
            // L9281_1, L8810_1, L9200_1 -> L346_1
            foreach (string s in _exceptColumns2)
                if (s.Equals(colName))
                {
                    // Same recomputation for box 346_1 from the _1 source columns.
                    engMgr.SetData("TP128", "L346_1", row,
                        GetValue(engMgr.DataCache.T776P1, "L9281_1", row) +
                        GetValue(engMgr.DataCache.T776P1, "L8810_1", row) +
                        GetValue(engMgr.DataCache.T776P1, "L9200_1", row)
                        );
                    break;
                }

            // Gross1, Gross1, L8230 -> L110
            foreach (string s in _exceptColumns3)
                if (s.Equals(colName))
                {
                    // Edits to the listed gross columns refresh L110 from T776 L8299.
                    engMgr.SetData("TP128", "L110", row,
                        GetValue(engMgr.DataCache.T776P1, "L8299", row)
                        );
                    break;
                }

            // L373 comes from L9945 unless SolePar is "P", in which case L9943 is used instead.
            if (!GetString(engMgr.DataCache.T776P1, "SolePar", row).Equals("P"))
                engMgr.SetData(_qcDataRep.TP128, "L373", row, GetValue(engMgr.DataCache.T776P1, "L9945", row));
            else
                engMgr.SetData(_qcDataRep.TP128, "L373", row, GetValue(engMgr.DataCache.T776P1, "L9943", row));

            // Province changes refresh the two-letter symbol in box 18_2.
            if (colName.Equals("PrProv"))
            {
                string province = GetString(engMgr.DataCache.T776P1, "PrProv", row);
                engMgr.SetData(_qcDataRep.TP128, "L18_2", row, ProvicialSymbol(province));
            }

            // The TP-128 recalculation runs on every edit, and on the first call it also performs
            // the full T776 copy.
            LocalProcessForm();

            return ret;
        }

        protected override StringCollection NetfileErrors
        {
            get
            {
                // Adds the TP-128 address checks to the base netfile errors: the address needs a
                // street number or street, L18_1 must be non-empty, L18_2 must be 2 characters and
                // L20 must be 6 characters.
                StringCollection errsC = base.NetfileErrors;
                string professional_add = "";
                if (!tprow.IsL16_1Null() && tprow.L16_1.Length != 0)
                    professional_add += tprow.L16_1 + ",";
                if (!tprow.IsL16_2Null() && tprow.L16_2.Length != 0)
                    professional_add += tprow.L16_2;
                if (professional_add.Length == 0)
                    errsC.Add(TaxEngineNLS.ErrorMessage1(MSGID.PROF_ADDR1, "TP-128"));

                if (GetString(tprow, "L18_1").Length == 0)
                    errsC.Add(TaxEngineNLS.ErrorMessage1(MSGID.PROF_ADDR2, "TP-128"));
                if (GetString(tprow, "L18_2").Length != 2)
                    errsC.Add(TaxEngineNLS.ErrorMessage1(MSGID.PROF_ADDR3, "TP-128"));
                if (GetString(tprow, "L20").Length != 6)
                    errsC.Add(TaxEngineNLS.ErrorMessage1(MSGID.PROF_ADDR4, "TP-128"));
                return errsC;
            }
        }

        protected override void SetCCACol3and4(string colName, double val)
        {
            // With no box 38 value the full amount is kept; example: L38 = 75 stores val * 0.75,
            // while L38 = 150 gives a fraction of 1.5, which is out of range and stores 0.
            double percent = 1;
            if (Nzero(tprow.L38)) percent = tprow.L38 / 100.0;
            if (percent < 0 || percent > 1) percent = 0;
            LocalSetValue("TP128", colName, val * percent);
        }

        #region ACCESSORS
        /// <summary>
        /// An SFD record exists when box 378, box 110 or box 500 holds a non-zero amount.
        /// </summary>
        public override bool HasSFDRecords { get { return ! Zero(tprow.L378) || ! Zero(tprow.L110) || ! Zero(tprow.L500); } }
        #endregion ACCESSORS

        public override string ProcessForm()
        {
            // Base T776 recalculation first, then the TP-128 recalculation with its one-time T776
            // copy.
            string ret = base.ProcessForm();

            LocalProcessForm();

            return ret;
        }
        
        // TP-128 recalc.
        public void LocalProcessForm()
        {
            // The full T776 copy happens once per processor instance; later calls rely on
            // ProcessForm(tabName, colName) to copy individual edits.
            if (_initialized == false)      // first time, fetch T776 content
            {
                CopyT776Content();
                _initialized = true;
            }

            // One flag per entry of ClsNumbers marks a class already seen in an earlier grid
            // column, so each class may appear only once.
            bool[] duplicated = new bool[ClsNumbers.Length];

            for (int icls = 0; icls < ClsNumbers.Length; icls++)
                duplicated[icls] = false;

            for (int i = 1; i <= CCA_AREA_COL_CNT; i++)
            {
                // A1n holds the class number of grid column n; its rate goes into A8n.
                double clsnbr = LocalGetValue("TP128", "A1" + i.ToString());
                if (Nzero(clsnbr))
                {
                    for (int icls = 0; icls < ClsNumbers.Length; icls++)
                    {
                        // The first column using a class gets that class's rate in A8; a later
                        // column with the same class reports CCA_CLASS_DUP and has its class
                        // number reset to 0. A class number not found in ClsNumbers leaves A8
                        // unchanged.
                        if (!duplicated[icls] && clsnbr == ClsNumbers[icls])
                        {
                            duplicated[icls] = true;
                            LocalSetValue("TP128", "A8" + i.ToString(), percentForClass(clsnbr));
                        }
                        else if (duplicated[icls] && clsnbr == ClsNumbers[icls])
                        {
                            engMgr.ReportError1(TaxEngineSeverity.ERROR, MSGID.CCA_CLASS_DUP, Convert.ToString(clsnbr));
                            LocalSetValue("TP128", "A1" + i.ToString(), 0);
                            break;
                        }
                    }
                }
                else
                {
                    // Columns without a class get a rate of 0, so their A9 amount below is 0
                    // unless it is overridden.
                    LocalSetValue("TP128", "A8" + i.ToString(), 0);
                }
            }

            DataTable qcField = _qcDataRep.TP128;
            for (int i = 1; i <= CCA_AREA_COL_CNT; i++)
            {
                double c2 = LocalGetValue("TP128", "A2" + i.ToString()); //costs for 218(1) or 231.1
                double c3 = LocalGetValue("TP128", "A3" + i.ToString());
                double c4 = LocalGetValue("TP128", "A4" + i.ToString());
                // A5 = A2 + A3 - A4; example: 1000 + 400 - 100 gives 1300.
                LocalSetValue("TP128", "A5" + i.ToString(), c2 + c3 - c4);

                // for half year rule
                double m = Sub(c3, c4); // CCA_Zero_Purchased
                // The half-year rule places half of the A3/A4 difference in A6 when
                // Is50PercentApply allows it, and 0 otherwise; A7 is A5 reduced by A6.
                if (Is50PercentApply(i, m))
                    LocalSetValue("TP128", "A6" + i.ToString(), m / 2.0);
                else
                    LocalSetValue("TP128", "A6" + i.ToString(), 0);

                LocalSetValue("TP128", "A7" + i.ToString(),
                    Sub(LocalGetValue("TP128", "A5" + i.ToString()),
                    LocalGetValue("TP128", "A6" + i.ToString())));

                // Maximum CCA for the column: example A7 = 1150 and A8 = 30 gives 345.
                double TP128_Tmp1 = LocalGetValue("TP128", "A7" + i.ToString()) *
                    LocalGetValue("TP128", "A8" + i.ToString()) / 100.0;

                // Without the A9Over override, A9 is forced to the computed maximum; the value is
                // written directly to the DataRow with in-memory notification temporarily enabled,
                // and the previous setting is restored even on error.
                if (!IsChecked("TP128", "A9Over"))
                {
                    bool saveState = engMgr.EnableInMemDbNotification;
                    try
                    {
                        engMgr.EnableInMemDbNotification = true;

                        if (!DblEqual(qcField.Rows[_rowId]["A9" + i], TP128_Tmp1))
                            qcField.Rows[_rowId]["A9" + i] = TP128_Tmp1;
                    }
                    finally
                    {
                        engMgr.EnableInMemDbNotification = saveState;
                    }

                }

                // Even with the override on, an A9 above the computed maximum is lowered to that
                // maximum, so an override can only claim less CCA.
                if (qcField != null && TP128_Tmp1 < LocalGetValue("TP128", "A9" + i.ToString()))
                {
                    bool saveState = engMgr.EnableInMemDbNotification;
                    try
                    {
                        engMgr.EnableInMemDbNotification = true;

                        if (!DblEqual(qcField.Rows[_rowId]["A9" + i], TP128_Tmp1))
                            qcField.Rows[_rowId]["A9" + i] = TP128_Tmp1;
                    }
                    finally
                    {
                        engMgr.EnableInMemDbNotification = saveState;
                    }
                }

                // A10 is the undepreciated balance left after this year's claim: A5 minus A9.
                LocalSetValue("TP128", "A10" + i.ToString(),
                    LocalGetValue("TP128", "A5" + i.ToString()) -
                    LocalGetValue("TP128", "A9" + i.ToString()));
            }

            // Box 500 totals the CCA claimed across all grid columns.
            double x = 0;
            for (int i = 1; i <= CCA_AREA_COL_CNT; i++)
            {
                x += LocalGetValue("TP128", "A9" + i);
            }
            tprow.L500 = x;

            // TP-128 box 246 Total
            tprow.L246_T = tprow.L246 + tprow.L246_1;
            // TP-128 box 346 Total
            tprow.L346_T = tprow.L346 + tprow.L346_1;

            // Box 250 = sum of boxes 200 to 246 on 2 form copies
            tprow.L250 = tprow.L200 + tprow.L210 + tprow.L212 + tprow.L214 + tprow.L216 +
                tprow.L228 + tprow.L230 + tprow.L234 + tprow.L238 + tprow.L246 +
                tprow.L246_1;

            // Box 350 = sum of box 300-to 346 on second copy
            tprow.L350 = tprow.L300 + tprow.L310 + tprow.L312 + tprow.L314 + tprow.L316 +
                tprow.L328 + tprow.L330 + tprow.L334 + tprow.L338 + tprow.L346 +
                tprow.L346_1;

            // value will be negative or 0 if Net Income
            tprow.L370 = Sub(tprow.L250, tprow.L350);
            // L370 is the expense total L250 reduced by L350, and L371 subtracts it from the gross
            // rents in L110.
            tprow.L371 = tprow.L110 - tprow.L370;

            // Box 38 between 0 and 100 scales the net amount by its fraction; example L38 = 50
            // takes half of L371. Any other value keeps the full amount.
            if (tprow.L38 > 0 && tprow.L38 <= 100)
                tprow.L372 = DolMultiply(tprow.L371, tprow.L38 / 100.0);
            else tprow.L372 = tprow.L371;

            // TP-128 Box 236
            tprow.L374 = tprow.L372 - tprow.L373;
            // L376 = (L374+L375)
            tprow.L376 = tprow.L374 + tprow.L375;
            // L378 = (L376-L377)
            tprow.L378 = tprow.L376 - tprow.L377;

            // Summary Section    
            tprowT.L390 = GetMultiValue(_qcDataRep.TP128, "L378");
            // L393 is limited to the range 0 to L392; example: L392 = 5000 and L393 = 7000 cap it
            // at 5000 so L394 is 0, and a negative L392 sets L393 to 0 so L394 equals L392.
            tprowT.L392 = tprowT.L390 + tprowT.L391;
            tprowT.L393 = GetMultiValue(_qcDataRep.TP128, "L500");

            if (tprowT.L392 < 0)
                tprowT.L393 = 0;
            else if (tprowT.L393 > tprowT.L392)
                tprowT.L393 = tprowT.L392;

            tprowT.L394 = tprowT.L392 - tprowT.L393;

            SetValue(_qcDataRep.TP_D, "Line136", tprowT.L394);
            SetValue(_qcDataRep.TP_D, "Line168", GetMultiValue(_qcDataRep.TP128, "L110"));

            // this is suppose to be in UpdateTaxData() but since we're not doing updates, do it here.
            if (tprow.L38 > 100) tprow.L38 = 100;

            if (tp1086_23_12row != null)
            {
                // The TP-1086.23.12 total adds its eight amounts and, when the A row also exists,
                // that row's amounts 3 to 7.
                tp1086_23_12row.Amt_T = tp1086_23_12row.Amt_1 + tp1086_23_12row.Amt_2 +
                    tp1086_23_12row.Amt_3 + tp1086_23_12row.Amt_4 + tp1086_23_12row.Amt_5 +
                    tp1086_23_12row.Amt_6 + tp1086_23_12row.Amt_7 + tp1086_23_12row.Amt_8;
            }

            if (TP1086_23_12Arow != null && tp1086_23_12row != null)
            {
                // sum with TP-1086.23.12 amounts
                tp1086_23_12row.Amt_T += TP1086_23_12Arow.Amt_3 +
                    TP1086_23_12Arow.Amt_4 + TP1086_23_12Arow.Amt_5 + TP1086_23_12Arow.Amt_6 + TP1086_23_12Arow.Amt_7;
            }
        }
        
        /// <summary>
        /// MRQ XML Generation, non-summary do not include these but the summary does.
        /// </summary>
        /// <param name="tp128"></param>
        /// <param name="nextSFDId"></param>
        /// <returns></returns>
        public TP1DDeclarationFormulaire_TP1DTP_128 GenerateQCXMLNetfileSFD(TP1DDeclarationFormulaire_TP1DTP_128 tp128, byte nextSFDId)
        {
            // The caller supplies the SFD id; fields with a Specified flag are only serialized
            // when that flag is set to true.
            tp128.ZG = nextSFDId;
            tp128.ZGSpecified = true;

            tp128.Z6 = "1";
            // The period start and end dates come from the T776 row.
            tp128.Z8 = ToQCDate(row1.from);
            tp128.Z9 = ToQCDate(row1.to);

            // address line 1 
            String addr1 = "";
            // street number
            if (!tprow.IsL16_1Null() && tprow.L16_1.Length != 0)
                addr1 += tprow.L16_1 + " ";
            // street addr
            if (!tprow.IsL16_2Null() && tprow.L16_2.Length != 0)
                addr1 += tprow.L16_2;
            // Street number and street are joined with a space into one address line; either part
            // may be missing.
            tp128.Z16 = addr1;

            // town (city)
            if (!tprow.IsL18_1Null() && tprow.L18_1.Length != 0)
                tp128.Z18 = tprow.L18_1;
            if (!tprow.IsL16_3Null() && tprow.L16_3.Length != 0)
                tp128.Z181 = tprow.L16_3;
            if (!tprow.IsL18_2Null() && tprow.L18_2.Length != 0)
                tp128.Z19 = ProvForQC(tprow.L18_2);
            if (!tprow.IsL20Null() && tprow.L20.Length != 0)
                tp128.Z20 = tprow.L20;

            // Checkboxes L32 and L33 are emitted as indicateur.Item1 only when checked.
            if (IsChecked(tprow, "L32"))
                tp128.Z32 = indicateur.Item1;
            if (IsChecked(tprow, "L33"))
                tp128.Z33 = indicateur.Item1;
            // The cast to ushort expects L34 to be a positive count within its range.
            if (tprow.L34 > 0)
            {
                tp128.Z34 = (ushort)tprow.L34;
                tp128.Z34Specified = true;
            }

            if (Nzero(tprow.L36))
            {
                tp128 = AddNode(tp128, "Z36", tprow.L36) as TP1DDeclarationFormulaire_TP1DTP_128;
                tp128.Z36Specified = true;
            }
            if (Nzero(tprow.L38))
            {
                tp128 = AddNode(tp128, "Z38", tprow.L38) as TP1DDeclarationFormulaire_TP1DTP_128;
                tp128.Z38Specified = true;
            }

            // Z40 is 2 when SolePar is "P", 3 when the first partner share lies strictly between 0
            // and 100, and 1 otherwise.
            int perNo = 1;
            if (GetString(row1, "SolePar").Equals("P"))
                perNo = 2;
            else if (tprow.P1Perc > 0 && tprow.P1Perc < 100)
                perNo = 3;
            tp128.Z40 = Convert.ToString(perNo);

            // begin copy associates box, but note if fields are wrong length, it is not a crash
            if (tprow.P1Perc > 0 && tprow.P1Perc < 100)
            {
                // Each partner block is written only when its share lies strictly between 0 and
                // 100; a SIN is copied only when it is exactly 9 characters, and the share is
                // still written without it.
                if (!tprow.IsP1SinNull() && tprow.P1Sin.Length == 9)
                    tp128.Z50 = tprow.P1Sin;
                tp128 = AddNode(tp128, "Z51", tprow.P1Perc) as TP1DDeclarationFormulaire_TP1DTP_128;
                tp128.Z51Specified = true;
            }

            if (tprow.P2Perc > 0 && tprow.P2Perc < 100)
            {
                if (!tprow.IsP2SinNull() && tprow.P2Sin.Length == 9)
                    tp128.Z55 = tprow.P2Sin;
                tp128 = AddNode(tp128, "Z56", tprow.P2Perc) as TP1DDeclarationFormulaire_TP1DTP_128;
                tp128.Z56Specified = true;
            }

            if (tprow.P3Perc > 0 && tprow.P3Perc < 100)
            {
                if (!tprow.IsP3SinNull() && tprow.P3Sin.Length == 9)
                    tp128.Z60 = tprow.P3Sin;
                tp128 = AddNode(tp128, "Z61", tprow.P3Perc) as TP1DDeclarationFormulaire_TP1DTP_128;
                tp128.Z61Specified = true;
            }

            if (tprow.P4Perc > 0 && tprow.P4Perc < 100)
            {
                if (!tprow.IsP4SinNull() && tprow.P4Sin.Length == 9)
                    tp128.Z65 = tprow.P4Sin;
                tp128 = AddNode(tp128, "Z66", tprow.P4Perc) as TP1DDeclarationFormulaire_TP1DTP_128;
                tp128.Z66Specified = true;
            }
            // end associates copy

            // when doing a netfile, tprow.L246 is (L246+L246_1) from the DB
            tprow.L246_T = tprow.L246 + tprow.L246_1;
            // Both branches copy L246_2 into L246_T_1 when it is not null, so the result does not
            // depend on L246_1.
            if (Nzero(tprow.L246_1))
            {
                if (!tprow.IsL246_2Null())
                    tprow.L246_T_1 = tprow.L246_2;
            }
            else
            {
                if (!tprow.IsL246_2Null())
                    tprow.L246_T_1 = tprow.L246_2;
            }

            tprow.L346_T = tprow.L346 + tprow.L346_1;

            // V900 is set only when the total is positive: 1 when Sole is checked, otherwise 3
            // when Co_Par is checked.
            if (tp1086_23_12row != null && tp1086_23_12row.Amt_T > 0)
            {
                if (!tp1086_23_12row.IsSoleNull() && IsChecked(tp1086_23_12row.Sole))
                    tp1086_23_12row.V900 = 1;
                else if (!tp1086_23_12row.IsCo_ParNull() && IsChecked(tp1086_23_12row.Co_Par))
                    tp1086_23_12row.V900 = 3;
            }

            // Each TVQ number is built as the first part plus "TQ" plus the second part and kept
            // only when the result is 16 characters long; example: a 10-character first part and a
            // 4-character second part give 16, any other length yields an empty string.
            if (tp1086_23_12row != null && Nzero(tp1086_23_12row.Amt_T))
            {
                if (!tp1086_23_12row.IsTVQ1_1Null() && !tp1086_23_12row.IsTVQ2_1Null())
                {
                    tp1086_23_12row.TVQ_1 =
                        tp1086_23_12row.TVQ1_1 + "TQ" + tp1086_23_12row.TVQ2_1;
                    if (tp1086_23_12row.TVQ_1.Length != 16)
                        tp1086_23_12row.TVQ_1 = "";
                }
                if (!tp1086_23_12row.IsTVQ1_2Null() && !tp1086_23_12row.IsTVQ2_2Null())
                {
                    tp1086_23_12row.TVQ_2 =
                        tp1086_23_12row.TVQ1_2 + "TQ" + tp1086_23_12row.TVQ2_2;
                    if (tp1086_23_12row.TVQ_2.Length != 16)
                        tp1086_23_12row.TVQ_2 = "";
                }
                if (!tp1086_23_12row.IsTVQ1_3Null() && !tp1086_23_12row.IsTVQ2_3Null())
                {
                    tp1086_23_12row.TVQ_3 =
                        tp1086_23_12row.TVQ1_3 + "TQ" + tp1086_23_12row.TVQ2_3;
                    if (tp1086_23_12row.TVQ_3.Length != 16)
                        tp1086_23_12row.TVQ_3 = "";
                }
                if (!tp1086_23_12row.IsTVQ1_4Null() && !tp1086_23_12row.IsTVQ2_4Null())
                {
                    tp1086_23_12row.TVQ_4 =
                        tp1086_23_12row.TVQ1_4 + "TQ" + tp1086_23_12row.TVQ2_4;
                    if (tp1086_23_12row.TVQ_4.Length != 16)
                        tp1086_23_12row.TVQ_4 = "";
                }
                if (!tp1086_23_12row.IsTVQ1_5Null() && !tp1086_23_12row.IsTVQ2_5Null())
                {
                    tp1086_23_12row.TVQ_5 =
                        tp1086_23_12row.TVQ1_5 + "TQ" + tp1086_23_12row.TVQ2_5;
                    if (tp1086_23_12row.TVQ_5.Length != 16)
                        tp1086_23_12row.TVQ_5 = "";
                }
                if (!tp1086_23_12row.IsTVQ1_6Null() && !tp1086_23_12row.IsTVQ2_6Null())
                {
                    tp1086_23_12row.TVQ_6 =
                        tp1086_23_12row.TVQ1_6 + "TQ" + tp1086_23_12row.TVQ2_6;
                    if (tp1086_23_12row.TVQ_6.Length != 16)
                        tp1086_23_12row.TVQ_6 = "";
                }
                if (!tp1086_23_12row.IsTVQ1_7Null() && !tp1086_23_12row.IsTVQ2_7Null())
                {
                    tp1086_23_12row.TVQ_7 =
                        tp1086_23_12row.TVQ1_7 + "TQ" + tp1086_23_12row.TVQ2_7;
                    if (tp1086_23_12row.TVQ_7.Length != 16)
                        tp1086_23_12row.TVQ_7 = "";
                }
                if (!tp1086_23_12row.IsTVQ1_8Null() && !tp1086_23_12row.IsTVQ2_8Null())
                {
                    tp1086_23_12row.TVQ_8 =
                        tp1086_23_12row.TVQ1_8 + "TQ" + tp1086_23_12row.TVQ2_8;
                    if (tp1086_23_12row.TVQ_8.Length != 16)
                        tp1086_23_12row.TVQ_8 = "";
                }
            }

            // The A row's TVQ numbers 3 to 7 follow the same 16-character rule, and only when the
            // main row's total is non-zero.
            if (TP1086_23_12Arow != null && tp1086_23_12row != null && Nzero(tp1086_23_12row.Amt_T))
            {
                if (!TP1086_23_12Arow.IsTVQ1_3Null() && !TP1086_23_12Arow.IsTVQ2_3Null())
                {
                    TP1086_23_12Arow.TVQ_3 =
                        TP1086_23_12Arow.TVQ1_3 + "TQ" + TP1086_23_12Arow.TVQ2_3;
                    if (TP1086_23_12Arow.TVQ_3.Length != 16)
                        TP1086_23_12Arow.TVQ_3 = "";
                }
                if (!TP1086_23_12Arow.IsTVQ1_4Null() && !TP1086_23_12Arow.IsTVQ2_4Null())
                {
                    TP1086_23_12Arow.TVQ_4 =
                        TP1086_23_12Arow.TVQ1_4 + "TQ" + TP1086_23_12Arow.TVQ2_4;
                    if (TP1086_23_12Arow.TVQ_4.Length != 16)
                        TP1086_23_12Arow.TVQ_4 = "";
                }
                if (!TP1086_23_12Arow.IsTVQ1_5Null() && !TP1086_23_12Arow.IsTVQ2_5Null())
                {
                    TP1086_23_12Arow.TVQ_5 =
                        TP1086_23_12Arow.TVQ1_5 + "TQ" + TP1086_23_12Arow.TVQ2_5;
                    if (TP1086_23_12Arow.TVQ_5.Length != 16)
                        TP1086_23_12Arow.TVQ_5 = "";
                }
                if (!TP1086_23_12Arow.IsTVQ1_6Null() && !TP1086_23_12Arow.IsTVQ2_6Null())
                {
                    TP1086_23_12Arow.TVQ_6 =
                        TP1086_23_12Arow.TVQ1_6 + "TQ" + TP1086_23_12Arow.TVQ2_6;
                    if (TP1086_23_12Arow.TVQ_6.Length != 16)
                        TP1086_23_12Arow.TVQ_6 = "";
                }
                if (!TP1086_23_12Arow.IsTVQ1_7Null() && !TP1086_23_12Arow.IsTVQ2_7Null())
                {
                    TP1086_23_12Arow.TVQ_7 =
                        TP1086_23_12Arow.TVQ1_7 + "TQ" + TP1086_23_12Arow.TVQ2_7;
                    if (TP1086_23_12Arow.TVQ_7.Length != 16)
                        TP1086_23_12Arow.TVQ_7 = "";
                }
            }

            // Complete the rest of the fields from mapping
            TP1DDeclarationFormulaire_TP1DTP_128Informations_financieres informFin =
                    new TP1DDeclarationFormulaire_TP1DTP_128Informations_financieres();
            tp128.Informations_financieres = informFin;

            // Serializing an empty Informations_financieres object gives an XML template; mapped
            // elements are appended to its root and the result is deserialized back into the
            // object.
            XmlDocument xd = XmlDoc(SerializeObject(tp128.Informations_financieres)); // create template
            XmlElement root = xd.DocumentElement;

            // element values
            double amt = 0;
            int intamt = 0;
            string strval = "";

            // Rows without a Table or Col are skipped, and so are rows with neither a TIA02 nor a
            // TIA03 type code; TIA02 takes precedence.
            foreach (DataRow r in QuebecTaxProcessor.DS.TP128.Rows)
            {
                // ignore some of these, they are not for XML
                if (r.IsNull("Table") || r.IsNull("Col") ||
                    r["Table"].ToString().Length == 0 ||
                    r["Col"].ToString().Length == 0)
                {
                    continue;
                }

                string tia = "";
                if (!r.IsNull("TIA02") && r["TIA02"].ToString().Length != 0)
                    tia = r["TIA02"].ToString();
                else if (!r.IsNull("TIA03") && r["TIA03"].ToString().Length != 0)
                    tia = r["TIA03"].ToString();
                else continue;

                // TP128T values are read with sequence -1 rather than this copy's row number.
                int overrideSeqNum = row;
                if (((string)r["Table"]).Equals("TP128T")) 
                    overrideSeqNum = -1;
                
                switch (tia)
                {
                    case "B3":
                    case "N":
                    case "A15": // number
                        // Integer fields equal to 0 are left out of the XML.
                        intamt = GetInt((string)r["Table"], (string)r["Col"], overrideSeqNum);
                        if (intamt == 0) continue;
                        XmlNode nint = xd.CreateElement((string)r["TIA01"]);
                        nint.InnerText = Convert.ToString(intamt);
                        root.AppendChild(nint);
                        break;

                    case "$": //dollar amt         
                    case "B2":
                        amt = GetValue((string)r["Table"], (string)r["Col"], overrideSeqNum);
                        // Amounts are rounded to cents and written only when their magnitude
                        // exceeds 0.02; example: 0.02 is omitted and 0.03 is written as "0.03".
                        amt = Math.Round(amt, 2);
                        if (Nzero(amt) && (amt > 0.02 || amt < -0.02))
                        {
                            XmlNode nnum = xd.CreateElement((string)r["TIA01"]);
                            nnum.InnerText = String.Format("{0:0.00}", amt);
                            root.AppendChild(nnum);
                        }
                        break;

                    case "1": //checkbox
                        // A checked box becomes an element containing "1"; an unchecked box is
                        // omitted.
                        if (IsChecked((string)r["Table"], (string)r["Col"], overrideSeqNum))
                        {
                            XmlNode nnum = xd.CreateElement((string)r["TIA01"]);
                            nnum.InnerText = "1";
                            root.AppendChild(nnum);
                        }
                        break;

                    case "T": //text
                    case "A11":
                    case "C13":
                    case "C9":
                    case "C10":
                    case "C2":
                        // Non-empty text is written trimmed; type codes not listed in this switch
                        // add no element.
                        strval = GetString((string)r["Table"], (string)r["Col"], overrideSeqNum);
                        if (strval.Length != 0)
                        {
                            XmlNode ntxt = xd.CreateElement((string)r["TIA01"]);
                            ntxt.InnerText = strval.Trim();
                            root.AppendChild(ntxt);
                        }
                        break;
                }
            }
            
            // Deserializing replaces the empty object with one populated from the elements
            // appended above.
            tp128.Informations_financieres = 
                DeserializeObject(xd, 
                    new XmlSerializer(typeof(TP1DDeclarationFormulaire_TP1DTP_128Informations_financieres))) 
                            as TP1DDeclarationFormulaire_TP1DTP_128Informations_financieres;

            return tp128;
        }

        public static Boolean HasTP1086_23_12(int idx)
        {
            // The row whose Seq equals idx is used; with no rows at all the method returns false.
            TaxQCDataRep qcDataRep = TaxApplication.CurrentEngineManager.ProvincialDb as TaxQCDataRep;
            TP1086_23_12Row tp1086_23_12row = null;
            foreach (DataRow r in qcDataRep.TP1086_23_12.Rows)
            {
                tp1086_23_12row = r as TP1086_23_12Row;
                if (tp1086_23_12row.Seq == idx)
                    break;
            }
            if (tp1086_23_12row == null)
                return false;
            // A total within 0.0001 of zero is treated as having no TP-1086.23.12 content.
            if (tp1086_23_12row.Amt_T > -0.0001 && tp1086_23_12row.Amt_T < 0.0001)
                return false;
            else
                return true;
        }

        public static Boolean HasTP1086_23_12A(int idx)
        {
            // Same test as HasTP1086_23_12, but on the sum of the A row's amounts 3 to 7.
            TaxQCDataRep qcDataRep = TaxApplication.CurrentEngineManager.ProvincialDb as TaxQCDataRep;
            TP1086_23_12ARow TP1086_23_12Arow = null;
            foreach (DataRow r in qcDataRep.TP1086_23_12A.Rows)
            {
                TP1086_23_12Arow = r as TP1086_23_12ARow;
                if (TP1086_23_12Arow.Seq == idx)
                    break;
            }
            double val = 0;
            if (TP1086_23_12Arow != null)
                val = TP1086_23_12Arow.Amt_3 + TP1086_23_12Arow.Amt_4 + TP1086_23_12Arow.Amt_5 +
                        TP1086_23_12Arow.Amt_6 + TP1086_23_12Arow.Amt_7;
            if (val > -0.0001 && val < 0.0001)
                return false;
            else
                return true;
        }

        public static void ClearKeyingSummaryData()
        {
            // Resets every KEY128 row: Seq and L11 go to 0, then every double column to 0.0, every
            // Int32 column to 0 and any other column to an empty string.
            TaxEngineManager engMgr = TaxApplication.CurrentEngineManager;
            TaxQCDataRep qcDataRep = engMgr.ProvincialDb as TaxQCDataRep;
            int numberOfRow = qcDataRep.KEY128.Rows.Count;
            for (int i = 0; i < numberOfRow; i++)
            {
                KEY128Row s = qcDataRep.KEY128.Rows[i] as KEY128Row;
                s.Seq = 0;
                s.L11 = 0;
                foreach (DataColumn col in qcDataRep.KEY128.Columns)
                {
                    if (col.DataType == typeof(double))
                    {
                        engMgr.SetData(qcDataRep.KEY128, col.ColumnName, i, 0.0);
                    }
                    else if (col.DataType == typeof(Int32))
                    {
                        engMgr.SetData(qcDataRep.KEY128, col.ColumnName, i, 0);
                    }
                    else
                    {
                        engMgr.SetData(qcDataRep.KEY128, col.ColumnName, i, "");
                    }
                }
            }
        }

        public void SetKeyingSummaryData(int idx)
        {
            // KEY128 row idx gets Seq = idx and L11 = this copy's SIN; every other column except
            // SIN is copied from the TP-128 column with the same name.
            engMgr.SetData(_qcDataRep.KEY128, "Seq", idx, idx);
            engMgr.SetData(_qcDataRep.KEY128, "L11", idx, tprow.SIN);
            KEY128Row s = _qcDataRep.KEY128.Rows[idx] as KEY128Row;
            foreach (DataColumn col in _qcDataRep.KEY128.Columns)
            {
                if (!col.ColumnName.Equals("Seq") && !col.ColumnName.Equals("SIN") &&
                    !col.ColumnName.Equals("L11"))
                {
                    // A null TP-128 value is replaced by the column type's default: 0.0 for
                    // double, 0 for Int32 and an empty string otherwise.
                    if (!tprow.IsNull(col.ColumnName))
                        engMgr.SetData(_qcDataRep.KEY128, col.ColumnName, idx, tprow[col.ColumnName]);
                    else
                    {
                        if (col.DataType == typeof(double))
                        {
                            engMgr.SetData(_qcDataRep.KEY128, col.ColumnName, idx, 0.0);
                        }
                        else if (col.DataType == typeof(Int32))
                        {
                            engMgr.SetData(_qcDataRep.KEY128, col.ColumnName, idx, 0);
                        }
                        else
                        {
                            engMgr.SetData(_qcDataRep.KEY128, col.ColumnName, idx, "");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// T776 columns whose edit triggers a recalculation of box 246_1 in ProcessForm.
        /// </summary>
        static string[] _exceptColumns1 = new string[] { "L9281", "L8810", "L9200" };
        /// <summary>
        /// T776 columns whose edit triggers a recalculation of box 346_1.
        /// </summary>
        static string[] _exceptColumns2 = new string[] { "L9281_1", "L8810_1", "L9200_1" };
        /// <summary>
        /// Edited columns that make ProcessForm refresh L110 from T776 L8299.
        /// </summary>
        static string[] _exceptColumns3 = new string[] { "Gross1", "Gross1", "L8230" };
    }
}
