/*
 * Lays out form pages by cloning prototype print elements and title labels from a federal template
 * page and stacking the clones down the page at a running y position. Init loads the template
 * (CNDP4.tfd for display, CNDP0.tfd for print) and keeps references to its named elements.
 * AddForm, AddFormFromDT, AddTslipInfo, AddTslipInfoForDisplay and GenerateAdditionalPrintInfo
 * then bind the clones to engine tables and columns, shift them to _nextY and append them to the
 * current page. CheckCreateNewPage starts a new page once the position reaches 1500, and the
 * FormList getter appends the T1RC2.tfd components to the last page on its first read. Line
 * definitions for print tables come from the embedded PrintForms.xml, read once into a static
 * DataSet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;

namespace ZenleRex.Forms
{
    public class ZenleRexDynamicFormMgr
    {
        /// <summary>
        /// Current page that every Add method appends to; null until the first Add call creates it,
        /// and replaced by CheckCreateNewPage when a page fills up.
        /// </summary>
        private TaxComponentCollection _primtiveList;
        /// <summary>
        /// Pages in creation order, each a TaxComponentCollection; exposed through FormList.
        /// </summary>
        private System.Collections.ArrayList _formList;
        private TaxEngineManager _taxEngine;
        /// <summary>
        /// Y at which the next line is placed on the current page; -1 means nothing has been placed
        /// yet, a new page resets it to 50 and the display path resets it to 0.
        /// </summary>
        private int _nextY;

        /// <summary>
        /// Template page loaded in Init; the fields below point into it and serve as prototypes
        /// that are cloned, not added directly (AddDisplaySubTitle and the fixed band excepted).
        /// </summary>
        private TaxComponentCollection _tempCompList;
        /// <summary>
        /// Line templates AddFormFromDT picks by row type (plain, dollars/cents, integer) and by
        /// whether the line number has more than three characters.
        /// </summary>
        private TaxFormCRAPrintElm _three;
        private TaxFormCRAPrintElm _four;
        private TaxFormCRAPrintElm _threeDot;
        private TaxFormCRAPrintElm _fourDot;
        private TaxFormCRAPrintElm _date;
        private TaxFormCRAPrintElm _threeInt;
        private TaxFormCRAPrintElm _fourInt;
        /// <summary>
        /// TITLE1 and TITLE2 labels of the template in English and French; AddTitle and AddSubTitle
        /// clone one of each language per heading.
        /// </summary>
        private TaxFormLabel _title1;
        private TaxFormLabel _title2;
        private TaxFormLabel _title1_fr;
        private TaxFormLabel _title2_fr;
        /// <summary>
        /// Slip line templates picked by the slip entry's type code in AddTslipInfo and
        /// AddTslipInfoForDisplay.
        /// </summary>
        private TaxFormCRAPrintElm _tslip;
        private TaxFormCRAPrintElm _tslip_i;
        private TaxFormCRAPrintElm _tslip_b;
        private TaxFormCRAPrintElm _tslip_ck;
        private TaxFormCRAPrintElm _tslip_bnt;
        private TaxFormCRAPrintElm _tslip_txt;
        private TaxFormCRAPrintElm _tslip_dd;
        /// <summary>
        /// Template for one detail row of the additional-information section, cloned per row in
        /// AddDetailTable.
        /// </summary>
        private TaxFormCRAPrintElm _info;
        /// <summary>
        /// Components of the template's top band, which AddTslipInfoForDisplay copies onto the page
        /// before the slip lines.
        /// </summary>
        private TaxComponentCollection _fixedList;
        /// <summary>
        /// Used to build the manifest resource name of PrintForms.xml.
        /// </summary>
        protected static string assemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;

        /// <summary>
        /// Set once the T1RC2.tfd components have been appended to the last page, so repeated reads
        /// of FormList do not add them again.
        /// </summary>
        private bool _t1ks_prv_set;

        /// <summary>
        /// Static, so every instance shares the one DataSet read from the resource.
        /// </summary>
        private static DataSet _printFormsDS = null;
        /// <summary>
        /// The first access reads the resource; every later access returns the same cached DataSet.
        /// </summary>
        private static DataSet PrintDS
        {
            get
            {
                if (null != _printFormsDS)
                    return _printFormsDS;

                // The resource name is the assembly name followed by ".PrintForms.xml".
                System.IO.Stream s = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(assemblyName + ".PrintForms.xml");
                _printFormsDS = new DataSet();
                _printFormsDS.ReadXml(s);

                return _printFormsDS;
            }
        }


        // ****************************************
        // Get table with Rows for printing forms
        // ****************************************
        private static DataTable GetFormTable(string tabName)
        {
            try
            {
                // The table is copied so that the Tab/Col blanking below changes only this copy
                // and the cached DataSet stays intact for later calls; an unknown table name
                // returns null.
                DataTable dt = null;

                DataTable dtRef = PrintDS.Tables[tabName];
                if (null != dtRef)
                    dt = dtRef.Copy();

                if (null == dt)
                    return null;

                // When an engine flag equals 1, the matching line's Tab and Col are blanked;
                // AddFormFromDT then never skips that row for a zero value and prints its line
                // number with an empty binding. For example, FS6.L387 == 1 turns row Field '387'
                // of Schedule6 into a number-only line.
                if (tabName.Equals("Schedule6"))
                {
                    if (1 == TaxApplication.CurrentEngineManager.GetValue("FS6", "L387"))
                    {
                        DataRow[] drs = dt.Select("Field='387'");
                        foreach (DataRow dr in drs)
                        {
                            dr["Tab"] = "";
                            dr["Col"] = "";
                        }
                    }
                }
                else if (tabName.Equals("Schedule2"))
                {
                    if (1 == TaxApplication.CurrentEngineManager.GetValue("UserSchedule2", "Line8"))
                    {
                        DataRow[] drs = dt.Select("Field='351'");
                        foreach (DataRow dr in drs)
                        {
                            dr["Tab"] = "";
                            dr["Col"] = "";
                        }
                    }
                }
                else if (tabName.Equals("T691"))
                {
                    // T691 checks four flags independently: L4, L7, L11 and L16 blank fields 6782,
                    // 6783, 6784 and 6786 respectively, so any combination of them can be blanked.
                    if (1 == TaxApplication.CurrentEngineManager.GetValue("T691", "L4"))
                    {
                        DataRow[] drs = dt.Select("Field='6782'");
                        foreach (DataRow dr in drs)
                        {
                            dr["Tab"] = "";
                            dr["Col"] = "";
                        }
                    }

                    if (1 == TaxApplication.CurrentEngineManager.GetValue("T691", "L7"))
                    {
                        DataRow[] drs = dt.Select("Field='6783'");
                        foreach (DataRow dr in drs)
                        {
                            dr["Tab"] = "";
                            dr["Col"] = "";
                        }
                    }

                    if (1 == TaxApplication.CurrentEngineManager.GetValue("T691", "L11"))
                    {
                        DataRow[] drs = dt.Select("Field='6784'");
                        foreach (DataRow dr in drs)
                        {
                            dr["Tab"] = "";
                            dr["Col"] = "";
                        }
                    }

                    if (1 == TaxApplication.CurrentEngineManager.GetValue("T691", "L16"))
                    {
                        DataRow[] drs = dt.Select("Field='6786'");
                        foreach (DataRow dr in drs)
                        {
                            dr["Tab"] = "";
                            dr["Col"] = "";
                        }
                    }

                }

                return dt;
            }
            catch (System.Exception)
            {
                // Rethrows the same exception with its original stack trace, so callers see
                // exactly what they would see without the try.
                throw;
            }
        }

        /// <summary>
        /// fordisplay picks the display template and lets the template's top band labels into
        /// _fixedList.
        /// </summary>
        public ZenleRexDynamicFormMgr(TaxEngineManager eng, bool fordisplay)
        {
            Init(eng, fordisplay);
        }

        /// <summary>
        /// Print mode, equivalent to passing false.
        /// </summary>
        public ZenleRexDynamicFormMgr(TaxEngineManager eng)
        {
            Init(eng,false);
        }

        /// <summary>
        /// Loads a federal template page; a missing page is reported, as a form page reports it,
        /// and the list stays empty.
        /// </summary>
        private void LoadTemplate(TaxComponentCollection list, string name)
        {
            string fileName = ApplicationStorage.InstallDir + "Support\\Forms\\Federal\\" + name;
            try
            {
                list.Initialize(fileName, _taxEngine, 0);
            }
            catch (Exception)
            {
                // The error goes through the engine instead of being thrown, so construction goes
                // on and any prototype field whose element was not found stays null.
                _taxEngine.ReportError1(TaxEngineSeverity.Error, MSGID.CannotFindPage, fileName);
            }
        }

        private void Init(TaxEngineManager eng, bool fordisplay)
        {
            _taxEngine = eng;
            _primtiveList = null;
            // -1 tells AddForm and AddDetailTable to take the first placed element's own top as
            // the starting y.
            _nextY = -1;
            _formList = new System.Collections.ArrayList();
            _t1ks_prv_set = false;
            // The template is parsed into this list; the loop below only picks references out of
            // it.
            _tempCompList = new TaxComponentWinCollection();
            if (fordisplay)
            {
                // display form, add all primitive
                LoadTemplate(_tempCompList, "CNDP4.tfd");
                // Filled below with the template's header band, which is copied onto every display
                // page.
                _fixedList = new TaxComponentWinCollection(); // copy fixed part of the form (page nnn of nnn)
            }
            else
            {
                // print form, extra prinmitive not added
                LoadTemplate(_tempCompList, "CNDP0.tfd");
                _fixedList = new TaxComponentWinCollection(); // copy fixed part of the form (page nnn of nnn)
            }

            // locat all prtinter component
            foreach (TaxFormComponent comp in _tempCompList)
            {
                // Print elements are matched by TableName; an unknown name is ignored and, if two
                // share a name, the later one wins.
                if (comp is TaxFormCRAPrintElm)
                {
                    TaxFormCRAPrintElm printElm = comp as TaxFormCRAPrintElm;
                    switch (printElm.TableName)
                    {
                        case "Three":
                            _three = printElm;
                            break;
                        case "Four":
                            _four = printElm;
                            break;
                        case "ThreeDot":
                            _threeDot = printElm;
                            break;
                        case "FourDot":
                            _fourDot = printElm;
                            break;
                        case "Date":
                            _date = printElm;
                            break;
                        case "ThreeInt":
                            _threeInt = printElm;
                            break;
                        case "FourInt":
                            _fourInt = printElm;
                            break;
                        // tslip
                        case "TSLIP":
                            _tslip = printElm;
                            break;
                        case "TSLIP_I":
                            _tslip_i = printElm;
                            break;
                        case "TSLIP_B":
                            _tslip_b = printElm;
                            break;
                        case "TSLIP_CK":
                            _tslip_ck = printElm;
                            break;
                        case "TSLIP_BNT":
                            _tslip_bnt = printElm;
                            break;
                        case "TSLIP_TXT":
                            _tslip_txt = printElm;
                            break;
                        case "TSLIP_DD":
                            _tslip_dd = printElm;
                            break;
                        // Adtitional information
                        case "INFO":
                            _info = printElm;
                            break;
                        default:
                            break;
                    }
                }
                else if (comp is TaxFormLabel)
                {
                    TaxFormLabel tempLabel = comp as TaxFormLabel;
                    // Any language other than English is treated as French. Labels named TITLE1 or
                    // TITLE2 become title prototypes; in display mode other labels above y 124
                    // join the fixed band.
                    if (tempLabel.FormLanguage == TaxFormLanguage.English)
                    {
                        if (tempLabel.Label.Equals("TITLE1"))
                            _title1 = tempLabel;
                        else if (tempLabel.Label.Equals("TITLE2"))
                            _title2 = tempLabel;
                        else if(fordisplay && tempLabel.Y < 124)
                            _fixedList.Add(comp);
                    }
                    else
                    {
                        if (tempLabel.Label.Equals("TITLE1"))
                            _title1_fr = tempLabel;
                        else if (tempLabel.Label.Equals("TITLE2"))
                            _title2_fr = tempLabel;
                        else if (fordisplay && tempLabel.Y < 124)
                            _fixedList.Add(comp);
                    }
                }
                else if (comp.Within(new STPoint(0, 0), new STPoint(1300, 130)))
                    _fixedList.Add(comp);
            }
        }

        /// <summary>
        /// Columns listed here are placed by AddForm even when their engine value is zero.
        /// </summary>
        private bool ExpCol(string columnName)
        {
            string[] expCol = new string[] { "Line150",
                "Line236",
                "Line260" };
            foreach(string tempExp in expCol)
            {
                if(tempExp.Equals(columnName))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Loads a form file, orders its CRA print elements top to bottom, then places bound
        /// elements with a nonzero value (or an ExpCol column) at _nextY, 25 apart.
        /// </summary>
        public void AddForm(string fileName)
        {
            TaxComponentCollection tempCompList = new TaxComponentWinCollection();
            tempCompList.Initialize(fileName, _taxEngine, 0);
            TaxComponentCollection newCompList = new TaxComponentWinCollection(tempCompList.IsFed, tempCompList.WorldWidth, tempCompList.WorldHeight);
            STPoint from = new STPoint(), to = new STPoint();
            // Gap before the form: normally 25, but 75 once _nextY + 25 reaches 1425. With _nextY
            // 1410 the test is 1485, no new page, and _nextY becomes 1435; with _nextY 1430 it is
            // 1505, so a new page starts at 50.
            int min_allowe = 25;
            if (_nextY + min_allowe >= 1425)
                min_allowe = 75;
            // With _nextY at -1 no gap is added, since the first element will set the position
            // itself.
            if (_nextY != -1 && !CheckCreateNewPage(_nextY + min_allowe))
                _nextY += 25;

            // First move CRAPrintElm
            while (true)
            {
                bool found = false; 
                int pos_y = 10000; 
                from = new STPoint(); to = new STPoint();
                TaxFormCRAPrintElm find = null;
                foreach (TaxFormComponent comp in tempCompList)
                {
                    if (comp is TaxFormCRAPrintElm)
                    {
                        TaxFormCRAPrintElm printElm = comp as TaxFormCRAPrintElm;
                        found = true;
                        printElm.Bbox(ref from, ref to);
                        if (pos_y > from.Y)
                        {
                            pos_y = from.Y;
                            find = printElm;
                        }
                    }
                }
                if (!found)
                    break;

                // Add to new list
                TaxFormCRAPrintElm clone = find.Clone() as TaxFormCRAPrintElm;
                foreach (TaxFormComponent c in clone.CompList)
                    newCompList.Add(c);
                newCompList.Add(clone);

                // Remove from old list
                foreach (TaxFormComponent c in find.CompList)
                    tempCompList.Remove(c);

                tempCompList.Remove(find);
            }

            // The first page takes its size and IsFed flag from the first form loaded.
            if (null == _primtiveList)
            {
                _primtiveList = new TaxComponentWinCollection(tempCompList.IsFed, tempCompList.WorldWidth, tempCompList.WorldHeight);
                _formList.Add(_primtiveList);
            }

            from = new STPoint(); to = new STPoint();
            foreach (TaxFormComponent comp in newCompList)
            {
                if (comp is TaxFormCRAPrintElm)
                {
                    TaxFormCRAPrintElm printElm = comp as TaxFormCRAPrintElm;
                    // Elements with no table or column are added as they are, without shifting,
                    // and the next line goes 70 below their top.
                    if (string.IsNullOrEmpty(printElm.TableName) || string.IsNullOrEmpty(printElm.ColumName))
                    {
                        foreach (TaxFormComponent c in printElm.CompList)
                            _primtiveList.Add(c);
                        _primtiveList.Add(printElm);
                        printElm.Bbox(ref from, ref to);
                        _nextY = from.Y + 70;
                    }
                    else if (Zero(_taxEngine.GetValue(printElm.TableName, printElm.ColumName)) && !ExpCol(printElm.ColumName))
                        continue;
                    else
                    {
                        printElm.Bbox(ref from, ref to);
                        // On an empty manager the first bound element keeps its template position,
                        // because _nextY takes its top.
                        if (_nextY == -1)
                            _nextY = from.Y;

                        TaxFormCRAPrintElm clone = printElm.Clone() as TaxFormCRAPrintElm;
                        foreach (TaxFormComponent c in clone.CompList)
                        {
                            // Moves each child so the element's top lands on _nextY; with a top of
                            // 300 and _nextY 120 every child moves up by 180. Only the children
                            // are moved; the clone itself is added unmoved.
                            if (from.Y > _nextY)
                                c.MinusY(from.Y - _nextY);
                            else
                                c.PlusY(_nextY - from.Y);
                            _primtiveList.Add(c);
                            if (c is TaxFormInputLine)
                                (c as TaxFormInputLine).T1KSNoCentSep = true;
                        }
                        // Each line takes 25 whatever the element's height, and a new page starts
                        // once the position reaches 1500.
                        _nextY = _nextY + 25;
                        _primtiveList.Add(clone);
                        CheckCreateNewPage(_nextY);
                    }
                }
            }
        }

        /// <summary>
        /// Precondition: _primtiveList is not null, since the new page copies its IsFed flag and
        /// size. Returns true when a page was started, which callers use to decide whether to add
        /// their own gap.
        /// </summary>
        private bool CheckCreateNewPage(int nextPos)
        {
            if (nextPos >= 1500)
            {
                //advance to next page
                _primtiveList = new TaxComponentWinCollection(_primtiveList.IsFed, _primtiveList.WorldWidth, _primtiveList.WorldHeight);
                _formList.Add(_primtiveList);
                _nextY = 50;
                return true;
            }
            return false;
        }

        // Create emty table, this is used for adding a page or some line
        // to print through col by col setting
        public System.Data.DataTable EmptyTable(string tabName)
        {
            // Every empty table takes Schedule2's columns; DataTable.Clone copies structure only,
            // so the Schedule2 row edits in GetFormTable do not carry over.
            DataTable tab = GetFormTable("Schedule2").Clone();
            tab.TableName = tabName;
            tab.Rows.Clear();
            return tab;
        }

        // Add a row into the specified table
        public void AddRow(DataTable newTab, string field, string tabName, string colName, string type)
        {
            // The flags are stored as the strings "true"/"false", which is what AddFormFromDT
            // compares against.
            DataRow newRow = newTab.NewRow();
            newRow["Field"] = field;
            newRow["Tab"] = tabName;
            newRow["Col"] = colName;
            newRow["DolCent"] = newRow["IsInt"] = newRow["IsChk"] = "false";
            // "$/c" marks dollars and cents, "N" an integer, "B" a checkbox; any other type leaves
            // all three "false", so the row prints with the plain Three/Four template.
            switch (type)
            {
                case "$/c":
                    newRow["DolCent"] = "true";
                    break;
                case "N":
                    newRow["IsInt"] = "true";
                    break;
                case "B":
                    newRow["IsChk"] = "true";
                    break;
            }
            newTab.Rows.Add(newRow);
        }

        public void AddFormFromDS(string frmTab, string title1, string title2)
        {
            // The table comes from GetFormTable, so flag-driven blanking for Schedule2, Schedule6
            // and T691 applies here.
            AddFormFromDT(GetFormTable(frmTab), title1, title2);
        }

        // Lays the rows of a print table out as lines: Field is the line number, Tab and Col the
        // engine value. The template follows the row's type and the length of its line number.
        public void AddFormFromDT(DataTable dt, string title1, string title2)
        {
            STPoint from = new STPoint(), to = new STPoint();

            // A page created here uses a fixed 1275 x 1650 size.
            if (null == _primtiveList)
            {
                _primtiveList = new TaxComponentWinCollection(true, 1275, 1650);
                _formList.Add(_primtiveList);
            }

            // The same text is given to the English and the French title.
            if (title1.Length != 0)
                AddTitle(title1, title1);

            // AddSubTitle does nothing for a null or empty title2.
            AddSubTitle(title2);

            foreach (DataRow row in dt.Rows)
            {
                string field = row["Field"].ToString();
                string tab = row["Tab"].ToString();
                // SubsCol may swap the column name before both the zero test and the binding
                // below.
                string col = SubsCol(tab, row["Col"].ToString());
                // These compare the cell object with the string "true", so the columns must hold
                // strings.
                bool isChk = row["IsChk"].Equals("true"), isInt = row["IsInt"].Equals("true");

                // Lines without a value are left out; a row without Tab or Col prints its number only.
                if (tab.Length != 0 && col.Length != 0 &&
                    (isChk ? !_taxEngine.IsChecked(tab, col) : isInt ? _taxEngine.GetInt(tab, col) == 0 : Zero(_taxEngine.GetValue(tab, col))))
                    continue;

                // A line number longer than three characters selects the Four templates: "4567"
                // uses _fourDot for a dollars/cents row, "387" uses _threeDot.
                bool four = field.Length > 3;
                TaxFormCRAPrintElm printElm;
                // Checkbox rows use the Date template whatever the line number's length.
                if (isChk)
                    printElm = _date;
                else if (isInt)
                    printElm = four ? _fourInt : _threeInt;
                else if (row["DolCent"].Equals("true"))
                    printElm = four ? _fourDot : _threeDot;
                else
                    printElm = four ? _four : _three;
                TaxFormCRAPrintElm clone = printElm.Clone() as TaxFormCRAPrintElm;

                foreach (TaxFormComponent c in clone.CompList)
                {
                    // Every form component in the clone is bound to the row's table and column,
                    // possibly empty for a number-only line.
                    if (c is TaxFormWinFormComponent)
                    {
                        (c as TaxFormWinFormComponent).TableName = tab;
                        (c as TaxFormWinFormComponent).ColumnName = col;
                    }
                    else if (c is TaxFormLabel && (c as TaxFormLabel).Label.StartsWith("[XX"))
                        (c as TaxFormLabel).Label = field;
                }
                // The clone's box gives its current top, from which each child is shifted to
                // _nextY as in AddForm.
                clone.Bbox(ref from, ref to);

                foreach (TaxFormComponent c in clone.CompList)
                {
                    if (from.Y > _nextY)
                        c.MinusY(from.Y - _nextY);
                    else
                        c.PlusY(_nextY - from.Y);
                    _primtiveList.Add(c);
                }
                _primtiveList.Add(clone);
                // One line takes 25; CheckCreateNewPage moves to a new page at 1500.
                _nextY = _nextY + 25;
                CheckCreateNewPage(_nextY);
            }
        }

        /// <summary>
        /// Only UserSchedule3 is affected: listed columns get a "P" suffix, e.g. Line106 becomes
        /// Line106P; other tables and columns pass through unchanged.
        /// </summary>
        private string SubsCol(string tab, string colName)
        {
            if (!tab.Equals("UserSchedule3"))
                return colName;

            string[] rows = { "Line106", "Line107", "Line109", "Line110", "Line123", "Line124", "Line131",
                "Line132", "Line136", "Line138", "Line151", "Line153", "Line154", "Line155" };

            foreach (string r in rows)
            {
                if (r.Equals(colName))
                    return colName + "P";
            }
            return colName;
        }


        /// <summary>
        /// Counts rows whose Amount is present and not within Zero's tolerance; a table the engine
        /// cannot find counts 0. The cast requires Amount to hold a double.
        /// </summary>
        private int RowCount(string tableName)
        {
            int num = 0;
            DataTable tab = _taxEngine.FindTable(tableName);
            if (null == tab)
                return num;
            
            foreach (DataRow row in tab.Rows)
            {
                if (!row.IsNull("Amount") && !Zero((Double)row["Amount"]))
                    num++;
            }
            return num;
        }

        /// <summary>
        /// The table is not checked for null here; GenerateAdditionalPrintInfo calls this only
        /// after RowCount found at least one row, which means the table exists.
        /// </summary>
        private void AddDetailTable(string tbName)
        {
            STPoint from = new STPoint(), to = new STPoint();
            // Only the MedDetails table gets the row date appended to its description.
            bool isMedDetail = tbName.Equals("MedDetails");
            foreach (DataRow row in _taxEngine.FindTable(tbName).Rows)
            {
                // Rows with no Amount or a zero Amount get no line, matching what RowCount
                // counted.
                if (!row.IsNull("Amount") && !Zero((Double)row["Amount"]))
                {
                    // One clone of the INFO template per counted row.
                    TaxFormCRAPrintElm cloneTslip = (_info.Clone() as TaxFormCRAPrintElm);
                    foreach (TaxFormComponent c in cloneTslip.CompList)
                    {
                        if (c is TaxFormInputLine)
                        {
                            (c as TaxFormInputLine).TableName = tbName;
                            (c as TaxFormInputLine).ColumnName = "Amount";
                            (c as TaxFormInputLine).Row = (Int32)row["Seq"];
                        }
                        else if (c is TaxFormLabel)
                        {
                            TaxFormLabel label = c as TaxFormLabel;
                            if (label.Label.StartsWith("DESC"))
                            {
                                // A missing Desc gives an empty label; for MedDetails a present Dt
                                // turns it into "Desc (Dt)".
                                label.Label = !row.IsNull("Desc") ? row["Desc"].ToString() : "";
                                if (isMedDetail && !row.IsNull("Dt"))
                                    label.Label += " (" + row["Dt"].ToString() + ")";
                            }
                        }
                    }
                    cloneTslip.Bbox(ref from, ref to);
                    // As in AddForm, an empty manager keeps the first row at its template
                    // position.
                    if (_nextY == -1)
                        _nextY = from.Y;

                    foreach (TaxFormComponent c in cloneTslip.CompList)
                    {
                        if (from.Y > _nextY)
                            c.MinusY(from.Y - _nextY);
                        else
                            c.PlusY(_nextY - from.Y);
                        _primtiveList.Add(c);
                    }
                    _primtiveList.Add(cloneTslip);
                    // Advances 25 per row and starts a new page at 1500.
                    _nextY = _nextY + 25;
                    CheckCreateNewPage(_nextY);
                }
            }
        }

        private void AddTitle(string tslipName_en, string tslipName_fr)
        {
            STPoint from = new STPoint(), to = new STPoint();

            // Try add new page if 50 pix left
            // otherwise add 25 pixel blank
            if (!CheckCreateNewPage(_nextY + 25 + 50))
                _nextY += 25;

            // Both language titles are placed at the same y.
            TaxFormLabel title1 = _title1.Clone() as TaxFormLabel;
            title1.Label = tslipName_en;
            title1.Bbox(ref from, ref to);
            if (from.Y > _nextY)
                title1.MinusY(from.Y - _nextY);
            else
                title1.PlusY(_nextY - from.Y);
            _primtiveList.Add(title1);

            TaxFormLabel title1_fr = _title1_fr.Clone() as TaxFormLabel;
            title1_fr.Label = tslipName_fr;
            title1_fr.Bbox(ref from, ref to);
            if (from.Y > _nextY)
                title1_fr.MinusY(from.Y - _nextY);
            else
                title1_fr.PlusY(_nextY - from.Y);
            _primtiveList.Add(title1_fr);

            // Only 25 is advanced after the pair of titles.
            _nextY = _nextY + 25;
        }

        private void AddSubTitle(string title2)
        {
            // A null or empty subtitle adds nothing and leaves _nextY unchanged.
            if (!string.IsNullOrEmpty(title2))
            {
                STPoint from = new STPoint(), to = new STPoint();

                // Try add new page if 50 pix left
                if (!CheckCreateNewPage(_nextY + 50))
                    _nextY += 25;

                TaxFormLabel subsub = _title2.Clone() as TaxFormLabel;
                subsub.Label = title2;
                subsub.Bbox(ref from, ref to);
                if (from.Y > _nextY)
                    subsub.MinusY(from.Y - _nextY);
                else
                    subsub.PlusY(_nextY - from.Y);
                _primtiveList.Add(subsub);

                TaxFormLabel subsub_fr = _title2_fr.Clone() as TaxFormLabel;
                // The same text goes into the English and the French subtitle.
                subsub_fr.Label = title2;
                subsub_fr.Bbox(ref from, ref to);
                if (from.Y > _nextY)
                    subsub_fr.MinusY(from.Y - _nextY);
                else
                    subsub_fr.PlusY(_nextY - from.Y);
                _primtiveList.Add(subsub_fr);

                _nextY = _nextY + 25;
            }
        }

        
        /// <summary>
        /// Unlike AddSubTitle, the template labels themselves are relabelled and added, not clones,
        /// and they keep their template position; _nextY is not moved.
        /// </summary>
        private void AddDisplaySubTitle(String title2)
        {
            if (!string.IsNullOrEmpty(title2))
            {
                TaxFormLabel ss = _title2;
                ss.Label = title2;
                _primtiveList.Add(ss);

                TaxFormLabel ss_fr = _title2_fr;
                ss_fr.Label = title2;
                _primtiveList.Add(ss_fr);
            }
        }

        /// <summary>
        /// List order sets the order of sections in GenerateAdditionalPrintInfo; the RRSP
        /// descriptions build their years from TAX_YEARST and TAX_YEAR + 1.
        /// </summary>
        private AdditionaInfoCollection InitAdditionalInfo()
        {
            AdditionaInfoCollection col = new AdditionaInfoCollection();
            col.Add(new AdditionalInfo("L130Details", "Details of the other income (line 130)", "Les détails des autres revenus (ligne 130)", ""));
            col.Add(new AdditionalInfo("L232Details", "Details of the other deductions (line 232)", "Les détails des autres déductions (ligne 232)", ""));
            col.Add(new AdditionalInfo("MedDetails", "Medical Expenses", "Frais médicaux", "MED"));
            col.Add(new AdditionalInfo("L476Details", "Tax paid by instalments", "Impôt payé par acomptes provisionnels", ""));
            col.Add(new AdditionalInfo("RRSP1Details", "RRSP contributions made between March 2 and December 31st," + TaxEngineManager.TAX_YEARST,
                                    "Cotisations REER versées du 2 mars au 31 décembre " + TaxEngineManager.TAX_YEARST, ""));
            col.Add(new AdditionalInfo("RRSP2Details", "RRSP contributions made between January 1st and February 28," + Convert.ToString(TaxEngineManager.TAX_YEAR + 1),
                                    "Cotisations REER versées du 1er janvier au 29 fevrier " + Convert.ToString(TaxEngineManager.TAX_YEAR + 1), ""));
            col.Add(new AdditionalInfo("S9Details", "Donations made to registered charities and other eligible registered associations",
                                                "Dons faits aux organismes de bienfaisance enregistrés et d'autres associations enregistrées admissibles"
                                                , ""));
            return col;
        }

        // Additional info form generation
        public void GenerateAdditionalPrintInfo()
        {
            // The section title follows TaxApplication.taxFormLanguage, and the same text goes
            // into both language labels.
            bool titleAdded = false;
            String title = TaxApplication.taxFormLanguage == TaxFormLanguage.French ? "Information additionnelle" : "Additional Information";
            // The page is created even when no table has rows, in which case it stays empty.
            if (null == _primtiveList)
            {
                _primtiveList = new TaxComponentWinCollection(true, 1275, 1650);
                _formList.Add(_primtiveList);
            }

            // Tables without a nonzero Amount are skipped, the main title is added once before the
            // first table that has rows, and each table gets its English description as a subtitle
            // before its rows.
            foreach (AdditionalInfo info in InitAdditionalInfo())
            {
                // check if there are rows available
                if (RowCount(info.tableName) == 0)
                    continue;

                if (!titleAdded)
                {
                    AddTitle(title, title);
                }
                titleAdded = true;
                AddSubTitle(info.desc);
                AddDetailTable(info.tableName);
            }
        }

        // tslip print generation
        public void AddTslipInfo(string tslipName_en, string tslipName_fr, string tslipId, TslipInfoCollection col)
        {
            STPoint from = new STPoint(), to = new STPoint();

            if (tslipName_en.Length != 0)
                AddTitle(tslipName_en, tslipName_fr);

            AddSubTitle(tslipId);

            foreach (TslipInfo info in col)
            {
                TaxFormCRAPrintElm cloneTslip = null;
                // "$" and "%" share the plain slip template; "b", "i" and "T" have their own. Any
                // other type is skipped and the loop moves on.
                switch (info.type)
                {
                    case "$":
                        cloneTslip = _tslip.Clone() as TaxFormCRAPrintElm;
                        break;
                    case "%":
                        cloneTslip = _tslip.Clone() as TaxFormCRAPrintElm;
                        break;
                    case "b":
                        cloneTslip = _tslip_b.Clone() as TaxFormCRAPrintElm;
                        break;
                    case "i":
                        cloneTslip = _tslip_i.Clone() as TaxFormCRAPrintElm;
                        break;
                    case "T":
                        cloneTslip = _tslip_txt.Clone() as TaxFormCRAPrintElm;
                        break;
                }

                if (null == cloneTslip)
                    continue;

                foreach (TaxFormComponent c in cloneTslip.CompList)
                {
                    // The clone is bound to the entry's table, column and row.
                    if (c is TaxFormWinFormComponent)
                    {
                        (c as TaxFormWinFormComponent).TableName = info.tabName; 
                        (c as TaxFormWinFormComponent).ColumnName = info.colName; 
                        (c as TaxFormWinFormComponent).Row = info.rowId;
                    }
                    else if (c is TaxFormLabel)
                    {
                        TaxFormLabel label = c as TaxFormLabel;
                        // "DESC" placeholders take the description in the label's own language,
                        // and "[XX]" placeholders take the box number.
                        if (label.Label.StartsWith("DESC"))
                        {
                            label.Label = label.FormLanguage == TaxFormLanguage.English ? info.desc_en : info.desc_fr;
                        }
                        else if (label.Label.StartsWith("[XX]"))
                        {
                            label.Label = info.box;
                        }
                    }
                }
                cloneTslip.Bbox(ref from, ref to);

                foreach (TaxFormComponent c in cloneTslip.CompList)
                {
                    if (from.Y > _nextY)
                        c.MinusY(from.Y - _nextY);
                    else
                        c.PlusY(_nextY - from.Y);
                    _primtiveList.Add(c);
                }
                _primtiveList.Add(cloneTslip);
                _nextY = _nextY + 25;
                CheckCreateNewPage(_nextY);
            }
        }

        /// <summary>
        /// Display version: restarts at y 0 on the current page, copies in the fixed header band
        /// and places each entry 30 apart without page breaks.
        /// </summary>
        public void AddTslipInfoForDisplay(string tslipName_en, string tslipName_fr, string tslipId, TslipInfoCollection col)
        {
            STPoint from = new STPoint(), to = new STPoint();
            // Without its template (reported missing when loaded) the slip adds no page.
            if (_title1 == null)
                return;

            // The layout restarts at the top of whichever page is current; this method never
            // starts a new page.
            _nextY = 0;
            if (null == _primtiveList)
            {
                _primtiveList = new TaxComponentWinCollection(true, 1275, 1650);
                _formList.Add(_primtiveList);
            }

            // The fixed band's components are the template's own objects, not clones.
            foreach (TaxFormComponent c in _fixedList)
                _primtiveList.Add(c);

            if (tslipName_en.Length != 0)
                AddTitle(tslipName_en, tslipName_fr);

            AddDisplaySubTitle(tslipId);
            // 55 below the titles leaves room before the first slip line.
            _nextY = _nextY + 55;

            foreach (TslipInfo info in col)
            {
                TaxFormCRAPrintElm cloneTslip = null;
                // Display types map onto more templates than the print version: "%", "d" and "i"
                // share _tslip_i, "DD" has its own, and the five value-list types share the button
                // template.
                switch (info.type)
                {
                    case "$":
                        cloneTslip = _tslip.Clone() as TaxFormCRAPrintElm;
                        break;
                    case "%": 
                    case "d": 
                    case "i":
                        cloneTslip = _tslip_i.Clone() as TaxFormCRAPrintElm;
                        break;
                    case "T":
                        cloneTslip = _tslip_txt.Clone() as TaxFormCRAPrintElm;
                        break;
                    case "DD":
                        cloneTslip = _tslip_dd.Clone() as TaxFormCRAPrintElm;
                        break;
                    case "B$":
                    case "PV":
                    case "NM":
                    case "b":
                    case "IC":
                        cloneTslip = _tslip_bnt.Clone() as TaxFormCRAPrintElm;
                        break;
                }

                // An unknown type ends the whole method here, so no later entries are placed,
                // unlike AddTslipInfo, which skips just that entry.
                if (null == cloneTslip)
                    return;

                foreach (TaxFormComponent c in cloneTslip.CompList)
                {
                    if (c is TaxFormWinFormComponent)
                    {
                        TaxFormWinFormComponent t = c as TaxFormWinFormComponent;
                        t.TableName = info.tabName;
                        t.ColumnName = info.colName;
                        t.Row = info.rowId;
                        if (c is TaxFormButton)
                        {
                            // Buttons get "BNT:" plus a list name chosen by type; "PV" gives
                            // "BNT:PROV". A non-button type would leave the name empty, but only
                            // the button types reach this template.
                            string bntValueList = "";
                            switch (info.type)
                            {
                                case "B$": bntValueList = "RL1O"; break;
                                case "PV": bntValueList = "PROV"; break;
                                case "NM": bntValueList = "NM"; break;
                                case "b": bntValueList = "YN"; break;
                                case "IC": bntValueList = "NAICS"; break;
                            }
                            t.FunctionName = "BNT:" + bntValueList;
                        }
                    }
                    else if (c is TaxFormLabel)
                    {
                        TaxFormLabel label = c as TaxFormLabel;
                        if (label.Label.StartsWith("DESC"))
                        {
                            label.Label = label.FormLanguage == TaxFormLanguage.English ? info.desc_en : info.desc_fr;
                        }
                        else if (label.Label.StartsWith("[XX]"))
                        {
                            // A leading space is put before the box number in display mode.
                            label.Label = " " + info.box;
                        }
                    }
                }
                cloneTslip.Bbox(ref from, ref to);

                foreach (TaxFormComponent c in cloneTslip.CompList)
                {
                    if (from.Y > _nextY)
                        c.MinusY(from.Y - _nextY);
                    else
                        c.PlusY(_nextY - from.Y);
                    _primtiveList.Add(c);
                }
                _primtiveList.Add(cloneTslip);
                // Lines are 30 apart and no page check follows, so every entry stays on this page.
                _nextY = _nextY + 30;
            }
        }

        protected bool Zero(double val)
        {
            // Treats values strictly within 0.001 of zero as zero: 0.0005 counts as zero, 0.001
            // does not.
            return val < 0.001 && val > -0.001;
        }

        // Get the generated form pages
        public System.Collections.ArrayList FormList
        {
            get
            {
                // On the first read with at least one page, the T1RC2.tfd components are appended
                // to the last page; the flag then stays set, so pages added after that read do not
                // get them. With no pages nothing is appended and the flag stays false.
                if (_formList.Count >= 1 && !_t1ks_prv_set)
                {
                    TaxComponentCollection ts = _formList[_formList.Count - 1] as TaxComponentCollection;
                    TaxComponentWinCollection tempListX = new TaxComponentWinCollection();
                    LoadTemplate(tempListX, "T1RC2.tfd");
                    foreach (TaxFormComponent comp in tempListX)
                        ts.Add(comp);
                    _t1ks_prv_set = true;
                }
                return _formList;
            }
        }
    }
}
