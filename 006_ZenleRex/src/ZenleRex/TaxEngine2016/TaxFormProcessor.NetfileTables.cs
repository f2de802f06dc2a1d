using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using ZenleRex.TaxEngine.CRAXML;

namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// The NETFILE tables (the T1 and provincial fields with their table and column), the
    /// supporting fields, the return lines and the snapshot of the filed lines, and the self-employed
    /// income lines that the statements fill.
    /// </summary>
    public abstract partial class TaxFormProcessor : NetfileEfileHandlerInterface
    {
        #region NETFILE tables

        private static Dictionary<string, DataTable> _netfileTables = new Dictionary<string, DataTable>();

        /// <summary>
        /// The federal NETFILE table: one row per field with Field (code), Table, Col, Type ("$"
        /// dollars, "$/c" dollars and cents, "N" number, "B" box, "S" text), IsMultiple ("true" to
        /// sum all rows) and Support (the supporting field that the field requires, if any).
        /// </summary>
        public DataTable GetFedNetFileTable()
        {
            return NetFileTable("NetFile.xml");
        }

        /// <summary>
        /// The province's NETFILE table (ProvNetfile), in the format of the federal one.
        /// </summary>
        public DataTable GetProvNetFileTable()
        {
            return NetFileTable(ProvNetfile);
        }

        /// <summary>
        /// A NETFILE table read once from the assembly's XML resources; a table that is not
        /// embedded has no fields.
        /// </summary>
        private static DataTable NetFileTable(string name)
        {
            DataTable table;
            if (_netfileTables.TryGetValue(name, out table))
                return table;
            Stream stream = name.Length == 0 ? null :
                Assembly.GetExecutingAssembly().GetManifestResourceStream(assemblyName + ".XML." + name);
            if (stream != null)
            {
                DataSet ds = new DataSet();
                ds.ReadXml(stream);
                table = ds.Tables[0];
            }
            else
            {
                table = new DataTable(name);
                foreach (string col in new[] { "Field", "Table", "Col", "Type", "IsMultiple", "Support", "TabOv" })
                    table.Columns.Add(col);
            }
            _netfileTables[name] = table;
            return table;
        }

        /// <summary>
        /// The amount a NETFILE table row files: false for a row without column, a field whose
        /// supporting field is not filed, or a nil value. Dollar fields are whole dollars unless
        /// they are among the small fields (filed to the cent); a box gives 1 (checked) or 2 (No).
        /// </summary>
        private bool IsFiled(DataRow row, out double amount, out string text)
        {
            string field = row["Field"].ToString(), tab = row["Table"].ToString(), col = row["Col"].ToString();
            amount = 0;
            text = "";
            if (col.Length == 0 || !GenIfSupportField(int.Parse(field)))
                return false;
            bool multiple = row["IsMultiple"].Equals("true");
            switch (row["Type"].ToString())
            {
                case "$":
                case "$/c":
                    amount = Math.Round(multiple ? GetMultiValue(tab, col) : GetValue(tab, col), 2);
                    if (row["Type"].Equals("$/c") || Array.IndexOf(smallFields, field) >= 0)
                        return Nzero(amount);
                    amount = (int)amount;
                    return amount != 0;
                case "N":
                    amount = multiple ? (int)GetMultiValue(tab, col) : GetInt(tab, col);
                    return amount != 0;
                case "B":
                    amount = IsChecked(tab, col) ? 1 : GetString(tab, col).ToUpper().Equals("NO") ? 2 : 0;
                    return amount != 0;
                case "S":
                    text = GetString(tab, col);
                    return text.Length != 0;
            }
            return false;
        }

        /// <summary>
        /// The filed fields of a table as barcode records, code then value, separated by "-"; a
        /// negative amount is marked by "&" and amounts to the cent are written in cents.
        /// </summary>
        private string GenTableBarCodeData(DataTable table)
        {
            string data = "";
            foreach (DataRow row in table.Rows)
            {
                double amount;
                string text;
                if (!IsFiled(row, out amount, out text))
                    continue;
                if (text.Length == 0)
                {
                    bool cents = row["Type"].Equals("$/c") || Array.IndexOf(smallFields, row["Field"].ToString()) >= 0;
                    text = (amount < 0 ? "&" : "") + (cents ? ToDolCents(Math.Abs(amount)) : Convert.ToString((long)Math.Abs(amount)));
                }
                data += (data.Length == 0 ? "" : "-") + row["Field"] + text;
            }
            return data;
        }

        /// <summary>
        /// Adds a return line for each filed field of a table; amounts go into the snapshot.
        /// </summary>
        private void WriteXMLNetfileTable(ArrayList returnLines, DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                double amount;
                string text;
                if (!IsFiled(row, out amount, out text))
                    continue;
                string field = row["Field"].ToString();
                returnLines.Add(text.Length != 0 ? RTLine(field, text) : RTLineTR(field, amount, row["Table"].ToString(), -1));
            }
        }

        #endregion

        #region supporting fields

        /// <summary>
        /// Reads from the NETFILE tables which fields support which: _supportField holds each
        /// supporting field, _fields the fields that require one and _fieldsIndex the position of
        /// that supporting field.
        /// </summary>
        protected void InitFieldsRelations()
        {
            List<short> fields = new List<short>(), index = new List<short>(), supports = new List<short>();
            foreach (DataTable table in new[] { GetFedNetFileTable(), GetProvNetFileTable() })
            {
                if (!table.Columns.Contains("Support"))
                    continue;
                foreach (DataRow row in table.Rows)
                {
                    if (row["Support"].ToString().Length == 0)
                        continue;
                    short support = short.Parse(row["Support"].ToString());
                    if (!supports.Contains(support))
                        supports.Add(support);
                    fields.Add(short.Parse(row["Field"].ToString()));
                    index.Add((short)supports.IndexOf(support));
                }
            }
            _fields = fields.ToArray();
            _fieldsIndex = index.ToArray();
            _supportField = supports.ToArray();
            _supportFieldSet = new bool[_supportField.Length];
        }

        protected void ResetSupportFieldSet()
        {
            _supportFieldSet = new bool[_supportField.Length];
        }

        /// <summary>
        /// Marks the supporting fields of the fields that the table files.
        /// </summary>
        protected void SetSupportFieldForTable(DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                int k = Array.IndexOf(_fields, short.Parse(row["Field"].ToString()));
                double amount;
                string text;
                if (k >= 0 && IsFiled(row, out amount, out text))
                    _supportFieldSet[_fieldsIndex[k]] = true;
            }
        }

        /// <summary>
        /// A supporting field is filed only when a field it supports is; any other field is.
        /// </summary>
        protected bool GenIfSupportField(int field)
        {
            int k = Array.IndexOf(_supportField, (short)field);
            return k < 0 || _supportFieldSet[k];
        }

        #endregion

        #region return lines and snapshot

        /// <summary>
        /// An indicator or count line.
        /// </summary>
        protected GenericReturnLineType RTLineN(string code, int val)
        {
            return new GenericReturnLineType { FieldCode = code, FieldValue = Convert.ToString(val) };
        }

        /// <summary>
        /// An amount line kept in the snapshot under the form tab and its index (-1 for a form
        /// of one copy, otherwise the copy's Seq; the snapshot numbers copies from 1).
        /// </summary>
        protected GenericReturnLineType RTLineTR(string code, double val, string tab, int idx)
        {
            if (_fillingsVals != null)
            {
                long index = idx < 0 ? -1 : idx + 1;
                if (!tab.Equals(_lastTab) || index != _lastIdx)
                {
                    _lastTab = tab;
                    _lastIdx = index;
                    _lastTbId = -1;
                    foreach (TaxDataRep.FilingsTabRow tr in _fillingsTab.Rows)
                    {
                        if (tr.Tname.Equals(tab) && tr.Idx == index)
                            _lastTbId = tr.Seq;
                    }
                    if (_lastTbId == -1)
                    {
                        TaxDataRep.FilingsTabRow tr = _fillingsTab.NewFilingsTabRow();
                        tr.SIN = userInfo.SIN;
                        tr.Seq = _lastTbId = ++_currentTabSeq;
                        tr.Idx = (int)index;
                        tr.Tname = tab;
                        _fillingsTab.Rows.Add(tr);
                    }
                }
                TaxDataRep.FilingsValuesRow vr = _fillingsVals.NewFilingsValuesRow();
                vr.SIN = userInfo.SIN;
                vr.Seq = _currentValSeq++;
                vr.Flid = _sequenceNumber.Fillings + 1;
                vr.Tid = _lastTbId;
                vr.Fn = int.Parse(code);
                vr.Tv = val;
                _fillingsVals.Rows.Add(vr);
            }
            return new GenericReturnLineType { FieldCode = code, FieldValue = FieldAmount(val) };
        }

        protected GenericReturnLineType RTLine(string code, double val, string tab, int idx)
        {
            return RTLineTR(code, val, tab, idx);
        }

        /// <summary>
        /// A line filed in cents (val is the amount times 100); the snapshot keeps the amount.
        /// </summary>
        protected GenericReturnLineType RTLine100(string code, double val, string tab)
        {
            GenericReturnLineType line = RTLineTR(code, val / 100, tab, -1);
            line.FieldValue = Convert.ToString((long)Math.Round(val, MidpointRounding.AwayFromZero));
            return line;
        }

        /// <summary>
        /// Starts the snapshot of the lines about to be filed: they belong to the filing after the
        /// last one saved (SequenceNumb.Fillings).
        /// </summary>
        private void InitSnapShot()
        {
            _fillingsTab = new TaxDataRep.FilingsTabDataTable();
            _fillingsVals = new TaxDataRep.FilingsValuesDataTable();
            _sequenceNumber = (TaxDataRep.SequenceNumbRow)engMgr.DataCache.SequenceNumb.Rows[0];
            _currentTabSeq = 0;
            _currentValSeq = engMgr.DataCache.FilingsValues.Rows.Count;
            _lastTab = "";
            _lastIdx = -1;
            _lastTbId = -1;
        }

        /// <summary>
        /// The form tabs of the last generated filing.
        /// </summary>
        public TaxDataRep.FilingsTabDataTable FilingsTab
        {
            get { return _fillingsTab; }
        }

        /// <summary>
        /// The lines of the last generated filing.
        /// </summary>
        public TaxDataRep.FilingsValuesDataTable FilingsValues
        {
            get { return _fillingsVals; }
        }

        /// <summary>
        /// Keeps the lines of the filing just accepted in the return; they become the previous
        /// filing a refile is compared with. The confirmation and its time are in UserInfo.
        /// </summary>
        public void SaveSnapShot(string confirmation, string fileTime)
        {
            foreach (DataRow row in _fillingsVals.Rows)
                engMgr.DataCache.FilingsValues.ImportRow(row);
            _sequenceNumber.Fillings++;
        }

        public void GenNetFile(string fileName, NetfileProgress progress)
        {
            GenXMLNetFile(fileName, progress);
        }

        public void GenRefile(string fileName, NetfileProgress progress)
        {
            GenXMLRefile(fileName, progress);
        }

        /// <summary>
        /// Puts back the Schedule 3 amounts that ProcessNetfileOnlyLines completed for the filing
        /// from the copies it kept (the P columns).
        /// </summary>
        public void PostProcessNetfile()
        {
            TaxDataRep.UserSchedule3Row user3 = engMgr.DataCache.UserSchedule3.Rows[rowId] as TaxDataRep.UserSchedule3Row;
            if (user3 == null)
                return;
            user3.Line106 = user3.Line106P;
            user3.Line107 = user3.Line107P;
            user3.Line109 = user3.Line109P;
            user3.Line110 = user3.Line110P;
            user3.Line123 = user3.Line123P;
            user3.Line124 = user3.Line124P;
            user3.Line136 = user3.Line136P;
            user3.Line138 = user3.Line138P;
            user3.Line151 = user3.Line151P;
            user3.Line153 = user3.Line153P;
            user3.Line154 = user3.Line154P;
            user3.Line155 = user3.Line155P;
        }

        #endregion

        #region statements and survey

        /// <summary>
        /// Fills the selected financial data of the business, professional, commission and fishing
        /// (T2124), farming (T2042, T1163) and rental (T776) statements from slot i on, and leaves i
        /// at the next free slot.
        /// </summary>
        private void GenXMLProfNetfile(SelectedFinancialDataType[] sfd, NetfileProgress progress, bool isForMRQ, ref int i)
        {
            string[] forms = { "T2124P1", "T2042P1", "T1163P1", "T776P1" };
            int[] copies = { 24, 6, 1, TaxFormT776Processor.T776COUNT };
            for (int f = 0; f < forms.Length; f++)
            {
                for (int row = 0; row < copies[f]; row++)
                {
                    TaxFormProcessor processor = engMgr.GetProcessor(forms[f], row);
                    if (processor == null || !processor.HasSFDRecords)
                        continue;
                    sfd[i] = new SelectedFinancialDataType();
                    processor.GenerateXMLNetfileSFD(sfd[i++], row);
                    if (progress != null)
                        progress.NewStep();
                }
            }
        }

        /// <summary>
        /// Adds the answer to one survey question at index and moves index on.
        /// </summary>
        private void AddSurveyData(string answer, SurveyType[] surveyData, ref int index, string question)
        {
            surveyData[index++] = new SurveyType { SurveyQuestionNumber = question, SurveyAnswerCode = answer };
        }

        /// <summary>
        /// A T5013 slip as a supporting-form barcode in the layout of the business statements
        /// (record type 2, tax-year period): the partnership's filer number (box 3) and the
        /// partner's business income (box 20) as net income, line 9946.
        /// </summary>
        private string GenerateT5013BarCode(int rowIdx)
        {
            TaxDataRep.T5013Row slip = (TaxDataRep.T5013Row)engMgr.DataCache.T5013.Rows[rowIdx];
            string barCode = "2  0000000" + userInfo.SIN + FixStrSize(" ", 66) + TaxEngineManager.TAX_YEARST + "0101" +
                TaxEngineManager.TAX_YEARST + "1231" + FixStrSize(GetString(slip, "Line3"), 9, '0') + "0000" + FixStrSize(" ", 8) +
                "2" + FixStrSize(" ", 214);
            for (int i = 0; i < 3; i++)
                barCode += FixStrSize(" ", 60) + "00000000000000";
            int net = (int)Math.Round(slip.Line20, 2);
            if (net != 0)
                barCode += "9946" + (net < 0 ? "&" : "") + Math.Abs(net);
            return barCode + "-EOD";
        }

        #endregion

        #region self-employed income

        /// <summary>
        /// Sums a column over the T2124 rows of one income type (six slots from first).
        /// </summary>
        private double SumT2124(DataTable table, string col, int first)
        {
            double total = 0;
            foreach (DataRow row in table.Rows)
            {
                int seq = (int)row["Seq"];
                if (seq >= first && seq < first + 6)
                    total += ToDbl(row[col]);
            }
            return total;
        }

        /// <summary>
        /// Puts the gross and net income of all the statements of one kind on the T1 lines; the
        /// N line, which NETFILE reads, is 1 when there is gross income but no net income.
        /// </summary>
        private void SetIncomeLines(double gross, double net, string grossLine, string netLine, string netNLine)
        {
            userIncome[grossLine] = gross;
            userIncome[netLine] = net;
            userIncome[netNLine] = NzeroDol(gross) && ZeroDol(net) ? 1 : net;
        }

        private void SetT2124Fields(int first, string grossLine, string netLine, string netNLine)
        {
            SetIncomeLines(SumT2124(engMgr.DataCache.T2124P1, "L8299", first), SumT2124(engMgr.DataCache.T2124P4, "Result", first),
                grossLine, netLine, netNLine);
        }

        protected void SetBusinessFields()
        {
            SetT2124Fields(TaxFormT2124Processor.BUSINESS, "Line162", "Line135", "Line135N");
        }

        protected void SetCommisionFields()
        {
            SetT2124Fields(TaxFormT2124Processor.COMMISSION, "Line166", "Line139", "Line139N");
        }

        protected void SetProfessionalFields()
        {
            SetT2124Fields(TaxFormT2124Processor.PROFESSIONAL, "Line164", "Line137", "Line137N");
        }

        protected void SetFishingFields()
        {
            SetT2124Fields(TaxFormT2124Processor.FISHING, "Line170", "Line143", "Line143N");
        }

        /// <summary>
        /// Gross farming income (line 168) of the T2042 statements and the T1163; the net farming
        /// income (line 141) is made with the return's income.
        /// </summary>
        protected void SetFarmingFields()
        {
            double gross = GetMultiValue(engMgr.DataCache.T2042P1, "L9659") + GetMultiValue(engMgr.DataCache.T1163P1, "L9959");
            double net = GetMultiValue(engMgr.DataCache.T2042P2, "L9946") + GetMultiValue(engMgr.DataCache.T1163P1, "L9946");
            userIncome.Line168 = gross;
            userIncome.Line168N = NzeroDol(net) && ZeroDol(gross) ? 1 : gross;
        }

        protected void SetT1RentalFields()
        {
            SetIncomeLines(GetMultiValue(engMgr.DataCache.T776P1, "L8299"), GetMultiValue(engMgr.DataCache.T776P1, "L9946"),
                "Line160", "Line126", "L126N");
        }

        #endregion
    }
}
